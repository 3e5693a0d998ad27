// Stand-in for the host with its SDK, and for Visio: only what the plug-in calls.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Finkit.ManicTime.Common.Win32.COM;
using Finkit.ManicTime.Shared.Plugins;
using ManicTime;
using ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking;

if (args.Length > 2)
	new Visio.Application(args[2]);
foreach (var retriever in Host.Load(Assembly.LoadFrom(args[0])))
{
	var document = retriever.GetDocument(new ApplicationInfo { ProcessName = args[1] });
	Console.WriteLine(document == null ? "no document" : $"{document.DocumentType} {document.DocumentName} {document.DocumentGroupName}");
}

public class Host : IServiceRegistry
{
	readonly ServiceCollection services = new();
	public void RegisterInstance<T>(T instance) => services.AddSingleton(typeof(T), instance);

	public static IEnumerable<IDocumentRetreiver> Load(Assembly plugin)
	{
		var host = new Host();
		foreach (var type in plugin.GetTypes())
		{
			if (type.IsDefined(typeof(PluginAttribute)))
				Activator.CreateInstance(type, host);
			if (typeof(IServiceConfigurator).IsAssignableFrom(type))
				((IServiceConfigurator)Activator.CreateInstance(type)).ConfigureServices(host.services);
		}
		return host.services.BuildServiceProvider().GetServices<IDocumentRetreiver>();
	}
}

namespace Finkit.ManicTime.Shared.Plugins
{
	public class PluginAttribute : Attribute { }
	public interface IServiceRegistry { void RegisterInstance<T>(T instance); }
}

namespace ManicTime { public interface IServiceConfigurator { void ConfigureServices(IServiceCollection services); } }

namespace ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking
{
	public interface IDocumentRetreiver { DocumentInfo GetDocument(ApplicationInfo application); }
	public class ApplicationInfo { public string ProcessName; }
	public class DocumentInfo { public string DocumentName, DocumentGroupName, DocumentType; }
}

namespace ManicTime.Client.Tracker.Win.EventTracking.Publishers.ApplicationTracking.Handlers.DocumentTracking
{
	public enum DocumentCacheOption { CacheDocument }
	public class DocumentRetreiverAttribute : Attribute { public DocumentCacheOption DocumentCacheOption; }
	public abstract class DocumentRetreiverBase : IDocumentRetreiver
	{
		public DocumentInfo GetDocument(ApplicationInfo application) => CheckForProcess(application) ? GetAppropriateDocument() : null;
		protected abstract bool CheckForProcess(ApplicationInfo application);
		protected abstract DocumentInfo GetAppropriateDocument();
	}
}

namespace Finkit.ManicTime.Common.Win32.COM
{
	public static class MarshalEx
	{
		public static readonly Dictionary<string, object> Running = new();
		public static object GetActiveObject(string progId) => Running[progId];
	}
	public static class ReflectionDynamicWrapperExtension { public static dynamic ToDynamic(object target) => target; }
}

namespace Visio
{
	public record Window(string DocumentName);
	public class Application
	{
		public Window ActiveWindow;
		public Application(string documentName)
		{
			ActiveWindow = new(documentName);
			MarshalEx.Running["Visio.Application"] = this;
		}
	}
}
