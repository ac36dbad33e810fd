#pragma warning disable 1591

namespace VelreRia.VelreRia_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
		private global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> _otherProviders;
        private global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> OtherProviders
        {
            get
            {
				if (_otherProviders == null)
                {
					_otherProviders = new global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider>();
                    global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider otherProvider;

                    otherProvider = new global::CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_Core_XamlTypeInfo.XamlMetaDataProvider();
                    _otherProviders.Add(otherProvider);
                    otherProvider = new global::CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_DataGrid_XamlTypeInfo.XamlMetaDataProvider();
                    _otherProviders.Add(otherProvider);
                    otherProvider = new global::CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_Input_XamlTypeInfo.XamlMetaDataProvider();
                    _otherProviders.Add(otherProvider);
                    otherProvider = new global::CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_Layout_XamlTypeInfo.XamlMetaDataProvider();
                    _otherProviders.Add(otherProvider);
                    otherProvider = new global::CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_Markdown_XamlTypeInfo.XamlMetaDataProvider();
                    _otherProviders.Add(otherProvider);
                    otherProvider = new global::CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_Media_XamlTypeInfo.XamlMetaDataProvider();
                    _otherProviders.Add(otherProvider);
                    otherProvider = new global::Microsoft.UI.Xaml.XamlTypeInfo.XamlControlsXamlMetaDataProvider();
                    _otherProviders.Add(otherProvider);
                }

                return _otherProviders;
            }
        }

        private global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForName(string typeName)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType typeToReturn = null;

            foreach (global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider p in OtherProviders)
            {
                xamlType = p.GetXamlType(typeName);

                if (xamlType != null)
                {
                    if (xamlType.IsConstructible)
                    {
                        return xamlType;
                    }

                    typeToReturn = xamlType;
                }
            }

            return typeToReturn;
        }

        private global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForType(global::System.Type type)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType typeToReturn = null;

            foreach (global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider p in OtherProviders)
            {
                xamlType = p.GetXamlType(type);

                if (xamlType != null)
                {
                    if (xamlType.IsConstructible)
                    {
                        return xamlType;
                    }

                    typeToReturn = xamlType;
                }
            }

            return typeToReturn;
        }

        private object get_0_XamlControlsResources_UseCompactResources(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.XamlControlsResources)instance).UseCompactResources;
        }

        private void set_0_XamlControlsResources_UseCompactResources(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.XamlControlsResources)instance).UseCompactResources = (bool)Value;
        }

        private object get_1_WindowEx_WindowContent(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).WindowContent;
        }

        private void set_1_WindowEx_WindowContent(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).WindowContent = Value;
        }

        private object get_2_WindowEx_MinWidth(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).MinWidth;
        }

        private void set_2_WindowEx_MinWidth(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).MinWidth = (double)Value;
        }

        private object get_3_WindowEx_MinHeight(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).MinHeight;
        }

        private void set_3_WindowEx_MinHeight(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).MinHeight = (double)Value;
        }

        private object get_4_WindowEx_PersistenceId(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).PersistenceId;
        }

        private void set_4_WindowEx_PersistenceId(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).PersistenceId = (string)Value;
        }

        private object get_5_WindowEx_AppWindow(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).AppWindow;
        }

        private object get_6_WindowEx_TaskBarIcon(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).TaskBarIcon;
        }

        private void set_6_WindowEx_TaskBarIcon(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).TaskBarIcon = (global::WinUIEx.Icon)Value;
        }

        private object get_7_WindowEx_Title(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).Title;
        }

        private void set_7_WindowEx_Title(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).Title = (string)Value;
        }

        private object get_8_WindowEx_IsTitleBarVisible(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).IsTitleBarVisible;
        }

        private void set_8_WindowEx_IsTitleBarVisible(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).IsTitleBarVisible = (bool)Value;
        }

        private object get_9_WindowEx_IsMinimizable(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).IsMinimizable;
        }

        private void set_9_WindowEx_IsMinimizable(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).IsMinimizable = (bool)Value;
        }

        private object get_10_WindowEx_IsMaximizable(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).IsMaximizable;
        }

        private void set_10_WindowEx_IsMaximizable(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).IsMaximizable = (bool)Value;
        }

        private object get_11_WindowEx_IsResizable(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).IsResizable;
        }

        private void set_11_WindowEx_IsResizable(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).IsResizable = (bool)Value;
        }

        private object get_12_WindowEx_WindowState(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).WindowState;
        }

        private void set_12_WindowEx_WindowState(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).WindowState = (global::WinUIEx.WindowState)Value;
        }

        private object get_13_WindowEx_IsShownInSwitchers(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).IsShownInSwitchers;
        }

        private void set_13_WindowEx_IsShownInSwitchers(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).IsShownInSwitchers = (bool)Value;
        }

        private object get_14_WindowEx_IsAlwaysOnTop(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).IsAlwaysOnTop;
        }

        private void set_14_WindowEx_IsAlwaysOnTop(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).IsAlwaysOnTop = (bool)Value;
        }

        private object get_15_WindowEx_Presenter(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).Presenter;
        }

        private object get_16_WindowEx_PresenterKind(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).PresenterKind;
        }

        private void set_16_WindowEx_PresenterKind(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).PresenterKind = (global::Microsoft.UI.Windowing.AppWindowPresenterKind)Value;
        }

        private object get_17_WindowEx_Width(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).Width;
        }

        private void set_17_WindowEx_Width(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).Width = (double)Value;
        }

        private object get_18_WindowEx_Height(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).Height;
        }

        private void set_18_WindowEx_Height(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).Height = (double)Value;
        }

        private object get_19_WindowEx_MaxWidth(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).MaxWidth;
        }

        private void set_19_WindowEx_MaxWidth(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).MaxWidth = (double)Value;
        }

        private object get_20_WindowEx_MaxHeight(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).MaxHeight;
        }

        private void set_20_WindowEx_MaxHeight(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).MaxHeight = (double)Value;
        }

        private object get_21_WindowEx_Backdrop(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).Backdrop;
        }

        private void set_21_WindowEx_Backdrop(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).Backdrop = (global::WinUIEx.SystemBackdrop)Value;
        }

        private object get_22_MicaBackdrop_Kind(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Media.MicaBackdrop)instance).Kind;
        }

        private void set_22_MicaBackdrop_Kind(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Media.MicaBackdrop)instance).Kind = (global::Microsoft.UI.Composition.SystemBackdrops.MicaKind)Value;
        }

        private object get_23_Thickness_Left(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Thickness)instance).Left;
        }

        private void set_23_Thickness_Left(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Thickness temp = (global::Microsoft.UI.Xaml.Thickness)instance;
            temp.Left = (double)Value;
        }

        private object get_24_Thickness_Top(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Thickness)instance).Top;
        }

        private void set_24_Thickness_Top(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Thickness temp = (global::Microsoft.UI.Xaml.Thickness)instance;
            temp.Top = (double)Value;
        }

        private object get_25_Thickness_Right(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Thickness)instance).Right;
        }

        private void set_25_Thickness_Right(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Thickness temp = (global::Microsoft.UI.Xaml.Thickness)instance;
            temp.Right = (double)Value;
        }

        private object get_26_Thickness_Bottom(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Thickness)instance).Bottom;
        }

        private void set_26_Thickness_Bottom(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Thickness temp = (global::Microsoft.UI.Xaml.Thickness)instance;
            temp.Bottom = (double)Value;
        }

        private object get_27_CornerRadius_TopLeft(object instance)
        {
            return ((global::Microsoft.UI.Xaml.CornerRadius)instance).TopLeft;
        }

        private void set_27_CornerRadius_TopLeft(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.CornerRadius temp = (global::Microsoft.UI.Xaml.CornerRadius)instance;
            temp.TopLeft = (double)Value;
        }

        private object get_28_CornerRadius_TopRight(object instance)
        {
            return ((global::Microsoft.UI.Xaml.CornerRadius)instance).TopRight;
        }

        private void set_28_CornerRadius_TopRight(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.CornerRadius temp = (global::Microsoft.UI.Xaml.CornerRadius)instance;
            temp.TopRight = (double)Value;
        }

        private object get_29_CornerRadius_BottomRight(object instance)
        {
            return ((global::Microsoft.UI.Xaml.CornerRadius)instance).BottomRight;
        }

        private void set_29_CornerRadius_BottomRight(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.CornerRadius temp = (global::Microsoft.UI.Xaml.CornerRadius)instance;
            temp.BottomRight = (double)Value;
        }

        private object get_30_CornerRadius_BottomLeft(object instance)
        {
            return ((global::Microsoft.UI.Xaml.CornerRadius)instance).BottomLeft;
        }

        private void set_30_CornerRadius_BottomLeft(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.CornerRadius temp = (global::Microsoft.UI.Xaml.CornerRadius)instance;
            temp.BottomLeft = (double)Value;
        }

        private object get_31_WebView2_Source(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).Source;
        }

        private void set_31_WebView2_Source(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).Source = (global::System.Uri)Value;
        }

        private object get_32_WebView2_CanGoBack(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).CanGoBack;
        }

        private void set_32_WebView2_CanGoBack(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).CanGoBack = (bool)Value;
        }

        private object get_33_WebView2_CanGoForward(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).CanGoForward;
        }

        private void set_33_WebView2_CanGoForward(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).CanGoForward = (bool)Value;
        }

        private object get_34_WebView2_CoreWebView2(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).CoreWebView2;
        }

        private object get_35_WebView2_DefaultBackgroundColor(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).DefaultBackgroundColor;
        }

        private void set_35_WebView2_DefaultBackgroundColor(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.WebView2)instance).DefaultBackgroundColor = (global::Windows.UI.Color)Value;
        }

        private object get_36_ProgressBar_IsIndeterminate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).IsIndeterminate;
        }

        private void set_36_ProgressBar_IsIndeterminate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).IsIndeterminate = (bool)Value;
        }

        private object get_37_ProgressBar_ShowError(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).ShowError;
        }

        private void set_37_ProgressBar_ShowError(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).ShowError = (bool)Value;
        }

        private object get_38_ProgressBar_ShowPaused(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).ShowPaused;
        }

        private void set_38_ProgressBar_ShowPaused(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).ShowPaused = (bool)Value;
        }

        private object get_39_ProgressBar_TemplateSettings(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).TemplateSettings;
        }

        private object get_40_KioskWebView_Source(object instance)
        {
            return ((global::VelreRia.UserControls.KioskWebView)instance).Source;
        }

        private void set_40_KioskWebView_Source(object instance, object Value)
        {
            ((global::VelreRia.UserControls.KioskWebView)instance).Source = (global::System.Uri)Value;
        }

        private object get_41_KioskWebView_ShowAddressBar(object instance)
        {
            return ((global::VelreRia.UserControls.KioskWebView)instance).ShowAddressBar;
        }

        private void set_41_KioskWebView_ShowAddressBar(object instance, object Value)
        {
            ((global::VelreRia.UserControls.KioskWebView)instance).ShowAddressBar = (bool)Value;
        }

        private object get_42_KioskWebView_HasFailures(object instance)
        {
            return ((global::VelreRia.UserControls.KioskWebView)instance).HasFailures;
        }

        private void set_42_KioskWebView_HasFailures(object instance, object Value)
        {
            ((global::VelreRia.UserControls.KioskWebView)instance).HasFailures = (bool)Value;
        }

        private object get_43_KioskWebView_IsLoading(object instance)
        {
            return ((global::VelreRia.UserControls.KioskWebView)instance).IsLoading;
        }

        private void set_43_KioskWebView_IsLoading(object instance, object Value)
        {
            ((global::VelreRia.UserControls.KioskWebView)instance).IsLoading = (bool)Value;
        }

        private object get_44_KioskWebView_GoBackCommand(object instance)
        {
            return ((global::VelreRia.UserControls.KioskWebView)instance).GoBackCommand;
        }

        private void set_44_KioskWebView_GoBackCommand(object instance, object Value)
        {
            ((global::VelreRia.UserControls.KioskWebView)instance).GoBackCommand = (global::System.Windows.Input.ICommand)Value;
        }

        private object get_45_KioskWebView_GoForwardCommand(object instance)
        {
            return ((global::VelreRia.UserControls.KioskWebView)instance).GoForwardCommand;
        }

        private void set_45_KioskWebView_GoForwardCommand(object instance, object Value)
        {
            ((global::VelreRia.UserControls.KioskWebView)instance).GoForwardCommand = (global::System.Windows.Input.ICommand)Value;
        }

        private object get_46_KioskWebView_ReloadCommand(object instance)
        {
            return ((global::VelreRia.UserControls.KioskWebView)instance).ReloadCommand;
        }

        private void set_46_KioskWebView_ReloadCommand(object instance, object Value)
        {
            ((global::VelreRia.UserControls.KioskWebView)instance).ReloadCommand = (global::System.Windows.Input.ICommand)Value;
        }

        private object get_47_KioskWebView_HomeCommand(object instance)
        {
            return ((global::VelreRia.UserControls.KioskWebView)instance).HomeCommand;
        }

        private void set_47_KioskWebView_HomeCommand(object instance, object Value)
        {
            ((global::VelreRia.UserControls.KioskWebView)instance).HomeCommand = (global::System.Windows.Input.ICommand)Value;
        }

        private object get_48_KioskWebView_ShowControlBar(object instance)
        {
            return ((global::VelreRia.UserControls.KioskWebView)instance).ShowControlBar;
        }

        private void set_48_KioskWebView_ShowControlBar(object instance, object Value)
        {
            ((global::VelreRia.UserControls.KioskWebView)instance).ShowControlBar = (bool)Value;
        }

        private object get_49_KioskWebView_WebViewControl(object instance)
        {
            return ((global::VelreRia.UserControls.KioskWebView)instance).WebViewControl;
        }

        private object get_50_ProgressRing_IsActive(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).IsActive;
        }

        private void set_50_ProgressRing_IsActive(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).IsActive = (bool)Value;
        }

        private object get_51_ProgressRing_IsIndeterminate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).IsIndeterminate;
        }

        private void set_51_ProgressRing_IsIndeterminate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).IsIndeterminate = (bool)Value;
        }

        private object get_52_ProgressRing_Maximum(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Maximum;
        }

        private void set_52_ProgressRing_Maximum(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Maximum = (double)Value;
        }

        private object get_53_ProgressRing_Minimum(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Minimum;
        }

        private void set_53_ProgressRing_Minimum(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Minimum = (double)Value;
        }

        private object get_54_ProgressRing_TemplateSettings(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).TemplateSettings;
        }

        private object get_55_ProgressRing_Value(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Value;
        }

        private void set_55_ProgressRing_Value(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Value = (double)Value;
        }

        private object get_56_MediaPlayer_IsPlaying(object instance)
        {
            return ((global::VelreRia.UserControls.MediaPlayer)instance).IsPlaying;
        }

        private object get_57_MediaPlayer_IsSyncIndicatorVisible(object instance)
        {
            return ((global::VelreRia.UserControls.MediaPlayer)instance).IsSyncIndicatorVisible;
        }

        private object get_58_DataGrid_AutoGenerateColumns(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).AutoGenerateColumns;
        }

        private void set_58_DataGrid_AutoGenerateColumns(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).AutoGenerateColumns = (bool)Value;
        }

        private object get_59_DataGrid_GridLinesVisibility(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).GridLinesVisibility;
        }

        private void set_59_DataGrid_GridLinesVisibility(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).GridLinesVisibility = (global::CommunityToolkit.WinUI.UI.Controls.DataGridGridLinesVisibility)Value;
        }

        private object get_60_DataGrid_ItemsSource(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).ItemsSource;
        }

        private void set_60_DataGrid_ItemsSource(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).ItemsSource = (global::System.Collections.IEnumerable)Value;
        }

        private object get_61_DataGrid_CanUserReorderColumns(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).CanUserReorderColumns;
        }

        private void set_61_DataGrid_CanUserReorderColumns(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).CanUserReorderColumns = (bool)Value;
        }

        private object get_62_DataGrid_CanUserResizeColumns(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).CanUserResizeColumns;
        }

        private void set_62_DataGrid_CanUserResizeColumns(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).CanUserResizeColumns = (bool)Value;
        }

        private object get_63_DataGrid_CanUserSortColumns(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).CanUserSortColumns;
        }

        private void set_63_DataGrid_CanUserSortColumns(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).CanUserSortColumns = (bool)Value;
        }

        private object get_64_DataGrid_HeadersVisibility(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).HeadersVisibility;
        }

        private void set_64_DataGrid_HeadersVisibility(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).HeadersVisibility = (global::CommunityToolkit.WinUI.UI.Controls.DataGridHeadersVisibility)Value;
        }

        private object get_65_DataGrid_Columns(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).Columns;
        }

        private object get_66_DataGridColumn_ActualWidth(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).ActualWidth;
        }

        private object get_67_DataGridColumn_CanUserReorder(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).CanUserReorder;
        }

        private void set_67_DataGridColumn_CanUserReorder(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).CanUserReorder = (bool)Value;
        }

        private object get_68_DataGridColumn_CanUserResize(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).CanUserResize;
        }

        private void set_68_DataGridColumn_CanUserResize(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).CanUserResize = (bool)Value;
        }

        private object get_69_DataGridColumn_CanUserSort(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).CanUserSort;
        }

        private void set_69_DataGridColumn_CanUserSort(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).CanUserSort = (bool)Value;
        }

        private object get_70_DataGridColumn_CellStyle(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).CellStyle;
        }

        private void set_70_DataGridColumn_CellStyle(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).CellStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }

        private object get_71_DataGridColumn_ClipboardContentBinding(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).ClipboardContentBinding;
        }

        private void set_71_DataGridColumn_ClipboardContentBinding(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).ClipboardContentBinding = (global::Microsoft.UI.Xaml.Data.Binding)Value;
        }

        private object get_72_DataGridColumn_DisplayIndex(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).DisplayIndex;
        }

        private void set_72_DataGridColumn_DisplayIndex(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).DisplayIndex = (int)Value;
        }

        private object get_73_DataGridColumn_DragIndicatorStyle(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).DragIndicatorStyle;
        }

        private void set_73_DataGridColumn_DragIndicatorStyle(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).DragIndicatorStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }

        private object get_74_DataGridColumn_HeaderStyle(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).HeaderStyle;
        }

        private void set_74_DataGridColumn_HeaderStyle(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).HeaderStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }

        private object get_75_DataGridColumn_Header(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).Header;
        }

        private void set_75_DataGridColumn_Header(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).Header = (object)Value;
        }

        private object get_76_DataGridColumn_IsAutoGenerated(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).IsAutoGenerated;
        }

        private object get_77_DataGridColumn_IsFrozen(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).IsFrozen;
        }

        private object get_78_DataGridColumn_IsReadOnly(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).IsReadOnly;
        }

        private void set_78_DataGridColumn_IsReadOnly(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).IsReadOnly = (bool)Value;
        }

        private object get_79_DataGridColumn_MaxWidth(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).MaxWidth;
        }

        private void set_79_DataGridColumn_MaxWidth(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).MaxWidth = (double)Value;
        }

        private object get_80_DataGridColumn_MinWidth(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).MinWidth;
        }

        private void set_80_DataGridColumn_MinWidth(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).MinWidth = (double)Value;
        }

        private object get_81_DataGridColumn_SortDirection(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).SortDirection;
        }

        private void set_81_DataGridColumn_SortDirection(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).SortDirection = (global::System.Nullable<global::CommunityToolkit.WinUI.UI.Controls.DataGridSortDirection>)Value;
        }

        private object get_82_DataGridColumn_Tag(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).Tag;
        }

        private void set_82_DataGridColumn_Tag(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).Tag = (object)Value;
        }

        private object get_83_DataGridColumn_Visibility(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).Visibility;
        }

        private void set_83_DataGridColumn_Visibility(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).Visibility = (global::Microsoft.UI.Xaml.Visibility)Value;
        }

        private object get_84_DataGridColumn_Width(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).Width;
        }

        private void set_84_DataGridColumn_Width(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).Width = (global::CommunityToolkit.WinUI.UI.Controls.DataGridLength)Value;
        }

        private object get_85_DataGrid_AlternatingRowBackground(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).AlternatingRowBackground;
        }

        private void set_85_DataGrid_AlternatingRowBackground(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).AlternatingRowBackground = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }
    }
}

#pragma warning restore 1591
