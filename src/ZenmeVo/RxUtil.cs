/*
 * Schedules a UnityAction with UniRx timers, after a number of seconds, on the next Update, after
 * a number of Update frames, or on the first LateUpdate. Each subscription is bound with AddTo to
 * the object returned by Util.GetMain(), so it is disposed when that object is destroyed.
 * Disposing the returned IDisposable cancels the action early. GetRxEventTrigger returns a
 * GameObject's ObservableEventTrigger, adding one if absent.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UniRx;
using UniRx.Triggers;

namespace ZenmeVo
{
	public static class RxUtil
	{
		/* ______________________ 時間 ______________________ */

		public static IDisposable DoAfter( float seconds, UnityAction action ) {
			// Observable.Timer emits once, so the action runs a single time after the delay.
			return Observable.Timer( TimeSpan.FromSeconds( seconds ) )
				.Subscribe( _ => action.Invoke() )
				.AddTo( Util.GetMain() );
		}

		public static IDisposable DoNextFrame( UnityAction action ) {
			return Observable.NextFrame( FrameCountType.Update )
				.Subscribe( _ => action.Invoke() )
				.AddTo( Util.GetMain() );
		}

		public static IDisposable DoNextFrame( int frame, UnityAction action ) {
			// Counts Update frames. For example, frame 3 runs the action on the third Update after
			// subscribing.
			return Observable.TimerFrame( frame, FrameCountType.Update )
				.Subscribe( _ => action.Invoke() )
				.AddTo( Util.GetMain() );
		}

		public static IDisposable DoEndOfFrame( UnityAction action ) {
			// First() takes one LateUpdate tick and completes, which can be later in the current
			// frame.
			return Observable.EveryLateUpdate()
				.First()
				.Subscribe( _ => action.Invoke() )
				.AddTo( Util.GetMain() );
		}

		
		// __________EventTrigger__________

		public static ObservableEventTrigger GetRxEventTrigger(GameObject go)
		{
			// A null GameObject returns null. An existing trigger is reused, so repeated calls
			// never stack components.
			if( go == null ) return null;
			ObservableEventTrigger et = go.GetComponent<ObservableEventTrigger>();
			if( et == null ) {
				et = go.AddComponent<ObservableEventTrigger>();
			}
			return et;
		}
	}
}
