using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;

namespace Torritix.Pla.LogFile.Capture.SDK.Helpers
{
    /// <summary>
    /// Creates directories and files while refusing parent folders that are reparse points such as
    /// symbolic links or junctions.
    /// </summary>
    public class SecureFileHelper
    {
        /// <summary>
        /// Creates the specified folder path.
        /// </summary>
        /// <param name="path">The path of the folder.</param>
        public static System.IO.DirectoryInfo CreateSecureDirectory(string path)
        {
            return CreateSecureDirectoryCore(path, null);
        }

        /// <summary>
        /// Creates the secure directory.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="sec">The sec.</param>
        /// <returns></returns>
        public static System.IO.DirectoryInfo CreateSecureDirectory(string path, DirectorySecurity sec)
        {
            return CreateSecureDirectoryCore(path, sec);
        }

        /// <summary>
        /// Creates the secure directory.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="sec">The sec.</param>
        /// <returns></returns>
        private static System.IO.DirectoryInfo CreateSecureDirectoryCore(string path, DirectorySecurity sec)
        {
            // A new folder is only checked on its immediate parent; higher ancestors are not
            // inspected.
            if (false == System.IO.Directory.Exists(path))
            {
                System.IO.DirectoryInfo info = System.IO.Directory.GetParent(path);

                // If the parent does not exist the check is skipped and CreateDirectory builds the
                // missing chain.
                if (info.Exists && !IsDirectoryValid(info))
                {
                    throw new InvalidOperationException("The directory cannot be created because its parent directory is a symbolic link or junction point.");
                }

                if (sec == null)
                {
                    return System.IO.Directory.CreateDirectory(path);
                }

                return sec.CreateDirectory(path);
            }
            else
            {
                // Existing directories have to be checked for the reparse bit as well. 
                DirectoryInfo dirInfo = new DirectoryInfo(path);
                // An existing folder that is itself a reparse point is removed and recreated as a
                // real directory with the given or inherited ACL.
                bool isValid = IsDirectoryValid(dirInfo);

                if (!isValid)
                {
                    // Delete the existing directory because it didn't pass the ReparsePoint test.
                    // In the event that the ACL on the original directory needed to be different than
                    // the parent's ACL, we can repair it by deleting the directory and recreating it.
                    dirInfo.Delete();

                    if (sec == null)
                    {
                        return System.IO.Directory.CreateDirectory(path);
                    }

                    return sec.CreateDirectory(path);
                }

                // directory exists and is not a ReparsePoint.
                return dirInfo;
            }
        }

        /// <summary>
        /// Creates the secure file.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public static System.IO.FileStream CreateSecureFile(string path)
        {
            // Both null and empty paths are rejected with the same exception.
            if (string.IsNullOrEmpty(path)) throw new ArgumentNullException("path");

            string parentDirectory = System.IO.Path.GetDirectoryName(path);

            if (!System.IO.Directory.Exists(parentDirectory))
            {
                throw new System.IO.DirectoryNotFoundException("The parent directory does not exist.");
            }

            DirectoryInfo parentInfo = new System.IO.DirectoryInfo(parentDirectory);
            if (!IsDirectoryValid(parentInfo))
            {
                throw new InvalidOperationException("The file cannot be created because its parent directory is a symbolic link or junction point.");
            }

            // An existing file that is a reparse point is deleted first so FileMode.Create makes a
            // fresh file instead of writing through the link.
            if (System.IO.File.Exists(path))
            {
                FileInfo file = new FileInfo(path);
                if (!IsFileValid(file))
                {
                    System.IO.File.Delete(path);
                }
            }

            // Use of FileShare.Read has some issues in working with Unit testing frameworks
            return System.IO.File.Open(path, System.IO.FileMode.Create);
        }

        /// <summary>
        /// Writes all text securely.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="contents">The contents.</param>
        public static void WriteAllTextSecure(string path, string contents)
        {
            using (System.IO.FileStream stream = CreateSecureFile(path))
            {
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(stream))
                {
                    writer.Write(contents);
                }
            }
        }

        /// <summary>
        /// Check to see if the target directory is a valid (i.e. not a ReparsePoint).
        /// </summary>
        private static bool IsDirectoryValid(System.IO.DirectoryInfo targetDirectory)
        {
            // Check that the directory is not a ReparsePoint directory (symlink).
            bool isDirectorySymLink = ((targetDirectory.Attributes & System.IO.FileAttributes.ReparsePoint) == System.IO.FileAttributes.ReparsePoint);

            return !isDirectorySymLink;

        }

        /// <summary>
        /// Check to see if the Target File is a valid file. Specifically that the file is not a ReparsePoint.
        /// </summary>
        private static bool IsFileValid(System.IO.FileInfo targetFile)
        {
            bool isValidFile = !((targetFile.Attributes & System.IO.FileAttributes.ReparsePoint) == System.IO.FileAttributes.ReparsePoint);

            return isValidFile;
        }

        /// <summary>
        /// Check to see if the all sub directories,files of the input oath are valid
        /// </summary>
        internal static bool ValidateDirectory(string directoryPath)
        {
            if (string.IsNullOrEmpty(directoryPath)) throw new ArgumentNullException("directoryPath");

            List<string> subDirList = Directory.GetDirectories(directoryPath, "*", SearchOption.AllDirectories).ToList();
            subDirList.Add(directoryPath);

            foreach (string dir in subDirList)
            {
                if (!FileHelper.DirectoryExists(dir)) throw new InvalidOperationException($"Directory path {dir} is invalid");

                DirectoryInfo dirInfo = new System.IO.DirectoryInfo(dir);
                bool isDirectoryValid = IsDirectoryValid(dirInfo);
                if (!isDirectoryValid)
                {
                    throw new InvalidOperationException($"Request cannot be processed because directory {dir} is a symbolic link or junction point.");
                }
            }

            string[] subFileList = Directory.GetFiles(directoryPath, "*.*", SearchOption.AllDirectories);
            // A tree with no files at any depth is treated as an error.
            if (subFileList.Length == 0)
                throw new InvalidOperationException($"Directory {directoryPath} is Empty");

            foreach (string file in subFileList)
            {
                // Files removed between the listing and this check are skipped.
                if (File.Exists(file))
                {
                    if (!Path.HasExtension(file)) throw new InvalidOperationException($"File {file} extension is invalid");

                    FileInfo targetFile = new System.IO.FileInfo(file);
                    bool isFileValid = IsFileValid(targetFile);
                    if (!isFileValid)
                    {
                        throw new InvalidOperationException($"Request cannot be processed because file {file} is a symbolic link or junction point.");
                    }
                }
            }
            return true;
        }
    }
}
