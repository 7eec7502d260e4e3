// Stand-in for the part of System.Management that DeviceConflictCheck calls: Mono's assembly throws
// NotImplementedException for every query. It answers Win32_NetworkAdapter from this machine's network
// adapters (System.Net.NetworkInformation), one object each, ProductName being the adapter's description;
// like WMI, it knows that class in the root\cimv2 namespace only.
// Built in where the OS is not Windows; on Windows the framework's System.Management is used.
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementScope
    {
        public ManagementScope(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string queryString)
        {
            QueryString = queryString;
        }

        public string QueryString { get; }
    }

    public class ManagementObjectSearcher
    {
        private readonly ManagementScope scope;
        private readonly ObjectQuery query;

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            this.scope = scope;
            this.query = query;
        }

        public ManagementObjectCollection Get()
        {
            string className = Regex.Match(query.QueryString, @"\bfrom\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value;
            if (!Regex.IsMatch(scope.Path, @"^(\\\\\.\\)?root\\cimv2$", RegexOptions.IgnoreCase)
                || !string.Equals(className, "Win32_NetworkAdapter", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("The stand-in answers Win32_NetworkAdapter in root\\cimv2 only: " + scope.Path + " " + query.QueryString);

            List<ManagementObject> objects = new List<ManagementObject>();
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                ManagementObject mo = new ManagementObject();
                mo.properties["ProductName"] = adapter.Description;
                objects.Add(mo);
            }
            return new ManagementObjectCollection(objects);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        internal readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            // A property that was not set throws KeyNotFoundException in this stub;
            // System.Management throws ManagementException.
            get { return properties[propertyName]; }
        }
    }
}
