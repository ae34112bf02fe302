using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;





// Common class for all the simple serialization methods
internal class SerializerEx
{

	/// <summary>
	/// Rijndael in ECB mode with PKCS7 padding, returned as Base64. The UTF-8 byte length of the
	/// generated key string must be a valid Rijndael key size.
	/// </summary>
	internal static string Encrypt(string toEncrypt)
	{
		byte[] key = System.Text.UTF8Encoding.UTF8.GetBytes(StringGenerator.Generate4Not1("123","12345","67890123456789012","3456789012"));
		byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = key;
		rDel.Mode = System.Security.Cryptography.CipherMode.ECB;
		rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

		ICryptoTransform cTransform = rDel.CreateEncryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		return Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}

	/// <summary>
	/// The input must be Base64; FromBase64String throws FormatException otherwise.
	/// </summary>
	internal static string Decrypt(string toDecrypt)
	{
		byte[] key = UTF8Encoding.UTF8.GetBytes(StringGenerator.Generate3("1234","56789012345678","90123456789012"));
		byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = key;
		rDel.Mode = System.Security.Cryptography.CipherMode.ECB;
		rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

		ICryptoTransform cTransform = rDel.CreateDecryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		return UTF8Encoding.UTF8.GetString(resultArray);
	}


	internal  static void Serialize<T>(string pPath, T pObject)
	{
		XMLSerialize<T>(pPath,pObject,null);
	}

	internal  static T Deserialize<T>(string pPath)
	{
		return XMLDeserialize<T>(pPath, null);
	}

	internal  static void Serialize<T>(string pPath, T pObject, Type[] pTypes)
	{
		XMLSerialize<T>(pPath,pObject,pTypes);
	}


	internal  static T Deserialize<T>(string pPath, Type[] pTypes)
	{
		return XMLDeserialize<T>(pPath, pTypes);
	}


	/// <summary>
	/// Errors are caught and ignored; the stream is still closed in finally.
	/// </summary>
	internal  static void BinarySerialize<T>(string pPath, T pObject)
	{
		Stream stream = null;

		try
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			stream = File.Open(pPath, FileMode.Create);
			binaryFormatter.Serialize(stream, pObject);
		}
		catch (Exception)
		{
		}
		finally
		{
			if (stream != null)
				stream.Close();
		}
	}


	internal  static T BinaryDeserialize<T>(string pPath)
	{
		Stream stream = null;
		// Returned unchanged as default(T) when the file is missing or cannot be deserialized.
		T obj = default(T);

		try
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			stream = File.OpenRead(pPath);
			obj = (T)binaryFormatter.Deserialize(stream);
		}
		catch (Exception)
		{
			// do nothing
		}
		finally
		{
			if (stream != null)
				stream.Close();
		}
		return obj;
	}


	internal  static void XMLSerialize<T>(string pPath, T pObject, Type[] pIncludeTypes)
	{
		Stream stream = null;
		try
		{
				XmlSerializer serializer = new XmlSerializer(typeof(T), pIncludeTypes);
				// Serializes to memory first, so a failed serialization never opens or overwrites
				// the target file.
				stream = new MemoryStream();
				serializer.Serialize(stream, pObject);           
		}
		catch (Exception ex)
		{
				if (stream != null)
					stream.Close();
				// Nulling the stream makes the finally block skip writing the file.
				stream = null;
				string strError = ex.Message;
				while (ex.InnerException != null)
				{
					strError = ex.InnerException.Message;
					ex = ex.InnerException;
				}
		}
		finally
		{
			//get the xml data from the stream, encrypt it and write it into the file
			if (stream != null)
			{
				byte[] bytedata = new byte[stream.Length];
				stream.Position = 0;
				stream.Read(bytedata, 0, bytedata.Length);

				// FileMode.Create truncates any existing file before the encrypted bytes are
				// written.
				Stream _temp = File.Open(pPath, FileMode.Create);
				Cryptography.Encrypt(bytedata, _temp);

				_temp.Close();

				stream.Close();
			}
		}
	}


	internal  static T XMLDeserialize<T>(string pPath, Type[] pIncludeTypes)
	{
		Stream stream = null;
		// Stays default(T) if reading, decrypting or deserializing throws.
		T obj = default(T);

		try
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T), pIncludeTypes);
			Stream _temp = File.OpenRead(pPath);

			//decrypt the file data and read it into xmldata variable which is string
            string xmldata = Cryptography.Decrypt(_temp);
			TextReader reader = new StringReader(xmldata);

			XmlReaderSettings settings = new XmlReaderSettings();
			// A null resolver keeps the reader from resolving external DTDs or entities.
			settings.XmlResolver = null;
			XmlReader xmlReader = XmlReader.Create(reader, settings);

			//Deserialize back into an object from the xmldata
			obj = (T)serializer.Deserialize(xmlReader);
			_temp.Close();
		}
		catch (Exception ex)
		{
				string strError = ex.Message;
				while (ex.InnerException != null)
				{
					strError += ex.InnerException.Message;
					ex = ex.InnerException;
				}
		}
		finally
		{
			if (stream != null)
				stream.Close();
		}
		return obj;
	}

}
