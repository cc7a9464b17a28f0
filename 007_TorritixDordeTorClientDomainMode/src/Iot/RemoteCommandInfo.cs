using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel.Iot
{
    /// <summary>
    /// One remote command received from the portal, with its parameters and run options.
    /// </summary>
    [Serializable]
    public class RemoteCommandInfo
    {
        public RemoteScanCommand cmd { get; set; }

        public string messageId { get; set; }

        public List<string> Params { get; set; }

        public DtcConfig config { get; set; }
    }
}
