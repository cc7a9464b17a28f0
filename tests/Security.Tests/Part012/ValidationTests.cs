using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Utilities;
using Xunit;

namespace Security.Tests.Part012
{
    public class ValidationTests
    {
        [Fact]
        public void IsValidAlert_MatchesSourceAndTrapIgnoringCaseAndEventIdsOnlyWhenBothOrNeitherAreGiven()
        {
            Assert.True(ValidationUtility.IsValidAlert("Disk", "41", "T1", "disk", "41", "t1"));
            Assert.True(ValidationUtility.IsValidAlert("Disk", null, "T1", "Disk", "", "T1"));
            Assert.False(ValidationUtility.IsValidAlert("Disk", "41", "T1", "Disk", null, "T1"));
            Assert.False(ValidationUtility.IsValidAlert("Disk", "41", "T1", "Disk", "42", "T1"));
            Assert.False(ValidationUtility.IsValidAlert("Disk", "41", "T1", "Fan", "41", "T1"));
            Assert.True(ValidationUtility.IsValidAutoCaseAlert("Disk", "41", "T1", "Disk", "41", "T1", EAutoCaseType.ANALYTIC));
            Assert.False(ValidationUtility.IsValidAutoCaseAlert("Disk", "41", "T1", "Disk", "41", "T2", EAutoCaseType.NONE));
        }

        [Theory]
        [InlineData(EWarrantyStatus.ProSupport, true, true)]
        [InlineData(EWarrantyStatus.ProSupport, false, false)]
        [InlineData(EWarrantyStatus.EXPIRED, true, false)]
        [InlineData(EWarrantyStatus.UNKNOWN, true, false)]
        [InlineData(EWarrantyStatus.INVALID, true, false)]
        [InlineData(EWarrantyStatus.GLOBAL_NO_AUTH, true, false)]
        public void IsElevatedAccountWithValidWarranty_NeedsAnElevatedAccountAndAWarrantyThatIsNotDenied(EWarrantyStatus status, bool elevated, bool expected)
        {
            Assert.Equal(expected, ValidationUtility.IsElevatedAccountWithValidWarranty(new WarrantyDetails { Status = status, IsElevated = elevated }));
        }

        [Fact]
        public void IsElevatedAccountWithValidWarranty_DeniesMissingAndUnsetWarranties()
        {
            Assert.False(ValidationUtility.IsElevatedAccountWithValidWarranty(null));
            Assert.False(ValidationUtility.IsElevatedAccountWithValidWarranty(new WarrantyDetails { IsElevated = true }));
        }

        [Fact]
        public void IsSystemInMaintenanceMode_HoldsFor24HoursFromTheStamp()
        {
            Assert.True(ValidationUtility.IsSystemInMaintenanceMode(DateTime.Now.AddHours(-23).ToString()));
            Assert.False(ValidationUtility.IsSystemInMaintenanceMode(DateTime.Now.AddHours(-25).ToString()));
            Assert.False(ValidationUtility.IsSystemInMaintenanceMode("not a date"));
            Assert.False(ValidationUtility.IsSystemInMaintenanceMode(null));
        }

        [Fact]
        public void IsJsonValid_TellsWellFormedJsonFiles()
        {
            using var dir = new TempDir();

            Assert.True(ValidationUtility.IsJsonValid(dir.File("good.json", "{\"a\":[1,2]}")));
            Assert.False(ValidationUtility.IsJsonValid(dir.File("bad.json", "{\"a\":")));
            Assert.False(ValidationUtility.IsJsonValid(Path.Combine(dir.Path, "none.json")));
        }
    }
}
