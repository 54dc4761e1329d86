using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System.Collections.Generic;
using Xunit;

namespace Melvirix.AutoWeighingSystem.Tests
{
    public class TankNotifyTests
    {
        [Fact]
        public void ClosingABucketCoverReportsThatBucketOnce()
        {
            var tanks = new TanksNotify();
            var closed = new List<string>();
            tanks.BucketCoverClosed += (channelType, bucketNo, obj) => closed.Add(channelType + "/" + bucketNo);

            tanks.TankNotify_N3_02.BucketLock = true;
            Assert.Empty(closed);
            tanks.TankNotify_N3_02.BucketLock = false;
            tanks.TankNotify_N3_02.BucketLock = false;

            Assert.Equal(new[] { tanks.TankNotify_N3_02.ChannelType + "/" + tanks.TankNotify_N3_02.BucketNo }, closed);
        }
    }
}
