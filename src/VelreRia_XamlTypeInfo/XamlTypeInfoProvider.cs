// The rest of the generated XamlTypeInfoProvider whose slices are the *.g.cs files beside this one:
// its type tables, the lookup by name the type entries use for their base types (all in the tables),
// the activators and collection adders the type entries name, and the XamlSystemBaseType and
// XamlUserType classes. The member table of the generated provider (CreateXamlMember and its
// XamlMember class) is not among the first commit's files, so types here hand out no member objects
// and keep no member names, content property or enum values. On Uno the XAML engine does not use
// this provider (Uno generates its own type metadata); nothing is wired to it.
#pragma warning disable 1591

namespace VelreRia.VelreRia_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private string[] _typeNameTable = null;
        private global::System.Type[] _typeTable = null;

        /// <summary>
        /// The type object comes from the table index that matches the name exactly, or from -1
        /// when nothing matches.
        /// </summary>
        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlTypeByName(string typeName) => CreateXamlType(LookupTypeIndexByName(typeName));

        private int LookupTypeIndexByName(string typeName)
        {
            // The tables are built on the first lookup, not at construction. Both arrays are
            // filled together, so index i names the same type in each.
            if (_typeNameTable == null)
            {
                InitTypeTables();
            }

            // This is a linear search in table order with a case-sensitive ordinal compare. If a
            // name appears twice, the first entry wins.
            for (int i = 0; i < _typeNameTable.Length; i++)
            {
                // A null typeName matches only a null table entry, because an ordinal compare of
                // null with a non-null string is never 0.
                if (string.CompareOrdinal(_typeNameTable[i], typeName) == 0)
                {
                    return i;
                }
            }

            // -1 means no entry has that name. It is passed to CreateXamlType unchanged.
            return -1;
        }

        private object Activate_0_XamlControlsResources() { return new global::Microsoft.UI.Xaml.Controls.XamlControlsResources(); }

        private object Activate_4_WindowEx() { return new global::WinUIEx.WindowEx(); }

        private object Activate_16_MicaBackdrop() { return new global::Microsoft.UI.Xaml.Media.MicaBackdrop(); }

        private object Activate_19_MainWindow() { return new global::VelreRia.MainWindow(); }

        private object Activate_22_WebView2() { return new global::Microsoft.UI.Xaml.Controls.WebView2(); }

        private object Activate_27_ProgressBar() { return new global::Microsoft.UI.Xaml.Controls.ProgressBar(); }

        private object Activate_31_KioskWebView() { return new global::VelreRia.UserControls.KioskWebView(); }

        private object Activate_34_ProgressRing() { return new global::Microsoft.UI.Xaml.Controls.ProgressRing(); }

        private object Activate_37_MediaPlayer() { return new global::VelreRia.UserControls.MediaPlayer(); }

        private object Activate_38_InverseBooleanConverter() { return new global::VelreRia.Helpers.InverseBooleanConverter(); }

        private object Activate_39_StringToVisibilityConverter() { return new global::VelreRia.Helpers.StringToVisibilityConverter(); }

        private object Activate_40_DateTimeToStringConverter() { return new global::VelreRia.Helpers.DateTimeToStringConverter(); }

        private object Activate_41_GlyphFontFamilyConverter() { return new global::VelreRia.Helpers.GlyphFontFamilyConverter(); }

        private object Activate_42_BoolToVisibilityConverter() { return new global::VelreRia.Helpers.BoolToVisibilityConverter(); }

        private object Activate_43_IconTextVisibilityConverter() { return new global::VelreRia.Helpers.IconTextVisibilityConverter(); }

        private object Activate_44_DataGrid() { return new global::CommunityToolkit.WinUI.UI.Controls.DataGrid(); }

        /// <summary>
        /// The list is created empty. Items arrive one at a time through VectorAdd_49_Collection.
        /// </summary>
        private object Activate_49_Collection() { return new global::System.Collections.ObjectModel.Collection<global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn>(); }

        /// <summary>
        /// The list is created empty. Items arrive through VectorAdd_66_Collection.
        /// </summary>
        private object Activate_66_Collection() { return new global::System.Collections.ObjectModel.Collection<global::Microsoft.UI.Xaml.Style>(); }

        private object Activate_68_DataGridTemplateColumn() { return new global::CommunityToolkit.WinUI.UI.Controls.DataGridTemplateColumn(); }

        private object Activate_69_DataGridTextColumn() { return new global::CommunityToolkit.WinUI.UI.Controls.DataGridTextColumn(); }

        private object Activate_74_DataGridCheckBoxColumn() { return new global::CommunityToolkit.WinUI.UI.Controls.DataGridCheckBoxColumn(); }

        private object Activate_75_AppsPage() { return new global::VelreRia.Views.AppsPage(); }

        private object Activate_80_ContentGridDetailPage() { return new global::VelreRia.Views.ContentGridDetailPage(); }

        private object Activate_82_AdaptiveGridView() { return new global::CommunityToolkit.WinUI.UI.Controls.AdaptiveGridView(); }

        private object Activate_88_ContentGridPage() { return new global::VelreRia.Views.ContentGridPage(); }

        private object Activate_90_ContentPage() { return new global::VelreRia.Views.ContentPage(); }

        private object Activate_92_DataGridPage() { return new global::VelreRia.Views.DataGridPage(); }

        private object Activate_94_TileSizeToWidthConverter() { return new global::VelreRia.Helpers.TileSizeToWidthConverter(); }

        private object Activate_95_RSSVisibilityConverter() { return new global::VelreRia.Helpers.RSSVisibilityConverter(); }

        private object Activate_96_RSSBackgroundConverter() { return new global::VelreRia.Helpers.RSSBackgroundConverter(); }

        private object Activate_97_IconVisibilityConverter() { return new global::VelreRia.Helpers.IconVisibilityConverter(); }

        private object Activate_98_TilesToMinWidthConverter() { return new global::VelreRia.Helpers.TilesToMinWidthConverter(); }

        private object Activate_99_KioskModeMarginConverter() { return new global::VelreRia.Helpers.KioskModeMarginConverter(); }

        private object Activate_100_TileBackgroundConverter() { return new global::VelreRia.Helpers.TileBackgroundConverter(); }

        private object Activate_101_RSSBackgroundImageConverter() { return new global::VelreRia.Helpers.RSSBackgroundImageConverter(); }

        private object Activate_102_KioskDashboardPage() { return new global::VelreRia.Views.KioskDashboardPage(); }

        /// <summary>
        /// The list is created empty. Items arrive through VectorAdd_105_Collection.
        /// </summary>
        private object Activate_105_Collection() { return new global::System.Collections.ObjectModel.Collection<global::VelreRia.Models.AppTile>(); }

        private object Activate_106_AppTile() { return new global::VelreRia.Models.AppTile(); }

        private object Activate_109_NavigationViewHeaderBehavior() { return new global::VelreRia.Behaviors.NavigationViewHeaderBehavior(); }

        private object Activate_112_NavigationView() { return new global::Microsoft.UI.Xaml.Controls.NavigationView(); }

        private object Activate_115_KioskDesktopPage() { return new global::VelreRia.Views.KioskDesktopPage(); }

        private object Activate_117_KioskMediaPage() { return new global::VelreRia.Views.KioskMediaPage(); }

        private object Activate_119_KioskModeFontSizeConverter() { return new global::VelreRia.Helpers.KioskModeFontSizeConverter(); }

        private object Activate_120_KioskModeMinWidthConverter() { return new global::VelreRia.Helpers.KioskModeMinWidthConverter(); }

        private object Activate_121_KioskModeMinHeightConverter() { return new global::VelreRia.Helpers.KioskModeMinHeightConverter(); }

        private object Activate_122_NullToVisibilityConverter() { return new global::VelreRia.Helpers.NullToVisibilityConverter(); }

        private object Activate_124_KioskWebPage() { return new global::VelreRia.Views.KioskWebPage(); }

        private object Activate_126_ListDetailsDetailControl() { return new global::VelreRia.Views.ListDetailsDetailControl(); }

        private object Activate_128_ListDetailsView() { return new global::CommunityToolkit.WinUI.UI.Controls.ListDetailsView(); }

        private object Activate_136_ListDetailsPage() { return new global::VelreRia.Views.ListDetailsPage(); }

        private object Activate_138_MainPage() { return new global::VelreRia.Views.MainPage(); }

        private object Activate_140_MediaPage() { return new global::VelreRia.Views.MediaPage(); }

        private object Activate_142_PairingDialog() { return new global::VelreRia.Views.PairingDialog(); }

        private object Activate_146_PlaylistPage() { return new global::VelreRia.Views.PlaylistPage(); }

        private object Activate_148_EnumToBooleanConverter() { return new global::VelreRia.Helpers.EnumToBooleanConverter(); }

        private object Activate_149_GenericEnumToBooleanConverter() { return new global::VelreRia.Helpers.GenericEnumToBooleanConverter(); }

        private object Activate_150_TimeFormatConverter() { return new global::VelreRia.Helpers.TimeFormatConverter(); }

        private object Activate_151_NumberBox() { return new global::Microsoft.UI.Xaml.Controls.NumberBox(); }

        private object Activate_157_SettingsPage() { return new global::VelreRia.Views.SettingsPage(); }

        private object Activate_172_NavigationViewItem() { return new global::Microsoft.UI.Xaml.Controls.NavigationViewItem(); }

        private object Activate_176_NavigationHelper() { return new global::VelreRia.Helpers.NavigationHelper(); }

        private object Activate_177_NavigationViewItemSeparator() { return new global::Microsoft.UI.Xaml.Controls.NavigationViewItemSeparator(); }

        private object Activate_180_WebViewPage() { return new global::VelreRia.Views.WebViewPage(); }

        private object Activate_182_TreeViewNode() { return new global::Microsoft.UI.Xaml.Controls.TreeViewNode(); }

        private void VectorAdd_48_ObservableCollection(object instance, object item)
        {
            // Both casts throw InvalidCastException when the instance or item has the wrong type.
            // A null item passes the cast and is added as null.
            var collection = (global::System.Collections.Generic.ICollection<global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn>)instance;
            var newItem = (global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)item;
            collection.Add(newItem);
        }

        private void VectorAdd_49_Collection(object instance, object item)
        {
            var collection = (global::System.Collections.Generic.ICollection<global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn>)instance;
            var newItem = (global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)item;
            collection.Add(newItem);
        }

        private void VectorAdd_65_ObservableCollection(object instance, object item)
        {
            var collection = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Style>)instance;
            var newItem = (global::Microsoft.UI.Xaml.Style)item;
            collection.Add(newItem);
        }

        private void VectorAdd_66_Collection(object instance, object item)
        {
            var collection = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Style>)instance;
            var newItem = (global::Microsoft.UI.Xaml.Style)item;
            collection.Add(newItem);
        }

        private void VectorAdd_104_ObservableCollection(object instance, object item)
        {
            var collection = (global::System.Collections.Generic.ICollection<global::VelreRia.Models.AppTile>)instance;
            var newItem = (global::VelreRia.Models.AppTile)item;
            collection.Add(newItem);
        }

        private void VectorAdd_105_Collection(object instance, object item)
        {
            var collection = (global::System.Collections.Generic.ICollection<global::VelreRia.Models.AppTile>)instance;
            var newItem = (global::VelreRia.Models.AppTile)item;
            collection.Add(newItem);
        }

        private void VectorAdd_161_IList(object instance, object item)
        {
            // The item cast can never fail, so any object may be added. Only an instance that is
            // not an ICollection<object> throws.
            var collection = (global::System.Collections.Generic.ICollection<object>)instance;
            var newItem = (object)item;
            collection.Add(newItem);
        }

        private void VectorAdd_170_BehaviorCollection(object instance, object item)
        {
            var collection = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.DependencyObject>)instance;
            var newItem = (global::Microsoft.UI.Xaml.DependencyObject)item;
            collection.Add(newItem);
        }

        private void VectorAdd_183_IList(object instance, object item)
        {
            var collection = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.TreeViewNode>)instance;
            var newItem = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)item;
            collection.Add(newItem);
        }

        private void MapAdd_0_XamlControlsResources(object instance, object key, object item)
        {
            // This uses Add, not the indexer. Under the IDictionary contract, a key already
            // present throws ArgumentException instead of being replaced.
            var collection = (global::System.Collections.Generic.IDictionary<object, object>)instance;
            collection.Add(key, item);
        }
    }

    /// <summary>
    /// These are the shapes of the hooks a type entry sets on XamlUserType. A null hook means the
    /// type lacks that ability.
    /// </summary>
    internal delegate object Activator();
    internal delegate void AddToCollection(object instance, object item);
    internal delegate void AddToDictionary(object instance, object key, object item);
    internal delegate object CreateFromStringMethod(string args);
    internal delegate object BoxInstanceMethod(object instance);

    // A type the framework describes itself (a system or WinUI base type): it is named here only so
    // user types can give it as their base type.
    internal partial class XamlSystemBaseType : global::Microsoft.UI.Xaml.Markup.IXamlType
    {
        public XamlSystemBaseType(string fullName, global::System.Type underlyingType)
        {
            FullName = fullName;
            UnderlyingType = underlyingType;
        }

        public string FullName { get; }

        public global::System.Type UnderlyingType { get; }

        /// <summary>
        /// Everything but FullName and UnderlyingType throws NotImplementedException. A type of
        /// this class must only be named as a base type, never queried further. The members are
        /// virtual so that XamlUserType can replace them.
        /// </summary>
        public virtual global::Microsoft.UI.Xaml.Markup.IXamlType BaseType => throw new global::System.NotImplementedException();

        public virtual global::Microsoft.UI.Xaml.Markup.IXamlType BoxedType => throw new global::System.NotImplementedException();

        public virtual global::Microsoft.UI.Xaml.Markup.IXamlMember ContentProperty => throw new global::System.NotImplementedException();

        public virtual bool IsArray => throw new global::System.NotImplementedException();

        public virtual bool IsBindable => throw new global::System.NotImplementedException();

        public virtual bool IsCollection => throw new global::System.NotImplementedException();

        public virtual bool IsConstructible => throw new global::System.NotImplementedException();

        public virtual bool IsDictionary => throw new global::System.NotImplementedException();

        public virtual bool IsMarkupExtension => throw new global::System.NotImplementedException();

        public virtual bool IsReturnTypeStub => throw new global::System.NotImplementedException();

        public virtual bool IsLocalType => throw new global::System.NotImplementedException();

        public virtual global::Microsoft.UI.Xaml.Markup.IXamlType ItemType => throw new global::System.NotImplementedException();

        public virtual global::Microsoft.UI.Xaml.Markup.IXamlType KeyType => throw new global::System.NotImplementedException();

        public virtual object ActivateInstance() => throw new global::System.NotImplementedException();

        public virtual void AddToMap(object instance, object key, object item) => throw new global::System.NotImplementedException();

        public virtual void AddToVector(object instance, object item) => throw new global::System.NotImplementedException();

        public virtual object CreateFromString(string input) => throw new global::System.NotImplementedException();

        public virtual global::Microsoft.UI.Xaml.Markup.IXamlMember GetMember(string name) => throw new global::System.NotImplementedException();

        public virtual void RunInitializer() => throw new global::System.NotImplementedException();
    }

    // A type of the program or of a library it uses, as one entry of the type tables describes it.
    internal partial class XamlUserType : global::VelreRia.VelreRia_XamlTypeInfo.XamlSystemBaseType
    {
        private readonly global::Microsoft.UI.Xaml.Markup.IXamlType _baseType;
        /// <summary>
        /// These fields start false or null and are set only by the Set methods below. There is no
        /// way to clear them again.
        /// </summary>
        private global::Microsoft.UI.Xaml.Markup.IXamlType _boxedType;
        private bool _isBindable;
        private bool _isReturnTypeStub;
        private bool _isLocalType;

        public XamlUserType(global::VelreRia.VelreRia_XamlTypeInfo.XamlTypeInfoProvider provider, string fullName, global::System.Type fullType, global::Microsoft.UI.Xaml.Markup.IXamlType baseType)
            : base(fullName, fullType)
        {
            _baseType = baseType;
        }

        public global::VelreRia.VelreRia_XamlTypeInfo.Activator Activator { get; set; }

        public global::VelreRia.VelreRia_XamlTypeInfo.AddToCollection CollectionAdd { get; set; }

        public global::VelreRia.VelreRia_XamlTypeInfo.AddToDictionary DictionaryAdd { get; set; }

        public global::VelreRia.VelreRia_XamlTypeInfo.CreateFromStringMethod CreateFromStringMethod { get; set; }

        public global::VelreRia.VelreRia_XamlTypeInfo.BoxInstanceMethod BoxInstance { get; set; }

        public override global::Microsoft.UI.Xaml.Markup.IXamlType BaseType => _baseType;

        public override global::Microsoft.UI.Xaml.Markup.IXamlType BoxedType => _boxedType;

        // Member objects come from the member table the first commit lacks (see the top of the file).
        public override global::Microsoft.UI.Xaml.Markup.IXamlMember ContentProperty => null;

        public override bool IsArray => false;

        public override bool IsBindable => _isBindable;

        /// <summary>
        /// IsCollection, IsConstructible and IsDictionary follow whether the matching delegate is
        /// set. Set the delegates before the type is handed out, or these flags read false.
        /// </summary>
        public override bool IsCollection => CollectionAdd != null;

        public override bool IsConstructible => Activator != null;

        public override bool IsDictionary => DictionaryAdd != null;

        public override bool IsMarkupExtension => false;

        public override bool IsReturnTypeStub => _isReturnTypeStub;

        public override bool IsLocalType => _isLocalType;

        /// <summary>
        /// Null even when IsCollection is true, so callers learn nothing of a collection's item or
        /// key type from here.
        /// </summary>
        public override global::Microsoft.UI.Xaml.Markup.IXamlType ItemType => null;

        public override global::Microsoft.UI.Xaml.Markup.IXamlType KeyType => null;

        /// <summary>
        /// With no Activator this throws NullReferenceException; callers must check IsConstructible
        /// first. Every call builds a new instance.
        /// </summary>
        public override object ActivateInstance() => Activator();

        /// <summary>
        /// Throws NullReferenceException when DictionaryAdd is unset; IsDictionary guards it.
        /// </summary>
        public override void AddToMap(object instance, object key, object item) => DictionaryAdd(instance, key, item);

        /// <summary>
        /// Throws NullReferenceException when CollectionAdd is unset; IsCollection guards it.
        /// </summary>
        public override void AddToVector(object instance, object item) => CollectionAdd(instance, item);

        /// <summary>
        /// A static constructor runs at most once per type, so later calls do nothing. If it
        /// throws, the error comes back wrapped in TypeInitializationException.
        /// </summary>
        public override void RunInitializer() => global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(UnderlyingType.TypeHandle);

        /// <summary>
        /// Returns null for every name, since this type keeps no member objects.
        /// </summary>
        public override global::Microsoft.UI.Xaml.Markup.IXamlMember GetMember(string name) => null;

        // A nullable value is made from its value type's text; a type with its own parser uses it.
        public override object CreateFromString(string input)
        {
            // The boxed type wins over CreateFromStringMethod, so a type with both parses through
            // its value type. A type that sets a boxed type must also set BoxInstance, or this
            // line throws NullReferenceException.
            if (BoxedType != null)
            {
                // Example: if BoxedType parses "5" to 5 of T, BoxInstance wraps that as T? holding
                // 5.
                return BoxInstance(BoxedType.CreateFromString(input));
            }

            if (CreateFromStringMethod != null)
            {
                return CreateFromStringMethod(input);
            }

            // The rejected text becomes the message and the type's full name the parameter name.
            // With neither a boxed type nor a parser, no text is accepted.
            throw new global::System.ArgumentException(input, FullName);
        }

        public void SetContentPropertyName(string contentPropertyName) { }

        /// <summary>
        /// These flags are one-way: once set, a flag stays true for the life of the type object.
        /// </summary>
        public void SetIsBindable() => _isBindable = true;

        public void SetIsReturnTypeStub() => _isReturnTypeStub = true;

        public void SetIsLocalType() => _isLocalType = true;

        /// <summary>
        /// Pair this with BoxInstance. CreateFromString calls BoxInstance whenever a boxed type is
        /// present.
        /// </summary>
        public void SetBoxedType(global::Microsoft.UI.Xaml.Markup.IXamlType boxedType) => _boxedType = boxedType;

        public object BoxType<T>(object instance)
            where T : struct
        {
            // This is an unboxing cast: it throws InvalidCastException unless instance is a boxed
            // T exactly, and NullReferenceException when instance is null.
            T unwrapped = (T)instance;
            // Boxing a Nullable<T> that holds a value boxes the bare T, so callers get a boxed T
            // back, never a boxed Nullable<T>.
            return new global::System.Nullable<T>(unwrapped);
        }

        public void AddMemberName(string shortName) { }

        public void AddEnumValue(string name, object value) { }
    }
}

#pragma warning restore 1591
