using System;
using System.Collections.Generic;

namespace ZenmeVo
{
	/// <summary>
	/// 操作の取り消し(アンドゥ)を管理するクラス
	/// Do runs an action now and records it with its undo action. Undo runs the latest undo
	/// action and moves the pair to the redo stack; a new Do clears the redo stack.
	/// </summary>
	public class CommandManager
	{
		private struct Command
		{
			public Action doAction;
			public Action undoAction;
		}

		private readonly Stack<Command> undoStack = new Stack<Command>();
		private readonly Stack<Command> redoStack = new Stack<Command>();

		public void Do(Action doAction, Action undoAction)
		{
			if (doAction != null)
			{
				doAction();
			}
			undoStack.Push(new Command { doAction = doAction, undoAction = undoAction });
			redoStack.Clear();
		}

		/// <summary>
		/// Undoes the latest command; does nothing when there is none.
		/// </summary>
		public void Undo()
		{
			if (undoStack.Count == 0)
			{
				return;
			}
			var command = undoStack.Pop();
			if (command.undoAction != null)
			{
				command.undoAction();
			}
			redoStack.Push(command);
		}

		public int GetUndoCount()
		{
			return undoStack.Count;
		}

		public int GetRedoCount()
		{
			return redoStack.Count;
		}
	}
}
