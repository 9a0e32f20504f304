/*
 * Builds the in-app purchase buttons and a save-file delete button in the enter handler of its
 * only state, and prints the saved data and coin count on every OnGUI call.
 */
using com.valmeto.lib.core;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Events;

namespace ZenmeVo
{
	/// <summary>
	/// Iap テスト
	/// </summary>
	public class TestIap : MonoBehaviour
	{
		public IAPButton button;

		/// <summary>
		/// 状態管理
		/// </summary>
		StateManager states;

		void Start()
		{
			InitStates();
		}

		void Update()
		{
			states.Update();
		}

		void OnGUI()
		{
			var d = LinearLayoutDrawer.Create ();
			d.Draw ();
			// SaveManager.Instance.Data is read on every call, so purchases and deletions appear
			// on the next repaint.
			d.DrawStringf ("Data:{0}", SaveManager.Instance.Data.ToString ());
			d.DrawStringf ("Coin:{0}", SaveManager.Instance.Data.Coin);
		}

		#region states

		void Enter0()
		{
			IapUtil.CreateIapButtonList ();

			var b = new ButtonBuilder ();
			b.SetOrigin (TextAnchor.LowerRight);
			b.SetPosition(-10, 10);
			b.SetLabel("Delete\nSave File");
			b.SetSize(100, 100);
			b.SetAction(() => {
				SaveManager.Instance.Delete(true);
			});
			b.Show ();
		}

		void Update0()
		{
		}

		void Exit0()
		{
		}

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
