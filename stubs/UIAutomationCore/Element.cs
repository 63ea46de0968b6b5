// Stand-in for the UI Automation core of Windows (UIAutomationCore.dll), which these machines lack:
// an element over a node of its tree, with the snapshot that its cache request took.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation.Provider;
using static UIAutomationClient.TreeScope;

namespace UIAutomationClient
{
    class Element(CUIAutomation core, Node node, IRawElementProviderSimple provider, bool full) : IUIAutomationElement
    {
        internal readonly Dictionary<int, object> CachedProperties = new(), CachedPatterns = new();
        internal List<Element> CachedChildren;
        internal Element CachedParent;
        internal Node Node => node;

        internal static Node Of(IUIAutomationElement element) => ((Element)element)?.Node;
        internal object Read(int propertyId) => provider?.GetPropertyValue(propertyId) ?? node.Get(propertyId);
        Element Live => full ? this : throw new InvalidOperationException("The element was built with AutomationElementMode None.");
        /// <summary>
        /// With ignoreDefaultValue 0 an unsupported property reads as null in this stub, whereas UI
        /// Automation returns the property's default value.
        /// </summary>
        static object Supported(object value, int ignoreDefaultValue) => value ?? (ignoreDefaultValue != 0 ? CUIAutomation.NotSupported : null);

        public void SetFocus() => core.Focus(Live.Node);
        public Array GetRuntimeId() => node.Automation == null ? null : (Array)node.Get(30000);
        public IUIAutomationElement FindFirstBuildCache(TreeScope scope, IUIAutomationCondition condition, IUIAutomationCacheRequest cacheRequest) =>
            Find(scope, condition).Select(n => core.Build(n, cacheRequest)).FirstOrDefault();
        public IUIAutomationElementArray FindAllBuildCache(TreeScope scope, IUIAutomationCondition condition, IUIAutomationCacheRequest cacheRequest) =>
            new ElementArray(Find(scope, condition).Select(n => core.Build(n, cacheRequest)));

        IEnumerable<Node> Find(TreeScope scope, IUIAutomationCondition condition) =>
            ((scope & TreeScope_Element) != 0 ? new[] { node } : Enumerable.Empty<Node>())
            .Concat((scope & TreeScope_Descendants) != 0 ? node.Descendants : (scope & TreeScope_Children) != 0 ? node.Children : Enumerable.Empty<Node>())
            .Where(((Condition)condition).Matches);

        public IUIAutomationElement BuildUpdatedCache(IUIAutomationCacheRequest cacheRequest) => core.Build(node, cacheRequest, provider);
        public object GetCurrentPropertyValueEx(int propertyId, int ignoreDefaultValue) => Supported(Live.Read(propertyId), ignoreDefaultValue);
        public object GetCachedPropertyValueEx(int propertyId, int ignoreDefaultValue) => CachedProperties.TryGetValue(propertyId, out var value)
            ? Supported(value, ignoreDefaultValue) : throw new InvalidOperationException("The property was not cached.");
        public object GetCurrentPattern(int patternId) => Live.Node.Patterns.Contains(patternId) ? new Pattern(core, node) : null;
        public object GetCachedPattern(int patternId) => CachedPatterns.TryGetValue(patternId, out var pattern) ? pattern : null;
        public IUIAutomationElement GetCachedParent() => CachedParent;
        public IUIAutomationElementArray GetCachedChildren() => CachedChildren == null ? null : new ElementArray(CachedChildren);

        public int GetClickablePoint(out tagPOINT clickable)
        {
            var point = Live.Read(30014) as double[] ?? (Read(30001) is double[] r ? new[] { r[0] + r[2] / 2, r[1] + r[3] / 2 } : null);
            clickable = point == null ? default : new tagPOINT { x = (int)point[0], y = (int)point[1] };
            return point == null ? 0 : 1;
        }
    }

    class ElementArray(IEnumerable<Element> elements) : IUIAutomationElementArray
    {
        readonly Element[] items = elements.ToArray();
        public int Length => items.Length;
        public IUIAutomationElement GetElement(int index) => items[index];
    }
}
