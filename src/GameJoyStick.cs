/*
 * Turns pointer input on a UI image into a horizontal direction for GameController.sideMove, with
 * matching visuals. Press and drag map the pointer to -1, 0 or 1, move the handle a third of the
 * background width to that side, and grey the matching side image. Releasing the pointer or a
 * GAMEOVER event resets all of this and plays a sound effect. Start finds the handle as a child by
 * index and subscribes to match events; OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameJoyStick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler {
    private Vector3 inputVector;

    public int handleOrder;

    public Image backgroundJoyStick;
    public Image handerJoystick;
    public Image imgSideLeft;
    public Image imgSideRight;

    void Start() {
        backgroundJoyStick = GetComponent<Image>();
        // handleOrder is the child index of the handle under the background image.
        handerJoystick = backgroundJoyStick.transform.GetChild(handleOrder).GetComponent<Image>();
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += IgnoreWithGameOver;
    }
    void IgnoreWithGameOver(GameMatchEventState.GAMEMATCH_STATE eventparam) {
        if (eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMEOVER) {
            IgnoreJoyControl();
        }
    }
    void OnDestroy() {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= IgnoreWithGameOver;
    }

    #region Logic Function
    public void OnDrag(PointerEventData eventData) {
        Vector2 pos = Vector2.zero;
        if(RectTransformUtility.ScreenPointToLocalPointInRectangle(backgroundJoyStick.rectTransform, eventData.position, eventData.pressEventCamera, out pos)) {
            // Width divided by local x keeps the sign of x; after Normalize only the sign counts,
            // giving -1, 0 or 1. An x of exactly 0 stays 0.
            pos.x = pos.x != 0f ? backgroundJoyStick.rectTransform.sizeDelta.x / pos.x : 0f;

            inputVector = new Vector3(pos.x, 0f, 0f);
            inputVector.Normalize();
            // Only nonzero directions are written to sideMove. An x of 0 leaves the previous value
            // in place until the pointer is released.
            StartCoroutine(UpdateSideMove());

            // Example: a width of 300 and a pointer left of centre give x = -1 and a handle at
            // -100.
            handerJoystick.rectTransform.anchoredPosition = new Vector3((inputVector.x * (backgroundJoyStick.rectTransform.sizeDelta.x / 3)), 0f);

            //change side control color
            if (inputVector.x > 0) {
                imgSideRight.color = Color.gray;
            }
            else {
                imgSideRight.color = Color.white;
            }

            if (inputVector.x < 0) {
                imgSideLeft.color = Color.gray;
            }
            else {
                imgSideLeft.color = Color.white;
            }
        }
                
    }

    public void OnPointerDown(PointerEventData eventData) {
        // A press is handled as a drag, so the direction takes effect before the pointer moves.
        OnDrag(eventData);
        //tutorial part
        if (PlayerBaseManager.Instance.playerInfo.levelSelected == 0 && PlayerBaseManager.Instance.tutorials[0] == false) {
            HudInGame.Instance.MoveTutorialDone();
        }
    }

    System.Collections.IEnumerator UpdateSideMove() {
        yield return new WaitForSeconds(0f);
        if (inputVector.x > 0f) {
            GameController.Instance.sideMove = 1f;
        }
        if (inputVector.x < 0f) {
            GameController.Instance.sideMove = -1f;
        }
    }

    public void OnPointerUp(PointerEventData eventData) {
        IgnoreJoyControl();
    }

    /// <summary>
    /// Shared by pointer-up and GAMEOVER, so input stops even if the pointer is still held down.
    /// </summary>
    private void IgnoreJoyControl() {
        //load
        inputVector = Vector3.zero;
        handerJoystick.rectTransform.anchoredPosition = Vector3.zero;
        GameController.Instance.sideMove = 0f;
        imgSideLeft.color = Color.white;
        imgSideRight.color = Color.white;

        //sound effect
        SoundEffectManager.Instance.PlaySoundEffect(1, 5, 0f);
    }
    #endregion
}
