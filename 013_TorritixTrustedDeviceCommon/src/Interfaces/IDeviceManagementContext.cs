/*
 * Disposable device management session: re-registers with optional tenant values, yields an
 * authorization string, and exposes agent, tenant and certificate identity.
 */
using System;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IDeviceManagementContext : IDisposable
    {
        void Reregister(string tenantName = null, string tenantApiKey = null, string tenantId = null);
        string GetAuthorizationString();
        void SetTokenSignatureDetails(string signingAlgorithm, string authenticationSource);
        string AgentId { get; }
        string TenantId { get; }
        string TenantCertificate { get; }
    }
}
