/*
 * Shop item that destroys its own GameObject as soon as any tab other than thisTabName is raised
 * through ButtonShopTab.EventTab.
 */
using UnityEngine;

public class ItemShopController : MonoBehaviour
{
    public string thisTabName;

    private void Start()
    {
        ButtonShopTab.EventTab += DestroyWithShopTabEvent;
    }

    void DestroyWithShopTabEvent(string tabname)
    {
        if (!tabname.Equals(thisTabName))
        {
            Destroy(gameObject);
        }
    }

    private void OnDestroy()
    {
        // Unsubscribing here keeps the static event from calling this destroyed item.
        ButtonShopTab.EventTab -= DestroyWithShopTabEvent;
    }
}
