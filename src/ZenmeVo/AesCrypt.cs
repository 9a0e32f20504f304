using System;
using System.Security.Cryptography;
using System.Text;

namespace ZenmeVo
{
	/// <summary>
	/// AESによる暗号化と復号
	/// AES-CBC with PKCS7 padding. The key and IV are static state held as Base64 text, so a
	/// caller sets both before it encrypts or decrypts. Until set they hold a random key and IV
	/// made at start. A wrong key or IV makes Decrypt throw CryptographicException.
	/// </summary>
	public static class AesCrypt
	{
		/// <summary>
		/// Key size in bits (AES-256).
		/// </summary>
		private const int KeySize = 256;

		/// <summary>
		/// The IV as Base64 (16 bytes).
		/// </summary>
		public static string AesIV { get; set; } = GenerateAesIVString();

		/// <summary>
		/// The key as Base64 (16, 24 or 32 bytes).
		/// </summary>
		public static string AesKey { get; set; } = GenerateAesKeyString();

		public static byte[] Encrypt(byte[] data)
		{
			using (var aes = CreateAes())
			{
				return aes.EncryptCbc(data, aes.IV, PaddingMode.PKCS7);
			}
		}

		/// <summary>
		/// Encrypts the UTF-8 bytes of text.
		/// </summary>
		public static byte[] Encrypt(string text)
		{
			return Encrypt(Encoding.UTF8.GetBytes(text));
		}

		public static byte[] Decrypt(byte[] data)
		{
			using (var aes = CreateAes())
			{
				return aes.DecryptCbc(data, aes.IV, PaddingMode.PKCS7);
			}
		}

		/// <summary>
		/// Decrypts data to UTF-8 text.
		/// </summary>
		public static string DecryptToString(byte[] data)
		{
			return Encoding.UTF8.GetString(Decrypt(data));
		}

		/// <summary>
		/// A new random IV as Base64.
		/// </summary>
		public static string GenerateAesIVString()
		{
			using (var aes = Aes.Create())
			{
				aes.GenerateIV();
				return Convert.ToBase64String(aes.IV);
			}
		}

		/// <summary>
		/// A new random key as Base64.
		/// </summary>
		public static string GenerateAesKeyString()
		{
			using (var aes = Aes.Create())
			{
				aes.KeySize = KeySize;
				aes.GenerateKey();
				return Convert.ToBase64String(aes.Key);
			}
		}

		private static Aes CreateAes()
		{
			var aes = Aes.Create();
			aes.Key = Convert.FromBase64String(AesKey);
			aes.IV = Convert.FromBase64String(AesIV);
			return aes;
		}
	}
}
