using Torritix.DordeTor.Client;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Torritix.DordeTor.Client.Utilities
{
    public static class FileUtility
    {
        #region Public Methods

        /// <summary>
        /// Copies the existing file to the specified new file
        /// </summary>
        /// <param name="sourceFile">Path of the file to copy.</param>
        /// <param name="destFile">Path of the destination file. This cannot be a directory</param>
        public static void CopyFile(string sourceFile, string destFile)
        {
            sourceFile = ExtensionUtility.ToSafeFileName(sourceFile);
            destFile = ExtensionUtility.ToSafeFileName(destFile);
            // Both paths are passed through ToSafeFileName before the empty checks, so an empty
            // result from it ends the copy silently.
            if (string.IsNullOrEmpty(sourceFile))
                return;

            if (string.IsNullOrEmpty(destFile))
                return;

            // The copy is skipped without error when the source is missing or the destination
            // folder does not exist; an existing destination file is overwritten.
            if (File.Exists(sourceFile) && Directory.Exists(Path.GetDirectoryName(destFile)))
                File.Copy(sourceFile, destFile, true);
        }

        /// <summary>
        /// Gets the contents of the file in the file
        /// stream format.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>Data buffer</returns>
        public static byte[] GetByteStream(this string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            // The null or empty check runs on the raw name, so an empty result from ToSafeFileName
            // reaches File.Exists, which returns false and leads to FileNotFoundException.
            fileName = ExtensionUtility.ToSafeFileName(fileName);
            if (!File.Exists(fileName))
                throw new FileNotFoundException(string.Format("Unable to find the specified file {0}", fileName));

            return File.ReadAllBytes(fileName);
        }

        /// <summary>
        /// Moves the file from the specified source path to destinationfile
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destFile"></param>
        public static void MoveFile(string sourceFile, string destFile)
        {
            sourceFile = ExtensionUtility.ToSafeFileName(sourceFile);
            destFile = ExtensionUtility.ToSafeFileName(destFile);
            if (string.IsNullOrEmpty(sourceFile))
                return;

            if (string.IsNullOrEmpty(destFile))
                return;
            try
            {
                if (File.Exists(sourceFile) && Directory.Exists(Path.GetDirectoryName(destFile)))
                {
                    // File.Move here is called without overwrite, so an existing destination is
                    // deleted first; if the move then fails, the old destination is already gone.
                    if (File.Exists(destFile))
                        File.Delete(destFile);
                    File.Move(sourceFile, destFile);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("An exception occurred in Move File :" + ex.Message);

            }
        }

        /// <summary>
        /// Deletes the specified file, if exists
        /// </summary>
        /// <param name="fileName"></param>
        public static void DeleteFile(string fileName)
        {
            fileName = ExtensionUtility.ToSafeFileName(fileName);
            // Deleting a file that does not exist is a no-op, not an error.
            if (File.Exists(fileName))
                File.Delete(fileName);
        }

        /// <summary>
        /// Find the json file and return true/false
        /// </summary>
        /// <param name="path"></param>
        public static bool IsFileExists(string path)
        {
            // Returns false for a missing folder, and also when the JSON lookup returns null or an
            // empty array.
            if (Directory.Exists(path))
            {
                var jsonFiles = DirectoryUtility.GetFileInfosForJson(path);
                return (jsonFiles != null && jsonFiles.Length != 0) ? true : false;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Writes data as XML of the given schema type to path, replacing any existing file.
        /// </summary>
        public static void SerializerUTF8(Type schema, object data, string path)
        {
            XmlSerializer xmlScannerSerializer = new XmlSerializer(schema);

            XmlSerializerNamespaces xmlns = new XmlSerializerNamespaces();
            // An empty prefix mapped to an empty namespace stops the serializer from adding the
            // default xsi and xsd namespace declarations to the root element.
            xmlns.Add(string.Empty, string.Empty);

            // FileShare.ReadWrite lets other processes keep the file open for reading or writing
            // while it is rewritten.
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                // new UTF8Encoding() writes no byte order mark, so the file starts directly with
                // the XML declaration.
                using (var writer = new XmlTextWriter(stream, new UTF8Encoding()))
                {
                    xmlScannerSerializer.Serialize(writer, data, xmlns);
                    writer.Close();
                }
                stream.Close();
            }
        }

        /// <summary>
        /// Create package installed file in data directory
        /// </summary>
        /// <param name="dataDir">data directory</param>
        /// <param name="isFull">Full or Health agent</param>
        public static void CreatePackageInstalledFileForUWP(string dataDir, bool isFull = false)
        {
            try
            {
                string filepath = Path.Combine(FolderPath.GetFolderPath(EFeaurePath.UWP,dataDir), "UWP","package.txt");
                // Writes "0" for the full agent and "1" otherwise; whoever reads package.txt
                // depends on this mapping.
                string filecontent = isFull ? "0" : "1";
                // WriteAllText does not create folders, so a missing UWP folder throws here and is
                // only logged.
                File.WriteAllText(filepath, filecontent);
            }
            catch (Exception ex)
            {
                _logger.Error("An exception occurred in CreatePackageInstalledFileForUWP :" + ex.Message);
            }
        }

        #endregion

        #region Private Members
        /// <summary>
        /// Logger object to log the information and errors
        /// </summary>
        private static readonly ILogger _logger = LogManager.GetLogger(typeof(FileUtility));
        #endregion
    }
}
