namespace ZenmeVo
{
	/// <summary>
	/// ハンドラを登録して使うステート。
	/// The init handler runs once, at construction, before the state is first entered; it
	/// registers the handlers with SetHandlers and may do one-off setup.
	/// </summary>
	public class State : IState
	{
		private IStateEventHandler enterEvent;
		private IStateEventHandler updateEvent;
		private IStateEventHandler exitEvent;

		public State(IStateInitEventHandler initEvent)
		{
			if (initEvent != null)
			{
				initEvent(this);
			}
		}

		public void SetHandlers(IStateEventHandler enterEvent, IStateEventHandler updateEvent, IStateEventHandler exitEvent = null)
		{
			this.enterEvent = enterEvent;
			this.updateEvent = updateEvent;
			this.exitEvent = exitEvent;
		}

		public void Enter()
		{
			if (enterEvent != null)
			{
				enterEvent();
			}
		}

		public void Update()
		{
			if (updateEvent != null)
			{
				updateEvent();
			}
		}

		public void Exit()
		{
			if (exitEvent != null)
			{
				exitEvent();
			}
		}
	}
}
