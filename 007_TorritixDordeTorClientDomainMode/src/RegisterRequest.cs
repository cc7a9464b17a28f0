/*
 * Plain serializable data for a registration request, carrying two contacts, an access token and
 * two flags.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    [Serializable]
    public class RegisterRequest
    {
        public CustomerContact PrimaryContact { get; set; }

        public CustomerContact SecondaryContact { get; set; }

        public string AccessToken { get; set; }

        public bool IsAnonymous { get; set; }

        public bool IsForce { get; set; }
    }
}
