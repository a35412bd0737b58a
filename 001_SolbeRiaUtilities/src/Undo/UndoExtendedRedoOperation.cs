using System;
using System.Collections.Generic;
using System.Reflection;

namespace SolbeRia.Utilities.Undo {
	public class UndoExtendedRedoOperation : IUndoOperation
	{
		// An instance of the class that contains the methods
		private object _instance;

		// Parallel lists of undo methods and their respective parameters
		private List<MethodBase> _methodsUndo = new List<MethodBase>();
		private List<object[]> _paramsUndo = new List<object[]>();

		// Parallel lists of redo methods and their respective parameters
		private List<MethodBase> _methodsRedo = new List<MethodBase>();
		private List<object[]> _paramsRedo = new List<object[]>();

		/// <summary>
		/// Initializes a new instance of the <see cref="UndoExtendedRedoOperation"/> class.
		/// </summary>
		/// <param name="instance">An instance of the class where the functions are defined.</param>
		public UndoExtendedRedoOperation(object instance) {
			_instance = instance;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UndoExtendedRedoOperation"/> class.
		/// </summary>
		/// <param name="instance">An instance of the class where the functions are defined.</param>
		/// <param name="methodUndo">Undo function</param>
		/// <param name="methodRedo">Redo function</param>
		public UndoExtendedRedoOperation(object instance, MethodBase methodUndo,
			MethodBase methodRedo) : this(instance) {
			AddOperation(methodUndo, methodRedo);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UndoExtendedRedoOperation"/> class.
		/// </summary>
		/// <param name="instance">An instance of the class where the functions are defined.</param>
		/// <param name="methodUndo">Undo function</param>
		/// <param name="argUndo">Param for undo function</param>
		/// <param name="methodRedo">Redo function</param>
		/// <param name="argRedo">Param for redo function</param>
		public UndoExtendedRedoOperation(object instance, MethodBase methodUndo, object argUndo,
			MethodBase methodRedo, object argRedo) : this(instance) {
			AddOperation(methodUndo, argUndo, methodRedo, argRedo);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UndoExtendedRedoOperation"/> class.
		/// </summary>
		/// <param name="instance">An instance of the class where the functions are defined.</param>
		/// <param name="methodUndo">Undo function</param>
		/// <param name="argsUndo">Params for undo function</param>
		/// <param name="methodRedo">Redo function</param>
		/// <param name="argsRedo">Params for redo function</param>
		public UndoExtendedRedoOperation(object instance, MethodBase methodUndo, object[] argsUndo,
			MethodBase methodRedo, object[] argsRedo) : this(instance) {
			AddOperation(methodUndo, argsUndo, methodRedo, argsRedo);
		}

		/// <summary>
		/// Add undo/redo operations.
		/// </summary>
		/// <param name="methodUndo">Undo function</param>
		/// <param name="methodRedo">Redo function</param>
		public void AddOperation(MethodBase methodUndo, MethodBase methodRedo) {
			AddOperation(methodUndo, null, methodRedo, null);
		}

		/// <summary>
		/// Add undo/redo operations.
		/// </summary>
		/// <param name="methodUndo">Undo function</param>
		/// <param name="argUndo">Param for undo function</param>
		/// <param name="methodRedo">Redo function</param>
		/// <param name="argRedo">Param for redo function</param>
		public void AddOperation(MethodBase methodUndo, object argUndo,
			MethodBase methodRedo, object argRedo) {
			AddOperation(methodUndo, new object[] { argUndo }, methodRedo, new object[] { argRedo });
		}

		/// <summary>
		/// Add undo/redo operations.
		/// </summary>
		/// <param name="methodUndo">Undo function</param>
		/// <param name="argsUndo">Params for undo function</param>
		/// <param name="methodRedo">Redo function</param>
		/// <param name="argsRedo">Params for redo function</param>
		public void AddOperation(MethodBase methodUndo, object[] argsUndo,
			MethodBase methodRedo, object[] argsRedo) {
			if (methodUndo != null && methodRedo != null) {
				_methodsUndo.Add(methodUndo);
				_paramsUndo.Add(argsUndo);
				_methodsRedo.Add(methodRedo);
				_paramsRedo.Add(argsRedo);
			}
		}

		/// <summary>
		/// Runs defined operations.
		/// </summary>
		private void Run(bool undo) {
			try {
				if (undo) {
					for (int i = 0; i < _methodsUndo.Count; i++) {
						_methodsUndo[i].Invoke(_instance, _paramsUndo[i]);
					}
				}
				else {
					for (int i = _methodsRedo.Count - 1; i >= 0; i--) {
						_methodsRedo[i].Invoke(_instance, _paramsRedo[i]);
					}
				}
			}
			catch (Exception e) {
				throw new Exception("Unable to run " + (undo ? "undo" : "redo") + " operation.", e);
			}
		}

		#region IUndoOperation Members

		/// <summary>
		/// Undo operation.
		/// </summary>
		public void Undo() {
			Run(true);
		}

		/// <summary>
		/// Redo operation.
		/// </summary>
		public void Redo() {
			Run(false);
		}

		#endregion
	}
}
