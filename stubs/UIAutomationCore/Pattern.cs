// Stand-in for the UI Automation core of Windows (UIAutomationCore.dll), which these machines lack:
// the control patterns over a node (handed out only for the patterns that the node supports), and
// the MSAA IAccessible over a node.
using System;
using System.Linq;
using System.Windows.Automation;
using Accessibility;
using static UIAutomationClient.ScrollAmount;

namespace UIAutomationClient
{
    class Pattern(CUIAutomation core, Node node) : IUIAutomationInvokePattern, IUIAutomationValuePattern, IUIAutomationExpandCollapsePattern,
        IUIAutomationDockPattern, IUIAutomationWindowPattern, IUIAutomationTransformPattern, IUIAutomationScrollPattern, IUIAutomationMultipleViewPattern,
        IUIAutomationGridPattern, IUIAutomationItemContainerPattern, IUIAutomationSynchronizedInputPattern, IUIAutomationLegacyIAccessiblePattern,
        IUIAutomationTextPattern
    {
        public void Invoke() => core.RaiseEvent(20009, node);
        public void SetValue(string val) => node.Set(30045, val);
        public void Expand() => node.Set(30070, 1);
        public void Collapse() => node.Set(30070, 0);
        public void SetDockPosition(DockPosition dockPos) => node.Set(30069, (int)dockPos);

        public void Close()
        {
            core.RaiseEvent(20017, node);
            node.Parent.Remove(node);
        }

        /// <summary>
        /// milliseconds is ignored. The answer comes at once from the node's stored
        /// WindowInteractionState (2 gives 1), with none of the waiting that UI Automation does.
        /// </summary>
        public int WaitForInputIdle(int milliseconds) => Equals(node.Get(30076), 2) ? 1 : 0;
        public void SetWindowVisualState(WindowVisualState state) => node.Set(30075, (int)state);

        public void Move(double x, double y)
        {
            Allowed(30087);
            node.Set(30001, new[] { x, y, node.Rectangle[2], node.Rectangle[3] });
        }

        public void Resize(double width, double height)
        {
            Allowed(30088);
            node.Set(30001, new[] { node.Rectangle[0], node.Rectangle[1], width, height });
        }

        public void Rotate(double degrees)
        {
            Allowed(30089);
            node.Rotation += degrees;
        }

        void Allowed(int canId)
        {
            if (!Equals(node.Get(canId), true)) throw new InvalidOperationException("The node does not allow this transform.");
        }

        public void Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount)
        {
            ScrollAxis(30053, horizontalAmount);
            ScrollAxis(30055, verticalAmount);
        }

        /// <summary>Moves the percent by a small step of 1 or by the view size (the next id), within 0..100.</summary>
        void ScrollAxis(int percentId, ScrollAmount amount)
        {
            if (amount == ScrollAmount_NoAmount) return;
            double step = amount is ScrollAmount_SmallDecrement or ScrollAmount_SmallIncrement ? 1 : Convert.ToDouble(node.Get(percentId + 1) ?? 0.0);
            double percent = Convert.ToDouble(node.Get(percentId) ?? 0.0) + (amount < ScrollAmount_NoAmount ? -step : step);
            node.Set(percentId, Math.Max(0, Math.Min(100, percent)));
        }

        public void SetScrollPercent(double horizontalPercent, double verticalPercent)
        {
            if (horizontalPercent != -1) node.Set(30053, horizontalPercent);
            if (verticalPercent != -1) node.Set(30055, verticalPercent);
        }

        public string GetViewName(int view) => node.Views.TryGetValue(view, out var name) ? name : throw new ArgumentException("The view is not supported.");

        public void SetCurrentView(int view)
        {
            GetViewName(view);
            node.Set(30071, view);
        }

        public IUIAutomationElement GetItem(int row, int column) =>
            core.Build(node.Children.FirstOrDefault(c => Equals(c.Get(30064), row) && Equals(c.Get(30065), column)), null);

        public IUIAutomationElement FindItemByProperty(IUIAutomationElement pStartAfter, int propertyId, object value) =>
            core.Build(node.Children.Skip(node.Children.ToList().IndexOf(Element.Of(pStartAfter)) + 1).FirstOrDefault(c => CUIAutomation.Same(c.Get(propertyId), value)), null);

        public void StartListening(SynchronizedInputType inputType) => core.Listener = (node, inputType);
        public void Cancel() => core.Listener = default;

        public void Select(int flagsSelect)
        {
            // Of the MSAA selection flags only SELFLAG_TAKEFOCUS (1) has an effect in this stub.
            // Flags such as SELFLAG_TAKESELECTION are ignored, though MSAA defines them to change
            // the selection.
            if ((flagsSelect & 1) != 0) core.Focus(node);
        }

        public void DoDefaultAction() => Invoke();
        void IUIAutomationLegacyIAccessiblePattern.SetValue(string szValue) => node.Set(30093, szValue);
        public IAccessible GetIAccessible() => new Accessible(core, node);

        public IUIAutomationTextRange RangeFromPoint(tagPOINT pt)
        {
            var lines = TextRange.Lines(node);
            int row = Math.Max(0, Math.Min(lines.Count - 1, (int)(pt.y - node.Rectangle[1]) / TextRange.CellHeight));
            int at = lines[row].Start + Math.Max(0, Math.Min(lines[row].End - lines[row].Start, (int)(pt.x - node.Rectangle[0]) / TextRange.CellWidth));
            return new TextRange(core, node, at, at);
        }

        public IUIAutomationTextRange RangeFromChild(IUIAutomationElement child) =>
            TextRange.OfChild(core, node, Element.Of(child)) ?? throw new ArgumentException("The child does not stand in the text.");
        public IUIAutomationTextRangeArray GetSelection() => new TextRangeArray(node.Selection.Select(s => new TextRange(core, node, s.Start, s.End)));
        /// <summary>
        /// The whole document is returned in this stub, whereas UI Automation returns only the
        /// ranges that are currently visible.
        /// </summary>
        public IUIAutomationTextRangeArray GetVisibleRanges() => new TextRangeArray(new[] { (TextRange)DocumentRange });
        public IUIAutomationTextRange DocumentRange => new TextRange(core, node, 0, TextRange.TextOf(node).Length);
        public SupportedTextSelection SupportedTextSelection => node.TextSelection;
    }

    /// <summary>The MSAA view of a node: child id 0 is the node itself, n its n-th child.</summary>
    class Accessible(CUIAutomation core, Node node) : IAccessible
    {
        internal Node Target(object childId) => childId is int n && n > 0 ? node.Children[n - 1] : node;
        public int accChildCount => node.Children.Count;
        public object accParent => node.Parent == null ? null : new Accessible(core, node.Parent);
        public object get_accChild(object childId) => new Accessible(core, Target(childId));
        public string get_accName(object childId) => Target(childId).Get(30092) as string;
        public string get_accValue(object childId) => Target(childId).Get(30093) as string;
        public object get_accRole(object childId) => Target(childId).Get(30095);
        public object get_accState(object childId) => Target(childId).Get(30096);
        public string get_accDefaultAction(object childId) => Target(childId).Get(30100) as string;
        public void accDoDefaultAction(object childId) => new Pattern(core, Target(childId)).DoDefaultAction();
        public void accSelect(int flagsSelect, object childId) => new Pattern(core, Target(childId)).Select(flagsSelect);
        public void set_accValue(object childId, string value) => ((IUIAutomationLegacyIAccessiblePattern)new Pattern(core, Target(childId))).SetValue(value);

        public void accLocation(out int pxLeft, out int pyTop, out int pcxWidth, out int pcyHeight, object childId)
        {
            var r = Target(childId).Rectangle;
            (pxLeft, pyTop, pcxWidth, pcyHeight) = ((int)r[0], (int)r[1], (int)r[2], (int)r[3]);
        }

        public object accHitTest(int xLeft, int yTop) => throw new NotImplementedException();
        public object accNavigate(int navDir, object childIdStart) => throw new NotImplementedException();
        public string get_accDescription(object childId) => throw new NotImplementedException();
        public string get_accHelp(object childId) => throw new NotImplementedException();
        public int get_accHelpTopic(out string pszHelpFile, object childId) => throw new NotImplementedException();
        public string get_accKeyboardShortcut(object childId) => throw new NotImplementedException();
        public void set_accName(object childId, string name) => throw new NotImplementedException();
        public object accFocus => throw new NotImplementedException();
        public object accSelection => throw new NotImplementedException();
    }
}
