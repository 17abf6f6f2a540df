// Stand-in for Office core's ribbon types (office.dll, namespace Microsoft.Office.Core), written for running
// the add-in here; not Microsoft's library. Office calls the add-in's ribbon through these.
namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public interface IRibbonUI
    {
    }

    public interface IRibbonControl
    {
        object Context { get; }
        string Id { get; }
    }

    /// <summary>The control a host hands to a ribbon callback: its id from the ribbon XML and the window or selection it acts on.</summary>
    public class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id, object context)
        {
            Id = id;
            Context = context;
        }

        public object Context { get; private set; }
        public string Id { get; private set; }
    }
}
