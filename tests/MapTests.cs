/*
 * Drives the stage map and the scene changes through the GameTest helpers, which load scenes,
 * click named objects and advance simulated time on the host. The map reads the saved unlock count
 * to decide which levels are open. Selecting a level saves the choice and raises a loading screen
 * before the game scene appears. The transporter methods switch among the intro, map and game
 * scenes, and the win path folds the run's gems into the saved total before leaving.
 */
using Facebook.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The level map and the scene changes.</summary>
public class MapTests : GameTest
{
    [Fact]
    public void MapOpensUnlockedLevelsAndLoadsTheChosenOne()
    {
        Load("INTRO");
        // Saving before loading the map matters because the map reads the stored count. With it at
        // 2, index 3 is labelled and open and index 4 is blank and blocked, and the camera starts
        // centred on Level3.
        Player.levelUnlocked = 2;
        PlayerBaseManager.Instance.SaveData();
        Load("SELECTSTAGE");
        Assert.Equal("3", Get<TextMeshProUGUI>("Number", 3).text);
        Assert.Equal(" ", Get<TextMeshProUGUI>("Number", 4).text);
        Assert.False(Named("LevelBlocker", 3).activeSelf);
        Assert.True(Named("LevelBlocker", 4).activeSelf);
        Assert.True(Named("Selected", 3).activeSelf);
        Assert.Equal(Named("Level3").transform.position.x, Camera.main.transform.position.x);

        Click("Level2");
        Assert.Equal(1, Player.levelSelected);
        // Clicking Level2 stores levelSelected as 1, so the map's button names run one above the
        // stored selection.
        Assert.Contains("<levelSelected>1</levelSelected>", PlayerPrefs.GetString(Scenes.PlayerKey));
        Assert.True(Named("LoadingUI").activeSelf);
        Assert.Contains("LevelSelected_1", FB.Events);
        // The scene is GAME within 1.5 simulated seconds, and the chapter banner text is checked
        // half a second after that.
        Host.Run(1.5f);
        Assert.Equal("GAME", Host.ActiveScene);
        Host.Run(0.5f);
        Assert.Equal("Chapter 2", Text("ChapterText"));
    }

    [Fact]
    public void MapCameraPansAgainstTheDragWithinItsBounds()
    {
        Load("SELECTSTAGE");
        Transform cam = Camera.main.transform;
        // Pressing at screen centre and then dragging 100 left and 60 down moves the camera the
        // opposite way, right and up. After the release its rigidbody velocity is zero, so it does
        // not keep gliding.
        Input.SetMouse(new Vector3(640, 360), true);
        Host.Run(1 / 60f);
        Input.SetMouse(new Vector3(540, 300), true);
        Host.Run(3);
        Assert.InRange(cam.position.x, 1f, 1.5f);
        Assert.InRange(cam.position.y, 0.5f, 1f);
        Input.SetMouse(new Vector3(540, 300), false);
        Host.Run(0.1f);
        Assert.Equal(Vector2.zero, cam.GetComponent<Rigidbody2D>().velocity);

        // Dragging from the bottom-left corner to the top-right pushes the camera down-left until
        // it stops at the lower bound (0, 0), with z kept at -10.
        Input.SetMouse(new Vector3(0, 0), true);
        Host.Run(1 / 60f);
        Input.SetMouse(new Vector3(1280, 720), true);
        Host.Run(2);
        Assert.Equal(new Vector3(0, 0, -10), cam.position);
    }

    [Fact]
    public void TransporterChangesScenesAndMergesRunGemsOnWin()
    {
        Play(3);
        PlayerBaseManager.Instance.tempInfo.coinCollected = 30;
        // Time is frozen first, so the later check proves the win return resets timeScale to 1.
        // Adding 30 run gems to the starting 200 gives 230, which is saved at once.
        Time.timeScale = 0;
        Object.FindObjectOfType<SceneTransporter>().BackSelectStageWhenWin();
        Assert.Equal(230, Player.coin);
        Assert.Contains("<coin>230</coin>", PlayerPrefs.GetString(Scenes.PlayerKey));
        Assert.Equal(1f, Time.timeScale);
        Host.Run(0.1f);
        Assert.Equal("SELECTSTAGE", Host.ActiveScene);

        Object.FindObjectOfType<SceneTransporter>().GoToGame();
        Host.Run(0.1f);
        Assert.Equal("GAME", Host.ActiveScene);
        GameController before = GameController.Instance;
        // Rebuilding reloads GAME, so a new GameController instance takes the place of the one
        // captured before.
        Object.FindObjectOfType<SceneTransporter>().RebuildSceneActive();
        Host.Run(0.1f);
        Assert.Equal("GAME", Host.ActiveScene);
        Assert.NotSame(before, GameController.Instance);
        Object.FindObjectOfType<SceneTransporter>().GoToSelectStage();
        Host.Run(0.1f);
        Assert.Equal("SELECTSTAGE", Host.ActiveScene);
        Object.FindObjectOfType<SceneTransporter>().GoToIntro();
        Host.Run(0.1f);
        Assert.Equal("INTRO", Host.ActiveScene);
        // The rate button only writes an OpenURL line to the captured console here.
        Click("RateButton");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=APP_PACKAGE_ID", console.ToString());
    }

    [Fact]
    public void LoadingScreenFillsToNinetyPercentThenSwitchesASecondLater()
    {
        // The loading tip is one of three fixed lines and the background sprite is forest.
        Load("INTRO");
        Click("PlayButton");
        Assert.True(Named("LoadingUI").activeSelf);
        Assert.Contains(Text("LoadingTip"), new[] { "Keys open the gate.", "Rescue prisoners to reborn near them.", "Swap heroes to use their skills." });
        Assert.Equal("forest", Get<Image>("LoadingBackground").sprite.name);
        Host.Run(0.1f);
        // The bar jumps to 0.9 within 0.1 s. The scene is still INTRO at 0.9 s and is SELECTSTAGE
        // by 1.2 s, so the switch follows the fill by about a second.
        Assert.Equal(0.9f, Get<Image>("LoadingBar").fillAmount);
        Host.Run(0.8f);
        Assert.Equal("INTRO", Host.ActiveScene);
        Host.Run(0.3f);
        Assert.Equal("SELECTSTAGE", Host.ActiveScene);
    }
}
