/*
 * Builds the tree the tests drive: a root holding one window, whose pane holds an OK button and an
 * edit, with each Node a bag of values keyed by numeric property id. Tests reach elements through
 * Find, which matches on AutomationId and caches Name unless another request is given. They pass a
 * Recorder to the event calls so that what was raised can be compared as a list of strings.
 */
using System;
using System.Collections.Generic;
using UIAutomationClient;

/// <summary>The application under automation that the tests drive: a desktop with one window of a few controls.</summary>
class Application
{
    public readonly CUIAutomation Core = new();
    /// <summary>
    /// 30020 is the handle that ElementFromHandleBuildCache(100) finds, and 30001 is left, top,
    /// width and height, so the window spans x 10 to 210 and y 20 to 120.
    /// </summary>
    public readonly Node Window = new() { [30005] = "Main", [30011] = "main", [30012] = "MainWindow", [30020] = 100, [30001] = new double[] { 10, 20, 200, 100 } };
    /// <summary>
    /// A false 30016 keeps this pane out of the control and content views, so walkers and cached
    /// children in CoreTests go straight from the window to OK and Edit.
    /// </summary>
    public readonly Node Pane = new() { [30005] = "Layout", [30011] = "pane", [30016] = false };
    public readonly Node Ok = new() { [30005] = "OK", [30011] = "ok", [30001] = new double[] { 20, 30, 40, 10 }, Patterns = { 10000 } };
    /// <summary>
    /// Edit has no 30001 rectangle, which is why it has no clickable point in CoreTests.
    /// </summary>
    public readonly Node Edit = new() { [30005] = "Edit", [30011] = "edit", [30045] = "text", Patterns = { 10002 } };
    public IUIAutomation Automation => Core;
    public IUIAutomationElement Root => Core.GetRootElementBuildCache(null);

    /// <summary>
    /// The children are added in this order, so every search and walk meets OK before Edit.
    /// </summary>
    public Application() => Core.Root.Add(Window.Add(Pane.Add(Ok, Edit)));

    /// <summary>The first element below the root whose AutomationId is the one given, with its Name cached.</summary>
    public IUIAutomationElement Find(string automationId, IUIAutomationCacheRequest request = null) =>
        Root.FindFirstBuildCache(TreeScope.TreeScope_Descendants, Automation.CreatePropertyConditionEx(30011, automationId, PropertyConditionFlags.PropertyConditionFlags_None), request ?? NameRequest());

    public IUIAutomationCacheRequest NameRequest()
    {
        var request = Automation.CreateCacheRequest();
        request.AddProperty(30005);
        return request;
    }

    /// <summary>
    /// Reads the node's AutomationId at call time, so it follows an id that a test has changed.
    /// </summary>
    public IUIAutomationElement ElementOf(Node node) => Find((string)node[30011]);
}

/// <summary>Writes down each event it hears, with the sender's cached Name.</summary>
class Recorder : IUIAutomationEventHandler, IUIAutomationPropertyChangedEventHandler, IUIAutomationStructureChangedEventHandler, IUIAutomationFocusChangedEventHandler
{
    public readonly List<string> Heard = new();
    /// <summary>
    /// A Name cached as null prints as nothing, as in the ChildRemoved line that PatternTests
    /// expects; a Name left out of the cache throws, so every handler here is registered with
    /// NameRequest.
    /// </summary>
    string Name(IUIAutomationElement sender) => sender.GetCachedPropertyValueEx(30005, 0) as string;
    public void HandleAutomationEvent(IUIAutomationElement sender, int eventId) => Heard.Add($"{eventId} {Name(sender)}");
    public void HandlePropertyChangedEvent(IUIAutomationElement sender, int propertyId, object newValue) => Heard.Add($"{propertyId} {Name(sender)} {newValue}");
    public void HandleStructureChangedEvent(IUIAutomationElement sender, StructureChangeType changeType, Array runtimeId) => Heard.Add($"{changeType} {Name(sender)}");
    public void HandleFocusChangedEvent(IUIAutomationElement sender) => Heard.Add($"focus {Name(sender)}");
}
