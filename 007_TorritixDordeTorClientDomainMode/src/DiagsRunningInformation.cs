/*
 * Describes the state of a diagnostics run as nested data. DiagsRunningInformation groups
 * completed tests and running tests per device with the script summary, and it implements
 * IResponseData so it can be passed where that response type is expected. The classes hold no
 * logic; the tree goes from device entries to their tests, then to results, tips and events.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public class DiagsRunningInformation : IResponseData
    {
        public List<TestsCompleted> TestsCompleted { get; set; }
        public List<TestsRunning> TestsRunning { get; set; }
        public DiagResultScript Scripts { get; set; }
    }

    public class Tip
    {
        public string HTML { get; set; }
    }

    public class Results
    {
        public string Result { get; set; }

        public string ResultKey { get; set; }

        public List<Tip> Tips { get; set; }

        public string CustomerErrorCode { get; set; }
    }

    public class Test
    {
        public string Name { get; set; }

        public string Key { get; set; }

        public int Duration { get; set; }

        public int PassCount { get; set; }

        public List<Results> Results { get; set; }

        /// <summary>
        /// PassProgress and Progress share the PassProgress type, each holding a Max and a Current
        /// count, for example Current 2 of Max 5.
        /// </summary>
        public PassProgress PassProgress { get; set; }

        public PassProgress Progress { get; set; }
    }

    /// <summary>
    /// Wraps a single Test with a device description; the device lists in TestsRunning hold Test
    /// items directly and do not use this class.
    /// </summary>
    public class TestRunning
    {
        public string DeviceDescription { get; set; }
        public Test Test { get; set; }
    }

    public class TestsCompleted
    {
        public string DeviceID { get; set; }

        public string Result { get; set; }

        public string ResultKey { get; set; }

        public string DeviceName { get; set; }

        public string DeviceDescription { get; set; }

        public List<TestCompletes> Tests { get; set; }
    }

    public class TestCompletes
    {
        public int Duration { get; set; }

        public string Name { get; set; }

        public string Key { get; set; }

        public string Result { get; set; }

        public string ResultKey { get; set; }

        /// <summary>
        /// Uses the Tips class, with key, title, type and content, not the single-field Tip class
        /// that Results uses.
        /// </summary>
        public List<Tips> Tips { get; set; }

        public List<Events> Events { get; set; }

        public string CustomerErrorCode { get; set; }
    }

    public class PassProgress
    {
        public int Max { get; set; }
        public int Current { get; set; }
    }

    public class TestsRunning
    {
        public string DeviceID { get; set; }

        public string DeviceName { get; set; }

        public string DeviceDescription { get; set; }

        public List<Test> Tests { get; set; }
    }

    public class DiagResultScript
    {
        public string Start { get; set; }

        public int Duration { get; set; }

        public string Result { get; set; }

        public string ResultKey { get; set; }

        public string FullResultsLocation { get; set; }
    }

    public class Tips
    {
        public string Key { get; set; }

        public string Title { get; set; }

        public string Type { get; set; }

        public string Content { get; set; }

        public string ContextEx { get; set; }

    }

    /// <summary>
    /// An event can carry its own list of Tips, separate from the Tips on the test that owns the
    /// event.
    /// </summary>
    public class Events
    {
        public string Key { get; set; }

        public string EventCode { get; set; }

        public string Type { get; set; }

        public string Message { get; set; }

        public List<Tips> Tips { get; set; }
    }
}
