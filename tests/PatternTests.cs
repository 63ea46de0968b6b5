/*
 * Drives the control patterns against the Application fixture: each test adds a pattern id to a
 * node, fetches it through the element, calls it, and reads back the node's current values or the
 * events a Recorder heard. Covered are invoke, value, expand and collapse, dock, window and
 * transform, scroll, multiple views, grid and item container, synchronized input, and the legacy
 * IAccessible bridge with its child ids.
 */
using System;
using System.Windows.Automation;
using Accessibility;
using UIAutomationClient;
using Xunit;
using static UIAutomationClient.ScrollAmount;
using static UIAutomationClient.SynchronizedInputType;
using static UIAutomationClient.TreeScope;

public class PatternTests
{
    readonly Application app = new();
    readonly Recorder recorder = new();

    /// <summary>
    /// The id is added to the node before the element is looked up, since an element reports only
    /// patterns its node lists.
    /// </summary>
    T Pattern<T>(Node node, int patternId)
    {
        node.Patterns.Add(patternId);
        return (T)app.ElementOf(node).GetCurrentPattern(patternId);
    }

    object Current(Node node, int propertyId) => app.ElementOf(node).GetCurrentPropertyValueEx(propertyId, 0);

    [Fact]
    public void PressTypeExpandDock()
    {
        app.Automation.AddAutomationEventHandler(20009, app.Root, TreeScope_Subtree, app.NameRequest(), recorder);
        ((IUIAutomationInvokePattern)app.Find("ok").GetCurrentPattern(10000)).Invoke();
        Assert.Equal(new[] { "20009 OK" }, recorder.Heard);

        Pattern<IUIAutomationValuePattern>(app.Edit, 10002).SetValue("typed");
        Pattern<IUIAutomationExpandCollapsePattern>(app.Edit, 10005).Expand();
        // Expand leaves 30070 at 1; Collapse below sets it back to 0.
        Assert.Equal(("typed", 1), (Current(app.Edit, 30045), Current(app.Edit, 30070)));
        Pattern<IUIAutomationExpandCollapsePattern>(app.Edit, 10005).Collapse();
        Pattern<IUIAutomationDockPattern>(app.Edit, 10011).SetDockPosition(DockPosition.Fill);
        // DockPosition.Fill is the fifth member of its enum, so 30069 reads 4.
        Assert.Equal((0, 4), (Current(app.Edit, 30070), Current(app.Edit, 30069)));
    }

    [Fact]
    public void Windows()
    {
        app.Window[30087] = true;
        var window = Pattern<IUIAutomationWindowPattern>(app.Window, 10009);
        var transform = Pattern<IUIAutomationTransformPattern>(app.Window, 10016);
        // WaitForInputIdle gives 0 until 30076 is set to 2, then 1.
        Assert.Equal(0, window.WaitForInputIdle(10));
        app.Window[30076] = 2;
        Assert.Equal(1, window.WaitForInputIdle(10));
        window.SetWindowVisualState(WindowVisualState.WindowVisualState_Maximized);
        transform.Move(5, 6);
        Assert.Equal(1, Current(app.Window, 30075));
        Assert.Equal(new double[] { 5, 6, 200, 100 }, Current(app.Window, 30001));
        // Resize and Rotate throw until 30088 and 30089 are set true below; Move works once 30087
        // is true.
        Assert.Throws<InvalidOperationException>(() => transform.Resize(1, 1));
        Assert.Throws<InvalidOperationException>(() => transform.Rotate(90));
        app.Window[30088] = app.Window[30089] = true;
        transform.Resize(300, 150);
        transform.Rotate(90);
        // Move changes only left and top, and Resize only width and height, so 5, 6 and 300, 150
        // are both kept.
        Assert.Equal(new double[] { 5, 6, 300, 150 }, Current(app.Window, 30001));
        Assert.Equal(90, app.Window.Rotation);

        app.Automation.AddAutomationEventHandler(20017, app.Root, TreeScope_Subtree, app.NameRequest(), recorder);
        app.Automation.AddStructureChangedEventHandler(app.Root, TreeScope_Element, app.NameRequest(), recorder);
        var closing = app.Find("main");
        window.Close();
        // Close raises 20017 for the window and then a ChildRemoved heard on the root, whose text
        // has an empty Name.
        Assert.Equal(new[] { "20017 Main", "StructureChangeType_ChildRemoved " }, recorder.Heard);
        Assert.Null(app.Find("main"));
        // A closed element's runtime id reads null.
        Assert.Null(closing.GetRuntimeId());
    }

    [Fact]
    public void ScrollAndViews()
    {
        // The view sizes are 20 percent on both axes, and vertical starts at 50.
        app.Edit[30054] = app.Edit[30056] = 20.0;
        app.Edit[30055] = 50.0;
        var scroll = Pattern<IUIAutomationScrollPattern>(app.Edit, 10004);
        scroll.Scroll(ScrollAmount_LargeIncrement, ScrollAmount_SmallDecrement);
        // A large step moves horizontal by the view size, 0 to 20, and a small step moves vertical
        // by 1, 50 to 49.
        Assert.Equal((20.0, 49.0), (Current(app.Edit, 30053), Current(app.Edit, 30055)));
        scroll.Scroll(ScrollAmount_LargeDecrement, ScrollAmount_NoAmount);
        scroll.Scroll(ScrollAmount_LargeDecrement, ScrollAmount_LargeIncrement);
        // The first large decrement takes horizontal from 20 to 0 and the second stays clamped at
        // 0, while vertical goes 49 + 20 = 69.
        Assert.Equal((0.0, 69.0), (Current(app.Edit, 30053), Current(app.Edit, 30055)));
        scroll.SetScrollPercent(-1, 95);
        scroll.Scroll(ScrollAmount_NoAmount, ScrollAmount_LargeIncrement);
        // -1 leaves horizontal alone; vertical is set to 95, and a large step of 20 would give
        // 115, so it clamps to 100.
        Assert.Equal((0.0, 100.0), (Current(app.Edit, 30053), Current(app.Edit, 30055)));

        app.Edit.Views.Add(3, "Details");
        var views = Pattern<IUIAutomationMultipleViewPattern>(app.Edit, 10008);
        Assert.Equal("Details", views.GetViewName(3));
        views.SetCurrentView(3);
        Assert.Equal(3, Current(app.Edit, 30071));
        // View 4 was never added, so both setting it and naming it throw ArgumentException.
        Assert.Throws<ArgumentException>(() => views.SetCurrentView(4));
        Assert.Throws<ArgumentException>(() => views.GetViewName(4));
    }

    [Fact]
    public void GridsAndContainers()
    {
        app.Ok[30064] = 0; app.Ok[30065] = 1;
        app.Edit[30064] = 1; app.Edit[30065] = 0;
        var grid = Pattern<IUIAutomationGridPattern>(app.Pane, 10006);
        // GetItem takes row, then column, and Edit sits at row 1, column 0.
        Assert.Equal(1, app.Automation.CompareElements(app.Find("edit"), grid.GetItem(1, 0)));
        Assert.Null(grid.GetItem(1, 1));
        // No child sits at 1,1, and row 5 is past every child.
        Assert.Null(grid.GetItem(5, 0));

        // Giving Edit OK's Name lets the search below step from one match to the next.
        app.Edit[30005] = "OK";
        var container = Pattern<IUIAutomationItemContainerPattern>(app.Pane, 10019);
        var first = container.FindItemByProperty(null, 30005, "OK");
        Assert.Equal(1, app.Automation.CompareElements(app.Find("ok"), first));
        Assert.Equal(1, app.Automation.CompareElements(app.Find("edit"), container.FindItemByProperty(first, 30005, "OK")));
        Assert.Null(container.FindItemByProperty(app.Find("edit"), 30005, "OK"));
        // Starting after Edit, the last match, finds nothing, nor does a Name no child has.
        Assert.Null(container.FindItemByProperty(null, 30005, "None"));
    }

    [Fact]
    public void SynchronizedInput()
    {
        app.Automation.AddAutomationEventHandler(20020, app.Root, TreeScope_Subtree, app.NameRequest(), recorder);
        app.Automation.AddAutomationEventHandler(20022, app.Root, TreeScope_Subtree, app.NameRequest(), recorder);
        var input = Pattern<IUIAutomationSynchronizedInputPattern>(app.Ok, 10021);
        input.StartListening(SynchronizedInputType_KeyUp | SynchronizedInputType_LeftMouseDown);
        // Right mouse down is not in the listened mask, so it raises nothing.
        app.Ok.DeliverInput(SynchronizedInputType_RightMouseDown);
        app.Ok.DeliverInput(SynchronizedInputType_LeftMouseDown);
        // Only the first matching input raises 20020; listening then stops, so the second left
        // click is not heard.
        app.Ok.DeliverInput(SynchronizedInputType_LeftMouseDown);
        input.StartListening(SynchronizedInputType_KeyUp);
        // A matching input at another element raises 20022, named after OK, the element that
        // listened.
        app.Edit.DeliverInput(SynchronizedInputType_KeyUp);
        input.StartListening(SynchronizedInputType_KeyUp);
        input.Cancel();
        // Cancel ends the listening, so this key up is not heard.
        app.Ok.DeliverInput(SynchronizedInputType_KeyUp);
        Assert.Equal(new[] { "20020 OK", "20022 OK" }, recorder.Heard);
    }

    [Fact]
    public void MsaaBridge()
    {
        app.Automation.AddAutomationEventHandler(20009, app.Root, TreeScope_Subtree, app.NameRequest(), recorder);
        app.Ok[30092] = "OK button"; app.Ok[30095] = 43; app.Ok[30096] = 0; app.Ok[30100] = "Press";
        // The legacy pattern is taken on the pane, so every call below acts on the pane and child
        // ids count the pane's children from 1.
        var legacy = Pattern<IUIAutomationLegacyIAccessiblePattern>(app.Pane, 10018);
        legacy.SetValue("value");
        legacy.DoDefaultAction();
        legacy.Select(1);
        // DoDefaultAction raises 20009 for the pane, and Select with flag 1 moves focus to it.
        Assert.Equal(new[] { "20009 Layout" }, recorder.Heard);
        Assert.Equal(1, app.Automation.CompareElements(app.Automation.GetFocusedElement(), app.Find("pane")));

        IAccessible pane = legacy.GetIAccessible();
        // Child id 0 stands for the pane itself, so its value is the one just set; the pane has
        // two children.
        Assert.Equal(("value", 2), (pane.get_accValue(0), pane.accChildCount));
        Assert.Equal(("OK button", "Press", 43, 0), (pane.get_accName(1), pane.get_accDefaultAction(1), pane.get_accRole(1), pane.get_accState(1)));
        pane.accLocation(out int left, out int top, out int width, out int height, 1);
        // The location of child 1 is OK's rectangle.
        Assert.Equal((20, 30, 40, 10), (left, top, width, height));
        // accParent of the pane is the window, so it maps back to the element named Main.
        Assert.Equal("Main", app.Automation.ElementFromIAccessibleBuildCache((IAccessible)pane.accParent, 0, null).GetCurrentPropertyValueEx(30005, 0));
        var ok = app.Automation.ElementFromIAccessibleBuildCache(pane, 1, null);
        Assert.Equal(1, app.Automation.CompareElements(app.Find("ok"), ok));
        Assert.Equal(1, app.Automation.CompareElements(ok, app.Automation.ElementFromIAccessibleBuildCache((IAccessible)pane.get_accChild(1), 0, null)));
        pane.accSelect(1, 2);
        // Flag 1 moves focus again, this time to child 2, Edit.
        Assert.Equal(1, app.Automation.CompareElements(app.Automation.GetFocusedElement(), app.Find("edit")));
    }
}
