using System.Collections.Generic;

namespace ZenmeVo
{
	/// <summary>
	/// ステートマシン。
	/// The owner calls Update every frame. The initial state is entered on the first Update, not
	/// in the constructor. Change, Back, Push and Pop take effect inside the call: the current
	/// state's Exit runs, then the next state's Enter.
	/// </summary>
	public class StateManager
	{
		/// <summary>
		/// Oldest history entries are dropped beyond this, so owners that change state forever
		/// (alarms toggling, the player moving) do not grow it without bound.
		/// </summary>
		private const int HistoryMax = 64;

		/// <summary>
		/// A state that was left, and whether it was kept (left without its Exit), in which case
		/// returning to it resumes it without a new Enter.
		/// </summary>
		private struct HistoryEntry
		{
			public IState state;
			public bool kept;
		}

		private readonly List<HistoryEntry> history = new List<HistoryEntry>();

		/// <summary>
		/// False until the initial state has been entered (first Update or first change).
		/// </summary>
		private bool started;

		public StateManager(IState initial)
		{
			Current = initial;
		}

		/// <summary>
		/// The state whose update handler runs.
		/// </summary>
		public IState Current { get; private set; }

		/// <summary>
		/// The state left by the latest change; read it in an Enter handler.
		/// </summary>
		public IState Before { get; private set; }

		/// <summary>
		/// The state being entered by the latest change; read it in an Exit handler.
		/// </summary>
		public IState Next { get; private set; }

		/// <summary>
		/// Enters the initial state on the first call, then runs the current state's update
		/// handler.
		/// </summary>
		public void Update()
		{
			if (!started)
			{
				started = true;
				if (Current != null)
				{
					Current.Enter();
				}
			}
			if (Current != null)
			{
				Current.Update();
			}
		}

		/// <summary>
		/// Changes to next: Exit of the current state, then Enter of next. With keep the current
		/// state is not exited (next is laid over it); with resume next is not entered (it
		/// becomes current again as it was). The state left is remembered for Back.
		/// </summary>
		public void Change(IState next, bool keep = false, bool resume = false)
		{
			var prev = Current;
			if (prev != null)
			{
				history.Add(new HistoryEntry { state = prev, kept = keep });
				if (history.Count > HistoryMax)
				{
					history.RemoveAt(0);
				}
			}
			Switch(prev, next, !keep, !resume);
		}

		/// <summary>
		/// Returns to the state the latest change came from. A state that was kept under the
		/// current one resumes without a new Enter. Does nothing when there is no history.
		/// </summary>
		public void Back()
		{
			if (history.Count == 0)
			{
				return;
			}
			var entry = history[history.Count - 1];
			history.RemoveAt(history.Count - 1);
			Switch(Current, entry.state, true, !entry.kept);
		}

		/// <summary>
		/// Lays s over the current state: s is entered and the current state is kept without
		/// its Exit.
		/// </summary>
		public void Push(IState s)
		{
			Change(s, true);
		}

		/// <summary>
		/// Exits the current state and resumes the state kept by the latest Push (or keeping
		/// Change) without a new Enter; its update runs again. Does nothing when no state is
		/// kept.
		/// </summary>
		public void Pop()
		{
			for (var i = history.Count - 1; i >= 0; i--)
			{
				if (history[i].kept)
				{
					var entry = history[i];
					history.RemoveRange(i, history.Count - i);
					Switch(Current, entry.state, true, false);
					return;
				}
			}
		}

		private void Switch(IState prev, IState next, bool exitPrev, bool enterNext)
		{
			// A change before the first Update replaces the pending initial Enter, so the initial
			// state, never entered, is not exited either.
			var entered = started;
			started = true;

			Before = prev;
			Next = next;
			if (exitPrev && entered && prev != null)
			{
				prev.Exit();
			}
			Current = next;
			if (enterNext && next != null)
			{
				next.Enter();
			}
		}
	}
}
