/*
 * Loads key/value message text from a TextAsset in Awake and looks values up by key. Parsing
 * removes "//" comments up to the line end, splits the text on commas, and pairs the pieces
 * alternately as key and value. Keys lose all whitespace and escaped whitespace; values keep
 * theirs, apart from one leading newline. getMessage does a linear search and returns the first
 * match; on a miss it logs the key and every known key and returns an empty string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Tutorial
{	
	public class TutorialMessage : MonoBehaviour
	{
        [SerializeField]
        private TextAsset message_;

        private List<KeyValuePair<string, string>> message_list_ = new List<KeyValuePair<string, string>>();

        public string getMessage(string in_key)
        {
            foreach(var kvp in message_list_)
            {
                if (kvp.Key == in_key)
                {
                    return kvp.Value;
                }
            }
            
            Debug.LogError("key not found." + in_key);
            
            foreach(var kvp in message_list_)
            {
                Debug.LogError("key>" + kvp.Key);
            }

            return string.Empty;
        }

        private void Awake()
        {
            // Runs in Awake, so getMessage finds no keys until this object has been awakened.
            message_list_ = _createMessageList(message_.text);
        }

        private List<KeyValuePair<string, string>> _createMessageList(string in_message)
        {
            List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
            // Any exception is logged, and the pairs added before the exception are still
            // returned.
            try
            {
                // コメント削除 
                string str = in_message;
                str = _deleteEcho(str);

                // 分割
                string[] strs = str.Split(new char[] { ',' });
                string key = "";
                // Stops two pieces short of the end, so the last pair is read only when a trailing
                // comma follows it; for example "a,1,b,2," reads a and b, while "a,1,b,2" reads
                // only a.
                for (int i = 0; i < strs.Length - 2; i = i + 2)
                {
                    key = _getReplaceString(strs[i]);
                    string data = strs[i + 1];
                    // Removes one newline only when it comes first; a value starting with "\r\n"
                    // keeps both characters.
                    if (data.IndexOf("\n") == 0)
                    {
                        data = strs[i + 1].Substring(1);
                    }
                    list.Add(new KeyValuePair<string, string>(key, data));
                }
            }
            catch (Exception e)
            {
                Debug.LogError("error:" + e);
            }
            return list;
        }

        /// <summary>
        /// Strips spaces, real tabs and line breaks, and also the literal two-character sequences
        /// backslash-n, backslash-t and backslash-r, so " key\n" becomes "key".
        /// </summary>
        private string _getReplaceString(string in_str)
        {
            in_str = in_str.Replace("\\n", string.Empty);
            in_str = in_str.Replace("\\t", string.Empty);
            in_str = in_str.Replace("\\r", string.Empty);
            in_str = in_str.Replace("\r", string.Empty);
            in_str = in_str.Replace("\t", string.Empty);
            in_str = in_str.Replace("\n", string.Empty);
            in_str = in_str.Replace(" ", string.Empty);
            return in_str;
        }
        /// <summary>
        /// Cuts each "//" up to, but not including, the next newline, so "a,x//note\nb" becomes
        /// "a,x\nb"; "//" inside a value is cut too.
        /// </summary>
        private string _deleteEcho(string in_str)
        {
            string str = in_str;
            while (true)
            {
                int index = str.IndexOf("//");
                if (index < 0)
                {
                    break;
                }
                int next = str.IndexOf("\n", index);
                // A "//" with no newline after it ends the loop, so it stays in the text.
                if (next < 0)
                {
                    break;
                }
                str = str.Remove(index, next - index);
            }
            return str;
        }
	}
}
