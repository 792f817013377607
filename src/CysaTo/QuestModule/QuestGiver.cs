/*
 * Scene component that hands its one quest asset to a journal through GiveQuest; the journal then
 * decides whether to start or restart that quest.
 */
using UnityEngine;

namespace CysaTo.QuestModule
{
    public class QuestGiver : MonoBehaviour
    {
        [SerializeField]
        private ScriptableQuest quest;
        public ScriptableQuest Quest
        {
            get { return quest; }
            set { quest = value; }
        }

        public void GiveQuest(QuestJournal journal)
        {
            journal.StartQuest(quest);
        }
    }
}
