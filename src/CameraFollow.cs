/*
 * Drives the camera with its own dynamic Rigidbody2D and holds it, on each playing frame, inside
 * the minPosition to maxPosition rectangle at z -10. While the body moves, it raises the static
 * EventPosition event with the camera position one second later. On game over, a match event
 * freezes the body and plays the "CameraVariable" animation; on a new level or a reborn, the body
 * becomes dynamic again. BonusSizeView and MinusSizeView move the orthographic size towards
 * maxSize or minSize by Time.deltaTime per call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraFollow : SpecialComponentBase
{
    public delegate void GameObjectActiveRange(Vector3 thisPosition);
    public static event GameObjectActiveRange EventPosition;

    public Vector2 minPosition;

    public Vector2 maxPosition;
    Animator animationController;
    Rigidbody2D cameraBody;
    Camera thisCamera;
    public float speedFollow;
    public float maxSize;
    public float minSize;

    private static CameraFollow mInstance;
    /// <summary>
    /// Finds the CameraFollow in the scene on first access and caches it.
    /// </summary>
    public static CameraFollow Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<CameraFollow>();
            }
            return mInstance;
        }
    }
    protected override void OnInit()
    {
        // Places the camera at the origin at depth -10 before anything moves it.
        this.transform.position = new Vector3(0, 0, -10);
        animationController = GetComponent<Animator>();
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += ChangeBodyType;
        cameraBody = GetComponent<Rigidbody2D>();
        cameraBody.bodyType = RigidbodyType2D.Dynamic;
        thisCamera = this.gameObject.GetComponent<Camera>();
    }

    private void ChangeBodyType(GameMatchEventState.GAMEMATCH_STATE eventstate)
    {
        switch (eventstate)
        {
            case GameMatchEventState.GAMEMATCH_STATE.GAMEOVER:
                animationController.Play("CameraVariable");
                // Physics does not move a static body, so the camera stays where it is during the
                // game-over animation.
                cameraBody.bodyType = RigidbodyType2D.Static;
                break;
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
                cameraBody.bodyType = RigidbodyType2D.Dynamic;
                break;
            case GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL:
                cameraBody.bodyType = RigidbodyType2D.Dynamic;
                break;
        }
    }
    protected override void OnPlaying()
    {
        // Clamps the position after physics has moved the body, and resets z to -10 each time; for
        // example, x 25 with a maximum x of 20 becomes 20.
        this.transform.position = new Vector3(Mathf.Clamp(transform.position.x, minPosition.x, maxPosition.x),
            Mathf.Clamp(transform.position.y, minPosition.y, maxPosition.y), -10);
        if (Mathf.Abs(cameraBody.velocity.x) != 0 || Mathf.Abs(cameraBody.velocity.y) != 0)
        {
            // A new coroutine starts on every frame the camera moves, and each one reports the
            // position as it is when its one-second wait ends.
            StartCoroutine(MakeEventPosition());
        }
    }

    public void BonusSizeView()
    {
        // Because && binds tighter than ||, the size grows when x is strictly inside its range or
        // y is strictly inside its range, and only while the size is below maxSize.
        if (this.transform.position.x > minPosition.x && this.transform.position.x < maxPosition.x ||
            this.transform.position.y > minPosition.y && this.transform.position.y < maxPosition.y)
        if (thisCamera.orthographicSize < maxSize)
        {
            // Called every frame, this adds one unit of orthographic size per second.
            thisCamera.orthographicSize += Time.deltaTime;
        }
    }
    public void MinusSizeView()
    {
        if(thisCamera.orthographicSize > minSize)
        {
            thisCamera.orthographicSize -= Time.deltaTime;
        }
    }

    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= ChangeBodyType;
    }
    private IEnumerator MakeEventPosition()
    {
        yield return new WaitForSeconds(1f);
        EventPosition(this.transform.position);
    }
}
