/*
 * Shows the player's value as coloured text, abbreviated to thousands, and can flash it as a
 * warning. The component stays disabled, so Update does nothing until StartFlashWarning enables
 * it. Update then bounces the text alpha with short fades until the scheduled StopFlashWarning
 * disables the component and restores the colour for the stored value.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class PlayerValue : MonoBehaviour
{
    TextMeshPro text;

    public Color normalColor;
    public Color warningColor;

    int playerValue;
    public int warningLimitValue;    

    Tweener flash;
    DelayInvoker stopFlash;

    private void Awake()
    {
        text = GetComponentInChildren<TextMeshPro>();
    }

    // Use this for initialization
    void Start()
    {
        enabled = false;
    }

    public void SetValue(int value)
    {
        playerValue = value;

        // 경고 한도 이하면 경고.        
        Color titleColor = playerValue <= warningLimitValue ? warningColor : normalColor;
        text.color = titleColor;
        // Integer division truncates, so 1500 shows as 1K and 999 stays 999.
        text.text = value >= 1000 ? string.Format("{0}K", value / 1000) : value.ToString();
    }


    public void StartFlashWarning()
    {
        // Restarting kills a running fade and the pending stop. After 2 seconds StopFlashWarning
        // puts back the color for the stored value.
        if (flash != null)
        {
            flash.Kill();
            flash = null;
        }

        text.color = warningColor;

        // 계속 반짝거리게 해준다.
        enabled = true;
        if (stopFlash != null)
        {
            stopFlash.StopInvoke();
        }
        stopFlash = this.DelayInvoke(2f, () => StopFlashWarning());
    }

    private void StopFlashWarning()
    {
        enabled = false;

        if (flash != null)
        {
            flash.Kill();
            flash = null;
        }

        SetValue(playerValue);
    }

    private void Update()
    {
        // Starts a fade up when the text is nearly transparent and a fade down when it is nearly
        // opaque; the flash field keeps a new fade from starting while one runs.
        if (text.color.a < 0.1f)
        {
            FlashText(1f);
        }
        else if (text.color.a > 0.92f)
        {
            FlashText(0f);
        }
    }

    private void FlashText(float alaph)
    {
        if (flash != null)
            return;

        Color c = text.color;
        c.a = alaph;
        flash = text.DOColor(c, 0.2f);
        flash.onComplete = () =>
        {
            flash = null;
        };
    }
}
