/*
 * Serializable pair of a numeric code and message text.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    [Serializable]
    public class ResponseDetails
    {
        public int Code { get; set; }

        public string Message { get; set; }
    }
}
