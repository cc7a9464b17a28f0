/*
 * Pairs a version string with a BSOD rate string, both held as plain settable text.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel.DriverUpdate
{
    public class  BsodRateInformation
    {
        public string Version
        {
            get;
            set;
        }
        public string BsodRate
        {
            get;
            set;
        }
    }
}
