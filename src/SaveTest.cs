/*
 * Test component that saves and loads a GlobalGameDataInfo file named by TestSave under
 * Application.persistentDataPath. LoadIt and SaveIt hand the whole job to SerializationHelper. The
 * step methods instead share _dataBuffer and must run in order: Serialize, Encrypt and WriteFile
 * to save; ReadFile, Decrypt and Deserialize to load. Each step logs and swallows its own
 * exceptions, so a failed step leaves the earlier buffer or data in place, and the next step works
 * on that.
 */
using UnityEngine;
using System.IO;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

public class SaveTest : MonoBehaviour 
{
	/// <summary>
	/// The same constant is passed to SerializationHelper and used as the DES initialization vector
	/// in Encrypt and Decrypt.
	/// </summary>
	private const string kEncryptionKey = "ENCRYPTION_KEY";

	public string TestSave;

	private GlobalGameDataInfo _gameData;
	private byte[] _dataBuffer;

	public SaveTest()
	{
	}

	#region public methods
	public void LogIt()
	{
	}

	public void LoadIt()
	{
		var obj = SerializationHelper.DecryptAndDeserialize(_filename, kEncryptionKey);
		_gameData = obj as GlobalGameDataInfo;
	}

	public void MakeItBug()
	{
		// Needs data loaded first: it throws NullReferenceException when _gameData is null, for
		// example after a failed load.
		_gameData.GameSlots[_gameData._currentGameSlot]._gameData._currentLevel = "NEMESIS";
	}

	public void SaveIt()
	{
		SerializationHelper.EncryptAndSerialize(_filename, _gameData, kEncryptionKey);
	}
	#endregion

	#region helper methods
	private string _filename
	{
		get
		{
			// Rebuilt from TestSave on every access, so changing TestSave in the inspector
			// redirects all later reads and writes.
			return (Application.persistentDataPath + "/" + TestSave);
		}
	}

	public void ReadFile()
	{
		try
		{
			using(FileStream fileStream = File.Open(_filename, FileMode.Open))
			{
				// The buffer is sized from the file length. A missing file makes File.Open throw
				// FileNotFoundException, which is logged and leaves _dataBuffer unchanged.
				_dataBuffer = new byte[fileStream.Length];
				fileStream.Read(_dataBuffer, 0, _dataBuffer.Length);
			}
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}

	public void Serialize()
	{
		try
		{
			var memoryStream = new MemoryStream();
			var binaryFormatter = new BinaryFormatter();
			binaryFormatter.Serialize(memoryStream, _gameData);
			// ToArray copies only the bytes that were written, so the buffer length equals the
			// serialized size.
			_dataBuffer = memoryStream.ToArray();
			memoryStream.Close();
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}

	public void Encrypt()
	{
		if(_dataBuffer == null)
			return;
		try
		{
			var desCryptoServiceProvider = new DESCryptoServiceProvider();
			// The first argument is the DES key and the second is the IV. Decrypt builds its
			// decryptor from the same two byte arrays, which a round trip needs in order to
			// restore the original bytes.
			var cryptoTransform = desCryptoServiceProvider.CreateEncryptor(System.Text.Encoding.ASCII.GetBytes("XXXXXXXX"), System.Text.Encoding.ASCII.GetBytes(kEncryptionKey));
			_dataBuffer = CrytoTransform(cryptoTransform, _dataBuffer);
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}

	public void Decrypt()
	{
		if(_dataBuffer == null)
			return;
		try
		{
			var desCryptoServiceProvider = new DESCryptoServiceProvider();
			var cryptoTransform = desCryptoServiceProvider.CreateDecryptor(System.Text.Encoding.ASCII.GetBytes("XXXXXXXX"), System.Text.Encoding.ASCII.GetBytes(kEncryptionKey));
			_dataBuffer = CrytoTransform(cryptoTransform, _dataBuffer);
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}

	public void Deserialize()
	{
		if(_dataBuffer == null)
			return;
		try
		{
			var memoryStream = new MemoryStream(_dataBuffer);
			var binaryFormatter = new BinaryFormatter();
			var obj = binaryFormatter.Deserialize(memoryStream);
			// The as cast yields null when the bytes hold some other type, which leaves _gameData
			// null without any exception.
			_gameData = obj as GlobalGameDataInfo;
			memoryStream.Close();
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}

	public void WriteFile()
	{
		if(_dataBuffer == null)
			return;
		try
		{
			// FileMode.Create truncates an existing file, so afterwards the file holds exactly the
			// buffer.
			using(FileStream fileStream = File.Open(_filename, FileMode.Create))
			{
				fileStream.Write(_dataBuffer, 0, _dataBuffer.Length);
			}
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}

	/// <summary>
	/// Writing through a CryptoStream in Write mode pushes the transformed bytes into memoryStream.
	/// FlushFinalBlock handles the last block with PKCS7 padding, and ToArray has to come after it
	/// or those bytes are lost. Example: 20 input bytes encrypt to 24, and 16 bytes encrypt to 24
	/// because a full padding block is added.
	/// </summary>
	private byte[] CrytoTransform(ICryptoTransform cryptoTransform, byte[] toTransform)
	{
		using(var memoryStream = new MemoryStream())
		{
			using(var cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write))
			{
				cryptoStream.Write(toTransform, 0, toTransform.Length);
				cryptoStream.FlushFinalBlock();
				return memoryStream.ToArray();
			}
		}
	}
	#endregion
}
