/*
 * Platform that either carries the character or drops away under it. When isCanDrop is false, a
 * colliding MC_FOOT object makes the character's MCCapacity transform a child of the platform, so
 * it rides along, and leaving the collision detaches it. When isCanDrop is true, the platform is
 * held as a Static Rigidbody2D. timeDrop seconds after contact it becomes Dynamic with mass 100
 * and falls. A REBORNCHARACTER event stops pending drops and makes the body Static again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParentTransform : MonoBehaviour
{
    #region VARIABLES
    private Rigidbody2D thisBody;
    public bool isCanDrop;
    public float timeDrop;
    #endregion
    #region BUILTIN_FUNCTION
    private void Start()
    {
        // The body is fetched or added only for droppable platforms, so thisBody stays null
        // otherwise.
        if(isCanDrop)
        {
            if(gameObject.GetComponent<Rigidbody2D>() != null)
            {
                thisBody = gameObject.GetComponent<Rigidbody2D>();
                thisBody.bodyType = RigidbodyType2D.Static;
            }
            else
            {
                gameObject.AddComponent<Rigidbody2D>();
                thisBody = gameObject.GetComponent<Rigidbody2D>();
                thisBody.bodyType = RigidbodyType2D.Static;
            }
        }
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += RestoreStatus;
    }
    private void OnCollisionStay2D(Collision2D other)
    {
        if(other.gameObject.CompareTag("MC_FOOT"))
        {
            if(!isCanDrop)
            {
                other.gameObject.GetComponentInParent<MCCapacity>().transform.parent = transform;
            }
            else
            {
                // OnCollisionStay2D runs on every physics step while the two are touching, so a
                // new DropDown coroutine starts on each step. The first one to finish switches the
                // body to Dynamic.
                StartCoroutine(DropDown());
            }
        }
    }
    private void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("MC_FOOT"))
        {
            // Detaching happens for both kinds of platform and clears the character's parent,
            // whatever it was.
            other.gameObject.GetComponentInParent<MCCapacity>().transform.parent = null;
        }
    }
    #endregion
    #region CUSTOM_FUNCTION
    private IEnumerator DropDown()
    {
        yield return new WaitForSeconds(timeDrop);
        thisBody.bodyType = RigidbodyType2D.Dynamic;
        thisBody.mass = 100.0f;
    }
    private void RestoreStatus(GameMatchEventState.GAMEMATCH_STATE eventstate)
    {
        switch (eventstate)
        {
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
                if (gameObject.GetComponent<Rigidbody2D>() != null)
                {
                    if(isCanDrop)
                    {
                        // Pending drops are stopped and only the body type is reset; the
                        // platform's position is not restored here, so a dropped platform stays
                        // where it fell unless something else moves it.
                        StopAllCoroutines();
                        thisBody.bodyType = RigidbodyType2D.Static;
                    }
                }
                break;
        }
    }
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= RestoreStatus;
    }
    #endregion
}
