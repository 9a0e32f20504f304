using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.valmeto.lib.core;

namespace ZenmeVo
{
	/// <summary>
	/// サウンドを管理するクラス
	/// One looping music channel (BGM), one jingle channel (ME), a single-voice effect channel and
	/// a set of effect voices (SE) that may overlap. Clips are Resources paths from SoundId. The
	/// music keeps playing through scene loads, so the manager is persistent. Volumes come from
	/// SoundSettings and are applied every frame.
	/// </summary>
	public class SoundManager : Singleton<SoundManager>
	{
		/// <summary>
		/// Effect voices that may sound at once; beyond this the voice that ends first is reused.
		/// </summary>
		private const int SeVoiceMax = 16;

		private const string BgmPrefix = "sound/bgm_";
		private const string SePrefix = "sound/se_";

		/// <summary>
		/// An effect voice. EndTime is when a one-shot is over by the clip's length, on the
		/// manager's unscaled clock; KeepAlive marks a loop that stops when a frame passes
		/// without a request (SoundUtil.PlayLoopSeWithPositionZ).
		/// </summary>
		private class Voice
		{
			public AudioSource source;
			public float endTime;
			public bool keepAlive;
			public bool requested;
		}

		/// <summary>
		/// The music channel's fades. FadeOut lowers the music to silence and pauses it; FadeIn
		/// resumes it and raises it back to the set volume. Times are unscaled seconds, so a
		/// fade also runs while the game is paused.
		/// </summary>
		public class BgmChannel
		{
			private readonly SoundManager owner;
			private float from;
			private float to = 1f;
			private float time;
			private float elapsed;
			private bool fading;
			private bool paused;
			private Action onComplete;

			internal BgmChannel(SoundManager owner)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Fade level, 0 to 1, applied on top of SoundSettings.BgmVolume.
			/// </summary>
			internal float Level { get; private set; } = 1f;

			/// <summary>
			/// True while fading out or faded out.
			/// </summary>
			internal bool IsQuiet
			{
				get { return to < 1f; }
			}

			/// <summary>
			/// Fades the music out over time seconds, then pauses it and calls onComplete (at
			/// once for a time of 0).
			/// </summary>
			public void FadeOut(float time, Action onComplete = null)
			{
				Begin(0f, time, onComplete);
			}

			/// <summary>
			/// Resumes the music and fades it back in over time seconds.
			/// </summary>
			public void FadeIn(float time)
			{
				var source = owner.BgmSource;
				if (paused)
				{
					paused = false;
					source.UnPause();
				}
				else if (!source.isPlaying && source.clip != null)
				{
					source.Play();
				}
				Begin(1f, time, null);
			}

			/// <summary>
			/// Back to full level with no fade running; a pending callback is dropped.
			/// </summary>
			internal void Reset()
			{
				fading = false;
				paused = false;
				onComplete = null;
				from = 1f;
				to = 1f;
				Level = 1f;
			}

			internal void Tick(float deltaTime)
			{
				if (!fading)
				{
					return;
				}
				elapsed += deltaTime;
				if (elapsed >= time)
				{
					Finish();
				}
				else
				{
					Level = Mathf.Lerp(from, to, elapsed / time);
				}
			}

			private void Begin(float target, float time, Action onComplete)
			{
				from = Level;
				to = target;
				this.time = time;
				elapsed = 0f;
				fading = true;
				this.onComplete = onComplete;
				if (time <= 0f)
				{
					Finish();
				}
				owner.ApplyVolumes();
			}

			private void Finish()
			{
				fading = false;
				Level = to;
				if (to <= 0f)
				{
					var source = owner.BgmSource;
					if (source.isPlaying)
					{
						source.Pause();
						paused = true;
					}
				}
				owner.ApplyVolumes();
				// Cleared before the call, so the callback may start another fade.
				var action = this.onComplete;
				this.onComplete = null;
				if (action != null)
				{
					action();
				}
			}
		}

		private AudioSource bgmSource;
		private AudioSource meSource;
		private AudioSource singlePortSource;
		private readonly List<Voice> seVoices = new List<Voice>();
		private readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
		private BgmChannel bgmSound;

		/// <summary>
		/// Unscaled seconds since the manager was made; the voices' end times use it.
		/// </summary>
		private float clock;

		/// <summary>
		/// The music channel's fades.
		/// </summary>
		public BgmChannel BgmSound
		{
			get
			{
				if (bgmSound == null)
				{
					bgmSound = new BgmChannel(this);
				}
				return bgmSound;
			}
		}

		protected override void Awake()
		{
			Persistent = true;
			base.Awake();
		}

		/// <summary>
		/// Plays a music clip, looping. The same clip already playing at full level goes on
		/// unless restart is set; otherwise the music starts from the beginning at full level.
		/// </summary>
		public void PlayBgm(string path, bool restart = false)
		{
			var clip = LoadClip(path);
			if (clip == null)
			{
				return;
			}
			var source = BgmSource;
			if (!restart && source.clip == clip && source.isPlaying && !BgmSound.IsQuiet)
			{
				return;
			}
			BgmSound.Reset();
			source.Stop();
			source.clip = clip;
			source.loop = true;
			ApplyVolumes();
			source.Play();
		}

		/// <summary>
		/// Plays the music numbered bgmId in SoundId.all (SoundNumberId).
		/// </summary>
		public void PlayBgm(int bgmId, bool restart = false)
		{
			if (bgmId < 0 || SoundId.all.Length <= bgmId)
			{
				Debug.LogWarning("SoundManager: no sound numbered " + bgmId);
				return;
			}
			PlayBgm(SoundId.all[bgmId], restart);
		}

		/// <summary>
		/// Stops the music; a running fade is cancelled.
		/// </summary>
		public void StopBgm()
		{
			BgmSound.Reset();
			BgmSource.Stop();
		}

		/// <summary>
		/// Plays an effect on a free voice; plays may overlap. delay is in seconds; a looping
		/// effect sounds until StopSe.
		/// </summary>
		public void PlaySe(string path, float delay = 0f, bool loop = false)
		{
			PlaySeVoice(path, delay, loop);
		}

		/// <summary>
		/// Stops every effect voice, the single-voice channel included.
		/// </summary>
		public void StopSe()
		{
			foreach (var voice in seVoices)
			{
				voice.source.Stop();
				voice.keepAlive = false;
				voice.requested = false;
			}
			SinglePortSource.Stop();
		}

		/// <summary>
		/// Plays a jingle on its own channel, replacing the one sounding.
		/// </summary>
		public void PlayMe(string path)
		{
			var clip = LoadClip(path);
			if (clip == null)
			{
				return;
			}
			var source = MeSource;
			source.Stop();
			source.clip = clip;
			source.loop = false;
			ApplyVolumes();
			source.Play();
		}

		public void StopMe()
		{
			MeSource.Stop();
		}

		/// <summary>
		/// Plays an effect on the one-voice channel: it never overlaps itself, a new play cuts
		/// the one sounding.
		/// </summary>
		public void PlaySinglePortSe(string path)
		{
			var clip = LoadClip(path);
			if (clip == null)
			{
				return;
			}
			var source = SinglePortSource;
			source.Stop();
			source.clip = clip;
			source.loop = false;
			ApplyVolumes();
			source.Play();
		}

		/// <summary>
		/// Music paths of SoundId.all.
		/// </summary>
		public IEnumerable<string> IterBgmNames()
		{
			return SoundId.all.Where(x => x.StartsWith(BgmPrefix, StringComparison.Ordinal));
		}

		/// <summary>
		/// Effect paths of SoundId.all.
		/// </summary>
		public IEnumerable<string> IterSeNames()
		{
			return SoundId.all.Where(x => x.StartsWith(SePrefix, StringComparison.Ordinal));
		}

		/// <summary>
		/// Plays an effect and returns the voice it sounds on; null when the clip is missing.
		/// </summary>
		internal AudioSource PlaySeVoice(string path, float delay, bool loop)
		{
			var voice = StartVoice(path, delay, loop);
			return voice != null ? voice.source : null;
		}

		/// <summary>
		/// True while an effect voice sounds the clip of path.
		/// </summary>
		internal bool IsSeSounding(string path)
		{
			var clip = LoadClip(path);
			if (clip == null)
			{
				return false;
			}
			return seVoices.Any(v => v.source.clip == clip && IsBusy(v));
		}

		/// <summary>
		/// Keeps a looping effect sounding for this frame: starts it when it is not sounding.
		/// A loop not requested again by the end of the next frame's updates stops.
		/// </summary>
		internal void KeepLoopSe(string path, float delay)
		{
			var clip = LoadClip(path);
			if (clip == null)
			{
				return;
			}
			foreach (var voice in seVoices)
			{
				if (voice.keepAlive && voice.source.clip == clip && IsBusy(voice))
				{
					voice.requested = true;
					return;
				}
			}
			var started = StartVoice(path, delay, true);
			if (started != null)
			{
				started.keepAlive = true;
				started.requested = true;
			}
		}

		private void Update()
		{
			var deltaTime = Time.unscaledDeltaTime;
			clock += deltaTime;
			BgmSound.Tick(deltaTime);
			foreach (var voice in seVoices)
			{
				// A one-shot whose clip has run out is stopped, so its voice reads as free.
				if (voice.source.isPlaying && !IsBusy(voice))
				{
					voice.source.Stop();
				}
			}
			ApplyVolumes();
		}

		private void LateUpdate()
		{
			// The requesters run in Update, so a kept loop nobody asked for this frame is over
			// (its source moved out of range or was destroyed).
			foreach (var voice in seVoices)
			{
				if (!voice.keepAlive)
				{
					continue;
				}
				if (!voice.requested)
				{
					voice.source.Stop();
					voice.keepAlive = false;
				}
				voice.requested = false;
			}
		}

		private void ApplyVolumes()
		{
			var seVolume = SoundSettings.SeVolume;
			BgmSource.volume = SoundSettings.BgmVolume * BgmSound.Level;
			MeSource.volume = seVolume;
			SinglePortSource.volume = seVolume;
			foreach (var voice in seVoices)
			{
				voice.source.volume = seVolume;
			}
		}

		private Voice StartVoice(string path, float delay, bool loop)
		{
			var clip = LoadClip(path);
			if (clip == null)
			{
				return null;
			}
			var voice = GetFreeVoice();
			var source = voice.source;
			source.Stop();
			source.clip = clip;
			source.loop = loop;
			source.volume = SoundSettings.SeVolume;
			voice.keepAlive = false;
			voice.requested = false;
			voice.endTime = clock + Mathf.Max(0f, delay) + clip.length;
			if (0f < delay)
			{
				source.PlayDelayed(delay);
			}
			else
			{
				source.Play();
			}
			return voice;
		}

		private bool IsBusy(Voice voice)
		{
			return voice.source.isPlaying && (voice.source.loop || clock < voice.endTime);
		}

		private Voice GetFreeVoice()
		{
			foreach (var voice in seVoices)
			{
				if (!IsBusy(voice))
				{
					return voice;
				}
			}
			if (seVoices.Count < SeVoiceMax)
			{
				var voice = new Voice { source = CreateSource() };
				seVoices.Add(voice);
				return voice;
			}
			// All voices busy: the one-shot that ends first gives way; loops are kept if possible.
			var oneShots = seVoices.Where(v => !v.source.loop).ToList();
			if (oneShots.Count > 0)
			{
				return oneShots.OrderBy(v => v.endTime).First();
			}
			return seVoices[0];
		}

		private AudioClip LoadClip(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}
			AudioClip clip;
			if (!clips.TryGetValue(path, out clip) || clip == null)
			{
				clip = Resources.Load<AudioClip>(path);
				if (clip == null)
				{
					Debug.LogWarning("SoundManager: no clip " + path);
					return null;
				}
				clips[path] = clip;
			}
			return clip;
		}

		private AudioSource CreateSource()
		{
			var source = gameObject.AddComponent<AudioSource>();
			source.playOnAwake = false;
			return source;
		}

		private AudioSource BgmSource
		{
			get
			{
				if (bgmSource == null)
				{
					bgmSource = CreateSource();
					bgmSource.loop = true;
				}
				return bgmSource;
			}
		}

		private AudioSource MeSource
		{
			get
			{
				if (meSource == null)
				{
					meSource = CreateSource();
				}
				return meSource;
			}
		}

		private AudioSource SinglePortSource
		{
			get
			{
				if (singlePortSource == null)
				{
					singlePortSource = CreateSource();
				}
				return singlePortSource;
			}
		}
	}
}
