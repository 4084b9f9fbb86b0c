/*
 * Turns the shared GameManager state into which UI panel is shown, and routes button presses and
 * the Escape key into changes of that state. Button handlers mostly write
 * GameManager.Instance.mainstate, plus time scale, score and scene calls; Update reads that state
 * every frame, swaps panels when a state's panel is not yet active, toggles camera following and
 * maps Escape to a neighbouring screen. Game over happens in two steps: OnGameOver stops the run
 * and saves scores at once, then GameOverTimer switches the state 2.5 seconds later and counts
 * toward an ad. Start relies on Controler.Instance and SoundManager.Instance already being
 * assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake by the most recent instance to wake, with no duplicate check.
    /// </summary>
    private static GUIManager instance;
    public static GUIManager Instance
    {
        get { return instance; }
    }

    public GameObject mainMenuObj;
    public GameObject gameHUDObj;
    public GameObject levelsObj;
    public GameObject pauseObj;
    public GameObject gameOverObj;
    public GameObject levelCompleteObj;
    public GameObject howToPlayObj;
    public GameObject quitObj;
    /// <summary>
    /// Set true only by OnPlay and cleared by Start and OnMenu.
    /// </summary>
    public bool playGame;

    /// <summary>
    /// Driven each frame from Controler.Instance.speed, with its maximum taken from maxSpeed in
    /// Start.
    /// </summary>
    public Slider speedIndicator;

    /// <summary>
    /// Counts game overs down to the next ad; it starts at 2 in Start.
    /// </summary>
    private int iterations;

    private void Awake()
    {
        instance = this;
    }

	void Start ()
	{
        speedIndicator.maxValue = Controler.Instance.maxSpeed;
        playGame = false;
        iterations = 2;
        SoundManager.Instance.PlayGameMusic();
	}
    
    public void ShowPauseMenuAd()
    {
        AdsAPI.instance.PauseMenuAD();
    }
    
    public void ShowGameOverAd()
    {
        // Example: from 2, the first game over drops it to 1 with no ad, and the second reaches 0,
        // shows the ad and refills to 2, so one ad plays on every second game over.
        iterations--;
        if (iterations == 0)
        {
            AdsAPI.instance.GameOverAD();
            iterations = 2;
        }
    }
    
    public void OnHowToPlay()
    {
        GameManager.Instance.mainstate = GameManager.MainStates.HOWTOPLAY;
    }

    public void OnShare()
    {   
		share();
	}

    public void OnMoreApps()
    {
        MoreApps();
    }
    
    public void OnQuit()
    {
        GameManager.Instance.mainstate = GameManager.MainStates.QUIT;
    }

    public void OnResume()
    {
        GameManager.Instance.mainstate = GameManager.MainStates.GAME;
        // Undoes the zero time scale set by OnPause; Escape in PAUSE also ends up here.
        Time.timeScale = 1;
    }
    
    public void OnRestart()
    {
        // Reloads the scene at build index 1; time scale is reset as well because a restart can
        // come from the pause menu, where it is 0.
        Application.LoadLevel(1);
        GameManager.Instance.mainstate = GameManager.MainStates.GAME;
        ScoreManager.Instance.ResetScore();
        Time.timeScale = 1;
    }

    public void OnMenu()
    {   
        // Reloads the same scene as OnRestart but leaves the state at MENU, so Update shows the
        // main menu panel.
        Application.LoadLevel(1);  
        GameManager.Instance.mainstate = GameManager.MainStates.MENU;
        playGame = false;
        Time.timeScale = 1;    
    }

	public void OnPause()
	{
		GameManager.Instance.mainstate = GameManager.MainStates.PAUSE;
        ScoreManager.Instance.ShowScoresOnPause();
        // A zero time scale halts scaled time, so Time.deltaTime-driven movement stops; the pause
        // ad is requested after the state and score text are set.
        Time.timeScale = 0;
        ShowPauseMenuAd();
	}
    
    public void GameOverTimer()
    {
        // Called by the Invoke in OnGameOver.
        GameManager.Instance.mainstate = GameManager.MainStates.GAMEOVER;
        ShowGameOverAd();
    }

    public void OnGameOver()
    {
        // Stops the run before the panel appears; SaveScore must come before ShowScoresOnGameOver
        // so the shown high and total scores include this run.
        SantaAnimations.Instance.DeathAnimation();
        Controler.Instance.speed = 0;
        ScoreManager.Instance.SaveScore();
        ScoreManager.Instance.ShowScoresOnGameOver();
        // The panel switch waits 2.5 seconds of scaled time, and the death animation stays on
        // screen meanwhile; at a time scale of 0 the wait would not advance.
        Invoke("GameOverTimer", 2.5f);
    }

    public void OnPlay()
    {
        GameManager.Instance.mainstate = GameManager.MainStates.GAME;
        playGame = true;
    }
    
    /// <summary>
    /// Unlike OnPlay, this leaves playGame unchanged.
    /// </summary>
    public void StartLevel()
    {
        GameManager.Instance.mainstate = GameManager.MainStates.GAME;
    }
    
    /// <summary>
    /// Application.Quit does nothing inside the editor.
    /// </summary>
    public void QuitYes()
    {
        Application.Quit();
    }

    public void QuitNo()
    {
        GameManager.Instance.mainstate = GameManager.MainStates.MENU;
    }
    
    public void share() 
    {
		// Passes a fixed title and an invite message containing a store link to
		// SPShareUtility.ShareMedia.
		SPShareUtility.ShareMedia("Santa Surfer!","Play Santa Surfer With Me! \n https://play.google.com/store/apps/details?id=com.valrizo.santasurfer");
	}

	public void scoreShare() 
    {
        // Uses the current in-memory score, not the stored high score.
        SPShareUtility.ShareMedia("Santa Surfer!","I scored " + ScoreManager.Instance.score + " in Santa Surfer! Can you beat it?");
	}

    public void MoreApps()
    {
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Valrizo");
    }
    
    
	// Update is called once per frame
	void Update ()
	{   
        // The slider tracks live speed every frame, including while paused, since Update still
        // runs at a time scale of 0.
        speedIndicator.value = Controler.Instance.speed;

        // Following is off on the main menu and the quit prompt and on in every other state; the
        // camera is looked up by tag every frame, so the scene needs an object tagged MainCamera
        // that carries SmoothFollow.
        if (GameManager.Instance.mainstate == GameManager.MainStates.MENU || GameManager.Instance.mainstate == GameManager.MainStates.QUIT)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>().EnableCamera(false);
        }
        
        else
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>().EnableCamera(true);
        }
        
        // The Escape checks form one else-if chain so that a single press moves one step; separate
        // ifs would send MENU to QUIT and straight back in the same frame. GAMEOVER and
        // LEVELCOMPLETE ignore Escape.
        if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.MENU)
        {
            
            GameManager.Instance.mainstate = GameManager.MainStates.QUIT;
            
        } 
        
        else if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.QUIT)
        {
            
            GameManager.Instance.mainstate = GameManager.MainStates.MENU;
            
        } 
        
        else if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.PAUSE)
        {
            GameManager.Instance.mainstate = GameManager.MainStates.GAME;
            // OnResume sets GAME again and restores the time scale to 1.
            OnResume();
        }
        
        else if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.GAME)
        {
            GameManager.Instance.mainstate = GameManager.MainStates.PAUSE;
            // OnPause sets PAUSE again, freezes time, and shows scores and the pause ad.
            OnPause();
        }
        
        else if(Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.LEVELS)
        {   
            GameManager.Instance.mainstate = GameManager.MainStates.MENU;
        }
        
        else if(Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.HOWTOPLAY)
        {
            GameManager.Instance.mainstate = GameManager.MainStates.MENU;
        }
        
        // Each branch fires only while its state's panel is inactive, so it runs on the first
        // frame after a state change, shows that one panel and hides the other seven; while the
        // panel stays active, later frames skip the chain.
        if (GameManager.Instance.mainstate == GameManager.MainStates.GAME && gameHUDObj.activeSelf == false)
        {
            // Both GAME and MENU request game music; SoundManager restarts it only if it is not
            // already playing.
            SoundManager.Instance.PlayGameMusic();
            
            gameHUDObj.SetActive(true);
            mainMenuObj.SetActive(false);
            levelsObj.SetActive(false);
            pauseObj.SetActive(false);
            gameOverObj.SetActive(false);
            levelCompleteObj.SetActive(false);
            howToPlayObj.SetActive(false);
            quitObj.SetActive(false);
            
        }
        
        else if (GameManager.Instance.mainstate == GameManager.MainStates.MENU && mainMenuObj.activeSelf == false)
        {
            SoundManager.Instance.PlayGameMusic();
            
            gameHUDObj.SetActive(false);
            mainMenuObj.SetActive(true);
            levelsObj.SetActive(false);
            pauseObj.SetActive(false);
            gameOverObj.SetActive(false);
            levelCompleteObj.SetActive(false);
            howToPlayObj.SetActive(false);
            quitObj.SetActive(false);
        }
        
        else if(GameManager.Instance.mainstate == GameManager.MainStates.LEVELS && levelsObj.activeSelf == false)
        {
            // This and the later panel switches leave music alone, so whatever track was playing
            // continues.
            gameHUDObj.SetActive(false);
            mainMenuObj.SetActive(false);
            levelsObj.SetActive(true);
            pauseObj.SetActive(false);
            gameOverObj.SetActive(false);
            levelCompleteObj.SetActive(false);
            howToPlayObj.SetActive(false);
            quitObj.SetActive(false);
        }
        
        else if(GameManager.Instance.mainstate == GameManager.MainStates.PAUSE && pauseObj.activeSelf == false)
        {
            gameHUDObj.SetActive(false);
            mainMenuObj.SetActive(false);
            levelsObj.SetActive(false);
            pauseObj.SetActive(true);
            gameOverObj.SetActive(false);
            levelCompleteObj.SetActive(false);
            howToPlayObj.SetActive(false);
            quitObj.SetActive(false);
        }
        
        else if (GameManager.Instance.mainstate == GameManager.MainStates.GAMEOVER && gameOverObj.activeSelf == false)
        {
            gameHUDObj.SetActive(false);
            mainMenuObj.SetActive(false);
            levelsObj.SetActive(false);
            pauseObj.SetActive(false);
            gameOverObj.SetActive(true);
            levelCompleteObj.SetActive(false);
            howToPlayObj.SetActive(false);
            quitObj.SetActive(false);
        }
        
        else if (GameManager.Instance.mainstate == GameManager.MainStates.LEVELCOMPLETE && levelCompleteObj.activeSelf == false)
        {
            gameHUDObj.SetActive(false);
            mainMenuObj.SetActive(false);
            levelsObj.SetActive(false);
            pauseObj.SetActive(false);
            gameOverObj.SetActive(false);
            levelCompleteObj.SetActive(true);
            howToPlayObj.SetActive(false);
            quitObj.SetActive(false);
        }
        
        else if (GameManager.Instance.mainstate == GameManager.MainStates.HOWTOPLAY && howToPlayObj.activeSelf == false)
        {
            gameHUDObj.SetActive(false);
            mainMenuObj.SetActive(false);
            levelsObj.SetActive(false);
            pauseObj.SetActive(false);
            gameOverObj.SetActive(false);
            levelCompleteObj.SetActive(false);
            howToPlayObj.SetActive(true);
            quitObj.SetActive(false);
        }
        
        else if (GameManager.Instance.mainstate == GameManager.MainStates.QUIT && quitObj.activeSelf == false) 
        {
            gameHUDObj.SetActive(false);
            mainMenuObj.SetActive(false);
            levelsObj.SetActive(false);
            pauseObj.SetActive(false);
            gameOverObj.SetActive(false);
            levelCompleteObj.SetActive(false);
            howToPlayObj.SetActive(false);
            quitObj.SetActive(true);
        }
        
	}
}
