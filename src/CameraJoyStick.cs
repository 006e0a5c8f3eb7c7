/*
 * Pans the camera by dragging. The press point is stored, and while the button is held the camera
 * rigidbody gets a velocity opposite to the drag offset. On release the velocity is zeroed. Every
 * frame the camera position is clamped to minPos..maxPos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraJoyStick : MonoBehaviour
{
    Vector2 direction;
    Vector2 pointA;
    Vector2 pointB;
    float distance;

    public Rigidbody2D cameraBody;
    public float speedMove;
    public Vector2 minPos;
    public Vector2 maxPos;

    private void Update()
    {
        // pointA is the drag anchor and is set only on the frame the button goes down.
        if (Input.GetButtonDown("Fire1")) {
        pointA = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

  
        if (Input.GetButton("Fire1")) {
          pointB = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            
            distance = Vector2.Distance(pointB, pointA);
            if(distance>0)
            {
                direction = pointB-pointA;
                // The offset is negated so the camera moves against the drag, and vertical speed
                // uses speedMove+2. With speedMove 3 and a drag of (1,1), the velocity is (-3,-5).
                cameraBody.velocity = new Vector2(-direction.x*speedMove, -direction.y*(speedMove+2));
            }
        }else
        {
            direction = Vector2.zero;
            cameraBody.velocity = new Vector2(0, 0);
        }

        // Clamping runs every frame after the velocity is set and forces z back to -10.
        cameraBody.transform.position = new Vector3(Mathf.Clamp(cameraBody.transform.position.x, minPos.x, maxPos.x),
            Mathf.Clamp(cameraBody.transform.position.y, minPos.y, maxPos.y), -10f);
    }

    //Ignore camera joystick
    IEnumerator IgnoreCameraMove()
    {
        yield return new WaitForSeconds(0.2f);
        direction = Vector2.zero;

        cameraBody.velocity = new Vector2(0, 0);
    }
}
