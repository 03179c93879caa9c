// Stand-in for the maker's SharedManagedTypes.UserDataMigration and SharedManagedTypes.IOHelpers: moving a user's
// files from the previous major version's folder, with hard links handed on to the operating system.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace SharedManagedTypes.UserDataMigration
{
    public interface IUserDataMigrator
    {
        void Migrate();
    }

    /// <summary>Says whether the files of sourcePath are to be carried into destinationPath.</summary>
    public delegate bool ShouldMigrateBasedOnLocationFunction(string sourcePath, string destinationPath);

    public static class MigrationPathModifier
    {
        /// <summary>Lowers the major version of the last version folder of the path by one: ".../3.0/X" gives ".../2.0/X".
        /// A path without a version folder, or with major version 0, is returned as it is.</summary>
        public static string ReplaceMajorVersionInPath(string path)
        {
            var matches = Regex.Matches(path, @"(?<=^|[\\/])(\d+)((?:\.\d+)*)(?=[\\/]|$)");
            if (matches.Count == 0)
            {
                return path;
            }
            var match = matches[matches.Count - 1];
            var major = int.Parse(match.Groups[1].Value);
            return major == 0 ? path : path.Substring(0, match.Index) + (major - 1) + match.Groups[2].Value + path.Substring(match.Index + match.Length);
        }
    }
}

namespace SharedManagedTypes.IOHelpers
{
    public interface IHardLink
    {
        void CreateHardLink(string fileName, string existingFileName);
    }

    public class HardLink : IHardLink
    {
        /// <summary>Makes fileName a second name of existingFileName's data; throws IOException when it cannot (e.g. fileName exists).</summary>
        public void CreateHardLink(string fileName, string existingFileName)
        {
            var made = OperatingSystem.IsWindows() ? CreateHardLinkW(fileName, existingFileName, IntPtr.Zero) : link(existingFileName, fileName) == 0;
            if (!made)
            {
                throw new IOException(Marshal.GetLastPInvokeErrorMessage() + ": " + fileName);
            }
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool CreateHardLinkW(string lpFileName, string lpExistingFileName, IntPtr lpSecurityAttributes);

        [DllImport("libc", SetLastError = true)]
        private static extern int link(string oldpath, string newpath);
    }
}
