/*
 * Bundles several undo operations into one IUndoOperation. Null entries are dropped on add and
 * insert. Undo runs the members in the order they were added, and Redo runs them from the last to
 * the first.
 */
using System.Collections.Generic;

namespace SolbeRia.Utilities.Undo
{
	public class GroupedUndoOperation : IUndoOperation
	{
		private List<IUndoOperation> _operations = new List<IUndoOperation>();

		public GroupedUndoOperation()
		{
		}

		public GroupedUndoOperation(IUndoOperation[] operations)
		{
			for (int i = 0; i < operations.Length; i++)
			{
				AddOperation(operations[i]);
			}
		}

		public GroupedUndoOperation(List<IUndoOperation> operations)
		{
			for (int i = 0; i < operations.Count; i++)
			{
				AddOperation(operations[i]);
			}
		}

		public void AddOperation(IUndoOperation operation)
		{
			if (operation != null)
			{
				_operations.Add(operation);
			}
		}

		public void InsertOperation(int index, IUndoOperation operation)
		{
			if (operation != null)
			{
				_operations.Insert(index, operation);
			}
		}

		public int Count
		{
			get { return (_operations.Count); }
		}

		public void Undo()
		{
			for (int i = 0; i < _operations.Count; i++)
			{
				_operations[i].Undo();
			}
		}

		public void Redo()
		{
			for (int i = _operations.Count - 1; i >= 0; i--)
			{
				_operations[i].Redo();
			}
		}
	}
}
