/*
 * Deactivates its object timeEnable seconds after each time it is enabled, so reusing the object
 * restarts the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RealArrow : MonoBehaviour
{
    #region VARIABLES
    public float timeEnable;
    #endregion
    #region BUILDIN_FUNCTION
    private void OnEnable()
    {
        StartCoroutine(DisableThis());
    }
    #endregion
    #region CUSTOM_FUNCTION
    private IEnumerator DisableThis()
    {
        yield return new WaitForSeconds(timeEnable);
        gameObject.SetActive(false);
    }
    #endregion
}
