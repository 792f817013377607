/*
 * Tests quest progress through QuestJournal. A giver starts a quest, targets report objectives,
 * and the journal advances stages, completes or cancels quests and raises events that are recorded
 * in order. Each target's interaction component starts disabled, and the tests expect it to be
 * enabled while an active quest in the journal needs that target's objective at its current stage.
 * The enabled flags therefore show which objectives are held.
 */
using System.Collections.Generic;
using CysaTo.InteractionInterfaces;
using CysaTo.InteractionModule;
using CysaTo.QuestModule;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

/// <summary>
/// A quest of two stages (A once, then B twice), a target for each objective and a journal with
/// three distinct statuses.
/// </summary>
public class QuestTests : TestScene
{
    /// <summary>
    /// a is met by one report and b by two, so stage A ends on the first report and stage B on the
    /// second.
    /// </summary>
    private readonly ScriptableQuestObjective a = Objective(1), b = Objective(2);
    private readonly Quest quest;
    private readonly QuestGiver giver;
    private readonly QuestJournal journal;
    private readonly QuestTarget targetA, targetB;
    private readonly List<string> events = new List<string>();

    /// <summary>
    /// The journal's object is activated only after its three statuses are set. Each status is a
    /// separate instance, so Assert.Same can tell them apart.
    /// </summary>
    public QuestTests()
    {
        quest = Quest(a, b);
        giver = Giver(quest);
        GameObject player = Inactive("Player");
        journal = player.AddComponent<QuestJournal>();
        journal.CompletedQuestStatus = ScriptableObject.CreateInstance<QuestStatus>();
        journal.InProgressQuestStatus = ScriptableObject.CreateInstance<QuestStatus>();
        journal.CanceledQuestStatus = ScriptableObject.CreateInstance<QuestStatus>();
        player.SetActive(true);
        journal.OnQuestStarted.AddListener(q => events.Add("started"));
        journal.OnQuestCancelled.AddListener(q => events.Add("cancelled"));
        journal.OnQuestCompletedEvent.AddListener(q => events.Add("completed"));
        // Records each objective increase by which objective grew, which gives a readable order of
        // events.
        journal.OnObjectiveIncreased.AddListener((q, o) => events.Add(o == a ? "A" : "B"));
        targetA = Target(a);
        targetB = Target(b);
    }

    private static ScriptableQuestObjective Objective(int amount)
    {
        var objective = ScriptableObject.CreateInstance<ScriptableQuestObjective>();
        objective.ObjectivesAmount = amount;
        return objective;
    }

    private static Quest Quest(params ScriptableQuestObjective[] stages)
    {
        var quest = new Quest();
        foreach (ScriptableQuestObjective objective in stages)
            quest.QuestStages.Add(new QuestStage { QuestObjectives = { objective } });
        return quest;
    }

    private static QuestGiver Giver(Quest quest)
    {
        var scriptableQuest = ScriptableObject.CreateInstance<ScriptableQuest>();
        scriptableQuest.Quest = quest;
        return new GameObject("Giver").AddComponent<QuestGiver>().SetField("quest", scriptableQuest);
    }

    private static QuestTarget Target(ScriptableQuestObjective objective)
    {
        GameObject gameObject = Inactive("Target");
        var interaction = gameObject.AddComponent<GetQuestJournal>();
        // The interaction starts disabled, so any later enabled state comes from the QuestTarget
        // holding it for an active objective.
        interaction.enabled = false;
        var target = gameObject.AddComponent<QuestTarget>();
        target.QuestObjective = objective;
        target.InteractionComponent = interaction;
        gameObject.SetActive(true);
        return target;
    }

    private TrackedQuest Tracked => journal.GetQuest(quest.Id);

    [Fact]
    public void GiveQuestStartsItOnceAndHoldsTheFirstStage()
    {
        // The second GiveQuest must neither restart the quest nor raise a second started event.
        // Only target A, for stage one, is switched on.
        giver.GiveQuest(journal);
        giver.GiveQuest(journal);

        Assert.True(journal.Contains(quest));
        Assert.Equal(new[] { Tracked }, journal.ActiveQuests);
        Assert.Same(journal.InProgressQuestStatus, Tracked.Status);
        Assert.Equal(new[] { "started" }, events);
        Assert.True(targetA.InteractionComponent.enabled);
        Assert.False(targetB.InteractionComponent.enabled);
    }

    [Fact]
    public void ReportingAMovesToTheStageOfB()
    {
        giver.GiveQuest(journal);

        // One report meets a's amount of 1, which finishes stage one: target A is released and
        // target B is taken for the second stage.
        targetA.UpdateJournal(journal);

        Assert.Equal(new[] { "started", "A" }, events);
        Assert.Same(quest.QuestStages[1], Tracked.CurrentQuestStage);
        Assert.Equal(new[] { b }, Tracked.ActiveObjectives.ConvertAll(o => o.QuestObjective));
        Assert.False(targetA.InteractionComponent.enabled);
        Assert.True(targetB.InteractionComponent.enabled);
    }

    [Fact]
    public void ReportingBTwiceCompletesTheQuestForGood()
    {
        giver.GiveQuest(journal);
        targetA.UpdateJournal(journal);
        // One report of b leaves it at 1 of 2, so target B stays enabled.
        targetB.UpdateJournal(journal);
        Assert.True(targetB.InteractionComponent.enabled);

        // The second report completes the quest. The extra reports and the repeated GiveQuest
        // leave it completed and off ActiveQuests, with target B released.
        targetB.UpdateJournal(journal);
        targetB.UpdateJournal(journal);
        targetA.UpdateJournal(journal);
        giver.GiveQuest(journal);

        Assert.Same(journal.CompletedQuestStatus, Tracked.Status);
        Assert.Empty(journal.ActiveQuests);
        Assert.Equal(new[] { "started", "A", "B", "completed", "B" }, events);
        Assert.False(targetB.InteractionComponent.enabled);
    }

    [Fact]
    public void CancelQuestReleasesItAndGiveQuestRestartsItAtStageOne()
    {
        giver.GiveQuest(journal);
        targetA.UpdateJournal(journal);

        // Cancelling an active quest returns true, marks it canceled and releases its current
        // target, B.
        Assert.True(journal.CancelQuest(quest));
        Assert.Same(journal.CanceledQuestStatus, Tracked.Status);
        Assert.Equal(new[] { "started", "A", "cancelled" }, events);
        Assert.False(targetB.InteractionComponent.enabled);

        // Giving a canceled quest again starts it over from stage one with a fresh count of 0.
        giver.GiveQuest(journal);

        Assert.Same(quest.QuestStages[0], Tracked.CurrentQuestStage);
        TrackedQuestObjective tracked = Assert.Single(Tracked.ActiveObjectives);
        Assert.Same(a, tracked.QuestObjective);
        Assert.Equal(0, tracked.AccomplishedObjectivesAmount);
        Assert.True(targetA.InteractionComponent.enabled);
    }

    [Fact]
    public void CancelQuestRefusesUnknownAndCompletedQuests()
    {
        // A quest that was never started and a completed quest both return false, and the
        // completed status is kept.
        Assert.False(journal.CancelQuest(quest));

        giver.GiveQuest(journal);
        targetA.UpdateJournal(journal);
        targetB.UpdateJournal(journal);
        targetB.UpdateJournal(journal);

        Assert.False(journal.CancelQuest(quest));
        Assert.Same(journal.CompletedQuestStatus, Tracked.Status);
    }

    [Fact]
    public void AnObjectiveReportedPastItsTargetCountsOnceInItsStage()
    {
        var both = new Quest();
        both.QuestStages.Add(new QuestStage { QuestObjectives = { a, b } });
        journal.StartQuest(both);

        // Both objectives share one stage. A second report of a, which is already met, must not
        // make the stage count as done while b is still at 0 of 2.
        targetA.UpdateJournal(journal);
        targetA.UpdateJournal(journal);

        Assert.Same(journal.InProgressQuestStatus, journal.GetQuest(both.Id).Status);
    }

    [Fact]
    public void OneReportAdvancesEveryActiveQuestThatHoldsTheObjective()
    {
        Quest other = Quest(b);
        giver.GiveQuest(journal);
        targetA.UpdateJournal(journal);
        journal.StartQuest(other);

        // The single report raises b by one in both quests whose current stage holds it.
        targetB.UpdateJournal(journal);

        Assert.Equal(1, Tracked.ActiveObjectives[0].AccomplishedObjectivesAmount);
        Assert.Equal(1, journal.GetQuest(other.Id).ActiveObjectives[0].AccomplishedObjectivesAmount);
    }

    [Fact]
    public void AnObjectiveStaysHeldWhileAnotherActiveQuestNeedsIt()
    {
        giver.GiveQuest(journal);
        targetA.UpdateJournal(journal);
        targetB.UpdateJournal(journal);
        // Three quests now want b: the main one at 1 of 2, and later and cancelled each starting
        // at 0.
        Quest later = Quest(b), cancelled = Quest(b);
        journal.StartQuest(later);
        journal.StartQuest(cancelled);

        // Cancelling one quest that wants b leaves the target enabled because other quests still
        // need it. After the main quest completes, later still needs b, so the target stays on.
        journal.CancelQuest(cancelled);
        Assert.True(targetB.InteractionComponent.enabled);

        targetB.UpdateJournal(journal);
        Assert.Same(journal.CompletedQuestStatus, Tracked.Status);
        Assert.True(targetB.InteractionComponent.enabled);
    }

    [Fact]
    public void DisablingTheJournalReleasesItsObjectivesUntilEnabled()
    {
        giver.GiveQuest(journal);

        // Disabling the journal releases the objectives it holds, and enabling it takes them back.
        journal.enabled = false;
        Assert.False(targetA.InteractionComponent.enabled);

        journal.enabled = true;
        Assert.True(targetA.InteractionComponent.enabled);
    }

    [Fact]
    public void TargetsEnabledAfterTheQuestStartedFollowItsObjective()
    {
        giver.GiveQuest(journal);
        // A target activated after the quest began picks up its objective when it wakes.
        Assert.True(Target(a).InteractionComponent.enabled);

        // Deactivating and reactivating target A keeps it in step: its report still counts and
        // then releases it.
        targetA.gameObject.SetActive(false);
        targetA.gameObject.SetActive(true);
        targetA.UpdateJournal(journal);
        Assert.False(targetA.InteractionComponent.enabled);
    }

    [Fact]
    public void BeaconFollowsItsObjectiveAndASpawnedTargetReadsIt()
    {
        GameObject beaconObject = Inactive("Beacon");
        var beacon = beaconObject.AddComponent<QuestTargetBeacon>();
        beacon.QuestObjective = a;
        beaconObject.SetActive(true);
        giver.GiveQuest(journal);
        Assert.True(beacon.IsQuestActive);

        GameObject spawned = Inactive("Spawned");
        var interaction = spawned.AddComponent<GetQuestJournal>();
        interaction.enabled = false;
        var target = spawned.AddComponent<SpawneableQuestTarget>();
        target.Beacon = beacon;
        target.InteractionComponent = interaction;
        // The spawned target reads the beacon's state, and its interaction is checked after one
        // frame has run.
        spawned.SetActive(true);
        EngineHost.RunFrame(0.1f);
        Assert.True(interaction.enabled);

        // Meeting a ends the stage, and the beacon then reports its objective as inactive.
        targetA.UpdateJournal(journal);
        Assert.False(beacon.IsQuestActive);
    }

    [Fact]
    public void GetQuestJournalHandsEachJournalAmongTheContainersToTheGiver()
    {
        var passQuest = new UnityEvent<QuestJournal>();
        passQuest.AddListener(giver.GiveQuest);
        var interaction = new GameObject("Quest Hook").AddComponent<GetQuestJournal>().SetField("passQuest", passQuest);

        // The sword holds no journal and is passed over; the player's journal is handed to the
        // giver through passQuest.
        interaction.ReceiveInteraction(new ModuleContainers { ModuleGameObjects = { new GameObject("Sword"), journal.gameObject } });

        Assert.True(journal.Contains(quest));
    }
}
