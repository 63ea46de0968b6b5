// Stand-in for the UI Automation core of Windows (UIAutomationCore.dll), which these machines lack:
// CUIAutomation answers the library's calls from an in-memory tree of Nodes whose root is the desktop,
// and delivers events at once, on the calling thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using Accessibility;
using static UIAutomationClient.PropertyConditionFlags;
using static UIAutomationClient.TreeScope;

namespace UIAutomationClient
{
    public class CUIAutomation : IUIAutomation
    {
        internal static readonly object NotSupported = new(), MixedAttribute = new();
        internal static readonly IUIAutomationCondition ControlView = new PropertyCondition(30016, true, PropertyConditionFlags_None);
        static readonly Dictionary<int, string> Names = ("30000 RuntimeId|30001 BoundingRectangle|30002 ProcessId|30003 ControlType|30005 Name|" +
            "30008 HasKeyboardFocus|30010 IsEnabled|30011 AutomationId|30012 ClassName|30014 ClickablePoint|30016 IsControlElement|" +
            "30017 IsContentElement|30020 NativeWindowHandle|30045 Value|30053 HorizontalScrollPercent|30054 HorizontalViewSize|" +
            "30055 VerticalScrollPercent|30056 VerticalViewSize|30062 GridRowCount|30063 GridColumnCount|30064 GridItemRow|" +
            "30065 GridItemColumn|30069 DockPosition|30070 ExpandCollapseState|30071 MultipleViewCurrentView|30072 MultipleViewSupportedViews|" +
            "30075 WindowVisualState|30076 WindowInteractionState|30087 TransformCanMove|30088 TransformCanResize|30089 TransformCanRotate|" +
            "30092 LegacyIAccessibleName|30093 LegacyIAccessibleValue|30095 LegacyIAccessibleRole|30096 LegacyIAccessibleState|" +
            "30100 LegacyIAccessibleDefaultAction|10000 Invoke|10002 Value|10004 Scroll|10005 ExpandCollapse|10006 Grid|10008 MultipleView|" +
            "10009 Window|10011 Dock|10014 Text|10016 Transform|10018 LegacyIAccessible|10019 ItemContainer|10021 SynchronizedInput")
            .Split('|').ToDictionary(s => int.Parse(s.Substring(0, 5)), s => s.Substring(6));
        readonly List<(int Event, Node Node, TreeScope Scope, IUIAutomationCacheRequest Cache, object Handler, int[] Properties)> handlers = new();
        readonly ProxyFactoryMapping mapping = new();
        internal Node Focused;
        internal (Node Node, SynchronizedInputType Types) Listener;

        public CUIAutomation() => Root = new Node { Core = this };

        /// <summary>The desktop: the root of the tree that the application under automation builds.</summary>
        public Node Root { get; }

        public int CompareElements(IUIAutomationElement el1, IUIAutomationElement el2) => Element.Of(el1) == Element.Of(el2) ? 1 : 0;
        public int CompareRuntimeIds(Array runtimeId1, Array runtimeId2) => Same(runtimeId1, runtimeId2) ? 1 : 0;
        public IUIAutomationElement GetFocusedElement() => Build(Focused ?? Root, null);
        public IUIAutomationElement GetRootElementBuildCache(IUIAutomationCacheRequest cacheRequest) => Build(Root, cacheRequest);

        public IUIAutomationElement ElementFromHandleBuildCache(IntPtr hwnd, IUIAutomationCacheRequest cacheRequest)
        {
            var node = Root.Descendants.FirstOrDefault(n => Same(n.Get(30020), hwnd.ToInt32()));
            var entry = mapping.Entries.FirstOrDefault(e => node?.Get(30012) is string name && e.ClassName != null &&
                (name == e.ClassName || e.AllowSubstringMatch != 0 && (name.StartsWith(e.ClassName) || name.EndsWith(e.ClassName))));
            return Build(node, cacheRequest, entry?.ProxyFactory.CreateProvider(hwnd, 0, 0));
        }

        /// <summary>
        /// Only the desktop's direct children are tested, and the first whose rectangle holds the
        /// point wins, else the desktop itself. UI Automation instead returns the element at the
        /// point from deeper in the tree.
        /// </summary>
        public IUIAutomationElement ElementFromPointBuildCache(tagPOINT pt, IUIAutomationCacheRequest cacheRequest) =>
            Build(Root.Children.FirstOrDefault(n => n.Get(30001) is double[] r && pt.x >= r[0] && pt.x < r[0] + r[2] && pt.y >= r[1] && pt.y < r[1] + r[3]) ?? Root, cacheRequest);

        public IUIAutomationTreeWalker CreateTreeWalker(IUIAutomationCondition pCondition) => new TreeWalker(this, pCondition);
        public IUIAutomationCondition RawViewCondition => CreateTrueCondition();
        public IUIAutomationCondition ControlViewCondition => ControlView;
        public IUIAutomationCondition ContentViewCondition => new AndCondition(ControlView, new PropertyCondition(30017, true, PropertyConditionFlags_None));
        public IUIAutomationCacheRequest CreateCacheRequest() => new CacheRequest();
        public IUIAutomationCondition CreateTrueCondition() => new BoolCondition(true);
        public IUIAutomationCondition CreateFalseCondition() => new BoolCondition(false);
        public IUIAutomationCondition CreatePropertyConditionEx(int propertyId, object value, PropertyConditionFlags flags) => new PropertyCondition(propertyId, value, flags);
        public IUIAutomationCondition CreateAndConditionFromArray(Array conditions) => Combine(conditions, c => new AndCondition(c));
        public IUIAutomationCondition CreateOrConditionFromArray(Array conditions) => Combine(conditions, c => new OrCondition(c));
        public IUIAutomationCondition CreateNotCondition(IUIAutomationCondition condition) => new NotCondition(condition);

        static IUIAutomationCondition Combine(Array conditions, Func<IUIAutomationCondition[], IUIAutomationCondition> combine)
        {
            var all = conditions.Cast<IUIAutomationCondition>().ToArray();
            return all.Length switch { 0 => null, 1 => all[0], _ => combine(all) };
        }

        public void AddAutomationEventHandler(int eventId, IUIAutomationElement element, TreeScope scope, IUIAutomationCacheRequest cacheRequest, IUIAutomationEventHandler handler) =>
            handlers.Add((eventId, Element.Of(element), scope, cacheRequest, handler, null));
        public void RemoveAutomationEventHandler(int eventId, IUIAutomationElement element, IUIAutomationEventHandler handler) => RemoveHandler(eventId, element, handler);
        public void AddPropertyChangedEventHandler(IUIAutomationElement element, TreeScope scope, IUIAutomationCacheRequest cacheRequest, IUIAutomationPropertyChangedEventHandler handler, Array propertyArray) =>
            handlers.Add((20004, Element.Of(element), scope, cacheRequest, handler, propertyArray?.Cast<int>().ToArray()));
        public void RemovePropertyChangedEventHandler(IUIAutomationElement element, IUIAutomationPropertyChangedEventHandler handler) => RemoveHandler(20004, element, handler);
        public void AddStructureChangedEventHandler(IUIAutomationElement element, TreeScope scope, IUIAutomationCacheRequest cacheRequest, IUIAutomationStructureChangedEventHandler handler) =>
            handlers.Add((20002, Element.Of(element), scope, cacheRequest, handler, null));
        public void RemoveStructureChangedEventHandler(IUIAutomationElement element, IUIAutomationStructureChangedEventHandler handler) => RemoveHandler(20002, element, handler);
        public void AddFocusChangedEventHandler(IUIAutomationCacheRequest cacheRequest, IUIAutomationFocusChangedEventHandler handler) =>
            handlers.Add((20005, Root, TreeScope_Subtree, cacheRequest, handler, null));
        public void RemoveFocusChangedEventHandler(IUIAutomationFocusChangedEventHandler handler) => RemoveHandler(20005, null, handler);
        public void RemoveAllEventHandlers() => handlers.Clear();

        void RemoveHandler(int eventId, IUIAutomationElement element, object handler) =>
            handlers.RemoveAll(h => h.Event == eventId && h.Handler == handler && (element == null || h.Node == Element.Of(element)));

        public IUIAutomationProxyFactoryEntry CreateProxyFactoryEntry(IUIAutomationProxyFactory factory) => new ProxyFactoryEntry { ProxyFactory = factory };
        public IUIAutomationProxyFactoryMapping ProxyFactoryMapping => mapping;
        public string GetPropertyProgrammaticName(int property) => NameOf(property, 3);
        public string GetPatternProgrammaticName(int pattern) => NameOf(pattern, 1);
        /// <summary>
        /// Only ids listed in Names get a name in this stub, and any other id gives "#" and the
        /// number, such as "#30006". UI Automation names every property and pattern it knows.
        /// </summary>
        static string NameOf(int id, int range) => id / 10000 == range && Names.TryGetValue(id, out var name) ? name : "#" + id;

        public void PollForPotentialSupportedPatterns(IUIAutomationElement pElement, out Array patternIds, out Array patternNames) =>
            Poll(Element.Of(pElement).Patterns, 1, out patternIds, out patternNames);
        public void PollForPotentialSupportedProperties(IUIAutomationElement pElement, out Array propertyIds, out Array propertyNames) =>
            Poll(Element.Of(pElement).PropertyIds, 3, out propertyIds, out propertyNames);

        static void Poll(IEnumerable<int> ids, int range, out Array idArray, out Array names)
        {
            var sorted = ids.OrderBy(id => id).ToArray();
            idArray = sorted;
            names = sorted.Select(id => NameOf(id, range)).ToArray();
        }

        public object ReservedNotSupportedValue => NotSupported;
        public object ReservedMixedAttributeValue => MixedAttribute;
        /// <summary>
        /// Only IAccessible objects made by this stub's Accessible class pass the cast, whereas UI
        /// Automation accepts an IAccessible from any MSAA server.
        /// </summary>
        public IUIAutomationElement ElementFromIAccessibleBuildCache(IAccessible accessible, int childId, IUIAutomationCacheRequest cacheRequest) =>
            Build(((Accessible)accessible).Target(childId), cacheRequest);

        internal static bool Same(object a, object b) => a is Array x && b is Array y ? x.Cast<object>().SequenceEqual(y.Cast<object>()) : Equals(a, b);

        /// <summary>An element for the node, carrying the snapshot that the cache request asks for.</summary>
        internal Element Build(Node node, IUIAutomationCacheRequest cacheRequest, IRawElementProviderSimple provider = null, TreeScope? scope = null)
        {
            if (node == null) return null;
            var request = (CacheRequest)cacheRequest ?? new CacheRequest();
            var element = new Element(this, node, provider, request.AutomationElementMode == AutomationElementMode.Full);
            foreach (var id in request.Properties) element.CachedProperties[id] = element.Read(id);
            foreach (var id in request.Patterns.Where(node.Patterns.Contains)) element.CachedPatterns[id] = new Pattern(this, node);
            var within = scope ?? request.TreeScope;
            if ((within & (TreeScope_Children | TreeScope_Descendants)) != 0)
                element.CachedChildren = new TreeWalker(this, request.TreeFilter).Children(node)
                    .Select(child => Build(child, request, null, (within & TreeScope_Descendants) != 0 ? within : TreeScope_Element)).ToList();
            element.CachedChildren?.ForEach(child => child.CachedParent = element);
            return element;
        }

        /// <summary>The one place where changes in the tree reach the handlers that watch them.</summary>
        internal void Raise(int eventId, Node node, Action<object, IUIAutomationElement> call, int propertyId = 0)
        {
            foreach (var h in handlers.ToList())
                if (h.Event == eventId && (h.Properties == null || h.Properties.Contains(propertyId)) &&
                    ((h.Scope & TreeScope_Element) != 0 && node == h.Node || (h.Scope & TreeScope_Children) != 0 && node.Parent == h.Node ||
                     (h.Scope & TreeScope_Descendants) != 0 && node.Ancestors.Contains(h.Node)))
                    call(h.Handler, Build(node, h.Cache));
        }

        internal void RaiseEvent(int eventId, Node node) => Raise(eventId, node, (h, e) => ((IUIAutomationEventHandler)h).HandleAutomationEvent(e, eventId));

        internal void RaiseStructureChanged(Node node, StructureChangeType change, Node child) =>
            Raise(20002, node, (h, e) => ((IUIAutomationStructureChangedEventHandler)h).HandleStructureChangedEvent(e, change, (Array)child.Get(30000)));

        internal void Focus(Node node)
        {
            Focused = node;
            Raise(20005, node, (h, e) => ((IUIAutomationFocusChangedEventHandler)h).HandleFocusChangedEvent(e));
        }
    }

    abstract class Condition : IUIAutomationCondition
    {
        internal abstract bool Matches(Node node);
    }

    class BoolCondition(bool value) : Condition
    {
        internal override bool Matches(Node node) => value;
    }

    class PropertyCondition(int id, object value, PropertyConditionFlags flags) : Condition, IUIAutomationPropertyCondition
    {
        public int propertyId => id;
        public object PropertyValue => value;
        public PropertyConditionFlags PropertyConditionFlags => flags;
        internal override bool Matches(Node node) => (flags & PropertyConditionFlags_IgnoreCase) != 0 && node.Get(id) is string s && value is string v
            ? string.Equals(s, v, StringComparison.OrdinalIgnoreCase) : CUIAutomation.Same(node.Get(id), value);
    }

    class AndCondition(params IUIAutomationCondition[] conditions) : Condition, IUIAutomationAndCondition
    {
        public Array GetChildren() => conditions.ToArray();
        internal override bool Matches(Node node) => conditions.All(c => ((Condition)c).Matches(node));
    }

    class OrCondition(IUIAutomationCondition[] conditions) : Condition, IUIAutomationOrCondition
    {
        public Array GetChildren() => conditions.ToArray();
        internal override bool Matches(Node node) => conditions.Any(c => ((Condition)c).Matches(node));
    }

    class NotCondition(IUIAutomationCondition condition) : Condition, IUIAutomationNotCondition
    {
        public IUIAutomationCondition GetChild() => condition;
        internal override bool Matches(Node node) => !((Condition)condition).Matches(node);
    }

    class CacheRequest : IUIAutomationCacheRequest
    {
        internal List<int> Properties = new(), Patterns = new();
        public TreeScope TreeScope { get; set; } = TreeScope_Element;
        public IUIAutomationCondition TreeFilter { get; set; } = CUIAutomation.ControlView;
        public AutomationElementMode AutomationElementMode { get; set; } = AutomationElementMode.Full;
        public void AddProperty(int propertyId) => Properties.Add(propertyId);
        public void AddPattern(int patternId) => Patterns.Add(patternId);

        public IUIAutomationCacheRequest Clone()
        {
            var clone = (CacheRequest)MemberwiseClone();
            clone.Properties = new(Properties);
            clone.Patterns = new(Patterns);
            return clone;
        }
    }

    /// <summary>The view of the tree that a condition lets through: a node that fails it gives way to its matching descendants.</summary>
    class TreeWalker(CUIAutomation core, IUIAutomationCondition filter) : IUIAutomationTreeWalker
    {
        public IUIAutomationCondition condition => filter;
        public IUIAutomationElement GetParentElementBuildCache(IUIAutomationElement element, IUIAutomationCacheRequest cacheRequest) => core.Build(Parent(Element.Of(element)), cacheRequest);
        public IUIAutomationElement GetFirstChildElementBuildCache(IUIAutomationElement element, IUIAutomationCacheRequest cacheRequest) => core.Build(Children(Element.Of(element)).FirstOrDefault(), cacheRequest);
        public IUIAutomationElement GetLastChildElementBuildCache(IUIAutomationElement element, IUIAutomationCacheRequest cacheRequest) => core.Build(Children(Element.Of(element)).LastOrDefault(), cacheRequest);
        public IUIAutomationElement GetNextSiblingElementBuildCache(IUIAutomationElement element, IUIAutomationCacheRequest cacheRequest) => core.Build(Sibling(Element.Of(element), 1), cacheRequest);
        public IUIAutomationElement GetPreviousSiblingElementBuildCache(IUIAutomationElement element, IUIAutomationCacheRequest cacheRequest) => core.Build(Sibling(Element.Of(element), -1), cacheRequest);
        public IUIAutomationElement NormalizeElementBuildCache(IUIAutomationElement element, IUIAutomationCacheRequest cacheRequest) => core.Build(Normalize(Element.Of(element)), cacheRequest);

        internal IEnumerable<Node> Children(Node node) => node.Children.SelectMany(c => ((Condition)filter).Matches(c) ? new[] { c } : Children(c));
        Node Normalize(Node node) => node == null || ((Condition)filter).Matches(node) ? node : Normalize(node.Parent);
        Node Parent(Node node) => Normalize(node.Parent);

        Node Sibling(Node node, int step)
        {
            var siblings = Parent(node) is Node parent ? Children(parent).ToList() : new List<Node>();
            int at = siblings.IndexOf(node);
            return at < 0 ? null : siblings.ElementAtOrDefault(at + step);
        }
    }

    class ProxyFactoryEntry : IUIAutomationProxyFactoryEntry
    {
        public IUIAutomationProxyFactory ProxyFactory { get; set; }
        public string ClassName { get; set; }
        public string ImageName { get; set; }
        public int AllowSubstringMatch { get; set; }
        public int CanCheckBaseClass { get; set; }
    }

    class ProxyFactoryMapping : IUIAutomationProxyFactoryMapping
    {
        internal readonly List<IUIAutomationProxyFactoryEntry> Entries = new();
        public uint count => (uint)Entries.Count;
        public IUIAutomationProxyFactoryEntry GetEntry(uint index) => Entries[(int)index];
        public void InsertEntries(uint before, Array factoryList) => Entries.InsertRange((int)before, factoryList.Cast<IUIAutomationProxyFactoryEntry>());
        /// <summary>
        /// The table is left empty in this stub, whereas UI Automation restores its default proxy
        /// factory entries.
        /// </summary>
        public void RestoreDefaultTable() => Entries.Clear();
    }
}
