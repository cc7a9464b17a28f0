using System;

namespace Torritix.DordeTor.Client.DomainModel.Deployment
{
    /// <summary>
    /// Deployment settings pushed by group policy (decrypted from the policy's registry key): the
    /// proxy and the symmetric key that the installer's MST status codes name.
    /// </summary>
    [Serializable]
    public class MstDeploymentSettings
    {
        public Proxy Proxy { get; set; }

        public string SymmetricKey { get; set; }
    }
}
