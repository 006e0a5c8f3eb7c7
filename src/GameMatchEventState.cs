/*
 * Declares the match events: game over, win, new level, swap and reborn.
 */
using UnityEngine;

public abstract class GameMatchEventState : MonoBehaviour
{
    public enum GAMEMATCH_STATE
    {
        GAMEOVER,
        GAMEWIN,
        GAMENEWLEVEL,
        SWAPCHARACTER,
        REBORNCHARACTER

    }
}
