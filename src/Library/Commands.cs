using System.Diagnostics;
using Microsoft.Win32;

namespace Ixledor.Library
{
    internal static class Commands
    {
        /// <summary>
        /// The program of the default browser (HKEY_CLASSES_ROOT\http\shell\open\command), or null when none is set
        /// </summary>
        public static string GetDefaultBrowserPath()
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command"))
            {
                string command = key == null ? null : (key.GetValue(null) as string);
                if (string.IsNullOrEmpty(command))
                    return null;
                command = command.Trim();
                if (command.StartsWith("\""))
                    return command.Substring(1).Split('"')[0];
                return command.Split(' ')[0];
            }
        }

        /// <summary>
        /// Opens the address in the default browser, as ClickableLinkLabel does
        /// </summary>
        public static void OpenInBrowser(string url)
        {
            string browser = GetDefaultBrowserPath();
            if (string.IsNullOrEmpty(browser))
                Process.Start(url);
            else
                Process.Start(browser, url);
        }
    }
}
