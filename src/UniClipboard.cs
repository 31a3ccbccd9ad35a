using UnityEngine;

/// <summary>
/// Static clipboard access with a lazily created backend.
/// </summary>
public class UniClipboard
{
    static IBoard _board;
    static IBoard board
    {
        get
        {
            if (_board == null)
            {
                // The Android backend is used only on an Android device, as it requires the Android Java
                // class at runtime; elsewhere the system copy buffer is used.
                if (Application.platform == RuntimePlatform.Android)
                    _board = new AndroidBoard();
                else
                    _board = new EditorBoard();
            }
            return _board;
        }
    }

    public static void SetText(string str)
    {
                Debug.Log("SetText");
        board.SetText(str);
    }

    public static string GetText()
    {
        return board.GetText();

    }
}

/// <summary>
/// Clipboard backend using Unity's system copy buffer.
/// </summary>
class EditorBoard : IBoard
{
    public void SetText(string str)
    {
        GUIUtility.systemCopyBuffer = str;

    }

    public string GetText()
    {
        return GUIUtility.systemCopyBuffer;

    }
}

class AndroidBoard : IBoard
{
    /// <summary>
    /// Created with the board, on the first clipboard call.
    /// </summary>
    AndroidJavaClass cb = new AndroidJavaClass("jp.ne.donuts.uniclipboard.Clipboard");

    public void SetText(string str)
    {
        // Logs the full copied text.
        Debug.Log("Set Text At AndroidBoard: " + str);
        cb.CallStatic("setText", (object)str);
    }

    public string GetText()
    {
        return cb.CallStatic<string>("getText", new object[0]);
    }
}
