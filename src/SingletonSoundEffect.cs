/// <summary>
/// Sound groups shared by callers of SoundEffectManager.PlaySoundEffect.
/// </summary>
public static class SingletonSoundEffect
{
    public const int ButtonEvent = 4;
}
