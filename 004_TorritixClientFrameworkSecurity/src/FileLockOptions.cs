/*
 * Holds the FileAccess and FileShare pair used when opening a file to lock it. Every constructor
 * chains to the two-argument one and fills any omitted value with Read.
 */
using System.IO;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security;

public class FileLockOptions : IFileLockOptions
{
   public FileAccess FileAccess { get; set; }

   public FileShare FileShare { get; set; }

   /// <summary>
   /// With Read access and Read sharing, other handles may still open the file for reading while
   /// this one holds it.
   /// </summary>
   public const FileAccess DefaultFileAccess = FileAccess.Read;
   public const FileShare DefaultFileShare = FileShare.Read;

   /// <summary>
   ///    Default constructor.
   /// </summary>
   public FileLockOptions() : this(DefaultFileAccess, DefaultFileShare)
   {
   }

   public FileLockOptions(FileAccess fileAccess) : this(fileAccess, DefaultFileShare)
   {
   }

   public FileLockOptions(FileShare fileShare) : this(DefaultFileAccess, fileShare)
   {
   }

   public FileLockOptions(FileAccess fileAccess, FileShare fileShare)
   {
      FileAccess = fileAccess;
      FileShare = fileShare;
   }
}
