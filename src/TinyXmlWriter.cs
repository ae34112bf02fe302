/*
 * Builds the tag-marked text that TinyXmlReader parses by appending to an in-memory string, one
 * tag per value. Composite Unity types are written as nested component tags. Close must come last:
 * it can CLZF-compress the UTF-8 bytes into "[CPR]"-prefixed Base64, then passes the result
 * through SerializerEx.Encrypt and writes it to the file if one was opened. In buffer mode nothing
 * goes to disk, and the caller reads the text through Buffer.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Allow to write a custom a XML format
/// This format looks like XML but cannot be read by Microsoft XMLReader
/// </summary>
public class TinyXmlWriter
{
    private TextWriter _writer;
    string xmlString = string.Empty;
    public TinyXmlWriter(string filename, bool BufferMode)
    {
        if (!BufferMode)
        {
            // Only file mode opens a writer. In buffer mode _writer stays null and Close skips
            // writing.
            _writer = new StreamWriter(filename);
        }

        xmlString = string.Empty;
    }
    internal string Buffer
    {
        // Before Close this is plain tag text; after Close it holds the compressed and encrypted
        // form.
        get { return xmlString; }
    }
    internal void OpenTag(string tag)
    {
        xmlString += "<" + tag + ">\n";
    }
    internal void CloseTag(string tag)
    {
        xmlString += "</" + tag + ">\n";
    }
    internal void WriteValue(string tag, float val)
    {
        // Numbers are formatted by string concatenation with the current culture, which is also
        // the culture the reader's TryParse calls use.
        xmlString += "<" + tag + ">" + val + "</" + tag + ">\n";
    }
    internal void WriteValue(string tag, long val)
    {
        xmlString += "<" + tag + ">" + val + "</" + tag + ">\n";
    }
    internal void WriteValue(string tag, int val)
    {
        xmlString += "<" + tag + ">" + val + "</" + tag + ">\n";
    }
    internal void WriteValue(string tag, string val)
    {
        xmlString += "<" + tag + ">" + val + "</" + tag + ">\n";
    }
    internal void WriteValue(string tag, bool val)
    {
        // Booleans are stored as 1 or 0 because TryParseBool reads an integer.
        xmlString += "<" + tag + ">" + (val ? 1 : 0) + "</" + tag + ">\n";
    }
    internal void WriteValue(string tag, Vector3 val)
    {
        // The outer opening tag gets no line break. The reader finds tags by '<' and '>' and trims
        // content, so the layout has no effect.
        xmlString += "<" + tag + ">";
        WriteValue("v3x", val.x);
        WriteValue("v3y", val.y);
        WriteValue("v3z", val.z);
        xmlString += "</" + tag + ">\n";
    }
    internal void WriteValue(string tag, Vector4 val)
    {
        xmlString += "<" + tag + ">";
        WriteValue("v4x", val.x);
        WriteValue("v4y", val.y);
        WriteValue("v4z", val.z);
        WriteValue("v4w", val.w);
        xmlString += "</" + tag + ">\n";
    }
    internal void WriteValue(string tag, Color val)
    {
        xmlString += "<" + tag + ">";
        WriteValue("cr", val.r);
        WriteValue("cg", val.g);
        WriteValue("cb", val.b);
        WriteValue("ca", val.a);
        xmlString += "</" + tag + ">\n";
    }
    internal void WriteValue(string tag, Quaternion val)
    {
        xmlString += "<" + tag + ">";
        WriteValue("qx", val.x);
        WriteValue("qy", val.y);
        WriteValue("qz", val.z);
        WriteValue("qw", val.w);
        xmlString += "</" + tag + ">\n";
    }
    internal void WriteValue(string tag, DateTime val)
    {
        xmlString += "<" + tag + ">" + val.ToBinary() + "</" + tag + ">\n";
    }

    internal void Close(bool Compress)
    {
        if (Compress)
        {
            byte[] compressedData = CLZF.Compress(System.Text.Encoding.UTF8.GetBytes(xmlString));
            // The prefix marks compressed text so the reader knows to Base64-decode and decompress
            // it.
            xmlString = "[CPR]" + Convert.ToBase64String(compressedData);
        }
        // Encryption wraps the final text, prefix included, so the reader must decrypt before it
        // checks for "[CPR]".
        xmlString = SerializerEx.Encrypt(xmlString);
        if (_writer != null)
        {
            _writer.Write(xmlString);
            _writer.Close();
        }
    }

}
