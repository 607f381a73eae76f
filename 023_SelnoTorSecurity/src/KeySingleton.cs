/*
 * Holds one process-wide pair of public and private key strings behind a lazily created instance.
 * Double-checked locking in GetInstance lets concurrent first calls create only one object. Both
 * keys stay null until their setters run, and the backing properties are static, so every caller
 * sees the last value set.
 */
using System;

namespace SelnoTor.Security
{
	/// <summary>
	/// 单例模式可获取公钥，私钥(数字信封方式)
	/// </summary>
	public class KeySingleton
	{

		private static KeySingleton instance = null;
		private static readonly object syncRoot = new object();
		/// <summary>
		/// 公钥
		/// </summary>
		private static String PublicKey { get; set; }
		/// <summary>
		/// 私钥
		/// </summary>
		private static String PrivateKey { get; set; }

		private KeySingleton()
		{

		}

		public static KeySingleton GetInstance()
		{
			if (instance == null)
			{
				lock (syncRoot)
				{
					if (instance == null)
						instance = new KeySingleton();
				}
			}
			return instance;
		}

		public void SetPublicKey(String publicKey)
		{
			PublicKey = publicKey;
		}

		public void SetPrivateKey(String privateKey)
		{
			PrivateKey = privateKey;
		}

		public String GetPublicKey()
		{
			return PublicKey;
		}

		public String GetPrivateKey()
		{
			return PrivateKey;
		}

	}
}
