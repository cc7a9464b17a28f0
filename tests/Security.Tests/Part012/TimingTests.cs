using System.Diagnostics;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Utilities;
using Xunit;

namespace Security.Tests.Part012
{
    public class TimingTests
    {
        [Fact]
        public void MessageTracker_CallsTheTimeOutOfAnUnansweredMessageOnlyAndDropsIt()
        {
            var tracker = new MessageTracker();
            using var timedOut = new ManualResetEventSlim();
            bool answeredTimedOut = false;

            tracker.Register(EMessageTrackerkey.RunHWDiags, () => timedOut.Set(), 1);
            tracker.Register(EMessageTrackerkey.DoEnumeration, () => answeredTimedOut = true, 1);
            tracker.UnRegister(EMessageTrackerkey.DoEnumeration);

            Assert.True(tracker.IsMessageTrackerKeyRegistered(EMessageTrackerkey.RunHWDiags));
            Assert.True(timedOut.Wait(TimeSpan.FromSeconds(30)));
            Assert.False(answeredTimedOut);
            SpinWait.SpinUntil(() => !tracker.IsMessageTrackerKeyRegistered(EMessageTrackerkey.RunHWDiags), TimeSpan.FromSeconds(5));
            Assert.False(tracker.IsMessageTrackerKeyRegistered(EMessageTrackerkey.RunHWDiags));
        }

        [Fact]
        public void MessageTracker_KeepsTheFirstRegistrationAndUnregistersAll()
        {
            var tracker = new MessageTracker();
            tracker.Register(EMessageTrackerkey.RunHWDiags, () => { }, 600);
            tracker.Register(EMessageTrackerkey.RunHWDiags, () => { }, 1);
            tracker.ResetProgress(EMessageTrackerkey.RunHWDiags);

            Assert.True(tracker.IsMessageTrackerKeyRegistered(EMessageTrackerkey.RunHWDiags));
            tracker.UnregisterAll();
            Assert.False(tracker.IsMessageTrackerKeyRegistered(EMessageTrackerkey.RunHWDiags));
        }

        [Fact]
        public void TimerUtility_HandsOutATimerThatElapsesOnce()
        {
            using Torritix.DordeTor.Client.Utilities.ITimer timer = new TimerUtility().CreateTimer();
            int elapsed = 0;
            timer.Interval = 20;
            timer.AutoReset = false;
            timer.Elapsed += (_, _) => Interlocked.Increment(ref elapsed);

            timer.Start();

            Assert.True(SpinWait.SpinUntil(() => elapsed == 1, TimeSpan.FromSeconds(5)));
            Thread.Sleep(100);
            Assert.Equal(1, elapsed);
            Assert.False(timer.Enabled);
        }

        [Fact]
        public void WaitService_BlocksForTheSecondsGivenAndNotForANegativeValue()
        {
            var watch = Stopwatch.StartNew();
            new WaitService().Wait(-5);
            Assert.True(watch.ElapsedMilliseconds < 500);

            new WaitService().Wait(1);
            Assert.True(watch.ElapsedMilliseconds >= 1000);
        }
    }
}
