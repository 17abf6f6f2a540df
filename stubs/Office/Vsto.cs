// Stand-in for the VSTO runtime (Microsoft.Office.Tools, .Outlook, .Ribbon), written for running the add-in here;
// not Microsoft's library. The host (Outlook through the VSTO loader) creates the add-in with a factory and a
// service provider that hands out the host's objects, then calls Load, RequestService and Unload on it.
using System;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools
{
    public interface Factory
    {
        Ribbon.RibbonFactory GetRibbonFactory();
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public interface RibbonFactory
    {
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    public interface Factory : Microsoft.Office.Tools.Factory
    {
    }

    /// <summary>The factory the VSTO loader hands to an Outlook add-in.</summary>
    public class OutlookFactory : Factory, Microsoft.Office.Tools.Ribbon.RibbonFactory
    {
        public Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory()
        {
            return this;
        }
    }

    public abstract class OutlookAddInBase
    {
        private readonly IServiceProvider serviceProvider;

        protected OutlookAddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected virtual void Initialize() { }
        protected virtual void FinishInitialization()
        {
            OnStartup();
        }

        protected virtual void OnStartup()
        {
            if (Startup != null) Startup(this, EventArgs.Empty);
        }

        protected virtual void OnShutdown()
        {
            if (Shutdown != null) Shutdown(this, EventArgs.Empty);
        }

        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return null;
        }

        protected T GetHostItem<T>(Type type, string cookie)
        {
            return (T)serviceProvider.GetService(type);
        }

        // What the VSTO loader calls: load (initialize and start up), ask for the ribbon, unload (shut down).
        public void Load()
        {
            Initialize();
            FinishInitialization();
        }

        public object RequestService(Guid serviceGuid)
        {
            return serviceGuid == typeof(IRibbonExtensibility).GUID ? CreateRibbonExtensibilityObject() : null;
        }

        public void Unload()
        {
            OnShutdown();
        }
    }
}
