/*
 * Contract to create and validate a web request for a given URL.
 */
namespace Torritix.DordeTor.Client.SecurityHelper
{
	public interface IRequestHelper
    {
        public bool CreateValidateWebRequest(string url);
    }
}
