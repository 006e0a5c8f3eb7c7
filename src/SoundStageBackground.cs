/*
 * A serializable pairing of a sound name with its AudioClip.
 */
using UnityEngine;

[System.Serializable]
public class SoundStageBackground {
    public string soundName;
    public AudioClip soundClip;
}
