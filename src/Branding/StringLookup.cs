/*
 * Keeps the program's texts in a fixed table keyed by integer ids. Some entries are fragments,
 * such as " completed" or " or visit ", which callers join to other text.
 */
using System.Collections.Generic;

namespace Ixledor.Branding
{
    /// <summary>
    /// The program's texts, by number
    /// </summary>
    internal static class StringLookup
    {
        /// <summary>
        /// Every id is distinct, because a duplicate key would make the collection initializer
        /// throw when the class is first used.
        /// </summary>
        private static readonly Dictionary<int, string> strings = new Dictionary<int, string>
        {
            { -776472579, "Troubleshooter scan requested" },
            { -776472753, "Running the check group " },
            { -776474171, "..." },
            { -776473462, " completed" },
            { -776472744, "A check group stopped the scan" },
            { -776473447, "Running the software checks..." },
            { -776473402, "Software checks completed" },
            { -776471788, "Scan completed, removing the control file" },
            { -776473550, "Looking for the control file of an unfinished scan" },
            { -776473577, "The last scan did not finish. Press Help to scan again." },
            { -776471948, "Need more help?" },
            { -776471978, "If an issue remains, contact " },
            { -776493854, " or visit " },
        };

        /// <summary>
        /// An id that is not in the table throws KeyNotFoundException; no default text is returned.
        /// </summary>
        public static string Get(int id)
        {
            return strings[id];
        }
    }
}
