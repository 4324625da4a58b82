// The host's side of the user: starts the game on a data folder, clicks buttons and reads screens.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Start(string dataFolder)
    {
        Engine.Reset();
        Application.persistentDataPath = dataFolder;
        Screen.width = 1080;
        Screen.height = 1920;
        // The server holds other players' best scores.
        string board = MainGameController.DreamloTopScoreLeaderboardId;
        dreamloLeaderBoard.SeedScore(board, "GamePlay_ava", 42, 0, "Ava");
        dreamloLeaderBoard.SeedScore(board, "TapTap_ben", 17, 0, "Ben");
        dreamloLeaderBoard.SeedScore(board, "Dreamlo_cho", 6, 0, "Cho");
        // The user answers yes to a device prompt.
        AndroidJavaObject.Answer = (cls, method, args) => method == "showConfirmDialog" ? (object)true : null;
        GameScenes.Register();
        SceneManager.LoadScene("Entry");
    }

    public static GameObject Find(string name) => GameObject.Find(name);

    public static bool Click(string name)
    {
        var go = GameObject.Find(name);
        var button = go == null ? null : go.GetComponent<Button>();
        if (button == null)
        {
            return false;
        }
        button.onClick.Invoke();
        return true;
    }

    public static string Text(string name)
    {
        var go = GameObject.Find(name);
        var text = go == null ? null : go.GetComponent<Text>();
        return text == null ? null : text.text;
    }

    public static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.Step();
        Input.SetKey(key, false);
    }
}
