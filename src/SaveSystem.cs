/*
 * Keeps the unlocked level in PlayerPrefs under one key: Save writes it, Restart zeroes it, and
 * LoadSavedLevel loads it as a build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class SaveSystem : MonoBehaviour
{
    public void Save(int currentLevel)
    {
        PlayerPrefs.SetInt("UnlockedLevel", currentLevel);
    }

    public void Load()
    {
        PlayerPrefs.GetInt("UnlockedLevel", 0);
    }

    public void Restart()
    {
        PlayerPrefs.SetInt("UnlockedLevel", 0);
    }

    public void LoadSavedLevel()
    {
        SceneManager.LoadScene(PlayerPrefs.GetInt("UnlockedLevel",0));
    }
}
