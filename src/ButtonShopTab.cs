/*
 * Shop tab button. Every tab shares one static event, and firing it from any tab makes each
 * subscribed tab swap its icon. A tab shows the holding sprite when the name matches and the
 * default sprite otherwise. ItemShopController and ShopContainer listen on the same event.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ButtonShopTab : MonoBehaviour
{
    public string thisTabName;

    public Image iconTab;
    public Sprite iconDefault;
    public Sprite iconHolding;

    public GameObject buttonBlocker;

    public delegate void OpenShopTab (string tabName);
    public static event OpenShopTab EventTab;

    private void Start()
    {
        // "GEM_TAB" starts highlighted without the event being raised, so it looks selected when
        // the shop opens.
        if (thisTabName.Equals("GEM_TAB"))
        {
            if (iconTab != null)
            {
                iconTab.sprite = iconHolding;
                iconTab.SetNativeSize();
            }
        }

        // The handler is added in Start and removed in OnDestroy; the static event would otherwise
        // keep calling destroyed tabs.
        EventTab += DisplayWithShopTabEvent;
    }

    void DisplayWithShopTabEvent(string tabname)
    {
        if (tabname.Equals(thisTabName))
        {
            if (iconTab != null)
            {
                iconTab.sprite = iconHolding;
                iconTab.SetNativeSize();
            }
        }
        else
        {
            if (iconTab != null)
            {
                iconTab.sprite = iconDefault;
                iconTab.SetNativeSize();
            }
        }
    }
    private void OnDestroy()
    {
        EventTab -= DisplayWithShopTabEvent;
    }

    public void SendEventShopTab()
    {
        // The event is raised without a null check. It has a listener once this tab's own Start
        // has subscribed.
        EventTab(thisTabName);
        if (buttonBlocker!=null)
        {
            // The blocker is moved onto the pressed tab.
            buttonBlocker.transform.position = transform.position;
        }
        SoundEffectManager.Instance.PlaySoundEffect(SingletonSoundEffect.ButtonEvent,0,0.5f);
    }
}
