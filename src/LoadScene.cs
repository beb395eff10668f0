/*
 * Routes to the main menu via the Loading scene by leaving its name in Global.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LoadScene : MonoBehaviour
{
    public void LoadMainMenu()
    {
        Global.GetInstance().loadName = "MainMenu";
        SceneManager.LoadScene("Loading");
    }
}
