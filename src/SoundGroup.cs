/*
 * Serializable inspector data: each named group holds named clips, which SoundEffectManager picks
 * by their position in the array.
 */
using UnityEngine;

[System.Serializable]
public class SoundGroupInFo
{
    public string groupName;

    public SoundFileInFo[] SoundFileFile;

}

[System.Serializable]
public class SoundFileInFo
{
    public string soundName;
    public AudioClip soundClip;
}
