/*
 * Checks the client core against the Application fixture: finding elements by handle, point and
 * focus, building and combining conditions, the three views, cached against current reads, tree
 * walking and the names given to ids. xUnit builds a new CoreTests, and so a new Application, for
 * each test, so node changes never carry over between tests. Identity is checked through
 * CompareElements and CompareRuntimeIds, which give 1 for a match and 0 otherwise.
 */
using System;
using System.Linq;
using System.Windows.Automation;
using UIAutomationClient;
using Xunit;
using static UIAutomationClient.PropertyConditionFlags;
using static UIAutomationClient.TreeScope;

public class CoreTests
{
    readonly Application app = new();

    static string[] Names(IUIAutomationElementArray elements) =>
        Enumerable.Range(0, elements.Length).Select(i => (string)elements.GetElement(i).GetCurrentPropertyValueEx(30005, 0)).ToArray();

    [Fact]
    public void ReachElements()
    {
        var a = app.Automation;
        // Behind spans 0 to 500 on both axes, so it overlaps the whole window but is added after
        // it.
        app.Core.Root.Add(new Node { [30005] = "Behind", [30001] = new double[] { 0, 0, 500, 500 } });
        var window = a.ElementFromHandleBuildCache(new IntPtr(100), null);
        // Before any SetFocus, the focused element is the root.
        Assert.Equal(1, a.CompareElements(a.GetFocusedElement(), app.Root));
        // The point 15,25 lies inside both the window and Behind, and the window is the one
        // expected.
        var atPoint = a.ElementFromPointBuildCache(new tagPOINT { x = 15, y = 25 }, null);
        Assert.Equal(1, a.CompareElements(window, atPoint));
        // At x 300 the point is past the window's right edge at 210, so only Behind contains it.
        Assert.Equal("Behind", a.ElementFromPointBuildCache(new tagPOINT { x = 300, y = 25 }, null).GetCurrentPropertyValueEx(30005, 0));
        Assert.Equal(1, a.CompareRuntimeIds(window.GetRuntimeId(), atPoint.GetRuntimeId()));
        Assert.Equal(0, a.CompareRuntimeIds(window.GetRuntimeId(), app.Root.GetRuntimeId()));
        var ok = app.Find("ok");
        ok.SetFocus();
        Assert.Equal(1, a.CompareElements(ok, a.GetFocusedElement()));
        Assert.Equal(0, a.CompareElements(ok, window));
    }

    [Fact]
    public void Conditions()
    {
        var a = app.Automation;
        // With IgnoreCase, "ok" matches the Name "OK"; the same condition with no flags matches
        // nothing.
        var name = a.CreatePropertyConditionEx(30005, "ok", PropertyConditionFlags_IgnoreCase);
        var property = (IUIAutomationPropertyCondition)name;
        Assert.Equal((30005, "ok", PropertyConditionFlags_IgnoreCase), (property.propertyId, property.PropertyValue, property.PropertyConditionFlags));
        Assert.Equal(new[] { "OK" }, Names(app.Root.FindAllBuildCache(TreeScope_Descendants, name, null)));
        Assert.Empty(Names(app.Root.FindAllBuildCache(TreeScope_Descendants, a.CreatePropertyConditionEx(30005, "ok", PropertyConditionFlags_None), null)));

        var not = (IUIAutomationNotCondition)a.CreateNotCondition(name);
        Assert.Same(name, not.GetChild());
        var and = (IUIAutomationAndCondition)a.CreateAndConditionFromArray(new[] { a.CreateTrueCondition(), not });
        var or = (IUIAutomationOrCondition)a.CreateOrConditionFromArray(new[] { a.CreateFalseCondition(), name });
        Assert.Equal(2, and.GetChildren().Length);
        Assert.Same(name, or.GetChildren().GetValue(1));
        // True and Not(name) lets every descendant through except OK, listed in tree order:
        // window, pane, edit.
        Assert.Equal(new[] { "Main", "Layout", "Edit" }, Names(app.Root.FindAllBuildCache(TreeScope_Descendants, and, null)));
        Assert.Equal(new[] { "OK" }, Names(app.Root.FindAllBuildCache(TreeScope_Descendants, or, null)));

        // An array of one condition gives back that condition itself, not a wrapper, and an empty
        // array gives null.
        Assert.Same(name, a.CreateAndConditionFromArray(new[] { name }));
        Assert.Same(name, a.CreateOrConditionFromArray(new[] { name }));
        Assert.Null(a.CreateAndConditionFromArray(new IUIAutomationCondition[0]));
        Assert.Null(a.CreateOrConditionFromArray(new IUIAutomationCondition[0]));
    }

    [Fact]
    public void ViewsFilterOnControlAndContentElements()
    {
        // Dropping Edit from the content elements removes it only from the content view, as the
        // three lists below show.
        app.Edit[30017] = false;
        var window = app.Root.FindFirstBuildCache(TreeScope_Children, app.Automation.RawViewCondition, null);
        Assert.Equal(new[] { "Main", "Layout", "OK", "Edit" }, Names(window.FindAllBuildCache(TreeScope_Subtree, app.Automation.RawViewCondition, null)));
        Assert.Equal(new[] { "Main", "OK", "Edit" }, Names(window.FindAllBuildCache(TreeScope_Subtree, app.Automation.ControlViewCondition, null)));
        Assert.Equal(new[] { "Main", "OK" }, Names(window.FindAllBuildCache(TreeScope_Subtree, app.Automation.ContentViewCondition, null)));
        // Children scope from the window goes by the raw tree here, so it yields the pane alone,
        // not the buttons.
        Assert.Equal(new[] { "Layout" }, Names(window.FindAllBuildCache(TreeScope_Children, app.Automation.RawViewCondition, null)));
    }

    [Fact]
    public void FindWithACache()
    {
        var request = app.NameRequest();
        request.AddPattern(10000);
        var ok = app.Find("ok", request);
        // Renaming the node after the cache was built shows the split: the cached Name stays "OK",
        // the current one reads "Changed", and BuildUpdatedCache gives an element whose cache
        // holds the new Name.
        app.Ok[30005] = "Changed";
        Assert.Equal("OK", ok.GetCachedPropertyValueEx(30005, 0));
        Assert.Equal("Changed", ok.GetCurrentPropertyValueEx(30005, 0));
        Assert.Equal("Changed", ok.BuildUpdatedCache(request).GetCachedPropertyValueEx(30005, 0));
        Assert.IsAssignableFrom<IUIAutomationInvokePattern>(ok.GetCachedPattern(10000));
        Assert.IsAssignableFrom<IUIAutomationInvokePattern>(ok.GetCurrentPattern(10000));
        // OK's node lists only pattern 10000, so asking for 10002 gives null.
        Assert.Null(ok.GetCurrentPattern(10002));
        Assert.Equal(1, ok.GetClickablePoint(out var point));
        // The clickable point is the rectangle's centre: 20 + 40 / 2 = 40 and 30 + 10 / 2 = 35.
        Assert.Equal((40, 35), (point.x, point.y));

        var children = request.Clone();
        // Adding Children to the scope makes the search cache the window's children too.
        children.TreeScope = TreeScope_Element | TreeScope_Children;
        var window = app.Root.FindFirstBuildCache(TreeScope_Children, app.Automation.CreateTrueCondition(), children);
        var cached = window.GetCachedChildren();
        // The pane is not among them: its own children stand in its place, since it fails the
        // control view.
        Assert.Equal(new[] { "Changed", "Edit" }, Enumerable.Range(0, cached.Length).Select(i => cached.GetElement(i).GetCachedPropertyValueEx(30005, 0)));
        Assert.Same(window, cached.GetElement(0).GetCachedParent());
        // OK was fetched with a request whose scope leaves out children, so it has no cached
        // children.
        Assert.Null(ok.GetCachedChildren());
    }

    [Fact]
    public void CachedReadsFailOrStandInWhereThereIsNothingToRead()
    {
        var request = app.NameRequest();
        request.AddProperty(30045);
        var ok = app.Find("ok", request);
        // AutomationId was never put in the request, so reading it from the cache throws.
        Assert.Throws<InvalidOperationException>(() => ok.GetCachedPropertyValueEx(30011, 0));
        // 30045 was requested but OK has no such value: the second argument picks
        // ReservedNotSupportedValue when 1 and null when 0, for cached and current reads alike.
        Assert.Same(app.Automation.ReservedNotSupportedValue, ok.GetCachedPropertyValueEx(30045, 1));
        Assert.Null(ok.GetCachedPropertyValueEx(30045, 0));
        Assert.Same(app.Automation.ReservedNotSupportedValue, ok.GetCurrentPropertyValueEx(30045, 1));
        Assert.Null(ok.GetCurrentPropertyValueEx(30045, 0));
        Assert.Equal(0, app.Find("edit").GetClickablePoint(out _));

        // With mode None the element holds only its cache, so cached reads work and every current
        // read or pattern call throws.
        request.AutomationElementMode = AutomationElementMode.None;
        var reference = app.Find("ok", request);
        Assert.Equal("OK", reference.GetCachedPropertyValueEx(30005, 0));
        Assert.Throws<InvalidOperationException>(() => reference.GetCurrentPropertyValueEx(30005, 0));
        Assert.Throws<InvalidOperationException>(() => reference.GetCurrentPattern(10000));
    }

    [Fact]
    public void WalkTheTree()
    {
        var walker = app.Automation.CreateTreeWalker(app.Automation.ControlViewCondition);
        Assert.Same(app.Automation.ControlViewCondition, walker.condition);
        var window = app.Root.FindFirstBuildCache(TreeScope_Children, app.Automation.CreateTrueCondition(), null);
        // In the control view the pane is skipped, so the window's first child is OK and its last
        // is Edit.
        var ok = walker.GetFirstChildElementBuildCache(window, app.NameRequest());
        var edit = walker.GetLastChildElementBuildCache(window, null);
        Assert.Equal("OK", ok.GetCachedPropertyValueEx(30005, 0));
        Assert.Equal(1, app.Automation.CompareElements(edit, walker.GetNextSiblingElementBuildCache(ok, null)));
        Assert.Equal(1, app.Automation.CompareElements(ok, walker.GetPreviousSiblingElementBuildCache(edit, null)));
        Assert.Null(walker.GetNextSiblingElementBuildCache(edit, null));
        Assert.Equal(1, app.Automation.CompareElements(window, walker.GetParentElementBuildCache(ok, null)));
        var pane = window.FindFirstBuildCache(TreeScope_Children, app.Automation.RawViewCondition, null);
        // The pane fails the walker's condition, so normalizing it climbs to the window; OK passes
        // and comes back as itself.
        Assert.Equal(1, app.Automation.CompareElements(window, walker.NormalizeElementBuildCache(pane, null)));
        Assert.Equal(1, app.Automation.CompareElements(ok, walker.NormalizeElementBuildCache(ok, null)));
    }

    [Fact]
    public void NamesAndSupport()
    {
        var a = app.Automation;
        // Ids with no known name come out as "#" and the number.
        Assert.Equal(("Name", "Invoke", "#30999", "#10999"), (a.GetPropertyProgrammaticName(30005), a.GetPatternProgrammaticName(10000), a.GetPropertyProgrammaticName(30999), a.GetPatternProgrammaticName(10999)));
        // Property and pattern names are looked up apart, so a pattern id asked for as a property
        // gives "#10000".
        Assert.Equal("#10000", a.GetPropertyProgrammaticName(10000));
        var ok = app.Find("ok");
        a.PollForPotentialSupportedPatterns(ok, out var patternIds, out var patternNames);
        Assert.Equal(new[] { 10000 }, patternIds.Cast<int>());
        Assert.Equal(new[] { "Invoke" }, patternNames.Cast<string>());
        a.PollForPotentialSupportedProperties(ok, out var propertyIds, out var propertyNames);
        Assert.Contains(30011, propertyIds.Cast<int>());
        Assert.Contains("AutomationId", propertyNames.Cast<string>());
        // Polling lists only properties the node has, so OK's list leaves out 30045.
        Assert.DoesNotContain(30045, propertyIds.Cast<int>());
        // A fresh CUIAutomation hands back the same not-supported object, so it can be compared by
        // reference across instances.
        Assert.Same(a.ReservedNotSupportedValue, new CUIAutomation().ReservedNotSupportedValue);
        Assert.Same(a.ReservedMixedAttributeValue, a.ReservedMixedAttributeValue);
        Assert.NotSame(a.ReservedNotSupportedValue, a.ReservedMixedAttributeValue);
    }
}
