/*
 * Runs a conversation by creating one dialogue prefab at a time under this object. Each one gets
 * the shared text box and response spawn, and the controller listens to its next-dialogue event.
 * Each dialogue it reports replaces the current instance. A null dialogue ends the conversation,
 * hides the UI and rewinds to the initial prefab so StartDialogue can begin again.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace CysaTo.DialogueModule
{
    public class DialogueController : MonoBehaviour
    {
        [SerializeField]
        private ADialogue initialDialoguePrefab;
        public ADialogue InitialDialoguePrefab
        {
            get { return initialDialoguePrefab; }
            set { initialDialoguePrefab = value; }
        }

        [SerializeField]
        private TMP_Text textBox;
        public TMP_Text TextBox
        {
            get { return textBox; }
            set { textBox = value; }
        }

        [SerializeField]
        private Transform responseOptionsSpawn;
        public Transform ResponseOptionsSpawn
        {
            get { return responseOptionsSpawn; }
            set { responseOptionsSpawn = value; }
        }

        private ADialogue currentDialogue;
        /// <summary>
        /// currentDialogue is the prefab to spawn next, while currentDialogueInstance is the live
        /// copy whose event this controller is subscribed to.
        /// </summary>
        private ADialogue currentDialogueInstance;
        private Stack<ADialogue> pastDialogues = new Stack<ADialogue>();

        void Awake()
        {
            currentDialogue = initialDialoguePrefab;
        }

        public void ReceiveNextDialogue(ADialogue dialogue)
        {
            // The handler is removed before the instance is destroyed, so the old dialogue no
            // longer holds a listener into this controller.
            currentDialogueInstance?.OnGotNextDialogue.RemoveListener(ReceiveNextDialogue);
            Destroy(currentDialogueInstance.gameObject);

            currentDialogue = dialogue;

            // Unity's object null check applies, so a missing dialogue reference counts as the end
            // of the conversation.
            if (currentDialogue)
            {
                NextDialogue();
            }
            else
            {
                EndDialogue();
            }
        }

        public void StartDialogue()
        {
            // Both UI roots are shown before the first dialogue spawns its response controls under
            // the spawn point.
            textBox.gameObject.SetActive(true);
            responseOptionsSpawn.gameObject.SetActive(true);
            NextDialogue();
        }

        public void NextDialogue()
        {
            currentDialogueInstance = Instantiate(currentDialogue, transform);
            currentDialogueInstance.OnGotNextDialogue.AddListener(ReceiveNextDialogue);
            currentDialogueInstance.DisplayDialogue(textBox, responseOptionsSpawn);
        }

        public void EndDialogue()
        {
            Destroy(currentDialogueInstance.gameObject);
            currentDialogue = initialDialoguePrefab;

            textBox.gameObject.SetActive(false);
            responseOptionsSpawn.gameObject.SetActive(false);
        }
    }
}
