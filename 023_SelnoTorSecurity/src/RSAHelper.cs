/*
 * Encrypts and decrypts bytes and files either with RSA alone or with a hybrid scheme: a fresh AES
 * key and IV encrypt the payload, and RSA encrypts that key and IV. The plain RSA methods split
 * input into blocks sized from the key length and join the per-block results. The Union methods
 * write or parse a 4-byte length prefix, the RSA-encrypted key and IV, then the AES ciphertext.
 * Each RSA step loads the XML key it is given, or the built-in key when that argument is null or
 * empty.
 */
using Common.Log;
using Nova.SampleFrameWork.Utilities;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SelnoTor.Security
{
	public class RSAHelper
	{

		/// <summary>
		/// This is the public key XML used whenever a caller passes a null or empty key; it must
		/// pair with _privateKey for default-key round trips.
		/// </summary>
		private static String _publicKey = "RSA_PUBLIC_KEY_XML_PLACEHOLDER";
		
		private static String _privateKey = "RSA_PRIVATE_KEY_XML_PLACEHOLDER";

		#region 非对称加密 
		/// <summary>
		/// 非对称加密 字节数组到字节数组
		/// </summary>
		/// <param name="data"></param>
		/// <param name="desData"></param>
		/// <param name="publicKey"></param>
		/// <returns></returns>
		public static bool EncryptData(byte[] data, out byte[] desData, string publicKey = null)
		{
			RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
			if (string.IsNullOrEmpty(publicKey))
				rsa.FromXmlString(_publicKey);
			else
				rsa.FromXmlString(publicKey);
			// PKCS#1 v1.5 padding (Encrypt with false) takes 11 bytes of each block, so a 2048-bit
			// key leaves 256 - 11 = 245 plaintext bytes per block.
			int bufferSize = rsa.KeySize / 8 - 11;//待加密字节块大小 = 密钥长度（字节） - 11              
			desData = null;
			MemoryStream msInput = new MemoryStream(data);
			MemoryStream msOutput = new MemoryStream();
			try
			{
				int inputLen = (int)msInput.Length;
				int leaveLen = inputLen;
				byte[] buffer = new byte[bufferSize];
				// Each block produces KeySize/8 bytes of ciphertext. For example, a 600-byte input
				// is split into 245, 245 and 110 bytes and becomes 3 × 256 = 768 bytes. Empty
				// input skips the loop and yields an empty array.
				while (leaveLen > 0)
				{
					if (leaveLen > bufferSize)
					{
						msInput.Read(buffer, 0, bufferSize);
						byte[] cache = rsa.Encrypt(buffer, false);
						msOutput.Write(cache, 0, cache.Length);
						leaveLen -= bufferSize;
					}
					else
					{
						buffer = new byte[leaveLen];
						msInput.Read(buffer, 0, leaveLen);
						byte[] cache = rsa.Encrypt(buffer, false);
						msOutput.Write(cache, 0, cache.Length);
						leaveLen = 0;
					}
				}
				desData = msOutput.ToArray();
				return true;
			}
			catch (Exception ex)
			{
				LogHelper.WriteLog("RSAHelper.EncryptData", ex, ErrLevel.Error);
				return false;
			}
			finally
			{
				msInput.Close();
				msOutput.Close();
			}
		}


		/// <summary>
		/// 加密数据
		/// </summary>
		/// <param name="data">加密数据</param>
		/// <param name="publicKey">公钥</param>
		/// <returns></returns>
		public static bool EncryptDataUnion(byte[] data, out byte[] desData, string publicKey = null)
		{

			// Aes.Create makes a random key and IV for this call alone. With .NET defaults these
			// are 32 and 16 bytes, which is the 48-byte block that DecryptDataUnion checks for.
			using (Aes aesAlg = Aes.Create())
			{
				desData = null;
				byte[] key = aesAlg.Key;
				byte[] iv = aesAlg.IV;

				// The key followed by the IV is 48 bytes, which fits in a single RSA block, so
				// encrypted_key_iv is one KeySize/8-byte block.
				byte[] key_iv = new byte[key.Length + iv.Length];
				Array.Copy(key, key_iv, key.Length);
				Array.Copy(iv, 0, key_iv, key.Length, iv.Length);

				byte[] encrypted_key_iv;
				bool isEncryptOk = EncryptData(key_iv, out encrypted_key_iv, publicKey);
				ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

				if (isEncryptOk)
				{
					// BitConverter writes the length in the machine's byte order, and
					// DecryptDataUnion reads it back with BitConverter.ToInt32 at offset 0.
					byte[] head = BitConverter.GetBytes(encrypted_key_iv.Length);
					MemoryStream msEncrypt = new MemoryStream();
					msEncrypt.Write(head, 0, head.Length);
					msEncrypt.Write(encrypted_key_iv, 0, encrypted_key_iv.Length);

					CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
					try
					{
						csEncrypt.Write(data, 0, data.Length);
						csEncrypt.FlushFinalBlock();
						desData = msEncrypt.ToArray();
						return true;
					}
					catch (Exception ex)
					{
						LogHelper.WriteLog("RSAHelper.EncryptDataUnion", ex, ErrLevel.Error);
						return false;
					}
					finally
					{
						csEncrypt.Close();
						msEncrypt.Close();
					}
				}
				else
				{
					return false;
				}

			}
		}


		public static bool EncryptFile(string sSorFilePath, string sDesFilePath, string publicKey = null)
		{
			RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
			if (string.IsNullOrEmpty(publicKey))
				rsa.FromXmlString(_publicKey);
			else
				rsa.FromXmlString(publicKey);

			// Rejects a missing source, and a destination path string equal to the source, because
			// FileMode.Create would truncate the file being read.
			if (!System.IO.File.Exists(sSorFilePath))
				return false;

			if (sSorFilePath == sDesFilePath)
				return false;

			FileStream fSor = new FileStream(sSorFilePath, FileMode.Open, FileAccess.Read);
			FileStream fDes = new FileStream(sDesFilePath, FileMode.Create, FileAccess.Write);
			// Uses the same block rule as EncryptData. The output is bare concatenated RSA blocks
			// with no header, the form that DecryptFile reads.
			int bufferSize = rsa.KeySize / 8 - 11;//待加密字节块大小 = 密钥长度（字节） - 11  

			try
			{
				int inputLen = (int)fSor.Length;
				int leaveLen = inputLen;
				byte[] tail = new byte[bufferSize];
				while (leaveLen > 0)
				{
					if (leaveLen > bufferSize)
					{
						fSor.Read(tail, 0, bufferSize);
						byte[] cache = rsa.Encrypt(tail, false);
						fDes.Write(cache, 0, cache.Length);
						leaveLen -= bufferSize;
					}
					else
					{
						tail = new byte[leaveLen];
						fSor.Read(tail, 0, leaveLen);
						byte[] cache = rsa.Encrypt(tail, false);
						fDes.Write(cache, 0, cache.Length);
						leaveLen = 0;
					}
				}

				if (fSor != null)

					fSor.Close();
				if (fDes != null)
					fDes.Close();
				return true;
			}
			catch (Exception ex)
			{
				LogHelper.WriteLog("RSAHelper.EncryptFile", ex, ErrLevel.Error);
				if (fSor != null)
					fSor.Close();
				if (fDes != null)
					fDes.Close();

				return false;

			}




		}



		public static bool EncryptFileUnion(string sSorFilePath, string sDesFilePath, string publicKey = null)
		{
			RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
			if (string.IsNullOrEmpty(publicKey))
				rsa.FromXmlString(_publicKey);
			else
				rsa.FromXmlString(publicKey);

			if (!System.IO.File.Exists(sSorFilePath))
				return false;

			if (sSorFilePath == sDesFilePath)
				return false;
			try
			{
				// The whole file is encrypted in memory through EncryptDataUnion, and the
				// destination is written only after that succeeds.
				byte[] filedata = System.IO.File.ReadAllBytes(sSorFilePath);
				byte[] desData = null;
				if (EncryptDataUnion(filedata, out desData, publicKey) && desData != null)
				{
					System.IO.File.WriteAllBytes(sDesFilePath, desData);
					return true;
				}
			}
			catch (Exception ex)
			{
				LogHelper.WriteLog("RSAHelper.EncryptFileUnion", ex, ErrLevel.Error);

			}
			return false;
		}




		/// <summary>
		/// RSA字节数组解密
		/// </summary>
		/// <param name="data"></param>
		/// <param name="desData"></param>
		/// <param name="privateKey"></param>
		/// <returns></returns>
		public static bool DecryptData(byte[] data, out byte[] desData, string privateKey = null)
		{

			RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
			if (string.IsNullOrEmpty(privateKey))
				rsa.FromXmlString(_privateKey);
			else
				rsa.FromXmlString(privateKey);
			// Each RSA ciphertext block is exactly KeySize/8 bytes (256 for a 2048-bit key), so
			// input length must be a whole number of blocks. Each block decrypts to at most
			// KeySize/8 - 11 bytes.
			int bufferSize = rsa.KeySize / 8;//待解密字节块大小 = 密钥长度（字节）

			MemoryStream msInput = new MemoryStream(data);
			MemoryStream msOutput = new MemoryStream();
			desData = null;
			try
			{

				int inputLen = (int)msInput.Length;
				int leaveLen = inputLen;
				byte[] buffer = new byte[bufferSize];

				while (leaveLen > 0)
				{
					if (leaveLen > bufferSize)
					{
						msInput.Read(buffer, 0, bufferSize);
						byte[] cache = rsa.Decrypt(buffer, false);
						msOutput.Write(cache, 0, cache.Length);
						leaveLen -= bufferSize;
					}
					else
					{
						buffer = new byte[leaveLen];
						msInput.Read(buffer, 0, leaveLen);
						byte[] cache = rsa.Decrypt(buffer, false);
						msOutput.Write(cache, 0, cache.Length);
						leaveLen = 0;
					}
				}
				desData = msOutput.ToArray();

				return true;
			}
			catch (Exception ex)
			{
				LogHelper.WriteLog("RSAHelper.DecryptData", ex, ErrLevel.Error);
				return false;
			}
			finally
			{
				msInput.Close();
				msOutput.Close();
			}
		}


		/// <summary>
		///  解密数据
		/// </summary>
		/// <param name="data">密文数据</param>
		/// <param name="privateKey">私钥</param>
		/// <returns></returns>
		public static bool DecryptDataUnion(byte[] data, out byte[] desData, string privateKey = null)
		{
			using (Aes aesAlg = Aes.Create())
			{
				desData = null;
				if (data.Length <= 256)
					return false;

				byte[] decrypted_key_iv;
				// The first 4 bytes give the length of the RSA-encrypted key/IV block, and the AES
				// ciphertext follows it. With a 2048-bit key that block is 256 bytes, so the AES
				// data starts at offset 4 + 256 = 260.
				int sec_keyiv_length = BitConverter.ToInt32(data, 0);
				int keyiv_head = sizeof(int);
				int secret_key_start = keyiv_head + sec_keyiv_length;
				// A length above 16384 or below zero is not taken as a header. The code then
				// assumes no prefix, reads the first 256 bytes as the encrypted key/IV block, and
				// starts the AES data at offset 256.
				if (sec_keyiv_length > 16384 || sec_keyiv_length < 0)
				{
					sec_keyiv_length = 256;
					secret_key_start = 256;
					keyiv_head = 0;
				}

				byte[] secret_key_iv = new byte[sec_keyiv_length];

				byte[] key = new byte[32];
				byte[] iv = new byte[16];
				Array.Copy(data, keyiv_head, secret_key_iv, 0, sec_keyiv_length);
				DecryptData(secret_key_iv, out decrypted_key_iv, privateKey);

				// If the key/IV block does not decrypt to exactly 48 bytes (32 key + 16 IV), the
				// whole input is treated as plain block-wise RSA output and decrypted with
				// DecryptData. DecryptData leaves a null result when it fails, which also leads
				// here.
				if (decrypted_key_iv == null || decrypted_key_iv.Length != 48)
				{
					return DecryptData(data, out desData, privateKey);
				}

				Array.Copy(decrypted_key_iv, key, aesAlg.Key.Length);
				Array.Copy(decrypted_key_iv, key.Length, iv, 0, iv.Length);
				aesAlg.Key = key;
				aesAlg.IV = iv;
				ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);
				using (MemoryStream msDecrypt = new MemoryStream(data, secret_key_start, data.Length - secret_key_start))
				{
					using (CryptoStream cs = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
					{
						// Padding only adds bytes, so the plaintext fits in a buffer the size of
						// the ciphertext. Read is looped because one call may return fewer bytes
						// than asked, and byteLen ends as the true plaintext length.
						byte[] buffer = new byte[msDecrypt.Length];
						int byteLen = 0;
						int readLen;
						while (byteLen < buffer.Length && (readLen = cs.Read(buffer, byteLen, buffer.Length - byteLen)) > 0)
							byteLen += readLen;
						byte[] resultArray = new byte[byteLen];
						Array.Copy(buffer, resultArray, byteLen);
						desData = resultArray;
						return true;
					}
				}

			}

		}


		public static bool DecryptFile(string sSorFilePath, string sDesFilePath, string privateKey = null)
		{
			RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
			if (string.IsNullOrEmpty(privateKey))
				rsa.FromXmlString(_privateKey);
			else
				rsa.FromXmlString(privateKey);
			int bufferSize = rsa.KeySize / 8;//待解密字节块大小 = 密钥长度（字节）


			// ReadAllBytes runs before the try, so a missing or unreadable source throws to the
			// caller instead of returning false.
			byte[] myByte = System.IO.File.ReadAllBytes(sSorFilePath);
			// Each block decrypts to fewer bytes than its ciphertext, so a buffer the size of the
			// input holds all the plaintext; it is cut to bigIndex when written.
			byte[] newByte = new byte[myByte.Length];
			try
			{
				int inputLen = myByte.Length;
				int currentPos = 0;
				byte[] temp = new byte[bufferSize];
				byte[] cache;

				int bigIndex = 0;
				while (currentPos < inputLen)
				{
					if (inputLen - currentPos > bufferSize)
					{
						// The calls pass currentPos and currentPos + bufferSize, the bounds of the
						// next full block; the else branch passes currentPos and inputLen for the
						// remainder.
						temp = myByte.Slice(currentPos, (currentPos + bufferSize));
						currentPos = currentPos + bufferSize;
					}
					else
					{
						temp = myByte.Slice(currentPos, inputLen);
						currentPos = inputLen;
					}
					try
					{
						cache = rsa.Decrypt(temp, false);
					}
					catch (Exception ex)
					{
						LogHelper.WriteLog("RSAHelper.DecryptFile", ex, ErrLevel.Error);
						return false;
					}
					ArrayUtils.Copy(cache, cache.Length, newByte, bigIndex);
					bigIndex += cache.Length;
				}

				System.IO.File.WriteAllBytes(sDesFilePath, newByte.Slice(0, bigIndex));
				return true;
			}
			catch (Exception ex)
			{
				LogHelper.WriteLog("RSAHelper.DecryptFile", ex, ErrLevel.Error);

				return false;
			}
		}


		public static bool DecryptFileUnion(string sSorFilePath, string sDesFilePath, string privateKey = null)
		{
			RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
			if (string.IsNullOrEmpty(privateKey))
				rsa.FromXmlString(_privateKey);
			else
				rsa.FromXmlString(privateKey);
			byte[] myByte = System.IO.File.ReadAllBytes(sSorFilePath);
			byte[] newByte = null;


			try
			{
				// Writes the destination only when hybrid decryption, or its plain RSA fallback,
				// succeeds with non-null output.
				if (DecryptDataUnion(myByte, out newByte, privateKey) && newByte != null) { System.IO.File.WriteAllBytes(sDesFilePath, newByte); return true; }


				return false;
			}
			catch (Exception ex)
			{
				LogHelper.WriteLog("RSAHelper.DecryptFileUnion", ex, ErrLevel.Error);

				return false;
			}
		}

		#endregion

	}
}
