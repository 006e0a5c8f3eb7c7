using UnityEngine;

public class TutorialWall : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // Only level 0 has this wall logic; elsewhere it keeps its scene state.
        if (PlayerBaseManager.Instance.playerInfo.levelSelected == 0)
        {
            if (!PlayerBaseManager.Instance.tutorials[2])
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
            // Subscribed even when the wall starts hidden; the handler only deactivates, so a
            // later ENDPUSH_TUTORIAL is harmless.
            GenericDelegate<MCEventState.MC_STATE>.EventDelegate += InteracableObject;
        }

    }

    private void InteracableObject(MCEventState.MC_STATE eventparam)
    {
        if (eventparam == MCEventState.MC_STATE.ENDPUSH_TUTORIAL)
        {
            UnActiveWall();
        }
    }

    private void UnActiveWall()
    {
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // Without this the static event keeps a reference to a destroyed wall.
        GenericDelegate<MCEventState.MC_STATE>.EventDelegate -= InteracableObject;
    }
}
