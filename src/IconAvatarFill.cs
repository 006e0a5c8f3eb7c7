using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a cooldown fill that refills over timeCooldown seconds after a reset.
/// </summary>
public class IconAvatarFill : SpecialComponentBase
{
    float iconFillValue;
    public float timeCooldown;

    public Image iconAvatar;

    protected override void OnInit()
    {
        iconFillValue = timeCooldown;
    }

    protected override void OnPlaying()
    {
        // timeCooldown must be non-zero or the fill divides by zero.
        iconAvatar.fillAmount = iconFillValue / timeCooldown;
        if (iconFillValue < timeCooldown)
        {
            iconFillValue += Time.deltaTime;
        }
    }

    public void ResetFillValue()
    {
        iconFillValue = 0;
    }
}
