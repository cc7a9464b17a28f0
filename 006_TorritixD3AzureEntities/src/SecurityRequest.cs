using System.Collections.Specialized;
using System.Linq;

namespace Torritix.D3.Azure.Entities
{
    public class SecurityRequest : ISecurityRequest
    {
        public SecurityRequest()
        {

        }

        public string Entropy { get; set; }
        public string ClientID { get; set; }

        /// <summary>
        /// Gets a value indicating whether the Entropy is valid.
        /// </summary>
        public virtual bool IsValidEntropy => !string.IsNullOrWhiteSpace(this.Entropy);

        /// <summary>
        /// Gets a value indicating whether the ClientID is valid.
        /// </summary>
        public virtual bool IsValidClientID => !string.IsNullOrWhiteSpace(this.ClientID);

        /// <summary>
        /// Performs conversion from <see cref="T:SecurityRequest" /> to <see cref="T:NameValueCollection" />.
        /// </summary>
        public virtual NameValueCollection ToNameValueCollection()
        {
            // Keys are the literal property names; a null property becomes a null value under its
            // key rather than being skipped.
            return new NameValueCollection()
    {
      {
        "Entropy",
        this.Entropy
      },
      {
        "ClientID",
        this.ClientID
      }
    };
        }

        public override string ToString()
        {
            return string.Format("Entropy: {0}, ClientID: {1}", this.Entropy, this.ClientID);
        }
    }
}
