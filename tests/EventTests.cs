/*
 * Checks event delivery: which handlers hear property, structure, focus and automation events, how
 * a handler's scope limits what it hears, how removal works, and how proxy factory entries in the
 * mapping replace an element's values. Each Recorder keeps what it heard in order, so one
 * assertion checks both which events came and their order. The proxy tests go through the window's
 * handle 100 and class name "MainWindow".
 */
using System;
using System.Windows.Automation.Provider;
using UIAutomationClient;
using Xunit;
using static UIAutomationClient.TreeScope;

public class EventTests
{
    readonly Application app = new();
    readonly Recorder recorder = new();

    [Fact]
    public void Events()
    {
        var a = app.Automation;
        var window = app.Find("main");
        // The handler lists only 30045, so the Name change two lines below is not heard.
        a.AddPropertyChangedEventHandler(window, TreeScope_Subtree, app.NameRequest(), recorder, new[] { 30045 });
        a.AddStructureChangedEventHandler(window, TreeScope_Subtree, app.NameRequest(), recorder);
        a.AddFocusChangedEventHandler(app.NameRequest(), recorder);
        a.AddAutomationEventHandler(20009, window, TreeScope_Subtree, app.NameRequest(), recorder);
        app.Edit[30045] = "new";
        app.Edit[30005] = "Renamed";
        // The structure event names the added node, not the pane it went into.
        app.Pane.Add(new Node { [30005] = "Added" });
        app.Find("ok").SetFocus();
        ((IUIAutomationInvokePattern)app.Find("ok").GetCurrentPattern(10000)).Invoke();
        // One line per event, in the order raised: value change, child added, focus, invoke.
        Assert.Equal(new[] { "30045 Edit new", "StructureChangeType_ChildAdded Added", "focus OK", "20009 OK" }, recorder.Heard);

        a.RemovePropertyChangedEventHandler(window, recorder);
        a.RemoveFocusChangedEventHandler(recorder);
        // This removal names OK, not the window the handler was added on, so the handler stays and
        // hears the second Invoke below.
        a.RemoveAutomationEventHandler(20009, app.Find("ok"), recorder);
        app.Edit[30045] = "newer";
        app.Find("edit").SetFocus();
        ((IUIAutomationInvokePattern)app.Find("ok").GetCurrentPattern(10000)).Invoke();
        a.RemoveAllEventHandlers();
        app.Pane.Remove(app.Ok);
        // After the removals only that Invoke adds a line: the value and focus changes go unheard,
        // and RemoveAllEventHandlers runs before the child is removed, so that is never heard
        // either; 4 + 1 = 5.
        Assert.Equal(5, recorder.Heard.Count);
        Assert.Equal("20009 OK", recorder.Heard[4]);
    }

    [Fact]
    public void TheScopeOfAHandlerDecidesWhichChangesItHears()
    {
        var a = app.Automation;
        var element = new Recorder();
        var children = new Recorder();
        // A null property list makes each handler hear every property.
        a.AddPropertyChangedEventHandler(app.Find("pane"), TreeScope_Element, app.NameRequest(), element, null);
        a.AddPropertyChangedEventHandler(app.Find("main"), TreeScope_Children, app.NameRequest(), children, null);
        a.AddPropertyChangedEventHandler(app.Find("main"), TreeScope_Descendants, app.NameRequest(), recorder, null);
        // OK is a grandchild of the window, so only the Descendants handler hears this.
        app.Ok[30011] = "button";
        app.Pane[30010] = false;
        // The window changing itself reaches no one: Children and Descendants leave out the
        // element they were added on, and the Element handler sits on the pane.
        app.Window[30010] = false;
        Assert.Equal(new[] { "30010 Layout False" }, element.Heard);
        Assert.Equal(new[] { "30010 Layout False" }, children.Heard);
        Assert.Equal(new[] { "30011 OK button", "30010 Layout False" }, recorder.Heard);
    }

    class Factory : IUIAutomationProxyFactory, IRawElementProviderSimple
    {
        public IntPtr Asked;
        /// <summary>
        /// Records the handle it was asked for and serves as its own provider.
        /// </summary>
        public IRawElementProviderSimple CreateProvider(IntPtr hwnd, int idObject, int idChild) { Asked = hwnd; return this; }
        public string ProxyFactoryId => "names";
        /// <summary>
        /// Only Name is supplied; null for any other id leaves the node's own value in place, as
        /// the AutomationId read below shows.
        /// </summary>
        public object GetPropertyValue(int propertyId) => propertyId == 30005 ? "From the proxy" : null;
    }

    [Fact]
    public void ProxyFactories()
    {
        var factory = new Factory();
        var entry = app.Automation.CreateProxyFactoryEntry(factory);
        entry.ClassName = "MainWindow";
        entry.ImageName = "app.exe";
        entry.CanCheckBaseClass = 1;
        // AllowSubstringMatch was never set, so it reads 0.
        Assert.Equal((factory, "MainWindow", "app.exe", 0, 1), (entry.ProxyFactory, entry.ClassName, entry.ImageName, entry.AllowSubstringMatch, entry.CanCheckBaseClass));
        var mapping = app.Automation.ProxyFactoryMapping;
        Assert.Equal(0u, mapping.count);
        var other = app.Automation.CreateProxyFactoryEntry(new Factory());
        mapping.InsertEntries(0, new[] { other });
        mapping.InsertEntries(0, new[] { entry });
        // Each insert at index 0 goes ahead of what was there, so entry ends up before other.
        Assert.Equal((2u, entry, other), (mapping.count, mapping.GetEntry(0), mapping.GetEntry(1)));

        var window = app.Automation.ElementFromHandleBuildCache(new IntPtr(100), app.NameRequest());
        Assert.Equal(new IntPtr(100), factory.Asked);
        // Name comes from the proxy because entry's class name equals the window's, while
        // AutomationId, which the proxy does not give, still reads "main".
        Assert.Equal("From the proxy", window.GetCachedPropertyValueEx(30005, 0));
        Assert.Equal("main", window.GetCurrentPropertyValueEx(30011, 0));

        // Here RestoreDefaultTable leaves the mapping empty, and the window's own Name is back.
        mapping.RestoreDefaultTable();
        Assert.Equal(0u, mapping.count);
        Assert.Equal("Main", app.Automation.ElementFromHandleBuildCache(new IntPtr(100), null).GetCurrentPropertyValueEx(30005, 0));
    }

    [Fact]
    public void ClassNamesMatchInPartOnlyWhereSubstringsAreAllowed()
    {
        var start = app.Automation.CreateProxyFactoryEntry(new Factory());
        var end = app.Automation.CreateProxyFactoryEntry(new Factory());
        (start.ClassName, end.ClassName) = ("Main", "Window");
        app.Automation.ProxyFactoryMapping.InsertEntries(0, new[] { start, end });
        // Neither "Main" nor "Window" equals "MainWindow", so without substring matching no
        // factory is used.
        Assert.Equal("Main", app.Automation.ElementFromHandleBuildCache(new IntPtr(100), null).GetCurrentPropertyValueEx(30005, 0));
        end.AllowSubstringMatch = 1;
        // Once end allows substrings, "Window" within "MainWindow" matches, while start, which
        // still needs an exact match, is never asked.
        Assert.Equal("From the proxy", app.Automation.ElementFromHandleBuildCache(new IntPtr(100), null).GetCurrentPropertyValueEx(30005, 0));
        Assert.Equal(IntPtr.Zero, ((Factory)start.ProxyFactory).Asked);
        start.AllowSubstringMatch = 1;
        app.Automation.ElementFromHandleBuildCache(new IntPtr(100), null);
        // With substrings allowed, start matches too, and its factory is called with handle 100.
        Assert.Equal(new IntPtr(100), ((Factory)start.ProxyFactory).Asked);
    }
}
