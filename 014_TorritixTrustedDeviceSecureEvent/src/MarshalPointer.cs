using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Torritix.TrustedDevice.SecureEventLog
{
    /// <summary>
    /// Wrapper for a native memory pointer that is released using Marshal.FreeHGlobal()
    /// to ensure no memory leaks
    /// </summary>
    public class MarshalPointer : IDisposable
    {
        public IntPtr Handle { 
            get
            {
                return _handle;
            }
            // Assigning frees whatever pointer is currently held, so the old block is released
            // even if the new value is the same pointer or IntPtr.Zero.
            set
            {
                // close existing
                Close();
                // set new
                _handle = value;
            }
        }
        private IntPtr _handle = IntPtr.Zero;

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="MarshalPointer"/> class.
        /// </summary>
        public MarshalPointer()
        {
            _handle = IntPtr.Zero;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MarshalPointer"/> class.
        /// </summary>
        /// <param name="handle">The native memory pointer.</param>
        public MarshalPointer(IntPtr handle)
        {
            // The wrapper takes ownership of the pointer and frees it on Close or Dispose, so the
            // caller must not free it as well.
            _handle = handle;
        }

        /// <summary>
        /// Closes the handle. Sets the handle to IntPtr.Zero
        /// </summary>
        public void Close()
        {
            // A zero handle means nothing is owned, so Close can be called any number of times and
            // only the first call frees memory.
            if (_handle != IntPtr.Zero)
            {
                // The pointer must come from Marshal.AllocHGlobal or an equivalent allocator; any
                // other kind of memory must not be handed to this wrapper.
                Marshal.FreeHGlobal(_handle);
                _handle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// To detect redundant calls
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Releases unmanaged and optionally managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> release both managed and unmanaged resources; <c>false</c> release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // There is no finalizer, so memory is released only when Dispose or Close is
                // called explicitly.
                if (disposing)
                {
                    if (_handle != IntPtr.Zero)
                    {
                        Close();
                    }
                }

                // Once set, further Dispose calls do nothing, but Close and the Handle setter
                // still work afterwards.
                disposedValue = true;
            }
        }

        /// <summary>
        /// Releases resources used by the <see cref="MarshalPointer" />.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
    }
}
