/*
 * A name editor panel. Showing it fills the input field and activates the panel. OK passes the
 * field's text to onPlayerNameChanged, when one is set, and then deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditPlayerNamePanel : MonoBehaviour
{
    public System.Action<string> onPlayerNameChanged;

    public InputField nameInput;

    public void ShowEditPlayername(string name)
    {
        nameInput.text = name;
        gameObject.SetActive(true);
    }

    public void OnClickOK()
    {
        if (onPlayerNameChanged != null)
        {
            onPlayerNameChanged.Invoke(nameInput.text);
        }
        ClosePanel();
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }
}
