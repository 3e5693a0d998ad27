/*
 * Reports the document shown in the active window of a running Visio instance. CheckForProcess
 * matches processes named visio in any letter case, and GetAppropriateDocument reads the active
 * window's document name through COM late binding, then releases the application reference.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking;
using ManicTime.Client.Tracker.Win.EventTracking.Publishers.ApplicationTracking.Handlers.DocumentTracking;
using Finkit.ManicTime.Common.Win32.COM;

namespace Plugins.Visio;

[DocumentRetreiver(DocumentCacheOption = DocumentCacheOption.CacheDocument)]
public class VisioRetriever : DocumentRetreiverBase
{
    private readonly Dictionary<string, DocumentInfo> cache = new Dictionary<string, DocumentInfo>();
    const uint RPC_E_SERVERCALL_RETRYLATER = 0x8001010A;

    protected override bool CheckForProcess(ApplicationInfo application)
    {
        return string.Equals(application.ProcessName, "visio", System.StringComparison.OrdinalIgnoreCase);
    }

    protected override DocumentInfo? GetAppropriateDocument()
    {
        dynamic visio = null;
        try
        {
            // Gets the running Visio application object registered under this ProgID.
            visio = MarshalEx.GetActiveObject("Visio.Application");
            dynamic activeWindow = ReflectionDynamicWrapperExtension.ToDynamic(visio).ActiveWindow;
            dynamic documentName = ReflectionDynamicWrapperExtension.ToDynamic(activeWindow).DocumentName;
            // A window without a document name yields no document rather than an empty entry.
            if (string.IsNullOrEmpty(documentName))
                return null;

            return new DocumentInfo
            {
                DocumentGroupName = Path.GetFileName(documentName),
                DocumentName = documentName,
                DocumentType = "Visio document"
            };
        }
        finally
        {
            // The finally block releases the application object on early return and on exceptions
            // too.
            if (visio != null)
                Marshal.ReleaseComObject(visio);
        }
    }
}
