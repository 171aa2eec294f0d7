/*
 * A small INI reader and writer that keeps its data in a dictionary of sections. Each section is a
 * dictionary of keys, and both levels ignore case for data that was loaded. Lines before any
 * header go into the unnamed section "". Comment lines and blank lines are stored under synthetic
 * keys such as ";3" so Save can write them back in place. GetValue, WriteValue, GetKeys and
 * GetSections work on this in-memory state, and only Save writes it to the file path given to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ProductUpdater.Extensions;

public class Ini
{
    private string file;
    /// <summary>
    /// Section name maps to that section's key/value pairs. The key "" is the section that has no
    /// header.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> ini = new Dictionary<string, Dictionary<string, string>>(StringComparer.InvariantCultureIgnoreCase);

    public Ini(string file)
    {
        this.file = file;
        // A missing file loads empty text, which leaves only an empty unnamed section. The path is
        // still kept, so Save will create the file.
        if (!File.Exists(file))
        {
            Load(string.Empty);
        }
        else
        {
            Load();
        }
    }
    /// <summary>
    /// Leaves the path null, so text must come through Load(string), and Save needs the path-taking
    /// constructor.
    /// </summary>
    public Ini() { }

    public void Load()
    {
        string text = File.ReadAllText(file);

        Dictionary<string, string> section = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        // Loading resets the unnamed section, and every line before the first header lands there.
        ini[""] = section;

        // Lines are split on "\n" only, and Trim removes the "\r" of CRLF endings. The index
        // counts non-empty split entries, which makes each synthetic comment key unique.
        foreach (var item in text.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries)
            .Select((t, i) => new { idx = i, text = t.Trim() }))
        {
            string s = item.text;

            if (s.StartsWith(";") || s.IsNullOrWhiteSpace())
            {
                // Comment and blank lines are stored with their line index as key, such as ";3",
                // so they keep their text and place for Save.
                section.Add(";" + item.idx, s);
            }
            else if (s.StartsWith("[") && s.EndsWith("]"))
            {
                section = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                // "[Main]" opens section "Main". A header that repeats a name replaces that
                // section with a fresh dictionary.
                ini[s.Substring(1, s.Length - 2)] = section;
            }
            else
            {
                int n = s.IndexOf("=");
                if (n == -1)
                {
                    section[s] = "";
                }
                else
                {
                    // Splits at the first "=" with no trimming around it, so "a = b" stores key "a
                    // " with value " b", and "x=1=2" stores x as "1=2". A line with no "=" becomes
                    // a key with an empty value.
                    section[s.Substring(0, n)] = s.Substring(n + 1);
                }
            }
        }
    }
    /// <summary>
    /// Parses given text by the same rules as Load().
    /// </summary>
    public void Load(string iniText)
    {
        Dictionary<string, string> section = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        ini[""] = section;

        foreach (var item in iniText.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries)
            .Select((t, i) => new { idx = i, text = t.Trim() }))
        {
            string s = item.text;

            if (s.StartsWith(";") || s.IsNullOrWhiteSpace())
            {
                section.Add(";" + item.idx, s);
            }
            else if (s.StartsWith("[") && s.EndsWith("]"))
            {
                section = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                ini[s.Substring(1, s.Length - 2)] = section;
            }
            else
            {
                int n = s.IndexOf("=");
                if (n == -1)
                {
                    section[s] = "";
                }
                else
                {
                    section[s.Substring(0, n)] = s.Substring(n + 1);
                }
            }
        }
    }

    public string GetValue(string key) { return GetValue(key, "", ""); }
    public string GetValue(string key, string section) { return GetValue(key, section, ""); }
    /// <summary>
    /// Returns the default when either the section or the key is missing. Calls without a section
    /// look in the unnamed section.
    /// </summary>
    public string GetValue(string key, string section, string @default)
    {
        if (!ini.ContainsKey(section)) return @default;
        if (!ini[section].ContainsKey(key)) return @default;
        return ini[section][key];
    }

    /// <summary>
    /// Writes a header for every section except the unnamed one. Entries whose key starts with ";"
    /// are written as raw text, and all others as key=value. A blank line is added after a section
    /// unless the text already ends with one.
    /// </summary>
    public void Save()
    {
        StringBuilder sb = new StringBuilder();
        foreach (var section in ini)
        {
            if (section.Key != "")
            {
                sb.AppendFormat("[{0}]", section.Key);
                sb.AppendLine();
            }
            foreach (var kv in section.Value)
            {
                if (kv.Key.StartsWith(";"))
                {
                    sb.Append(kv.Value);
                    sb.AppendLine();
                }
                else
                {
                    sb.AppendFormat("{0}={1}", kv.Key, kv.Value);
                    sb.AppendLine();
                }
            }
            // For example, a section ending in "a=1" gets one more line break, which leaves a
            // blank separator line. A section whose last entry was a stored blank line already
            // ends in two and gets nothing.
            if (!endWithCRLF(sb)) sb.AppendLine();
        }
        File.WriteAllText(file, sb.ToString());
    }

    /// <summary>
    /// With fewer than 4 characters, a single trailing CRLF counts. Otherwise the text must end
    /// with two CRLFs, which is a blank line.
    /// </summary>
    private bool endWithCRLF(StringBuilder sb)
    {
        if (sb.Length < 2)
            return false;
        if (sb.Length < 4)
            return sb[sb.Length - 2] == '\r' && sb[sb.Length - 1] == '\n';
        return sb[sb.Length - 4] == '\r' && sb[sb.Length - 3] == '\n' && sb[sb.Length - 2] == '\r' && sb[sb.Length - 1] == '\n';
    }

    public void WriteValue(string key, string value) { WriteValue(key, "", value); }
    /// <summary>
    /// Creates the section when it is absent. It stays only in memory until Save.
    /// </summary>
    public void WriteValue(string key, string section, string value)
    {
        Dictionary<string, string> sec;
        if (!ini.ContainsKey(section))
        {
            sec = new Dictionary<string, string>();
            ini.Add(section, sec);
        }
        else
        {
            sec = ini[section];
        }

        sec[key] = value;
    }

    /// <summary>
    /// The result includes the synthetic comment keys such as ";3". A missing section gives an
    /// empty array.
    /// </summary>
    public string[] GetKeys(string section)
    {
        if (!ini.ContainsKey(section)) return new string[] { };
        return ini[section].Keys.ToArray();
    }

    public string[] GetSections()
    {
        // The unnamed section is left out of the result.
        return ini.Keys.Where(t => t != "").ToArray();
    }
}
