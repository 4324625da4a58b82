/*
 * Displays one LocalAdEntry image and closes itself, reporting through LocalAd.InvokeAdClose,
 * either when dismissed or when tapped.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalAdPanel : MonoBehaviour
{
    public Image adImageView;
    LocalAdEntry adEntry;

    public void OnClickClose ()
    {
        ClosePanel (false);
    }

    void ClosePanel (bool clicked)
    {
        // Unity defers Destroy to the end of the frame, so OnClickPanel keeps running after this
        // call.
        Destroy (gameObject);
        LocalAd.InvokeAdClose (clicked);
    }

    public void OnClickPanel ()
    {
        if (adEntry != null) {
            ClosePanel (true);
            // An Android package id takes precedence over the URL; with neither, the panel still
            // closes and counts as clicked without opening anything.
            if (!string.IsNullOrEmpty (adEntry.androidPkgId)) {
                GooglePlayMarketHelper.ShowAppProductDetailPageWithPackageName (adEntry.androidPkgId);
            } else if (!string.IsNullOrEmpty (adEntry.url)) {
                Application.OpenURL (adEntry.url);
            }
        } else {
            Debug.Log ("No URL Ad");
        }
    }

    public bool ShowPanel(LocalAdEntry adEntry)
    {
        this.adEntry = adEntry;
        // The sprite covers the whole texture with a centred pivot.
        adImageView.sprite = Sprite.Create(adEntry.adImage, 
            new Rect(0, 0, adEntry.adImage.width, adEntry.adImage.height), 
            Vector2.one * 0.5f);
        adImageView.preserveAspect = true;

        gameObject.SetActive(true);
        return true;
    }
}
