using System;
using System.Diagnostics.CodeAnalysis;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using System.Runtime.InteropServices;

namespace Torritix.DordeTor.Client.SecurityHelper
{
  /// <summary>
  /// Wraps shell32 and User32 calls, so this class works only on Windows.
  /// </summary>
  [ExcludeFromCodeCoverage(Justification = "This is a wrapper class for unmanaged API.")]
	public static class SystemAcceptNotifications
  {
    #region Private

    #region Variables

    /// <summary>
    /// Logger
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetLogger(typeof(SystemAcceptNotifications));

    /// <summary>
    /// S_OK value for the API SHQueryUserNotificationState.
    /// </summary>
    private const Int32 S_OK = 0;

    /// <summary>
    /// Exposed function from shell32.dll
    /// This function will determine whether the current user is present, if
    /// a screen saver is running, or another full-screen application is running. 
    /// </summary>
    /// <param name="userNotificationState">Notification State</param>
    [DllImport("shell32.dll")]
    static extern Int32 SHQueryUserNotificationState(out UserNotificationState userNotificationState);

    /// <summary>
    /// Retrieves the time of the last input event.
    /// </summary>
    /// <param name="plii">last input information structure. This structure receives the tick count of the last input event.</param>
    /// <returns>Returns true if value is non zero.</returns>
    [DllImport("User32.dll")]
    private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);
    #endregion
    #endregion

    #region Public Methods
    /// <summary>
    /// Gets the notification state
    /// </summary>
    /// <returns> User Notification State</returns>
    public static UserNotificationState GetCurrentNotificationState()
    {
      UserNotificationState returnValue;
      Int32 returnCode = SHQueryUserNotificationState(out returnValue);
      // Any HRESULT other than S_OK is reported as NotPresent, so a failed query reads as the user
      // being away.
      if (returnCode != S_OK)
      {
        Logger.Error($"Failed to query unmanaged API SHQueryUserNotificationState. HRESULT = {returnCode}.");
        returnValue = UserNotificationState.NotPresent;
      }
      return returnValue;
    }

    /// <summary>
    /// Calculates the User Idle Time
    /// </summary>
    /// <returns>Returns the Idle Time</returns>
    public static string GetIdleTime()
    {
      Logger.Info("Getting the idle user time");
      LASTINPUTINFO lastInputInfo = new LASTINPUTINFO();
      // The API requires cbSize set to the struct size, 8 bytes, before the call.
      lastInputInfo.cbSize = (uint)Marshal.SizeOf(lastInputInfo);
      // The return value is ignored. If the call fails, dwTime stays 0 and idle time counts from
      // tick 0.
      GetLastInputInfo(ref lastInputInfo);
      // Masking to 31 bits keeps the result non-negative across TickCount wrap. Ticks 5000 and
      // 2000 give 3 seconds. Masked ticks 100 and 2147483600 give (100 - 2147483600) &
      // Int32.MaxValue = 148 ms, i.e. 0 seconds.
      int idleTime = Convert.ToInt32(((Environment.TickCount & Int32.MaxValue) - (lastInputInfo.dwTime & Int32.MaxValue) & Int32.MaxValue) / 1000);
      Logger.Info($"User idle time is  {idleTime}");
      // Whole seconds, as text.
      return idleTime.ToString();
    }
    #endregion



  }
}
