using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Folder tree response. The failure fields here are strings, unlike the int FailureCode in
    /// ErrorDetailsData, so they must be converted when moving between the two. FolderTreeDetails
    /// may be null when the request fails.
    /// </summary>
    public class FolderTreeDetailsList : IResponseData
    {
        /// <summary>
        /// Gets or sets List of FolderTreeDetailsData
        /// </summary>
        public List<FolderTreeDetailsData> FolderTreeDetails { get; set; }

        /// <summary>
        /// Gets or sets FailureCode associated with the error to the client using the API
        /// </summary>
        public string FailureCode { get; set; }

        /// <summary>
        /// Gets or sets Description associated with the FailureCode
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets ErrorCategory associated with the FailureCode
        /// </summary>
        public string ErrorCategory { get; set; }
    }

    /// <summary>
    /// One root folder from the source PC, with its total size in bytes and the entries beneath it.
    /// </summary>
    public class FolderTreeDetailsData
    {
        /// <summary>
        /// Gets or sets RootDirectory in SourcePC
        /// </summary>
        public string RootDirectory { get; set; }

        /// <summary>
        /// Gets or sets the SizeInBytes with root folder
        /// </summary>
        public long SizeInBytes { get; set; }

        /// <summary>
        /// Gets or sets Folder details inside RootFolder 
        /// </summary>
        public List<FolderTreeDetails> FolderDetails { get; set; }
    }

    /// <summary>
    /// A single entry under a root folder. It carries either a Folder or a File name, plus its size
    /// in bytes and whether it is hidden.
    /// </summary>
    public class FolderTreeDetails
    {
        /// <summary>
        /// Gets or sets Folder details inside RootFolder
        /// </summary>        
        public string Folder { get; set; }

        /// <summary>
        /// Gets or sets File details inside RootFolder
        /// </summary>
        public string File { get; set; }

        /// <summary>
        /// Gets or sets files or folder size in bytes
        /// </summary>        
        public long SizeInBytes { get; set; }

        /// <summary>
        /// Gets or sets whether folder or file is hidden or not         
        /// </summary>
        public bool Hidden { get; set; }
    }
}
