using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32.SafeHandles;
using Torritix.Client.Framework.Security.Interfaces;


#pragma warning disable CA1418 // Valid platforms differ from valid platforms of type

namespace Torritix.Client.Framework.Security;

/// <summary>
/// Path helper class for miscellaneous path related functions.
/// </summary>
public static class PathHelper
{
    /// <summary>
    /// Size of the reparse buffer header (tag, data length and reserved field); it is added to the
    /// struct size so the output buffer has room for the header as well as the data.
    /// </summary>
    private const int ReparseHeaderSize = 8;
    /// <summary>
    /// FSCTL_GET_REPARSE_POINT control code for DeviceIoControl; the call fails for a target that
    /// is not a reparse point, and the code then treats the target as having no reparse tag.
    /// </summary>
    private const int FsctlGetReparsePoint = 0x000900a8;

    /// <summary>
    /// Access and flag values passed to CreateFile. Backup semantics is required to open a
    /// directory handle, and open-reparse-point opens the link itself rather than the target it
    /// points to.
    /// </summary>
    public const uint GenericRead = 0x80000000;
    public const uint FileFlagBackupSemantics = 0x02000000;
    public const uint FileFlagOpenReparsePoint = 0x00200000;
    /// <summary>
    /// Reparse tags compared against the ReparseTag field: the mount point tag covers both
    /// junctions and volume mount points, and the symlink tag covers symbolic links.
    /// </summary>
    public const uint IoReparseTagMountPoint = 0xA0000003;
    public const uint IoReparseTagSymlink = 0xA000000C;
    public const uint ErrorNotReparsePoint = 4390;

    /// <summary>
    /// Valid path check options bit flags
    /// </summary>
    private const PathCheckOption validPathCheckOptions =
        PathCheckOption.IgnoreInvalidCharacterCheck
        | PathCheckOption.IgnorePathDoesNotExistCheck
        | PathCheckOption.IgnoreIsDirectoryCheck
        | PathCheckOption.IgnoreIsAbsoluteCheck
        | PathCheckOption.IgnoreIsNotCanonicalCheck
        | PathCheckOption.IgnorePathContainsQuotationCheck;

    /// <summary>
    /// Valid redirection check options bit flags
    /// </summary>
    private const RedirectionCheckOption validRedirectionCheckOptions =
        RedirectionCheckOption.IgnoreDevicePathCheck
        | RedirectionCheckOption.IgnoreSymbolicLink
        | RedirectionCheckOption.IgnoreHardlink
        | RedirectionCheckOption.IgnoreJunctionMountpoint
        | RedirectionCheckOption.IgnorePathDoesNotExist;

    /// <summary>
    /// Perform a check on the file path provided:
    /// <para>(1) Whether the path is null, empty, or whitespace</para>
    /// <para>(2) Whether the path contains invalid characters.</para>
    /// <para>(3) Whether the path exists.</para>
    /// <para>(4) Whether the path is a file.</para>
    /// </summary>
    /// <param name="path">file path</param>
    /// <returns>instance of <see cref="PathCheckErrorCodes"/> indicating the result</returns>
    public static PathCheckErrorCodes ValidateFilePath(string path)
    {
        return ValidatePath(path, true, PathCheckOption.None);
    }

    /// <summary>
    /// Perform a check on the file path provided according to the check options specified:
    /// <para>(1) Whether the path is null, empty, or whitespace</para>
    /// <para>(2) Whether the path contains invalid characters</para>
    /// <para>(3) Whether the path i an absolute path</para>
    /// <para>(4) Whether the path is in the canonical form, meaning the path has been normalized</para>
    /// <para>(5) Whether the path exists</para>
    /// <para>(6) Whether the path contains quotation marks</para>
    /// </summary>
    /// <param name="path">file path</param>
    /// <param name="options">path check options</param>
    /// <returns>instance of <see cref="PathCheckErrorCodes"/> indicating the result</returns>
    public static PathCheckErrorCodes ValidateFilePath(string path, PathCheckOption options)
    {
        return ValidatePath(path, true, options);
    }

    /// <summary>
    /// Perform a check on the directory path provided:
    /// <para>(1) Whether the path is null, empty, or whitespace</para>
    /// <para>(2) Whether the path contains invalid characters.</para>
    /// <para>(3) Whether the path exists.</para>
    /// <para>(4) Whether the path is a directory.</para>
    /// </summary>
    /// <param name="path">directory path</param>
    /// <returns>instance of <see cref="PathCheckErrorCodes"/> indicating the result</returns>
    public static PathCheckErrorCodes ValidateDirectoryPath(string path)
    {
        return ValidatePath(path, false, PathCheckOption.None);
    }

    /// <summary>
    /// Perform a check on the directory path provided according to the check options specified:
    /// <para>(1) Whether the path is null, empty, or whitespace</para>
    /// <para>(2) Whether the path contains invalid characters</para>
    /// <para>(3) Whether the path i an absolute path</para>
    /// <para>(4) Whether the path is in the canonical form, meaning the path has been normalized</para>
    /// <para>(5) Whether the path exists</para>
    /// <para>(6) Whether the path contains quotation marks</para>
    /// </summary>
    /// <param name="path">directory path</param>
    /// <param name="options">path check options</param>
    /// <returns>instance of <see cref="PathCheckErrorCodes"/> indicating the result</returns>
    public static PathCheckErrorCodes ValidateDirectoryPath(string path, PathCheckOption options)
    {
        return ValidatePath(path, false, options);
    }

    /// <summary>
    /// Shared body of the file and directory overloads. It throws on null or blank input and on
    /// unknown option bits, then returns the first failing check in a fixed order: characters,
    /// rooted, canonical, then existence.
    /// </summary>
    private static PathCheckErrorCodes ValidatePath(string? path, bool isFile, PathCheckOption options)
    {
        if (path == null)
        {
            throw new ArgumentNullException(nameof(path));
        }

        if (string.IsNullOrWhiteSpace(path))
        {
            throw new ArgumentException("Path name cannot be null, empty, or whitespace", nameof(path));
        }

        // Every bit outside the known flags counts as invalid, so a stray or future flag value
        // throws instead of being ignored.
        PathCheckOption invalidPathCheckOptions = ~validPathCheckOptions;

        if ((options & invalidPathCheckOptions) != 0)
        {
            throw new InvalidEnumArgumentException(nameof(options));
        }

        IPathCheckOptions pco = new PathCheckOptions(options);
            
        // Each check below is controlled by its own option, so ignoring one check does not skip
        // the others.
        if (!pco.Contains(PathCheckOption.IgnoreInvalidCharacterCheck))
        {
            // These are wildcard and redirection characters that GetInvalidPathChars does not
            // report on current .NET.
            const string quoteCheck = @"[<>|?*]";

            //Check for invalid path characters and return validation error if found
            char[] invalidChars = Path.GetInvalidPathChars();
            if (path.IndexOfAny(invalidChars) != -1 || Regex.IsMatch(path, quoteCheck))
            {
                return PathCheckErrorCodes.ERROR_PATH_CONTAINS_INVALID_CHARACTER;
            }
        }

        if (!pco.Contains(PathCheckOption.IgnorePathContainsQuotationCheck))
        {
            //Check for quotation and return validation error if found
            if (path.Contains("\""))
            {
                return PathCheckErrorCodes.ERROR_PATH_CONTAINS_INVALID_CHARACTER;
            }
        }

        if (!pco.Contains(PathCheckOption.IgnoreIsAbsoluteCheck))
        {
            //Check if the path is rooted and return error if it is not
            if (!Path.IsPathRooted(path))
            {
                return PathCheckErrorCodes.ERROR_PATH_IS_NOT_ROOTED;
            }
        }

        if (!pco.Contains(PathCheckOption.IgnoreIsNotCanonicalCheck))
        {
            //Check if the path is normalized/canonical and return error if it is not
            if (Path.GetFullPath(path) != path)
            {
                return PathCheckErrorCodes.ERROR_PATH_IS_RELATIVE;
            }
        }

        // For files, only the existence check applies. For directories, the existence check is
        // controlled by IgnoreIsDirectoryCheck, not IgnorePathDoesNotExistCheck.
        if (isFile)
        {
            if (!pco.Contains(PathCheckOption.IgnorePathDoesNotExistCheck))
            {
                //Check if the provided file exists and return error if it does not
                if (!File.Exists(path)) 
                {
                    return PathCheckErrorCodes.ERROR_FILE_DOES_NOT_EXIST;
                }
            }
        }
        else
        {
            if (!pco.Contains(PathCheckOption.IgnoreIsDirectoryCheck))
            {
                //Check if the provided directory exists and return error if it does not
                if (!Directory.Exists(path))
                {
                    return PathCheckErrorCodes.ERROR_DIRECTORY_DOES_NOT_EXIST;
                }
            }
        }

        return PathCheckErrorCodes.SUCCESS;
    }

    /// <summary>
    ///     Wrapper function to check allowed file path for redirection.
    ///     This wrapper function allows for abbreviated calling of the actual path redirection check method
    /// </summary>
    /// <param name="filePath">file path</param>
    /// <returns>instance of <see cref="PathRedirectionReturn"/> indicating the result</returns>
    public static PathRedirectionReturn CheckPathRedirection(string filePath)
    {
        // The short overloads default to IgnorePathDoesNotExist, so a missing target still has its
        // existing ancestors checked.
        return CheckPathRedirection(filePath, nativeInterop: null, RedirectionCheckOption.IgnorePathDoesNotExist);
    }

    /// <summary>
    ///     Wrapper function to check allowed file path for redirection.
    ///     This wrapper function allows for abbreviated calling of the actual path redirection check method
    /// </summary>
    /// <param name="filePath">file path</param>
    /// <param name="traceSource">trace source for tracing</param>
    /// <returns>instance of <see cref="PathRedirectionReturn"/> indicating the result</returns>
    public static PathRedirectionReturn CheckPathRedirection(string filePath, TraceSource? traceSource)
    {
        return CheckPathRedirection(filePath, nativeInterop: null, RedirectionCheckOption.IgnorePathDoesNotExist, traceSource);
    }

    /// <summary>
    ///     Wrapper function to check allowed file path for redirection.
    ///     This wrapper function allows for abbreviated calling of the actual path redirection check method
    /// </summary>
    /// <param name="filePath">file path</param>
    /// <param name="nativeInterop">DI class for native Win32 API methods</param>
    /// <returns>instance of <see cref="PathRedirectionReturn"/> indicating the result</returns>
    public static PathRedirectionReturn CheckPathRedirection(string filePath, INativeInterop? nativeInterop)
    {
        return CheckPathRedirection(filePath, nativeInterop, RedirectionCheckOption.IgnorePathDoesNotExist);
    }

    /// <summary>
    ///     Wrapper function to check allowed file path for redirection.
    ///     This wrapper function allows for abbreviated calling of the actual path redirection check method
    /// </summary>
    /// <param name="filePath">file path</param>
    /// <param name="nativeInterop">DI class for native Win32 API methods</param>
    /// <param name="traceSource">trace source for tracing</param>
    /// <returns>instance of <see cref="PathRedirectionReturn"/> indicating the result</returns>
    public static PathRedirectionReturn CheckPathRedirection(string filePath, INativeInterop? nativeInterop, TraceSource? traceSource)
    {
        return CheckPathRedirection(filePath, nativeInterop, RedirectionCheckOption.IgnorePathDoesNotExist, traceSource);
    }

    /// <summary>
    ///     Wrapper function to check allowed file path for redirection.
    ///     This wrapper function allows for abbreviated calling of the actual path redirection check method
    /// </summary>
    /// <param name="filePath">file path</param>
    /// <param name="nativeInterop">DI class for native Win32 API methods</param>
    /// <param name="options">redirection check option</param>
    /// <returns>instance of <see cref="PathRedirectionReturn"/> indicating the result</returns>
    public static PathRedirectionReturn CheckPathRedirection(string filePath, INativeInterop? nativeInterop, RedirectionCheckOption options)
    {
        return CheckPathRedirection(filePath, nativeInterop, options, null);
    }

    /// <summary>
    ///     Check for path redirection such as Symbolic links (Symlinks), Junctions, and Hardlinks or device paths using the
    ///     filepath provided.
    /// </summary>
    /// <param name="filePath">file path</param>
    /// <param name="nativeInterop">DI class for native Win32 API methods</param>
    /// <param name="options">redirection check option</param>
    /// <param name="traceSource">trace source for tracing</param>
    /// <returns>instance of <see cref="PathRedirectionReturn"/> indicating the result</returns>
    public static PathRedirectionReturn CheckPathRedirection(string? filePath, INativeInterop? nativeInterop, RedirectionCheckOption options, TraceSource? traceSource)
    {
        if (filePath == null)
        {
            throw new ArgumentNullException(nameof(filePath));
        }

        if (string.IsNullOrWhiteSpace(filePath))
        {
            throw new ArgumentException("Path name cannot be null, empty, or whitespace", nameof(filePath));
        }

        RedirectionCheckOption invalidRedirectionCheckOptions = ~validRedirectionCheckOptions;

        if ((options & invalidRedirectionCheckOptions) != 0)
        {
            throw new InvalidEnumArgumentException(nameof(options));
        }

        // A null interop falls back to the real Win32 wrapper, and tests can pass a substitute
        // instead.
        nativeInterop ??= new NativeInteropWrapper();

        IRedirectionCheckOptions rco = new RedirectionCheckOptions(options);

        PathRedirectionReturn returnValue = PathRedirectionReturn.PathIsNormal;

        // Ignoring the device path check skips that check alone; links, junctions and hardlinks
        // on the path and its parents are still checked.
        if (rco.Contains(RedirectionCheckOption.IgnoreDevicePathCheck))
        {
            traceSource?.TraceEvent(TraceEventType.Information, 0, $"CheckPathRedirection - received a RedirectionCheckOption of IgnoreDevicePathCheck for {filePath}. Continuing to check for redirection...");
        }

        // A path that does not exist has no handle to inspect, so only its parent folders can be
        // checked.
        if (!File.Exists(filePath) && !Directory.Exists(filePath))
        {
            if (rco.Contains(RedirectionCheckOption.IgnorePathDoesNotExist))
            {
                traceSource?.TraceEvent(TraceEventType.Information, 0, $"CheckPathRedirection - {filePath} does not exist but received a RedirectionCheckOption of IgnorePathDoesNotExist. Continuing to check the parent folder(s) for redirection...");
                return CheckParentFolderRedirection(filePath, nativeInterop, rco, traceSource);
            }

            return PathRedirectionReturn.PathDoesNotExist;
        }

        try
        {
            // The handle is opened on the link itself, not its target, so the reparse tag read
            // below belongs to this path.
            using (SafeFileHandle handle = nativeInterop.CreateFileWrapper(filePath, PathHelper.GenericRead,
                FileShare.ReadWrite, IntPtr.Zero, FileMode.Open,
                PathHelper.FileFlagOpenReparsePoint | PathHelper.FileFlagBackupSemantics, IntPtr.Zero))
            {
                if (handle == null)
                {
                    throw new InvalidFileHandleException($"Received a null file handle while trying to access {filePath}");
                }

                if (handle.IsInvalid)
                {
                    throw new InvalidFileHandleException($"Received an invalid file handle while trying to access {filePath}");
                }

                // Worked example: if the struct marshals to N bytes, N + 8 bytes are allocated,
                // since DeviceIoControl writes the header in front of the data.
                int outBufferSize = Marshal.SizeOf(typeof(ReparseDataBuffer)) + ReparseHeaderSize;
                nint outBuffer = Marshal.AllocHGlobal(outBufferSize);

                try
                {
                    //Use deviceiocontrol to check for reparse point buffer
                    if (nativeInterop.DeviceIoControlWrapper(handle, FsctlGetReparsePoint, IntPtr.Zero, 0, outBuffer,
                            (uint)outBufferSize, out _, IntPtr.Zero))
                    {
                        ReparseDataBuffer lpOutBuffer = new();
                        lpOutBuffer =
                            (ReparseDataBuffer)Marshal.PtrToStructure(outBuffer, lpOutBuffer.GetType())!;
                        if (lpOutBuffer.ReparseTag == PathHelper.IoReparseTagSymlink)
                        {
                            //check if symbolic link/symlink detected
                            if (rco.Contains(RedirectionCheckOption.IgnoreSymbolicLink))
                            {
                                traceSource?.TraceEvent(TraceEventType.Information, 0, $"CheckPathRedirection - Symbolic link detected at {filePath} but received a RedirectionCheckOption of IgnoreSymbolicLink. Continuing to check for redirection on the parent folders...");
                                // An ignored link stops the checks on this path at once, so a
                                // hardlink count on the path itself is not examined.
                                return CheckParentFolderRedirection(filePath, nativeInterop, rco, traceSource);
                            }
                            traceSource?.TraceEvent(TraceEventType.Information, 0, $"CheckPathRedirection - Symbolic link detected at {filePath}");
                            returnValue = PathRedirectionReturn.SymbolicLinkDetected;
                        }
                        else if (lpOutBuffer.ReparseTag == PathHelper.IoReparseTagMountPoint)
                        {
                            //check if junction/mountpoint detected
                            if (rco.Contains(RedirectionCheckOption.IgnoreJunctionMountpoint))
                            {
                                traceSource?.TraceEvent(TraceEventType.Information, 0, $"CheckPathRedirection - Junction/Mountpoint detected at {filePath} but received a RedirectionCheckOption of IgnoreJunctionMountpoint. Continuing to check for redirection on the parent folders...");
                                return CheckParentFolderRedirection(filePath, nativeInterop, rco, traceSource);
                            }
                            traceSource?.TraceEvent(TraceEventType.Information, 0, $"CheckPathRedirection - Junction/Mountpoint detected at {filePath}");
                            returnValue = PathRedirectionReturn.JunctionMountpointDetected;
                        }
                    }

                    // A detected reparse point is reported without also checking the hardlink
                    // count.
                    if (returnValue == PathRedirectionReturn.JunctionMountpointDetected || returnValue == PathRedirectionReturn.SymbolicLinkDetected)
                    {
                        return returnValue;
                    }

                    //check if hardlink detected
                    int numberOfLinks = 0;
                    if (nativeInterop.GetFileInformationByHandleWrapper(handle, out ByHandleFileInformation objByteHandleFileInfo))
                    {
                        numberOfLinks = (int)objByteHandleFileInfo.NumberOfLinks;
                    }

                    // A link count of 1 is the normal case. Directories and failed queries also
                    // leave the count at 1 or less.
                    if (numberOfLinks > 1)
                    {
                        if (rco.Contains(RedirectionCheckOption.IgnoreHardlink))
                        {
                            traceSource?.TraceEvent(TraceEventType.Information, 0, $"CheckPathRedirection - Hardlink detected at {filePath} but received RedirectionCheckOption of IgnoreHardlink. Continuing to check for redirection on the parent folders...");
                        }
                        else
                        {
                            string[] linkPaths = GetFileLinks(filePath, nativeInterop);

                            //exclude 'filepath' arg from the linkPaths array so that it is not returned in the sequence.
                            linkPaths = Array.FindAll(linkPaths, s => s != filePath);

                            string joinedPaths = string.Join(", ", linkPaths);

                            traceSource?.TraceEvent(TraceEventType.Information, 0, $"CheckPathRedirection - Hardlink detected at {filePath} - The following paths are linked to the file: {joinedPaths}");

                            returnValue = PathRedirectionReturn.HardLinkDetected;
                        }
                    }

                    if (returnValue == PathRedirectionReturn.HardLinkDetected)
                    {
                        return returnValue;
                    }

                    //we should not be getting this far at this point if either a reparse point or a hardlink was detected...
                    returnValue = PathRedirectionReturn.PathIsNormal;
                }
                finally
                {
                    Marshal.FreeHGlobal(outBuffer);
                }
            }

            // The parent folders are checked only after the handle and buffer above have been
            // released.
            if (returnValue == PathRedirectionReturn.PathIsNormal)
            {
                return CheckParentFolderRedirection(filePath, nativeInterop, rco, traceSource);
            }
        }
        catch (ArgumentNullException)
        {
            throw;
        }
        catch (ArgumentException)
        {
            throw;
        }
        catch (InvalidFileHandleException)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw new PathCheckRedirectionException("CheckPathRedirection - Received exception while attempting to check for path redirection", ex);
        }

        return returnValue;
    }

    /// <summary>
    /// Check for path redirection of the parent folders of the provided path
    /// </summary>
    /// <param name="filePath">file or folder path</param>
    /// <param name="nativeInterop">DI class for native Win32 API methods</param>
    /// <param name="redirectionCheckOptions">redirection check option</param>
    /// <param name="traceSource">trace source for tracing</param>
    /// <returns>instance of <see cref="PathRedirectionReturn"/> indicating the result</returns>
    private static PathRedirectionReturn CheckParentFolderRedirection(string filePath, INativeInterop? nativeInterop, IRedirectionCheckOptions? redirectionCheckOptions, TraceSource? traceSource)
    {
        if (filePath == null)
        {
            throw new ArgumentNullException(nameof(filePath));
        }

        if (string.IsNullOrWhiteSpace(filePath) || string.IsNullOrEmpty(filePath))
        {
            throw new ArgumentException("Path name cannot be empty", nameof(filePath));
        }

        if (redirectionCheckOptions == null)
        {
            throw new ArgumentNullException(nameof(redirectionCheckOptions));
        }

        nativeInterop ??= new NativeInteropWrapper();

        PathRedirectionReturn returnValue = PathRedirectionReturn.PathIsNormal;
        // GetParent returns null for a root such as "C:\", so a root has no ancestors to check.
        DirectoryInfo? parentFolder = Directory.GetParent(filePath);
        if (parentFolder == null)
        {
            return PathRedirectionReturn.PathIsNormal;
        }

        try
        {
            while (returnValue != PathRedirectionReturn.SymbolicLinkDetected &&
                    returnValue != PathRedirectionReturn.JunctionMountpointDetected &&
                    parentFolder != null)
            {
                if (!Directory.Exists(parentFolder.FullName))
                {
                    // With the option set, a missing ancestor is skipped and the walk moves up to
                    // the next level.
                    if (redirectionCheckOptions.Contains(RedirectionCheckOption.IgnorePathDoesNotExist))
                    {
                        parentFolder = Directory.GetParent(parentFolder.FullName);
                        continue;
                    }

                    return PathRedirectionReturn.PathDoesNotExist;
                }

                //Check Reparse status on all parent folders

                using (SafeFileHandle handle = nativeInterop.CreateFileWrapper(parentFolder.FullName,
                    PathHelper.GenericRead, FileShare.ReadWrite, IntPtr.Zero, FileMode.Open,
                    PathHelper.FileFlagOpenReparsePoint | PathHelper.FileFlagBackupSemantics, IntPtr.Zero))
                {
                    if (handle == null)
                    {
                        throw new InvalidFileHandleException($"Received a null file handle while trying to access parent folder {parentFolder.FullName}");
                    }

                    if (handle.IsInvalid)
                    {
                        throw new InvalidFileHandleException($"Received an invalid file handle while trying to access parent folder {parentFolder.FullName}");
                    }

                    int outBufferSize = Marshal.SizeOf(typeof(ReparseDataBuffer)) + ReparseHeaderSize;
                    nint outBuffer = Marshal.AllocHGlobal(outBufferSize);

                    try
                    {
                        if (nativeInterop.DeviceIoControlWrapper(handle, FsctlGetReparsePoint, IntPtr.Zero, 0, outBuffer,
                                (uint)outBufferSize, out _, IntPtr.Zero))
                        {
                            var lpOutBuffer = new ReparseDataBuffer();
                            lpOutBuffer = (ReparseDataBuffer)Marshal.PtrToStructure(outBuffer, lpOutBuffer.GetType())!;
                            if (lpOutBuffer.ReparseTag == IoReparseTagSymlink)
                            {
                                if (redirectionCheckOptions.Contains(RedirectionCheckOption.IgnoreSymbolicLink))
                                {
                                    // The trace messages name the original path rather than the
                                    // parent folder where the tag was found.
                                    traceSource?.TraceEvent(TraceEventType.Information, 0, $"CheckPathRedirection - Symbolic link detected at {filePath} but received a RedirectionCheckOption of IgnoreSymbolicLink. Continuing to check for redirection on the parent folders...");
                                }
                                else
                                {
                                    traceSource?.TraceEvent(TraceEventType.Information, 0, $"CheckPathRedirection - Symbolic link detected at {filePath}");
                                    returnValue = PathRedirectionReturn.SymbolicLinkDetected;
                                }
                            }
                            
                            // The tags are mutually exclusive, so at most one of these two
                            // branches ever runs for a folder.
                            if(lpOutBuffer.ReparseTag == IoReparseTagMountPoint)
                            {
                                if (redirectionCheckOptions.Contains(RedirectionCheckOption.IgnoreJunctionMountpoint))
                                {
                                    traceSource?.TraceEvent(TraceEventType.Information, 0, $"CheckPathRedirection - Junction/Mountpoint detected at {filePath} but received a RedirectionCheckOption of IgnoreJunctionMountpoint. Continuing to check for redirection on the parent folders...");
                                }
                                else
                                {
                                    traceSource?.TraceEvent(TraceEventType.Information, 0, $"CheckPathRedirection - Junction/Mountpoint detected at {filePath}");
                                    returnValue = PathRedirectionReturn.JunctionMountpointDetected;
                                }
                            }
                        }
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(outBuffer);
                    }
                }
                
                // The walk advances after the handle is disposed, so only one folder handle is
                // open at a time.
                parentFolder = Directory.GetParent(parentFolder.FullName);
            }

            return returnValue;
        }
        catch (InvalidFileHandleException)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw new PathCheckRedirectionException("Received exception while attempting to check for path redirection of the following path " + filePath, ex);
        }
    }

    /// <summary>
    /// Retrieves a collection containing the set of paths linked all NTFS file links in an NTFS volume
    ///
    /// Since a file may contain more than one path in the form or Hardlinks, it is difficult to determine 
    /// which path is the original path versus a Hardlink? A collection containing all of those paths is 
    /// returned so that higher level determinations of the original file may be made.
    ///
    /// This function supports NTFS Volumes only
    /// </summary>
    /// <param name="filepath">file path</param>
    /// <param name="nativeInterop">DI class for native Win32 API methods</param>
    /// <returns>array of the paths linked to the file</returns>
    private static string[] GetFileLinks(string filepath, INativeInterop nativeInterop)
    {
        List<string> links = new List<string>();

        IntPtr findHandle = IntPtr.Zero;

        try
        {
            // Fixed buffer of 256 characters. A name longer than that makes the API call fail,
            // which ends the enumeration early.
            UInt32 sizeBuffer = 256;

            StringBuilder sbVolumeName = new StringBuilder(256);

            nativeInterop.GetVolumePathNameWrapper(filepath, sbVolumeName, sizeBuffer);

            // Example:   \\\\?\\C:\\
            string volumeRootPath = sbVolumeName.ToString();

            sbVolumeName.Length = 0;

            sizeBuffer = 256;

            findHandle = nativeInterop.FindFirstFileNameWWrapper(filepath, 0, ref sizeBuffer, sbVolumeName);

            // INVALID_HANDLE_VALUE (-1) means no names could be listed, and an empty array is
            // returned.
            if (findHandle != new IntPtr(-1))
            {
                do
                {
                    StringBuilder fullLinkName = new StringBuilder(volumeRootPath, 256);
                    // Joining the root, which ends in a backslash, to a name that starts with one
                    // produces a doubled separator, which this collapses.
                    fullLinkName = fullLinkName.Append(sbVolumeName.ToString()).Replace("\\\\", "\\");

                    links.Add(fullLinkName.ToString());

                    sbVolumeName.Length = 0;

                    sizeBuffer = 256;
                } while (nativeInterop.FindNextFileNameWWrapper(findHandle, ref sizeBuffer, sbVolumeName));

                nativeInterop.FindCloseWrapper(findHandle);
                // Zeroing the handle stops the finally block from closing it a second time.
                findHandle = IntPtr.Zero;

                return links.ToArray();
            }

            return new string[] { };
        }
        catch (Exception)
        {
            throw;
        }
        finally
        {
            if (findHandle != IntPtr.Zero && findHandle != new IntPtr(-1))
            {
                nativeInterop.FindCloseWrapper(findHandle);
            }
        }
    }
}
