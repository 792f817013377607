/*
 * Runs DialogueExample.Main on scripted console input (3, 1, then the name Ada) and compares the
 * whole console transcript, from greeting through the prompts and the typed answer to the end
 * line.
 */
using System;
using System.IO;
using Xunit;

public class DialogueTests : TestScene
{
    [Fact]
    public void DialogueRunsThroughAChosenAndATypedAnswerToItsEnd()
    {
        Console.SetIn(new StringReader("3\n1\nAda\n"));

        DialogueExample.Main();

        Assert.Equal(string.Join(Environment.NewLine,
            "Welcome to the village, traveller.",
            "1. I am looking for work.",
            "2. Goodbye.",
            "> > Before you go, what is your name?",
            "(type your answer) > OnReceivedAnswer: Ada",
            "(dialogue ended)", ""), Output);
    }
}
