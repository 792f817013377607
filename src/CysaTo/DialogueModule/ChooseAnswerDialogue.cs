/*
 * Shows a dialogue whose answers are fixed as buttons inside a scroll view created fresh for each
 * display. Clicking a button removes the view and reports that answer's follow-up dialogue through
 * OnGotNextDialogue. Response pairs the button text with the dialogue to continue to, and a null
 * follow-up is passed on unchanged.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CysaTo.DialogueModule
{
    public class ChooseAnswerDialogue : ADialogue
    {
        [SerializeField]
        private ScrollRect responsesScrollRect;

        [SerializeField]
        private Button responseButtonPrefab;
        public Button ResponseButtonPrefab
        {
            get { return responseButtonPrefab; }
            set { responseButtonPrefab = value; }
        }

        [SerializeField]
        private List<Response> responses = new List<Response>();
        public ScrollRect ResponseContainer
        {
            get { return responsesScrollRect; }
            private set { responsesScrollRect = value; }
        }

        private ScrollRect responsesScrollRectInstance;
        private List<Button> responseButtons = new List<Button>();

        protected override void DisplayResponse(Transform responseSpawn)
        {
            responseButtons.Clear();

            // A new scroll view is created for each display, and ReceiveAnswer destroys this
            // instance, taking every button under its content with it.
            responsesScrollRectInstance = Instantiate(responsesScrollRect, responseSpawn);

            foreach(Response response in responses)
            {
                Button button = Instantiate(responseButtonPrefab, responsesScrollRectInstance.content);
                responseButtons.Add(button);


                TMP_Text textBox = button.GetComponentInChildren<TMP_Text>();
                if (textBox)
                {
                    textBox.text = response.ResponseText;
                }

                // The lambda captures this iteration's response, so each button reports its own
                // entry: with three responses, the second button passes responses[1].
                button.onClick.AddListener(() => ReceiveAnswer(response));
            }
        }

        public void ReceiveAnswer(Response selectedResponse)
        {
            // Clearing the list only drops the references; the buttons themselves go when their
            // parent scroll view is destroyed.
            responseButtons.Clear();
            Destroy(responsesScrollRectInstance.gameObject);
            OnGotNextDialogue.Invoke(selectedResponse.NextDialogue);
        }
    }

    [Serializable]
    public class Response
    {
        [SerializeField]
        private string responseText;

        public string ResponseText
        {
            get { return responseText; }
            set { responseText = value; }
        }

        [SerializeField]
        private ADialogue nextDialogue;
        public ADialogue NextDialogue
        {
            get { return nextDialogue; }
            set { nextDialogue = value; }
        }
    }
}
