/*
 * Runs the in-game HUD: Start loads the saved score and level index from PlayerPrefs, hides both
 * end panels, shows item counts and the level's target score, and spawns that level's map prefab.
 * Every frame it polls the static time-up flag from ManageTime and opens the next-level or
 * game-over panel. Item buttons spend PlayerPrefs counts and refresh the labels, and navigation
 * handlers reset or advance the saved level before loading a scene by build index.
 */
using UnityEngine;

public class GameMenuMainGame : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance; it is reset to 0 by Replay and Back, and written
    /// to PlayerPrefs only when a level is passed.
    /// </summary>
    public static int playerScore;
    public UILabel lblbScore;
    public GameObject hudMenuGameOver;
    public GameObject hudMenuNextLvl;
    public ManageTime manageTimeobj;

    public UILabel lblBombCount;
    public UILabel lblTimeCount;
    public UILabel lblStrengCount;
    public UILabel lblTargetScore;
    public UIButton btBomb;
    public UIButton btTime;
    public UIButton btStreng;

    /// <summary>
    /// Indexed by the saved "CurrentLv", as bigmap is, so bigmap needs at least as many entries as
    /// this array.
    /// </summary>
    public int[] targetScore;
    public GameObject[] bigmap;
  
    void Start()
    {
        playerScore = PlayerPrefs.GetInt("PlayerScore", 0);
        UpdateLabelScore();
        hudMenuGameOver.SetActive(false);
        hudMenuNextLvl.SetActive(false);

        UpdateLblItemCount();
        lblTargetScore.text = targetScore[PlayerPrefs.GetInt("CurrentLv", 0)].ToString();

        Instantiate(bigmap[PlayerPrefs.GetInt("CurrentLv", 0)]);
    }

    public void UpdateLblItemCount()
    {
        // A default of 1 means a player with no saved counts starts with one of each item.
        lblBombCount.text = PlayerPrefs.GetInt("BombCount", 1).ToString();
        lblTimeCount.text = PlayerPrefs.GetInt("TimeCount", 1).ToString();
        lblStrengCount.text = PlayerPrefs.GetInt("StrengCount", 1).ToString();
        UpdateItemCanUse();
    }

    public void UpdateItemCanUse()
    {
        if (PlayerPrefs.GetInt("BombCount", 1) > 0)
        {
            btBomb.isEnabled = true;
        }
        else
        {
            btBomb.isEnabled = false;
        }

        if (PlayerPrefs.GetInt("StrengCount", 1) > 0)
        {
            btStreng.isEnabled = true;
        }
        else
        {
            btStreng.isEnabled = false;
        }

        // Same enable rule as the two blocks above: the button works only while the stored count
        // is above zero.
        btTime.isEnabled = PlayerPrefs.GetInt("TimeCount", 1) > 0;
    }

    void Update()
    {
        MenuGameOver();
    }

    public void UpdateLabelScore()
    {
        lblbScore.text = playerScore.ToString();
    }

    public void MenuGameOver()
    {
        // Runs every frame, so once time is up the panel is re-shown and the score re-saved each
        // frame. Example: with target 500, a score of 520 opens the next-level panel and 480 opens
        // game over.
        if (ManageTime.isTimeUp && playerScore >= targetScore[PlayerPrefs.GetInt("CurrentLv", 0)])
        {
            PlayerPrefs.SetInt("PlayerScore", playerScore);
            hudMenuNextLvl.SetActive(true);
        }
        else if(ManageTime.isTimeUp)
        {
            hudMenuGameOver.SetActive(true);
        }
    }

    public void OnClickReplay()
    {
        // Progress and score are cleared before scene 1 reloads, so Start reads level 0 and a
        // score of 0.
        PlayerPrefs.SetInt("CurrentLv", 0);
        PlayerPrefs.SetInt("PlayerScore", 0);
        playerScore = 0;
        UpdateLabelScore();
        Application.LoadLevel(1);
    }

    public void OnClickNextLvl()
    {
        // The index is saved before loading so the new scene's Start reads the next level; after
        // the last level it goes back to the first.
        PlayerPrefs.SetInt("CurrentLv", (PlayerPrefs.GetInt("CurrentLv", 0) + 1) % targetScore.Length);
        Debug.Log("Next lv");
        Application.LoadLevel(2);
    }

    public void UseMoreTime()
    {
        // The count drops by one before the refresh, and the button is disabled when it reaches 0.
        PlayerPrefs.SetInt("TimeCount", PlayerPrefs.GetInt("TimeCount", 1) - 1);
        UpdateLblItemCount();
        manageTimeobj.AddTime();
    }

	public void UseStreng()
	{
        PlayerPrefs.SetInt("StrengCount", PlayerPrefs.GetInt("StrengCount", 1) - 1);
        UpdateLblItemCount();
		// Static flag on PlayerController, read there.
		PlayerController.isStrong = true;
	}

    public void OnClickBack()
    {
        PlayerPrefs.SetInt("CurrentLv", 0);
        PlayerPrefs.SetInt("PlayerScore", 0);
        playerScore = 0;
        UpdateLabelScore();
        Application.LoadLevel(0);
    }

    public void ClickMoreGame()
    {
        // Opens a store search through a market URI.
        Application.OpenURL("market://search?q=pub:"+"DRAVOBEX.Inc");
    }
}
