/*
 * Checks that the interop declarations keep the layout COM relies on: struct sizes and field
 * offsets, the numbers of enums passed to COM, and the vtable order of interface methods. These
 * read the types only through Marshal and reflection, so they need no Application.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using UIAutomationClient;
using Xunit;

public class DeclarationTests
{
    [Fact]
    public void StructsMatchTheNativeLayout()
    {
        Assert.Equal(16, Marshal.SizeOf<tagRECT>());
        // tagRECT holds four 4-byte ints back to back, 16 bytes in all.
        Assert.Equal(new[] { 0, 4, 8, 12 }, new[] { "left", "top", "right", "bottom" }.Select(f => (int)Marshal.OffsetOf<tagRECT>(f)));
        Assert.Equal(new[] { 0, 4 }, new[] { "x", "y" }.Select(f => (int)Marshal.OffsetOf<tagPOINT>(f)));
    }

    [Fact]
    public void EnumValuesThatCrossToComKeepTheirNumbers()
    {
        Assert.Equal(TreeScope.TreeScope_Element | TreeScope.TreeScope_Children | TreeScope.TreeScope_Descendants, TreeScope.TreeScope_Subtree);
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, new[] { ScrollAmount.ScrollAmount_LargeDecrement, ScrollAmount.ScrollAmount_SmallDecrement,
            ScrollAmount.ScrollAmount_NoAmount, ScrollAmount.ScrollAmount_LargeIncrement, ScrollAmount.ScrollAmount_SmallIncrement }.Cast<int>());
        // Sorting each enum's values must give 1, 2, 4 and so on with no gap and no zero member,
        // so every member is a single bit.
        foreach (var flags in new[] { typeof(ProviderOptions), typeof(SynchronizedInputType) })
            Assert.Equal(Enumerable.Range(0, Enum.GetValues(flags).Length).Select(i => 1 << i), Enum.GetValues(flags).Cast<int>().OrderBy(v => v));
    }

    [Theory]
    [InlineData(typeof(IUIAutomationCacheRequest), "AddProperty,AddPattern,Clone,get_TreeScope,set_TreeScope,get_TreeFilter,set_TreeFilter,get_AutomationElementMode,set_AutomationElementMode")]
    [InlineData(typeof(IUIAutomationProxyFactoryEntry), "get_ProxyFactory,get_ClassName,set_ClassName,get_ImageName,set_ImageName,get_AllowSubstringMatch,set_AllowSubstringMatch,get_CanCheckBaseClass,set_CanCheckBaseClass")]
    public void AccessorsTakeTheirVtableSlotsInDeclarationOrder(Type type, string order)
    {
        // Sorting by COM slot shows each property's get and set sitting side by side in
        // declaration order.
        Assert.Equal(order.Split(','), type.GetMethods().OrderBy(m => Marshal.GetComSlotForMethodInfo(m)).Select(m => m.Name));
    }
}
