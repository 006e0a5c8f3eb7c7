/*
 * Runs the in-game HUD: the "Chapter N" title, the collected-gem text and the per-level tutorials.
 * Half a second after init, CheckTutorialShow picks a tutorial from levelSelected, hides the
 * controls it will teach, and schedules the first step with Invoke by method name. Each step
 * writes txtTutorial, activates the shadow panel and reparents the taught control under it. The
 * matching Done method moves the control back under this HUD, marks its slot in
 * PlayerBaseManager.tutorials and hides the panel. Instance finds the HudInGame in the scene on
 * first access and caches it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HudInGame : SpecialComponentBase
{
    public GameObject chapterDisplay;
    public Text txtLevel;
    public Text txtGemCollected;
    public Text txtTutorial;
    public GameObject tuttorialShadowPanel;
    public GameObject joyStickControl;
    public GameObject btnJump;
    public GameObject btnSkillContainer;
    public GameObject imgKeyIcon;
    public GameObject avatarContainer;
    public GameObject[] avatarDisable;

    private static HudInGame mInstance;

    public static HudInGame Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<HudInGame>();
            }
            return mInstance;
        }
    }

    protected override void OnInit()
    {
        chapterDisplay.SetActive(false);
        // Both coroutines start together and each waits half a second, so the chapter title and
        // the tutorial check come after the same delay.
        StartCoroutine(ActiveDisplay());
        // Set to a single space; gem text shows only after DisplayGemValueCollected is called.
        txtGemCollected.text = " ";
        StartCoroutine(ShowCheckTutorial());
    }

    private IEnumerator ShowCheckTutorial()
    {
        yield return new WaitForSeconds(0.5f);
        CheckTutorialShow();
    }

    public void CheckTutorialShow()
    {
        // Only levels 0 to 3 have an opening tutorial, and any other value leaves the HUD
        // unchanged. Level 0 hides the joystick, jump and skill buttons, shows the welcome text at
        // 0.5 s and shows the move step at 2 s.
        switch (PlayerBaseManager.Instance.playerInfo.levelSelected)
        {
            case 0:
                joyStickControl.SetActive(false);
                btnSkillContainer.SetActive(false);
                btnJump.SetActive(false);
                // Invoke looks up methods by name, so renaming a tutorial method breaks these
                // calls.
                Invoke("FirstTutorial", 0.5f);
                Invoke("MoveTutorial",2f);
                break;
            case 1:
                btnSkillContainer.SetActive(false);
                Invoke("TinyTutorial", 2f);
                break;
            case 2:
                btnSkillContainer.SetActive(false);
                Invoke("InviTutorial", 2f);
                break;
            case 3:
                // Hides the avatars until SwapTutorial shows them 2 s later.
                avatarContainer.SetActive(false);
                Invoke("SwapTutorial", 2f);
                break;
        }
    }

    protected override void OnPlaying()
    {
    }

    private IEnumerator ActiveDisplay()
    {
        yield return new WaitForSeconds(0.5f);
        chapterDisplay.SetActive(true);
        DisplayChapterLevel();
    }

    public void DisplayGemValueCollected(float valueCollected)
    {
        // For example, 15 shows "+ 15"; each call schedules its own clear one second later.
        txtGemCollected.text = "+ " + valueCollected;
        Invoke("ClearDisplayGemValueCollected", 1f);
    }

    public void DisplayChapterLevel()
    {
        // levelSelected counts from zero, so 0 shows "Chapter 1".
        txtLevel.text = "Chapter " + (PlayerBaseManager.Instance.playerInfo.levelSelected + 1);
    }

    private void ClearDisplayGemValueCollected()
    {
        txtGemCollected.text = " ";
    }

    //tutorial
    private void FirstTutorial()
    {
        tuttorialShadowPanel.SetActive(true);
        txtTutorial.text = "Welcome my hero. I will show you how to fight!";
    }

    private void MoveTutorial()
    {
        joyStickControl.SetActive(true);
        txtTutorial.text = "Drag to move hero";
        // Moved under the shadow panel while this step is shown; MoveTutorialDone moves it back.
        joyStickControl.transform.parent = tuttorialShadowPanel.transform;
    }

    public void MoveTutorialDone()
    {
        txtTutorial.text = " ";
        joyStickControl.transform.parent = transform;
        // Slot 0 records the move tutorial as done, and JumpTutorial follows half a second later.
        PlayerBaseManager.Instance.tutorials[0] = true;
        Invoke("UnActiveTutorial", 0.5f);
        Invoke("JumpTutorial", 0.5f);
    }

    public void JumpTutorial()
    {
        btnJump.SetActive(true);
        tuttorialShadowPanel.SetActive(true);
        txtTutorial.text = "Press to jump";
        tuttorialShadowPanel.SetActive(true);
        // Moves both the jump button and the joystick under the panel; JumpTutorialDone returns
        // both and marks slot 1.
        btnJump.transform.parent = tuttorialShadowPanel.transform;
        joyStickControl.transform.parent = tuttorialShadowPanel.transform;
    }

    public void JumpTutorialDone()
    {
        txtTutorial.text = " ";
        btnJump.transform.parent = transform;
        joyStickControl.transform.parent = transform;
        PlayerBaseManager.Instance.tutorials[1] = true;
        Invoke("UnActiveTutorial", 0.5f);
    }

    //TUTORIAL

    public void PushTutorial()
    {
        btnSkillContainer.SetActive(true);
        tuttorialShadowPanel.SetActive(true);
        // CheckTutorialShow does not schedule this step. It reparents both the skill container and
        // the joystick, which PushTutorialDone returns before marking slot 2.
        txtTutorial.text = "Hold this and drag joystick to push or pull";
        btnSkillContainer.transform.parent = tuttorialShadowPanel.transform;
        joyStickControl.transform.parent = tuttorialShadowPanel.transform;
    }

    public void PushTutorialDone()
    {
        txtTutorial.text = " ";
        btnSkillContainer.transform.parent = transform;
        joyStickControl.transform.parent = transform;
        PlayerBaseManager.Instance.tutorials[2] = true;
        Invoke("UnActiveTutorial", 0.5f);
    }

    public void CollectedKeyTutorial()
    {
        tuttorialShadowPanel.SetActive(true);
        txtTutorial.text = "Treasure the stone key to unlock the gate";
        imgKeyIcon.SetActive(true);
        imgKeyIcon.transform.parent = tuttorialShadowPanel.transform;
        // Closes itself after three seconds through CollectedKeyDone, which hides the key icon
        // again and marks the COLLECTED_KEY slot.
        Invoke("CollectedKeyDone", 3f);
    }

    public void CollectedKeyDone()
    {
        txtTutorial.text = " ";
        imgKeyIcon.SetActive(false);
        tuttorialShadowPanel.SetActive(false);
        imgKeyIcon.transform.parent = transform;
        PlayerBaseManager.Instance.tutorials[tutorialIndex.COLLECTED_KEY] = true;
    }

    public void TinyTutorial()
    {
        btnSkillContainer.SetActive(true);
        tuttorialShadowPanel.SetActive(true);
        txtTutorial.text = "Press to change size of hero";
        btnSkillContainer.transform.parent = tuttorialShadowPanel.transform;
    }

    public void TinyTutorialDone()
    {
        txtTutorial.text = " ";
        btnSkillContainer.transform.parent = transform;
        // Slot 4 marks the size-change tutorial; InviTutorialDone uses slot 5 and SwapTutorialDone
        // uses slot 6.
        PlayerBaseManager.Instance.tutorials[4] = true;
        Invoke("UnActiveTutorial", 0.5f);
    }

    public void InviTutorial()
    {
        btnSkillContainer.SetActive(true);
        tuttorialShadowPanel.SetActive(true);
        txtTutorial.text = "Press to invisible front of enemy";
        btnSkillContainer.transform.parent = tuttorialShadowPanel.transform;
    }

    public void InviTutorialDone()
    {
        txtTutorial.text = " ";
        btnSkillContainer.transform.parent = transform;
        PlayerBaseManager.Instance.tutorials[5] = true;
        Invoke("UnActiveTutorial", 0.5f);
    }

    public void SwapTutorial()
    {
        avatarContainer.SetActive(true);
        txtTutorial.text = "Choose the avatar to change hero";
        tuttorialShadowPanel.SetActive(true);
        avatarContainer.transform.parent = tuttorialShadowPanel.transform;
        // Hides each non-null avatarDisable entry while the swap step is shown; SwapTutorialDone
        // shows them again.
        for (int i = 0; i < avatarDisable.Length; i++)
        {
            if (avatarDisable[i] != null)
            {
                avatarDisable[i].SetActive(false);
            }
        }
    }

    public void SwapTutorialDone()
    {
        txtTutorial.text = " ";
        avatarContainer.transform.parent = transform;
        PlayerBaseManager.Instance.tutorials[6] = true;
        Invoke("UnActiveTutorial", 0.3f);
        for (int i = 0; i < avatarDisable.Length; i++)
        {
            if (avatarDisable[i] != null)
            {
                avatarDisable[i].SetActive(true);
            }
        }
    }

    public void RebornTutorial()
    {
        tuttorialShadowPanel.SetActive(true);
        txtTutorial.text = "You can reborn form location of prisoner when you rescue them";
        // Closes itself after three seconds through RebornTutorialDone, which marks slot 7 and
        // hides the panel.
        Invoke("RebornTutorialDone", 3f);
    }

    public void RebornTutorialDone()
    {
        txtTutorial.text = " ";
        PlayerBaseManager.Instance.SaveData();
        PlayerBaseManager.Instance.tutorials[7] = true;
        tuttorialShadowPanel.SetActive(false);
    }

    private void UnActiveTutorial()
    {
        // Shared closing step that the Done methods invoke 0.3 to 0.5 s after they clear the text.
        tuttorialShadowPanel.SetActive(false);
    }
}
