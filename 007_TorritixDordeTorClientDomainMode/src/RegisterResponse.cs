/*
 * Serializable registration outcome; IsSuccess and ErrorCode are independent fields, and nothing
 * here keeps them consistent.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    [Serializable]
    public class RegisterResponse
    {
        public string ConnectionString { get; set; }

        public string RegistrationId { get; set; }

        public string ErrorCode { get; set; }

        public bool IsAnonymousRegistration { get; set; }

        public DateTime ModifiedDate { get; set; }

        public bool IsSuccess { get; set; }
    }
}
