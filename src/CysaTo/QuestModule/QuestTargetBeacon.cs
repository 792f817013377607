/*
 * Objective listener that only records whether its objective is currently held, for other
 * components such as SpawneableQuestTarget to read. It changes nothing else in the scene.
 */
using UnityEngine;

namespace CysaTo.QuestModule
{
    public class QuestTargetBeacon : QuestObjectiveListener
    {
        private bool isQuestActive;
        public bool IsQuestActive
        {
            get { return isQuestActive; }
            set { isQuestActive = value; }
        }

        public override void ActivateQuest()
        {
            isQuestActive = true;
        }

        public override void DeactivateQuest()
        {
            isQuestActive = false;
        }
    }
}
