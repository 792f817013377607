using UnityEngine;

namespace CysaTo.Core
{
    /// <summary>
    /// Debug logging that components switch with their own debugging flag.
    /// </summary>
    public static class HGDebug
    {
        public static void Log(string message, bool debugging)
        {
            if (debugging)
            {
                Debug.Log(message);
            }
        }
    }
}
