namespace ZenmeVo
{
	/// <summary>
	/// StateManagerが扱うステート。
	/// The init handler of a State registers the three handlers with SetHandlers; Enter and Exit
	/// may also be called directly to restart the current state.
	/// </summary>
	public interface IState
	{
		/// <summary>
		/// Registers the handlers run on entering, on each StateManager.Update and on leaving.
		/// The exit handler may be omitted.
		/// </summary>
		void SetHandlers(IStateEventHandler enterEvent, IStateEventHandler updateEvent, IStateEventHandler exitEvent = null);

		void Enter();

		void Update();

		void Exit();
	}
}
