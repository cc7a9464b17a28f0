using System.Collections.Concurrent;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Utilities.AddOnUtility;
using Xunit;

namespace Security.Tests.Part012
{
    /// <summary>A table class of an add-on's plug-in; the unit of work below runs its queries.</summary>
    public class AddOnCustomerData
    {
    }

    /// <summary>
    /// A data store as RunSqlCommand finds it by reflection: it records each call per database
    /// and fails a query that contains "FAIL".
    /// </summary>
    public class RecordingUnitOfWork<T>
    {
        public static readonly ConcurrentDictionary<string, List<string>> Calls = new();

        private readonly List<string> _calls;

        public RecordingUnitOfWork(string dbName, bool readOnly)
        {
            _calls = Calls.GetOrAdd(dbName + "|" + typeof(T).Name, _ => new List<string>());
        }

        public void BeginTransaction() => _calls.Add("begin");

        public bool RunSqlQuery(string query)
        {
            _calls.Add(query);
            return !query.Contains("FAIL");
        }

        public (bool, List<object>) ReadDbSilently(string query)
        {
            _calls.Add(query);
            return (!query.Contains("FAIL"), new List<object> { "row" });
        }

        public void CommitTransaction() => _calls.Add("commit");

        public void RollbackTransaction() => _calls.Add("rollback");
    }

    public class AddOnDatabaseTests
    {
        private static readonly string TableName = typeof(AddOnCustomerData).FullName;

        [Fact]
        public void DbUpdate_CommitsAllQueriesInOneTransactionOrRollsBackAtTheFirstFailure()
        {
            Assert.True(ScriptUtilityProvider.ProcessDordeTorDbUpdate(DordeTorDB.CentralDataStore, new[] { "A", "B" }, GetType(), TableName, typeof(RecordingUnitOfWork<>)));
            Assert.False(ScriptUtilityProvider.ProcessDordeTorDbUpdate(DordeTorDB.NotificationManager, new[] { "A", "FAIL", "C" }, GetType(), TableName, typeof(RecordingUnitOfWork<>)));

            Assert.Equal(new[] { "begin", "A", "B", "commit" }, RecordingUnitOfWork<AddOnCustomerData>.Calls["CentralDataStore.db|AddOnCustomerData"]);
            Assert.Equal(new[] { "begin", "A", "FAIL", "rollback" }, RecordingUnitOfWork<AddOnCustomerData>.Calls["NotificationManager.db|AddOnCustomerData"]);
            Assert.False(ScriptUtilityProvider.ProcessDordeTorDbUpdate(DordeTorDB.PolicyDataStore, new[] { "A" }, GetType(), "No.Such.Table", typeof(RecordingUnitOfWork<>)));
        }

        [Fact]
        public void DbRead_GivesTheRowsOrNothingWhenTheReadFails()
        {
            Assert.Equal(new object[] { "row" }, ScriptUtilityProvider.ProcessDordeTorDbRead(DordeTorDB.PolicyDataStore, "SELECT 1", GetType(), TableName, typeof(RecordingUnitOfWork<>)));
            Assert.Empty(ScriptUtilityProvider.ProcessDordeTorDbRead(DordeTorDB.PolicyDataStore, "FAIL", GetType(), TableName, typeof(RecordingUnitOfWork<>)));
            Assert.Empty(ScriptUtilityProvider.ProcessDordeTorDbRead(DordeTorDB.PolicyDataStore, "SELECT 1", null, TableName, typeof(RecordingUnitOfWork<>)));
        }
    }
}
