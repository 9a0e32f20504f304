using System;

namespace ZenmeVo
{
	/// <summary>
	/// 一度だけ実行するアクション
	/// Invoke runs the action the first time only; Reset arms it again.
	/// </summary>
	public class OneShotAction
	{
		private readonly Action action;
		private bool done;

		public OneShotAction(Action action)
		{
			this.action = action;
		}

		public void Invoke()
		{
			if (done)
			{
				return;
			}
			done = true;
			if (action != null)
			{
				action();
			}
		}

		public void Reset()
		{
			done = false;
		}
	}
}
