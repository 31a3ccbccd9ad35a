/// <summary>
/// A clipboard backend for UniClipboard.
/// </summary>
public interface IBoard
{
	void SetText(string str);
	string GetText();
}
