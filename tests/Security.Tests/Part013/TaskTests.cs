using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.Common.DataObjects;
using Torritix.TrustedDevice.Common.Interfaces;
using Torritix.TrustedDevice.Common.ProducerConsumer;
using Torritix.TrustedDevice.Common.SubClasses;
using Xunit;
using TaskFactory = Torritix.TrustedDevice.Common.TaskFactory;

namespace Security.Tests.Part013
{
    public class TaskTests
    {
        [Fact]
        public void TaskFactory_RunsContinuesAndCancels()
        {
            var faults = new ConcurrentQueue<Exception>();
            var factory = new TaskFactory(faults.Enqueue);

            var task = factory.StartTask(_ => 20);
            var next = task.ContinueWith((ITaskWrapper<int> t, CancellationToken _) => t.Result + 1, TaskContinuationOptions.None, TaskScheduler.Default);
            Assert.Equal(21, next.Result);
            Assert.True(factory.WaitAll(new[] { factory.StartTask(_ => { }) }, TimeSpan.FromSeconds(10)));

            var blocked = factory.StartTask(token => token.WaitHandle.WaitOne());
            blocked.Cancel();
            Assert.True(SpinWait.SpinUntil(() => blocked.IsCompleted, 10000));
            Assert.Empty(faults);
        }

        [Fact]
        public void FaultedTasksAndContinuations_ReachTheHandler()
        {
            var faults = new BlockingCollection<Exception>();
            var factory = new TaskFactory(faults.Add);

            factory.StartTask<int>(_ => throw new InvalidOperationException("task"));
            Assert.True(faults.TryTake(out var fault, 10000));
            Assert.Contains(((AggregateException)fault).InnerExceptions, e => e.Message == "task");

            // A continuation of a TaskWrapper<T> reports its fault through the handler it was given.
            var task = factory.StartTask(_ => 1);
            task.ContinueWith<int>((ITaskWrapper<int> t, CancellationToken _) => throw new InvalidOperationException("continuation"), TaskContinuationOptions.None, TaskScheduler.Default);
            Assert.True(faults.TryTake(out fault, 10000));
            Assert.Contains(((AggregateException)fault).InnerExceptions, e => e.Message == "continuation");
        }

        [Fact]
        public void Producer_HandsEachItemToEveryConsumer()
        {
            var seen = new ConcurrentBag<string>();
            var producer = new Producer<string>("p");
            var a = new Consumer<string>("a", item => seen.Add("a" + item));
            var b = new Consumer<string>("b", item => throw new InvalidOperationException());
            Assert.True(producer.AddConsumer(a) && producer.AddConsumer(b));
            Assert.False(producer.AddConsumer(a));
            producer.Produce("1");
            producer.RemoveConsumer(a);
            producer.Produce("2");
            Assert.Equal(new[] { "a1" }, seen.ToArray());
        }

        [Fact]
        public void VirtualizingCollection_PagesItsItems()
        {
            var items = Enumerable.Range(0, 25).Select(i => i.ToString()).ToList();
            var collection = new VirtualizingCollection<string>(10, 60000);
            collection.PopulatePages(items);
            Assert.Equal(25, collection.Count);
            Assert.Equal("17", collection[17]);
            Assert.Equal(items.Skip(20), collection.GetNextPagedItems(2));
            Assert.Empty(collection.GetNextPagedItems(3));
            Assert.Equal(items, collection);
            Assert.Throws<NotSupportedException>(() => collection[0] = "x");
        }

        [Fact]
        public void Variant_HoldsOneOfTwoTypes()
        {
            var number = new Variant<int, string>(3);
            var text = new Variant<int, string>("x");
            Assert.Equal("int 3", number.Match(i => "int " + i, s => "string " + s));
            Assert.Equal("string x", text.Match(i => "int " + i, s => "string " + s));
            Assert.Equal(1, text.GetOrTransform(s => s.Length));
            Assert.Equal("3", number.GetOrTransform(i => i.ToString()));
        }

        [Fact]
        public void FsWatcher_ReportsDeletionsAndRenames()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(dir, "a.log"), "a");
            File.WriteAllText(Path.Combine(dir, "b.log"), "b");
            var deleted = new BlockingCollection<string>();
            var renamed = new BlockingCollection<string>();
            using var watcher = new FsWatcher(new LogHelper());
            Assert.Throws<ArgumentException>(() => watcher.StartWatching(dir, "*.log|*.txt", false, null, null));
            watcher.StartWatching(dir, "*.log", false, (_, e) => renamed.Add(e.OldName + ">" + e.Name), (_, e) => deleted.Add(e.Name));

            File.Delete(Path.Combine(dir, "a.log"));
            File.Move(Path.Combine(dir, "b.log"), Path.Combine(dir, "c.log"));
            Assert.True(deleted.TryTake(out var name, 10000));
            Assert.Equal("a.log", name);
            Assert.True(renamed.TryTake(out name, 10000));
            Assert.Equal("b.log>c.log", name);
            watcher.StopWatching();
        }
    }
}
