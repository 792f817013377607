/*
 * Keeps one player's quest state: every quest ever started, keyed by Quest.Id, plus the list of
 * quests in progress. Starting, canceling and completing a quest move it between three QuestStatus
 * assets, which are compared by reference, and each move raises the matching UnityEvent. While a
 * quest is active, the journal registers itself as a holder on each objective asset of the quest's
 * current stage, which switches scene listeners on. On cancel, stage change or completion it
 * releases those objectives and then re-registers for every remaining active quest, so shared
 * objectives end up on. Progress arrives through IncreaseQuestObjective, which
 * QuestObjectiveListener.UpdateJournal calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using CysaTo.Core;


namespace CysaTo.QuestModule
{
    public class QuestJournal : MonoBehaviour
    {
        /// <summary>
        /// StartQuest and CancelQuest compare the three status fields by reference, so each field
        /// needs its own distinct asset for the statuses to be told apart.
        /// </summary>
        [SerializeField]
        private QuestStatus completedQuestStatus;
        public QuestStatus CompletedQuestStatus
        {
            get { return completedQuestStatus; }
            set { completedQuestStatus = value; }
        }
        [SerializeField]
        private QuestStatus inProgressQuestStatus;
        public QuestStatus InProgressQuestStatus
        {
            get { return inProgressQuestStatus; }
            set { inProgressQuestStatus = value; }
        }
        [SerializeField]
        private QuestStatus canceledQuestStatus;
        public QuestStatus CanceledQuestStatus
        {
            get { return canceledQuestStatus; }
            set { canceledQuestStatus = value; }
        }

        /// <summary>
        /// Entries are only ever added. Canceled and completed quests stay here with their status,
        /// which lets StartQuest restart a canceled quest and leave a running or completed one
        /// alone.
        /// </summary>
        private Dictionary<string,TrackedQuest> knownQuests = new Dictionary<string,TrackedQuest>();
        public Dictionary<string,TrackedQuest> KnownQuests
        {
            get { return knownQuests; }
            set { knownQuests = value; }
        }
        /// <summary>
        /// Holds the known quests whose status is in progress. Quests appear in the order they were
        /// started or restarted, and that is the order in which their objectives are re-held.
        /// </summary>
        private List<TrackedQuest> activeQuests = new List<TrackedQuest>();


        public List<TrackedQuest> ActiveQuests
        {
            get { return activeQuests; }
            set { activeQuests = value; }
        }
        private UnityEvent<TrackedQuest> onQuestStarted = new UnityEvent<TrackedQuest>();
        public UnityEvent<TrackedQuest> OnQuestStarted
        {
            get { return onQuestStarted; }
            set { onQuestStarted = value; }
        }
        private UnityEvent<TrackedQuest> onQuestCancelled = new UnityEvent<TrackedQuest>();
        public UnityEvent<TrackedQuest> OnQuestCancelled
        {
            get { return onQuestCancelled; }
            set { onQuestCancelled = value; }
        }
        private UnityEvent<TrackedQuest> onQuestCompleted = new UnityEvent<TrackedQuest>();
        public UnityEvent<TrackedQuest> OnQuestCompletedEvent
        {
            get { return onQuestCompleted; }
            set { onQuestCompleted = value; }
        }

        /// <summary>
        /// Raised after the quest has already processed the increase. Any stage change or
        /// completion has happened by then, so OnQuestCompletedEvent fires before this event does.
        /// </summary>
        private UnityEvent<TrackedQuest,ScriptableQuestObjective> onObjectiveIncreased = new UnityEvent<TrackedQuest, ScriptableQuestObjective>();
        public UnityEvent<TrackedQuest,ScriptableQuestObjective> OnObjectiveIncreased
        {
            get { return onObjectiveIncreased; }
            set { onObjectiveIncreased = value; }
        }

        /// <summary>
        /// Re-holds the objectives of every active quest when the component is enabled. On a first
        /// enable the list is empty, so nothing happens.
        /// </summary>
        private void OnEnable()
        {
            ActivateQuestObjectives();
        }

        private void ActivateQuestObjectives()
        {
            foreach (var quest in activeQuests)
            {
                quest.SuscribeToQuestObjectives(this);
            }
        }

        /// <summary>
        /// Releases this journal from the objectives of all active quests, so a listener turns off
        /// when no other journal holds its objective.
        /// </summary>
        private void OnDisable()
        {
            DeactivateQuestObjectives();
        }

        private void DeactivateQuestObjectives()
        {
            foreach (var quest in activeQuests)
            {
                quest.UnsuscribeFromQuestObjectives(this);
            }
        }

        public void StartQuest(ScriptableQuest scriptableQuest)
        {
            StartQuest(scriptableQuest.Quest);
        }

        /// <summary>
        /// A new id creates a TrackedQuest at stage 0 with in-progress status, and its completion
        /// callback is hooked before it joins activeQuests. A known id is restarted only if it is
        /// canceled; a running or completed quest is left untouched.
        /// </summary>
        public void StartQuest(Quest quest)
        {
            if (!knownQuests.ContainsKey(quest.Id))
            {
                knownQuests.Add(quest.Id, new TrackedQuest(quest, inProgressQuestStatus));
                knownQuests[quest.Id].OnQuestCompleted += OnQuestCompleted;
                activeQuests.Add(knownQuests[quest.Id]);

                // ActivateQuest below subscribes to the objectives, once.
                onQuestStarted.Invoke(knownQuests[quest.Id]);
                ActivateQuest(knownQuests[quest.Id]);
                return;
            }
            if (knownQuests[quest.Id].Status == canceledQuestStatus)
            {
                knownQuests[quest.Id].Status = inProgressQuestStatus;
                activeQuests.Add(knownQuests[quest.Id]);
                // The restart rebuilds stage 0's tracked objectives with zero progress, so
                // whatever was reached before the cancel is lost.
                knownQuests[quest.Id].UpdateQuestStage(0);

                onQuestStarted.Invoke(knownQuests[quest.Id]);
                ActivateQuest(knownQuests[quest.Id]);
            }
        }

        private void ActivateQuest(TrackedQuest quest)
        {
            quest.SuscribeToQuestObjectives(this);

            
        }

        public void CancelQuest(ScriptableQuest scriptableQuest)
        {
            CancelQuest(scriptableQuest.Quest);
        }
        /// <summary>
        /// Returns true only when the quest is known and in progress. Unknown, completed or already
        /// canceled quests return false and raise no event. The ScriptableQuest overload discards
        /// this result.
        /// </summary>
        public bool CancelQuest(Quest quest)
        {
            if (knownQuests.ContainsKey(quest.Id))
            {
                if (knownQuests[quest.Id].Status == inProgressQuestStatus)
                {
                    knownQuests[quest.Id].Status = canceledQuestStatus;
                    activeQuests.Remove(knownQuests[quest.Id]);
                    // Unsubscribing drops this journal as a holder; the other active quests hold
                    // theirs again, so targets turn off once nothing needs the objective.
                    knownQuests[quest.Id].UnsuscribeFromQuestObjectives(this);

                    onQuestCancelled.Invoke(knownQuests[quest.Id]);
                    DeactivateQuest(knownQuests[quest.Id]);
                    // This must run after the releases above; in the reverse order, the releases
                    // would switch shared objectives off again.
                    ActivateQuestObjectives();
                    return true;
                }
            }
            return false;
        }

        private void DeactivateQuest(TrackedQuest quest)
        {
            quest.UnsuscribeFromQuestObjectives(this);
        }

        /// <summary>
        /// Removes the quest from the active list, sets the completed status, releases its
        /// objectives and holds again those of the other active quests before raising the event.
        /// </summary>
        private void OnQuestCompleted(TrackedQuest completedQuest)
        {
            activeQuests.Remove(knownQuests[completedQuest.Quest.Id]);
            knownQuests[completedQuest.Quest.Id].Status = completedQuestStatus;
            // activeObjectives still holds the last stage's tracked objectives, because
            // UpdateQuestStage completes without clearing them, so exactly those are released
            // here.
            completedQuest.UnsuscribeFromQuestObjectives(this);
            ActivateQuestObjectives();

            OnQuestCompletedEvent.Invoke(completedQuest);
        }

        /// <summary>
        /// Every active quest whose current stage tracks the objective is advanced, so a single
        /// report can count toward several quests.
        /// </summary>
        public void IncreaseQuestObjective(ScriptableQuestObjective objective)
        {
            // A copy is walked, since a completed quest leaves activeQuests.
            foreach (var quest in new List<TrackedQuest>(activeQuests))
            {
                if (quest.ContainsObjective(objective))
                {
                    // The stage is captured before the increase. On the last stage, completion
                    // leaves CurrentQuestStage unchanged, so the branch below runs only for a real
                    // advance, and OnQuestCompleted handles completion.
                    QuestStage stage = quest.CurrentQuestStage;
                    quest.IncreaseQuestObjective(objective);
                    onObjectiveIncreased.Invoke(quest, objective);
                    // On a new stage the finished stage's objectives are released and those of
                    // the active quests held.
                    if (quest.CurrentQuestStage != stage)
                    {
                        // The new stage's objectives get a holder only from the
                        // ActivateQuestObjectives call below, because UpdateQuestStage does not
                        // register them.
                        foreach (var stageObjective in stage.QuestObjectives)
                        {
                            stageObjective.RemoveQuestHolder(this);
                        }
                        ActivateQuestObjectives();
                    }
                }
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an id that was never started; check with Contains first.
        /// </summary>
        public TrackedQuest GetQuest(string id)
        {
            return knownQuests[id];
        }

        public bool Contains(Quest quest)
        {
            return knownQuests.ContainsKey(quest.Id);
        }
    }
}
