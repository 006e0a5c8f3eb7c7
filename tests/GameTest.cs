/*
 * Gives every test a fresh simulated game. The constructor resets the host, prefs and static
 * services, registers the scenes and captures console output, and Dispose undoes the capture. The
 * helpers load scenes and advance simulated time, find objects by name and position in the object
 * list, press buttons, and move the active hero. Parallel runs are off because the host and the
 * stubs keep static state.
 */
using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world and empty prefs, with the example's own scenes.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter console = new StringWriter();
    readonly TextWriter stdout = Console.Out;

    protected GameTest()
    {
        Host.Reset();
        // Clearing the path first makes prefs memory-only, so the DeleteAll below writes no file
        // and the next read starts from an empty dictionary.
        PlayerPrefs.FilePath = null;
        PlayerPrefs.DeleteAll();
        FB.Reset();
        RewardBasedVideoAd.Reset();
        Scenes.Register();
        // Log lines land in console, where tests can read them; Dispose puts the real output back.
        Console.SetOut(console);
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        Host.Reset();
    }

    protected static void Load(string scene)
    {
        Host.LoadScene(scene);
        Host.Run(0.1f);
    }

    /// <summary>Starts GAME on a level, as the map does after saving the choice.</summary>
    protected static void Play(int level, int unlocked = -1)
    {
        Load("INTRO");
        PlayerBaseManager.Instance.playerInfo.levelSelected = level;
        // A negative unlocked means "same as level", so Play(7) unlocks 7 while Play(7, 9) unlocks
        // 9.
        PlayerBaseManager.Instance.playerInfo.levelUnlocked = unlocked < 0 ? level : unlocked;
        PlayerBaseManager.Instance.SaveData();
        Load("GAME");
    }

    /// <summary>
    /// nth counts from 1 in host object order, and ElementAt throws when fewer objects have that
    /// name.
    /// </summary>
    protected static GameObject Named(string name, int nth = 1) => Host.Objects.Where(g => g.name == name).ElementAt(nth - 1);
    protected static T Get<T>(string name, int nth = 1) => Named(name, nth).GetComponent<T>();
    protected static string Text(string name, int nth = 1) => Get<Text>(name, nth).text;
    protected static void Click(string name, int nth = 1)
    {
        Get<Button>(name, nth).onClick.Invoke();
        // One 60 fps frame lets the click's effects run before the test looks.
        Host.Run(1 / 60f);
    }

    protected static PlayerDB Player => PlayerBaseManager.Instance.playerInfo;
    protected static GameObject Hero => Named("Hero" + GameMatchManager.Instance.idCharacterTypeActive);
    protected static ArchievermentInFoBase Achievement(int id) => AchievementBaseManager.Instance.archievermentPref.InFoCollected[id];

    /// <summary>Puts the active hero on the ground at x and lets it settle.</summary>
    protected static void Place(float x, float y = 0)
    {
        Hero.transform.position = new Vector3(x, y);
        Host.Run(0.1f);
    }

    protected static void Walk(float direction, float seconds)
    {
        Input.SetAxis("Horizontal", direction);
        Host.Run(seconds);
        Input.SetAxis("Horizontal", 0);
    }

    /// <summary>
    /// The run counts as over while the control blocker is active.
    /// </summary>
    protected static bool Over => GameController.Instance.controlBlocker.activeSelf;
}
