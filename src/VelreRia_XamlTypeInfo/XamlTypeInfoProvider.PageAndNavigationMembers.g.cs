using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.UI.Xaml.Shapes;
using Windows.UI.Text;
using VelreRia;
using VelreRia.Behaviors;
using VelreRia.Core.Models;
using VelreRia.Helpers;
using VelreRia.Services;
using VelreRia.ViewModels;
using VelreRia.Views;

namespace VelreRia.VelreRia_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private object get_171_NavigationViewHeaderBehavior_DefaultHeader(object instance)
        {
            return ((global::VelreRia.Behaviors.NavigationViewHeaderBehavior)instance).DefaultHeader;
        }
        private void set_171_NavigationViewHeaderBehavior_DefaultHeader(object instance, object Value)
        {
            ((global::VelreRia.Behaviors.NavigationViewHeaderBehavior)instance).DefaultHeader = Value;
        }

        private object get_172_Behavior_AssociatedObject(object instance)
        {
            return ((global::Microsoft.Xaml.Interactivity.Behavior<global::Microsoft.UI.Xaml.Controls.NavigationView>)instance).AssociatedObject;
        }

        private object get_173_NavigationViewHeaderBehavior_HeaderMode(object instance)
        {
            return (object)global::VelreRia.Behaviors.NavigationViewHeaderBehavior.GetHeaderMode((global::Microsoft.UI.Xaml.Controls.Page)instance);
        }
        private void set_173_NavigationViewHeaderBehavior_HeaderMode(object instance, object Value)
        {
            global::VelreRia.Behaviors.NavigationViewHeaderBehavior.SetHeaderMode((global::Microsoft.UI.Xaml.Controls.Page)instance, (global::VelreRia.Behaviors.NavigationViewHeaderMode) Value);
        }
        private object get_174_NavigationViewHeaderBehavior_HeaderContext(object instance)
        {
            return (object)global::VelreRia.Behaviors.NavigationViewHeaderBehavior.GetHeaderContext((global::Microsoft.UI.Xaml.Controls.Page)instance);
        }
        private void set_174_NavigationViewHeaderBehavior_HeaderContext(object instance, object Value)
        {
            global::VelreRia.Behaviors.NavigationViewHeaderBehavior.SetHeaderContext((global::Microsoft.UI.Xaml.Controls.Page)instance, Value);
        }
        private object get_175_NavigationViewHeaderBehavior_HeaderTemplate(object instance)
        {
            return (object)global::VelreRia.Behaviors.NavigationViewHeaderBehavior.GetHeaderTemplate((global::Microsoft.UI.Xaml.Controls.Page)instance);
        }
        private void set_175_NavigationViewHeaderBehavior_HeaderTemplate(object instance, object Value)
        {
            global::VelreRia.Behaviors.NavigationViewHeaderBehavior.SetHeaderTemplate((global::Microsoft.UI.Xaml.Controls.Page)instance, (global::Microsoft.UI.Xaml.DataTemplate) Value);
        }

        private object get_176_KioskDesktopPage_KioskFrameInstance(object instance)
        {
            return ((global::VelreRia.Views.KioskDesktopPage)instance).KioskFrameInstance;
        }

        private object get_177_KioskMediaPage_ViewModel(object instance)
        {
            return ((global::VelreRia.Views.KioskMediaPage)instance).ViewModel;
        }

        private object get_178_KioskWebPage_ViewModel(object instance)
        {
            return ((global::VelreRia.Views.KioskWebPage)instance).ViewModel;
        }

        private object get_179_ListDetailsDetailControl_ListDetailsMenuItem(object instance)
        {
            return ((global::VelreRia.Views.ListDetailsDetailControl)instance).ListDetailsMenuItem;
        }
        private void set_179_ListDetailsDetailControl_ListDetailsMenuItem(object instance, object Value)
        {
            ((global::VelreRia.Views.ListDetailsDetailControl)instance).ListDetailsMenuItem = (global::VelreRia.Core.Models.SampleOrder) Value;
        }

        private object get_180_ListDetailsView_BackButtonBehavior(object instance)
        {
            return (object)((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).BackButtonBehavior;
        }
        private void set_180_ListDetailsView_BackButtonBehavior(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).BackButtonBehavior = (global::CommunityToolkit.WinUI.UI.Controls.BackButtonBehavior) Value;
        }
        private object get_181_ListDetailsView_DetailsTemplate(object instance)
        {
            return (object)((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).DetailsTemplate;
        }
        private void set_181_ListDetailsView_DetailsTemplate(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).DetailsTemplate = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_182_ListDetailsView_ListHeaderTemplate(object instance)
        {
            return (object)((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).ListHeaderTemplate;
        }
        private void set_182_ListDetailsView_ListHeaderTemplate(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).ListHeaderTemplate = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_183_ListDetailsView_NoSelectionContentTemplate(object instance)
        {
            return (object)((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).NoSelectionContentTemplate;
        }
        private void set_183_ListDetailsView_NoSelectionContentTemplate(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).NoSelectionContentTemplate = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_184_ListDetailsView_SelectedItem(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).SelectedItem;
        }
        private void set_184_ListDetailsView_SelectedItem(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).SelectedItem = Value;
        }
        private object get_185_ListDetailsView_SelectedIndex(object instance)
        {
            return (object)((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).SelectedIndex;
        }
        private void set_185_ListDetailsView_SelectedIndex(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).SelectedIndex = (int) Value;
        }
        private object get_186_ListDetailsView_DetailsContentTemplateSelector(object instance)
        {
            return (object)((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).DetailsContentTemplateSelector;
        }
        private void set_186_ListDetailsView_DetailsContentTemplateSelector(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).DetailsContentTemplateSelector = (global::Microsoft.UI.Xaml.Controls.DataTemplateSelector) Value;
        }
        private object get_187_ListDetailsView_ListPaneItemTemplateSelector(object instance)
        {
            return (object)((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).ListPaneItemTemplateSelector;
        }
        private void set_187_ListDetailsView_ListPaneItemTemplateSelector(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).ListPaneItemTemplateSelector = (global::Microsoft.UI.Xaml.Controls.DataTemplateSelector) Value;
        }
        private object get_188_ListDetailsView_DetailsPaneBackground(object instance)
        {
            return (object)((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).DetailsPaneBackground;
        }
        private void set_188_ListDetailsView_DetailsPaneBackground(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).DetailsPaneBackground = (global::Microsoft.UI.Xaml.Media.Brush) Value;
        }
        private object get_189_ListDetailsView_ListPaneBackground(object instance)
        {
            return (object)((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).ListPaneBackground;
        }
        private void set_189_ListDetailsView_ListPaneBackground(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).ListPaneBackground = (global::Microsoft.UI.Xaml.Media.Brush) Value;
        }
        private object get_190_ListDetailsView_ListHeader(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).ListHeader;
        }
        private void set_190_ListDetailsView_ListHeader(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).ListHeader = Value;
        }
        private object get_191_ListDetailsView_ListPaneEmptyContent(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).ListPaneEmptyContent;
        }
        private void set_191_ListDetailsView_ListPaneEmptyContent(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).ListPaneEmptyContent = Value;
        }
        private object get_192_ListDetailsView_ListPaneEmptyContentTemplate(object instance)
        {
            return (object)((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).ListPaneEmptyContentTemplate;
        }
        private void set_192_ListDetailsView_ListPaneEmptyContentTemplate(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).ListPaneEmptyContentTemplate = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_193_ListDetailsView_DetailsHeader(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).DetailsHeader;
        }
        private void set_193_ListDetailsView_DetailsHeader(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).DetailsHeader = Value;
        }
        private object get_194_ListDetailsView_DetailsHeaderTemplate(object instance)
        {
            return (object)((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).DetailsHeaderTemplate;
        }
        private void set_194_ListDetailsView_DetailsHeaderTemplate(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).DetailsHeaderTemplate = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_195_ListDetailsView_ListPaneWidth(object instance)
        {
            return (object)((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).ListPaneWidth;
        }
        private void set_195_ListDetailsView_ListPaneWidth(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).ListPaneWidth = (double) Value;
        }
        private object get_196_ListDetailsView_NoSelectionContent(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).NoSelectionContent;
        }
        private void set_196_ListDetailsView_NoSelectionContent(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).NoSelectionContent = Value;
        }
        private object get_197_ListDetailsView_ViewState(object instance)
        {
            return (object)((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).ViewState;
        }
        private object get_198_ListDetailsView_ListCommandBar(object instance)
        {
            return (object)((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).ListCommandBar;
        }
        private void set_198_ListDetailsView_ListCommandBar(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).ListCommandBar = (global::Microsoft.UI.Xaml.Controls.CommandBar) Value;
        }
        private object get_199_ListDetailsView_DetailsCommandBar(object instance)
        {
            return (object)((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).DetailsCommandBar;
        }
        private void set_199_ListDetailsView_DetailsCommandBar(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).DetailsCommandBar = (global::Microsoft.UI.Xaml.Controls.CommandBar) Value;
        }
        private object get_200_ListDetailsView_CompactModeThresholdWidth(object instance)
        {
            return (object)((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).CompactModeThresholdWidth;
        }
        private void set_200_ListDetailsView_CompactModeThresholdWidth(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).CompactModeThresholdWidth = (double) Value;
        }
        private object get_201_ListDetailsView_MapDetails(object instance)
        {
            return (object)((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).MapDetails;
        }
        private void set_201_ListDetailsView_MapDetails(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView)instance).MapDetails = (global::System.Func<object, object>) Value;
        }

        private object get_202_ListDetailsPage_ViewModel(object instance)
        {
            return ((global::VelreRia.Views.ListDetailsPage)instance).ViewModel;
        }

        private object get_203_MainPage_ViewModel(object instance)
        {
            return ((global::VelreRia.Views.MainPage)instance).ViewModel;
        }

        private object get_204_MediaPage_ViewModel(object instance)
        {
            return ((global::VelreRia.Views.MediaPage)instance).ViewModel;
        }

        private object get_205_PairingDialog_HasUserCode(object instance)
        {
            return ((global::VelreRia.Views.PairingDialog)instance).HasUserCode;
        }
        private object get_206_PairingDialog_HasQrCode(object instance)
        {
            return ((global::VelreRia.Views.PairingDialog)instance).HasQrCode;
        }
        private object get_207_PairingDialog_VerificationUrl(object instance)
        {
            return ((global::VelreRia.Views.PairingDialog)instance).VerificationUrl;
        }
        private void set_207_PairingDialog_VerificationUrl(object instance, object Value)
        {
            ((global::VelreRia.Views.PairingDialog)instance).VerificationUrl = (string) Value;
        }
        private object get_208_PairingDialog_UserCode(object instance)
        {
            return ((global::VelreRia.Views.PairingDialog)instance).UserCode;
        }
        private void set_208_PairingDialog_UserCode(object instance, object Value)
        {
            ((global::VelreRia.Views.PairingDialog)instance).UserCode = (string) Value;
        }
        private object get_209_PairingDialog_StatusText(object instance)
        {
            return ((global::VelreRia.Views.PairingDialog)instance).StatusText;
        }
        private void set_209_PairingDialog_StatusText(object instance, object Value)
        {
            ((global::VelreRia.Views.PairingDialog)instance).StatusText = (string) Value;
        }
        private object get_210_PairingDialog_StatusColor(object instance)
        {
            return ((global::VelreRia.Views.PairingDialog)instance).StatusColor;
        }
        private void set_210_PairingDialog_StatusColor(object instance, object Value)
        {
            ((global::VelreRia.Views.PairingDialog)instance).StatusColor = (global::Microsoft.UI.Xaml.Media.SolidColorBrush) Value;
        }
        private object get_211_PairingDialog_QrCodeImage(object instance)
        {
            return ((global::VelreRia.Views.PairingDialog)instance).QrCodeImage;
        }
        private void set_211_PairingDialog_QrCodeImage(object instance, object Value)
        {
            ((global::VelreRia.Views.PairingDialog)instance).QrCodeImage = (global::Microsoft.UI.Xaml.Media.Imaging.BitmapImage) Value;
        }
        private object get_212_PairingDialog_IsLoading(object instance)
        {
            return (object)((global::VelreRia.Views.PairingDialog)instance).IsLoading;
        }
        private void set_212_PairingDialog_IsLoading(object instance, object Value)
        {
            ((global::VelreRia.Views.PairingDialog)instance).IsLoading = (bool) Value;
        }

        private object get_213_PlaylistPage_ViewModel(object instance)
        {
            return ((global::VelreRia.Views.PlaylistPage)instance).ViewModel;
        }

        private object get_214_NumberBox_Value(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Value;
        }
        private void set_214_NumberBox_Value(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Value = (double) Value;
        }
        private object get_215_NumberBox_Minimum(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Minimum;
        }
        private void set_215_NumberBox_Minimum(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Minimum = (double) Value;
        }
        private object get_216_NumberBox_Maximum(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Maximum;
        }
        private void set_216_NumberBox_Maximum(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Maximum = (double) Value;
        }
        private object get_217_NumberBox_PlaceholderText(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).PlaceholderText;
        }
        private void set_217_NumberBox_PlaceholderText(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).PlaceholderText = (string) Value;
        }
        private object get_218_NumberBox_SpinButtonPlacementMode(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).SpinButtonPlacementMode;
        }
        private void set_218_NumberBox_SpinButtonPlacementMode(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).SpinButtonPlacementMode = (global::Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode) Value;
        }
        private object get_219_NumberBox_AcceptsExpression(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).AcceptsExpression;
        }
        private void set_219_NumberBox_AcceptsExpression(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).AcceptsExpression = (bool) Value;
        }
        private object get_220_NumberBox_Description(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Description;
        }
        private void set_220_NumberBox_Description(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Description = Value;
        }
        private object get_221_NumberBox_Header(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Header;
        }
        private void set_221_NumberBox_Header(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Header = Value;
        }
        private object get_222_NumberBox_HeaderTemplate(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).HeaderTemplate;
        }
        private void set_222_NumberBox_HeaderTemplate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).HeaderTemplate = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_223_NumberBox_IsWrapEnabled(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).IsWrapEnabled;
        }
        private void set_223_NumberBox_IsWrapEnabled(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).IsWrapEnabled = (bool) Value;
        }
        private object get_224_NumberBox_LargeChange(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).LargeChange;
        }
        private void set_224_NumberBox_LargeChange(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).LargeChange = (double) Value;
        }
        private object get_225_NumberBox_NumberFormatter(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).NumberFormatter;
        }
        private void set_225_NumberBox_NumberFormatter(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).NumberFormatter = (global::Windows.Globalization.NumberFormatting.INumberFormatter2) Value;
        }
        private object get_226_NumberBox_PreventKeyboardDisplayOnProgrammaticFocus(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).PreventKeyboardDisplayOnProgrammaticFocus;
        }
        private void set_226_NumberBox_PreventKeyboardDisplayOnProgrammaticFocus(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).PreventKeyboardDisplayOnProgrammaticFocus = (bool) Value;
        }
        private object get_227_NumberBox_SelectionFlyout(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).SelectionFlyout;
        }
        private void set_227_NumberBox_SelectionFlyout(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).SelectionFlyout = (global::Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase) Value;
        }
        private object get_228_NumberBox_SelectionHighlightColor(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).SelectionHighlightColor;
        }
        private void set_228_NumberBox_SelectionHighlightColor(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).SelectionHighlightColor = (global::Microsoft.UI.Xaml.Media.SolidColorBrush) Value;
        }
        private object get_229_NumberBox_SmallChange(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).SmallChange;
        }
        private void set_229_NumberBox_SmallChange(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).SmallChange = (double) Value;
        }
        private object get_230_NumberBox_Text(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Text;
        }
        private void set_230_NumberBox_Text(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Text = (string) Value;
        }
        private object get_231_NumberBox_TextReadingOrder(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).TextReadingOrder;
        }
        private void set_231_NumberBox_TextReadingOrder(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).TextReadingOrder = (global::Microsoft.UI.Xaml.TextReadingOrder) Value;
        }
        private object get_232_NumberBox_ValidationMode(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).ValidationMode;
        }
        private void set_232_NumberBox_ValidationMode(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).ValidationMode = (global::Microsoft.UI.Xaml.Controls.NumberBoxValidationMode) Value;
        }

        private object get_233_SettingsPage_ViewModel(object instance)
        {
            return ((global::VelreRia.Views.SettingsPage)instance).ViewModel;
        }

        private object get_234_NavigationView_IsBackButtonVisible(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsBackButtonVisible;
        }
        private void set_234_NavigationView_IsBackButtonVisible(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsBackButtonVisible = (global::Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible) Value;
        }
        private object get_235_NavigationView_IsBackEnabled(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsBackEnabled;
        }
        private void set_235_NavigationView_IsBackEnabled(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsBackEnabled = (bool) Value;
        }
        private object get_236_NavigationView_SelectedItem(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).SelectedItem;
        }
        private void set_236_NavigationView_SelectedItem(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).SelectedItem = Value;
        }
        private object get_237_NavigationView_IsSettingsVisible(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsSettingsVisible;
        }
        private void set_237_NavigationView_IsSettingsVisible(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsSettingsVisible = (bool) Value;
        }
        private object get_238_NavigationView_ExpandedModeThresholdWidth(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).ExpandedModeThresholdWidth;
        }
        private void set_238_NavigationView_ExpandedModeThresholdWidth(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).ExpandedModeThresholdWidth = (double) Value;
        }
        private object get_239_NavigationView_Header(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).Header;
        }
        private void set_239_NavigationView_Header(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).Header = Value;
        }
        private object get_240_NavigationView_PaneDisplayMode(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).PaneDisplayMode;
        }
        private void set_240_NavigationView_PaneDisplayMode(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).PaneDisplayMode = (global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode) Value;
        }
        private object get_241_NavigationView_OpenPaneLength(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).OpenPaneLength;
        }
        private void set_241_NavigationView_OpenPaneLength(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).OpenPaneLength = (double) Value;
        }
        private object get_242_NavigationView_CompactPaneLength(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).CompactPaneLength;
        }
        private void set_242_NavigationView_CompactPaneLength(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).CompactPaneLength = (double) Value;
        }
        private object get_243_NavigationView_MenuItems(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).MenuItems;
        }
        private object get_244_NavigationView_FooterMenuItems(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).FooterMenuItems;
        }
        private object get_245_NavigationView_HeaderTemplate(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).HeaderTemplate;
        }
        private void set_245_NavigationView_HeaderTemplate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).HeaderTemplate = (global::Microsoft.UI.Xaml.DataTemplate) Value;
        }
        private object get_246_NavigationView_AlwaysShowHeader(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).AlwaysShowHeader;
        }
        private void set_246_NavigationView_AlwaysShowHeader(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).AlwaysShowHeader = (bool) Value;
        }
        private object get_247_NavigationView_AutoSuggestBox(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).AutoSuggestBox;
        }
        private void set_247_NavigationView_AutoSuggestBox(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).AutoSuggestBox = (global::Microsoft.UI.Xaml.Controls.AutoSuggestBox) Value;
        }
        private object get_248_NavigationView_CompactModeThresholdWidth(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).CompactModeThresholdWidth;
        }
        private void set_248_NavigationView_CompactModeThresholdWidth(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).CompactModeThresholdWidth = (double) Value;
        }
        private object get_249_NavigationView_ContentOverlay(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).ContentOverlay;
        }
        private void set_249_NavigationView_ContentOverlay(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).ContentOverlay = (global::Microsoft.UI.Xaml.UIElement) Value;
        }
        private object get_250_NavigationView_DisplayMode(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).DisplayMode;
        }
        private object get_251_NavigationView_FooterMenuItemsSource(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).FooterMenuItemsSource;
        }
        private void set_251_NavigationView_FooterMenuItemsSource(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).FooterMenuItemsSource = Value;
        }
        private object get_252_NavigationView_IsPaneOpen(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsPaneOpen;
        }
        private void set_252_NavigationView_IsPaneOpen(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsPaneOpen = (bool) Value;
        }
        private object get_253_NavigationView_IsPaneToggleButtonVisible(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsPaneToggleButtonVisible;
        }
        private void set_253_NavigationView_IsPaneToggleButtonVisible(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsPaneToggleButtonVisible = (bool) Value;
        }
        private object get_254_NavigationView_IsPaneVisible(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsPaneVisible;
        }
        private void set_254_NavigationView_IsPaneVisible(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsPaneVisible = (bool) Value;
        }
        private object get_255_NavigationView_IsTitleBarAutoPaddingEnabled(object instance)
        {
            return (object)((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsTitleBarAutoPaddingEnabled;
        }
        private void set_255_NavigationView_IsTitleBarAutoPaddingEnabled(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsTitleBarAutoPaddingEnabled = (bool) Value;
        }
        private object get_256_NavigationView_MenuItemContainerStyle(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).MenuItemContainerStyle;
        }
    }
}
