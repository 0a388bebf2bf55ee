/*
 * Stores string key/value pairs and converts them to and from URL-encoded text of the form
 * a=1&b=x%20y. Load adds parsed pairs to the store, ToString rebuilds the text from every entry,
 * and SetFromDictionary and ToDictionary copy entries in and out, so callers never hold the
 * internal dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VelvaVo
{
    public class DeploymentURLEncodedData
    {
        public DeploymentURLEncodedData()
        {
            dictionary = new Dictionary<string, string>();
        }

        public void Set(string key, string val)
        {
            dictionary[key] = val;
        }

        public bool TryGetValue(string key, out string val)
        {
            return dictionary.TryGetValue(key, out val);
        }

        public bool Load(string data)
        {
            // Parses "a=1&b=x%20y"; on any bad pair the whole store is cleared and false is
            // returned. Empty text, as an empty store writes it, holds no pairs.
            if (data.Length == 0)
            {
                return true;
            }
            string[] pairs = data.Split('&');
            foreach (string pair in pairs)
            {
                string[] parts = pair.Split('=');

                // A pair such as "a=b=c" splits into three parts and fails, and a trailing or
                // doubled '&' leaves an empty pair that fails here too.
                if (parts.Length != 2)
                {
                    Debug.LogError("Url encoded data malformed @ " + pair);
                    this.dictionary.Clear();
                    return false;
                }
                // Rejects an empty key, as in "=5", and a key already seen earlier in this text.
                if (parts[0].Length == 0 || this.dictionary.ContainsKey(parts[0]))
                {
                    Debug.LogError("Url encoded data malformed @ " + pair);
                    this.dictionary.Clear();
                    return false;
                }
                parts[1] = WWW.UnEscapeURL(parts[1]);
                // Adds to existing entries; a key already present is a bad pair (checked above).
                this.dictionary.Add(parts[0], parts[1]);
            }
            return true;
        }

        public void SetFromDictionary(Dictionary<string, string> _dictionary)
        {
            dictionary = new Dictionary<string, string>(_dictionary);
        }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>(dictionary);
        }

        public override string ToString()
        {
            // fileText and first are reset on each call because AddToFileText builds the result
            // through these fields.
            fileText = string.Empty;
            first = true;
            foreach (KeyValuePair<string, string> entry in dictionary)
            {
                AddToFileText(entry.Key, entry.Value);
            }
            return fileText;
        }

        private void AddToFileText(string key, string value)
        {
            // The separator goes before every pair but the first, so entries a→1 and b→2 give
            // "a=1&b=2".
            fileText += (first ? string.Empty : "&");

            fileText = fileText + key + "=" + WWW.EscapeURL(value);
            first = false;
        }

        private Dictionary<string, string> dictionary;
        private bool first = true;
        private string fileText = string.Empty;
    }
}
