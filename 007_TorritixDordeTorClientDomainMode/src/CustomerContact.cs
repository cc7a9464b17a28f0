using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// This class has all the customer related information
    /// </summary>
    [Serializable]
    public class CustomerContact
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerContact"/> class.
        /// </summary>
        public CustomerContact()
        {
            // Starts with an empty address so callers can fill in its fields without a null check
            // first.
            ShippingAddress = new Address();
            // New contacts are opted in to email by default. Code that builds a contact for
            // someone who opted out must set this to false explicitly.
            SubscribeToEmail = true;
        }

        /// <summary>
        /// Gets or sets customer first name
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets customer last name
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets whether subscrbing to email notification
        /// </summary>
        public bool SubscribeToEmail { get; set; }

        /// <summary>
        /// Gets or sets customer email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets altrenate email
        /// </summary>
        public string AltrenateEmail { get; set; }

        /// <summary>
        /// Gets or sets primary phone number
        /// </summary>
        public string PrimaryNumber { get; set; }

        /// <summary>
        /// Gets or sets altrenate phone number
        /// </summary>
        public string AltrenatePhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets prefered contact method
        /// </summary>
        public string PreferedContactMethod { get; set; }

        /// <summary>
        /// Gets or sets prefered contact time
        /// </summary>
        public string PreferedContactTimeFrame { get; set; }

        /// <summary>
        /// Gets or sets prefered language
        /// </summary>
        public string PreferedLanguage { get; set; }

        /// <summary>
        /// Gets or sets customer shipping address
        /// </summary>
        public Address ShippingAddress { get; set; }

        /// <summary>
        /// Gets or sets contact type
        /// </summary>
        public EContactType ContactType { get; set; }

        /// <summary>
        /// Gets or sets customer ID.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets customer company name
        /// </summary>
        public string CompanyName { get; set; }
    }
}
