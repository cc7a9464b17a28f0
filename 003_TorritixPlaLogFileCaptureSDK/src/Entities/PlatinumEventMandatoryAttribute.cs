using System;

namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    /// <summary>
    /// Marks a Platinum event property that the event must carry.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PlatinumEventMandatoryAttribute : Attribute
    {
    }
}
