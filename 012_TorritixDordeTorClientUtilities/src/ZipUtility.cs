using Torritix.DordeTor.Client.Logger;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.Packaging;
using System.Linq;
using System.Text;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// The class will help in creating a compressed folder for Treasure Chest. 
    /// This class contains static method.
    /// </summary>
    public static class ZipUtility
    {
        #region Private Variables.

        /// <summary>
        /// Used for logging purpose
        /// </summary>
        private static readonly ILogger logger = LogManager.GetLogger(typeof(ZipUtility));

        /// <summary>
        /// Stores the MIMETYPE for the Treasure Chest's folder content types.
        /// </summary>
        private static Dictionary<string, string> fileDict;

        #endregion

        #region Static Constructor

        /// <summary>
        /// Static constructor for <see cref="ZipUtility"/>.
        /// The constructor is initialized the Dictionary and Adds all the key value pair.
        /// </summary>
        static ZipUtility()
        {
            //Instances of the supported MIME Types are created.
            fileDict = new Dictionary<string, string>();
            // Lookups are by exact extension, and the dictionary uses the default case-sensitive
            // comparer, so ".XML" or ".jpg" get an empty content type.
            fileDict.Add(".xml", "text/xml");
            fileDict.Add(".txt", "text/plain");
            fileDict.Add(".rtf", "application/rtf");
            fileDict.Add(".gif", "image/gif");
            fileDict.Add(".jpeg", "image/jpeg");
            fileDict.Add(".tiff", "image/tiff");
            fileDict.Add(".pdf", "application/pdf");
            fileDict.Add(".doc", "text/richtext");
            fileDict.Add(".docx", "text/richtext");
            fileDict.Add(".ppt", "text/richtext");
            fileDict.Add(".xls", "text/richtext");
        }

        #endregion

        #region Public Functions.

        /// <summary>
        /// Used to compress a folder inside the Treasure chest. 
        /// </summary>
        /// <param name="rootDir">The root directory of the folder to be compressed</param>
        /// <returns>Full path of the compressed folder.</returns>
        public static string CompressFolder(string rootDir)
        {
            //Full Path of the compressed file is stored.
            string compressedFile = rootDir + ".zip";

            //The zip package for the Treasure chest folder 
            //is created for every memeber of the Treasure chest.
            using (Package zip = Package.Open(compressedFile.ToSafeFileName(), FileMode.OpenOrCreate))
            {
                //All the files inside the Treasure chest folder is retrieved.
                foreach (string filePath in DirectoryUtility.GetFiles(rootDir, "*.*", SearchOption.AllDirectories))
                {
                    //URI for the file is generated.
                    Uri partUri = new Uri(filePath.Replace(' ', '_').Substring(rootDir.Length), UriKind.Relative);

                    //Content type for the file is retrieved based on the extension.
                    string contentType = ZipUtility.GetContentType(filePath);

                    //If the file is not already added then its added to the package
                    if (!zip.PartExists(PackUriHelper.CreatePartUri(partUri)))
                    {
                        //Compression option is Maximum.
                        PackagePart part = zip.CreatePart(PackUriHelper.CreatePartUri(partUri), contentType, CompressionOption.Maximum);

                        //Byte array of the file is returned.
                        byte[] bytes = filePath.GetByteStream();

                        // The byte array of each file in the folder is written into combined stream.
                        part.GetStream().Write(bytes, 0, bytes.Length);
                    }
                }
            }

            return compressedFile;
        }

        /// <summary>
        /// The MIMETYPE in during Read been sent to the client needs to mentioned. The client need to be aware what content is being
        /// received. Similarly during upload the MIMETYPE is important to define the content type. This function is used for determining
        /// the MIMETYPE for a file based on a file extension. In case the extension is not recognized then string.Empty is
        /// returned.
        /// </summary>
        /// <param name="fileName">The path of the file for which the MIMETYPE is to be retrieved</param>
        /// <returns>The MIMETYPE for the file being reffered. If the MIMETYPE is not found it returns string.empty</returns>
        public static string GetContentType(string fileName)
        {
            // A null or empty name throws, while an unknown or missing extension returns an empty
            // string.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            //File name extension is obtained.
            string fileExtn = Path.GetExtension(fileName);

            string mimeType;
            //MIMETYPE is returned based on the extension. In case extension does not exist or is unknown string.Empty is returned.
            return (string.IsNullOrEmpty(fileExtn) || !fileDict.TryGetValue(fileExtn, out mimeType)) ? string.Empty : mimeType;
        }

        /// <summary>
        /// This method is used to gzip a file.
        /// </summary>
        /// <param name="fileFullPath">File path</param>
        /// <returns>Full path of the gzip file.</returns>
        public static string GZipPackage(string fileFullPath)
        {
            // An empty path returns an empty string rather than throwing. An existing ".gz" file
            // next to the source is overwritten.
            if (string.IsNullOrEmpty(fileFullPath))
            {
                return string.Empty;
            }

            FileInfo fileInfo = new FileInfo(fileFullPath);
            FileInfo destfileInfo = new FileInfo(fileFullPath + ".gz");

            using (FileStream originalFileStream = fileInfo.OpenRead())
            {
                using (FileStream finalFileStream = destfileInfo.Create())
                {
                    // The GZip stream is disposed before the file stream, so the gzip trailer is
                    // written before the file closes.
                    using (GZipStream GZip = new GZipStream(finalFileStream, CompressionMode.Compress))
                    {
                        originalFileStream.CopyTo(GZip);
                    }
                }
            }
            return destfileInfo.FullName;
        }

        /// <summary>
        /// Compress the specified file and store it in the specified path
        /// </summary>
        /// <param name="filePath">File path</param>
        /// <param name="rootDir">Root directory path</param>
        /// <returns>Full path of the compressed file.</returns>
        public static string CompressFile(string filePath, string rootDir)
        {
            // The name has second resolution, so two calls in the same second on the same rootDir
            // write into the same package. CreatePart then throws on the duplicate part name.
            string compressedFile = $"{rootDir}\\{"CustomerUpload" + "_" + DateTime.Now.ToString("yyyyMMddHHmmss")}.zip";
            using (Package zip = Package.Open(compressedFile.ToSafeFileName(), FileMode.OpenOrCreate))
            {
                {
                    //URI for the file is generated.
                    Uri partUri = new Uri(Path.GetFileName(filePath.Replace(' ', '_')), UriKind.Relative);

                    //Content type for the file is retrieved based on the extension.
                    string contentType = GetContentType(filePath);

                    // Only the file name is used as the part name, with spaces turned into
                    // underscores.
                    PackagePart part = zip.CreatePart(PackUriHelper.CreatePartUri(partUri), contentType, CompressionOption.Maximum);

                    //Byte array of the file is returned.
                    byte[] bytes = filePath.GetByteStream();

                    part.GetStream().Write(bytes, 0, bytes.Length);
                }
            }
            return compressedFile;
        }

        /// <summary>
        /// Compresses the specified directory to specified destination file.
        /// </summary>
        /// <param name="sourceDirectory">The source directory path.</param>
        /// <param name="destinationFile">The destination file path.</param>
        /// <returns>Returns true if the directory was compressed.</returns>
        public static bool CompressDirectory(string sourceDirectory, string destinationFile)
        {
            // The attempt is retried while it returns false, up to 3 attempts, and the call blocks
            // until the policy finishes.
            return Extension.GetAsyncResult(RetryPolicyManager.ExecuteAsync(() =>
            {
                try
                {
                    // CreateFromDirectory throws if destinationFile already exists, so retries
                    // after a partial write fail as well.
                    ZipFile.CreateFromDirectory(sourceDirectory, destinationFile, CompressionLevel.Optimal, false);
                    //If we can open the file after zip, then there are no problem. Otherwise we'll retry.
                    using (ZipFile.OpenRead(destinationFile))
                    {
                    }

                    // Opening the archive for reading after it is written serves as a check that
                    // it can be read; if the open fails, the attempt returns false and is retried.
                    return true;
                }
                catch (Exception ex)
                {
                    logger.Error($"Failed to compress directory: {ex.Message}");
                    return false;
                }
            },
            options => options.RetryWhen((isValid, retryCount) => isValid == false)
                                    .RetryAttempts(3)), false);
        }

        /// <summary>
        /// Extracts the specific zip file onto the specified destination folder
        /// </summary>
        /// <param name="sourceArchiveFileName">Zip file name</param>
        /// <param name="destinationDirectoryName">Path to extract zip file content</param>
        /// <returns>Returns true once the specified zip file is extracted onto the specifed destination folder</returns>
        public static bool ExtractToDirectory(string sourceArchiveFileName, string destinationDirectoryName)
        {
            // IndexOfAny returns -1 when no invalid character is found. An invalid character at
            // position 0 also passes this check, since the test is "<= 0".
            if (!string.IsNullOrEmpty(destinationDirectoryName) && destinationDirectoryName.IndexOfAny(Path.GetInvalidPathChars()) <= 0)
            {
                // Exceptions from a missing archive or from files that already exist are passed on
                // to the caller.
                ZipFile.ExtractToDirectory(sourceArchiveFileName, destinationDirectoryName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Used to read the content of files in the zip archive
        /// </summary>
        /// <param name="zipFilePath">Path of the zip file</param>
        /// <param name="fileName">Name of the target file inside zip whose data needs to be read</param>
        /// <returns>Returns content of the target file</returns>
        public static StringBuilder ExtractFileContentFromZip(string zipFilePath, string fileName)
        {
            StringBuilder fileData = new StringBuilder();
            using (ZipArchive archive = ZipFile.OpenRead(zipFilePath))
            {
                ZipArchiveEntry zipArchiveEntry = null;

                if (!string.IsNullOrEmpty(fileName))
                {
                    // Only the first entry whose file name matches exactly (case-sensitive) is
                    // read, whatever folder it sits in.
                    zipArchiveEntry = archive.Entries.FirstOrDefault(entry => entry.Name.Equals(fileName));
                }

                if (zipArchiveEntry != null)
                {
                    // The entry is read as UTF-8.
                    using (Stream fileStream = zipArchiveEntry.Open())
                    using (StreamReader sr = new StreamReader(fileStream, Encoding.UTF8))
                    {
                        string dataLine;
                        //Loop to read the file content line by line
                        while ((dataLine = sr.ReadLine()) != null)
                        {
                            // Lines are joined without their line breaks. For example, "a\nb"
                            // becomes "ab".
                            fileData.Append(dataLine);
                        }
                    }
                }
            }
            // A missing entry or an empty fileName returns an empty builder.
            return fileData;
        }

        #endregion
    }
}
