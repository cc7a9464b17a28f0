/*
 * Serializable response holding request details, integer progress, error details and a payload
 * typed only by the IResponseData interface.
 */
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    using System;

    [Serializable]
    public class MessageResponse
    {
        public List<RequestDetails> RequestDetails { get; set; }
        public int Progress { get; set; }
        public ErrorDetails ErrorDetails { get; set; }

        public IResponseData ResponseData { get; set; }
    }
}
