using System;
using System.IO;

namespace Ixledor.Library
{
    internal static class Directories
    {
        /// <summary>
        /// The folder for control files, ending in a separator; made when missing
        /// </summary>
        public static string Control
        {
            get
            {
                string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Ixledor", "Control");
                Directory.CreateDirectory(dir);
                return dir + Path.DirectorySeparatorChar;
            }
        }
    }
}
