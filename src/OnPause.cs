/*
 * Passes app suspension to GameUI.PauseOnFocusLoose so the run pauses in the background; the
 * player resumes it by hand.
 */
using UnityEngine;

public class OnPause : MonoBehaviour {

    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            GameUI.instance.PauseOnFocusLoose();
        }
    }
}
