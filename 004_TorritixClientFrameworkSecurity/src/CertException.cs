using System;
using System.Runtime.Serialization;

namespace Torritix.Client.Framework.Security
{
	[Serializable]
	public class CertException : Exception
	{
		[NonSerialized]
		public const int DefaultWin32ErrorCode = -2146762485;

		/// <summary>
		/// The code lives in a struct that is not serialized as a field; it travels through the
		/// safe-serialization event instead.
		/// </summary>
		[NonSerialized]
		private CertExceptionState _state;

		public int Win32ErrorCode
		{
			get { return _state._win32ErrorCode; }
			set { _state._win32ErrorCode = value; }
		}

		#region Constructors

		public CertException()
		{
			CommonConstruction(DefaultWin32ErrorCode);
		}

		public CertException(string message) : base(message)
		{
			CommonConstruction(DefaultWin32ErrorCode);
		}

		public CertException(string message, int win32ErrorCode) : base(message)
		{
			CommonConstruction(win32ErrorCode);
		}

		public CertException(string message, Exception innerException) : base(message, innerException)
		{
			CommonConstruction(DefaultWin32ErrorCode);
		}

		public CertException(string message, int win32ErrorCode, Exception innerException) : base(message, innerException)
		{
			CommonConstruction(win32ErrorCode);
		}

		#endregion

		#region Private Function(s)

		private void CommonConstruction(int win32ErrorCode)
		{
			Win32ErrorCode = win32ErrorCode;
			// Registering here in every constructor ensures the code is added to the serialized
			// state; without it a deserialized instance would read zero.
#if NETFRAMEWORK
			// Outside .NET Framework, adding a handler to this event throws PlatformNotSupportedException.
			SerializeObjectState +=
				delegate(object exception, SafeSerializationEventArgs eventArgs)
				{
					eventArgs.AddSerializedState(_state);
				};
#endif
		}

		#endregion

		#region CertExceptionState Structure

		[Serializable]
		struct CertExceptionState : ISafeSerializationData
		{
			public int _win32ErrorCode;

			void ISafeSerializationData.CompleteDeserialization(object deserialized)
			{
				CertException certException = deserialized as CertException;
				if (certException == null)
				{
					// Only a CertException can receive this state.
					throw new ArgumentException("Received unknown type: " + deserialized.GetType().FullName);
				}
				// Copies the stored code back into the rebuilt exception, so Win32ErrorCode
				// matches the value that was serialized.
				certException._state = this;
			}
		}

		#endregion
	}
}
