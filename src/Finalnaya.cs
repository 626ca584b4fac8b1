/*
 * Erases every saved PlayerPrefs key, then loads build-index scene 0.
 */
using UnityEngine;

public class Finalnaya : MonoBehaviour
{

    public void Nachat_Igru ( )
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }
}
