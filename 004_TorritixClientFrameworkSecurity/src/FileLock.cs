using System;
using System.IO;
using Torritix.Client.Framework.Security.Interfaces;
using Microsoft.Win32.SafeHandles;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// Holds a file open through a FileStream so the chosen share mode keeps other handles out; the
/// lock lasts exactly as long as that stream stays open.
/// </summary>
public class FileLock : IFileLock
{
   private readonly object _fileSyncObject = new();
   private FileStream? _file;

   /// <summary>
   ///    Gets the filepath of the <see cref="FileLock" /> object.
   /// </summary>
   public string Filepath { get; }

   /// <summary>
   ///    Gets the locked state of the file. Returns true if the file is currently locked.
   /// </summary>
   public bool Locked => _file != null;

   /// <summary>
   /// Gets the <see cref="SafeFileHandle"/> object for the underlying file stream.
   /// Returns: null if the file is not currently locked.
   /// </summary>
   public SafeFileHandle? FileHandle => _file?.SafeFileHandle;

   [Obsolete(
      "Starting December 2021, this constructor has been deprecated as it lacks proper path validation. Please use FileLock(string filepath, PathCheckOption pathCheckOptions, bool lockNow = false, IFileLockOptions lockOptions = null) instead.")]
   public FileLock(string filepath, bool lockNow = false, IFileLockOptions lockOptions = null)
   {
      if (filepath == null)
      {
         throw new ArgumentNullException(nameof(filepath), $"{nameof(filepath)} cannot be null");
      }

      if (string.IsNullOrWhiteSpace(filepath))
      {
         throw new ArgumentException($"{nameof(filepath)} is not a valid path", nameof(filepath));
      }

      Filepath = filepath;

      if (lockNow)
      {
         Lock(lockOptions ?? DefaultFileLockOptions);
      }
   }

   public FileLock(
      string filepath,
      PathCheckOption pathCheckOptions,
      bool lockNow = false,
      IFileLockOptions lockOptions = null)
   {
      // Path validation happens before any assignment, so an instance is never built with a
      // rejected path.
      var checkCode = PathHelper.ValidateFilePath(filepath, pathCheckOptions);
      if (checkCode != PathCheckErrorCodes.SUCCESS)
      {
         throw new ArgumentException(
            $"{nameof(filepath)} is not a valid path. Received the following " +
            $"error code while validating: {checkCode}", nameof(filepath));
      }

      Filepath = filepath;

      if (lockNow)
      {
         Lock(lockOptions ?? DefaultFileLockOptions);
      }
   }

   /// <summary>
   ///    Locks the file with default <see cref="IFileLockOptions" />
   /// </summary>
   public void Lock()
   {
      Lock(DefaultFileLockOptions);
   }

   /// <summary>
   ///    Locks the file with parameterized <see cref="IFileLockOptions" />
   /// </summary>
   /// <param name="lockOptions">The options to use when completing the lock</param>
   public void Lock(IFileLockOptions lockOptions)
   {
      if (lockOptions == null)
      {
         throw new ArgumentNullException(nameof(lockOptions), $"{nameof(lockOptions)} cannot be null");
      }

      // The Locked check and the assignment run under one monitor, so concurrent callers never
      // open two streams for the same instance.
      lock (_fileSyncObject)
      {
         // Locking an already locked instance is a no-op, even when the options differ from the
         // ones originally used.
         if (Locked)
         {
            return;
         }

         try
         {
            // FileMode.Open requires the file to already exist; a missing file surfaces as the
            // wrapped IOException.
            _file = new FileStream(Filepath, FileMode.Open, lockOptions.FileAccess, lockOptions.FileShare);
         }
         catch (Exception ex)
         {
            throw new IOException($"Failed to lock file: '{Filepath}'", ex);
         }
      }
   }

   /// <summary>
   ///    Unlocks the file.
   /// </summary>
   public void Unlock()
   {
      lock (_fileSyncObject)
      {
         if (!Locked)
         {
            return;
         }

         try
         {
            // The field is cleared only after Dispose succeeds, so a failed unlock still reports
            // the file as locked.
            _file.Dispose();
            _file = null;
         }
         catch (Exception ex)
         {
            throw new IOException($"Failed to unlock file: '{Filepath}'", ex);
         }
      }
   }

   public void Dispose()
   {
      Dispose(true);
      GC.SuppressFinalize(this);
   }

   private static readonly FileLockOptions DefaultFileLockOptions = new FileLockOptions();

   protected virtual void Dispose(bool disposing)
   {
      if (!disposing)
      {
         return;
      }

      // Unlock failures are swallowed so that disposing never throws; the stream is then released
      // directly below as a fallback.
      try
      {
         Unlock();
      }
      catch (Exception)
      {
      }

      _file?.Dispose();
      _file = null;
   }
}
