namespace VelreRia.VelreRia_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {

        private global::Microsoft.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
        {
            global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType xamlType = null;
            global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType userType;
            string typeName = _typeNameTable[typeIndex];
            global::System.Type type = _typeTable[typeIndex];

            switch (typeIndex)
            {
                case 0:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                    userType.Activator = Activate_0_XamlControlsResources;
                    userType.DictionaryAdd = MapAdd_0_XamlControlsResources;
                    userType.AddMemberName("UseCompactResources");
                    xamlType = userType;
                    break;
                case 1:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 2:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 3:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 4:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Window"));
                    userType.Activator = Activate_4_WindowEx;
                    userType.SetContentPropertyName("WinUIEx.WindowEx.WindowContent");
                    userType.AddMemberName("WindowContent");
                    userType.AddMemberName("MinWidth");
                    userType.AddMemberName("MinHeight");
                    userType.AddMemberName("PersistenceId");
                    userType.AddMemberName("AppWindow");
                    userType.AddMemberName("TaskBarIcon");
                    userType.AddMemberName("Title");
                    userType.AddMemberName("IsTitleBarVisible");
                    userType.AddMemberName("IsMinimizable");
                    userType.AddMemberName("IsMaximizable");
                    userType.AddMemberName("IsResizable");
                    userType.AddMemberName("WindowState");
                    userType.AddMemberName("IsShownInSwitchers");
                    userType.AddMemberName("IsAlwaysOnTop");
                    userType.AddMemberName("Presenter");
                    userType.AddMemberName("PresenterKind");
                    userType.AddMemberName("Width");
                    userType.AddMemberName("Height");
                    userType.AddMemberName("MaxWidth");
                    userType.AddMemberName("MaxHeight");
                    userType.AddMemberName("Backdrop");
                    xamlType = userType;
                    break;
                case 5:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 6:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 7:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 8:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 9:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.CreateFromStringMethod = global::WinUIEx.Icon.FromFile;
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 10:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("Normal", global::WinUIEx.WindowState.Normal);
                    userType.AddEnumValue("Minimized", global::WinUIEx.WindowState.Minimized);
                    userType.AddEnumValue("Maximized", global::WinUIEx.WindowState.Maximized);
                    xamlType = userType;
                    break;
                case 11:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                    xamlType = userType;
                    break;
                case 12:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    xamlType = userType;
                    break;
                case 13:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 14:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("Default", global::Microsoft.UI.Windowing.AppWindowPresenterKind.Default);
                    userType.AddEnumValue("CompactOverlay", global::Microsoft.UI.Windowing.AppWindowPresenterKind.CompactOverlay);
                    userType.AddEnumValue("FullScreen", global::Microsoft.UI.Windowing.AppWindowPresenterKind.FullScreen);
                    userType.AddEnumValue("Overlapped", global::Microsoft.UI.Windowing.AppWindowPresenterKind.Overlapped);
                    xamlType = userType;
                    break;
                case 15:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 16:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Media.SystemBackdrop"));
                    userType.Activator = Activate_16_MicaBackdrop;
                    userType.AddMemberName("Kind");
                    xamlType = userType;
                    break;
                case 17:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 18:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("Base", global::Microsoft.UI.Composition.SystemBackdrops.MicaKind.Base);
                    userType.AddEnumValue("BaseAlt", global::Microsoft.UI.Composition.SystemBackdrops.MicaKind.BaseAlt);
                    xamlType = userType;
                    break;
                case 19:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("WinUIEx.WindowEx"));
                    userType.Activator = Activate_19_MainWindow;
                    userType.SetContentPropertyName("WinUIEx.WindowEx.WindowContent");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 20:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                    userType.AddMemberName("Left");
                    userType.AddMemberName("Top");
                    userType.AddMemberName("Right");
                    userType.AddMemberName("Bottom");
                    xamlType = userType;
                    break;
                case 21:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                    userType.AddMemberName("TopLeft");
                    userType.AddMemberName("TopRight");
                    userType.AddMemberName("BottomRight");
                    userType.AddMemberName("BottomLeft");
                    xamlType = userType;
                    break;
                case 22:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.FrameworkElement"));
                    userType.Activator = Activate_22_WebView2;
                    userType.AddMemberName("Source");
                    userType.AddMemberName("CanGoBack");
                    userType.AddMemberName("CanGoForward");
                    userType.AddMemberName("CoreWebView2");
                    userType.AddMemberName("DefaultBackgroundColor");
                    xamlType = userType;
                    break;
                case 23:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 24:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 25:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 26:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 27:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Primitives.RangeBase"));
                    userType.Activator = Activate_27_ProgressBar;
                    userType.AddMemberName("IsIndeterminate");
                    userType.AddMemberName("ShowError");
                    userType.AddMemberName("ShowPaused");
                    userType.AddMemberName("TemplateSettings");
                    xamlType = userType;
                    break;
                case 28:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 29:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 30:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 31:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                    userType.Activator = Activate_31_KioskWebView;
                    userType.AddMemberName("Source");
                    userType.AddMemberName("ShowAddressBar");
                    userType.AddMemberName("HasFailures");
                    userType.AddMemberName("IsLoading");
                    userType.AddMemberName("GoBackCommand");
                    userType.AddMemberName("GoForwardCommand");
                    userType.AddMemberName("ReloadCommand");
                    userType.AddMemberName("HomeCommand");
                    userType.AddMemberName("ShowControlBar");
                    userType.AddMemberName("WebViewControl");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 32:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 33:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, null);
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 34:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                    userType.Activator = Activate_34_ProgressRing;
                    userType.AddMemberName("IsActive");
                    userType.AddMemberName("IsIndeterminate");
                    userType.AddMemberName("Maximum");
                    userType.AddMemberName("Minimum");
                    userType.AddMemberName("TemplateSettings");
                    userType.AddMemberName("Value");
                    xamlType = userType;
                    break;
                case 35:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 36:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 37:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                    userType.Activator = Activate_37_MediaPlayer;
                    userType.AddMemberName("IsPlaying");
                    userType.AddMemberName("IsSyncIndicatorVisible");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 38:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_38_InverseBooleanConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 39:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_39_StringToVisibilityConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 40:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_40_DateTimeToStringConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 41:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_41_GlyphFontFamilyConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 42:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_42_BoolToVisibilityConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 43:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_43_IconTextVisibilityConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 44:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                    userType.Activator = Activate_44_DataGrid;
                    userType.AddMemberName("AutoGenerateColumns");
                    userType.AddMemberName("GridLinesVisibility");
                    userType.AddMemberName("ItemsSource");
                    userType.AddMemberName("CanUserReorderColumns");
                    userType.AddMemberName("CanUserResizeColumns");
                    userType.AddMemberName("CanUserSortColumns");
                    userType.AddMemberName("HeadersVisibility");
                    userType.AddMemberName("Columns");
                    userType.AddMemberName("AlternatingRowBackground");
                    userType.AddMemberName("AlternatingRowForeground");
                    userType.AddMemberName("AreRowDetailsFrozen");
                    userType.AddMemberName("AreRowGroupHeadersFrozen");
                    userType.AddMemberName("CellStyle");
                    userType.AddMemberName("ClipboardCopyMode");
                    userType.AddMemberName("ColumnHeaderHeight");
                    userType.AddMemberName("ColumnHeaderStyle");
                    userType.AddMemberName("ColumnWidth");
                    userType.AddMemberName("DataFetchSize");
                    userType.AddMemberName("DragIndicatorStyle");
                    userType.AddMemberName("DropLocationIndicatorStyle");
                    userType.AddMemberName("FrozenColumnCount");
                    userType.AddMemberName("HorizontalGridLinesBrush");
                    userType.AddMemberName("HorizontalScrollBarVisibility");
                    userType.AddMemberName("IsReadOnly");
                    userType.AddMemberName("IsValid");
                    userType.AddMemberName("IncrementalLoadingThreshold");
                    userType.AddMemberName("IncrementalLoadingTrigger");
                    userType.AddMemberName("MaxColumnWidth");
                    userType.AddMemberName("MinColumnWidth");
                    userType.AddMemberName("RowBackground");
                    userType.AddMemberName("RowDetailsTemplate");
                    userType.AddMemberName("RowDetailsVisibilityMode");
                    userType.AddMemberName("RowForeground");
                    userType.AddMemberName("RowHeight");
                    userType.AddMemberName("RowHeaderWidth");
                    userType.AddMemberName("RowHeaderStyle");
                    userType.AddMemberName("RowStyle");
                    userType.AddMemberName("SelectionMode");
                    userType.AddMemberName("SelectedIndex");
                    userType.AddMemberName("SelectedItem");
                    userType.AddMemberName("VerticalGridLinesBrush");
                    userType.AddMemberName("VerticalScrollBarVisibility");
                    userType.AddMemberName("CurrentColumn");
                    userType.AddMemberName("RowGroupHeaderPropertyNameAlternative");
                    userType.AddMemberName("RowGroupHeaderStyles");
                    userType.AddMemberName("SelectedItems");
                    xamlType = userType;
                    break;
                case 45:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("None", global::CommunityToolkit.WinUI.UI.Controls.DataGridGridLinesVisibility.None);
                    userType.AddEnumValue("Horizontal", global::CommunityToolkit.WinUI.UI.Controls.DataGridGridLinesVisibility.Horizontal);
                    userType.AddEnumValue("Vertical", global::CommunityToolkit.WinUI.UI.Controls.DataGridGridLinesVisibility.Vertical);
                    userType.AddEnumValue("All", global::CommunityToolkit.WinUI.UI.Controls.DataGridGridLinesVisibility.All);
                    xamlType = userType;
                    break;
                case 46:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, null);
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 47:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("None", global::CommunityToolkit.WinUI.UI.Controls.DataGridHeadersVisibility.None);
                    userType.AddEnumValue("Column", global::CommunityToolkit.WinUI.UI.Controls.DataGridHeadersVisibility.Column);
                    userType.AddEnumValue("Row", global::CommunityToolkit.WinUI.UI.Controls.DataGridHeadersVisibility.Row);
                    userType.AddEnumValue("All", global::CommunityToolkit.WinUI.UI.Controls.DataGridHeadersVisibility.All);
                    xamlType = userType;
                    break;
                case 48:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<CommunityToolkit.WinUI.UI.Controls.DataGridColumn>"));
                    userType.CollectionAdd = VectorAdd_48_ObservableCollection;
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 49:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_49_Collection;
                    userType.CollectionAdd = VectorAdd_49_Collection;
                    xamlType = userType;
                    break;
                case 50:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                    userType.AddMemberName("ActualWidth");
                    userType.AddMemberName("CanUserReorder");
                    userType.AddMemberName("CanUserResize");
                    userType.AddMemberName("CanUserSort");
                    userType.AddMemberName("CellStyle");
                    userType.AddMemberName("ClipboardContentBinding");
                    userType.AddMemberName("DisplayIndex");
                    userType.AddMemberName("DragIndicatorStyle");
                    userType.AddMemberName("HeaderStyle");
                    userType.AddMemberName("Header");
                    userType.AddMemberName("IsAutoGenerated");
                    userType.AddMemberName("IsFrozen");
                    userType.AddMemberName("IsReadOnly");
                    userType.AddMemberName("MaxWidth");
                    userType.AddMemberName("MinWidth");
                    userType.AddMemberName("SortDirection");
                    userType.AddMemberName("Tag");
                    userType.AddMemberName("Visibility");
                    userType.AddMemberName("Width");
                    xamlType = userType;
                    break;
                case 51:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 52:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 53:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 54:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                    userType.SetBoxedType(GetXamlTypeByName("CommunityToolkit.WinUI.UI.Controls.DataGridSortDirection"));
                    userType.BoxInstance = userType.BoxType<global::CommunityToolkit.WinUI.UI.Controls.DataGridSortDirection>;
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 55:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("Ascending", global::CommunityToolkit.WinUI.UI.Controls.DataGridSortDirection.Ascending);
                    userType.AddEnumValue("Descending", global::CommunityToolkit.WinUI.UI.Controls.DataGridSortDirection.Descending);
                    xamlType = userType;
                    break;
                case 56:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 57:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                    userType.CreateFromStringMethod = (string x) => { return global::CommunityToolkit.WinUI.UI.Controls.DataGridLength.ConvertFromString(x); };
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 58:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 59:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("None", global::CommunityToolkit.WinUI.UI.Controls.DataGridClipboardCopyMode.None);
                    userType.AddEnumValue("ExcludeHeader", global::CommunityToolkit.WinUI.UI.Controls.DataGridClipboardCopyMode.ExcludeHeader);
                    userType.AddEnumValue("IncludeHeader", global::CommunityToolkit.WinUI.UI.Controls.DataGridClipboardCopyMode.IncludeHeader);
                    xamlType = userType;
                    break;
                case 60:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 61:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 62:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 63:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("VisibleWhenSelected", global::CommunityToolkit.WinUI.UI.Controls.DataGridRowDetailsVisibilityMode.VisibleWhenSelected);
                    userType.AddEnumValue("Visible", global::CommunityToolkit.WinUI.UI.Controls.DataGridRowDetailsVisibilityMode.Visible);
                    userType.AddEnumValue("Collapsed", global::CommunityToolkit.WinUI.UI.Controls.DataGridRowDetailsVisibilityMode.Collapsed);
                    xamlType = userType;
                    break;
                case 64:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("Extended", global::CommunityToolkit.WinUI.UI.Controls.DataGridSelectionMode.Extended);
                    userType.AddEnumValue("Single", global::CommunityToolkit.WinUI.UI.Controls.DataGridSelectionMode.Single);
                    xamlType = userType;
                    break;
                case 65:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<Microsoft.UI.Xaml.Style>"));
                    userType.CollectionAdd = VectorAdd_65_ObservableCollection;
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 66:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_66_Collection;
                    userType.CollectionAdd = VectorAdd_66_Collection;
                    xamlType = userType;
                    break;
                case 67:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, null);
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 68:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.WinUI.UI.Controls.DataGridColumn"));
                    userType.Activator = Activate_68_DataGridTemplateColumn;
                    userType.AddMemberName("CellTemplate");
                    userType.AddMemberName("CellEditingTemplate");
                    xamlType = userType;
                    break;
                case 69:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.WinUI.UI.Controls.DataGridBoundColumn"));
                    userType.Activator = Activate_69_DataGridTextColumn;
                    userType.AddMemberName("FontFamily");
                    userType.AddMemberName("FontSize");
                    userType.AddMemberName("FontStyle");
                    userType.AddMemberName("FontWeight");
                    userType.AddMemberName("Foreground");
                    xamlType = userType;
                    break;
                case 70:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.WinUI.UI.Controls.DataGridColumn"));
                    userType.AddMemberName("Binding");
                    userType.AddMemberName("ClipboardContentBinding");
                    userType.AddMemberName("EditingElementStyle");
                    userType.AddMemberName("ElementStyle");
                    xamlType = userType;
                    break;
                case 71:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 72:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("Normal", global::Windows.UI.Text.FontStyle.Normal);
                    userType.AddEnumValue("Oblique", global::Windows.UI.Text.FontStyle.Oblique);
                    userType.AddEnumValue("Italic", global::Windows.UI.Text.FontStyle.Italic);
                    xamlType = userType;
                    break;
                case 73:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 74:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.WinUI.UI.Controls.DataGridBoundColumn"));
                    userType.Activator = Activate_74_DataGridCheckBoxColumn;
                    userType.AddMemberName("IsThreeState");
                    xamlType = userType;
                    break;
                case 75:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                    userType.Activator = Activate_75_AppsPage;
                    userType.AddMemberName("ViewModel");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 76:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 77:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient"));
                    userType.SetIsReturnTypeStub();
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 78:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableObject"));
                    break;
                case 79:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    break;
                case 80:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                    userType.Activator = Activate_80_ContentGridDetailPage;
                    userType.AddMemberName("ViewModel");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 81:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient"));
                    userType.SetIsReturnTypeStub();
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 82:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.GridView"));
                    userType.Activator = Activate_82_AdaptiveGridView;
                    userType.AddMemberName("DesiredWidth");
                    userType.AddMemberName("ItemHeight");
                    userType.AddMemberName("ItemClickCommand");
                    userType.AddMemberName("StretchContentForSingleRow");
                    userType.AddMemberName("OneRowModeEnabled");
                    userType.AddMemberName("ItemsPanel");
                    xamlType = userType;
                    break;
                case 83:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 84:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 85:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 86:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.AddMemberName("ListItemElementName");
                    userType.AddMemberName("ListItemKey");
                    userType.AddMemberName("Key");
                    userType.AddMemberName("AnchorElement");
                    xamlType = userType;
                    break;
                case 87:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 88:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                    userType.Activator = Activate_88_ContentGridPage;
                    userType.AddMemberName("ViewModel");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 89:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient"));
                    userType.SetIsReturnTypeStub();
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 90:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                    userType.Activator = Activate_90_ContentPage;
                    userType.AddMemberName("ViewModel");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 91:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient"));
                    userType.SetIsReturnTypeStub();
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 92:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                    userType.Activator = Activate_92_DataGridPage;
                    userType.AddMemberName("ViewModel");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 93:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient"));
                    userType.SetIsReturnTypeStub();
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 94:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_94_TileSizeToWidthConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 95:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_95_RSSVisibilityConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 96:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_96_RSSBackgroundConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 97:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_97_IconVisibilityConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 98:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_98_TilesToMinWidthConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 99:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_99_KioskModeMarginConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 100:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_100_TileBackgroundConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 101:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_101_RSSBackgroundImageConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 102:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                    userType.Activator = Activate_102_KioskDashboardPage;
                    userType.AddMemberName("ViewModel");
                    userType.AddMemberName("Tiles");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 103:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient"));
                    userType.SetIsReturnTypeStub();
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 104:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<VelreRia.Models.AppTile>"));
                    userType.CollectionAdd = VectorAdd_104_ObservableCollection;
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 105:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_105_Collection;
                    userType.CollectionAdd = VectorAdd_105_Collection;
                    xamlType = userType;
                    break;
                case 106:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_106_AppTile;
                    userType.AddMemberName("Id");
                    userType.AddMemberName("Name");
                    userType.AddMemberName("Type");
                    userType.AddMemberName("TileSize");
                    userType.AddMemberName("TileBackground");
                    userType.AddMemberName("TileBackgroundImage");
                    userType.AddMemberName("TileIconImage");
                    userType.AddMemberName("TileIcon");
                    userType.AddMemberName("TileIconForEditing");
                    userType.AddMemberName("TileIconForDatabase");
                    userType.AddMemberName("IsGlyphIcon");
                    userType.AddMemberName("IsIconImage");
                    userType.AddMemberName("Command");
                    userType.AddMemberName("DisplayOrder");
                    userType.AddMemberName("IsActive");
                    userType.AddMemberName("IsSelected");
                    userType.AddMemberName("CreatedAt");
                    userType.AddMemberName("UpdatedAt");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 107:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 108:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 109:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.Xaml.Interactivity.Behavior`1<Microsoft.UI.Xaml.Controls.NavigationView>"));
                    userType.Activator = Activate_109_NavigationViewHeaderBehavior;
                    userType.AddMemberName("DefaultHeaderTemplate");
                    userType.AddMemberName("DefaultHeader");
                    userType.AddMemberName("HeaderMode");
                    userType.AddMemberName("HeaderContext");
                    userType.AddMemberName("HeaderTemplate");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 110:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.Xaml.Interactivity.Behavior"));
                    userType.AddMemberName("AssociatedObject");
                    xamlType = userType;
                    break;
                case 111:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                    break;
                case 112:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl"));
                    userType.Activator = Activate_112_NavigationView;
                    userType.AddMemberName("IsBackButtonVisible");
                    userType.AddMemberName("IsBackEnabled");
                    userType.AddMemberName("SelectedItem");
                    userType.AddMemberName("IsSettingsVisible");
                    userType.AddMemberName("ExpandedModeThresholdWidth");
                    userType.AddMemberName("Header");
                    userType.AddMemberName("PaneDisplayMode");
                    userType.AddMemberName("OpenPaneLength");
                    userType.AddMemberName("CompactPaneLength");
                    userType.AddMemberName("MenuItems");
                    userType.AddMemberName("FooterMenuItems");
                    userType.AddMemberName("HeaderTemplate");
                    userType.AddMemberName("AlwaysShowHeader");
                    userType.AddMemberName("AutoSuggestBox");
                    userType.AddMemberName("CompactModeThresholdWidth");
                    userType.AddMemberName("ContentOverlay");
                    userType.AddMemberName("DisplayMode");
                    userType.AddMemberName("FooterMenuItemsSource");
                    userType.AddMemberName("IsPaneOpen");
                    userType.AddMemberName("IsPaneToggleButtonVisible");
                    userType.AddMemberName("IsPaneVisible");
                    userType.AddMemberName("IsTitleBarAutoPaddingEnabled");
                    userType.AddMemberName("MenuItemContainerStyle");
                    userType.AddMemberName("MenuItemContainerStyleSelector");
                    userType.AddMemberName("MenuItemTemplate");
                    userType.AddMemberName("MenuItemTemplateSelector");
                    userType.AddMemberName("MenuItemsSource");
                    userType.AddMemberName("OverflowLabelMode");
                    userType.AddMemberName("PaneCustomContent");
                    userType.AddMemberName("PaneFooter");
                    userType.AddMemberName("PaneHeader");
                    userType.AddMemberName("PaneTitle");
                    userType.AddMemberName("PaneToggleButtonStyle");
                    userType.AddMemberName("SelectionFollowsFocus");
                    userType.AddMemberName("SettingsItem");
                    userType.AddMemberName("ShoulderNavigationEnabled");
                    userType.AddMemberName("TemplateSettings");
                    xamlType = userType;
                    break;
                case 113:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 114:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("Always", global::VelreRia.Behaviors.NavigationViewHeaderMode.Always);
                    userType.AddEnumValue("Never", global::VelreRia.Behaviors.NavigationViewHeaderMode.Never);
                    userType.AddEnumValue("Minimal", global::VelreRia.Behaviors.NavigationViewHeaderMode.Minimal);
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 115:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                    userType.Activator = Activate_115_KioskDesktopPage;
                    userType.AddMemberName("KioskFrameInstance");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 116:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 117:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                    userType.Activator = Activate_117_KioskMediaPage;
                    userType.AddMemberName("ViewModel");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 118:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient"));
                    userType.SetIsReturnTypeStub();
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 119:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_119_KioskModeFontSizeConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 120:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_120_KioskModeMinWidthConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 121:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_121_KioskModeMinHeightConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 122:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_122_NullToVisibilityConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 123:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 124:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                    userType.Activator = Activate_124_KioskWebPage;
                    userType.AddMemberName("ViewModel");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 125:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient"));
                    userType.SetIsReturnTypeStub();
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 126:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                    userType.Activator = Activate_126_ListDetailsDetailControl;
                    userType.AddMemberName("ListDetailsMenuItem");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 127:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 128:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsControl"));
                    userType.Activator = Activate_128_ListDetailsView;
                    userType.AddMemberName("BackButtonBehavior");
                    userType.AddMemberName("DetailsTemplate");
                    userType.AddMemberName("ListHeaderTemplate");
                    userType.AddMemberName("NoSelectionContentTemplate");
                    userType.AddMemberName("SelectedItem");
                    userType.AddMemberName("SelectedIndex");
                    userType.AddMemberName("DetailsContentTemplateSelector");
                    userType.AddMemberName("ListPaneItemTemplateSelector");
                    userType.AddMemberName("DetailsPaneBackground");
                    userType.AddMemberName("ListPaneBackground");
                    userType.AddMemberName("ListHeader");
                    userType.AddMemberName("ListPaneEmptyContent");
                    userType.AddMemberName("ListPaneEmptyContentTemplate");
                    userType.AddMemberName("DetailsHeader");
                    userType.AddMemberName("DetailsHeaderTemplate");
                    userType.AddMemberName("ListPaneWidth");
                    userType.AddMemberName("NoSelectionContent");
                    userType.AddMemberName("ViewState");
                    userType.AddMemberName("ListCommandBar");
                    userType.AddMemberName("DetailsCommandBar");
                    userType.AddMemberName("CompactModeThresholdWidth");
                    userType.AddMemberName("MapDetails");
                    xamlType = userType;
                    break;
                case 129:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("Automatic", global::CommunityToolkit.WinUI.UI.Controls.BackButtonBehavior.Automatic);
                    userType.AddEnumValue("Inline", global::CommunityToolkit.WinUI.UI.Controls.BackButtonBehavior.Inline);
                    userType.AddEnumValue("System", global::CommunityToolkit.WinUI.UI.Controls.BackButtonBehavior.System);
                    userType.AddEnumValue("Manual", global::CommunityToolkit.WinUI.UI.Controls.BackButtonBehavior.Manual);
                    xamlType = userType;
                    break;
                case 130:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 131:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("List", global::CommunityToolkit.WinUI.UI.Controls.ListDetailsViewState.List);
                    userType.AddEnumValue("Details", global::CommunityToolkit.WinUI.UI.Controls.ListDetailsViewState.Details);
                    userType.AddEnumValue("Both", global::CommunityToolkit.WinUI.UI.Controls.ListDetailsViewState.Both);
                    xamlType = userType;
                    break;
                case 132:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 133:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.MulticastDelegate"));
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 134:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Delegate"));
                    break;
                case 135:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    break;
                case 136:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                    userType.Activator = Activate_136_ListDetailsPage;
                    userType.AddMemberName("ViewModel");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 137:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient"));
                    userType.SetIsReturnTypeStub();
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 138:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                    userType.Activator = Activate_138_MainPage;
                    userType.AddMemberName("ViewModel");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 139:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient"));
                    userType.SetIsReturnTypeStub();
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 140:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                    userType.Activator = Activate_140_MediaPage;
                    userType.AddMemberName("ViewModel");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 141:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableObject"));
                    userType.SetIsReturnTypeStub();
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 142:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentDialog"));
                    userType.Activator = Activate_142_PairingDialog;
                    userType.AddMemberName("HasUserCode");
                    userType.AddMemberName("HasQrCode");
                    userType.AddMemberName("VerificationUrl");
                    userType.AddMemberName("UserCode");
                    userType.AddMemberName("StatusText");
                    userType.AddMemberName("StatusColor");
                    userType.AddMemberName("QrCodeImage");
                    userType.AddMemberName("IsLoading");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 143:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 144:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 145:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 146:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                    userType.Activator = Activate_146_PlaylistPage;
                    userType.AddMemberName("ViewModel");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 147:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient"));
                    userType.SetIsReturnTypeStub();
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 148:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_148_EnumToBooleanConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 149:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_149_GenericEnumToBooleanConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 150:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_150_TimeFormatConverter;
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 151:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                    userType.Activator = Activate_151_NumberBox;
                    userType.AddMemberName("Value");
                    userType.AddMemberName("Minimum");
                    userType.AddMemberName("Maximum");
                    userType.AddMemberName("PlaceholderText");
                    userType.AddMemberName("SpinButtonPlacementMode");
                    userType.AddMemberName("AcceptsExpression");
                    userType.AddMemberName("Description");
                    userType.AddMemberName("Header");
                    userType.AddMemberName("HeaderTemplate");
                    userType.AddMemberName("IsWrapEnabled");
                    userType.AddMemberName("LargeChange");
                    userType.AddMemberName("NumberFormatter");
                    userType.AddMemberName("PreventKeyboardDisplayOnProgrammaticFocus");
                    userType.AddMemberName("SelectionFlyout");
                    userType.AddMemberName("SelectionHighlightColor");
                    userType.AddMemberName("SmallChange");
                    userType.AddMemberName("Text");
                    userType.AddMemberName("TextReadingOrder");
                    userType.AddMemberName("ValidationMode");
                    xamlType = userType;
                    break;
                case 152:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("Hidden", global::Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode.Hidden);
                    userType.AddEnumValue("Compact", global::Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode.Compact);
                    userType.AddEnumValue("Inline", global::Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode.Inline);
                    xamlType = userType;
                    break;
                case 153:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, null);
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 154:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 155:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 156:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("InvalidInputOverwritten", global::Microsoft.UI.Xaml.Controls.NumberBoxValidationMode.InvalidInputOverwritten);
                    userType.AddEnumValue("Disabled", global::Microsoft.UI.Xaml.Controls.NumberBoxValidationMode.Disabled);
                    xamlType = userType;
                    break;
                case 157:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                    userType.Activator = Activate_157_SettingsPage;
                    userType.AddMemberName("ViewModel");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 158:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient"));
                    userType.SetIsReturnTypeStub();
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 159:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("Collapsed", global::Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible.Collapsed);
                    userType.AddEnumValue("Visible", global::Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible.Visible);
                    userType.AddEnumValue("Auto", global::Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible.Auto);
                    xamlType = userType;
                    break;
                case 160:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("Auto", global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.Auto);
                    userType.AddEnumValue("Left", global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.Left);
                    userType.AddEnumValue("Top", global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.Top);
                    userType.AddEnumValue("LeftCompact", global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.LeftCompact);
                    userType.AddEnumValue("LeftMinimal", global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.LeftMinimal);
                    xamlType = userType;
                    break;
                case 161:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, null);
                    userType.CollectionAdd = VectorAdd_161_IList;
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 162:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 163:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("Minimal", global::Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode.Minimal);
                    userType.AddEnumValue("Compact", global::Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode.Compact);
                    userType.AddEnumValue("Expanded", global::Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode.Expanded);
                    xamlType = userType;
                    break;
                case 164:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 165:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("MoreLabel", global::Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode.MoreLabel);
                    userType.AddEnumValue("NoLabel", global::Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode.NoLabel);
                    xamlType = userType;
                    break;
                case 166:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("Disabled", global::Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus.Disabled);
                    userType.AddEnumValue("Enabled", global::Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus.Enabled);
                    xamlType = userType;
                    break;
                case 167:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    userType.AddEnumValue("WhenSelectionFollowsFocus", global::Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled.WhenSelectionFollowsFocus);
                    userType.AddEnumValue("Always", global::Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled.Always);
                    userType.AddEnumValue("Never", global::Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled.Never);
                    xamlType = userType;
                    break;
                case 168:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 169:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.AddMemberName("Behaviors");
                    xamlType = userType;
                    break;
                case 170:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObjectCollection"));
                    userType.CollectionAdd = VectorAdd_170_BehaviorCollection;
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 171:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 172:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItemBase"));
                    userType.Activator = Activate_172_NavigationViewItem;
                    userType.AddMemberName("Icon");
                    userType.AddMemberName("CompactPaneLength");
                    userType.AddMemberName("HasUnrealizedChildren");
                    userType.AddMemberName("InfoBadge");
                    userType.AddMemberName("IsChildSelected");
                    userType.AddMemberName("IsExpanded");
                    userType.AddMemberName("MenuItems");
                    userType.AddMemberName("MenuItemsSource");
                    userType.AddMemberName("SelectsOnInvoked");
                    xamlType = userType;
                    break;
                case 173:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl"));
                    userType.AddMemberName("IsSelected");
                    xamlType = userType;
                    break;
                case 174:
                    xamlType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                    break;
                case 175:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
                case 176:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                    userType.Activator = Activate_176_NavigationHelper;
                    userType.AddMemberName("NavigateTo");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 177:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItemBase"));
                    userType.Activator = Activate_177_NavigationViewItemSeparator;
                    xamlType = userType;
                    break;
                case 178:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                    userType.AddMemberName("ViewModel");
                    userType.AddMemberName("NavigationControl");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 179:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient"));
                    userType.SetIsReturnTypeStub();
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 180:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                    userType.Activator = Activate_180_WebViewPage;
                    userType.AddMemberName("ViewModel");
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 181:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient"));
                    userType.SetIsReturnTypeStub();
                    userType.SetIsLocalType();
                    xamlType = userType;
                    break;
                case 182:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                    userType.Activator = Activate_182_TreeViewNode;
                    userType.AddMemberName("Children");
                    userType.AddMemberName("Content");
                    userType.AddMemberName("Depth");
                    userType.AddMemberName("HasChildren");
                    userType.AddMemberName("HasUnrealizedChildren");
                    userType.AddMemberName("IsExpanded");
                    userType.AddMemberName("Parent");
                    userType.SetIsBindable();
                    xamlType = userType;
                    break;
                case 183:
                    userType = new global::VelreRia.VelreRia_XamlTypeInfo.XamlUserType(this, typeName, type, null);
                    userType.CollectionAdd = VectorAdd_183_IList;
                    userType.SetIsReturnTypeStub();
                    xamlType = userType;
                    break;
            }
            return xamlType;
        }
    }
}
