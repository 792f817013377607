/*
 * Objective listener that switches an assigned scene component on while its objective has a
 * holding journal, and off when the last holder releases it. The component may be any
 * MonoBehaviour.
 */
using CysaTo.QuestModule;
using UnityEngine;

namespace CysaTo.QuestModule
{
    public class QuestTarget : QuestObjectiveListener
    {
        [SerializeField]
        private MonoBehaviour interactionComponent;
        public MonoBehaviour InteractionComponent
        {
            get { return interactionComponent; }
            set { interactionComponent = value; }
        }

        public override void ActivateQuest()
        {
            interactionComponent.enabled = true;
        }

        public override void DeactivateQuest()
        {
            interactionComponent.enabled = false;
        }
    }
}
