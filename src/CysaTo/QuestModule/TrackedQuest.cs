/*
 * Runtime progress of one quest: the current stage index, tracked objectives built for that stage,
 * a count of completed objectives and a status set by the journal. When a TrackedQuestObjective
 * reaches its amount, it calls OnTrackedQuestObjectiveCompleted; once every objective of the stage
 * is done, UpdateQuestStage builds the next stage or, past the last one, raises OnQuestCompleted.
 * The caller registers objectives with a journal through the subscribe methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CysaTo.QuestModule
{
    [Serializable]
    public class TrackedQuest
    {
        private Quest quest;
        public Quest Quest
        {
            get { return quest; }
            set { quest = value; }
        }
        private int currentQuestStageIndex;
        private QuestStage currentQuestStage;
        public QuestStage CurrentQuestStage
        {
            get { return currentQuestStage; }
            set { currentQuestStage = value; }
        }

        /// <summary>
        /// Counts only the finished tracked objectives of the current stage, and is reset to zero
        /// on every stage change.
        /// </summary>
        private int completedObjectives;
        private QuestStatus status;
        public QuestStatus Status
        {
            get { return status; }
            set { status = value; }
        }
        private List<TrackedQuestObjective> activeObjectives = new List<TrackedQuestObjective>();
        public List<TrackedQuestObjective> ActiveObjectives
        {
            get { return activeObjectives; }
            set { activeObjectives = value; }
        }
        private Action<TrackedQuest> onQuestCompleted;
        public Action<TrackedQuest> OnQuestCompleted
        {
            get { return onQuestCompleted; }
            set { onQuestCompleted = value; }
        }

        public TrackedQuest(Quest quest, QuestStatus status)
        {
            this.quest = quest;
            this.status = status;
            UpdateQuestStage(0);
        }

        /// <summary>
        /// Covers only the current stage's objectives, so after a stage change this must be called
        /// again for the new objectives to switch on.
        /// </summary>
        public void SuscribeToQuestObjectives(QuestJournal journal)
        {
            foreach (var objective in activeObjectives)
            {
                objective.ActivateQuestObjective(journal);
            }
        }
        public void UnsuscribeFromQuestObjectives(QuestJournal journal)
        {
            foreach (var objective in activeObjectives)
            {
                objective.DeactivateQuestObjective(journal);
            }
        }

        public void CompleteQuest()
        {
            onQuestCompleted?.Invoke(this);
        }

        /// <summary>
        /// Returns true only when newIndex is past the last stage; in that case the current stage,
        /// its tracked objectives and the counter are left as they were. For a quest with 2 stages,
        /// index 1 loads the last stage and index 2 completes the quest.
        /// </summary>
        public bool UpdateQuestStage(int newIndex)
        {
            if (newIndex >= quest.QuestStages.Count)
            {
                CompleteQuest();
                return true; //The quest was completed
            }
            currentQuestStageIndex = newIndex;
            currentQuestStage = quest.QuestStages[currentQuestStageIndex];
            completedObjectives = 0;
            // The old tracked objectives are dropped without releasing their journal holder; the
            // journal does that from the stage's objective assets it captured.
            activeObjectives.Clear();
            for (var i = 0; i < currentQuestStage.QuestObjectives.Count; i++)
            {
                TrackedQuestObjective objective = new TrackedQuestObjective(currentQuestStage.QuestObjectives[i]);
                // The stage's tracked objectives replace the previous ones and report their
                // completion to this quest.
                objective.OnTrackedQuestObjectiveCompleted += OnTrackedQuestObjectiveCompleted;
                activeObjectives.Add(objective);
            }
            
            return false;
        }

        /// <summary>
        /// Matches by asset reference against the current stage only, so reports for a later
        /// stage's objective are ignored until that stage begins.
        /// </summary>
        public bool ContainsObjective(ScriptableQuestObjective objective)
        {
            foreach (TrackedQuestObjective trackedObjective in activeObjectives)
            {
                if (trackedObjective.QuestObjective == objective)
                {
                    return true;
                }
            }
            return false;
        }

        public void IncreaseQuestObjective(ScriptableQuestObjective questObjective)
        {
            // A copy is walked, since completing the stage replaces the tracked objectives.
            foreach (var objective in new List<TrackedQuestObjective>(activeObjectives))
            {
                if (objective.QuestObjective == questObjective)
                {
                    objective.AddAccomplishedObjectivesAmount();
                }
            }
        }

        /// <summary>
        /// For example, a stage with three objectives advances on the third completion callback;
        /// the check compares against the number of objectives, not their amounts.
        /// </summary>
        private void OnTrackedQuestObjectiveCompleted()
        {
            completedObjectives += 1;
            if(completedObjectives >= currentQuestStage.QuestObjectives.Count)
            {
                UpdateQuestStage(currentQuestStageIndex + 1);
            }
        }
    }
}
