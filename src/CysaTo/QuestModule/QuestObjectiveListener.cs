using CysaTo.QuestModule;
using UnityEngine;

namespace CysaTo.QuestModule
{
    /// <summary>
    /// Couples a scene object to one objective asset: it registers itself on OnEnable and
    /// unregisters on OnDisable.
    /// </summary>
    public abstract class QuestObjectiveListener : MonoBehaviour
    {
        [SerializeField]
        private ScriptableQuestObjective questObjective;
        public ScriptableQuestObjective QuestObjective
        {
            get { return questObjective; }
            set { questObjective = value; }
        }

        private void OnEnable()
        {
            // Subscribing again on each enable, so a re-enabled listener follows the objective.
            questObjective.Subscribe(this);


        }

        public abstract void ActivateQuest();
        public abstract void DeactivateQuest();

        /// <summary>
        /// Progress is credited to every active quest in the journal that currently tracks this
        /// objective.
        /// </summary>
        public void UpdateJournal(QuestJournal journal)
        {
            journal.IncreaseQuestObjective(QuestObjective);
        }

        private void OnDisable()
        {
            questObjective.UnSubscribe(this);
        }
    }
}
