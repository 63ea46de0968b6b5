// Stand-in for the UI Automation core of Windows (UIAutomationCore.dll), which these machines lack:
// a range of the text pattern, as a start and an end offset in the node's Value. Each character
// takes a fixed cell within the node's BoundingRectangle.
using System;
using System.Collections.Generic;
using System.Linq;
using static UIAutomationClient.SupportedTextSelection;
using static UIAutomationClient.TextPatternRangeEndpoint;
using static UIAutomationClient.TextUnit;

namespace UIAutomationClient
{
    /// <summary>
    /// Keeps a range as two character offsets into the node's text and works out unit stops from
    /// that text on every call. Selections are stored on the node itself. Rectangles come from a
    /// fixed 8 by 16 cell per character, counted from the node's left and top, with one row per
    /// line.
    /// </summary>
    class TextRange(CUIAutomation core, Node node, int start, int end) : IUIAutomationTextRange
    {
        internal const int CellWidth = 8, CellHeight = 16;
        readonly Node node = node;
        int Start = start, End = end;

        internal static string TextOf(Node node) => node.Get(30045) as string ?? "";

        internal static List<(int Start, int End)> Lines(Node node)
        {
            var lines = new List<(int, int)>();
            int at = 0;
            foreach (var line in TextOf(node).Split('\n'))
            {
                lines.Add((at, at + line.Length));
                at += line.Length + 1;
            }
            return lines;
        }

        /// <summary>A child stands in the text where its Name first occurs.</summary>
        internal static TextRange OfChild(CUIAutomation core, Node node, Node child)
        {
            var name = child.Get(30005) as string;
            int at = name == null ? -1 : TextOf(node).IndexOf(name);
            return at < 0 ? null : new TextRange(core, node, at, at + name.Length);
        }

        /// <summary>The offsets where a unit starts, with 0 and the end of the text.</summary>
        List<int> Bounds(TextUnit unit)
        {
            var text = TextOf(node);
            return Enumerable.Range(0, text.Length + 1).Where(i => i == 0 || i == text.Length || unit switch
            {
                TextUnit_Character => true,
                TextUnit_Word => !char.IsWhiteSpace(text[i]) && char.IsWhiteSpace(text[i - 1]),
                TextUnit_Line or TextUnit_Paragraph => text[i - 1] == '\n',
                _ => false
            }).ToList();
        }

        static int After(List<int> bounds, int at) => bounds.Where(b => b > at).DefaultIfEmpty(at).First();

        /// <summary>Moves the offset over count stops, as far as they go, and says how far it went.</summary>
        static int Step(List<int> stops, ref int offset, int count)
        {
            int moved = 0, at = offset;
            for (; moved < count && stops.Any(s => s > at); moved++) at = stops.First(s => s > at);
            for (; moved > count && stops.Any(s => s < at); moved--) at = stops.Last(s => s < at);
            offset = at;
            return moved;
        }

        int At(TextPatternRangeEndpoint endpoint) => endpoint == TextPatternRangeEndpoint_Start ? Start : End;

        /// <summary>Sets one endpoint; the other follows where they would cross.</summary>
        void SetEndpoint(TextPatternRangeEndpoint endpoint, int offset)
        {
            if (endpoint == TextPatternRangeEndpoint_Start) (Start, End) = (offset, Math.Max(End, offset));
            else (Start, End) = (Math.Min(Start, offset), offset);
        }

        public IUIAutomationTextRange Clone() => new TextRange(core, node, Start, End);
        public int Compare(IUIAutomationTextRange range) => range is TextRange r && r.node == node && r.Start == Start && r.End == End ? 1 : 0;
        public int CompareEndpoints(TextPatternRangeEndpoint srcEndPoint, IUIAutomationTextRange range, TextPatternRangeEndpoint targetEndPoint) =>
            At(srcEndPoint) - ((TextRange)range).At(targetEndPoint);

        public void ExpandToEnclosingUnit(TextUnit unit)
        {
            var bounds = Bounds(unit);
            Start = bounds.Last(b => b <= Start);
            End = After(bounds, Start);
        }

        /// <summary>
        /// This stub ignores the backward flag and gives back either the whole range or null,
        /// judged by the value over the whole range. The UIA FindAttribute instead returns the
        /// first subrange whose attribute has the value, searching from the end when backward is
        /// set.
        /// </summary>
        public IUIAutomationTextRange FindAttribute(int attr, object val, int backward) => CUIAutomation.Same(GetAttributeValue(attr), val) ? Clone() : null;

        public IUIAutomationTextRange FindText(string text, int backward, int ignoreCase)
        {
            var within = TextOf(node).Substring(Start, End - Start);
            var comparison = ignoreCase != 0 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            int at = backward != 0 ? within.LastIndexOf(text, comparison) : within.IndexOf(text, comparison);
            return at < 0 ? null : new TextRange(core, node, Start + at, Start + at + text.Length);
        }

        public object GetAttributeValue(int attr) => attr == 40015 ? Equals(node.Get(40015), true) : CUIAutomation.NotSupported;

        public Array GetBoundingRectangles()
        {
            var r = node.Rectangle;
            return Lines(node).Select((line, row) => (line, row)).Where(l => Start < End && l.line.Start < End && Start <= l.line.End).SelectMany(l =>
            {
                int from = Math.Max(Start, l.line.Start), to = Math.Min(End, l.line.End);
                return new[] { r[0] + (from - l.line.Start) * CellWidth, r[1] + l.row * CellHeight, (to - from) * CellWidth, CellHeight };
            }).ToArray();
        }

        public IUIAutomationElement GetEnclosingElement() => core.Build(node, null);

        public string GetText(int maxLength)
        {
            var text = TextOf(node).Substring(Start, End - Start);
            return maxLength < 0 || maxLength >= text.Length ? text : text.Substring(0, maxLength);
        }

        public int Move(TextUnit unit, int count)
        {
            var bounds = Bounds(unit);
            bool empty = Start == End;
            int at = bounds.Last(b => b <= Start);
            int moved = Step(empty ? bounds : bounds.Where(b => b < bounds.Last()).ToList(), ref at, count);
            (Start, End) = (at, empty ? at : After(bounds, at));
            return moved;
        }

        public int MoveEndpointByUnit(TextPatternRangeEndpoint endpoint, TextUnit unit, int count)
        {
            int at = At(endpoint);
            int moved = Step(Bounds(unit), ref at, count);
            SetEndpoint(endpoint, at);
            return moved;
        }

        public void MoveEndpointByRange(TextPatternRangeEndpoint srcEndPoint, IUIAutomationTextRange range, TextPatternRangeEndpoint targetEndPoint) =>
            SetEndpoint(srcEndPoint, ((TextRange)range).At(targetEndPoint));

        public void Select() => ChangeSelection(SupportedTextSelection_Single, true);
        public void AddToSelection() => ChangeSelection(SupportedTextSelection_Multiple, false);

        public void RemoveFromSelection()
        {
            node.Selection.Remove((Start, End));
            core.RaiseEvent(20014, node);
        }

        void ChangeSelection(SupportedTextSelection needed, bool replace)
        {
            if (node.TextSelection < needed) throw new InvalidOperationException("The text does not allow this selection.");
            if (replace) node.Selection.Clear();
            node.Selection.Add((Start, End));
            core.RaiseEvent(20014, node);
        }

        /// <summary>Scrolls the text so that the line of the range's start (or end) is at the top (or bottom).</summary>
        public void ScrollIntoView(int alignToTop)
        {
            var lines = Lines(node);
            int row = lines.FindIndex(l => (alignToTop != 0 ? Start : End) <= l.End);
            node.Set(30055, lines.Count > 1 ? row * 100.0 / (lines.Count - 1) : 0.0);
        }

        public IUIAutomationElementArray GetChildren() =>
            new ElementArray(node.Children.Where(c => OfChild(core, node, c) is TextRange r && r.Start >= Start && r.End <= End).Select(c => core.Build(c, null)));
    }

    class TextRangeArray(IEnumerable<TextRange> ranges) : IUIAutomationTextRangeArray
    {
        readonly TextRange[] items = ranges.ToArray();
        public int Length => items.Length;
        public IUIAutomationTextRange GetElement(int index) => items[index];
    }
}
