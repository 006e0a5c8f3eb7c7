/*
 * Turns an arrow to face its velocity each frame. When timeEnable is positive, it also hides the
 * arrow that many seconds after each enable.
 */
using UnityEngine;

public class VisualArrow : SpecialComponentBase
{
    private Rigidbody2D arrowBody;
    public float timeEnable;

    protected override void OnInit()
    {
        arrowBody = GetComponent<Rigidbody2D>();
    }

    protected override void OnPlaying()
    {
        Vector2 v = arrowBody.velocity;
        // A velocity of (1, 1) gives 45 degrees.
        float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
        transform.eulerAngles = new Vector3(0, 0, angle);
    }
    void OnEnable()
    {
        if (timeEnable > 0)
        {
            Invoke("OnCollider", timeEnable);
        }
    }
    void OnCollider()
    {
        gameObject.SetActive(false);
    }
    void OnDisable()
    {
        // Cancels the pending hide, so a re-enabled arrow starts a fresh timer.
        CancelInvoke("OnCollider");
    }
}
