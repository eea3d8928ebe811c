using UnityEngine;

/// <summary>
/// The zombies' sound; GameUI turns it off at game over.
/// </summary>
public class ZombieAudio : MonoBehaviour
{
    public static ZombieAudio instance;
    public AudioSource source;

    void Start()
    {
        instance = this;
    }
}
