/*
 * Checks that the Visio plug-in registers its retriever through both paths and that the lookup
 * answers only for the Visio process.
 */
using ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking;
using Plugins.Visio;
using Xunit;

public class VisioRetrieverTests
{
	[Fact]
	public void HostLoadGetsVisioRetrieverFromBothRegistrations() =>
		Assert.Equal([typeof(VisioRetriever), typeof(VisioRetriever)], Host.Load(typeof(VisioRetriever).Assembly).Select(retriever => retriever.GetType()));

	[Fact]
	public void LookupAnswersOnlyVisioEndingInReleaseComObject()
	{
		new Visio.Application("diagrams/Plan.vsdx");
		var retriever = new VisioRetriever();
		Assert.Null(retriever.GetDocument(new ApplicationInfo { ProcessName = "notepad" }));
		Assert.Throws<PlatformNotSupportedException>(() => retriever.GetDocument(new ApplicationInfo { ProcessName = "VISIO" }));
	}
}
