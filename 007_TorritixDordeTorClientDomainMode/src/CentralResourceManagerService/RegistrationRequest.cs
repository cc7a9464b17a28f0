/*
 * Holds registration input: token, NTP value, public key exponent and modulus, identifiers,
 * symmetric key, version and device hash, plus two bool flags that stay false unless set.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel.CentralResourceManagerService
{
    public class RegistrationRequest
    {
        public string JWTToken { get; set; }
        public string NtpValue { get; set; }
        public string PublicKeyExponent { get; set; }
        public string PublicKeyModulus { get; set; }
        public string RegistrationId { get; set; }
        public string SAOPMInstanceUniqueId { get; set; }
        public string Symmetrickey { get; set; }
        public string Version { get; set; }

       public string DeviceHash { get; set; }

       public bool EnableConnectivity { get; set; }

       public bool CanOverrideExistingCrm { get; set; }
    }
}
