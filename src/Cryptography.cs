using System.IO;
using System.Text;

/// <summary>
/// Stream form of the save files' cipher, for SerializerEx's XML paths: the same symmetric cipher
/// and key as SerializerEx.Encrypt/Decrypt, stored in the file as their Base64 text.
/// </summary>
internal class Cryptography
{
	/// <summary>
	/// Encrypts a_data (text, UTF-8 with or without a byte order mark) into a_output; the caller
	/// closes the stream.
	/// </summary>
	internal static void Encrypt(byte[] a_data, Stream a_output)
	{
		string text = new StreamReader(new MemoryStream(a_data)).ReadToEnd();
		byte[] encrypted = Encoding.UTF8.GetBytes(SerializerEx.Encrypt(text));
		a_output.Write(encrypted, 0, encrypted.Length);
	}

	/// <summary>
	/// Reads a_input to its end and returns the decrypted text; the caller closes the stream.
	/// </summary>
	internal static string Decrypt(Stream a_input)
	{
		return SerializerEx.Decrypt(new StreamReader(a_input).ReadToEnd());
	}
}
