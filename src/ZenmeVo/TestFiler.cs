/*
 * Opens the filer at start and drives a single state whose enter, update and exit handlers do
 * nothing; OnGUI only draws an empty layout.
 */
using com.valmeto.lib.core;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace ZenmeVo
{
	/// <summary>
	///  filer アプリケーションテスト
	/// </summary>
	public class TestFiler : MonoBehaviour
	{
		StateManager states;

		void Start()
		{
			InitStates ();
			Filer.Instance.Open();
		}

		void Update()
		{
			// Forwards each frame to the state manager created in InitStates.
			this.states.Update ();
		}

		void OnGUI()
		{
			var d = LinearLayoutDrawer.Create ();
			d.Draw ();
		}

		#region states

		void Enter0(){ }

		void Update0(){ }

		void Exit0(){ }

		void InitStates()
		{
			var s0 = new State (delegate(IState s) {
				s.SetHandlers(Enter0, Update0, Exit0);
			});

			this.states = new StateManager (s0);
		}
		#endregion
	}
}
