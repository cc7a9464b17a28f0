using Logging = Torritix.DordeTor.Client.Logger;

namespace Torritix.DordeTor.Client.Utilities;

public static class DirectoryUtility
{
    #region Private Members

    /// <summary>
    /// File Searchpattern to select all files.
    /// </summary>
    private const string AllFilesSearchPattern = "*";

    /// <summary>
    /// Search pattern to get all JSON files that are currently present in the folder directory.
    /// </summary>
    private const string JsonFilesSearchPattern = "*.json";

    #endregion Private Members

    #region Private Fields

    /// <summary>
    /// Instance variable to log app information.
    /// </summary>
    private static Logging.ILogger _logger = Logging.LogManager.GetLogger(typeof(DirectoryUtility));

    #endregion Private Fields

    #region Public Methods

    /// <summary>
    /// Create the directory
    /// </summary>
    /// <param name="dirName"> Name of the directory. </param>
    public static void CreateDirectory(string dirName)
    {
        // The name is sanitised first, so the folder created may differ from the text passed in.
        dirName = dirName.ToSafeFileName();

        if (!string.IsNullOrEmpty(dirName) && !Directory.Exists(dirName))
        {
            _logger.Debug("Creating directory " + dirName);
            Directory.CreateDirectory(dirName);
        }
    }

    /// <summary>
    /// Returns all JSON files present in the directory.
    /// </summary>
    /// <param name="dirName">Specify directory from where JSON files should be fetched.</param>
    /// <returns>Array of JSON fileInfo if present, else empty array</returns>
    public static FileInfo[] GetFileInfosForJson(string dirName)
    {
        return DirectoryUtility.GetFileInfos(dirName, DirectoryUtility.JsonFilesSearchPattern);
    }

    /// <summary>
    /// Returns all files present in the directory based on the file serach pattern
    /// </summary>
    /// <param name="dirName">Specify directory from where files should be fetched</param>
    /// <param name="searchPattern">Specfic search pattern for file selection</param>
    public static FileInfo[] GetFileInfos(string dirName, string searchPattern)
    {
        DirectoryInfo dirInfo = new(dirName.ToSafeFileName());
        // Throws DirectoryNotFoundException when the folder is missing, rather than returning an
        // empty array.
        return dirInfo.GetFiles(searchPattern);
    }

    /// <summary>
    /// Returns all files present in the directory based on the file serach pattern and directory seach options
    /// </summary>
    /// <param name="dirName">Specify directory from where files should be fetched</param>
    /// <param name="searchPattern">Specfic search pattern for file selection</param>
    /// <param name="directSearchOption">List only files in the current directory or include subdirectories.</param>
    public static string[] GetFiles(string dirName, string searchPattern, SearchOption directSearchOption)
    {
        return Directory.GetFiles(dirName.ToSafeFileName(), searchPattern, directSearchOption);
    }

    /// <summary>
    /// Returns all files present in the directory.
    /// </summary>
    /// <param name="dirName">Specify directory from where files should be fetched.</param>
    /// <returns>Array of fileInfo if present, else empty array</returns>
    public static FileInfo[] GetFileInfosForDir(string dirName)
    {
        return DirectoryUtility.GetFileInfos(dirName, DirectoryUtility.AllFilesSearchPattern);
    }

    public static string GetSystemTempFolderPath(EnvironmentVariableTarget environmentVariable)
    {
        // TEMP takes precedence; TMP is read only when TEMP is unset or empty. The result may be
        // null if neither is set for the given target.
        string tempFolderPath = Environment.GetEnvironmentVariable("TEMP", environmentVariable);

        if (string.IsNullOrEmpty(tempFolderPath))
        {
            tempFolderPath = Environment.GetEnvironmentVariable("TMP", environmentVariable);
        }

        return tempFolderPath;
    }

    /// <summary>
    /// Deletes all the files under the passed directory.
    /// </summary>
    /// <param name="dirName">Name of the directory.</param>
    /// <returns>Ture - Success, False- Failure</returns>
    public static bool DeleteFilesInDirectory(string dirName)
    {
        try
        {
            // Sanitising before the existence check means a missing folder counts as success, not
            // failure.
            dirName = dirName.ToSafeFileName();

            if (!Directory.Exists(dirName))
            {
                // Nothing to delete
                return true;
            }

            // Only entries whose sanitised path still names an existing file are deleted, but the
            // delete uses the path as returned by GetFiles. Subfolders are left in place.
            IEnumerable<string> files = Directory
                .GetFiles(dirName)
                .Select(file => new { file, safeFile = file.ToSafeFileName() })
                .Where(a => File.Exists(a.safeFile))
                .Select(a => a.file);
            foreach (string file in files)
            {
                File.Delete(file);
            }

            return true;
        }
        catch (Exception ex)
        {
            _logger.Error("Some error occured while deleting files in the directory " + ex.Message);

            return false;
        }
    }

    /// <summary>
    /// Deletes the given directory
    /// </summary>
    /// <param name="dirName">Name of the directory.</param>
    /// <returns>Ture - Success, False- Failure</returns>    
    public static bool DeleteDirectory(string dirName)
    {
        try
        {
            dirName = dirName.ToSafeFileName();

            if (Directory.Exists(dirName))
            {
                // Recursive delete removes every file and subfolder; a missing folder also returns
                // true.
                Directory.Delete(dirName, true);
            }

            return true;
        }
        catch (Exception ex)
        {
            _logger.Error("Error Occured while deleting the directory " + dirName + " with exception details: " + ex.Message);

            return false;
        }
    }

    /// <summary>
    /// Used to deletect if there are any file links in existing folder
    /// </summary>
    public static bool IsJunctionDirectry(string dirPath)
    {
        // Reading Attributes throws if the path does not exist.
        DirectoryInfo info = new(dirPath);
        //This bitwise condition checks any file links (present as subfolder) or is a directory is a junction
        bool isJunctionDetected = info.Attributes.HasFlag(FileAttributes.ReparsePoint);
        _logger.Info($"{dirPath} has any file links or is it a Junction: {isJunctionDetected}");
        return isJunctionDetected;
    }

    /// <summary>
    /// Check if both the directory paths are Same
    /// </summary>
    public static bool AreBothDirectoryPathsSame(string dirPath1, string dirPath2)
    {
        DirectoryInfo info1 = new(dirPath1);
        DirectoryInfo info2 = new(dirPath2);
        // Trailing separators are trimmed so that "C:\Temp\" and "C:\Temp" compare equal; the
        // comparison ignores case.
        return string.Compare(info1.FullName.TrimEnd(Path.DirectorySeparatorChar), info2.FullName.TrimEnd(Path.DirectorySeparatorChar), StringComparison.InvariantCultureIgnoreCase) == 0;
    }

    #endregion Public Methods
}
