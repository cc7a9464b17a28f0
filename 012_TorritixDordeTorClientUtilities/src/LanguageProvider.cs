using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.Utilities.Contracts;
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Versioning;

namespace Torritix.DordeTor.Client.Utilities
{
    [SupportedOSPlatform("windows")]
    public class LanguageProvider : ILanguageProvider
    {
        private readonly ILogger Logger = LogManager.GetLogger(typeof(LanguageProvider));

        /// <summary>
        /// Gets the configured language and the culture code for that language
        /// </summary>
        /// <returns></returns>
        public LanguageDetails GetLanguageDetails()
        {
            // The language is fixed to en here, so Culture is always chosen from the en entries.
            string language = "en";

            return new LanguageDetails()
            {
                Language = language,
                Culture = GetCulture(language)
            };
        }

        /// <summary>
        /// To get the regional format from the user profile
        /// </summary>
        /// <returns></returns>
        public string GetCulture(string language)
        {
            // Any failure returns an empty culture instead of throwing.
            try
            {
                //It is used for getting the preferred regional format from the user profile.Ex: from Control panel->Clock and Regional->Region
                string userCulture = Convert.ToString(CultureInfo.CurrentUICulture).Split('-')[1];
                //User selected language. Ex:fr-FR language ="fr" 
                var languageDetailValueTillHyphen = ApplicationConstants.DefaultCultureLookup.Where(x => x.Language.Equals(language)).ToArray(); //gets the default culture from the list depending on the Language
                //There are languages which has only one culture so selecting them as default culture
                return languageDetailValueTillHyphen.Any(languageDetail => languageDetail.Culture == userCulture) ? userCulture : languageDetailValueTillHyphen[0].Culture;
            }
            catch (Exception exception)
            {
                Logger.Error("Exception occured while getting culture : " + exception.Message);
                return string.Empty;
            }
        }
    }
}
