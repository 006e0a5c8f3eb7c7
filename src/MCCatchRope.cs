/*
 * Lets the hero hang on a ROPE trigger and launch off it. While overlapping, the parent MCCapacity
 * is snapped to the rope and marked clinging if airborne; a pending jump instead consumes the
 * request, sets velocity to (frontDash, heightDash) and disables this collider for 0.5 s so the
 * rope is not caught again at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MCCatchRope : MonoBehaviour
{
    Collider2D thisCollider;
    Rigidbody2D parentRigidbody;
    MCCapacity mcUse;
    public float frontDash;
    public float heightDash;
    void Start()
    {
        thisCollider = gameObject.GetComponent<Collider2D>();
        parentRigidbody = gameObject.GetComponentInParent<Rigidbody2D>();
    }
    private void OnTriggerStay2D(Collider2D other) {
        if(other.gameObject.CompareTag("ROPE"))
        {
            mcUse = gameObject.GetComponentInParent<MCCapacity>();
            // Snapping on every stay callback pins the hero to the rope point.
            mcUse.transform.position = other.transform.position;            
            if(!GameController.Instance.isGround)
            {
                GameController.Instance.isCling = true;
            }
            if(GameController.Instance.isJumping)
            {
                GameController.Instance.isJumping = false;
                GameController.Instance.isCling = false;
                thisCollider.enabled = false;
                // The x component is frontDash regardless of facing.
                parentRigidbody.velocity = new Vector2(frontDash, heightDash);
                StartCoroutine(EnableCollider());
            }   
        }  
    }

    IEnumerator EnableCollider() 
    {
        yield return new WaitForSeconds(0.5f);
        // This is the same component cached in thisCollider.
        gameObject.GetComponent<Collider2D>().enabled = true;
    }

    private void OnTriggerExit2D(Collider2D other) {
        if(other.gameObject.CompareTag("ROPE"))
        {
            // Leaving the rope clears clinging even if no jump happened.
            GameController.Instance.isCling = false;
        }    
    }
}
