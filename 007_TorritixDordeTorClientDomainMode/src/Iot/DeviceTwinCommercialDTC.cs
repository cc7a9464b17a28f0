using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel.Iot
{
    /// <summary>
    /// This class is use to collect remote command meta data
    /// </summary>
    public sealed class DtcRemoteActions
    {
        /// <summary>
        /// Gets or sets the Configuration information list.
        /// </summary>
        public List<KeyValuePair<string, string>> Config { get; set; }

        /// <summary>
        /// Gets or sets the guid command data.
        /// </summary>
        public List<RemoteCommandInfo> commands { get; set; }

    }

    /// <summary>
    /// The DTC class represents an Graph Query to find future command parameters.
    /// </summary>
    [Serializable]
    public class DtcGraphQlQuery
    {
        /// <summary>
        /// The query field contains the query to be send to DCS server.
        /// </summary>
        public string query { get; set; }
    }

    /// <summary>
    /// The DTC  class represents an Response for Dtc Query.
    /// </summary>
    [Serializable]
    public class CommercialDtcResponseData
    {
        /// <summary>
        /// The Data field contains the remote action messages.
        /// </summary>
        public RemoteActionMessages data { get; set; }
    }

    /// <summary>
    /// Wrapper whose property name must match the field returned by the GraphQL remote action
    /// query.
    /// </summary>
    [Serializable]
    public class RemoteActionMessages
    {
        /// <summary>
        /// The messagesList field handles the response.
        /// </summary>
        public List<DtcCommandInfo> getRemoteActionMessages { get; set; }
    }

    /// <summary>
    /// A single remote action returned by the DTC query, with its parameters and run options.
    /// </summary>
    [Serializable]
    public class DtcCommandInfo
    {
        public RemoteScanCommand cmd { get; set; }

        public string messageId { get; set; }

        /// <summary>
        /// Only this member is PascalCase, so it binds to "Params" exactly unless the serializer is
        /// set to match names case-insensitively.
        /// </summary>
        public List<string> Params { get; set; }

        /// <summary>
        /// The config field contains the command configuration.
        /// </summary>
        public DtcConfig config { get; set; }
    }

    /// <summary>
    /// Per-command run options sent together with a DTC command.
    /// </summary>
    [Serializable]
    public class DtcConfig
    {
        public bool retry { get; set; }

        public bool sendProgress { get; set; }

        /// <summary>
        /// Numeric timeout; the unit is set by the sender and no range is enforced here.
        /// </summary>
        public int timeout { get; set; }

    }
}
