/*
 * Runs one level from cutscene to result. Awake picks the animal and spawn points in Hunt and
 * Survive modes, or activates one campaign sub-level. Start then launches GameLoop, which runs the
 * starting, playing and ending coroutines in that order. During play, ReduceTimer ticks once a
 * second and updates the timer and target text. Each mode waits until its goal is met, the time
 * runs out or the public lose flag is set. The result schedules a fade at 2 seconds and Win or
 * Lose at 3 seconds; both show a panel and set the time scale to zero.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

    private GameManager instance;

    public GameObject levelLoadFadeObj;

    public enum GameState
    {
        GameStart,
        GamePlay,
        EndResult
    }

    [SerializeField]
	private GameObject m_GameLostPanel;
    [SerializeField]
	private GameObject m_GameWonPanel;
    [SerializeField]
    private GameObject m_CutSceneCam;

	public float m_StartDelay = 3f;
    public float m_EndDelay = 3f;
    
	[SerializeField]
	private Transform[] m_AnimalSpawnPoints;
	[SerializeField]
	private Transform[] m_PlayerSpawnPoints;
	[SerializeField]
	private GameObject[] m_AnimalsPrefabs;
    [SerializeField]
    private GameObject[] m_CampignSubLevels;
    [SerializeField]
    private Transform[] m_CampignSubLevelsCam;
    [SerializeField]
    private GameObject[] m_SceneAnimalsPrefabs;
    [SerializeField]
    private GameObject[] m_CampignWeaponPrefabs;
    [SerializeField]
    private GameObject m_PlayerGameObject;

	private WaitForSeconds 	m_StartWait;
	private WaitForSeconds 	m_EndWait;
    
    public float m_GameDuration=20;
    private bool m_GameTimerBool;
    
    private int m_LevelGems;
    private int m_LevelCoins;

    public GameType gameType;
	public GameState gameState;
    public WeaponBehavior[] weaponsBehavior;
    public LevelData levelData;
    public PlayerData playerData;
    public InGameMenu inGameMenu;
    public Text targetText;

	int randAnimalPos;
	int randAnimal;
	int randPlayer;

    GameObject animal;
    Emerald_Animal_AI animalAi;

    FPSPlayer fpsPlayer;

    //if end cut scene is true, game starts.
    public bool endCutScene;
    private bool win;
    /// <summary>
    /// Set by GameOverScript when something tagged "Flesh" enters its trigger; any mode then ends
    /// in a loss.
    /// </summary>
    public bool lose;

    /// <summary>
    /// Only Survive mode increments this; ReduceTimer compares it with the sub-level's totalAnimals
    /// to build the target text.
    /// </summary>
    public int animalKilled;

    private bool once;
    /// <summary>
    /// Campaign play ends when this is set; with the timer and lose flag both clear, it leads to
    /// Win.
    /// </summary>
    public bool campignOnce;

    GameObject[]campAnimals;
    Emerald_Animal_AI[]campEmeraldAi;

    public bool Pause;

    


	void Awake()
	{
        if (levelData.gameType.gameType != GameType.Type.Campign)
        {
            // The int overload of Random.Range excludes the upper bound, so this is always 0 and
            // the first spawn point is used.
            randAnimalPos = Random.Range(0, 1);
            randAnimal = Random.Range(0, m_AnimalsPrefabs.Length);
            if (levelData.gameType.gameType != GameType.Type.Survive)
            {
				//Range does not include upper range.
                randPlayer = randAnimalPos;
                fpsPlayer = m_PlayerGameObject.GetComponentInChildren<FPSPlayer>();
                m_PlayerGameObject.transform.position = m_PlayerSpawnPoints[randPlayer].position;
                m_PlayerGameObject.transform.rotation = m_PlayerSpawnPoints[randPlayer].rotation;
            }
            Debug.Log(randAnimal);
            Debug.Log(randPlayer);
            animal = Instantiate(m_AnimalsPrefabs[randAnimal], m_AnimalSpawnPoints[randAnimalPos].position, Quaternion.identity) as GameObject;
            animalAi = animal.GetComponent<Emerald_Animal_AI>();
            // Duration is indexed first by level, then by sub-level; it is read again in Start and
            // GameStarting, and the value left after GameStarting is the one the timer uses.
            m_GameDuration = levelData.subLevelData[levelData.levelNumber].gameDuration[levelData.subLevelNumber];


            if (m_CutSceneCam != null)
            {
                m_CutSceneCam.GetComponent<SmoothFollowC>().target = animal.transform;
            }
        }
        else
        {
            // Campaign mode spawns no animal here; the cutscene camera follows the matching entry
            // of m_CampignSubLevelsCam, so both arrays must cover subLevelNumber.
            m_CampignSubLevels[levelData.subLevelNumber].SetActive(true);
            Debug.Log(levelData.subLevelNumber);

            
            if (m_CutSceneCam != null)
            {
                m_CutSceneCam.GetComponent<SmoothFollowC>().target = m_CampignSubLevelsCam[levelData.subLevelNumber];
            }
        }

	}

	private void Start ()
	{
		InitScene ();

        if (levelData.gameType.gameType == GameType.Type.Campign)
        {
            Camera.main.depth = 0;
        }
        m_GameDuration = levelData.subLevelData[levelData.levelNumber].gameDuration[levelData.subLevelNumber];
		gameState = GameState.GameStart;
		// The delays are read once here, so later changes to m_StartDelay or m_EndDelay have no
		// effect on these waits.
		m_StartWait = new WaitForSeconds (m_StartDelay);
		m_EndWait = new WaitForSeconds (m_EndDelay);
		
		StartCoroutine (GameLoop ());
	}

    private void InitScene()
    {
    }
    private void ShowTarget(float killed,float goal)
    {

        // Shows the remaining count, for example goal 5 and 2 killed gives "Target: 3".
        targetText.text = string.Format("Target: {0}",Mathf.Abs((goal-killed)));
    }

	public void IncrementCoins(int inc)
	{
		m_LevelCoins += inc;
	}
	public void IncrementGems(int inc)
	{
		m_LevelGems += inc;
	}

	private IEnumerator GameLoop ()
    {
		yield return StartCoroutine (GameStarting ());
        yield return StartCoroutine(GamePlaying());
        yield return StartCoroutine(GameEnding());
	}
    public void ResetPrefs()
    {
        m_LevelGems = 0;
        m_LevelCoins = 0;
    }

	private IEnumerator GameStarting()
    {
		gameState = GameState.GameStart;
        inGameMenu.inputRig.SetActive(false);
        inGameMenu.cutScenePanel.SetActive(true);
        
        // Waits frame by frame until endCutScene is set; when m_CutSceneCam is unassigned or
        // destroyed, Unity's null check breaks out at once.
        while(!endCutScene)
        {
            if(!m_CutSceneCam)
            {
                break;
            }
            yield return null;
        }

        inGameMenu.cutScenePanel.SetActive(false);

        if (m_CutSceneCam != null)
        {
            m_CutSceneCam.SetActive(false);
        }

        if (levelData.gameType.gameType == GameType.Type.Campign)
        {
            // Restores the main camera depth that Start raised to 0 for the campaign cutscene.
            Camera.main.depth = -1;   
        }

		if(levelData.gameType.gameType==GameType.Type.Survive)
		{
			// Survive mode replaces the animal spawned in Awake with a new one of the same prefab
			// at the same point.
			Destroy(animal,0.1f);
            animal = Instantiate (m_AnimalsPrefabs[randAnimal], m_AnimalSpawnPoints[randAnimalPos].position, Quaternion.identity) as GameObject;
            animalAi = animal.GetComponent<Emerald_Animal_AI>();
		}

        m_GameDuration = levelData.subLevelData[levelData.levelNumber].gameDuration[levelData.subLevelNumber];
        inGameMenu.inputRig.SetActive(true);
        // Input is already enabled while the start delay runs.
        yield return m_StartWait;
    }
    private void CountDown()
    {
        StartCoroutine("StartCountdown");
    }

    private IEnumerator StartCountdown()
    {
        yield return new WaitForSeconds(m_StartDelay);
    }


	private IEnumerator GamePlaying()
    {
        gameState = GameState.GamePlay;
        // Fires ReduceTimer immediately and then every second; the first call already removes one
        // second.
        InvokeRepeating("ReduceTimer", 0.0f, 1.0f);
        if(levelData.gameType.gameType==GameType.Type.Survive)
        {
            
            Emerald_Animal_AI emeraldAi = animal.gameObject.GetComponent<Emerald_Animal_AI>();
            once = true;
            // Checks the current animal's health every frame; each death destroys it after 5
            // seconds, counts a kill and spawns the same prefab at a random spawn point. With
            // totalAnimals 3, the third kill ends the loop.
            while(animalKilled< levelData.subLevelData[levelData.levelNumber].totalAnimals[levelData.subLevelNumber] && !lose && !m_GameTimerBool)
            {
                if(emeraldAi.currentHealth <= 0)
                {
                    Destroy(animal,5f);
                    animalKilled++;
                    randAnimalPos = Random.Range(0, m_AnimalSpawnPoints.Length);
                    animal = Instantiate(m_AnimalsPrefabs[randAnimal], m_AnimalSpawnPoints[randAnimalPos].position, Quaternion.identity) as GameObject;
                    emeraldAi = animal.gameObject.GetComponent<Emerald_Animal_AI>();
                }
                yield return null;
            }
        }else if(levelData.gameType.gameType==GameType.Type.Hunt)
        {
            //Get the emerald Ai
            Emerald_Animal_AI emeraldAi = animal.gameObject.GetComponent<Emerald_Animal_AI>();
            // Hunt ends when the single animal's health reaches zero.
            while(emeraldAi.currentHealth > 0 && !lose && !m_GameTimerBool)
            {
                yield return null;
            }
        }else
        {
            while(!m_GameTimerBool && !lose && !campignOnce)
            {
                yield return null;
            }

        }

		if(levelData.gameType.gameType == GameType.Type.Campign)
		{
			// A campaign win needs campignOnce, because its loop can also end on the timer or on
			// lose.
			if(!lose && !m_GameTimerBool && campignOnce)
			{
				// Invoke uses scaled time, so the fade starts one second before the result panel.
				Invoke("FadeOut",2);
				Invoke("Win",3);		
	        }else{
				Invoke("FadeOut",2);
				Invoke("Lose",3);
	       	}
		}else
		{
	        // In Hunt and Survive, the loop ended on the goal unless lose or the timer flag is
	        // set.
	        if(!lose && !m_GameTimerBool)
			{
				Invoke("FadeOut",2);
				Invoke("Win",3);		
	        }else{
				Invoke("FadeOut",2);
				Invoke("Lose",3);
	       	}
		}
        
    }
	void FadeOut()
	{
        GameObject fadeOut = Instantiate(levelLoadFadeObj) as GameObject;
        fadeOut.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black,2f,false);
	}
    void Win()
    {
		AdsScript.advertise.ShowStaticInterstitial();
        m_GameLostPanel.SetActive(false);
		m_GameWonPanel.SetActive(true);
        // The unlock key is the level name followed by the next sub-level number, for example
        // "Forest" on sub-level 2 gives key "Forest3".
        int nextSubLevel = levelData.subLevelNumber+1;

        inGameMenu.winReward.text = "Reward +100 Cash";
        // Adds 100 to the stored "Currency" value and writes the total both to playerData and to
        // PlayerPrefs.
        int playerCash = PlayerPrefs.GetInt("Currency");
        playerCash += 100;
        playerData.playerCurrency = playerCash;
        PlayerPrefs.SetInt("Currency", playerCash);
        PlayerPrefs.SetInt(levelData.levelNames[levelData.levelNumber] + nextSubLevel.ToString(), 1);
        // On the last sub-level the index is past the end of the array; the exception is
        // swallowed, so the pause below still runs.
        try
        {
            levelData.subLevelData[levelData.levelNumber].subLevelUnlocked[levelData.subLevelNumber + 1] = true;
        }catch
        {

        }
        
		// Freezing scaled time also stops ReduceTimer from counting down.
		Time.timeScale = 0;
	}
    void Lose()
    {
		AdsScript.advertise.ShowChartboostReward();
		m_GameLostPanel.SetActive(true);
		m_GameWonPanel.SetActive(false);
       Time.timeScale = 0;
    }
    void EndGame()
    {
        gameState = GameState.EndResult;
        // Setting the timer flag ends any of the play loops, and GamePlaying then treats the
        // result as a loss.
        m_GameTimerBool = true;
    }
    void ReduceTimer()
    {
        // Counts down only while time is positive and not frozen; a whole-number duration such as
        // 20 lands exactly on 0 and sets the timeout flag.
        if (m_GameDuration>0 && Time.timeScale !=0)
        {
            m_GameDuration -= 1;
        }
        if (m_GameDuration==0)
        {
            m_GameTimerBool = true;
        }
        CheckTimeOut();
        ShowTarget(animalKilled, levelData.subLevelData[levelData.levelNumber].totalAnimals[levelData.subLevelNumber]);
    }

    bool CheckTimeOut()
    {
        // Pushes the remaining time to the menu; ReduceTimer ignores the returned flag.
        inGameMenu.ShowTimer(m_GameDuration);
        return m_GameTimerBool;
    }
    
    private IEnumerator GameEnding()
    {
        yield return m_EndWait;
    }

    public void NextLevel()
    {
        // Moves to the next sub-level while the array has one. Otherwise it moves to the next
        // level's first sub-level, and after the last level it wraps to level 0 and sub-level 0.
        // For example, with 5 sub-levels, sub-level 4 moves on to the next level.
        if(levelData.subLevelNumber < levelData.subLevelData[levelData.levelNumber].subLevelUnlocked.Length-1)
        {
            levelData.subLevelNumber +=1;
			
        }else if(levelData.levelNumber<levelData.levelNames.Length-1)
        {
            levelData.subLevelNumber = 0;
            levelData.levelNumber += 1;
        }else
        {
            levelData.subLevelNumber = 0;
            levelData.levelNumber = 0;
        }
		AdsScript.advertise.ShowStaticInterstitial();
        
    }
}
