/*
 * Closes the application when AppQuit is called.
 */
using UnityEngine;

public class Quit : MonoBehaviour
{
    public void AppQuit()
    {
        Application.Quit();
    }
}
