using ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking;
using Plugins.Visio;
using Xunit;

public class VisioRetrieverTests
{
	[Fact]
	public void HostLoadGetsVisioRetrieverFromBothRegistrations() =>
		Assert.Equal([typeof(VisioRetriever), typeof(VisioRetriever)], Host.Load(typeof(VisioRetriever).Assembly).Select(retriever => retriever.GetType()));
}
