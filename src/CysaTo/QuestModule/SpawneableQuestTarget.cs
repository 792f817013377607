/*
 * Checks a beacon once, in Start, and enables an interaction component if the beacon's objective
 * is active at that moment. Later activation or deactivation of the objective does not change the
 * component.
 */
using UnityEngine;

namespace CysaTo.QuestModule
{
    public class SpawneableQuestTarget : MonoBehaviour
    {
        [SerializeField]
        private QuestTargetBeacon beacon;
        public QuestTargetBeacon Beacon
        {
            get { return beacon; }
            set { beacon = value; }
        }
        [SerializeField]
        private MonoBehaviour interactionComponent;
        public MonoBehaviour InteractionComponent
        {
            get { return interactionComponent; }
            set { interactionComponent = value; }
        }


        private void Start()
        {
            if (beacon.IsQuestActive)
            {
                interactionComponent.enabled = true;
            }
        }
    }
}
