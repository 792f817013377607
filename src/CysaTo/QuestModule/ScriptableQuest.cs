/*
 * Asset wrapper that lets a Quest definition be authored in the editor and passed to journals and
 * quest givers.
 */
using UnityEngine;

namespace CysaTo.QuestModule
{
    [CreateAssetMenu(fileName = "New Quest", menuName = "CysaTo/Quest Module/Quest")]
    public class ScriptableQuest : ScriptableObject
    {
        [SerializeField]
        private Quest quest;
        public Quest Quest
        {
            get { return quest; }
            set { quest = value; }
        }
    }
}
