using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.Common.Interfaces;
using Torritix.TrustedDevice.SecureEventLog.Constants;
using Torritix.TrustedDevice.SecureEventLog.Interfaces;

namespace Torritix.TrustedDevice.SecureEventLog
{
    /// <summary>
    /// This class implements a base class for any other file types to log in an event log folder.
    /// </summary>
    public partial class ControlledFile : IControlledFile, IDisposable
    {
        /// <summary>
        /// Path name to the associated log file
        /// </summary>
        protected string _filename;

        /// <summary>
        /// Mode to access this log file (see FileMode)
        /// </summary>
        protected FileMode _mode;

        /// <summary>
        /// Access rules to apply to the file when it is opened (see FileAccess)
        /// </summary>
        protected FileAccess _access;

        /// <summary>
        /// Internal instance of a FileStream instance to access the file.
        /// </summary>
        protected FileStream _fileStream;

        /// <summary>
        /// LogManager instance to access the event log.
        /// </summary>
        protected ILogManager _manager;

        #region Interop
        /// <summary>
        /// API Call to perform a DeviceIOControl call.
        /// </summary>
        /// <param name="hDevice">Device handle.</param>
        /// <param name="dwIoControlCode">I/O Control Code</param>
        /// <param name="lpInBuffer">Pointer to the input buffer.</param>
        /// <param name="nInBufferSize">Size of the input buffer.</param>
        /// <param name="lpOutBuffer">Pointer to the output buffer.</param>
        /// <param name="nOutBufferSize">Size of the output buffer.</param>
        /// <param name="lpBytesReturned">Bytes returned in the output buffer.</param>
        /// <param name="lpOverlapped">Not used.</param>
        /// <returns>true if the call succeeded, false otherwise.</returns>
        [DllImport("kernel32.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool DeviceIoControl(Microsoft.Win32.SafeHandles.SafeFileHandle hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize, IntPtr lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, IntPtr lpOverlapped);
        #endregion

        /// <summary>
        /// Default constructor for a ControlledFile instance.
        /// </summary>
        public ControlledFile() { }

        /// <summary>
        /// Set the manager for this file.
        /// </summary>
        /// <param name="manager">SecureEventLog Manager instance.</param>
        public void SetManager(ILogManager manager)
        {
            _manager = manager;
        }

        /// <summary>
        /// Open an instance of this file using the stashed familial values.
        /// </summary>
        public void Open()
        {
            Open(_filename, _mode, _access);
        }

        /// <summary>
        /// Open the inherited named log.
        /// This function is virtual as it is used in inheritance.
        /// </summary>
        /// <param name="logName">Name of a log to be open (do not include ".dtdsel" or ".driver" extensions)</param>
        public virtual void Open(string logName)
        {
            // Read-only open of an existing file. FileMode.Open throws if the file is absent.
            Open(logName, FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        /// Close an open instance of this file object.
        /// </summary>
        public void Close()
        {
            // Safe to call when nothing is open. Setting null is how Ioctl detects a closed file.
            _fileStream?.Dispose();
            _fileStream = null;
        }

        /// <summary>
        /// Execute a IOCTL operation for a driver.
        /// </summary>
        /// <param name="code">code of the IOCTL to execute</param>
        /// <param name="inObject">optional in buffer, may be null</param>
        /// <param name="outObject">optional out buffer, may be null</param>
        /// <param name="inOffset">offset within in buffer</param>
        /// <param name="inCount">maximum number of bytes to use in the in buffer</param>
        /// <param name="outOffset">offset within out buffer</param>
        /// <param name="outCount">maximum number of bytes to return in the out buffer</param>
        /// <returns>Unsigned integer value indicating the return state of the DeviceIoControl call.</returns>
        public uint Ioctl(uint code, object inObject, object outObject, int inOffset, int inCount, int outOffset, int outCount)
        {
            uint ret = 0;

            // Records whether this call opened the device, so the finally block closes only a
            // handle it opened and leaves a caller's open stream as it was.
            bool closeDevice = false;

            // open the device file if it is not already open
            if (_fileStream == null)
            {
                // Reopens with the stashed _filename, _mode and _access, so these must be set
                // before Ioctl runs on a closed file.
                Open();
                closeDevice = true;
            }

            try
            {
                int nInSize = 0;
                int nOutSize = 0;
                byte[] outBuffer = null;

                using (MarshalPointer inBuffer = new MarshalPointer())
                {
                    using (MarshalPointer nativeOutBuffer = new MarshalPointer())
                    {
                        if (inObject != null)
                        {
                            if (inObject.GetType().Equals(typeof(byte[])))
                            {
                                byte[] tin = (byte[])inObject;

                                nInSize = tin.Length;

                                // Clamp to inCount: a 16-byte array with inCount 8 sends 8 bytes
                                // starting at inOffset. inOffset plus the clamped size must stay
                                // within the array, or Marshal.Copy throws.
                                if (inCount < nInSize)
                                {
                                    nInSize = inCount;
                                }

                                inBuffer.Handle = Marshal.AllocHGlobal(nInSize);
                                Marshal.Copy(tin, inOffset, inBuffer.Handle, nInSize);
                            }
                            else if (inObject.GetType().Equals(typeof(string)))
                            {
                                // Strings are sent as UTF-16 with no terminator, and inCount is
                                // not applied. For example, "AB" becomes 4 bytes. inOffset still
                                // indexes the encoded bytes.
                                byte[] tin = Encoding.Unicode.GetBytes((string)inObject);
                                nInSize = tin.Length;
                                inBuffer.Handle = Marshal.AllocHGlobal(nInSize);
                                Marshal.Copy(tin, inOffset, inBuffer.Handle, nInSize);
                            }
                            else
                            {
                                // Any other object is marshalled whole as a structure, so offsets
                                // and counts do not apply.
                                inOffset = 0;
                                nInSize = Marshal.SizeOf(inObject);
                                inBuffer.Handle = Marshal.AllocHGlobal(nInSize);
                                Marshal.StructureToPtr(inObject, inBuffer.Handle, false);
                            }
                        }

                        if (outObject != null)
                        {
                            if (outObject.GetType().Equals(typeof(byte[])))
                            {
                                outBuffer = (byte[])outObject;

                                nOutSize = outBuffer.Length;

                                // Same clamp as the input side. outCount limits how many bytes the
                                // driver may write.
                                if (outCount < nOutSize)
                                {
                                    nOutSize = outCount;
                                }
                            }
                            else
                            {
                                // A non-array output is read back as one whole structure, so its
                                // full marshalled size is offered.
                                outOffset = 0;
                                nOutSize = Marshal.SizeOf(outObject);
                            }

                            nativeOutBuffer.Handle = Marshal.AllocHGlobal(nOutSize);
                        }

                        try
                        {
                            if (DriverStandIn != null ? DriverStandIn(_fileStream.Name, code, inBuffer.Handle, (uint)nInSize, nativeOutBuffer.Handle, (uint)nOutSize, out ret)
                                : DeviceIoControl(_fileStream.SafeFileHandle, code, inBuffer.Handle, (uint)nInSize, nativeOutBuffer.Handle, (uint)nOutSize, out ret, IntPtr.Zero))
                            {
                                if (outObject != null)
                                {
                                    // Cap the driver's reported count at the buffer size, so the
                                    // copy never reads past the allocated block.
                                    if (ret > nOutSize)
                                    {
                                        ret = (uint)nOutSize;
                                    }

                                    if (outBuffer != null)
                                    {
                                        // Bytes land at outOffset, so outOffset plus the returned
                                        // count must fit in the array.
                                        Marshal.Copy(nativeOutBuffer.Handle, outBuffer, outOffset, (int)ret);
                                    }
                                    else
                                    {
                                        // This fills the existing outObject in place. It must be a
                                        // class with sequential or explicit layout, since a boxed
                                        // struct cannot receive the result.
                                        Marshal.PtrToStructure(nativeOutBuffer.Handle, outObject);
                                    }
                                }
                            }
                            else
                            {
                                // Read the Win32 error straight after the failed call, before
                                // logging can change it.
                                int lastError = Marshal.GetLastWin32Error();
                                // _manager must be set through SetManager before Ioctl is called.
                                // LogHelper may be null.
                                _manager.LogHelper?.LogError($"DeviceIoControl for 0x{code:x} failed: {lastError}");
                                throw new SecureEventLogIOCTLException(lastError);
                            }
                        }
                        catch (SecureEventLogIOCTLException)
                        {
                            // Rethrow the driver failure as is, so the generic handler below does
                            // not log it a second time.
                            throw;
                        }
                        catch (Exception ex)
                        {
                            _manager.LogHelper?.LogError("Caught an exception in DeviceIoControl: " + ex.Message);
                            throw;
                        }
                    }
                }

            }
            catch (SecureEventLogIOCTLException)
            {
                // Same as the inner rethrow: the driver error was already logged where it was
                // raised.
                throw;
            }
            catch (Exception ex)
            {
                _manager.LogHelper?.LogError("Caught an exception pinning: " + ex.Message);
                throw;
            }
            finally
            {
                if (closeDevice)
                {
                    Close();
                }
            }

            // Byte count reported by the driver. It is capped to the output size only when an out
            // object is given.
            return ret;
        }

        #region IDisposable Support
        /// <summary>
        /// Internal flag indicating that this object has been disposed.
        /// </summary>
        private bool _disposedValue = false;

        /// <summary>
        /// Protected Dispose method, as per Microsoft IDisposable support.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    if (_fileStream != null)
                    {
                        _fileStream.Dispose();
                        _fileStream = null;
                        _manager = null;
                    }
                }
                // Set even when disposing is false, so later Dispose calls do nothing.
                _disposedValue = true;
            }
        }

        /// <summary>
        /// Public Dispose method, as per Microsoft IDisposable support.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
