/*
 * Declares a win when this object collides with something tagged WIN and every required key has
 * been collected, then unlocks the next level when the player just beat their highest unlocked
 * one.
 */
using UnityEngine;

public class EndLevelChecker : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D other) {
        if(other.gameObject.CompareTag("WIN"))
        {
            if(GameMatchManager.Instance.keyCollected == GameMatchManager.Instance.keyNumberNeed
            )
            {
                GameMatchStateControl.MakeGameWin();
                // Progress advances only when replaying the frontier: selected 5 with unlocked 5
                // sets unlocked to 6, saves and logs it, while replaying level 3 changes nothing.
                if(PlayerBaseManager.Instance.playerInfo.levelSelected == PlayerBaseManager.Instance.playerInfo.levelUnlocked
                && PlayerBaseManager.Instance.playerInfo.levelUnlocked < 44)
                {             
                    PlayerBaseManager.Instance.playerInfo.levelUnlocked = PlayerBaseManager.Instance.playerInfo.levelSelected+1;
                    PlayerBaseManager.Instance.SaveData();
                    FBManager.Instance.FbLogLevelUnLocked(PlayerBaseManager.Instance.playerInfo.levelUnlocked.ToString());
                }
            }
        }
    }
}
