/// <summary>
/// An object StateManager tells about each battle state change while it is enabled.
/// </summary>
public interface IStateObject
{
	bool Enabled { get; }
	void ChangeState(eState state);
}
