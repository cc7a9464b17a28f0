/*
 * A ServicePolicyException for quota responses, passing the service's status code and message to
 * the base constructor.
 */
using System;

namespace Torritix.Pla.LogFile.Capture.SDK.Exceptions
{
    [Serializable]
    public class QuotaManagementException : ServicePolicyException
    {
        public QuotaManagementException()
        {
        }

        public QuotaManagementException(String code, String message)
         : base(code, message)
        {
        }
    }
}
