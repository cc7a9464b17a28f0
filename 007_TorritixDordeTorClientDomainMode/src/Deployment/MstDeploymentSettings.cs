using System;

namespace Torritix.DordeTor.Client.DomainModel.Deployment
{
    /// <summary>
    /// Deployment settings pushed by group policy (decrypted from the policy's registry key): the
    /// settings the installer's MST status codes name.
    /// </summary>
    [Serializable]
    public class MstDeploymentSettings
    {
        public Proxy Proxy { get; set; }

        public string SymmetricKey { get; set; }

        public string DeviceGroupName { get; set; }
    }
}
