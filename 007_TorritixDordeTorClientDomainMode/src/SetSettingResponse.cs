/*
 * Serializable response data whose only value is a boolean Status.
 */
using System;
namespace Torritix.DordeTor.Client.DomainModel
{
    [Serializable]
    public class SetSettingResponse : IResponseData
    {
        public bool Status { get; set; }
    }
}
