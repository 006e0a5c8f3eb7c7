/*
 * Turns every non-null entry in childs on or off depending on how far this object is from the
 * position sent by CameraFollow.EventPosition. Beyond 20 units they are deactivated; at 20 or
 * closer they are activated.
 */
using UnityEngine;

public class PerformentWithRange : SpecialComponentBase
{
    #region VARIABLES
    public GameObject[] childs;
    #endregion
    #region CUSTOM_FUNCTION
    protected override void OnInit()
    {
        CameraFollow.EventPosition += SetActiveChild;
    }
    private void SetActiveChild(Vector3 eventparam)
    {
        float distance = Vector3.Distance(transform.position, eventparam);
        // Example: a camera position 25 units away gives 25 > 20, so all children are disabled. At
        // exactly 20 they stay active.
        if(distance > 20.0f)
        {
            for(int i = 0; i<childs.Length; i++)
            {
                if (childs[i] != null)
                {
                    childs[i].SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < childs.Length; i++)
            {
                if (childs[i] != null)
                {
                    childs[i].SetActive(true);
                }
            }
        }
    }
    private void OnDestroy()
    {
        CameraFollow.EventPosition -= SetActiveChild;
    }
    protected override void OnPlaying()
    {

    }
    #endregion
}
