/*
 * Base for one dialogue step: a line of text that is typed out, followed by a response UI that
 * each subclass builds, with the chosen follow-up reported through OnGotNextDialogue.
 * DisplayDialogue starts a coroutine that adds one character per frame and only then calls
 * DisplayResponse, so response controls appear after the full line is shown.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace CysaTo.DialogueModule
{
    public abstract class ADialogue : MonoBehaviour
    {
        [SerializeField]
        private string dialogueText;

        public string DialogueText
        {
            get { return dialogueText; }
            private set { dialogueText = value; }
        }

        public UnityEvent<ADialogue> OnGotNextDialogue
        {
            get { return onGotNextDialogue; }
            private set { onGotNextDialogue = value; }
        }
        private UnityEvent<ADialogue> onGotNextDialogue = new UnityEvent<ADialogue>();

        private Coroutine displayText;

        protected abstract void DisplayResponse(Transform responseSpawn);

        public virtual void DisplayDialogue(TMP_Text textBox, Transform responseSpawn)
        {
            // Restarting stops any typewriter already running, so two coroutines never append to
            // the same text box at once.
            if(displayText != null)
            {
                StopCoroutine(displayText);
            }
            displayText = StartCoroutine(DisplayText(textBox, responseSpawn));
        }

        private IEnumerator DisplayText(TMP_Text textBox, Transform responseSpawn)
        {
            textBox.text = "";

            foreach (char letter in DialogueText)
            {
                textBox.text += letter;
                yield return null;
            }

            DisplayResponse(responseSpawn);
        }
    }
}
