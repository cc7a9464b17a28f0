namespace Torritix.DordeTor.Client.DomainModel.Sanitization
{
    /// <summary>
    /// Operations related to the API called in sanitization.
    /// </summary>
    public enum ESanitizationOperation
    {
        /// <summary>
        /// None is zero, so an unset operation reads as None.
        /// </summary>
        None,
        GetSanitizationParameters,    
        CabDownload,
        DccModeChange,
        OsDownload,
        SantizationPreInstall   
    }
}
