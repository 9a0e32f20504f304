/*
 * Live round-trip check of AesCrypt: typing into InputData encrypts the text and shows it as
 * Base64 in CryptedData, and that change decodes the Base64 and decrypts it into DecryptedData.
 * Two buttons regenerate the shared static IV or key and rerun the chain on the current input.
 * Update prints the three field lengths and the current IV and key on every frame.
 */
using com.valmeto.lib.core;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;


namespace ZenmeVo
{
	/// <summary>
	/// 暗号化と復号を確認するテスト
	/// </summary>
	public class TestCryptography : MonoBehaviour
	{
		InputField inputData;

		InputField cryptedData;

		InputField decryptedData;

		Text text;

		void Start()
		{
			inputData = GameObject.Find ("InputData").GetComponent<InputField> ();
			cryptedData = GameObject.Find ("CryptedData").GetComponent<InputField> ();
			decryptedData = GameObject.Find ("DecryptedData").GetComponent<InputField> ();

			// Assigning cryptedData.text here raises cryptedData's own onValueChanged when the
			// text changes, so one edit runs encryption and then decryption back to back.
			inputData.onValueChanged.AddListener (delegate(string x) {
				cryptedData.text = Convert.ToBase64String(AesCrypt.Encrypt(x));
			});
			cryptedData.onValueChanged.AddListener (delegate(string x) {
				decryptedData.text = AesCrypt.DecryptToString(Convert.FromBase64String(x));			
			});

			text = GameObject.Find ("Text1").GetComponent<Text> ();

			// ボタンの配置
			var b = new ButtonBuilder ();
			b.SetOrigin (TextAnchor.LowerLeft);
			b.SetPosition (0, 0);
			b.SetSize (100, 100);
			b.SetLabel ("Gen IV");
			b.SetAction (() => {
				var iv = AesCrypt.GenerateAesIVString();
				AesCrypt.AesIV = iv;
				// The listener is invoked by hand with the unchanged text so that it is
				// re-encrypted under the new IV, since nothing was edited to fire it.
				this.inputData.onValueChanged.Invoke(this.inputData.text);
			});
			b.Show ();

			b = new ButtonBuilder ();
			b.SetOrigin (TextAnchor.LowerLeft);
			b.SetPosition (100, 0);
			b.SetSize (100, 100);
			b.SetLabel ("Gen Key");
			b.SetAction (() => {
				var key = AesCrypt.GenerateAesKeyString();
				AesCrypt.AesKey = key;
				this.inputData.onValueChanged.Invoke(this.inputData.text);
			});
			b.Show ();
		}

		/// <summary>
		/// Returns -1 for a missing field or null text so the readout still prints a number.
		/// </summary>
		int GetTextLength(InputField t)
		{
			if (t == null) {
				return -1;
			}
			if (t.text == null) {
				return -1;
			}
			return t.text.Length;
		}

		void Update()
		{
			text.text = string.Empty;
			text.text += string.Format ("input:\n{0}\n", GetTextLength (inputData));
			text.text += string.Format ("crypted:\n{0}\n", GetTextLength (cryptedData));
			text.text += string.Format ("decrypted:\n{0}\n\n", GetTextLength (decryptedData));
			text.text += string.Format ("iv:\n{0}\n", AesCrypt.AesIV);
			text.text += string.Format ("key:\n{0}\n", AesCrypt.AesKey);
		}

		private void p(object o)
		{
			Debug.Log (o);
		}

		private void pf(string fmt, params object[] args)
		{
			p (string.Format (fmt, args));
		}
	}
}
