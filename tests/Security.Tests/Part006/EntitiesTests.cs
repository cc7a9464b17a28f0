using Torritix.D3.Azure.Entities;
using Xunit;

namespace Security.Tests.Part006
{
    public class EntitiesTests
    {
        [Fact]
        public void EndPointInfo_ExpiresAtItsExpiryTime()
        {
            var now = DateTime.UtcNow;
            var live = new EndPointInfo { CreatedUtc = now, ExpiresUtc = now.AddHours(1) };
            var dead = new EndPointInfo { CreatedUtc = now.AddHours(-2), ExpiresUtc = now.AddSeconds(-1) };

            Assert.False(live.HasExpired);
            Assert.True(dead.HasExpired);
            Assert.Equal(TimeSpan.FromHours(1), live.TokenTimeToLive);
        }

        [Fact]
        public void SecurityRequest_BecomesFormFieldsAndChecksItsValues()
        {
            var request = new EndPointInfoRequest { Entropy = "e1", ClientID = " " };

            var fields = request.ToNameValueCollection();

            Assert.Equal("e1", fields["Entropy"]);
            Assert.Equal(" ", fields["ClientID"]);
            Assert.True(request.IsValidEntropy);
            Assert.False(request.IsValidClientID);
        }
    }
}
