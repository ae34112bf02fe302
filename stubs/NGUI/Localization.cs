// Stand-in for the NGUI UI library's Localization, UILocalize and ByteReader. Localization reads
// Resources/Localization.txt: a CSV whose first row is "KEY" then one language name per column, and
// one row per key. A key that is missing comes back as itself.
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class Localization
{
    private static string[] _languages;
    private static Dictionary<string, string[]> _values;
    private static int _current = -1;

    /// <summary>The languages of the file's columns, in order.</summary>
    public static string[] knownLanguages
    {
        get
        {
            Load();
            return _languages;
        }
    }

    /// <summary>The current language (the first column until set). Setting a known language
    /// switches to it and updates every enabled UILocalize.</summary>
    public static string language
    {
        get
        {
            Load();
            return _current >= 0 ? _languages[_current] : "";
        }
        set
        {
            int index = System.Array.IndexOf(knownLanguages, value);
            if (index < 0)
            {
                Debug.LogWarning("Localization: unknown language " + value);
                return;
            }
            if (index == _current) return;
            _current = index;
            foreach (UILocalize loc in Object.FindObjectsOfType<UILocalize>()) loc.OnLocalize();
        }
    }

    public static string Get(string key) { return Get(key, language); }

    public static string Get(string key, string language)
    {
        Load();
        string[] row;
        int index = System.Array.IndexOf(_languages, language);
        if (key != null && index >= 0 && _values.TryGetValue(key, out row) && index < row.Length) return row[index];
        return key;
    }

    private static void Load()
    {
        if (_values != null) return;
        _values = new Dictionary<string, string[]>();
        _languages = new string[0];
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        if (asset == null) return;
        ByteReader reader = new ByteReader(asset);
        for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
        {
            List<string> cells = SplitCsv(line);
            if (cells.Count < 2) continue;
            string[] rest = cells.GetRange(1, cells.Count - 1).ToArray();
            if (cells[0] == "KEY") _languages = rest;
            else _values[cells[0]] = rest;
        }
        _current = _languages.Length > 0 ? 0 : -1;
    }

    /// <summary>Splits one CSV line; a quoted cell may hold commas and doubled quotes.</summary>
    private static List<string> SplitCsv(string line)
    {
        List<string> cells = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"') cell.Append(line[++i]);
            else if (c == '"') quoted = !quoted;
            else if (c == ',' && !quoted)
            {
                cells.Add(cell.ToString());
                cell.Length = 0;
            }
            else cell.Append(c);
        }
        cells.Add(cell.ToString());
        return cells;
    }
}

/// <summary>Shows the localized text of key on the label (or the sprite name on the sprite) of its
/// object, and follows language changes.</summary>
public class UILocalize : MonoBehaviour
{
    public string key;

    public string value
    {
        set
        {
            UILabel label = GetComponent<UILabel>();
            if (label != null)
            {
                label.text = value;
                return;
            }
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }

    private void OnEnable() { OnLocalize(); }

    internal void OnLocalize()
    {
        if (!string.IsNullOrEmpty(key)) value = Localization.Get(key);
    }
}

/// <summary>Reads a text asset line by line.</summary>
public class ByteReader
{
    private readonly StringReader _reader;

    public ByteReader(TextAsset asset) { _reader = new StringReader(asset != null ? asset.text : ""); }

    /// <summary>The next line without its line break, or null at the end.</summary>
    public string ReadLine() { return _reader.ReadLine(); }
}
