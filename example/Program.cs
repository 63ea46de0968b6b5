/*
 * Builds a small window tree in memory, with a "Sign in" window holding a non-control "Layout"
 * node that contains a Name field and an OK button. Then, through IUIAutomation alone, it finds
 * the window and the field as cached snapshots, sets the field's value and walks the window's
 * control view.
 */
using System;
using UIAutomationClient;
using static UIAutomationClient.PropertyConditionFlags;
using static UIAutomationClient.TreeScope;

// The application under automation, built in the stand-in for the UI Automation core.
var core = new CUIAutomation();
var name = new Node { [30005] = "Name", [30011] = "name", [30045] = "Ada", Patterns = { 10002 } };
core.Root.Add(new Node { [30005] = "Sign in", [30012] = "LoginWindow" }.Add(
    new Node { [30005] = "Layout", [30016] = false }.Add(name, new Node { [30005] = "OK", [30011] = "ok", Patterns = { 10000 } })));

// A caller, through the library alone.
IUIAutomation automation = core;
var request = automation.CreateCacheRequest();
request.AddProperty(30005);
request.AddProperty(30045);
var root = automation.GetRootElementBuildCache(request);
var window = root.FindFirstBuildCache(TreeScope_Children, automation.CreatePropertyConditionEx(30012, "LoginWindow", PropertyConditionFlags_None), request);
Console.WriteLine($"window: {window.GetCachedPropertyValueEx(30005, 0)}");
// "NAME" matches the AutomationId "name" only because IgnoreCase makes the comparison
// case-insensitive.
var field = window.FindFirstBuildCache(TreeScope_Descendants, automation.CreatePropertyConditionEx(30011, "NAME", PropertyConditionFlags_IgnoreCase), request);
((IUIAutomationValuePattern)field.GetCurrentPattern(10002)).SetValue("Grace");
// Prints cached value Ada but current value Grace, because 30045 was copied into the cache when
// the field was found, before SetValue changed the node.
Console.WriteLine($"field {field.GetCachedPropertyValueEx(30005, 0)}: cached value {field.GetCachedPropertyValueEx(30045, 0)}, current value {field.GetCurrentPropertyValueEx(30045, 0)}");
var walker = automation.CreateTreeWalker(automation.ControlViewCondition);
// Layout has IsControlElement (30016) false, so the control view skips it and yields its children
// in its place: Name, then OK.
for (var child = walker.GetFirstChildElementBuildCache(window, request); child != null; child = walker.GetNextSiblingElementBuildCache(child, request))
    Console.WriteLine($"control view below the window: {child.GetCachedPropertyValueEx(30005, 0)}");
