using System;
using System.IO;

namespace MillenniumPCGUI.Common
{
    public static class CommonFunctions
    {
        public static bool IsEmptyString(string s)
        {
            return string.IsNullOrEmpty(s);
        }

        /// <summary>
        /// True only for four dot-separated decimal numbers from 0 to 255, e.g. "192.168.0.1".
        /// </summary>
        public static bool IsIPv4(string s)
        {
            if (IsEmptyString(s))
                return false;

            string[] parts = s.Split('.');
            if (parts.Length != 4)
                return false;

            foreach (string part in parts)
            {
                if (part.Length == 0 || part.Length > 3)
                    return false;
                foreach (char c in part)
                {
                    if (c < '0' || c > '9')
                        return false;
                }
                if (int.Parse(part) > 255)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// True when a file can be created and deleted in dir; false otherwise, a missing folder
        /// included.
        /// </summary>
        public static bool HasWritePermissionOnDir(string dir)
        {
            try
            {
                string probe = Path.Combine(dir, Path.GetRandomFileName());
                File.Create(probe).Dispose();
                File.Delete(probe);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
