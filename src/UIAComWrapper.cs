/*
 * Declares managed COM interop views of UI Automation client enums, structs and interfaces, so
 * managed code can call native automation objects directly. Each type carries a TypeIdentifier
 * with the same scope GUID, which lets the runtime treat it as the same type as a like-named
 * declaration with that identity in another assembly. The interfaces derive from IUnknown, so each
 * call goes through a vtable slot chosen by declaration order, not by name or dispatch id. No
 * method sets PreserveSig, so a failing HRESULT becomes an exception, and each non-void return is
 * the native out-value.
 */
using System;
using System.Runtime.InteropServices;

namespace UIAutomationClient
{

    /// <summary>
    /// Each value is a single bit, so options combine with bitwise OR; for example
    /// ServerSideProvider with UseComThreading is 2 + 32 = 34.
    /// </summary>
    [TypeIdentifier("944de083-8fb8-45cf-bcb7-c477acb2f897", "UIAutomationClient.ProviderOptions")]
    public enum ProviderOptions
    {
        ProviderOptions_ClientSideProvider = 1,
        ProviderOptions_ServerSideProvider = 2,
        ProviderOptions_NonClientAreaProvider = 4,
        ProviderOptions_OverrideProvider = 8,
        ProviderOptions_ProviderOwnsSetFocus = 16,
        ProviderOptions_UseComThreading = 32
    }

    /// <summary>
    /// Four sequential 32-bit fields make a 16-byte struct, and the field order must match the
    /// native rectangle. The fields hold edges rather than a size, so width is right minus left:
    /// left 10 and right 110 give 100.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("944de083-8fb8-45cf-bcb7-c477acb2f897", "UIAutomationClient.tagRECT")]
    public struct tagRECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// Two sequential 32-bit ints make an 8-byte struct, which RangeFromPoint takes by value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("944de083-8fb8-45cf-bcb7-c477acb2f897", "UIAutomationClient.tagPOINT")]
    public struct tagPOINT
    {
        public int x;
        public int y;
    }

    /// <summary>
    /// Members without explicit values number from 0 in declaration order, so Start is 0 and End is
    /// 1. Reordering or inserting members would change the numbers sent to native code.
    /// </summary>
    [TypeIdentifier("944de083-8fb8-45cf-bcb7-c477acb2f897", "UIAutomationClient.TextPatternRangeEndpoint")]
    public enum TextPatternRangeEndpoint
    {
        TextPatternRangeEndpoint_Start,
        TextPatternRangeEndpoint_End
    }

    /// <summary>
    /// Implicit numbering runs from Character = 0 to Document = 6, so the declaration order fixes
    /// the value each unit sends.
    /// </summary>
    [TypeIdentifier("944de083-8fb8-45cf-bcb7-c477acb2f897", "UIAutomationClient.TextUnit")]
    public enum TextUnit
    {
        TextUnit_Character,
        TextUnit_Format,
        TextUnit_Word,
        TextUnit_Line,
        TextUnit_Paragraph,
        TextUnit_Page,
        TextUnit_Document
    }

    /// <summary>
    /// Implicit numbering makes NoAmount 2, LargeIncrement 3 and SmallIncrement 4. These values go
    /// straight to Scroll, so the declaration order is part of the native contract.
    /// </summary>
    [TypeIdentifier("944de083-8fb8-45cf-bcb7-c477acb2f897", "UIAutomationClient.ScrollAmount")]
    public enum ScrollAmount
    {
        ScrollAmount_LargeDecrement,
        ScrollAmount_SmallDecrement,
        ScrollAmount_NoAmount,
        ScrollAmount_LargeIncrement,
        ScrollAmount_SmallIncrement
    }

    /// <summary>
    /// Normal is 0, Maximized 1 and Minimized 2, set by declaration order.
    /// </summary>
    [TypeIdentifier("944de083-8fb8-45cf-bcb7-c477acb2f897", "UIAutomationClient.WindowVisualState")]
    public enum WindowVisualState
    {
        WindowVisualState_Normal,
        WindowVisualState_Maximized,
        WindowVisualState_Minimized
    }

    /// <summary>
    /// All values are bit flags except Subtree. Subtree is 7, the union of Element (1), Children
    /// (2) and Descendants (4). Parent (8) and Ancestors (16) lie outside it and must be ORed in
    /// separately.
    /// </summary>
    [TypeIdentifier("944de083-8fb8-45cf-bcb7-c477acb2f897", "UIAutomationClient.TreeScope")]
    public enum TreeScope
    {
        TreeScope_Element = 1,
        TreeScope_Children = 2,
        TreeScope_Descendants = 4,
        TreeScope_Parent = 8,
        TreeScope_Ancestors = 16,
        TreeScope_Subtree = 7
    }

    [TypeIdentifier("944de083-8fb8-45cf-bcb7-c477acb2f897", "UIAutomationClient.StructureChangeType")]
    public enum StructureChangeType
    {
        StructureChangeType_ChildAdded,
        StructureChangeType_ChildRemoved,
        StructureChangeType_ChildrenInvalidated,
        StructureChangeType_ChildrenBulkAdded,
        StructureChangeType_ChildrenBulkRemoved,
        StructureChangeType_ChildrenReordered
    }

    [TypeIdentifier("944de083-8fb8-45cf-bcb7-c477acb2f897", "UIAutomationClient.SupportedTextSelection")]
    public enum SupportedTextSelection
    {
        SupportedTextSelection_None,
        SupportedTextSelection_Single,
        SupportedTextSelection_Multiple
    }

    /// <summary>
    /// Each input kind is its own bit, from 1 to 32, so several kinds can be combined; KeyUp with
    /// KeyDown is 3.
    /// </summary>
    [TypeIdentifier("944de083-8fb8-45cf-bcb7-c477acb2f897", "UIAutomationClient.SynchronizedInputType")]
    public enum SynchronizedInputType
    {
        SynchronizedInputType_KeyUp = 1,
        SynchronizedInputType_KeyDown = 2,
        SynchronizedInputType_LeftMouseUp = 4,
        SynchronizedInputType_LeftMouseDown = 8,
        SynchronizedInputType_RightMouseUp = 16,
        SynchronizedInputType_RightMouseDown = 32
    }

    /// <summary>
    /// None is 0 and IgnoreCase is 1.
    /// </summary>
    [TypeIdentifier("944de083-8fb8-45cf-bcb7-c477acb2f897", "UIAutomationClient.PropertyConditionFlags")]
    public enum PropertyConditionFlags
    {
        PropertyConditionFlags_None,
        PropertyConditionFlags_IgnoreCase
    }

    /// <summary>
    /// Members bind by vtable position in the order written: the count getter, then GetEntry,
    /// InsertEntries and RestoreDefaultTable. Moving, adding or removing one would send calls to
    /// the wrong native method.
    /// </summary>
    [ComImport()]
    [TypeIdentifier()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("09E31E18-872D-4873-93D1-1E541EC133FD")]
    public interface IUIAutomationProxyFactoryMapping
    {
        uint count { get; }

        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationProxyFactoryEntry GetEntry([In] uint index);

        /// <summary>
        /// factoryList is marshalled as a SAFEARRAY of IUnknown pointers, with proxy factory
        /// entries as the declared element type.
        /// </summary>
        void InsertEntries(
            [In] uint before,
            [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UNKNOWN, SafeArrayUserDefinedSubType = typeof(IUIAutomationProxyFactoryEntry))] Array factoryList);

        void RestoreDefaultTable();
    }

    [ComImport()]
    [TypeIdentifier()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("88F4D42A-E881-459D-A77C-73BBBB7E02DC")]
    public interface IUIAutomationScrollPattern
    {
        void Scroll([In] ScrollAmount horizontalAmount, [In] ScrollAmount verticalAmount);
        void SetScrollPercent([In] double horizontalPercent, [In] double verticalPercent);
    }

    [ComImport()]
    [TypeIdentifier()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E81D1B4E-11C5-42F8-9754-E7036C79F054")]
    public interface IUIAutomationStructureChangedEventHandler
    {
        /// <summary>
        /// runtimeId is a System.Array with no MarshalAs, which default COM interop marshals as a
        /// SAFEARRAY.
        /// </summary>
        void HandleStructureChangedEvent(
            [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement sender,
            [In] StructureChangeType changeType,
            [In] Array runtimeId);
    }

    [ComImport()]
    [TypeIdentifier()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("2233BE0B-AFB7-448B-9FDA-3B378AA5EAE1")]
    public interface IUIAutomationSynchronizedInputPattern
    {
        void StartListening([In] SynchronizedInputType inputType);
        void Cancel();
    }

    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifier()]
    [Guid("32EBA289-3583-42C9-9C59-3B6D9A1E9B6A")]
    public interface IUIAutomationTextPattern
    {
        /// <summary>
        /// The point goes to native code by value as an 8-byte struct, not through a pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationTextRange RangeFromPoint([In] tagPOINT pt);

        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationTextRange RangeFromChild(
            [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement child);

        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationTextRangeArray GetSelection();

        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationTextRangeArray GetVisibleRanges();

        /// <summary>
        /// A get-only property takes one vtable slot, placed where it is declared. The MarshalAs on
        /// the getter applies to the interface pointer it returns.
        /// </summary>
        IUIAutomationTextRange DocumentRange
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        SupportedTextSelection SupportedTextSelection { get; }
    }

    [ComImport()]
    [TypeIdentifier()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A543CC6A-F4AE-494B-8239-C814481187A8")]
    public interface IUIAutomationTextRange
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationTextRange Clone();

        /// <summary>
        /// The int result is the native out-value. A failure raises an exception and never comes
        /// back as a returned code.
        /// </summary>
        int Compare([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationTextRange range);

        int CompareEndpoints(
            [In] TextPatternRangeEndpoint srcEndPoint,
            [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationTextRange range,
            [In] TextPatternRangeEndpoint targetEndPoint);

        void ExpandToEnclosingUnit([In] TextUnit TextUnit);

        /// <summary>
        /// val is marshalled as a VARIANT, so the argument must be a value the marshaller can turn
        /// into one. attr and backward are plain ints and are passed unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationTextRange FindAttribute(
            [In] int attr,
            [In, MarshalAs(UnmanagedType.Struct)] object val,
            [In] int backward);

        /// <summary>
        /// text is sent as a BSTR. backward and ignoreCase are 32-bit ints, not bool, so no Boolean
        /// conversion happens on the way.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationTextRange FindText(
            [In, MarshalAs(UnmanagedType.BStr)] string text,
            [In] int backward,
            [In] int ignoreCase);

        /// <summary>
        /// The VARIANT out-value becomes a boxed managed object, so callers must cast it to the
        /// type they expect.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAttributeValue([In] int attr);

        /// <summary>
        /// The SAFEARRAY result comes back as an untyped Array, whose element type is set by what
        /// native code returns.
        /// </summary>
        Array GetBoundingRectangles();

        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetEnclosingElement();

        /// <summary>
        /// maxLength is an int, and the resulting BSTR is turned into a managed string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetText([In] int maxLength);

        int Move(
            [In] TextUnit unit,
            [In] int count);

        /// <summary>
        /// The int result is the native out-value, returned after the endpoint has moved by count
        /// units of the given TextUnit.
        /// </summary>
        int MoveEndpointByUnit(
            [In] TextPatternRangeEndpoint endpoint,
            [In] TextUnit unit,
            [In] int count);

        void MoveEndpointByRange(
            [In] TextPatternRangeEndpoint srcEndPoint,
            [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationTextRange range,
            [In] TextPatternRangeEndpoint targetEndPoint);

        void Select();
        void AddToSelection();
        void RemoveFromSelection();
        void ScrollIntoView([In] int alignToTop);

        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElementArray GetChildren();
    }

    /// <summary>
    /// Length gives the element count and GetElement takes an int index, so callers iterate from 0
    /// to Length minus 1.
    /// </summary>
    [ComImport()]
    [TypeIdentifier()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CE4AE76A-E717-4C98-81EA-47371D028EB6")]
    public interface IUIAutomationTextRangeArray
    {
        int Length { get; }

        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationTextRange GetElement([In] int index);
    }

    [ComImport()]
    [TypeIdentifier()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A9B55844-A55D-4EF0-926D-569C16FF89BB")]
    public interface IUIAutomationTransformPattern
    {
        void Move([In] double x, [In] double y);
        void Resize([In] double width, [In] double height);
        void Rotate([In] double degrees);
    }

    /// <summary>
    /// The six navigation methods all take an element and a cache request and return an element.
    /// The condition getter is declared last, so it takes the final vtable slot.
    /// </summary>
    [ComImport()]
    [TypeIdentifier()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4042C624-389C-4AFC-A630-9DF854A541FC")]
    public interface IUIAutomationTreeWalker
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetParentElementBuildCache(
            [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement element,
            [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);

        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetFirstChildElementBuildCache(
            [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement element,
            [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);

        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetLastChildElementBuildCache(
            [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement element,
            [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);

        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetNextSiblingElementBuildCache(
            [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement element,
            [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);

        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetPreviousSiblingElementBuildCache(
            [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement element,
            [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);

        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement NormalizeElementBuildCache(
            [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement element,
            [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);

        IUIAutomationCondition condition
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }


    [ComImport()]
    [TypeIdentifier()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A94CD8B1-0844-4CD6-9D2D-640537AB39E9")]
    public interface IUIAutomationValuePattern
    {
        /// <summary>
        /// The string goes to native code as a BSTR.
        /// </summary>
        void SetValue([In, MarshalAs(UnmanagedType.BStr)] string val);
    }

    [ComImport()]
    [TypeIdentifier()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0FAEF453-9208-43EF-BBB2-3B485177864F")]
    public interface IUIAutomationWindowPattern
    {
        void Close();
        /// <summary>
        /// milliseconds and the result are both ints. The result is the native out-value, and a
        /// failure raises an exception instead.
        /// </summary>
        int WaitForInputIdle([In] int milliseconds);
        void SetWindowVisualState([In] WindowVisualState state);
    }
}
