using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace HTTP
{
    public class Headers
    {
        private static byte[] EOL = {13, 10};

        /// <summary>
        /// Contains all headers
        /// </summary>
        private Dictionary<string, List<string>> headers = new Dictionary<string, List<string>>();

        /// <summary>
        /// Adds a new header
        /// </summary>
        /// <param name="name">Name of the new header</param>
        /// <param name="value">Value of the new header</param>
        public void Add(string name, string value)
        {
            this.GetAll(name).Add(value);
        }

        /// <summary>
        /// Gets the first header with the given name
        /// </summary>
        /// <param name="name">Name of the header</param>
        /// <returns>The header value</returns>
        public string Get(string name)
        {
            List<string> headerValues = this.GetAll(name);

            // A missing header and an empty first value both give an empty string.
            if (headerValues.Count == 0)
                return string.Empty;

            return headerValues[0];
        }

        /// <summary>
        /// Checks if a header is already registered
        /// </summary>
        /// <param name="name">Name of the header</param>
        /// <returns>Result of the check</returns>
        public bool Contains(string name)
        {
            List<string> headerValues = this.GetAll(name);
            
            if (headerValues.Count == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Gets all headers with the specified name
        /// </summary>
        /// <param name="name">Name of the header</param>
        /// <returns>List of results</returns>
        public List<string> GetAll(string name)
        {
            // Lookup ignores case, so "Content-Type" and "content-type" share one list. A miss
            // adds an empty entry under the spelling given, so Get and Contains also grow the
            // dictionary.
            foreach (var key in headers.Keys)
                if (String.Compare(name, key, true) == 0)
                    return headers[key];

            List<string> headerValues = new List<string>();
            headers.Add(name, headerValues);
            return headerValues;
        }

        /// <summary>
        /// Sets a header. If the specified header name already in use the current headers replaced with the new on.
        /// </summary>
        /// <param name="name">Name of the header</param>
        /// <param name="value">Value of the new header</param>
        public void Set(string name, string value)
        {
            List<string> headerValues = this.GetAll(name);

            // Drops every earlier value and keeps the key spelling first stored.
            headerValues.Clear();
            headerValues.Add(value);
        }

        /// <summary>
        /// Removes all headers whith the specified name
        /// </summary>
        /// <param name="name">Name of the header. Only exact matches count!</param>
        public void Pop(string name)
        {
            // Unlike GetAll, removal needs the exact key spelling: a header added as "Host"
            // survives Pop("host").
            if (headers.ContainsKey(name))
                headers.Remove(name);
        }

        public void Write(BinaryWriter stream)
        {
            // Writes one "name: value" line per value and no closing blank line. Empty entries
            // left by lookups write nothing.
            foreach (string key in headers.Keys)
                foreach (string value in headers[key])
                {
                    // Encoding.ASCII turns non-ASCII characters into '?'.
                    stream.Write(Encoding.ASCII.GetBytes(key + ": " + value));
                    stream.Write(Headers.EOL);
                }
        }

        public List<string> Keys { get { return headers.Keys.ToList(); } }

        public void Clear()
        {
            this.headers.Clear();
        }
    }
}
