/*
 * Holds a save folder and a capture key; it defines no behavior itself.
 */
using UnityEngine;

public class EditorScreenshot : MonoBehaviour {
	public string savePath = ".";
	public KeyCode keyCode = KeyCode.Print;
}
