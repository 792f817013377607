/*
 * Progress counter for one objective asset within a quest stage. Each increase adds one and calls
 * the change callback. Reaching exactly the asset's ObjectivesAmount fires the completion callback
 * that TrackedQuest counts, and passes the debugging flag to HGDebug.Log. Holder registration is
 * forwarded to the objective asset on behalf of a journal.
 */
using System;
using CysaTo.Core;
using UnityEngine;

namespace CysaTo.QuestModule
{
    public class TrackedQuestObjective : MonoBehaviour
    {
        /// <summary>
        /// Passed to HGDebug.Log together with the completion message.
        /// </summary>
        [SerializeField]
        private bool debugging;

        private ScriptableQuestObjective questObjective;
        public ScriptableQuestObjective QuestObjective
        {
            get { return questObjective; }
            set { questObjective = value; }
        }

        /// <summary>
        /// Completion checks for equality, so counts above the target never fire again; with a
        /// target of 2, reports 3 and 4 do nothing.
        /// </summary>
        private int accomplishedObjectivesAmount;
        public int AccomplishedObjectivesAmount
        {
            get { return accomplishedObjectivesAmount; }
            set { accomplishedObjectivesAmount = value; }
        }

        private Action onTrackedQuestObjectiveChanged;
        public Action OnTrackedQuestObjectiveChanged
        {
            get { return onTrackedQuestObjectiveChanged; }
            set { onTrackedQuestObjectiveChanged = value; }
        }
        private Action onTrackedQuestObjectiveCompleted;
        public Action OnTrackedQuestObjectiveCompleted
        {
            get { return onTrackedQuestObjectiveCompleted; }
            set { onTrackedQuestObjectiveCompleted = value; }
        }

        public TrackedQuestObjective(ScriptableQuestObjective questObjective)
        {
            this.questObjective = questObjective;
        }
        /// <summary>
        /// The journal, not this object, is recorded as the holder on the asset, so tracked
        /// objectives from different quests register the same journal only once.
        /// </summary>
        public void ActivateQuestObjective(QuestJournal journal)
        {
            questObjective.AddQuestHolder(journal);
        }
        public void DeactivateQuestObjective(QuestJournal journal)
        {
            questObjective.RemoveQuestHolder(journal);
        }

        public void AddAccomplishedObjectivesAmount()
        {
            accomplishedObjectivesAmount++;
            // The change callback is optional; nothing in the quest module attaches one.
            onTrackedQuestObjectiveChanged?.Invoke();
            // Fires completion once, on the increase that reaches the target.
            if (accomplishedObjectivesAmount == questObjective.ObjectivesAmount)
            {
                HGDebug.Log($"Updatet objective {questObjective.Description}, new amount: {accomplishedObjectivesAmount}",debugging);
                onTrackedQuestObjectiveCompleted();
            }
        }
        /// <summary>
        /// Lowers the count and calls the change callback only; nothing is reported to
        /// TrackedQuest, so the stage's completed count does not change.
        /// </summary>
        public void RemoveAccomplishedObjectivesAmount()
        {
            accomplishedObjectivesAmount--;
            onTrackedQuestObjectiveChanged?.Invoke();
        }
    }
}
