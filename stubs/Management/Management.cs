// Stand-in for WMI (System.Management), which Mono does not implement. It answers the
// Win32_PnPEntity queries that RTComm.getPorts makes from a table of Plug and Play entities:
// the file named by the environment variable WMI_PNP_TABLE, one entity a line, its Caption and
// its PNPDeviceID separated by a tab. No variable or no file: no entities.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementBaseObject(string caption, string pnpDeviceId)
        {
            properties["Caption"] = caption;
            properties["PNPDeviceID"] = pnpDeviceId;
        }

        /// <summary>
        /// Only Caption and PNPDeviceID exist here, matched ignoring case, and an unknown name
        /// throws ArgumentException, where WMI throws ManagementException.
        /// </summary>
        public object GetPropertyValue(string propertyName)
        {
            object value;
            if (!properties.TryGetValue(propertyName, out value))
                throw new ArgumentException("Not found", "propertyName");
            return value;
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementBaseObject> items;

        internal ManagementObjectCollection(List<ManagementBaseObject> items)
        {
            this.items = items;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        /// <summary>
        /// Keeps the entities for which any "Property Like 'pattern'" term of the Where clause
        /// holds; the terms may only be joined by "or".
        /// </summary>
        public ManagementObjectCollection Get()
        {
            // Everything before Where, the Select list and the class, is ignored, and a query with
            // no Where clause is refused, whereas WMI returns every instance of the named class.
            int where = query.IndexOf(" where ", StringComparison.OrdinalIgnoreCase);
            if (where < 0)
                throw new ArgumentException("Invalid query: " + query);
            string condition = query.Substring(where + 7);
            Regex term = new Regex(@"^\s*\(*\s*(\w+)\s+like\s+'((?:[^']|'')*)'\s*\)*\s*(?:or\b|$)", RegexOptions.IgnoreCase);
            List<KeyValuePair<string, Regex>> terms = new List<KeyValuePair<string, Regex>>();
            while (condition.Trim().Length > 0)
            {
                Match m = term.Match(condition);
                if (!m.Success)
                    throw new ArgumentException("Invalid query: " + query);
                terms.Add(new KeyValuePair<string, Regex>(m.Groups[1].Value, LikeToRegex(m.Groups[2].Value.Replace("''", "'"))));
                condition = condition.Substring(m.Length);
            }

            List<ManagementBaseObject> found = new List<ManagementBaseObject>();
            string table = Environment.GetEnvironmentVariable("WMI_PNP_TABLE");
            if (!string.IsNullOrEmpty(table) && File.Exists(table))
            {
                foreach (string line in File.ReadAllLines(table))
                {
                    string[] fields = line.Split('\t');
                    if (fields.Length < 2)
                        continue;
                    ManagementBaseObject entity = new ManagementBaseObject(fields[0], fields[1]);
                    foreach (KeyValuePair<string, Regex> t in terms)
                    {
                        if (t.Value.IsMatch((string)entity.GetPropertyValue(t.Key)))
                        {
                            found.Add(entity);
                            break;
                        }
                    }
                }
            }
            return new ManagementObjectCollection(found);
        }

        /// <summary>WQL LIKE: % any run, _ one character, \\ one backslash; case-insensitive.</summary>
        private static Regex LikeToRegex(string pattern)
        {
            StringBuilder re = new StringBuilder("^");
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (c == '%')
                    re.Append(".*");
                else if (c == '_')
                    re.Append('.');
                else if (c == '\\' && i + 1 < pattern.Length && pattern[i + 1] == '\\')
                {
                    re.Append(@"\\");
                    i++;
                }
                else
                    re.Append(Regex.Escape(c.ToString()));
            }
            return new Regex(re.Append('$').ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        public void Dispose()
        {
        }
    }
}
