using System.Collections.Generic;
using FolderVisualizer.BehaviorPatterns;
using Xunit;

namespace FolderVisualizer.Tests
{
    public class MediatorTests
    {
        [Fact]
        public void AMessageReachesOnlyItsColleaguesInTheOrderTheyRegistered()
        {
            var received = new List<string>();
            var mediator = new Mediator();
            mediator.Register(MediatorMessages.StartScanning, o => received.Add("first " + o));
            mediator.Register(MediatorMessages.Rescan, o => received.Add("rescan " + o));
            mediator.Register(MediatorMessages.StartScanning, o => received.Add("second " + o));

            mediator.NotifyColleagues(MediatorMessages.StartScanning, "C:");
            mediator.NotifyColleagues(MediatorMessages.ViewingChart, "nobody");

            Assert.Equal(new[] { "first C:", "second C:" }, received);
        }
    }
}
