/*
 * Lists sixteen named keys with fixed integer values from 0 to 15, with no gaps in the numbering.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
	public enum ERegistryKey
	{
		/// <summary>
		/// Because every value is set explicitly, reordering members leaves their numbers
		/// unchanged.
		/// </summary>
		MstPresent = 0,
		IsClientProcessSignatureValidated = 1,
		FirstServiceStart = 2,
		InstallationDateTime = 3,
		IsUpgrade = 4,
		IsEulaAccepted = 5,
		InstallLocation = 6,
		Version = 7,
		Type = 8,
		ProjectType = 9,
		Source = 10,
		FullPackageInstalled = 11,
		TempString = 12,
		TempIV = 13,
		LocalMachine64 = 14,
		MsiSelfHealStartStatus = 15
	}
}
