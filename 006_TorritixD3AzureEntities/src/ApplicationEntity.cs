/*
 * Plain data holder pairing an application's numeric ID and name with its key and secret.
 */
using System;

namespace Torritix.D3.Azure.Entities
{
    public class ApplicationEntity
    {
        public int ApplicationId { get; set; }

        public string Name { get; set; }

        public string ApiKey { get; set; }

        public string Secret { get; set; }
    }
}
