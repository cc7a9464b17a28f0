using System;
using System.Collections.Generic;
using System.IO;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Wrapper to intercept regular IO commands and check the HResult
    /// </summary>
    public interface IExceptionFriendlyFileSystem
    {
        /// <summary>
        /// wrapper for File.Copy that checks the File for status.
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destinationFile"></param>
        /// <returns></returns>
        bool CopyFile(string sourceFile, string destinationFile, bool overwrite = true);

        /// <summary>
        /// Wrapper for File.Delete that checks the File for status.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        bool DeleteFile(string path);

        /// <summary>
        /// Write File wrapper
        /// </summary>
        /// <param name="path"></param>
        /// <param name="bytes"></param>
        /// <param name="size"></param>
        /// <param name="mode"></param>
        /// <param name="share"></param>
        /// <returns></returns>
        bool WriteFile(string path, byte[] bytes, long size, FileMode mode = FileMode.Create, FileShare share = FileShare.None);

        /// <summary>
        /// Read File wrapper
        /// </summary>
        /// <param name="path"></param>
        /// <param name="mode"></param>
        /// <param name="share"></param>
        /// <returns>
        /// Returns a tuple - "Success", "Bytes"
        /// </returns>
        (bool, byte[]) ReadFile(string path, FileMode mode = FileMode.Open, FileShare share = FileShare.None);

        /// <summary>
        /// Get File Wrapper
        /// </summary>
        /// <param name="path"></param>
        /// <param name="mode"></param>
        /// <param name="share"></param>
        /// <returns>
        /// A tuple - "Success", "Stream".
        /// Stream will be null if not successful.
        /// </returns>
        (bool, FileStream) GetFile(string path, FileMode mode = FileMode.Open, FileShare share = FileShare.None);

        /// <summary>
        /// get File LastWriteTimeUtc wrapper
        /// </summary>
        /// <param name="path"></param>
        /// <returns>
        /// "Success", "DateTime?"
        /// If not successful, this is the max timestamp for DateTime.
        /// </returns>
        (bool, DateTime?) GetFileLastWriteTimeUtc(string path);

        /// <summary>
        /// Proxy to string hashing algorithm SHA256 for file
        /// </summary>
        /// <param name="path"></param>
        /// <returns>
        /// tuple - "Success", "Hash"
        /// Always returns a value. Just can't trust the value on Success==false.
        /// </returns>
        (bool, byte[]) HashFile(string path);

        /// <summary>
        /// Get the list of files in the directory.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="searchPattern"></param>
        /// <returns>
        /// "Success", "List[String]"
        /// List will always return a value. Don't trust the value on Success==false.
        /// </returns>
        (bool, List<string>) GetFilesInDirectory(string path, string searchPattern);

        /// <summary>
        /// Get directory file count
        /// </summary>
        /// <param name="path"></param>
        /// <param name="searchPattern"></param>
        /// <returns>
        /// "Success", "Files Found"
        /// </returns>
        (bool, int) DirectoryFileCount(string path, string searchPattern);
    }
}
