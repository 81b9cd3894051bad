using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds on its AudioSource. clips are indexed by GameSounds.
/// </summary>
public class soundManager : MonoBehaviour
{
    public static soundManager Instance;
    public List<AudioClip> clips;

    void Start()
    {
        Instance = this;
    }

    public static void playSound(GameSounds sound)
    {
        AudioSource source = Instance.GetComponent<AudioSource>();
        source.clip = Instance.clips[(int)sound];
        source.Play();
    }
}
