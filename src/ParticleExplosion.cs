/*
 * Plays an explosion effect and sound for a barrel. After 0.2 s it hides the barrel, and 0.01 s
 * later it restores the barrel's saved position and collider so the barrel can be reused. Only one
 * barrel is tracked at a time, in tempBarrel.
 */
using UnityEngine;

public class ParticleExplosion : MonoBehaviour {
    ParticleSystem exp;
    AudioSource audio;
    BarellController tempBarrel;

	void Start () {
        exp = GetComponent<ParticleSystem>();
        audio = GetComponent<AudioSource>();
    }

    public void Explosion(BarellController barell)
    {
        exp.Play();
        audio.Play();
        // Only one barrel is held, so a barrel still waiting is hidden and reset before the next.
        if (IsInvoking("ResetBarell"))
        {
            CancelInvoke("DestroyBarrel");
            CancelInvoke("ResetBarell");
            DestroyBarrel();
            ResetBarell();
        }
        tempBarrel = barell;
        // The hide runs before the reset, so the barrel is already inactive when it is moved back;
        // both delays use scaled time.
        Invoke("DestroyBarrel", 0.2f);
        Invoke("ResetBarell", 0.21f);
    }

    void DestroyBarrel()
    {
        tempBarrel.gameObject.SetActive(false);
    }

    void ResetBarell()
    {
        tempBarrel.transform.localPosition = tempBarrel.savedPosition;
        tempBarrel.GetComponent<BoxCollider2D>().enabled = true;
    }
}
