using UnityEngine;
using UnityEngine.UI;

namespace ZenmeVo
{
	/// <summary>
	/// 点滅アニメーション
	/// Ping-pongs the Graphic's colour between its own colour and animColor: one way takes
	/// 1 / fadeSpeed seconds. Runs on unscaled time, so a prompt keeps blinking while the game is
	/// paused.
	/// </summary>
	public class FlashAnimation : MonoBehaviour
	{
		/// <summary>
		/// The colour at the far end of the blink.
		/// </summary>
		public Color animColor = new Color(1f, 1f, 1f, 0.5f);

		/// <summary>
		/// Blink legs per second.
		/// </summary>
		public float fadeSpeed = 1f;

		private Graphic graphic;
		private Color baseColor;
		private float t;
		private bool playing = true;

		void Awake()
		{
			Capture();
		}

		void Update()
		{
			if (!playing || graphic == null)
			{
				return;
			}
			t += Time.unscaledDeltaTime * fadeSpeed;
			graphic.color = Color.Lerp(baseColor, animColor, Mathf.PingPong(t, 1f));
		}

		/// <summary>
		/// Starts the blink over from the own colour (after the sprite was swapped).
		/// </summary>
		public void Reset()
		{
			Capture();
			t = 0f;
			if (graphic != null)
			{
				graphic.color = baseColor;
			}
		}

		/// <summary>
		/// Starts the blink over from the own colour; it runs when play is set, and stays at the
		/// own colour otherwise.
		/// </summary>
		public void Restart(bool play)
		{
			Reset();
			playing = play;
		}

		/// <summary>
		/// Takes the Graphic and its own colour once.
		/// </summary>
		private void Capture()
		{
			if (graphic != null)
			{
				return;
			}
			graphic = GetComponent<Graphic>();
			if (graphic != null)
			{
				baseColor = graphic.color;
			}
		}
	}
}
