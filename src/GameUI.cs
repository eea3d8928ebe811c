/*
 * Runs the in-game HUD and the flow of a run. Start freezes time until StartGame sets
 * Time.timeScale to 1. Pause, PauseOnFocusLoose and the Escape check in Update share one pause
 * state, which is Time.timeScale itself; pausing drops the player's music to a low volume and
 * disables the attack and jump buttons. The mute choice is kept in the "Mute" PlayerPrefs key,
 * AudioListener.pause and the audio button sprite. Other scripts use the static instance to report
 * gold, end the run and show the stage banner; leaving for the menu or shop saves player data
 * first, but a restart does not.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameUI : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so other scripts can use it only after this component has started.
    /// </summary>
    public static GameUI instance;
    public CarController player;
    public GameObject startView;
    public GameObject gameOverView;
    public GameObject pauseView;
    public GameObject loadingView;
    public Button pauseButt;
    public Button attackButt;
    public Button jumpButt;
    public Image audioButtImg;
    public Sprite muted;
    public Sprite notMuted;
    public Text overGold;
    public Text overDistance;
    public Text overKills;
    public Text goldText;
    public GameObject noFuelText;
    public GameObject stageComplete;
    /// <summary>
    /// Holds the last gold value passed to UpdateGoldBar, so the game-over screen can show it
    /// again.
    /// </summary>
    int localGold;
    public int zombiesKilled;
    /// <summary>
    /// Stays false until StartGame runs, so Escape and focus loss cannot pause the run while the
    /// start view is showing.
    /// </summary>
    bool started = false;

    CircleCollider2D jumpTrigger;

    private void Start()
    {
        instance = this;
        // Freezes the game behind the start view; StartGame sets the timescale back to 1.
        Time.timeScale = 0;
        CheckSound();
    }

    /// <summary>
    /// Unlike Pause, this method only pauses and never resumes, so losing focus while already
    /// paused leaves the game paused.
    /// </summary>
    public void PauseOnFocusLoose() 
    {
        if (!player.gameOver && started)
        {
            pauseView.SetActive(true);
            attackButt.interactable = false;
            jumpButt.interactable = false;
            player.mainAudio.volume = 0.05f;
            Time.timeScale = 0;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !player.gameOver && started)
        {
            Pause();
        }
    }

    void CheckSound()
    {
        // Any stored value other than 1 counts as unmuted and is rewritten as 0, so the key holds
        // 0 or 1 afterwards.
        if (PlayerPrefs.GetInt("Mute", 0) == 1)
        {
            AudioListener.pause = true;
            PlayerPrefs.SetInt("Mute", 1);
            audioButtImg.sprite = muted;
        }
        else
        {
            AudioListener.pause = false;
            PlayerPrefs.SetInt("Mute", 0);
            audioButtImg.sprite = notMuted;
        }
    }

    public void AudioSwitcher()
    {
        // Toggles from the listener's current state, not from the stored key, then writes the new
        // state back to the key.
        if (AudioListener.pause == false)
        {
            AudioListener.pause = true;
            PlayerPrefs.SetInt("Mute", 1);
            audioButtImg.sprite = muted;
        }
        else
        {
            AudioListener.pause = false;
            PlayerPrefs.SetInt("Mute", 0);
            audioButtImg.sprite = notMuted;
        }
    }

    public void StartGame()
    {
        Time.timeScale = 1;
        started = true;
        player.mainAudio.Play();
        startView.SetActive(false);
    }

    public void Restart()
    {
        loadingView.SetActive(true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void ToMainMenu()
    {
        player.SaveData();
        loadingView.SetActive(true);
        SceneManager.LoadScene("MainMenu");
    }

    public void ToShop()
    {
        player.SaveData();
        SceneManager.LoadScene("Upgrades");
    }

    public void Pause()
    {
        // The timescale doubles as the pause flag, and only exactly 1 counts as running; any other
        // value, including the 0 set in Start, takes the resume branch.
        if (Time.timeScale == 1)
        {
            pauseView.SetActive(true);
            attackButt.interactable = false;
            jumpButt.interactable = false;
            player.mainAudio.volume = 0.05f;
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
            pauseView.SetActive(false);
            attackButt.interactable = true;
            jumpButt.interactable = true;
            player.mainAudio.volume = 0.4f;
        }
    }

    public void UpdateGoldBar(int gold)
    {
        goldText.text = "x" + gold;
        localGold = gold;
    }

    public void GameOver()
    {
        pauseButt.interactable = false;
        attackButt.interactable = false;
        jumpButt.interactable = false;
        // The distance is cast to int, so it is truncated: 123.75 shows as 123.
        overDistance.text = Localisation.GetString("Score") + ((int)ObjectPooler.instance.wholeDistance);
        overGold.text = Localisation.GetString("Coins") + localGold;
        overKills.text = Localisation.GetString("Kills") + zombiesKilled;
        gameOverView.SetActive(true);
        ZombieAudio.instance.source.enabled = false;
    }

    public void StageCompleteShow()
    {
        stageComplete.SetActive(true);
        // Hides the banner two seconds later by calling the method by name; Invoke runs on scaled
        // time, so a pause delays the hide.
        Invoke("StageCompleteHide", 2);
    }

    private void OnApplicationQuit()
    {
        // Counts app exits in the "Rate" key; MenuUI.QuitGame adds to the same counter.
        PlayerPrefs.SetInt("Rate", PlayerPrefs.GetInt("Rate", 0) + 1);
    }

    void StageCompleteHide()
    {
        stageComplete.SetActive(false);
    }
   
    private void OnGUIJump()
    {
    }
}
