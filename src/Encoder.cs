using System.Text;
using System;

class Encoder : Singleton<Encoder>
{
  /// <summary>
  /// Despite the name, decodes Base64 text into bytes.
  /// </summary>
  internal byte[]	UTF8GetBytes(string pData)
  {
    return (Convert.FromBase64String(pData));
  }

  /// <summary>
  /// Despite the name, encodes bytes as Base64 text.
  /// </summary>
  internal string	UTF8GetString(byte[] pData)
  {
    return (Convert.ToBase64String(pData));
  }

  /// <summary>
  /// Change tous les caractères non ASCII en Interrogation : prevent overflow
  /// exception
  /// </summary>
  /// <returns>String en ASCII.</returns>
  /// <param name="bytes">Bytes.</param>
  public static string 	AsciiToString(byte[] bytes)
  {
    StringBuilder sb = new StringBuilder(bytes.Length);
    foreach (byte b in bytes)
      {
	// Any byte above 127 becomes '?', so the output is always pure ASCII.
	sb.Append((char)(b <= 127 ? b : (byte)'?'));
      }
    return sb.ToString();
  }
}
