 /*
  * Data contract holding two URLs; each DataMember name matches its JsonPropertyName, so
  * DataContractSerializer and System.Text.Json read and write the same keys.
  */
 using System.Runtime.Serialization; 
using System.Text.Json.Serialization;

 namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Represents all Data Sanitization Info.
    /// </summary>    
    [DataContract]
    public class DataSanitizationInfo
    {
        /// <summary>
        /// The wire key comes from the attributes, so renaming this property in C# leaves
        /// serialized data unchanged.
        /// </summary>
        [DataMember(Name = "packageUrl", Order = 1)]
        [JsonPropertyName("packageUrl")]
        public string SanitizationPackageUrl
        {
            get;
            set;
        }

        [DataMember(Name = "learnMoreUrl", Order = 2)]
        [JsonPropertyName("learnMoreUrl")]
        public string LearnMoreNotificationUrl
        {
            get;
            set;
        }
    }
}
