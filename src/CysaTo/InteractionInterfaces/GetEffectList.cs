/*
 * Forwards effect lists from an interaction to one EffectReceiver: for each GameObject in the
 * received containers that has a MonoEffectListProperty, its Property is passed to ReceiveEffects.
 * Objects without that component are skipped, and several matching objects lead to several calls
 * in container order.
 */
using CysaTo.CombatModule;
using CysaTo.InteractionModule;
using UnityEngine;

namespace CysaTo.InteractionInterfaces
{
    /// <summary>
    /// Receives a list of GameObjects with Effect Lists and passes the Property to the receiver
    /// </summary>
    public class GetEffectList : MonoBehaviour
    {
        [SerializeField] EffectReceiver effectReceiver;

        public void ReceiveInteraction(ModuleContainers moduleContainers)
        {
            foreach(GameObject go in moduleContainers.ModuleGameObjects)
            {
                MonoEffectListProperty effectListProperty = go.GetComponent<MonoEffectListProperty>();
                if(effectListProperty != null)
                {
                    effectReceiver.ReceiveEffects(effectListProperty.Property);
                }
            }
        }

        public EffectReceiver EffectReceiver { get => effectReceiver; set => effectReceiver = value; }        
    }
}
