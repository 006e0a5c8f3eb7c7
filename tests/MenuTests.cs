/*
 * Exercises the INTRO scene and the in-game menus through the GameTest helpers. The areas covered
 * are saved progress, the sound switches, pause panels, HUD buttons, the character and gem shop,
 * achievements, rewarded and interstitial ads, analytics event names and clearing data. Progress
 * is stored as tagged text under three PlayerPrefs keys, for player, achievements and characters.
 * Each test sets state directly on the managers, acts by clicking named objects or calling manager
 * methods, then checks both the live values and the saved strings.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The INTRO scene: saved progress, settings, panels, shop, store, achievements, videos, clear data.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void SavedProgressIsWrittenOnFirstRunAndReadBackOnTheNext()
    {
        // A first load writes defaults under all three keys: 200 coins, the achievement list and
        // the character list.
        Load("INTRO");
        Assert.Contains("<coin>200</coin>", PlayerPrefs.GetString(Scenes.PlayerKey));
        Assert.Contains("<archievermentName>Perfection</archievermentName>", PlayerPrefs.GetString(Scenes.AchievementKey));
        Assert.Contains("<characterName>Royal Rogue</characterName>", PlayerPrefs.GetString(Scenes.CharacterKey));
        Player.coin = 40;
        PlayerBaseManager.Instance.SaveData();
        // Each manager saves on its own call. Reloading INTRO reads all three back, including the
        // gem counter label and group 1's equipped id.
        CharacterBaseManager.Instance.characterPref.charactersGroup[1].idCharacterEquipted = 2;
        CharacterBaseManager.Instance.SaveData();
        Achievement(2).numberOfCollected = 7;
        AchievementBaseManager.Instance.SaveData();

        Load("INTRO");
        Assert.Equal(40, Player.coin);
        Assert.Equal("40", Text("GemCounter"));
        Assert.Equal(2, CharacterBaseManager.Instance.characterPref.charactersGroup[1].idCharacterEquipted);
        Assert.Equal(7, Achievement(2).numberOfCollected);
    }

    [Fact]
    public void SoundSwitchesFlipSaveAndMute()
    {
        Load("INTRO");
        AudioSource music = Get<AudioSource>("Music"), effects = Get<AudioSource>("SoundEffectManager");
        Click("OptionsButton");
        Click("MusicSwitch");
        Assert.False(Player.isOnBackgroundSound);
        Assert.Contains("<isOnBackgroundSound>false</isOnBackgroundSound>", PlayerPrefs.GetString(Scenes.PlayerKey));
        Assert.True(music.mute);
        Assert.Equal("switch off", Get<Image>("MusicSwitch").sprite.name);
        int played = music.playCount;
        // While muted, a 31-second run adds no plays, so a muted track is not restarted.
        Host.Run(31);
        Assert.Equal(played, music.playCount);
        Click("MusicSwitch");
        Assert.False(music.mute);
        // After unmuting, 30 seconds add exactly one play.
        Host.Run(30);
        Assert.Equal(played + 1, music.playCount);

        Click("EffectSwitch");
        Assert.True(effects.mute);
        played = effects.playCount;
        // With effects muted, PlaySoundEffect adds no play. Once they are unmuted, the same call
        // adds one.
        SoundEffectManager.Instance.PlaySoundEffect(4, 0, 0.5f);
        Assert.Equal(played, effects.playCount);
        Click("EffectSwitch");
        SoundEffectManager.Instance.PlaySoundEffect(4, 0, 0.5f);
        Assert.Equal(played + 1, effects.playCount);
    }

    [Fact]
    public void PanelsOpenAndClosePauseAndResumeTime()
    {
        Play(5);
        AudioSource effects = Get<AudioSource>("SoundEffectManager");
        // Pausing sets timeScale to 0, so a one-second walk leaves the hero exactly where it was.
        Click("PauseButton");
        Assert.True(Named("PauseMenu").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Vector3 at = Hero.transform.position;
        Walk(1, 1);
        Assert.Equal(at, Hero.transform.position);
        Click("Resume");
        Assert.False(Named("PauseMenu").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        int played = effects.playCount;
        MenuUIController menu = Object.FindObjectOfType<MenuUIController>();
        // Passing null to both panel helpers leaves time at 1 and plays no click sound.
        menu.ShowUIWithScaleTime(null);
        menu.CloseUINonScaleTime(null);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(played, effects.playCount);
    }

    [Fact]
    public void HudHelpersPressBlockAndClear()
    {
        Play(5);
        Transform jump = Named("JumpButton").transform;
        var press = jump.GetComponent<EffectButtonPress>();
        // PressDown(0.1) shrinks the button by 0.1 to 0.9 on x and y, with z at 0. PressUp
        // restores scale one.
        press.PressDown(0.1f);
        Assert.Equal(new Vector3(0.9f, 0.9f, 0), jump.localScale);
        press.PressUp();
        Assert.Equal(Vector3.one, jump.localScale);
        // At level 5 the push button and the pause menu's home button start non-interactable.
        Assert.False(Get<Button>("PushButton").interactable);
        Click("PauseButton");
        Assert.False(Get<Button>("PauseHome").interactable);
        Click("Resume");
        // Swapping empties the avatar fill, and it is full again within 3.1 s.
        Click("Swap1");
        Assert.Equal(0f, Get<Image>("AvatarFill").fillAmount);
        Host.Run(3.1f);
        Assert.True(Get<Image>("AvatarFill").fillAmount >= 1);
        // OnBlocker shows ResultBlocker and game over hides it. A video reborn afterwards leaves
        // no StartPopup.
        Get<ButtonBlocker>("ButtonBlocker").OnBlocker();
        Assert.True(Named("ResultBlocker").activeSelf);
        GameMatchStateControl.MakeGameOver();
        Assert.False(Named("ResultBlocker").activeSelf);
        GameMatchManager.Instance.RebornWithVideo();
        Host.Run(0.1f);
        Assert.DoesNotContain(Host.Objects, g => g.name == "StartPopup");
    }

    [Fact]
    public void ShopSellsCharactersForGemsAndPremium()
    {
        Load("INTRO");
        Click("ShopButton");
        Click("CharacterTab");
        // Nine character items are spawned. The tab blocker sits after the character tab among the
        // shop's children, so it draws over it, and it shares the tab's position.
        Assert.Equal(9, Host.Objects.Count(g => g.name == "ItemCharacter(Clone)"));
        var shopChildren = Named("Shop").transform.Cast<Transform>().ToList();
        Assert.True(shopChildren.IndexOf(Named("TabBlocker").transform) > shopChildren.IndexOf(Named("CharacterTab").transform));
        Assert.Equal(Named("CharacterTab").transform.position, Named("TabBlocker").transform.position);
        Assert.False(Named("Pack099").activeSelf);
        Assert.Equal("300", Text("Status", 2));

        // Item 2 is priced 300 against too few gems, so the notice shows and the character stays
        // locked. The notice blanks after about a second.
        Click("ItemCharacter(Clone)", 2);
        Assert.Equal("So sorry! Gem is not enought", Text("ShopNotify"));
        Assert.False(CharacterBaseManager.Instance.characterPref.charactersGroup[0].characters[1].isUnlocked);
        Host.Run(1.1f);
        Assert.Equal(" ", Text("ShopNotify"));

        // With 350 gems the purchase leaves 50 and updates both gem labels. It equips the new
        // character (id 1), saves coins and unlock state, adds the 300 spent to achievement 0 and
        // logs a buy event.
        Player.coin = 350;
        Click("ItemCharacter(Clone)", 2);
        Assert.Equal(50, Player.coin);
        Assert.Equal("50", Text("ShopGems"));
        Assert.Equal("50", Text("GemCounter"));
        Assert.Equal(1, CharacterBaseManager.Instance.characterPref.charactersGroup[0].idCharacterEquipted);
        Assert.Contains("<coin>50</coin>", PlayerPrefs.GetString(Scenes.PlayerKey));
        // Splitting on the character name checks only the text after it, so the isUnlocked tag
        // found belongs to that character or a later one.
        Assert.Contains("<isUnlocked>true</isUnlocked>", PlayerPrefs.GetString(Scenes.CharacterKey).Split("Dark Paladin")[1]);
        Assert.Equal(300, Achievement(0).numberOfCollected);
        Assert.Contains("<numberOfCollected>300</numberOfCollected>", PlayerPrefs.GetString(Scenes.AchievementKey));
        Assert.Contains("Buy_Dark Paladin", FB.Events);
        Assert.Equal("Unlocked", Text("Status", 1));
        Assert.True(Named("ItemBlocker", 2).activeSelf);

        // Item 3 is premium: clicking with no premium currency leaves it locked. With 5 the
        // balance ends at 0 and id 2 is equipped.
        Click("ItemCharacter(Clone)", 3);
        Assert.False(CharacterBaseManager.Instance.characterPref.charactersGroup[0].characters[2].isUnlocked);
        Player.iap = 5;
        Click("ItemCharacter(Clone)", 3);
        Assert.Equal(0, Player.iap);
        Assert.Equal(2, CharacterBaseManager.Instance.characterPref.charactersGroup[0].idCharacterEquipted);

        // Clicking the first, already owned item equips id 0 and blanks its status label.
        Click("ItemCharacter(Clone)", 1);
        Assert.Equal(0, CharacterBaseManager.Instance.characterPref.charactersGroup[0].idCharacterEquipted);
        Assert.Equal(" ", Text("Status", 1));

        // Switching to the gem tab shows the packs and destroys every spawned character item.
        Click("GemTab");
        Assert.True(Named("Pack099").activeSelf);
        Assert.DoesNotContain(Host.Objects, g => g.name == "ItemCharacter(Clone)");
    }

    [Fact]
    public void GemPacksAreUnpaidUnlessApproved()
    {
        Load("INTRO");
        Click("ShopButton");
        Assert.Equal("1000", Text("Pack099Amount"));
        Assert.Equal("0.99$", Text("Pack099Price"));
        AudioSource effects = Get<AudioSource>("SoundEffectManager");
        int played = effects.playCount;
        // Without approval, no pack, remove-ads or restore click adds gems. The console shows a
        // declined purchase for the 19.99 pack and restore as unsupported, and at least six click
        // sounds play.
        foreach (string pack in new[] { "Pack099", "Pack199", "Pack299", "Pack499", "Pack999", "Pack1999", "RemoveAds", "RestorePurchases" }) Click(pack);
        Assert.Equal(200, Player.coin);
        Assert.Contains($"OnPurchaseFailed: FAIL. Product: '{Purchaser.PACK_19_99}', PurchaseFailureReason: PaymentDeclined", console.ToString());
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", console.ToString());
        Assert.True(effects.playCount >= played + 6);

        // After the approval, the next purchase succeeds: the 19.99 pack adds 24000 to 200 for
        // 24200, which is saved, shown and logged. The Pack099 click that follows adds nothing.
        UnityPurchasing.ApproveNextPurchaseForTest();
        Click("Pack1999");
        Assert.Equal(24200, Player.coin);
        Assert.Contains("<coin>24200</coin>", PlayerPrefs.GetString(Scenes.PlayerKey));
        Assert.Equal("24200", Text("ShopGems"));
        Assert.Contains("Purchase 19.99 24000_gem", FB.Events);
        Click("Pack099");
        Assert.Equal(24200, Player.coin);
    }

    [Fact]
    public void AchievementRowsClaimTiersUntilDone()
    {
        Load("INTRO");
        // Achievement 0 at 1000 passes its first tier of 300, so row 1 shows 1000 / 300, while row
        // 2's claim stays disabled.
        Achievement(0).numberOfCollected = 1000;
        Achievement(3).numberOfCollected = 5;
        Click("AchievementsButton");
        Assert.Equal(6, Host.Objects.Count(g => g.name == "AchievementRow(Clone)"));
        Assert.Equal("1000 / 300", Text("Progress", 1));
        Assert.False(Get<Button>("Claim", 2).interactable);

        // Each claim raises coins, to 300 and then to 600, and moves the row to its next tier.
        // After the last tier the achievement is done, its button disabled, the row blocked and
        // isDone saved.
        Click("Claim", 1);
        Assert.Equal(300, Player.coin);
        Assert.Equal("300", Text("AchievementGems"));
        Assert.Equal("1000 / 1000", Text("Progress", 1));
        Assert.Equal("Spend 1000 gems", Text("Description", 1));
        Click("Claim", 1);
        Assert.Equal(600, Player.coin);
        Assert.True(Achievement(0).isDone);
        Assert.False(Get<Button>("Claim", 1).interactable);
        Assert.True(Named("RowBlocker").activeSelf);
        Assert.Contains("<isDone>true</isDone>", PlayerPrefs.GetString(Scenes.AchievementKey));

        // Row 4 pays one premium unit and leaves the coins alone.
        Click("Claim", 4);
        Assert.Equal(1, Player.iap);
        Assert.Equal(600, Player.coin);

        // Closing destroys the rows, and reopening spawns all six again.
        Click("CloseAchievements");
        Assert.DoesNotContain(Host.Objects, g => g.name == "AchievementRow(Clone)");
        Click("AchievementsButton");
        Assert.Equal(6, Host.Objects.Count(g => g.name == "AchievementRow(Clone)"));
    }

    [Fact]
    public void RewardedVideosPayGemsResumeTimeAndDouble()
    {
        Load("INTRO");
        Click("ShopButton");
        // The shop video pays gems, 200 becoming 800, which is saved, shown and logged as an
        // event.
        Click("WatchVideo");
        Assert.Equal(800, Player.coin);
        Assert.Contains("<coin>800</coin>", PlayerPrefs.GetString(Scenes.PlayerKey));
        Assert.Equal("800", Text("ShopGems"));
        Assert.Contains("Play_Video_Get_Gem", FB.Events);

        // The banner calls only log in this setup; hiding writes a line to the captured console.
        AdsManager.Instance.RequestBanner();
        AdsManager.Instance.ShowBanner();
        AdsManager.Instance.HideBanner();
        Assert.Contains("Ads: banner hidden", console.ToString());

        Play(6);
        Time.timeScale = 0;
        // Showing a video during play restores timeScale from 0 to 1.
        AdsManager.Instance.OnShowVideoAdmob(2);
        Assert.Equal(1f, Time.timeScale);

        PlayerBaseManager.Instance.tempInfo.coinCollected = 30;
        // After a win the X2 button is usable by 4.1 s. Clicking it doubles the 30 run gems to 60,
        // updates the label, disables the button and logs the level.
        GameMatchStateControl.MakeGameWin();
        Host.Run(4.1f);
        Assert.True(Get<Button>("X2Button").interactable);
        Click("X2Button");
        Assert.Equal(60, PlayerBaseManager.Instance.tempInfo.coinCollected);
        Assert.Equal("Collected + 60", Text("WinCollected"));
        Assert.False(Get<Button>("X2Button").interactable);
        Assert.Contains("Video_X2_Gem_Level_6", FB.Events);
    }

    [Fact]
    public void InterstitialShowsOnRestartPastLevelFive()
    {
        // Restarting at level 5 shows no interstitial but at level 6 it does, so the cutoff lies
        // above five.
        Play(5);
        GameMatchManager.Instance.RestartMatch();
        Assert.DoesNotContain("Ads: interstitial shown", console.ToString());
        Play(6);
        GameMatchManager.Instance.RestartMatch();
        Assert.Contains("Ads: interstitial shown", console.ToString());
    }

    [Fact]
    public void ResultPopupEnablesDoubleRewardOnlyWithALoadedVideo()
    {
        Play(6);
        // With no loaded video, the X2 button stays disabled after the win popup.
        AdsManager.Instance.isLoaded = false;
        GameMatchStateControl.MakeGameWin();
        Host.Run(4.1f);
        Assert.False(Get<Button>("X2Button").interactable);
    }

    [Fact]
    public void AnalyticsEventsCarryTheLevel()
    {
        // Coins are set to 1000 so the 300-gem revive can be paid. Each action's event name ends
        // with the level number.
        Play(5);
        Player.coin = 1000;
        GameMatchManager.Instance.RestartMatch();
        GameMatchManager.Instance.RePlayMatch();
        GameMatchManager.Instance.RebornCharacter(300);
        GameMatchManager.Instance.RebornWithVideo();
        GameMatchStateControl.MakeGameWin();
        Host.Run(4.1f);
        Assert.Contains("Retry_level_5", FB.Events);
        Assert.Contains("RePlay_again_level_5", FB.Events);
        Assert.Contains("Revive_gem_level_5", FB.Events);
        Assert.Contains("Revive_video_level_5", FB.Events);
        Assert.Contains("Level_Win_5", FB.Events);
        // Giving up after game over logs the loss once the dialog delay has passed.
        GameMatchStateControl.MakeGameOver();
        Host.Run(2.1f);
        Click("GiveUp");
        Host.Run(0.6f);
        Assert.Contains("Level_Lose_5", FB.Events);
    }

    [Fact]
    public void ClearDataResetsLevelsAndAchievements()
    {
        Load("INTRO");
        Player.levelUnlocked = 7;
        Player.coin = 90;
        PlayerBaseManager.Instance.SaveData();
        // Clearing resets unlocked levels to 0 and saves that, keeps coins at 90 and deletes the
        // achievement key.
        Click("ClearDataButton");
        Assert.Equal("Data cleaned!", Text("ClearDialogText"));
        Assert.Equal(0, Player.levelUnlocked);
        Assert.Contains("<levelUnlocked>0</levelUnlocked>", PlayerPrefs.GetString(Scenes.PlayerKey));
        Assert.Contains("<coin>90</coin>", PlayerPrefs.GetString(Scenes.PlayerKey));
        Assert.False(PlayerPrefs.HasKey(Scenes.AchievementKey));

        var pref = Get<PrefCustomer>("PrefCustomer");
        Player.coin = 70;
        // PrefCustomer acts on its flags within a short run and clears each flag after use. The
        // save flag writes all prefs with the current coins, and the clear flag deletes them, the
        // player key included.
        pref.isSaveAllPref = true;
        Host.Run(0.05f);
        Assert.False(pref.isSaveAllPref);
        Assert.True(PlayerPrefs.HasKey(Scenes.AchievementKey));
        Assert.Contains("<coin>70</coin>", PlayerPrefs.GetString(Scenes.PlayerKey));
        pref.isClearAllPref = true;
        Host.Run(0.05f);
        Assert.False(pref.isClearAllPref);
        Assert.False(PlayerPrefs.HasKey(Scenes.PlayerKey));
    }
}
