// Stand-in for the UI Automation core of Windows (UIAutomationCore.dll), which these machines lack:
// a node of its in-memory tree. The caller's side builds "the application under automation" with it;
// every change of a node's properties or children goes to CUIAutomation.Raise.
using System.Collections.Generic;
using System.Linq;
using static UIAutomationClient.StructureChangeType;

namespace UIAutomationClient
{
    public class Node
    {
        static int lastId;
        readonly Dictionary<int, object> properties = new();
        readonly List<Node> children = new();
        internal readonly int Id = ++lastId;
        internal readonly List<(int Start, int End)> Selection = new();
        internal CUIAutomation Core;

        public Node Parent { get; private set; }
        public IReadOnlyList<Node> Children => children;
        /// <summary>The ids of the control patterns that the node supports.</summary>
        public HashSet<int> Patterns { get; } = new();
        /// <summary>The MultipleView views of the node: id and name.</summary>
        public Dictionary<int, string> Views { get; } = new();
        public SupportedTextSelection TextSelection { get; set; } = SupportedTextSelection.SupportedTextSelection_Single;
        /// <summary>The angle that the Transform pattern's Rotate has turned the node by.</summary>
        public double Rotation { get; internal set; }

        /// <summary>A property by UI Automation id (a text attribute too, such as IsReadOnly 40015); null where unsupported.</summary>
        public object this[int id] { get => Get(id); set => Set(id, value); }

        public object Get(int id) => properties.TryGetValue(id, out var value) ? value : id switch
        {
            30000 => new[] { 42, Id },
            30008 => Automation?.Focused == this,
            30016 or 30017 => true,
            _ => null
        };

        public void Set(int id, object value)
        {
            properties[id] = value;
            Automation?.Raise(20004, this, (h, e) => ((IUIAutomationPropertyChangedEventHandler)h).HandlePropertyChangedEvent(e, id, value), id);
        }

        public Node Add(params Node[] nodes)
        {
            foreach (var node in nodes)
            {
                node.Parent = this;
                children.Add(node);
                Automation?.RaiseStructureChanged(node, StructureChangeType_ChildAdded, node);
            }
            return this;
        }

        public void Remove(Node child)
        {
            children.Remove(child);
            child.Parent = null;
            Automation?.RaiseStructureChanged(this, StructureChangeType_ChildRemoved, child);
        }

        /// <summary>The application side receives an input on this node (for synchronized input).</summary>
        public void DeliverInput(SynchronizedInputType input)
        {
            var core = Automation;
            var (listening, types) = core?.Listener ?? default;
            if (listening == null || (types & input) == 0) return;
            core.Listener = default;
            core.RaiseEvent(listening == this ? 20020 : 20022, listening);
        }

        internal CUIAutomation Automation => Parent == null ? Core : Parent.Automation;
        internal IEnumerable<Node> Ancestors => Parent == null ? Enumerable.Empty<Node>() : new[] { Parent }.Concat(Parent.Ancestors);
        internal IEnumerable<Node> Descendants => children.SelectMany(c => new[] { c }.Concat(c.Descendants));
        internal IEnumerable<int> PropertyIds => properties.Keys.Union(new[] { 30000, 30008, 30016, 30017 });
        internal double[] Rectangle => Get(30001) as double[] ?? new double[4];
    }
}
