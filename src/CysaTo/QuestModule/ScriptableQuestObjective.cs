/*
 * Shared objective asset that tracks which journals currently need it and which scene listeners
 * watch it. A holder being added sets it active and calls ActivateQuest on every listener; when
 * the last holder leaves, every listener is told to deactivate. A listener that subscribes while
 * the objective is active is switched on at once, but an unsubscribing listener is not
 * deactivated.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CysaTo.QuestModule
{
    [CreateAssetMenu(fileName = "New Quest Objective", menuName = "CysaTo/Quest Module/Quest Objective")]
    public class ScriptableQuestObjective : ScriptableObject
    {
        [SerializeField]
        private string description;
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// The target that a TrackedQuestObjective compares for equality after each increase; for
        /// example, a value of 3 completes on the third report.
        /// </summary>
        [SerializeField]
        private int objectivesAmount;
        public int ObjectivesAmount
        {
            get { return objectivesAmount; }
            set { objectivesAmount = value; }
        }
        /// <summary>
        /// Journals, not quests, are the holders, so two quests in one journal that share this
        /// asset count as a single holder.
        /// </summary>
        private HashSet<QuestJournal> questHolders = new HashSet<QuestJournal>();
        
        private HashSet<QuestObjectiveListener> listeners = new HashSet<QuestObjectiveListener>();
        private bool isActive;

        public void AddQuestHolder(QuestJournal questJournal)
        {
            if (!questHolders.Contains(questJournal))
            {
                questHolders.Add(questJournal);
            }
            // This runs even for a journal that is already a holder, so every call re-notifies all
            // listeners; ActivateQuestObjectives relies on this to switch shared objectives back
            // on.
            ActivateQuest();
        }

        public void RemoveQuestHolder(QuestJournal questJournal)
        {
            if (questHolders.Contains(questJournal))
            {
                questHolders.Remove(questJournal);

                // Deactivation happens only when the last holder leaves; with two journals
                // holding, the first removal keeps the listeners on.
                if(questHolders.Count <= 0)
                {
                    DeactivateQuest();
                }
            }
        }

        /// <summary>
        /// A listener subscribing while the objective is active is activated at once.
        /// </summary>
        public void Subscribe(QuestObjectiveListener listener)
        {

            if (!listeners.Contains(listener))
            {
                listeners.Add(listener);
            }
            if (isActive)
            {
                listener.ActivateQuest();
            }
        }

        public void UnSubscribe(QuestObjectiveListener listener)
        {
            if (listeners.Contains(listener))
            {
                listeners.Remove(listener);
            }
        }

        private void ActivateQuest()
        {
            isActive = true;
            foreach (var listener in listeners)
            {
                listener.ActivateQuest();
            }
        }

        private void DeactivateQuest()
        {
            isActive = false;
            foreach (var listener in listeners)
            {
                listener.DeactivateQuest();
            }
        }
    }
}
