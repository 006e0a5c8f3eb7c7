/// <summary>
/// Slots of PlayerBaseManager.tutorials.
/// </summary>
public static class tutorialIndex
{
    public const int COLLECTED_KEY = 3;
}
