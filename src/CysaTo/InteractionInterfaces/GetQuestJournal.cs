/*
 * Scans the GameObjects of an interaction for QuestJournal components and invokes passQuest once
 * per journal found, so listeners bound in the Inspector receive each journal.
 */
using CysaTo.InteractionModule;
using CysaTo.QuestModule;
using UnityEngine;
using UnityEngine.Events;

namespace CysaTo.InteractionInterfaces
{
    public class GetQuestJournal : MonoBehaviour
    {
        [SerializeField] UnityEvent<QuestJournal> passQuest = new UnityEvent<QuestJournal>();

        public void ReceiveInteraction(ModuleContainers moduleContainers)
        {
            foreach(GameObject go in moduleContainers.ModuleGameObjects)
            {
                QuestJournal questJournal = go.GetComponent<QuestJournal>();
                if(questJournal != null)
                    passQuest.Invoke(questJournal);
            }
        }
    }
}
