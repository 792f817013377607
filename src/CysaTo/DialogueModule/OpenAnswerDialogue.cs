/*
 * Shows a dialogue answered with free text. After the line is typed out, an input field is
 * spawned. Submitting it raises OnReceivedAnswer with the entered string, reports the single
 * configured NextDialogue and removes the field.
 */
using CysaTo.Core;
using TMPro;
using UnityEngine;

namespace CysaTo.DialogueModule
{
    public class OpenAnswerDialogue : ADialogue
    {
        [SerializeField]
        private ADialogue nextDialogue;

        public ADialogue NextDialogue
        {
            get { return nextDialogue; }
            private set { nextDialogue = value; }
        }

        [SerializeField]
        private TMP_InputField responseInputFieldPrefab;
        public TMP_InputField ResponseInputFieldPrefab
        {
            get { return responseInputFieldPrefab; }
            set { responseInputFieldPrefab = value; }
        }

        [SerializeField]
        private GameEventProperty<string> onReceivedAnswer = new GameEventProperty<string>();
        public GameEventProperty<string> OnReceivedAnswer
        {
            get { return onReceivedAnswer; }
            private set { onReceivedAnswer = value; }
        }

        private TMP_InputField responseInputField;

        protected override void DisplayResponse(Transform responseSpawn)
        {
            responseInputField = Instantiate(responseInputFieldPrefab, responseSpawn);
            // onSubmit passes the field's current text straight to ReceiveAnswer when the player
            // submits it.
            responseInputField.onSubmit.AddListener(ReceiveAnswer);
        }

        public void ReceiveAnswer(string response)
        {
            OnReceivedAnswer.Raise(response);
            // This runs the controller's handler, which destroys this dialogue's object. Unity
            // defers Destroy to the end of the frame, so the next line still runs.
            OnGotNextDialogue.Invoke(nextDialogue);
            Destroy(responseInputField.gameObject);
        }
    }
}
