/*
 * Plays the spike particle effect and turns the given object off one second later through a
 * coroutine. Each call starts its own coroutine, so overlapping calls each turn off their own
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleSpike : MonoBehaviour {
    ParticleSystem spike;

	void Start () {
        spike = GetComponent<ParticleSystem>();
    }
	
	public void SpikeCast(GameObject obj)
    {
        spike.Play();
        StartCoroutine(Deactivate(obj));
    }

    IEnumerator Deactivate(GameObject obj)
    {
        // Waits in scaled time, so a pause keeps the object active for longer.
        yield return new WaitForSeconds(1f);
        obj.SetActive(false);
        StopCoroutine(Deactivate(obj));
    }
}
