namespace SolbeRia.Utilities.Undo
{
	/// <summary>
	/// An operation that can be undone and redone.
	/// </summary>
	public interface IUndoOperation
	{
		void Undo();

		void Redo();
	}
}
