/*
 * Turns tag-marked text, read from a file or passed in as a string, back into typed values by
 * walking it one tag at a time. The constructor runs the text through SerializerEx.Decrypt. When
 * the text carries the "[CPR]" prefix, the constructor also Base64-decodes and CLZF-decompresses
 * it, undoing TinyXmlWriter.Close in reverse order. Read moves a shared cursor (idx) to the next
 * tag and fills tagName, isOpeningTag and content, and the TryOpenTag, TryCloseTag and TryParse
 * methods build on it. Callers must ask for tags in the order they were written, but a failed Try
 * call keeps its tag so the next call can test that tag against another name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Allow to read a custom a XML format
/// This format looks like XML but cannot be read by Microsoft XMLReader
/// </summary>
public class TinyXmlReader
{
    /// <summary>
    /// Position in xmlString where the next search for '&lt;' starts. After a tag is read it sits
    /// on that tag's '&gt;', and once it becomes -1 every later Read returns false.
    /// </summary>
    private int idx = 0;
    internal bool isOpeningTag = false;
    string xmlString = string.Empty;
    /// <summary>
    /// When false, the last tag read did not match what a Try method asked for, so the next Try
    /// method tests that same tag again instead of reading a new one.
    /// </summary>
    bool readNextData = true;
    internal string tagName = string.Empty;
    /// <summary>
    /// Trimmed text between an opening tag and the next '&lt;'. Reading a closing tag leaves it
    /// unchanged.
    /// </summary>
    internal string content = string.Empty;

    /// <summary>
    /// Reads the given file, or uses the given string directly in buffer mode
    /// </summary>
    public TinyXmlReader(string inputString, bool BufferMode)
    {
        xmlString = string.Empty;
        string strContents = string.Empty;
        if (!BufferMode)
        {
            // Outside buffer mode inputString is a file path rather than the text itself.
            StreamReader reader = new StreamReader(inputString);
            string line = reader.ReadLine();
            while (line != null)
            {
                // Lines are joined with no separator, so line breaks never reach the parser. Read
                // finds tags by '<' and '>' alone.
                strContents = strContents + line;
                line = reader.ReadLine();
            }
            reader.Close();
        }
        else
        {
            strContents = inputString;
        }

        // Get Decrypted text if necessary, get Decompressed text if necessary
        strContents = SerializerEx.Decrypt(strContents);
        // The prefix is checked only after decryption because the writer encrypts after
        // compressing.
        if (strContents.StartsWith("[CPR]"))
        {
            strContents = strContents.Remove(0, 5);
            // Compressed bytes are stored as Base64 text, which keeps every byte; this step must
            // mirror TinyXmlWriter.Close exactly.
            byte[] compressedData = Convert.FromBase64String(strContents);
            compressedData = CLZF.Decompress(compressedData);
            strContents = System.Text.Encoding.UTF8.GetString(compressedData);
        }

        xmlString = strContents;
    }

    /// <summary>
    /// Custom version of c#'s IndexOf
    /// </summary>
    /// <param name="_c"></param>
    /// <param name="_i"></param>
    /// <returns></returns>
    private int IndexOf(char _c, int _i)
    {
        // Loop through each character
        for (int j = _i; j < xmlString.Length; j++)
        {
            // Look for the specific character
            if (xmlString[j] == _c)
            {
                return j;
            }
        }

        // Char not found
        return -1;
    }

    /// <summary>
    /// Read next line and store it in the two properties
    /// </summary>
    protected bool Read()
    {
        if (idx > -1)
        {
            idx = xmlString.IndexOf("<", idx);
        }
        // No further '<' means reading is finished. Because idx stays -1, every later call also
        // ends here.
        if (idx == -1)
        {
            tagName = string.Empty;
            return false;
        }

        // Skips the '<' so idx points at the first character of the name.
        idx++;

        // Search for our character indexer markers
        int idx2 = IndexOf('>', idx);
        // The name ends at the first space or at '>', whichever comes first. If no space remains,
        // '>' is used.
        int idxSpacer = IndexOf(' ', idx);

        // was a field found?
        if (idxSpacer == -1 || idx2 < idxSpacer)
        {
            idxSpacer = idx2;
        }

        // no more < > found in the file, just abort
        if (idx2 == -1)
        {
            tagName = string.Empty;
            return false;
        }

        // Example: for "<hp>42</hp>" the first call yields the name "hp" and moves idx to the '>'
        // at index 3. The next call finds "/hp" and turns it into the closing tag "hp".
        tagName = xmlString.Substring(idx, idxSpacer - idx);
        idx = idx2;
        // The leading '/' is stripped so opening and closing tags compare against the same name.
        if (tagName.StartsWith("/"))
        {
            isOpeningTag = false;
            tagName = tagName.Remove(0, 1);
        }
        else
        {
            isOpeningTag = true;
        }

        if (isOpeningTag)
        {
            // Content is taken only for opening tags, from just after '>' up to the next '<'; in
            // "<hp>42</hp>" that is "42". With no '<' after it the call returns false, although
            // tagName and isOpeningTag are already set.
            int j = xmlString.IndexOf("<", idx);
            if (j == -1)
            {
                return false;
            }
            content = xmlString.Substring(idx + 1, j - idx - 1);
            content = content.Trim();
        }
        return true;
    }


    /// <summary>
    /// Read next line, and return false if it closes endingTag or nothing could be read
    /// </summary>
    protected bool ReadUntil(string endingTag)
    {
        bool readingFile = Read();
        // Reads exactly one tag. False means either that nothing could be read or that the tag was
        // the closing tag named endingTag, so true means some other tag was read.
        if (tagName == endingTag && !isOpeningTag)
        {
            readingFile = false;
        }
        return readingFile;
    }

    internal bool TryOpenTag(string tag)
    {
        // Reads only when the previous tag was used up; otherwise it tests the tag kept by a
        // failed Try call.
        if (readNextData)
            Read();
        if (tagName.CompareTo(tag) == 0 && isOpeningTag)
        {
            readNextData = true;
            return true;
        }
        // On a mismatch the tag is kept so the next Try or TryCloseTag call can test it.
        readNextData = false;
        return false;
    }
    /// <summary>
    /// Returns true when the next tag, or the one a failed TryParse kept, is the matching close or
    /// input has ended. Any other tag is used up.
    /// </summary>
    internal bool TryCloseTag(string tag)
    {
        bool ok = false;

        // When a tag was kept, no read happens: idx of -1 counts as end of input, and otherwise
        // the kept tag must be the closing one.
        if (readNextData)
            ok = ReadUntil(tag) == false;
        else
            ok = idx == -1 || (tagName == tag && !isOpeningTag);
        // Whatever the outcome, the current tag counts as used up, so the next call reads a new
        // one.
        readNextData = true;

        return ok;
    }
    internal bool TryParseString(string tag, out string val)
    {
        if (readNextData)
            Read();

        String content = string.Empty;

        // Same match test as every TryParse method: the current tag must be an opening tag with
        // exactly this name.
        if (tagName.CompareTo(tag) == 0 && isOpeningTag)
        {
            readNextData = true;
            content += this.content;
        }
        else
        {
            readNextData = false;
            val = string.Empty;
            return false;
        }

        val = content;
        // Reads the next tag, which for written data is the closing tag; its result is not
        // checked.
        ReadUntil(tag);

        return true;
    }
    internal bool TryParseInt(string tag, out int val)
    {
        if (readNextData)
            Read();

        string content = string.Empty;

        if (tagName.CompareTo(tag) == 0 && isOpeningTag)
        {
            readNextData = true;
            content += this.content;
        }
        else
        {
            readNextData = false;
            val = 0;

            return false;
        }

        // read closing tag
        ReadUntil(tag);

        // The closing tag is read before parsing, but content is a local copy, so that Read cannot
        // change it. If parsing fails the method returns false, yet both tags are already used up.
        return int.TryParse(content, out val);
    }
    internal bool TryParseLong(string tag, out long val)
    {
        if (readNextData)
            Read();

        string content = string.Empty;

        if (tagName.CompareTo(tag) == 0 && isOpeningTag)
        {
            readNextData = true;
            content += this.content;
        }
        else
        {
            readNextData = false;
            val = 0;
            return false;
        }

        // read closing tag
        ReadUntil(tag);

        return long.TryParse(content, out val);
    }
    internal bool TryParseFloat(string tag, out float val)
    {
        if (readNextData)
            Read();

        string content = string.Empty;

        if (tagName.CompareTo(tag) == 0 && isOpeningTag)
        {
            readNextData = true;
            content += this.content;
        }
        else
        {
            readNextData = false;
            val = 0;
            return false;
        }

        // read closing tag
        ReadUntil(tag);
        return float.TryParse(content, out val);
    }
    internal bool TryParseBool(string tag, out bool val)
    {
        if (readNextData)
            Read();

        string content = string.Empty;

        if (tagName.CompareTo(tag) == 0 && isOpeningTag)
        {
            readNextData = true;
            content += this.content;
        }
        else
        {
            readNextData = false;
            val = false;
            return false;
        }

        int ival = 0;
        bool ok = int.TryParse(content, out ival);
        // Only the integer 1 gives true, matching the 1 or 0 the writer emits. "2" gives false
        // with ok true, and non-numeric text gives false with ok false.
        val = ival == 1;

        // read closing tag
        ReadUntil(tag);

        return ok;
    }
    internal bool TryParseVector3(string tag, out Vector3 val)
    {
        if (readNextData)
            Read();

        string content = string.Empty;

        if (tagName.CompareTo(tag) == 0 && isOpeningTag)
        {
            readNextData = true;
            content += this.content;
        }
        else
        {
            readNextData = false;
            val = Vector3.zero;
            return false;
        }

        val = Vector3.zero;
        // Components are read as nested tags in the fixed order x, y, z, as in
        // "<pos><v3x>1</v3x><v3y>2</v3y><v3z>3</v3z></pos>". The first failure stops the chain,
        // and later components keep 0.
        bool ok = TryParseFloat("v3x", out val.x);
        if (ok)
        {
            ok = TryParseFloat("v3y", out val.y);
            if (ok)
            {
                ok = TryParseFloat("v3z", out val.z);
            }
        }

        // Reads one more tag, which after three successful components is the outer closing tag.
        ReadUntil(tag);

        return ok;
    }
    internal bool TryParseVector4(string tag, out Vector4 val)
    {
        if (readNextData)
            Read();

        string content = string.Empty;

        if (tagName.CompareTo(tag) == 0 && isOpeningTag)
        {
            readNextData = true;
            content += this.content;
        }
        else
        {
            readNextData = false;
            val = Vector4.zero;
            return false;
        }

        val = Vector4.zero;
        // Same chain as the Vector3 case, with a fourth w component and the v4 tag names.
        bool ok = TryParseFloat("v4x", out val.x);
        if (ok)
        {
            ok = TryParseFloat("v4y", out val.y);
            if (ok)
            {
                ok = TryParseFloat("v4z", out val.z);
                if (ok)
                {
                    ok = TryParseFloat("v4w", out val.w);
                }
            }
        }

        ReadUntil(tag);
        return ok;
    }
    internal bool TryParseColor(string tag, out Color val)
    {
        if (readNextData)
            Read();

        string content = string.Empty;

        if (tagName.CompareTo(tag) == 0 && isOpeningTag)
        {
            readNextData = true;
            content += this.content;
        }
        else
        {
            readNextData = false;
            val = Color.black;
            return false;
        }
        val = Color.black;
        // Channels left unread keep Color.black's values, so alpha stays 1 if r, g or b fails.
        bool ok = TryParseFloat("cr", out val.r);
        if (ok)
        {
            ok = TryParseFloat("cg", out val.g);
            if (ok)
            {
                ok = TryParseFloat("cb", out val.b);
                if (ok)
                {
                    ok = TryParseFloat("ca", out val.a);
                }
            }
        }
        ReadUntil(tag);
        return ok;
    }
    internal bool TryParseQuaternion(string tag, out Quaternion val)
    {
        if (readNextData)
            Read();

        string content = string.Empty;

        if (tagName.CompareTo(tag) == 0 && isOpeningTag)
        {
            readNextData = true;
            content += this.content;
        }
        else
        {
            readNextData = false;
            val = Quaternion.identity;
            return false;
        }

        val = Quaternion.identity;
        // Components left unread keep the identity values (0, 0, 0, 1).
        bool ok = TryParseFloat("qx", out val.x);
        if (ok)
        {
            ok = TryParseFloat("qy", out val.y);
            if (ok)
            {
                ok = TryParseFloat("qz", out val.z);
                if (ok)
                {
                    ok = TryParseFloat("qw", out val.w);
                }
            }
        }

        ReadUntil(tag);

        return ok;
    }
    internal bool TryParseDateTime(string tag, out DateTime val)
    {
        if (readNextData)
            Read();

        string content = string.Empty;

        if (tagName.CompareTo(tag) == 0 && isOpeningTag)
        {
            readNextData = true;
            content += this.content;
        }
        else
        {
            readNextData = false;
            // On a name mismatch the out value is the current time, not a fixed default.
            val = DateTime.Now;

            return false;
        }

        long ival = 0;
        bool ok = long.TryParse(content, out ival);
        if (ok)
        {
            // The number is the output of DateTime.ToBinary, which FromBinary turns back into the
            // same instant and DateTimeKind.
            val = DateTime.FromBinary(ival);
        }
        else
        {
            val = DateTime.Now;
        }

        ReadUntil(tag);

        return ok;
    }
}
