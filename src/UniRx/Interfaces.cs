/*
 * Reactive enums and contracts: counter change states, frame timing choices, async message
 * publishing and receiving where handlers return observables of Unit, an async command gated by
 * CanExecute, and a disposable exposing IsDisposed.
 */
using System;

namespace UniRx
{
	public enum CountChangedStatus
	{
		Increment,
		Decrement,
		Empty,
		Max,
	}

	public enum FrameCountType
	{
		Update,
		FixedUpdate,
		EndOfFrame,
	}

	public interface IAsyncMessagePublisher
	{
		IObservable<Unit> PublishAsync<T>(T message);
	}

	public interface IAsyncMessageReceiver
	{
		IDisposable Subscribe<T>(Func<T, IObservable<Unit>> asyncMessageReceiver);
	}

	public interface IAsyncReactiveCommand<T>
	{
		IReadOnlyReactiveProperty<bool> CanExecute { get; }
		IDisposable Execute(T parameter);
		IDisposable Subscribe(Func<T, IObservable<Unit>> asyncAction);
	}

	public interface ICancelable : IDisposable
	{
		bool IsDisposed { get; }
	}
}
