/*
 * Reads a plist-style XML file into a string-to-string lookup by splitting the text on <key> tags
 * and taking the first <string> value in each slice. Only slices that contain a string element are
 * kept. A missing file leaves the lookup empty and Exists false.
 */
#region

using System.Collections.Generic;
using System.IO;

#endregion

public class PListManager
{
    public bool Exists;
    private Dictionary<string, string> keys = new Dictionary<string, string>();

    public PListManager(string file)
    {
        if (File.Exists(file))
        {
            Exists = true;

            var text = File.ReadAllText(file);
            var slices = text.Split(new[] {"<key>"}, System.StringSplitOptions.RemoveEmptyEntries);

            foreach (var slice in slices)
            {
                if (slice.Contains("<string>") && slice.Contains("</string>"))
                {
                    string keyValue = slice.Substring(0, slice.IndexOf("</key>"));

                    var stringToken = slice.Split(new[] {"<string>", "</string>"},
                        System.StringSplitOptions.None);

                    // Index 0 is the text before "<string>", so index 1 is the value; an empty
                    // value reads as empty.
                    if (stringToken.Length > 1)
                    {
                        string stringValue = stringToken[1];

                        // A repeated key overwrites the earlier value, so its last occurrence in
                        // the file wins.
                        keys[keyValue] = stringValue;
                    }
                }
            }
        }
    }

    public string this[string key]
    {
        get
        {
            // Unknown keys give an empty string instead of throwing.
            if (!keys.ContainsKey(key))
            {
                return string.Empty;
            }

            return keys[key];
        }
    }
}
