/*
 * Exercises a text pattern served by the in-process Application fake against its UI Automation
 * client interface: each test gets a fresh edit element with two lines of text and a bounding box,
 * then drives ranges through find, move, compare, geometry, attributes, children and selection.
 * The expected geometry fits 8 units per character and 16 per line, starting at (100, 200).
 * COM-style results show up as ints: Compare and CompareElements return 1 for equal, and
 * CompareEndpoints returns a character offset.
 */
using System;
using System.Linq;
using UIAutomationClient;
using Xunit;
using static UIAutomationClient.TextPatternRangeEndpoint;
using static UIAutomationClient.TextUnit;
using static UIAutomationClient.TreeScope;

public class TextTests
{
    readonly Application app = new();
    readonly IUIAutomationTextPattern text;

    /// <summary>
    /// xUnit builds a new instance per test, so each test starts from this state. The text and
    /// pattern id must be set on the edit before GetCurrentPattern is called.
    /// </summary>
    public TextTests()
    {
        app.Edit[30045] = "Hello big world\nsecond OK line";
        app.Edit[30001] = new double[] { 100, 200, 400, 100 };
        app.Edit.Patterns.Add(10014);
        text = (IUIAutomationTextPattern)app.Find("edit").GetCurrentPattern(10014);
    }

    [Fact]
    public void Text()
    {
        var document = text.DocumentRange;
        Assert.Equal("Hello big world\nsecond OK line", document.GetText(-1));
        // A positive maxLength cuts the text to that many characters, while -1 returns the whole
        // range.
        Assert.Equal("Hello", document.GetText(5));
        var word = document.FindText("BIG", 0, 1);
        Assert.Equal("big", word.GetText(-1));
        // "Hello " is 6 characters, so the word starts at 100 + 6×8 = 148, and 3 characters give a
        // width of 24.
        Assert.Equal(new double[] { 148, 200, 24, 16 }, word.GetBoundingRectangles().Cast<double>());
        Assert.Equal(1, word.Move(TextUnit_Word, 1));
        // A word unit takes its trailing whitespace with it, which here is the newline.
        Assert.Equal("world\n", word.GetText(-1));
        word.ExpandToEnclosingUnit(TextUnit_Line);
        Assert.Equal("Hello big world\n", word.GetText(-1));
        // The end moves one character into the second line, which keeps it before the document
        // end.
        Assert.Equal(1, word.MoveEndpointByUnit(TextPatternRangeEndpoint_End, TextUnit_Character, 1));
        Assert.True(word.CompareEndpoints(TextPatternRangeEndpoint_End, document, TextPatternRangeEndpoint_End) < 0);
        word.MoveEndpointByRange(TextPatternRangeEndpoint_End, document, TextPatternRangeEndpoint_End);
        Assert.Equal(1, word.Compare(document));
        Assert.Equal(0, word.Compare(document.FindText("OK", 0, 0)));

        var clone = document.Clone();
        clone.ExpandToEnclosingUnit(TextUnit_Character);
        Assert.Equal("H", clone.GetText(-1));
        // (101, 217) falls in column (101-100)/8 = 0 of line (217-200)/16 = 1, which gives an
        // empty range at the start of "second".
        var atPoint = text.RangeFromPoint(new tagPOINT { x = 101, y = 217 });
        atPoint.MoveEndpointByUnit(TextPatternRangeEndpoint_End, TextUnit_Word, 1);
        Assert.Equal("second ", atPoint.GetText(-1));
        // The 100-high box holds both 16-high lines, so the visible range is the whole document.
        Assert.Equal(1, text.GetVisibleRanges().GetElement(0).Compare(document));

        Assert.Equal(false, document.GetAttributeValue(40015));
        app.Edit[40015] = true;
        Assert.NotNull(document.FindAttribute(40015, true, 0));
        // An unsupported attribute returns the automation object's shared sentinel instance, not
        // null.
        Assert.Same(app.Automation.ReservedNotSupportedValue, document.GetAttributeValue(40001));

        app.Edit.Add(new Node { [30005] = "OK", [30011] = "link" });
        var child = text.RangeFromChild(app.Find("link"));
        Assert.Equal("OK", child.GetText(-1));
        Assert.Equal(1, app.Automation.CompareElements(app.Find("link"), child.GetChildren().GetElement(0)));
        // A range with no embedded element has an empty child array.
        Assert.Equal(0, document.FindText("Hello", 0, 0).GetChildren().Length);
        Assert.Equal(1, app.Automation.CompareElements(app.Find("edit"), child.GetEnclosingElement()));
        child.ScrollIntoView(1);
        Assert.Equal(100.0, app.Edit[30055]);

        var recorder = new Recorder();
        app.Automation.AddAutomationEventHandler(20014, app.Root, TreeScope_Subtree, app.NameRequest(), recorder);
        Assert.Equal(SupportedTextSelection.SupportedTextSelection_Single, text.SupportedTextSelection);
        child.Select();
        Assert.Equal(1, text.GetSelection().GetElement(0).Compare(child));
        child.RemoveFromSelection();
        Assert.Equal(0, text.GetSelection().Length);
        // Both Select and RemoveFromSelection raise the subscribed event, so two entries are
        // heard.
        Assert.Equal(new[] { "20014 Edit", "20014 Edit" }, recorder.Heard);
    }

    [Fact]
    public void MovesStopAtEitherEndAndSayHowFarTheyWent()
    {
        var range = text.DocumentRange.FindText("big", 0, 0);
        // From "big" (word 2 of 6), only 4 word moves remain before "line", so the request for 5
        // stops short.
        Assert.Equal(4, range.Move(TextUnit_Word, 5));
        Assert.Equal("line", range.GetText(-1));
        Assert.Equal(-5, range.Move(TextUnit_Word, -9));
        Assert.Equal("Hello ", range.GetText(-1));
        // Moving by document snaps the range to the whole text and reports 0 units moved.
        Assert.Equal(0, range.Move(TextUnit_Document, -1));
        Assert.Equal(1, range.Compare(text.DocumentRange));
        Assert.Equal(0, range.MoveEndpointByUnit(TextPatternRangeEndpoint_Start, TextUnit_Line, -2));
        // Only two line starts lie ahead, so the start reaches the document end and pulls the end
        // along with it.
        Assert.Equal(2, range.MoveEndpointByUnit(TextPatternRangeEndpoint_Start, TextUnit_Line, 3));
        Assert.Equal("", range.GetText(-1));
        // When the end moves before the start, it drags the start back to the document start as
        // well.
        Assert.Equal(-2, range.MoveEndpointByUnit(TextPatternRangeEndpoint_End, TextUnit_Paragraph, -3));
        Assert.Equal(0, range.CompareEndpoints(TextPatternRangeEndpoint_Start, text.DocumentRange, TextPatternRangeEndpoint_Start));
    }

    [Fact]
    public void FindTextSearchesTheRangeEitherWayWithOrWithoutCase()
    {
        app.Edit[30045] = "one Two one two";
        var document = text.DocumentRange;
        // Case-insensitive search matches "Two" at offset 4; the case-sensitive search below skips
        // it and finds offset 12.
        Assert.Equal(4, document.FindText("two", 0, 1).CompareEndpoints(TextPatternRangeEndpoint_Start, document, TextPatternRangeEndpoint_Start));
        Assert.Equal(12, document.FindText("two", 0, 0).CompareEndpoints(TextPatternRangeEndpoint_Start, document, TextPatternRangeEndpoint_Start));
        // Searching backward returns the last "one", at offset 8.
        Assert.Equal(8, document.FindText("one", 1, 0).CompareEndpoints(TextPatternRangeEndpoint_Start, document, TextPatternRangeEndpoint_Start));
        Assert.Null(document.FindText("TWO one", 0, 0));
        // Search stays inside the calling range, so the first "one" cannot contain "Two".
        Assert.Null(document.FindText("one", 0, 0).FindText("Two", 0, 0));
    }

    [Fact]
    public void SelectionFollowsSupportedTextSelection()
    {
        var first = text.DocumentRange.FindText("Hello", 0, 0);
        var second = text.DocumentRange.FindText("world", 0, 0);
        first.Select();
        // Single selection lets Select replace the selection but refuses to add to it.
        Assert.Throws<InvalidOperationException>(() => second.AddToSelection());
        app.Edit.TextSelection = SupportedTextSelection.SupportedTextSelection_Multiple;
        second.AddToSelection();
        Assert.Equal(2, text.GetSelection().Length);
        app.Edit.TextSelection = SupportedTextSelection.SupportedTextSelection_None;
        Assert.Throws<InvalidOperationException>(() => first.Select());
    }

    [Fact]
    public void ARangeOverTwoLinesHasTwoRectangles()
    {
        var range = text.DocumentRange.FindText("world\nsecond", 0, 0);
        // The range spans a line break, so there is one rectangle per line: "world" is 5×8 wide at
        // x 180, and "second" is 6×8 wide on the line at y 216.
        Assert.Equal(new double[] { 180, 200, 40, 16, 100, 216, 48, 16 }, range.GetBoundingRectangles().Cast<double>());
        // A point yields an empty range, which has no rectangles.
        Assert.Empty(text.RangeFromPoint(new tagPOINT { x = 150, y = 230 }).GetBoundingRectangles().Cast<double>());
    }
}
