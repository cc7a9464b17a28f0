namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum with different values for dss notification due date.
/// </summary>
public enum EDssNotificationRange
{
    /// <summary>
    /// NA is 0, the default for an unset range.
    /// </summary>
    NA,
    /// <summary>
    /// Each name gives its day window in its digits; for example, Day30To14 covers 30 down to 14
    /// days.
    /// </summary>
    Day30To14,
    Day15To0,
    /// <summary>
    /// Later members use Minus in the name for windows on the far side of day 0.
    /// </summary>
    DayMinus1To14,
    DayMinus15To29,
    DayMinus180To365,
    DayMinus365To547,
    DayMinus547To730, // Extended warranty - 730 expiration, Initial Alert - 3 years before 730 expiration
    DayMinus730To913, // Extended warranty - 730 expiration, Expiration alert 3 years after 730 expiration
    DayMinus913To920, // Extended warranty - 730 expiration, Today alert date = 3 years after 730 expiration, 
    DayMinus1095To1102,// Extended warranty - 1095 expiration, Initial Alert - 3 years before 1095 expiration
    DayMinus1095To1275, //Extended warranty - 1095 expiration, Expiration alert 3 years after 1095 expiration
    DayMinus1275To1282 // Extended warranty - 1095 expiration, Today alert date = 3 years after 1095 expiration,
}
