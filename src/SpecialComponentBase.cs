/*
 * Base class that runs OnInit once from Unity's Start and OnPlaying every frame from Update. Each
 * subclass must supply both.
 */
using UnityEngine;

public abstract class SpecialComponentBase : MonoBehaviour
{
    #region VARIABLES
    #endregion
    #region CUSTOM_FUNCTION
    protected abstract void OnInit();
    protected abstract void OnPlaying();
    #endregion
    #region BUILDIN_FUNCTION
    private void Start()
    {
        OnInit();
    }
    private void Update()
    {
        OnPlaying();
    }
    #endregion
}
