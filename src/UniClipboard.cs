using UnityEngine;

public class UniClipboard {
	public static void SetText(string str)
	{
		Debug.Log("SetText");
		board.SetText(str);
	}

	public static string GetText()
	{
		return board.GetText();
	}

	static IBoard board
	{
		get {
			if (_board == null){
#if UNITY_ANDROID && !UNITY_EDITOR
				_board = new AndroidBoard();
#else
				_board = new EditorBoard();
#endif
			}
			return _board;
		}
	}
	static IBoard _board;

}

class EditorBoard: IBoard {
	public void SetText(string str)
	{
		GUIUtility.systemCopyBuffer = str;
	}

	public string GetText()
	{
		return GUIUtility.systemCopyBuffer;
	}

}

class AndroidBoard: IBoard {
	AndroidJavaClass cb;
	/// <summary>
	/// Needs the named Java class at runtime. SetText and GetText call its static methods.
	/// </summary>
	public AndroidBoard()
	{
		cb = new AndroidJavaClass("jp.ne.donuts.uniclipboard.Clipboard");
	}

	public void SetText(string str)
	{
		Debug.Log("Set Text At AndroidBoard: "+ str);
		cb.CallStatic("setText", str);
	}

	public string GetText()
	{
		return cb.CallStatic<string>("getText");
	}
}
