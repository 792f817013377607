/*
 * Empty asset type whose instances serve as status markers compared by reference.
 */
using UnityEngine;

namespace CysaTo.QuestModule
{
    [CreateAssetMenu(fileName = "New Quest Status", menuName = "CysaTo/Quest Module/Quest Status")]
    public class QuestStatus : ScriptableObject
    {

    }
}
