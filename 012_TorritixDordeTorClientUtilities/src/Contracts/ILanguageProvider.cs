using Torritix.DordeTor.Client.DomainModel;

namespace Torritix.DordeTor.Client.Utilities.Contracts
{
    /// <summary>
    /// The UI language and its culture.
    /// </summary>
    public interface ILanguageProvider
    {
        LanguageDetails GetLanguageDetails();

        string GetCulture(string language);
    }
}
