/*
 * Serializable quest definition made of a title, a description and an ordered list of stages,
 * which TrackedQuest walks by index from 0. The id defaults to a new GUID string at construction,
 * and QuestJournal uses it as the key that tells quests apart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CysaTo.QuestModule
{
    [Serializable]
    public class Quest
    {
        [SerializeField]
        private string id = Guid.NewGuid().ToString();
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        [SerializeField]
        private string title;
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        [SerializeField]
        private string description;
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        [SerializeField]
        private List<QuestStage> questStages = new List<QuestStage>();
        public List<QuestStage> QuestStages
        {
            get { return questStages; }
            set { questStages = value; }
        }
    }
}
