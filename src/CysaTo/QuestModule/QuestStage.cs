/*
 * Serializable quest stage: a description plus the objective assets that must all reach their
 * amounts before TrackedQuest moves to the next stage. An asset listed twice gets two tracked
 * objectives, so it counts twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CysaTo.QuestModule
{
    [Serializable]
    public class QuestStage
    {
        [SerializeField]
        private string description;
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        [SerializeField]
        private List<ScriptableQuestObjective> questObjectives = new List<ScriptableQuestObjective>();
        public List<ScriptableQuestObjective> QuestObjectives
        {
            get { return questObjectives; }
            set { questObjectives = value; }
        }
    }
}
