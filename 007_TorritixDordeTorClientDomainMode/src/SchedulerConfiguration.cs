/*
 * Settings for a scheduler trigger, combining one primary condition and a list of secondary
 * conditions with time, event and disk parameters.
 */
using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    public class SchedulerConfiguration
    {
        public PrimaryTriggerCondition PrimaryTriggerCondition { get; set; }

        public List<SecondaryTriggerCondition> SecondaryTriggerConditions { get; set; }

        public int TimeIntervalInMinutes { get; set; }

        public DateTime TimeOfTheDay { get; set; }

        public string EventSource { get; set; }

        public int EventId { get; set; }

        /// <summary>
        /// The two random bounds are separate ints, and nothing checks that the lower does not
        /// exceed the upper.
        /// </summary>
        public int LowerRandomNumberInDay { get; set; }
        public int UpperRandomNumberInDay { get; set; }
        public DayOfWeek DayOfWeek { get; set; }

        public int DayOfMonth { get; set; }

        public int DiskSpace { get; set; }
    }
}
