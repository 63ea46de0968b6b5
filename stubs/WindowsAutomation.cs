// Stand-in for the .NET Framework's UIAutomationTypes, UIAutomationClient and UIAutomationProvider
// assemblies, which have no runtime under Mono: just the types that the declarations use.
namespace System.Windows.Automation
{
    public enum DockPosition { Top, Left, Bottom, Right, Fill, None }

    public enum AutomationElementMode { None, Full }
}

namespace System.Windows.Automation.Provider
{
    public interface IRawElementProviderSimple
    {
        object GetPropertyValue(int propertyId);
    }
}
