/*
 * Holds one command time as a long value.
 */
namespace Torritix.DordeTor.Client.DomainModel.Sanitization
{
    public class SanitizationParameters
    { 
        public long CommandTime
        { get; set; }
    }
}
