/*
 * Hooks a Visio document retriever into the host by registering one VisioRetriever instance as
 * IDocumentRetreiver when constructed.
 */
using Finkit.ManicTime.Shared.Plugins;
using ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking;

namespace Plugins.Visio
{
    [Plugin()]
    public class PluginRegistrator
    {
        public PluginRegistrator(IServiceRegistry serviceRegistry)
        {
            serviceRegistry.RegisterInstance<IDocumentRetreiver>(new VisioRetriever());

        }
    }
}
