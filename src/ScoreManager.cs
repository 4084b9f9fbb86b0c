/*
 * Holds the current run's score and gift count, writes them to the HUD, pause and game over texts,
 * and keeps the high and total scores in PlayerPrefs. The score only grows through UpdateScore and
 * is cleared by ResetScore; SaveScore should run once per game over, before ShowScoresOnGameOver
 * reads the stored values.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour 
{
    private static ScoreManager instance;
    public static ScoreManager Instance
    {
        get { return instance; }
    }

    public int score;
    public Text showScore, giftCollected;

    public Text showScoreOnPause;
    public Text showScoreOnGameOver, showHighScoreOnGameOver, showTotalScoreOnGameOver; 

    public int giftCount;

    private string timeString;
    
    private void Awake()
    {
        instance = this;
    }

	void Start ()
    {
        giftCount = 0;
	}

    /// <summary>
    /// Formats seconds as minutes:seconds with each part padded to two digits; for example, 75
    /// gives 1 and 15, so 01:15, and 605 gives 10:05, while minutes above 99 print in full.
    /// </summary>
    public string GetTimeString(int timeTkn)
    {
        int mins = timeTkn / 60;
        int sec = timeTkn % 60;
        
        if (sec < 10 && mins < 10) 
        {
            timeString = "0" + mins.ToString() + ":" + "0" + sec.ToString();
        }
        
        else if (sec > 9 && mins < 10) 
        {
            timeString = "0" + mins.ToString() + ":" + sec.ToString();
        }
        
        else if (sec < 10 && mins > 9)
        {
            timeString = mins.ToString() + ":" + "0" + sec.ToString();
        }
        
        else
        {
            timeString = mins.ToString() + ":" + sec.ToString();
        }
        
        return timeString;
    }

    public void GiftCount()
    {
        giftCount++;
    }

    public void UpdateScore(int scoreInrement)
    {
        // The HUD text is not refreshed here; UpdateScoreOnGamePlay does that.
        score += scoreInrement;
    }

    public void SaveScore()
    {
        // A missing key reads as 0, and the high score changes only when strictly beaten, while
        // totalScore adds every saved run, so saving twice counts a run twice.
        if (score > PlayerPrefs.GetInt("highScore"))
        {
            PlayerPrefs.SetInt("highScore", score);
        }
        PlayerPrefs.SetInt("totalScore", PlayerPrefs.GetInt("totalScore") + score);
    }

    public void ResetScore()
    {
        score = 0;
        giftCount = 0;
        // Pushes the zeroed values to the HUD right away.
        UpdateScoreOnGamePlay();
    }

    public void ShowScoresOnGameOver()
    {
        showScoreOnGameOver.text = "" + score;
        showHighScoreOnGameOver.text = "" + PlayerPrefs.GetInt("highScore");
        showTotalScoreOnGameOver.text = "" + PlayerPrefs.GetInt("totalScore");
    }

    public void ShowScoresOnPause()
    {
        showScoreOnPause.text = "" + score;
    }
    
    public void UpdateScoreOnGamePlay()
    {
        showScore.text = "" + score;
        giftCollected.text = "" + giftCount;
    }
    
    public void SpeedBoost()
    {
        Controler.Instance.BoostOnTap();
    }

	void Update ()
	{  
	    
	}
}
