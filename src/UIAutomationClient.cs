using System;
using System.Linq;
using Accessibility;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Automation;


namespace UIAutomationClient
{
    #region Interfaces


    #region Interface for ExpandCollapse data pattern

    /// <summary> 
    /// ExpandCollapsePattern interface definition.
    /// </summary>
    [ComImport, Guid("619BE086-1F4E-4EE4-BAFA-210128738730"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationExpandCollapsePattern
    {
        /// <summary> 
        /// Displays all child nodes, controls, or content of the control.
        /// </summary>
        void Expand();

        /// <summary> 
        /// Hides all child nodes, controls, or content of the control.
        /// </summary>
        void Collapse();
    }

    #endregion Interface for ExpandCollapse data pattern

    #region Interface for Grid data pattern

    /// <summary> 
    /// GridPattern interface definition.
    /// </summary>
    [ComImport, Guid("414C3CDC-856B-4F5B-8538-3131C6302550"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationGridPattern
    {
        ///<summary> 
        /// Gets the UI Automation element at the specified row and column in the grid.
        /// </summary>
        /// <param name="row">Row of the specified item.</param>
        /// <param name="column">Column of the specified item.</param>
        ///<returns> Returns an IUIAutomationElement representing the cell at the specified row and column, or nullptr if either row or column is not valid.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetItem([In] int row, [In] int column);
    }

    #endregion Interface for Grid data pattern

    #region Interface for Dock data pattern

    /// <summary> 
    /// IUIAutomationDockPattern interface definition.
    /// </summary>
    [ComImport, Guid("FDE5EF97-1464-48F6-90BF-43D0948E86EC"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationDockPattern
    {
        /// <summary> 
        /// Sets the dock position of the object represented by the object that implements IDockProvider and 
        /// raises an event that specifies the new and old dock position as event data.
        /// </summary>
        /// <param name="dockPos">Requested position of the UI object.</param>
        void SetDockPosition([In] DockPosition dockPos);
    }

    #endregion Interface for Dock data pattern

    #region Interface for ItemContainer data pattern


    /// <summary> 
    /// IUIAutomationItemContainerPattern interface definition.
    /// </summary>
    [ComImport, Guid("C690FDB2-27A8-423C-812D-429773C9084E"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationItemContainerPattern
    {
        /// <summary> 
        /// Retrieves an element within a virtualized container, based on a specified UI Automation property value. 
        /// </summary>
        /// <param name="pStartAfter">Virtualized item from which to start the search. Can be nullptr to indicate that the search begins from the first item.</param>
        /// <param name="propertyId">Identifier of a UI Automation property. For a list of property identifiers, see UI Automation Property Identifiers.</param>
        /// <param name="value">Variant containing the property value of the item to find.</param>
        /// <returns> Returns an IUIAutomationElement representing the first item to match the specified criteria, or returns nullptr (Nothing) if no item in the container matches the specified criteria.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement FindItemByProperty([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement pStartAfter, [In] int propertyId, [In, MarshalAs(UnmanagedType.Struct)] object value);
    }


    #endregion Interface for ItemContainer data pattern

    #region Interface to set the focus on the element and to access methods which are common to all UI Automation elements.

    /// <summary> 
    /// IUIAutomationElement interface definition.
    /// </summary>
    [ComImport, Guid("D22108AA-8AC5-49A5-837B-37BBB3D7591E"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationElement
    {
        /// <summary> 
        /// Sets the keyboard input focus to the UI Automation element represented by the current UIAutomationElement.
        /// </summary>
        void SetFocus();

        /// <summary> 
        /// Gets the run-time identifier of the UI Automation element represented by the current UIAutomationElement.
        /// </summary>
        /// <returns> Returns the run-time identifier of the UI Automation element, or nullptr (Nothing) if the UI Automation element is no longer available.</returns>
        System.Array GetRuntimeId();
       
        /// <summary> 
        /// Retrieves a new UIAutomationElement instance referring to a child or descendant element that matches the specified conditions, 
        /// with desired properties and control pattern instances pre-cached.
        /// </summary>
        /// <param name="scope">Scope of the search.</param>
        /// <param name="condition">Search conditions.</param>
        /// <param name="cacheRequest">Desired properties and control patterns to cache.</param>
        /// <returns> Returns an IUIAutomationElement that represents the first matching element.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement FindFirstBuildCache([In] TreeScope scope, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCondition condition, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);

        /// <summary> 
        /// Retrieves a new UIAutomationElement instance referring to one or more child elements or descendants elements that match the specified conditions, 
        /// with desired properties and control pattern instances pre-cached.
        /// </summary>
        /// <param name="scope">Scope of the search.</param>
        /// <param name="condition">Search conditions.</param>
        /// <param name="cacheRequest">Desired properties and control patterns to cache.</param>
        /// <returns> Returns an IUIAutomationElement that represents the matching elements.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElementArray FindAllBuildCache([In] TreeScope scope, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCondition condition, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);

        /// <summary> 
        /// Gets a new UIAutomationElement with an updated cache. 
        /// </summary>
        /// <remarks> This method is provided for use with connection-oriented transports. Do not use it unless you are using a custom transport.</remarks>
        /// <param name="cacheRequest">properties and control patterns to cache.</param>
        /// <returns> Returns an updated UIAutomationElement that represents the specified element in its current state.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement BuildUpdatedCache([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);

        /// <summary> 
        /// Retrieves the current value of the specified property for the UI Automation element. 
        /// </summary>
        /// <remarks> 
        /// This method is slow because it communicates with the UI Automation element only when it is called. 
        /// If instead you need to get a property of a UI Automation element whose value will not change, you should obtain 
        /// its current value from a UIAutomationElement and use GetCachedPropertyValue.
        /// </remarks>
        /// <param name="propertyId">Identifier of the property to retrieve. For a list of property identifiers, see UI Automation Property Identifiers.</param>
        /// <param name="ignoreDefaultValue">Indicate whether to return a default value. TRUE returns a default value; otherwise FALSE.</param>
        /// <returns> Returns the current value of the property specified by propertyId, or a default value (VT_EMPTY) if an error occurs or if ignoreDefaultValue is TRUE and no specified property is supported.</returns>
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCurrentPropertyValueEx([In] int propertyId, [In] int ignoreDefaultValue);

        /// <summary> 
        /// Retrieves the cached value of the specified property from the cache. 
        /// </summary>
        /// <param name="propertyId">Identifier of the property to access. For a list of property identifiers, see UI Automation Property Identifiers.</param>
        /// <param name="ignoreDefaultValue">TRUE to return a default value; otherwise FALSE.</param>
        /// <returns>
        /// Variant containing the value of the property specified by propertyId, or a default value (VT_EMPTY) 
        /// if an error occurs or if ignoreDefault is TRUE and the specified property is not supported.
        /// </returns>
        [return:  MarshalAs(UnmanagedType.Struct) ]
        object GetCachedPropertyValueEx([In] int propertyId, [In] int ignoreDefaultValue);


        /// <summary> 
        /// Retrieves the specified control pattern interface of the UI Automation element. 
        /// </summary>
        /// <remarks> This method is slow because it communicates with the UI Automation element only when it is called. </remarks>
        /// <param name="patternId">Identifier of the control pattern. For a list of pattern identifiers, see UI Automation Control Pattern Identifiers.</param>
        /// <returns> Returns a pattern interface, or nullptr (Nothing) if the pattern is not supported, or an error occurs.</returns>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetCurrentPattern([In] int patternId);
     
        /// <summary> 
        /// Gets a pattern interface from the cache. 
        /// </summary>
        /// <param name="patternId">Identifier of the control pattern. For a list of pattern identifiers, see UI Automation Control Pattern Identifiers.</param>
        /// <returns> 
        /// Returns the specified pattern interface from the cache, or nullptr (Nothing) if the pattern is not supported, is not cached, or an error occurs.
        /// If this function returns nullptr (Nothing), this means the client provider did not pre-cache the pattern. <see cref="GetCurrentPattern">GetCurrentPattern</see> should be used.
        /// </returns>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetCachedPattern([In] int patternId);

        /// <summary> 
        /// Gets the parent of the UI Automation element represented by the current UIAutomationElement from the cache. 
        /// </summary>
        /// <returns> 
        /// Returns a new UIAutomationElement referring to the desired element. 
        /// If the element does not have a parent, nullptr (null) is returned.
        /// </returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetCachedParent();

        /// <summary> 
        /// Gets the first level of child elements of the UI Automation element represented by the UIAutomationElement from the cache. 
        /// </summary>
        /// <returns>Returns a list of UIAutomationElement instances that represents the child elements.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElementArray GetCachedChildren();
           
        /// <summary> 
        /// Retrieves a point on the element that is clickable.
        /// </summary>
        /// <param name="clickable">Receives the x-coordinate and y-coordinate of a clickable point.</param>
        /// <returns>False if no clickable points available, otherwise true</returns>
        int GetClickablePoint(out tagPOINT clickable);
    }
    #endregion Interface for element to access common properties.

    #region Interface for controls which are having invoke pattern control.

    /// <summary> 
    /// InvokePattern interface definition.
    /// </summary>
    [ComImport, Guid("FB377FBE-8EA6-46D5-9C73-6499642D3059"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationInvokePattern
    {
        /// <summary> 
        /// Requests that the control initiate its action.
        /// </summary>
        void Invoke();
    }

    #endregion

    #region Interface for controls which are having LegacyIAccessible pattern control.

    /// <summary> 
    /// LegacyIAccessible interface definition.
    /// </summary>
    [ComImport, Guid("828055AD-355B-4435-86D5-3B51C14A9B1B"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationLegacyIAccessiblePattern
    {
        /// <summary> 
        /// Modifies the selection or moves the keyboard focus, depending on the flags that are set.
        /// </summary>
        /// <param name="flagsSelect">Flags that specify the selection or focus change.</param>
        void Select(int flagsSelect);

        /// <summary> 
        /// Performs the associated action for this accessible object.
        /// </summary>
        void DoDefaultAction();

        /// <summary> 
        /// Sets the text contents of the control.
        /// </summary>
        /// <param name="szValue">The new value for the associated accessible object.</param>
        void SetValue([MarshalAs(UnmanagedType.LPWStr)] string szValue);

        /// <summary> 
        /// Gets the IAccessible interface corresponding to the patterned element.
        /// </summary>
        /// <returns> Returns the IAccessible interface for the currently patterned element.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IAccessible GetIAccessible();

    }

    #endregion Interface for controls which are having LegacyIAccessible pattern control.

    #region Interface for controls which are having MultipleView pattern control.

    /// <summary> 
    /// MultipleViewPattern interface definition.
    /// </summary>
    [ComImport, Guid("8D253C91-1DC5-4BB5-B18F-ADE16FA495E8"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationMultipleViewPattern
    {
        /// <summary> 
        /// Returns the name of the specified view.
        /// </summary>
        /// <param name="view">Control-specific view identifier.</param>
        /// <returns> Returns a string that contains the name of the view.</returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetViewName([In] int view);

        /// <summary> 
        /// Sets the view of the control.
        /// </summary>
        /// <param name="view">The view to set.  A control-specific view identifier.</param>
        void SetCurrentView([In] int view);
    }

    #endregion Interface for controls which Multiple view pattern control.

    #region Interface for cache request

    /// <summary> 
    /// CacheRequest interface definition.
    /// </summary>
    [ComImport, Guid("B32A92B5-BC25-4078-9C08-D7EE95C48E03"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationCacheRequest
    {
        /// <summary> 
        /// Adds a property to the cache request.
        /// </summary>
        /// <param name="propertyId">Identifier of the property to be added to the cache request. For a list of property identifiers, see UI Automation Property Identifiers.</param>
        void AddProperty([In] int propertyId);

        /// <summary> 
        /// Adds a pattern to the cache request.
        /// </summary>
        /// <param name="patternId">Identifier of the pattern to be added to the cache request. For a list of pattern identifiers, see UI Automation Control Pattern Identifiers.</param>
        void AddPattern([In] int patternId);

        /// <summary> 
        /// Creates a copy of the cache request that identifies the same cached data, and which can be modified without modifying the original request.
        /// </summary>
        /// <returns> Returns a new IUIAutomationCacheRequest instance that represents the clone.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationCacheRequest Clone();

        /// <summary> 
        /// Specifies which elements will have properties and control patterns cached.
        /// </summary>
        TreeScope TreeScope 
        {
            // In an IUnknown-based COM interface, every accessor occupies its own vtable slot in
            // declaration order. This get must stay ahead of the set, and the property must stay
            // between Clone and TreeFilter.
            get;
            // The set accessor takes the scope by value as an [In] enum. Its underlying int is
            // passed unchanged to native code, so the managed enum values must match the native
            // ones.
            [param: In]
            set;
        }

        /// <summary> 
        /// Specifies a property to determine which elements in the direct hierarchy of the UIAutomationElement will have properties and control patterns cached.
        /// </summary>
        /// <remarks> 
        /// The specified Condition serves as a filter to determine whether properties and patterns in the cache request will be applied to particular elements in the tree. 
        /// The filter can either be applied to those elements that are children of the element on which caching is initiated, or those that are the parent of that element.
        /// For more information, see CacheRequest Overview.
        /// </remarks>
        /// <returns>Returns the condition being used as a filter.</returns>
        IUIAutomationCondition TreeFilter
        {
            // The condition comes back as a COM interface pointer and is wrapped in a
            // runtime-callable wrapper. It may be null if no filter has been set, so check before
            // use.
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            // The new filter is passed as an interface pointer. The native side takes its own
            // reference, so releasing the managed wrapper afterwards does not invalidate the
            // filter.
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary> 
        /// Gets or sets a value that indicates whether UI Automation returns full UI Automation elements or partial references.
        /// </summary>
        /// <remarks> 
        /// When the AutomationElementMode of the cache request is set to Full, use GetCachedElement to return a UIAutomationElement instance that represents a
        /// full UI Automation element so clients can use the UIAutomationElement to call into providers.When the AutomationElementMode of the cache request is set to None, UI Automation
        /// returns a reference to a UI Automation element. AutomationElementMode.None is used for cases where the client doesn't need to call the element's providers. 
        /// </remarks>
        AutomationElementMode AutomationElementMode
        {
            // The mode travels as the underlying int of the enum. The getter must stay before the
            // setter to keep the vtable slot order.
            get;
            // Setting the mode to None means the elements returned hold only cached data. Calls
            // that reach the provider, such as current property or pattern reads, cannot be made
            // on them.
            [param: In]
            set;
        }
    }
    #endregion Interface for cache request

    #region Interface for ELements of the array.

    /// <summary>
    /// A collection of UI Automation elements.
    /// </summary> 
    [ComImport, Guid("14314595-B4BC-4055-95F2-58F2E42C9855"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationElementArray
    {
        /// <summary>
        /// Gets the number of elements in the collection.
        /// </summary>
        int Length
        {
            // Valid indices for GetElement run from 0 to Length minus 1. A Length of 0 means the
            // collection is empty, and no index is valid.
            get;
        }

        /// <summary>
        /// Gets an item from the collection by index.
        /// </summary>
        /// <param name="index">Zero-based index.</param>
        /// <returns>Returns the specified element.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetElement([In] int index);
    }

    #endregion Interface for ELements of the array.

    #region Interface for controls which are having individual condition null, and, or control patterns

    /// <summary> 
    /// Base of all conditions used to filter UI Automation elements; it has no members of its own.
    /// </summary>
    [ComImport, Guid("352FFBA8-0973-437C-A61F-F64CAFD81DF9"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationCondition
    {
    }

    /// <summary> 
    /// Represents a compound condition that is true if both its subconditions are true.
    /// </summary>
   [ComImport, Guid("A7D0AF36-B912-45FE-9855-091DDC174AEC"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationAndCondition : IUIAutomationCondition
    {
        /// <summary>
        /// Gets the Conditions that is contained in this composite condition.
        /// </summary>
        /// <returns>An array of conditions that make up the composite condition.</returns>
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UNKNOWN, SafeArrayUserDefinedSubType = typeof(IUIAutomationCondition))]
        System.Array GetChildren();
    }

    /// <summary> 
    /// Represents a compound condition in which the tree-view control will match the elements that don't satisfy the specified condition.
    /// </summary>
    [ComImport, Guid("F528B657-847B-498C-8896-D52B565407A1"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationNotCondition : IUIAutomationCondition
    {

        /// <summary>
        /// Gets the condition - of which the current condition is a negation.
        /// </summary>
        /// <returns>The negated condition.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationCondition GetChild();

    }

    /// <summary> 
    /// Represents a compound condition that is true if either of its subconditions are true.
    /// </summary>
    [ComImport, Guid("8753F032-3DB1-47B5-A1FC-6E34A266C712"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationOrCondition : IUIAutomationCondition
    {
        /// <summary>
        /// Gets the Conditions that are contained in this composite condition.
        /// </summary>
        /// <returns>An array of conditions that make up the composite condition.</returns>
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UNKNOWN, SafeArrayUserDefinedSubType = typeof(IUIAutomationCondition))]
        System.Array GetChildren();
    }
    #endregion Interface for controls which are having individual condition null, or control patterns

    #region Interface for controls which are having individual property condition
    /// <summary> 
    /// Represents a simple condition for filtering elements based on the value of their properties.
    /// </summary>
    [ComImport, Guid("99EBF2CB-5578-4267-9AD4-AFD6EA77E94B"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationPropertyCondition : IUIAutomationCondition
    {
        /// <summary>
        /// Gets a unique identifier for the property to test.
        /// </summary>
        /// <returns> Returns the unique identifier of the property to test. For a list of property IDs, see UI Automation Properties Overview and UI Automation Property Identifiers.</returns>
        int propertyId
        {
            // This getter returns the raw integer property identifier. Compare it against the
            // library's numeric property identifiers, not against programmatic names.
            get;
        }

        /// <summary>
        /// Gets the value to search for in the specified property.
        /// </summary>
        /// <returns>Returns the value to search for in the specified property.</returns>
        object PropertyValue
        {
            // The value is returned as a VARIANT converted to a managed object. An empty VARIANT
            // arrives as null, and the runtime type depends on the property, for example a string
            // for a name or an int for a process identifier.
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Gets a flags value used to determine the behavior of the comparison when searching for the specified property value.
        /// </summary>
        /// <returns>
        /// Returns the PropertyConditionFlags value or values used to determine the behavior of the comparison when searching for the specified property.  If multiple flags are specified, they are combined using the logical OR operator (|).
        /// </returns>
        PropertyConditionFlags PropertyConditionFlags
        {
            // The flags are OR-combined bits. Test them with a bitwise AND rather than equality,
            // because a value may hold several flags at once.
            get;
        }

    }

   

    #endregion Interface for controls which are having individual property condition.

    #region Interface of IUIAutomationFocusChangedEventHandler which is used to register for the focus event handling.

    /// <summary> 
    /// IUIAutomationFocusChangedEventHandler interface definition for focus change handling.
    /// </summary>
    [ComImport, Guid("C270F6B5-5C69-4290-9745-7A7F97169468"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationFocusChangedEventHandler
    {
        /// <summary> 
        /// Called by UI Automation to provide notification when focus changes on the specified UI Automation element.
        /// </summary>
        /// <param name="sender">The UI Automation element that currently has keyboard focus.</param>
        void HandleFocusChangedEvent([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement sender);
    }

    #endregion Interface of IUIAutomationFocusChangedEventHandler which is used to register for the focus event handling.

    #region Interface of IUIAutomationPropertyChangedEventHandler which is used to register property changed event handling.

    /// <summary> 
    /// IUIAutomationPropertyChangedEventHandler interface definition for property change event.
    /// </summary>
    [ComImport, Guid("40CD37D4-C756-4B0C-8C6F-BDDFEEB13B50"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationPropertyChangedEventHandler
    {
        /// <summary>  
        /// Called by UI Automation to provide notification that the specified property has changed.
        /// Clients can then work with UI Automation from the client's own threads. 
        /// </summary>
        /// <param name="sender">The UI Automation element with the changed property.</param>
        /// <param name="propertyId">The identifier of the changed property.</param>
        /// <param name="newValue">The new value of the property.</param>
        void HandlePropertyChangedEvent([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement sender, [In] int propertyId, [In, MarshalAs(UnmanagedType.Struct)] object newValue);

    }

    #endregion Interface of IUIAutomationPropertyChangedEventHandler which is used to register property changed event handling.

    #region Interface of IUIAutomationEventHandler which is used to register automation event handling.

    /// <summary> 
    ///IUIAutomationEventHandler interface definition for IUIAutomationEventHandler handling.
    /// </summary>
    [ComImport, Guid("146C3C17-F12E-4E22-8C27-F894B9B79C69"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationEventHandler
    {
        /// <summary>  
        /// Called by UI Automation to provide notification that the specified event has occurred on the specified UI Automation element.
        /// </summary>
        /// <param name="sender">The UI Automation element from which the event originated.</param>
        /// <param name="eventId">The identifier of the event that occurred.</param>
        void HandleAutomationEvent([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement sender, [In] int eventId);
    }

    #endregion 

    #region Interface for controls which are having proxy factory

    /// <summary> 
    /// ProxyFactory interface definition.
    /// </summary>
    [ComImport, Guid("85B94ECD-849D-42B6-B94D-D6DB23FDF5A4"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationProxyFactory
    {
        /// <summary> 
        /// Creates an IRawElementProviderSimple for a specified UI Automation element.
        /// </summary>
        /// <param name="hwnd">Window handle for the UI Automation element.</param>
        /// <param name="idObject">Object identifier for the UI Automation element. For more information, see the OBJID.</param>
        /// <param name="idChild">Child object identifier for the UI Automation element.</param>
        /// <returns> 
        /// Created IRawElementProviderSimple. If hr is anything except S_OK, pRetVal should be ignored. If the creation itself worked but there was no provider to create (for example, if the window passed in is not a Win32 window), then nullptr (Nothing) is provided.
        /// </returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        System.Windows.Automation.Provider.IRawElementProviderSimple CreateProvider([In] IntPtr hwnd, [In] int idObject, [In] int idChild);

        /// <summary> 
        /// Gets a unique identifier for the proxy factory. If this factory is not one that operates on an HWND level, this can be a BSTR with zero length.
        /// </summary>
        /// <returns> Returns an a unique identifier for the proxy factory. </returns>
        string ProxyFactoryId
        {
            // The identifier comes back as a BSTR. A factory that does not work at window level
            // may return a zero-length string, so compare the result with string equality rather
            // than testing for null only.
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }

    /// <summary> 
    /// ProxyFactoryEntry interface definition.
    /// </summary>
    [ComImport, Guid("D50E472E-B64B-490C-BCA1-D30696F9F289"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationProxyFactoryEntry
    {
        /// <summary> 
        /// Gets the proxy factory.
        /// </summary>
        /// <returns>Returns the proxy factory.</returns>
        IUIAutomationProxyFactory ProxyFactory
        {
            // The factory is returned as a COM interface pointer wrapped in a runtime-callable
            // wrapper. It is the same factory that was passed to CreateProxyFactoryEntry when this
            // entry was built.
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary> 
        /// Gets or sets the window class name to match.
        /// </summary>
        /// <remarks> 
        /// When matching the class name or image name, the implementation of ProxyFactoryEntry uses EndsWith or StartsWith if AllowSubstringMatch is set to TRUE; otherwise, the implementation uses CompareString.
        /// </remarks>
        /// <returns> Returns the window class name to match.</returns>
        string ClassName
        {
            // This getter returns a BSTR that the marshaler converts to a managed string and then
            // releases. A null BSTR arrives as a null string, so callers must handle null as well
            // as an empty name.
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The setter marshals the managed string as a null-terminated UTF-16 pointer, while
            // the getter above receives a BSTR. The two accessors use different string types on
            // purpose. The getter's returned BSTR is freed by the marshaler after it is copied
            // into a managed string. The setter's buffer is only valid during the call, so the
            // callee must copy it.
            [param: In, MarshalAs(UnmanagedType.LPWStr)]
            set;
        }

        /// <summary> 
        /// Gets or sets the module (main EXE file name) to match.
        /// </summary>
        /// <remarks> 
        /// When matching the class name or image name, the implementation of ProxyFactoryEntry uses EndsWith or StartsWith if AllowSubstringMatch is set to TRUE; otherwise, the implementation uses CompareString.
        /// </remarks>
        /// <returns> Returns the module (main EXE file name) to match.</returns>
        string ImageName
        {
            // This getter returns a BSTR that is converted and released by the marshaler, and a
            // null BSTR becomes null. Keep this accessor before the setter, because in an
            // IUnknown-based interface each accessor takes its own vtable slot in declaration
            // order.
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // As with ClassName, the setter passes a null-terminated UTF-16 pointer while the
            // getter returns a BSTR. Changing either attribute changes the native signature the
            // slot is called with and corrupts the call.
            [param: In, MarshalAs(UnmanagedType.LPWStr)]
            set;
        }

        /// <summary> 
        /// Gets or sets a value specifying whether the class name and module (main EXE file name) should be matched by the beginning or the end of the string.
        /// </summary>
        /// <remarks> If this flag is set, the matching code (hardcoded system entries) uses EndsWith or StartsWith to match the class and module names; otherwise, an exact match is used.</remarks>
        /// <returns>Returns a value that specifies whether the class name and module (main EXE file name) should be matched by the beginning or the end of the string.</returns>
        int AllowSubstringMatch
        {
            // The value is a native BOOL carried as int: zero means false and any nonzero value
            // means true. Do not compare the result with 1.
            get;
            // When setting, pass 0 or 1. The property's get accessor sits in the slot before this
            // set accessor, so declaring them in the other order would swap the calls.
            [param: In]
            set;
        }

        /// <summary> 
        /// Gets or sets a value that specifies whether to match the class name for any class in the hierarchy of the window being examined, or to match only the window’s immediate class.
        /// </summary>
        /// <returns> Returns a value that specifies whether to match the class name for any class in the hierarchy of the window being examined, or to only match its immediate class.</returns>
        int CanCheckBaseClass
        {
            // This is a native BOOL exposed as int. Zero means only the window's immediate class
            // is matched, and any nonzero value means base classes may match as well.
            get;
            // Write 0 or 1. The set accessor must stay after the get accessor because the vtable
            // layout follows declaration order.
            [param: In]
            set;
        }
    }
    #endregion Interface for controls which are having proxy factory

    #region IUIAutomation interface which is the main UI Automatio

    /// <summary> 
    /// IUiAutomation interface definition.
    /// </summary>
    [ComImport, Guid("30CBE57D-D9D0-452A-AB13-7AC5AC4825EE"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomation
    {
        /// <summary> 
        /// Compares two UI Automation elements to determine whether they represent the same underlying UI element.
        /// </summary>
        /// <param name="el1">IUIAutomationElement for the first element.</param>
        /// <param name="el2">IUIAutomationElement for the second element.</param>
        /// <returns> Returns TRUE if the elements are the same; otherwise, FALSE.</returns>
        int CompareElements([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement el1, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement el2);

        /// <summary> 
        /// Compares two integer arrays containing run-time identifiers (IDs) to determine whether their content is the same and they belong to the same UI element.
        /// </summary>
        /// <param name="runtimeId1">First run-time identifier to be compared.</param>
        /// <param name="runtimeId2">Second run-time identifier to be compared.</param>
        /// <returns> TRUE if both IDs are the same; otherwise, FALSE.</returns>
        int CompareRuntimeIds([In] System.Array runtimeId1, [In] System.Array runtimeId2);

        /// <summary> 
        /// Gets the element that has the keyboard focus.
        /// </summary>
        /// <returns> Returns the element with the focus, or the root element if there is no focused element.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetFocusedElement();
        
        /// <summary> 
        /// Returns the root UI Automation element that represents the desktop, with properties and control patterns pre-cached as specified by the cacheRequest.
        /// </summary>
        /// <param name="cacheRequest">Properties and patterns to be pre-cached.</param>
        /// <returns> Returns the root Microsoft UI Automation element.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetRootElementBuildCache([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);

        /// <summary> 
        /// Returns a UI Automation element for the specified window handle, with properties and control patterns pre-cached as specified by the cacheRequest.
        /// </summary>
        /// <remarks> If hwnd belongs to a window whose integrity level is higher than that of the calling process, the function fails, This is a security precaution. 
        /// For example, a process with Medium integrity level cannot query the UI Automation tree for a window with High integrity level.
        /// </remarks>
        /// <param name="hwnd">Window handle of the UI Automation element to be returned.</param>
        /// <param name="cacheRequest">Properties and patterns to be pre-cached.</param>
        /// <returns> Returns a UI Automation element.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement ElementFromHandleBuildCache([In] IntPtr hwnd, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);

        /// <summary> 
        /// Returns the top-level UI Automation element at the specified point on the desktop, with properties and control patterns pre-cached as specified by the cacheRequest.
        /// </summary>
        /// <param name="pt">Screen coordinates.</param>
        /// <param name="cacheRequest">Properties and patterns to be pre-cached.</param>
        /// <returns> Returns a single Microsoft UI Automation element that represents the top-level element at the specified point. If there is more than one top-level UI element at the specified point, then UI Automation chooses the element that is on top.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement ElementFromPointBuildCache([In] tagPOINT pt, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);

        /// <summary> 
        /// Creates a specialized IUIAutomationTreeWalker instance that you can use to traverse Microsoft UI Automation trees across precomputed views or to traverse 
        /// custom views that are based on particular IUIAutomationCondition conditions for elements and their neighbors in the trees.
        /// </summary>
        /// <param name="pCondition">Condition that defines the view of the Microsoft UI Automation tree, which is also referred to as a custom view.</param>
        /// <returns> Returns an IUIAutomationTreeWalker that can be used to traverse and discover elements in the tree.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationTreeWalker CreateTreeWalker([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCondition pCondition);

        /// <summary> 
        /// Retrieves a predefined IUIAutomationCondition interface that selects all UI items.
        /// </summary>
        /// <returns>Returns an IUIAutomationCondition that accepts all elements.</returns>
        IUIAutomationCondition RawViewCondition
        {
            // The condition accepts every element. Each call may return a different wrapper, so
            // test for it with CompareElements-style logic or by behaviour, never by reference
            // equality.
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary> 
        /// Retrieves a predefined IUIAutomationCondition interface that selects elements that are considered by UI Automation to be significant for display in a control view of the Microsoft UI Automation tree.
        /// </summary>
        /// <returns>Returns an IUIAutomationCondition that accepts the elements in the Control View of the UI Automation tree.</returns>
        IUIAutomationCondition ControlViewCondition
        {
            // The control-view condition is returned as an interface pointer. It can be passed
            // straight to CreateTreeWalker or combined using the And, Or and Not factory methods.
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary> 
        /// Retrieves a predefined IUIAutomationCondition interface that selects UI items that contain data; that is, the content of the UI.
        /// </summary>
        /// <returns>Returns an IUIAutomationCondition that accepts the elements in the Content View of the UI Automation tree.</returns>
        IUIAutomationCondition ContentViewCondition
        {
            // The content-view condition selects a subset of the control view, so a search using
            // it finds no more elements than a search using ControlViewCondition.
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary> 
        /// Creates a cache request.
        /// </summary>
        /// <returns>The CacheRequest created.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationCacheRequest CreateCacheRequest();

        /// <summary> 
        /// Retrieves an IUIAutomationCondition that selects all elements.
        /// </summary>
        /// <returns>Returns an IUIAutomationCondition that accepts all elements.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationCondition CreateTrueCondition();

        /// <summary> 
        /// Retrieves an IUIAutomationCondition that selects no elements.
        /// </summary>
        /// <returns>Returns an IUIAutomationCondition that accepts no elements.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationCondition CreateFalseCondition();

        /// <summary> 
        /// Creates a condition that selects elements that have a property with the specified value, and allows optional modification of the property condition's behavior by using the specified PropertyConditionFlags.
        /// </summary>
        /// <param name="propertyId">Property identifier.</param>
        /// <param name="value">Property value.</param>
        /// <param name="flags">PropertyConditionFlags enumeration value or values to modify the behavior of the condition.</param>
        /// <returns> PropertyCondition that matches elements with the specified property value.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationCondition CreatePropertyConditionEx([In] int propertyId, [In, MarshalAs(UnmanagedType.Struct)] object value, [In] PropertyConditionFlags flags);

        /// <summary>
        /// Retrieves an IUIAutomationCondition that is the logical AND of two or more conditions.
        /// </summary>
        /// <param name="conditions">A safe array of conditions you want to logically AND together.</param>
        /// <returns> A condition that is the logical AND of two or more conditions. If only one condition is passed in, no AND conditions are created. Instead, the original condition is returned. If no conditions are passed, this method returns nullptr.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationCondition CreateAndConditionFromArray([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UNKNOWN, SafeArrayUserDefinedSubType = typeof(IUIAutomationCondition))] System.Array conditions);

        /// <summary>
        /// Retrieves an IUIAutomationCondition that is the logical OR of two or more other conditions.
        /// </summary>
        /// <param name="conditions">Safe array of conditions you want to logically OR together.</param>
        /// <returns> 
        /// If two or more conditions are passed, a condition that is the logical OR of the conditions. If only one condition is passed, the original condition is returned. 
        /// If no conditions are passed, this method returns nullptr (0).
        /// </returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationCondition CreateOrConditionFromArray([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UNKNOWN, SafeArrayUserDefinedSubType = typeof(IUIAutomationCondition))] System.Array conditions);

        /// <summary>
        /// Creates a condition that is the negative of a specified condition.
        /// </summary>
        /// <param name="condition">Condition to negate.</param>
        /// <returns>
        /// Returns the negative of the condition.
        /// </returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationCondition CreateNotCondition([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCondition condition);

        /// <summary>
        /// Registers a method that handles Microsoft UI Automation events.
        /// </summary>
        /// <param name="eventId">Event identifier for the handler. Must be the identifier for an event supported by the Microsoft UI Automation element. For a list of event identifiers, see UI Automation Event Identifiers.</param>
        /// <param name="element">An IUIAutomationElement interface that represents the Microsoft UI Automation element to watch for change events.</param>
        /// <param name="scope">Value of the TreeScope enumeration defining the extent of the subtree to watch for change events.</param>
        /// <param name="cacheRequest">Cache request to retrieve properties and patterns with a handler. Can be nullptr (Nothing), in which case no element properties or control patterns are cached.</param>
        /// <param name="handler">Event handler.</param>
        void AddAutomationEventHandler([In] int eventId, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement element, [In] TreeScope scope, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationEventHandler handler);

        /// <summary>
        /// Unregisters a method that handles events.
        /// </summary>
        /// <param name="eventId">Event identifier for the handler. For a list of event identifiers, see EventId Property.</param>
        /// <param name="element">An IUIAutomationElement interface that represents the UI Automation element from which the handler is to receive events.</param>
        /// <param name="handler">Event handler that was passed to AddAutomationEventHandler.</param>
        void RemoveAutomationEventHandler([In] int eventId, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement element, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationEventHandler handler);

        /// <summary>
        /// Registers a method that handles property-changed events.
        /// </summary>
        /// <param name="element">The UI Automation element to watch for property-changed events.</param>
        /// <param name="scope">Value of the TreeScope enumeration defining the extent of the subtree to watch for change events.</param>
        /// <param name="cacheRequest">Cache request to retrieve properties and patterns with a handler. Can be nullptr (Nothing), in which case, no element properties or control patterns are cached.</param>
        /// <param name="handler">Property-change event handler.</param>
        /// <param name="propertyArray">Array of property identifiers that specifies which property-change events to handle. 
        /// For a list of property identifiers, see UI Automation Property Identifiers. 
        /// Specify nullptr to listen for change events for all cacheable properties and control pattern availability. 
        /// To listen for control pattern availability, use the identifiers in the list of pattern availability properties.
        /// </param>
        void AddPropertyChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement element, [In] TreeScope scope, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationPropertyChangedEventHandler handler, [In] System.Array propertyArray);

        /// <summary>
        /// Unregisters a method that handles property-changed events.
        /// </summary>
        /// <param name="element">The UI Automation element handling property-changed events to remove.</param>
        /// <param name="handler">Property-change event handler to remove.</param>
        void RemovePropertyChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement element, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationPropertyChangedEventHandler handler);

        /// <summary>
        /// Registers a method that listens for structure-changed events.
        /// </summary>
        /// <param name="element">Element to watch for structure-changed events.</param>
        /// <param name="scope">Value of the TreeScope enumeration to define the scope of the subtree to watch for changes. For a list of scope values, see TreeScope Enumeration.</param>
        /// <param name="cacheRequest">Pointer to an IUIAutomationCacheRequest interface for a cache request to retrieve properties and patterns with the handler. Can be nullptr (Nothing), in which case, no element properties or control patterns are cached.</param>
        /// <param name="handler">The structure–changed event handler.</param>
        void AddStructureChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement element, [In] TreeScope scope, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationStructureChangedEventHandler handler);

        /// <summary>
        /// Unregisters a method that listens for structure-changed events.
        /// </summary>
        /// <param name="element">The UI Automation element from which the handler should no longer receive structure–change notification events.</param>
        /// <param name="handler">Event handler to remove.</param>
        void RemoveStructureChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement element, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationStructureChangedEventHandler handler);

        /// <summary>
        /// Registers a method that handles focus-changed events.
        /// </summary>
        /// <param name="cacheRequest">Cache request to retrieve properties and patterns with a handler. Can be nullptr (Nothing), in which case, no element properties or control patterns are cached.</param>
        /// <param name="handler">Focus-changed event handler to add.</param>
        void AddFocusChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationFocusChangedEventHandler handler);

        /// <summary>
        /// Unregisters a method that handles focus-changed events.
        /// </summary>
        /// <param name="handler">Event handler to remove.</param>
        void RemoveFocusChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationFocusChangedEventHandler handler);

        /// <summary>
        /// Unregisters all registered Microsoft UI Automation event handlers.
        /// </summary>
        void RemoveAllEventHandlers();

        /// <summary>
        /// Creates an entry for a custom proxy.
        /// </summary>
        /// <param name="factory">Custom proxy factory.</param>
        /// <returns> Created IUIAutomationProxyFactoryEntry</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationProxyFactoryEntry CreateProxyFactoryEntry([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationProxyFactory factory);
        
        /// <summary>
        /// Gets the proxy factory mapping table.
        /// </summary>
        /// <returns>Returns the proxy factory mapping table.</returns>
        IUIAutomationProxyFactoryMapping ProxyFactoryMapping
        {            
            // The mapping table is returned as an interface pointer. This accessor has only a
            // getter, so the table is replaced through its own methods rather than by assignment.
            [return: MarshalAs(UnmanagedType.Interface)]
            get;            
        }

        /// <summary>
        /// Gets the programmatic name of the property that is associated with the specified property identifier.
        /// </summary>
        /// <param name="property">Identifier of the property whose programmatic name you want to retrieve. For a list of property identifiers, see UI Automation Property Identifiers.</param>
        /// <returns> Returns the programmatic name of the property specified in the property parameter. If no name exists for the property, returns a BSTR starting with character L'#', followed by the decimal value of the property. The returned name can be used only in string comparisons, not as a property identifier. If memory cannot be allocated, returns nullptr (Nothing)</returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPropertyProgrammaticName([In] int property);

        /// <summary>
        ///  Get the programmatic name of a control pattern.
        /// </summary>
        /// <param name="pattern">Identifier of the control pattern whose programmatic name you want to retrieve. For a list of pattern identifiers, see UI Automation Control Pattern Identifiers.</param>
        /// <returns> Returns the programmatic name of the control pattern specified in the pattern parameter. If no name exists for the control pattern, returns a BSTR starting with character L'#', followed by the decimal value of the control pattern. The returned name can be used only in string comparisons, not as a pattern identifier. If memory cannot be allocated, returns nullptr (Nothing) </returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPatternProgrammaticName([In] int pattern);

        /// <summary>
        /// Retrieves the programmatic names of the control patterns supported by a UI Automation element, and the programmatic names of properties that are supported by that element.
        /// </summary>
        /// <param name="pElement">The element to check. This argument must point to a UI Automation element; that is, to the interface of an object, not to the underlying native UI element.</param>
        /// <param name="patternIds">The control patterns supported by the element.</param>
        /// <param name="patternNames">SafeArray in which to return an array of programmatic names. See Remarks.</param>
        void PollForPotentialSupportedPatterns([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement pElement, out System.Array patternIds, out System.Array patternNames);
    
        /// <summary>
        /// Retrieves the programmatic names of the properties that are currently supported on a Microsoft UI Automation element, or properties supported by a future version of the element.
        /// </summary>
        /// <param name="pElement">The element to check. This argument must point to a UI Automation element; that is, to the interface of an object, not the underlying native UI element.</param>
        /// <param name="propertyIds">Zero-based array in which to return an array of property identifiers.</param>
        /// <param name="propertyNames">Returns an array of programmatic names. See Remarks.</param>
        void PollForPotentialSupportedProperties([In, MarshalAs(UnmanagedType.Interface)] IUIAutomationElement pElement, out System.Array propertyIds, out System.Array propertyNames); 
       
        /// <summary> 
        /// Gets the special value the underlying UI framework returns when a UI Automation client attempts to retrieve a pattern or property that is not supported by the UI element.
        /// </summary>
        /// <returns> Returns a value of type VARIANT that contains the special value.</returns>
        object ReservedNotSupportedValue
        {
            // The value is returned as a bare IUnknown, not as a VARIANT. Detect an unsupported
            // result by comparing identity with this object; comparing against null or a default
            // value will not work.
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
        }

        /// <summary> 
        /// Gets the special value the underlying UI framework returns when a UI Automation client attempts to retrieve an attribute value that contains a mixture of values from text ranges.
        /// </summary>
        /// <returns> Returns an IUnknown interface.</returns>
        object ReservedMixedAttributeValue
        {
            // This is also a bare IUnknown. A text attribute equal to this object means the range
            // mixes several values, so no single value applies.
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
        }

        /// <summary> 
        /// Returns the UI Automation element at the specified container and child ID, if it has already been fetched and is in the cache.
        /// </summary>
        /// <param name="accessible">Container IAccessible interface.</param>
        /// <param name="childId">Child ID if the UI element is a subelement of the container element.</param>
        /// <param name="cacheRequest">Properties and patterns to be pre-cached.</param>
        /// <returns> The UI Automation element.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement ElementFromIAccessibleBuildCache([In, MarshalAs(UnmanagedType.Interface)] IAccessible accessible, [In] int childId, [In, MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);
    }

    #endregion IUIAutomation interface which is the main UI Automation interface

    #endregion Interfaces

}
