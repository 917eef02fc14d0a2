/*
 * CreateData pairs two arrays by index into a dictionary, and GenerateURL turns such a dictionary
 * into a query string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rooster
{
    public class HTTPData
    {
        public static Dictionary<string, string> CreateData(string[] keys, string[] values)
        {
            var data = new Dictionary<string, string>();
            for (int i = 0; i < keys.Length; i++)
            {
                // A repeated key keeps its last value; values must be at least as long as keys,
                // and extra values are ignored.
                data[keys[i]] = values[i];
            }
            return data;
        }

        /// <summary>
        /// "?k=v&k2=v2" with the values escaped, or "" for no data.
        /// </summary>
        public static string GenerateURL(Dictionary<string, string> data)
        {
            if (data == null || data.Count == 0)
                return "";
            return "?" + string.Join("&", data.Select(d => d.Key + "=" + Uri.EscapeDataString(d.Value ?? "")));
        }
    }

    public class HTTPResponseCallback
    {
        public string json;
    }
}
