/*
 * Drives the in-game HUD and the pause, options, win and lose panels. Start loads the audio and
 * joystick settings from PlayerPrefs into the dropdowns, and Update watches Time.timeScale to show
 * or hide the pause panel and input rig. Resume only restores the time scale, so the panel is
 * hidden by the next Update. NextLevel, MainMenu, Restart and Exit each charge 0.2 energy and save
 * it to PlayerPrefs before changing scene or quitting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class InGameMenu : MonoBehaviour
{
    public Text targetText;
    public Text timeText;
    public Text winReward;
    public GameObject pauseMenuPanel;
    public GameObject pauseMenu;
    public GameObject inputRig;
    public GameObject losePanel;
    public GameObject winPanel;
    public GameObject timeParent;
    public GameObject cutScenePanel;
    public GameObject optionsMenu;
    public GameObject joyStickOption;
    public GameObject noEnergy;
    InfoPopup m_InfoPopUp;
    public Dropdown audioDropdown;
    public Dropdown joyStickDropdown;
    public GameManager gameManager;
    bool pause;
    // Start is called before the first frame update
    void Start()
    {
        // A missing key reads as "ON", so only a stored "OFF" selects index 1, and any other
        // stored string selects index 0.
        if (PlayerPrefs.GetString("Audio", "ON") == "OFF")
        {
            audioDropdown.value = 1;
        }
        else
        {
            audioDropdown.value = 0;
        }
        int value = PlayerPrefs.GetInt("Joystick", 0);
        joyStickDropdown.value = value;
        m_InfoPopUp = FindObjectOfType<InfoPopup>();
    }
    public void UpdateJoystick()
    {
        // Any index other than 1 is saved as 0, so the stored value is always 0 or 1.
        if(joyStickDropdown.value == 1)
        {
            PlayerPrefs.SetInt("Joystick", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Joystick", 0);
        }
    }
    void Update()
    {
        // The pause flag makes each branch run once per change of time scale, so the interstitial
        // shows once per pause; scales other than 0 or 1 change nothing.
        if(Time.timeScale == 0 && !pause)
        {
            pauseMenuPanel.SetActive(true);
            inputRig.SetActive(false);
            pause = true;
            AdsScript.advertise.ShowStaticInterstitial();
        }
        else if(Time.timeScale == 1 && pause)
        {
            pauseMenuPanel.SetActive(false);
            inputRig.SetActive(true);
            pause = false;
        }
    }
    public void Options()
    {
        pauseMenu.SetActive(false);
        optionsMenu.SetActive(true);
    }
    public void ScreenTapPlay()
    {
        // Looked up by object name on the first tap when the Inspector field is empty.
        if(gameManager == null)
        {
            gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        }
       gameManager.endCutScene = true;
    }
    public void UpdateTargetInfo(string msg)
    {
        targetText.text = $"{msg}";
    }
    public void ShowInfo(string msg)
    {
        m_InfoPopUp.ShowMessage(msg, 2, 0.3f);
    }
    public void ShowTimer(float time)
    {
        // The cast binds before the division, so 125.7 seconds becomes 125 and shows "2min:5sec".
        timeText.text = $"{(int)time / 60}min:{(int)time % 60}sec";
    }
    public void ShowCountdown(string msg, float duration, float fadeTime)
    {
        m_InfoPopUp.ShowCountdown(msg, duration, fadeTime);
    }
    public void BackFromOptions()
    {
        pauseMenu.SetActive(true);
        optionsMenu.SetActive(false);
    }
    public void JoystickDropdown(int value)
    {
        // Index 0 turns the DynamicRegion off, and every other index turns it on.
        if(value == 0)
        {
            joyStickOption.GetComponent<ControlFreak2.DynamicRegion>().enabled = false;
        }
        else
        {
            joyStickOption.GetComponent<ControlFreak2.DynamicRegion>().enabled = true;
        }
    }
    public void Resume()
    {
        // Outside a pause this does nothing.
        if(pause)
        {
            Time.timeScale = 1;
            gameManager.Pause = false;
        }
    }
    public void NextLevel()
    {
        float energy = gameManager.playerData.playerEnergy;
        energy -= 0.2f;
        // Each scene change costs 0.2 energy. With 0.3 the game goes on with 0.1 left. With 0.1
        // the result is -0.1, which fails, so the no-energy panel opens instead of loading.
        if (energy>=0)
        { 
            gameManager.playerData.playerEnergy = energy;
            PlayerPrefs.SetFloat("PlayerEnergy", energy);
            GameObject.Find("GameManager").GetComponent<GameManager>().NextLevel();
            SceneManager.LoadScene("Loading");
        }
        else
        {
            noEnergy.SetActive(true);
        }
    }
    public void MainMenu()
    {
        float energy = gameManager.playerData.playerEnergy;
        energy -= 0.2f;
        // Unlike NextLevel and Restart, scene 0 loads even when energy is too low, and in that
        // case nothing is charged.
        if (energy >= 0)
        {
            gameManager.playerData.playerEnergy = energy;
            PlayerPrefs.SetFloat("PlayerEnergy", energy);
        }
        Debug.Log(gameManager.playerData.playerEnergy);
        SceneManager.LoadScene(0);
        AdsScript.advertise.ShowStaticInterstitial();
    }
    public void Restart()
    {
        float energy = gameManager.playerData.playerEnergy;
        energy -= 0.2f;
        if (energy >= 0)
        {
            gameManager.playerData.playerEnergy = energy;
            PlayerPrefs.SetFloat("PlayerEnergy", energy);
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        else
        {
            noEnergy.SetActive(true);
        }
        Debug.Log(gameManager.playerData.playerEnergy);
    }
    public void Exit()
    {
        float energy = gameManager.playerData.playerEnergy;
        energy -= 0.2f;
        if (energy >= 0)
        {
            gameManager.playerData.playerEnergy = energy;
            PlayerPrefs.SetFloat("PlayerEnergy", energy);
        }
        else
        {
            // Only PlayerPrefs is set to 0 here; the in-memory playerEnergy keeps its old value.
            PlayerPrefs.SetFloat("PlayerEnergy",0);
        }
        Debug.Log(gameManager.playerData.playerEnergy);
        Application.Quit();
    }
}
