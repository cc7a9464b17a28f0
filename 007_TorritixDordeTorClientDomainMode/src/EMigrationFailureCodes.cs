namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum for migration failure codes
/// </summary>
public enum EMigrationFailureCodes
{
    // Not found on any network
    No_Device_Found = 2500,

    // Network changed while widget is attempting to connect (ExecuteTransferProcedure)
    Network_Changed = 2497,

    /// <summary>
    /// Codes are explicit and do not follow declaration order, so new members need their own unused
    /// value.
    /// </summary>
    Unable_To_Bind_Network_Interface = 2466,

    // Peer client on old pc found local port is in use by migration client.
    Discovery_Port_In_Use = 2467,

    // Meaning new pc didn't receive UDP respond even after retries, This will mostly happen if network connection is lost.
    Connection_To_Peer_Device_Lost = 2499,

    // Failed to parse user accounts xml file.
    Unable_To_Fetch_User_Settings_Information = 2600,

    // Failed to parse the Zip file that contains all the file - folder paths.
    Unable_To_Gather_Folder_Contents = 2957,

    // Failed to create endpoint record in Torritix Self Backed Service(DSBS)
    Failed_To_Create_Remote_Configuration = 2965,

    // Default Catch for unexpected errors
    Default_Catch_For_Unexpected_Errors = 2468,

    // Debug upload failure, Unknown error occured.
    Unknown_Error_Occurred = 2969,

    // Failed to enter data into App runnning table.
    Failed_To_Add_Entry_In_MigrationStatus_Table = 2973,

    /// <summary>
    /// Uses 2974 between 2973 and 2975.
    /// </summary>
    Failed_To_Audit_MigrationStatus_For_MigrationId = 2974,

    /// <summary>
    /// Uses 2975.
    /// </summary>
    Failed_To_Update_MigrationStatus_For_MigrationId = 2975,

    // This error will arise post reimage in cases such as system not ready for specific key.
    System_Specific_key_Changed = 2977,

    // Failure to fetch untis registry.
    Failed_To_Fetch_User_Accounts = 2489,

    // Generic exception / A specific case where an account/profile read had a null reference.
    Fetching_Migration_Information_Failed = 2601,

    /// <summary>
    /// Uses 2602.
    /// </summary>
    Drive_Mapping_Failed = 2602,

    // Migration configuration file received from the QuickPrep could not be read.
    Unable_To_Fetch_FolderTreeDetails = 2606,

    // Failure to recalculate space in PayLoad.
    Unable_To_Fetch_Recalculate_Space_Information = 2607,

    // Driver not running as admin to fetch details of all the network interfaces.
    Failed_To_Get_Network_Information = 2460,

    /// <summary>
    /// Uses 2206, which sits next to 2207 lower in this list.
    /// </summary>
    Migration_Stopped_On_Old_Pc = 2206,

    /// <summary>
    /// Uses 2100, which sits next to 2101 and 2102 lower in this list.
    /// </summary>
    DefaultError = 2100,

    /// <summary>
    /// Old-PC and new-PC battery events use different codes, 2461 and 2465.
    /// </summary>
    Battery_Critical_Event_Old_Pc = 2461,

    /// <summary>
    /// Uses 2465.
    /// </summary>
    Battery_Critical_Event_New_Pc = 2465,

    /// <summary>
    /// Uses 2502.
    /// </summary>
    Pairing_Canceled = 2502,

    /// <summary>
    /// The old PC uses 2506 and the new PC 2505, the reverse of declaration order.
    /// </summary>
    Network_Disconnected_Event_Old_Pc = 2506,

    /// <summary>
    /// Uses 2505.
    /// </summary>
    Network_Disconnected_Event_New_Pc = 2505,

    /// <summary>
    /// Uses 2609.
    /// </summary>
    Unable_To_Calculate_Estimated_Transfer_Time = 2609,

    /// <summary>
    /// Uses 2485.
    /// </summary>
    Could_Not_Fetch_Locale_Information = 2485,

    /// <summary>
    /// Uses 2498.
    /// </summary>
    Firewall_Inbound_Connections_have_been_blocked = 2498,

    // Generic exception, Failed to fetch information from Old PC.
    Unable_To_Gather_Information_From_OldPC = 2604,

    // RClone Binaries not signed
    Attempt_To_Use_Unsigned_rcloneexe = 2959,

    // Everything Utility Binaries not signed
    Attempt_To_use_unsigned_Everything_Utility = 2960,

    // Migration Status Display Binaries not signed
    Attempt_To_Use_Unsignedexe = 2962,

    // Failed hash validation checks done before widget launches Rclone.
    Attempt_To_Use_File_With_Invalidhash = 2964,

    // Migration client could not find the re-usable drivers directory that contains rclone.exe.
    File_Doesnt_Exist = 2970,

    // Failed to initialize the local db.
    Failed_To_Initialize_The_LocalDB = 2971,

    // Failed to enter version info into the local db.
    Version_Table_Of_LocalDB_Is_Corrupted = 2972,

    /// <summary>
    /// Uses 2482.
    /// </summary>
    System_Is_Not_Connected_To_Any_Network = 2482,

    // Access denied to Program Data
    Access_Deined_Error = 2952,

    /// <summary>
    /// Uses 9999, far outside the other codes; default 0 still matches no member.
    /// </summary>
    Undefined = 9999,

    /// <summary>
    /// Uses 2508.
    /// </summary>
    Could_Not_Close_Applications = 2508,

    // DordeTor failed to pair as Client UI/RemediationService could not start FileChannelServer.
    Start_FileChannelServer_Failed = 2967,

    // Raised for users when quickprep is in progress on the other pc while the current pc has migration entitlement.
    Erace_Process_On_Other_PC_Started = 2207,

    // Failure Reported Back From New PC.
    Critical_ErrorOccurred_After_Migration = 2101,

    //Failed to connect to the network, User would have lost connectivity before Migration process could be initiated.
    Network_ErrorOccurred_After_Migration = 2102,

    // Reciever/Sender did not lose connectivity only network changed.
    Source_And_Target_Network_Reconnected = 2507,

    // Did not get assembly versions 
    Executing_Assembly_Versions_Do_Not_Match = 2701,
    /// <summary>
    /// Uses 2702, following 2701 above.
    /// </summary>
    DordeTor_Version_Is_Older = 2702
}
