/*
 * Drives a dialogue from the console. BuildDialogue wires two nodes and a controller; Main starts
 * it and steps frames while the controller's text box object stays active. After each frame it
 * looks under the response spawn for a choice list or an input field it has not yet handled. It
 * prints the text box, then feeds the reader's pick or typed line back through the button's
 * onClick or the field's onSubmit. At end of input it returns at once, without printing the
 * closing line.
 */
using System;
using System.Collections.Generic;
using CysaTo.DialogueModule;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part for the dialogue module: builds a dialogue as a scene would, runs frames,
/// shows each node once it is typed and answers it from standard input.
/// </summary>
public static class DialogueExample
{
    public static void Main()
    {
        EngineHost.LoadBuild(("Dialogue", null));
        DialogueController controller = BuildDialogue();
        controller.StartDialogue();

        // Compared by reference, so a response set that stays spawned over several frames is asked
        // only once, while a newly spawned one is asked again.
        UnityEngine.Object handled = null;
        while (controller.TextBox.gameObject.activeSelf)
        {
            // 1 / 60f is float division, about 0.0167 s; without the f it would be integer 0.
            EngineHost.RunFrame(1 / 60f);
            // Looked up again each frame; the checks below use Unity's bool conversion, which is
            // false for null or destroyed objects.
            ScrollRect choices = controller.ResponseOptionsSpawn.GetComponentInChildren<ScrollRect>();
            TMP_InputField field = controller.ResponseOptionsSpawn.GetComponentInChildren<TMP_InputField>();
            // When both exist, the choice list is handled first.
            if (choices && choices != handled)
            {
                handled = choices;
                if (!Choose(controller.TextBox, choices))
                    return;
            }
            else if (field && field != handled)
            {
                handled = field;
                Console.WriteLine(controller.TextBox.text);
                Console.Write("(type your answer) > ");
                string answer = Console.ReadLine();
                if (answer == null)
                    return;
                field.onSubmit.Invoke(answer);
            }
        }
        Console.WriteLine("(dialogue ended)");
    }

    /// <summary>
    /// Returns false only at end of input. For example, with two buttons it prints "1." and "2."
    /// with their labels; typing 2 clicks the second button, while 0, 3 or text asks again.
    /// </summary>
    private static bool Choose(TMP_Text textBox, ScrollRect choices)
    {
        Console.WriteLine(textBox.text);
        var buttons = new List<Button>();
        foreach (Transform child in choices.content)
        {
            buttons.Add(child.GetComponent<Button>());
            Console.WriteLine($"{buttons.Count}. {child.GetComponentInChildren<TMP_Text>().text}");
        }
        while (true)
        {
            Console.Write("> ");
            string line = Console.ReadLine();
            if (line == null)
                return false;
            if (int.TryParse(line, out int choice) && choice >= 1 && choice <= buttons.Count)
            {
                buttons[choice - 1].onClick.Invoke();
                return true;
            }
        }
    }

    private static DialogueController BuildDialogue()
    {
        // Prefabs: a scroll view with its content, a button with a label, an input field.
        GameObject scrollView = EngineHost.Prefab("Scroll View");
        GameObject content = EngineHost.Prefab("Content");
        content.transform.parent = scrollView.transform;
        scrollView.AddComponent<ScrollRect>().content = content.transform;
        GameObject button = EngineHost.Prefab("Button");
        GameObject label = EngineHost.Prefab("Label");
        // Child of the button, so Choose finds the label through GetComponentInChildren.
        label.transform.parent = button.transform;
        label.AddComponent<TMP_Text>();

        OpenAnswerDialogue question = EngineHost.Prefab("Name Question").AddComponent<OpenAnswerDialogue>()
            .SetField("dialogueText", "Before you go, what is your name?");
        question.ResponseInputFieldPrefab = EngineHost.Prefab("Input Field").AddComponent<TMP_InputField>();
        question.OnReceivedAnswer.GameEvent.AddListener(answer => Console.WriteLine($"OnReceivedAnswer: {answer}"));

        ChooseAnswerDialogue greeting = EngineHost.Prefab("Greeting").AddComponent<ChooseAnswerDialogue>()
            .SetField("dialogueText", "Welcome to the village, traveller.")
            .SetField("responsesScrollRect", scrollView.GetComponent<ScrollRect>())
            .SetField("responses", new List<Response>
            {
                new Response { ResponseText = "I am looking for work.", NextDialogue = question },
                new Response { ResponseText = "Goodbye." },
            });
        greeting.ResponseButtonPrefab = button.AddComponent<Button>();

        // The scene: a controller with a text box and a response spawn, woken once it is set up.
        var dialogue = new GameObject("Dialogue");
        // Kept inactive while its fields are assigned, so the controller's Awake and OnEnable run
        // only at SetActive(true), with the prefab, text box and spawn already set.
        dialogue.SetActive(false);
        DialogueController controller = dialogue.AddComponent<DialogueController>();
        controller.InitialDialoguePrefab = greeting;
        controller.TextBox = new GameObject("Text Box").AddComponent<TMP_Text>();
        controller.ResponseOptionsSpawn = new GameObject("Responses").transform;
        dialogue.SetActive(true);
        return controller;
    }
}
