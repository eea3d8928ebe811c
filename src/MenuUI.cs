/*
 * Runs the main menu. It restores the saved mute state, checks the bonus button once a second,
 * toggles an exit prompt with Escape, and loads the "Game" scene asynchronously while filling a
 * progress bar. The mute state is shared with the game scene through the "Mute" key and
 * AudioListener.pause, and quitting adds one to the "Rate" counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuUI : MonoBehaviour
{
    public GameObject settingsWindow;
    public GameObject loadingWindow;
    public GameObject shop;
    public GameObject exitView;
    bool fromExitMenu;
    public Image loafingFill;
    public Text loadingProgressText;
    public Image audioButtImg;
    public Sprite muted;
    public Sprite notMuted;
    public AudioSource mainAudio;
    public ShopUI shopUi;
    public GameObject bonusButton;

    string androidRatingURL;

    void Start()
    {
        CheckSound();
        // Starts at time zero and repeats every second of scaled time.
        InvokeRepeating("CheckBonusButton", 0, 1);
    }

    void CheckSound()
    {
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

    private void Update()
    {
        // Escape opens the prompt when it is hidden and closes it when it is shown, so the one key
        // toggles it.
        if (Input.GetKeyDown(KeyCode.Escape) && !exitView.activeSelf)
        {
            AskForQuit();
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            DontQuit();
        }
    }

    public void QuitGame()
    {
        PlayerPrefs.SetInt("Rate", PlayerPrefs.GetInt("Rate", 0) + 1);
        Application.Quit();
    }

    public void PlayGame()
    {
        shop.SetActive(false);
        loadingWindow.SetActive(true);
        StartCoroutine(LoadAsync("Game"));
    }

    IEnumerator LoadAsync(string sceneName)
    {
        shop.SetActive(false);
        loadingWindow.SetActive(true);
        // Waiting one frame lets the loading window draw before the load begins.
        yield return null;
        var loading = SceneManager.LoadSceneAsync(sceneName);
        yield return null;
        while (!loading.isDone)
        {
            // Unity reports progress only up to 0.9 until the scene activates, so dividing by 0.9
            // maps it to 0–1; a progress of 0.45 shows 50%.
            float progress = Mathf.Clamp01(loading.progress / 0.9f);
            loadingProgressText.text = ((int)(progress * 100)) + "%";
            // The fill trails the text by 0.05, so 50% draws as a fill of 0.45; at zero progress
            // the value is -0.05, which the Image clamps to 0.
            loafingFill.fillAmount = progress-0.05f;
            Debug.Log((int)(progress * 100));
            yield return null;
        }
    }

    public void OpenShop()
    {
        shop.SetActive(true);
        // Music pauses while the shop is open; CloseShop plays it again.
        mainAudio.Pause();
    }

    public void CloseShop()
    {
        shop.SetActive(false);
        mainAudio.Play();
    }


    public void AskForQuit()
    {
        exitView.SetActive(true);
    }

    public void DontQuit()
    {
        exitView.SetActive(false);
    }

    public void AudioSwitcher()
    {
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
}
