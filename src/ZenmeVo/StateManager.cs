using System.Collections.Generic;

namespace ZenmeVo
{
	/// <summary>
	/// ステートマシン。
	/// The owner calls Update every frame. The initial state is entered on the first Update, not
	/// in the constructor. Change, Back, Push and Pop are carried out at the owner's next Update,
	/// in the order they were asked for: the current state's Exit runs, then the next state's
	/// Enter. So a caller can still release the objects of the state it leaves after asking for
	/// the change without releasing what the next state's Enter builds (QrModeScene's 決定 button
	/// asks for the character state and then destroys its release pool).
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

		/// <summary>
		/// Switches asked for since the last Update.
		/// </summary>
		private readonly Queue<System.Action> pending = new Queue<System.Action>();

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
		/// Carries out the switches asked for since the last call (or, on the first call with none
		/// asked for, enters the initial state), then runs the current state's update handler.
		/// </summary>
		public void Update()
		{
			// A switch asked for by an Enter or Exit handler run here is carried out here too, as
			// it would be inside the handler's own call.
			while (pending.Count > 0)
			{
				pending.Dequeue()();
			}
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
			pending.Enqueue(() => ChangeNow(next, keep, resume));
		}

		private void ChangeNow(IState next, bool keep, bool resume)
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
			pending.Enqueue(BackNow);
		}

		private void BackNow()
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
			pending.Enqueue(PopNow);
		}

		private void PopNow()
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
