namespace Norlalix.App.Norlalix_App_XamlTypeInfo
{
    #nullable enable

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2609")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal class XamlTypeInfoProvider
    {
        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlTypeByType(global::System.Type type)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType? xamlType = null;
            global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType? returnTypeStub;

            lock (_xamlTypeCacheByType)
            {
                if (_xamlTypeCacheByType.TryGetValue(type, out xamlType))
                {
                    return xamlType;
                }

                int typeIndex = LookupTypeIndexByType(type);
                if (typeIndex != -1)
                {
                    xamlType = CreateXamlType(typeIndex);
                }

                returnTypeStub = xamlType as global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType;
                if (xamlType == null || (returnTypeStub != null && returnTypeStub.IsReturnTypeStub && !returnTypeStub.IsLocalType))
                {
                    global::Microsoft.UI.Xaml.Markup.IXamlType? secondaryXamlType = CheckOtherMetadataProvidersForType(type);
                    if (secondaryXamlType != null)
                    {
                        if (secondaryXamlType.IsConstructible || (xamlType == null))
                        {
                            xamlType = secondaryXamlType;
                        }
                    }
                }

                if (xamlType != null)
                {
                    _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                    _xamlTypeCacheByType.Add(xamlType.UnderlyingType!, xamlType);
                }
            }

            return xamlType!; // NB: when xamlType==null, this is not treated as an error case.
        }

        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlTypeByName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null!;
            }

            global::Microsoft.UI.Xaml.Markup.IXamlType? xamlType=null;
            global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType? returnTypeStub;

            lock (_xamlTypeCacheByType)
            {

                if (_xamlTypeCacheByName.TryGetValue(typeName, out xamlType))
                {
                    return xamlType;
                }

                int typeIndex = LookupTypeIndexByName(typeName);
                if (typeIndex != -1)
                {
                    xamlType = CreateXamlType(typeIndex);
                }

                returnTypeStub = xamlType as global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType;
                if (xamlType == null || (returnTypeStub != null && returnTypeStub.IsReturnTypeStub && !returnTypeStub.IsLocalType))
                {
                    global::Microsoft.UI.Xaml.Markup.IXamlType? secondaryXamlType = CheckOtherMetadataProvidersForName(typeName);
                    if (secondaryXamlType != null)
                    {
                        if (secondaryXamlType.IsConstructible || (xamlType == null))
                        {
                            xamlType = secondaryXamlType;
                        }
                    }
                }

                if (xamlType != null)
                {
                    _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                    _xamlTypeCacheByType.Add(xamlType.UnderlyingType!, xamlType);
                }
            }

            return xamlType!; // NB: when xamlType==null, this is not treated as an error case.
        }

        public global::Microsoft.UI.Xaml.Markup.IXamlMember GetMemberByLongName(string longMemberName)
        {
            if (string.IsNullOrEmpty(longMemberName))
            {
                return null!;
            }

            global::Microsoft.UI.Xaml.Markup.IXamlMember? xamlMember;

            lock (_xamlMembers)
            {
                if (_xamlMembers.TryGetValue(longMemberName, out xamlMember))
                {
                    return xamlMember;
                }

                xamlMember = CreateXamlMember(longMemberName);
                if (xamlMember != null)
                {
                    _xamlMembers.Add(longMemberName, xamlMember);
                }
            }
            return xamlMember!;
        }

        #region TypeTables
        #region TypeName table
        private void InitTypeTables()
        {
            _typeNameTable = new string[85]
            {
                // 0 Microsoft.UI.Xaml.Controls.XamlControlsResources,file://Microsoft.UI.Xaml.Controls.XamlControlsResources
                "Microsoft.UI.Xaml.Controls.XamlControlsResources",
                // 1 Microsoft.UI.Xaml.ResourceDictionary
                "Microsoft.UI.Xaml.ResourceDictionary",
                // 2 Object
                "Object",
                // 3 Boolean
                "Boolean",
                // 4 Windows.UI.Color,file://Microsoft.UI.winmd
                "Windows.UI.Color",
                // 5 System.ValueType
                "System.ValueType",
                // 6 Byte
                "Byte",
                // 7 Microsoft.UI.Xaml.Thickness,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Thickness",
                // 8 Double
                "Double",
                // 9 Microsoft.UI.Xaml.CornerRadius,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.CornerRadius",
                // 10 Microsoft.UI.Xaml.Media.MicaBackdrop,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Media.MicaBackdrop",
                // 11 Microsoft.UI.Xaml.Media.SystemBackdrop,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Media.SystemBackdrop",
                // 12 Microsoft.UI.Composition.SystemBackdrops.MicaKind
                "Microsoft.UI.Composition.SystemBackdrops.MicaKind",
                // 13 System.Enum
                "System.Enum",
                // 14 Norlalix.App.MainWindow
                "Norlalix.App.MainWindow",
                // 15 Microsoft.UI.Xaml.Window,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Window",
                // 16 Microsoft.UI.Xaml.Controls.NumberBox,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.NumberBox",
                // 17 Microsoft.UI.Xaml.Controls.Control,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Controls.Control",
                // 18 Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode",
                // 19 Microsoft.UI.Xaml.Controls.NumberBoxValidationMode,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.NumberBoxValidationMode",
                // 20 Microsoft.UI.Xaml.DataTemplate,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.DataTemplate",
                // 21 Windows.Globalization.NumberFormatting.INumberFormatter2,file://Windows.winmd
                "Windows.Globalization.NumberFormatting.INumberFormatter2",
                // 22 String
                "String",
                // 23 Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase",
                // 24 Microsoft.UI.Xaml.Media.SolidColorBrush,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Media.SolidColorBrush",
                // 25 Microsoft.UI.Xaml.TextReadingOrder,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.TextReadingOrder",
                // 26 Microsoft.UI.Xaml.Controls.DropDownButton,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Controls.DropDownButton",
                // 27 Microsoft.UI.Xaml.Controls.Button,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Controls.Button",
                // 28 Microsoft.UI.Xaml.Controls.ContentControl,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Controls.ContentControl",
                // 29 Microsoft.UI.Xaml.Controls.ProgressBar,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Controls.ProgressBar",
                // 30 Microsoft.UI.Xaml.Controls.Primitives.RangeBase,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Controls.Primitives.RangeBase",
                // 31 Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings",
                // 32 Microsoft.UI.Xaml.DependencyObject,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.DependencyObject",
                // 33 Microsoft.UI.Xaml.Controls.RadioButton,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Controls.RadioButton",
                // 34 Norlalix.App.Views.AdvancedDialog
                "Norlalix.App.Views.AdvancedDialog",
                // 35 Microsoft.UI.Xaml.Controls.ContentDialog,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.ContentDialog",
                // 36 Norlalix.App.ViewModels.JobSettingsViewModel
                "Norlalix.App.ViewModels.JobSettingsViewModel",
                // 37 Norlalix.App.ViewModels.ObservableBase
                "Norlalix.App.ViewModels.ObservableBase",
                // 38 Norlalix.App.Views.BackgroundColourDialog
                "Norlalix.App.Views.BackgroundColourDialog",
                // 39 Norlalix.App.Views.JobSidebar
                "Norlalix.App.Views.JobSidebar",
                // 40 Microsoft.UI.Xaml.Controls.UserControl,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.UserControl",
                // 41 Microsoft.UI.Xaml.Controls.ItemsRepeater,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.ItemsRepeater",
                // 42 Microsoft.UI.Xaml.FrameworkElement,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.FrameworkElement",
                // 43 Microsoft.UI.Xaml.Media.Brush,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Media.Brush",
                // 44 Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider",
                // 45 Microsoft.UI.Xaml.Controls.ItemsSourceView,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.ItemsSourceView",
                // 46 Microsoft.UI.Xaml.Controls.Layout,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.Layout",
                // 47 Norlalix.App.Views.BatchCompletePage
                "Norlalix.App.Views.BatchCompletePage",
                // 48 Microsoft.UI.Xaml.Controls.Page,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Controls.Page",
                // 49 Norlalix.App.ViewModels.BatchCompleteViewModel
                "Norlalix.App.ViewModels.BatchCompleteViewModel",
                // 50 Norlalix.App.Views.CompressingPage
                "Norlalix.App.Views.CompressingPage",
                // 51 Norlalix.App.ViewModels.CompressingViewModel
                "Norlalix.App.ViewModels.CompressingViewModel",
                // 52 Norlalix.App.Views.CompressionDialog
                "Norlalix.App.Views.CompressionDialog",
                // 53 Norlalix.App.Views.CropPreviewDialog
                "Norlalix.App.Views.CropPreviewDialog",
                // 54 Microsoft.UI.Xaml.Media.ImageSource,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Media.ImageSource",
                // 55 Microsoft.UI.Xaml.Controls.RadioButtons,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.RadioButtons",
                // 56 Collections.Generic.IList`1<Object>
                "System.Collections.Generic.IList`1<Object>",
                // 57 Int32
                "Int32",
                // 58 Norlalix.App.Views.EmptyStatePage
                "Norlalix.App.Views.EmptyStatePage",
                // 59 Norlalix.App.ViewModels.EmptyStateViewModel
                "Norlalix.App.ViewModels.EmptyStateViewModel",
                // 60 Microsoft.UI.Xaml.Controls.InfoBar,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.InfoBar",
                // 61 Microsoft.UI.Xaml.Controls.InfoBarSeverity,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.InfoBarSeverity",
                // 62 Microsoft.UI.Xaml.Controls.Primitives.ButtonBase,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Controls.Primitives.ButtonBase",
                // 63 System.Windows.Input.ICommand,file://Microsoft.UI.Xaml.winmd
                "System.Windows.Input.ICommand",
                // 64 Microsoft.UI.Xaml.Style,file://Microsoft.UI.Xaml.winmd
                "Microsoft.UI.Xaml.Style",
                // 65 Microsoft.UI.Xaml.Controls.IconSource,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.IconSource",
                // 66 Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings",
                // 67 Microsoft.UI.Xaml.Controls.Expander,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.Expander",
                // 68 Microsoft.UI.Xaml.Controls.ExpandDirection,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.ExpandDirection",
                // 69 Microsoft.UI.Xaml.Controls.DataTemplateSelector,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.DataTemplateSelector",
                // 70 Microsoft.UI.Xaml.Controls.ExpanderTemplateSettings,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.ExpanderTemplateSettings",
                // 71 Microsoft.UI.Xaml.Controls.ColorPicker,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.ColorPicker",
                // 72 Microsoft.UI.Xaml.Controls.ColorSpectrumShape,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.ColorSpectrumShape",
                // 73 Microsoft.UI.Xaml.Controls.ColorSpectrumComponents,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.ColorSpectrumComponents",
                // 74 Microsoft.UI.Xaml.Controls.Orientation,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.Orientation",
                // 75 System.Nullable`1<Windows.UI.Color>
                "System.Nullable`1<Windows.UI.Color>",
                // 76 Norlalix.App.Views.JobSetupPage
                "Norlalix.App.Views.JobSetupPage",
                // 77 Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem",
                // 78 Microsoft.UI.Xaml.Controls.MenuFlyoutItem,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.MenuFlyoutItem",
                // 79 Microsoft.UI.Xaml.Controls.MenuFlyoutSubItem,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.MenuFlyoutSubItem",
                // 80 Norlalix.App.Views.PreviewDialog
                "Norlalix.App.Views.PreviewDialog",
                // 81 Norlalix.App.ViewModels.PreviewViewModel
                "Norlalix.App.ViewModels.PreviewViewModel",
                // 82 Norlalix.App.Views.ResizeDialog
                "Norlalix.App.Views.ResizeDialog",
                // 83 Microsoft.UI.Xaml.Controls.TreeViewNode,file://Microsoft.UI.Xaml.Controls.winmd
                "Microsoft.UI.Xaml.Controls.TreeViewNode",
                // 84 Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>
                "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>"
            };
            _typeTable = new global::System.Type[85]
            {
                // Microsoft.UI.Xaml.Controls.XamlControlsResources,file://Microsoft.UI.Xaml.Controls.XamlControlsResources
                typeof(global::Microsoft.UI.Xaml.Controls.XamlControlsResources),
                // Microsoft.UI.Xaml.ResourceDictionary
                typeof(global::Microsoft.UI.Xaml.ResourceDictionary),
                // Object
                typeof(object),
                // Boolean
                typeof(bool),
                // Windows.UI.Color,file://Microsoft.UI.winmd
                typeof(global::Windows.UI.Color),
                // System.ValueType
                typeof(global::System.ValueType),
                // Byte
                typeof(byte),
                // Microsoft.UI.Xaml.Thickness,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Thickness),
                // Double
                typeof(double),
                // Microsoft.UI.Xaml.CornerRadius,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.CornerRadius),
                // Microsoft.UI.Xaml.Media.MicaBackdrop,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Media.MicaBackdrop),
                // Microsoft.UI.Xaml.Media.SystemBackdrop,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Media.SystemBackdrop),
                // Microsoft.UI.Composition.SystemBackdrops.MicaKind
                typeof(global::Microsoft.UI.Composition.SystemBackdrops.MicaKind),
                // System.Enum
                typeof(global::System.Enum),
                // Norlalix.App.MainWindow
                typeof(global::Norlalix.App.MainWindow),
                // Microsoft.UI.Xaml.Window,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Window),
                // Microsoft.UI.Xaml.Controls.NumberBox,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.NumberBox),
                // Microsoft.UI.Xaml.Controls.Control,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.Control),
                // Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode),
                // Microsoft.UI.Xaml.Controls.NumberBoxValidationMode,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.NumberBoxValidationMode),
                // Microsoft.UI.Xaml.DataTemplate,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.DataTemplate),
                // Windows.Globalization.NumberFormatting.INumberFormatter2,file://Windows.winmd
                typeof(global::Windows.Globalization.NumberFormatting.INumberFormatter2),
                // String
                typeof(string),
                // Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase),
                // Microsoft.UI.Xaml.Media.SolidColorBrush,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Media.SolidColorBrush),
                // Microsoft.UI.Xaml.TextReadingOrder,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.TextReadingOrder),
                // Microsoft.UI.Xaml.Controls.DropDownButton,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.DropDownButton),
                // Microsoft.UI.Xaml.Controls.Button,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.Button),
                // Microsoft.UI.Xaml.Controls.ContentControl,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.ContentControl),
                // Microsoft.UI.Xaml.Controls.ProgressBar,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.ProgressBar),
                // Microsoft.UI.Xaml.Controls.Primitives.RangeBase,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.Primitives.RangeBase),
                // Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings),
                // Microsoft.UI.Xaml.DependencyObject,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.DependencyObject),
                // Microsoft.UI.Xaml.Controls.RadioButton,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.RadioButton),
                // Norlalix.App.Views.AdvancedDialog
                typeof(global::Norlalix.App.Views.AdvancedDialog),
                // Microsoft.UI.Xaml.Controls.ContentDialog,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.ContentDialog),
                // Norlalix.App.ViewModels.JobSettingsViewModel
                typeof(global::Norlalix.App.ViewModels.JobSettingsViewModel),
                // Norlalix.App.ViewModels.ObservableBase
                typeof(global::Norlalix.App.ViewModels.ObservableBase),
                // Norlalix.App.Views.BackgroundColourDialog
                typeof(global::Norlalix.App.Views.BackgroundColourDialog),
                // Norlalix.App.Views.JobSidebar
                typeof(global::Norlalix.App.Views.JobSidebar),
                // Microsoft.UI.Xaml.Controls.UserControl,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.UserControl),
                // Microsoft.UI.Xaml.Controls.ItemsRepeater,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.ItemsRepeater),
                // Microsoft.UI.Xaml.FrameworkElement,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.FrameworkElement),
                // Microsoft.UI.Xaml.Media.Brush,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Media.Brush),
                // Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider),
                // Microsoft.UI.Xaml.Controls.ItemsSourceView,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.ItemsSourceView),
                // Microsoft.UI.Xaml.Controls.Layout,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.Layout),
                // Norlalix.App.Views.BatchCompletePage
                typeof(global::Norlalix.App.Views.BatchCompletePage),
                // Microsoft.UI.Xaml.Controls.Page,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.Page),
                // Norlalix.App.ViewModels.BatchCompleteViewModel
                typeof(global::Norlalix.App.ViewModels.BatchCompleteViewModel),
                // Norlalix.App.Views.CompressingPage
                typeof(global::Norlalix.App.Views.CompressingPage),
                // Norlalix.App.ViewModels.CompressingViewModel
                typeof(global::Norlalix.App.ViewModels.CompressingViewModel),
                // Norlalix.App.Views.CompressionDialog
                typeof(global::Norlalix.App.Views.CompressionDialog),
                // Norlalix.App.Views.CropPreviewDialog
                typeof(global::Norlalix.App.Views.CropPreviewDialog),
                // Microsoft.UI.Xaml.Media.ImageSource,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Media.ImageSource),
                // Microsoft.UI.Xaml.Controls.RadioButtons,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.RadioButtons),
                // Collections.Generic.IList`1<Object>
                typeof(global::System.Collections.Generic.IList<object>),
                // Int32
                typeof(int),
                // Norlalix.App.Views.EmptyStatePage
                typeof(global::Norlalix.App.Views.EmptyStatePage),
                // Norlalix.App.ViewModels.EmptyStateViewModel
                typeof(global::Norlalix.App.ViewModels.EmptyStateViewModel),
                // Microsoft.UI.Xaml.Controls.InfoBar,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.InfoBar),
                // Microsoft.UI.Xaml.Controls.InfoBarSeverity,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.InfoBarSeverity),
                // Microsoft.UI.Xaml.Controls.Primitives.ButtonBase,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase),
                // System.Windows.Input.ICommand,file://Microsoft.UI.Xaml.winmd
                typeof(global::System.Windows.Input.ICommand),
                // Microsoft.UI.Xaml.Style,file://Microsoft.UI.Xaml.winmd
                typeof(global::Microsoft.UI.Xaml.Style),
                // Microsoft.UI.Xaml.Controls.IconSource,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.IconSource),
                // Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings),
                // Microsoft.UI.Xaml.Controls.Expander,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.Expander),
                // Microsoft.UI.Xaml.Controls.ExpandDirection,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.ExpandDirection),
                // Microsoft.UI.Xaml.Controls.DataTemplateSelector,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.DataTemplateSelector),
                // Microsoft.UI.Xaml.Controls.ExpanderTemplateSettings,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.ExpanderTemplateSettings),
                // Microsoft.UI.Xaml.Controls.ColorPicker,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.ColorPicker),
                // Microsoft.UI.Xaml.Controls.ColorSpectrumShape,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.ColorSpectrumShape),
                // Microsoft.UI.Xaml.Controls.ColorSpectrumComponents,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.ColorSpectrumComponents),
                // Microsoft.UI.Xaml.Controls.Orientation,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.Orientation),
                // System.Nullable`1<Windows.UI.Color>
                typeof(global::System.Nullable<global::Windows.UI.Color>),
                // Norlalix.App.Views.JobSetupPage
                typeof(global::Norlalix.App.Views.JobSetupPage),
                // Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem),
                // Microsoft.UI.Xaml.Controls.MenuFlyoutItem,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.MenuFlyoutItem),
                // Microsoft.UI.Xaml.Controls.MenuFlyoutSubItem,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.MenuFlyoutSubItem),
                // Norlalix.App.Views.PreviewDialog
                typeof(global::Norlalix.App.Views.PreviewDialog),
                // Norlalix.App.ViewModels.PreviewViewModel
                typeof(global::Norlalix.App.ViewModels.PreviewViewModel),
                // Norlalix.App.Views.ResizeDialog
                typeof(global::Norlalix.App.Views.ResizeDialog),
                // Microsoft.UI.Xaml.Controls.TreeViewNode,file://Microsoft.UI.Xaml.Controls.winmd
                typeof(global::Microsoft.UI.Xaml.Controls.TreeViewNode),
                // Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>
                typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.TreeViewNode>)
            };
        }

        private int LookupTypeIndexByName(string typeName)
        {
            if (_typeNameTable == null)
            {
                InitTypeTables();
            }

            for (int i = 0; i < _typeNameTable.Length; i++)
            {
                if (string.CompareOrdinal(_typeNameTable[i], typeName) == 0)
                {
                    return i;
                }
            }

            return -1;
        }

        private int LookupTypeIndexByType(global::System.Type type)
        {
            if (_typeTable == null)
            {
                InitTypeTables();
            }

            for (int i = 0; i < _typeTable.Length; i++)
            {
                if (type == _typeTable[i])
                {
                    return i;
                }
            }

            return -1;
        }

        #region Activate
        // Activator for Microsoft.UI.Xaml.Controls.XamlControlsResources (Microsoft.UI.Xaml.Controls.XamlControlsResources)
        private object Activate_0_XamlControlsResources()
        {
            var _instance = new global::Microsoft.UI.Xaml.Controls.XamlControlsResources();
            return _instance;
        }

        // Activator for Microsoft.UI.Xaml.Media.MicaBackdrop (Microsoft.UI.Xaml.Media.MicaBackdrop)
        private object Activate_10_MicaBackdrop()
        {
            var _instance = new global::Microsoft.UI.Xaml.Media.MicaBackdrop();
            return _instance;
        }

        // Activator for Norlalix.App.MainWindow (Norlalix.App.MainWindow)
        private object Activate_14_MainWindow()
        {
            var _instance = new global::Norlalix.App.MainWindow();
            return _instance;
        }

        // Activator for Microsoft.UI.Xaml.Controls.NumberBox (Microsoft.UI.Xaml.Controls.NumberBox)
        private object Activate_16_NumberBox()
        {
            var _instance = new global::Microsoft.UI.Xaml.Controls.NumberBox();
            return _instance;
        }

        // Activator for Microsoft.UI.Xaml.Controls.DropDownButton (Microsoft.UI.Xaml.Controls.DropDownButton)
        private object Activate_26_DropDownButton()
        {
            var _instance = new global::Microsoft.UI.Xaml.Controls.DropDownButton();
            return _instance;
        }

        // Activator for Microsoft.UI.Xaml.Controls.ProgressBar (Microsoft.UI.Xaml.Controls.ProgressBar)
        private object Activate_29_ProgressBar()
        {
            var _instance = new global::Microsoft.UI.Xaml.Controls.ProgressBar();
            return _instance;
        }

        // Activator for Norlalix.App.Views.AdvancedDialog (Norlalix.App.Views.AdvancedDialog)
        private object Activate_34_AdvancedDialog()
        {
            var _instance = new global::Norlalix.App.Views.AdvancedDialog();
            return _instance;
        }

        // Activator for Norlalix.App.ViewModels.JobSettingsViewModel (Norlalix.App.ViewModels.JobSettingsViewModel)
        private object Activate_36_JobSettingsViewModel()
        {
            var _instance = new global::Norlalix.App.ViewModels.JobSettingsViewModel();
            return _instance;
        }

        // Activator for Norlalix.App.Views.BackgroundColourDialog (Norlalix.App.Views.BackgroundColourDialog)
        private object Activate_38_BackgroundColourDialog()
        {
            var _instance = new global::Norlalix.App.Views.BackgroundColourDialog();
            return _instance;
        }

        // Activator for Norlalix.App.Views.JobSidebar (Norlalix.App.Views.JobSidebar)
        private object Activate_39_JobSidebar()
        {
            var _instance = new global::Norlalix.App.Views.JobSidebar();
            return _instance;
        }

        // Activator for Microsoft.UI.Xaml.Controls.ItemsRepeater (Microsoft.UI.Xaml.Controls.ItemsRepeater)
        private object Activate_41_ItemsRepeater()
        {
            var _instance = new global::Microsoft.UI.Xaml.Controls.ItemsRepeater();
            return _instance;
        }

        // Activator for Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider (Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider)
        private object Activate_44_ItemCollectionTransitionProvider()
        {
            var _instance = new global::Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider();
            return _instance;
        }

        // Activator for Norlalix.App.Views.BatchCompletePage (Norlalix.App.Views.BatchCompletePage)
        private object Activate_47_BatchCompletePage()
        {
            var _instance = new global::Norlalix.App.Views.BatchCompletePage();
            return _instance;
        }

        // Activator for Norlalix.App.Views.CompressingPage (Norlalix.App.Views.CompressingPage)
        private object Activate_50_CompressingPage()
        {
            var _instance = new global::Norlalix.App.Views.CompressingPage();
            return _instance;
        }

        // Activator for Norlalix.App.ViewModels.CompressingViewModel (Norlalix.App.ViewModels.CompressingViewModel)
        private object Activate_51_CompressingViewModel()
        {
            var _instance = new global::Norlalix.App.ViewModels.CompressingViewModel();
            return _instance;
        }

        // Activator for Norlalix.App.Views.CompressionDialog (Norlalix.App.Views.CompressionDialog)
        private object Activate_52_CompressionDialog()
        {
            var _instance = new global::Norlalix.App.Views.CompressionDialog();
            return _instance;
        }

        // Activator for Norlalix.App.Views.CropPreviewDialog (Norlalix.App.Views.CropPreviewDialog)
        private object Activate_53_CropPreviewDialog()
        {
            var _instance = new global::Norlalix.App.Views.CropPreviewDialog();
            return _instance;
        }

        // Activator for Microsoft.UI.Xaml.Controls.RadioButtons (Microsoft.UI.Xaml.Controls.RadioButtons)
        private object Activate_55_RadioButtons()
        {
            var _instance = new global::Microsoft.UI.Xaml.Controls.RadioButtons();
            return _instance;
        }

        // Activator for Norlalix.App.Views.EmptyStatePage (Norlalix.App.Views.EmptyStatePage)
        private object Activate_58_EmptyStatePage()
        {
            var _instance = new global::Norlalix.App.Views.EmptyStatePage();
            return _instance;
        }

        // Activator for Microsoft.UI.Xaml.Controls.InfoBar (Microsoft.UI.Xaml.Controls.InfoBar)
        private object Activate_60_InfoBar()
        {
            var _instance = new global::Microsoft.UI.Xaml.Controls.InfoBar();
            return _instance;
        }

        // Activator for Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings (Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings)
        private object Activate_66_InfoBarTemplateSettings()
        {
            var _instance = new global::Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings();
            return _instance;
        }

        // Activator for Microsoft.UI.Xaml.Controls.Expander (Microsoft.UI.Xaml.Controls.Expander)
        private object Activate_67_Expander()
        {
            var _instance = new global::Microsoft.UI.Xaml.Controls.Expander();
            return _instance;
        }

        // Activator for Microsoft.UI.Xaml.Controls.ColorPicker (Microsoft.UI.Xaml.Controls.ColorPicker)
        private object Activate_71_ColorPicker()
        {
            var _instance = new global::Microsoft.UI.Xaml.Controls.ColorPicker();
            return _instance;
        }

        // Activator for Norlalix.App.Views.JobSetupPage (Norlalix.App.Views.JobSetupPage)
        private object Activate_76_JobSetupPage()
        {
            var _instance = new global::Norlalix.App.Views.JobSetupPage();
            return _instance;
        }

        // Activator for Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem (Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem)
        private object Activate_77_RadioMenuFlyoutItem()
        {
            var _instance = new global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem();
            return _instance;
        }

        // Activator for Norlalix.App.Views.PreviewDialog (Norlalix.App.Views.PreviewDialog)
        private object Activate_80_PreviewDialog()
        {
            var _instance = new global::Norlalix.App.Views.PreviewDialog();
            return _instance;
        }

        // Activator for Norlalix.App.Views.ResizeDialog (Norlalix.App.Views.ResizeDialog)
        private object Activate_82_ResizeDialog()
        {
            var _instance = new global::Norlalix.App.Views.ResizeDialog();
            return _instance;
        }

        // Activator for Microsoft.UI.Xaml.Controls.TreeViewNode (Microsoft.UI.Xaml.Controls.TreeViewNode)
        private object Activate_83_TreeViewNode()
        {
            var _instance = new global::Microsoft.UI.Xaml.Controls.TreeViewNode();
            return _instance;
        }
        #endregion

        #region Create
        private global::Microsoft.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
        {
            global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType? xamlType = null;
            global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType? userType;
            string typeName = _typeNameTable[typeIndex];
            global::System.Type type = _typeTable[typeIndex];

            switch (typeIndex)
            {
            case 0:  // Microsoft.UI.Xaml.Controls.XamlControlsResources
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                userType.Activator =  Activate_0_XamlControlsResources;
                _ = userType.AddMemberName("UseCompactResources");
                userType.StaticInitializer = StaticInitializer_0_XamlControlsResources;
                userType.DictionaryAdd = MapAdd_0_XamlControlsResources;
                xamlType = userType;
                break;
            case 1:  // Microsoft.UI.Xaml.ResourceDictionary
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 2:  // Object
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 3:  // Boolean
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 4:  // Windows.UI.Color
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                _ = userType.AddMemberName("A");
                _ = userType.AddMemberName("R");
                _ = userType.AddMemberName("G");
                _ = userType.AddMemberName("B");
                userType.StaticInitializer = StaticInitializer_4_Color;
                xamlType = userType;
                break;
            case 5:  // System.ValueType
                xamlType = userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.StaticInitializer = StaticInitializer_5_ValueType;
                break;
            case 6:  // Byte
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                userType.StaticInitializer = StaticInitializer_6_Byte;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;
            case 7:  // Microsoft.UI.Xaml.Thickness
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                _ = userType.AddMemberName("Left");
                _ = userType.AddMemberName("Top");
                _ = userType.AddMemberName("Right");
                _ = userType.AddMemberName("Bottom");
                userType.StaticInitializer = StaticInitializer_7_Thickness;
                xamlType = userType;
                break;
            case 8:  // Double
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 9:  // Microsoft.UI.Xaml.CornerRadius
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                _ = userType.AddMemberName("TopLeft");
                _ = userType.AddMemberName("TopRight");
                _ = userType.AddMemberName("BottomRight");
                _ = userType.AddMemberName("BottomLeft");
                userType.StaticInitializer = StaticInitializer_9_CornerRadius;
                xamlType = userType;
                break;
            case 10:  // Microsoft.UI.Xaml.Media.MicaBackdrop
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Media.SystemBackdrop"));
                userType.Activator =  Activate_10_MicaBackdrop;
                _ = userType.AddMemberName("Kind");
                userType.StaticInitializer = StaticInitializer_10_MicaBackdrop;
                xamlType = userType;
                break;
            case 11:  // Microsoft.UI.Xaml.Media.SystemBackdrop
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 12:  // Microsoft.UI.Composition.SystemBackdrops.MicaKind
                xamlType = userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                userType.AddEnumValue("Base", global::Microsoft.UI.Composition.SystemBackdrops.MicaKind.Base);
                userType.AddEnumValue("BaseAlt", global::Microsoft.UI.Composition.SystemBackdrops.MicaKind.BaseAlt);
                userType.StaticInitializer = StaticInitializer_12_MicaKind;
                break;
            case 13:  // System.Enum
                xamlType = userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                userType.StaticInitializer = StaticInitializer_13_Enum;
                break;
            case 14:  // Norlalix.App.MainWindow
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Window"));
                userType.Activator =  Activate_14_MainWindow;
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_14_MainWindow;
                xamlType = userType;
                break;
            case 15:  // Microsoft.UI.Xaml.Window
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 16:  // Microsoft.UI.Xaml.Controls.NumberBox
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                userType.Activator =  Activate_16_NumberBox;
                _ = userType.AddMemberName("SpinButtonPlacementMode");
                _ = userType.AddMemberName("ValidationMode");
                _ = userType.AddMemberName("AcceptsExpression");
                _ = userType.AddMemberName("Description");
                _ = userType.AddMemberName("Header");
                _ = userType.AddMemberName("HeaderTemplate");
                _ = userType.AddMemberName("IsWrapEnabled");
                _ = userType.AddMemberName("LargeChange");
                _ = userType.AddMemberName("Maximum");
                _ = userType.AddMemberName("Minimum");
                _ = userType.AddMemberName("NumberFormatter");
                _ = userType.AddMemberName("PlaceholderText");
                _ = userType.AddMemberName("PreventKeyboardDisplayOnProgrammaticFocus");
                _ = userType.AddMemberName("SelectionFlyout");
                _ = userType.AddMemberName("SelectionHighlightColor");
                _ = userType.AddMemberName("SmallChange");
                _ = userType.AddMemberName("Text");
                _ = userType.AddMemberName("TextReadingOrder");
                _ = userType.AddMemberName("Value");
                userType.StaticInitializer = StaticInitializer_16_NumberBox;
                xamlType = userType;
                break;
            case 17:  // Microsoft.UI.Xaml.Controls.Control
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 18:  // Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                userType.AddEnumValue("Hidden", global::Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode.Hidden);
                userType.AddEnumValue("Compact", global::Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode.Compact);
                userType.AddEnumValue("Inline", global::Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode.Inline);
                userType.StaticInitializer = StaticInitializer_18_NumberBoxSpinButtonPlacementMode;
                xamlType = userType;
                break;
            case 19:  // Microsoft.UI.Xaml.Controls.NumberBoxValidationMode
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                userType.AddEnumValue("InvalidInputOverwritten", global::Microsoft.UI.Xaml.Controls.NumberBoxValidationMode.InvalidInputOverwritten);
                userType.AddEnumValue("Disabled", global::Microsoft.UI.Xaml.Controls.NumberBoxValidationMode.Disabled);
                userType.StaticInitializer = StaticInitializer_19_NumberBoxValidationMode;
                xamlType = userType;
                break;
            case 20:  // Microsoft.UI.Xaml.DataTemplate
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 21:  // Windows.Globalization.NumberFormatting.INumberFormatter2
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, null);
                userType.StaticInitializer = StaticInitializer_21_INumberFormatter2;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;
            case 22:  // String
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 23:  // Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 24:  // Microsoft.UI.Xaml.Media.SolidColorBrush
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 25:  // Microsoft.UI.Xaml.TextReadingOrder
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 26:  // Microsoft.UI.Xaml.Controls.DropDownButton
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Button"));
                userType.Activator =  Activate_26_DropDownButton;
                userType.StaticInitializer = StaticInitializer_26_DropDownButton;
                xamlType = userType;
                break;
            case 27:  // Microsoft.UI.Xaml.Controls.Button
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 28:  // Microsoft.UI.Xaml.Controls.ContentControl
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 29:  // Microsoft.UI.Xaml.Controls.ProgressBar
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Primitives.RangeBase"));
                userType.Activator =  Activate_29_ProgressBar;
                _ = userType.AddMemberName("IsIndeterminate");
                _ = userType.AddMemberName("ShowError");
                _ = userType.AddMemberName("ShowPaused");
                _ = userType.AddMemberName("TemplateSettings");
                userType.StaticInitializer = StaticInitializer_29_ProgressBar;
                xamlType = userType;
                break;
            case 30:  // Microsoft.UI.Xaml.Controls.Primitives.RangeBase
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 31:  // Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings
                xamlType = userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                userType.StaticInitializer = StaticInitializer_31_ProgressBarTemplateSettings;
                userType.SetIsReturnTypeStub();
                break;
            case 32:  // Microsoft.UI.Xaml.DependencyObject
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 33:  // Microsoft.UI.Xaml.Controls.RadioButton
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 34:  // Norlalix.App.Views.AdvancedDialog
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentDialog"));
                userType.Activator =  Activate_34_AdvancedDialog;
                _ = userType.AddMemberName("ViewModel");
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_34_AdvancedDialog;
                xamlType = userType;
                break;
            case 35:  // Microsoft.UI.Xaml.Controls.ContentDialog
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 36:  // Norlalix.App.ViewModels.JobSettingsViewModel
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Norlalix.App.ViewModels.ObservableBase"));
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_36_JobSettingsViewModel;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;
            case 37:  // Norlalix.App.ViewModels.ObservableBase
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_37_ObservableBase;
                xamlType = userType;
                break;
            case 38:  // Norlalix.App.Views.BackgroundColourDialog
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentDialog"));
                userType.Activator =  Activate_38_BackgroundColourDialog;
                _ = userType.AddMemberName("ViewModel");
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_38_BackgroundColourDialog;
                xamlType = userType;
                break;
            case 39:  // Norlalix.App.Views.JobSidebar
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                userType.Activator =  Activate_39_JobSidebar;
                _ = userType.AddMemberName("ViewModel");
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_39_JobSidebar;
                xamlType = userType;
                break;
            case 40:  // Microsoft.UI.Xaml.Controls.UserControl
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 41:  // Microsoft.UI.Xaml.Controls.ItemsRepeater
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.FrameworkElement"));
                userType.Activator =  Activate_41_ItemsRepeater;
                userType.SetContentPropertyName("Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemTemplate");
                _ = userType.AddMemberName("ItemTemplate");
                _ = userType.AddMemberName("ItemsSource");
                _ = userType.AddMemberName("Background");
                _ = userType.AddMemberName("HorizontalCacheLength");
                _ = userType.AddMemberName("ItemTransitionProvider");
                _ = userType.AddMemberName("ItemsSourceView");
                _ = userType.AddMemberName("Layout");
                _ = userType.AddMemberName("VerticalCacheLength");
                userType.StaticInitializer = StaticInitializer_41_ItemsRepeater;
                xamlType = userType;
                break;
            case 42:  // Microsoft.UI.Xaml.FrameworkElement
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 43:  // Microsoft.UI.Xaml.Media.Brush
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 44:  // Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider
                xamlType = userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.StaticInitializer = StaticInitializer_44_ItemCollectionTransitionProvider;
                userType.SetIsReturnTypeStub();
                break;
            case 45:  // Microsoft.UI.Xaml.Controls.ItemsSourceView
                xamlType = userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.StaticInitializer = StaticInitializer_45_ItemsSourceView;
                userType.SetIsReturnTypeStub();
                break;
            case 46:  // Microsoft.UI.Xaml.Controls.Layout
                xamlType = userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                userType.StaticInitializer = StaticInitializer_46_Layout;
                userType.SetIsReturnTypeStub();
                break;
            case 47:  // Norlalix.App.Views.BatchCompletePage
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                userType.Activator =  Activate_47_BatchCompletePage;
                _ = userType.AddMemberName("SidebarEnabled");
                _ = userType.AddMemberName("ViewModel");
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_47_BatchCompletePage;
                xamlType = userType;
                break;
            case 48:  // Microsoft.UI.Xaml.Controls.Page
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 49:  // Norlalix.App.ViewModels.BatchCompleteViewModel
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Norlalix.App.ViewModels.ObservableBase"));
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_49_BatchCompleteViewModel;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;
            case 50:  // Norlalix.App.Views.CompressingPage
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                userType.Activator =  Activate_50_CompressingPage;
                _ = userType.AddMemberName("SidebarEnabled");
                _ = userType.AddMemberName("ViewModel");
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_50_CompressingPage;
                xamlType = userType;
                break;
            case 51:  // Norlalix.App.ViewModels.CompressingViewModel
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Norlalix.App.ViewModels.ObservableBase"));
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_51_CompressingViewModel;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;
            case 52:  // Norlalix.App.Views.CompressionDialog
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentDialog"));
                userType.Activator =  Activate_52_CompressionDialog;
                _ = userType.AddMemberName("ViewModel");
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_52_CompressionDialog;
                xamlType = userType;
                break;
            case 53:  // Norlalix.App.Views.CropPreviewDialog
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentDialog"));
                userType.Activator =  Activate_53_CropPreviewDialog;
                _ = userType.AddMemberName("Title");
                _ = userType.AddMemberName("Caption");
                _ = userType.AddMemberName("ConfirmLabel");
                _ = userType.AddMemberName("PreviewSource");
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_53_CropPreviewDialog;
                xamlType = userType;
                break;
            case 54:  // Microsoft.UI.Xaml.Media.ImageSource
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 55:  // Microsoft.UI.Xaml.Controls.RadioButtons
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                userType.Activator =  Activate_55_RadioButtons;
                userType.SetContentPropertyName("Microsoft.UI.Xaml.Controls.RadioButtons.Items");
                _ = userType.AddMemberName("Items");
                _ = userType.AddMemberName("MaxColumns");
                _ = userType.AddMemberName("SelectedIndex");
                _ = userType.AddMemberName("ItemsSource");
                _ = userType.AddMemberName("Header");
                _ = userType.AddMemberName("HeaderTemplate");
                _ = userType.AddMemberName("ItemTemplate");
                _ = userType.AddMemberName("SelectedItem");
                userType.StaticInitializer = StaticInitializer_55_RadioButtons;
                xamlType = userType;
                break;
            case 56:  // Collections.Generic.IList`1<Object>
                xamlType = userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, null);
                userType.StaticInitializer = StaticInitializer_56_IList;
                userType.CollectionAdd = VectorAdd_56_IList;
                userType.SetIsReturnTypeStub();
                break;
            case 57:  // Int32
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 58:  // Norlalix.App.Views.EmptyStatePage
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                userType.Activator =  Activate_58_EmptyStatePage;
                _ = userType.AddMemberName("ViewModel");
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_58_EmptyStatePage;
                xamlType = userType;
                break;
            case 59:  // Norlalix.App.ViewModels.EmptyStateViewModel
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Norlalix.App.ViewModels.ObservableBase"));
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_59_EmptyStateViewModel;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;
            case 60:  // Microsoft.UI.Xaml.Controls.InfoBar
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                userType.Activator =  Activate_60_InfoBar;
                userType.SetContentPropertyName("Microsoft.UI.Xaml.Controls.InfoBar.Content");
                _ = userType.AddMemberName("Content");
                _ = userType.AddMemberName("IsClosable");
                _ = userType.AddMemberName("Severity");
                _ = userType.AddMemberName("ActionButton");
                _ = userType.AddMemberName("CloseButtonCommand");
                _ = userType.AddMemberName("CloseButtonCommandParameter");
                _ = userType.AddMemberName("CloseButtonStyle");
                _ = userType.AddMemberName("ContentTemplate");
                _ = userType.AddMemberName("IconSource");
                _ = userType.AddMemberName("IsIconVisible");
                _ = userType.AddMemberName("IsOpen");
                _ = userType.AddMemberName("Message");
                _ = userType.AddMemberName("TemplateSettings");
                _ = userType.AddMemberName("Title");
                userType.StaticInitializer = StaticInitializer_60_InfoBar;
                xamlType = userType;
                break;
            case 61:  // Microsoft.UI.Xaml.Controls.InfoBarSeverity
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                userType.AddEnumValue("Informational", global::Microsoft.UI.Xaml.Controls.InfoBarSeverity.Informational);
                userType.AddEnumValue("Success", global::Microsoft.UI.Xaml.Controls.InfoBarSeverity.Success);
                userType.AddEnumValue("Warning", global::Microsoft.UI.Xaml.Controls.InfoBarSeverity.Warning);
                userType.AddEnumValue("Error", global::Microsoft.UI.Xaml.Controls.InfoBarSeverity.Error);
                userType.StaticInitializer = StaticInitializer_61_InfoBarSeverity;
                xamlType = userType;
                break;
            case 62:  // Microsoft.UI.Xaml.Controls.Primitives.ButtonBase
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 63:  // System.Windows.Input.ICommand
                xamlType = userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, null);
                userType.StaticInitializer = StaticInitializer_63_ICommand;
                userType.SetIsReturnTypeStub();
                break;
            case 64:  // Microsoft.UI.Xaml.Style
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 65:  // Microsoft.UI.Xaml.Controls.IconSource
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 66:  // Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings
                xamlType = userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                userType.StaticInitializer = StaticInitializer_66_InfoBarTemplateSettings;
                userType.SetIsReturnTypeStub();
                break;
            case 67:  // Microsoft.UI.Xaml.Controls.Expander
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl"));
                userType.Activator =  Activate_67_Expander;
                _ = userType.AddMemberName("Header");
                _ = userType.AddMemberName("ExpandDirection");
                _ = userType.AddMemberName("HeaderTemplate");
                _ = userType.AddMemberName("HeaderTemplateSelector");
                _ = userType.AddMemberName("IsExpanded");
                _ = userType.AddMemberName("TemplateSettings");
                userType.StaticInitializer = StaticInitializer_67_Expander;
                xamlType = userType;
                break;
            case 68:  // Microsoft.UI.Xaml.Controls.ExpandDirection
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                userType.AddEnumValue("Down", global::Microsoft.UI.Xaml.Controls.ExpandDirection.Down);
                userType.AddEnumValue("Up", global::Microsoft.UI.Xaml.Controls.ExpandDirection.Up);
                userType.StaticInitializer = StaticInitializer_68_ExpandDirection;
                xamlType = userType;
                break;
            case 69:  // Microsoft.UI.Xaml.Controls.DataTemplateSelector
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 70:  // Microsoft.UI.Xaml.Controls.ExpanderTemplateSettings
                xamlType = userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                userType.StaticInitializer = StaticInitializer_70_ExpanderTemplateSettings;
                userType.SetIsReturnTypeStub();
                break;
            case 71:  // Microsoft.UI.Xaml.Controls.ColorPicker
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                userType.Activator =  Activate_71_ColorPicker;
                _ = userType.AddMemberName("IsAlphaEnabled");
                _ = userType.AddMemberName("IsColorSliderVisible");
                _ = userType.AddMemberName("IsHexInputVisible");
                _ = userType.AddMemberName("ColorSpectrumShape");
                _ = userType.AddMemberName("Color");
                _ = userType.AddMemberName("ColorSpectrumComponents");
                _ = userType.AddMemberName("IsAlphaSliderVisible");
                _ = userType.AddMemberName("IsAlphaTextInputVisible");
                _ = userType.AddMemberName("IsColorChannelTextInputVisible");
                _ = userType.AddMemberName("IsColorPreviewVisible");
                _ = userType.AddMemberName("IsColorSpectrumVisible");
                _ = userType.AddMemberName("IsMoreButtonVisible");
                _ = userType.AddMemberName("MaxHue");
                _ = userType.AddMemberName("MaxSaturation");
                _ = userType.AddMemberName("MaxValue");
                _ = userType.AddMemberName("MinHue");
                _ = userType.AddMemberName("MinSaturation");
                _ = userType.AddMemberName("MinValue");
                _ = userType.AddMemberName("Orientation");
                _ = userType.AddMemberName("PreviousColor");
                userType.StaticInitializer = StaticInitializer_71_ColorPicker;
                xamlType = userType;
                break;
            case 72:  // Microsoft.UI.Xaml.Controls.ColorSpectrumShape
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                userType.AddEnumValue("Box", global::Microsoft.UI.Xaml.Controls.ColorSpectrumShape.Box);
                userType.AddEnumValue("Ring", global::Microsoft.UI.Xaml.Controls.ColorSpectrumShape.Ring);
                userType.StaticInitializer = StaticInitializer_72_ColorSpectrumShape;
                xamlType = userType;
                break;
            case 73:  // Microsoft.UI.Xaml.Controls.ColorSpectrumComponents
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                userType.AddEnumValue("HueValue", global::Microsoft.UI.Xaml.Controls.ColorSpectrumComponents.HueValue);
                userType.AddEnumValue("ValueHue", global::Microsoft.UI.Xaml.Controls.ColorSpectrumComponents.ValueHue);
                userType.AddEnumValue("HueSaturation", global::Microsoft.UI.Xaml.Controls.ColorSpectrumComponents.HueSaturation);
                userType.AddEnumValue("SaturationHue", global::Microsoft.UI.Xaml.Controls.ColorSpectrumComponents.SaturationHue);
                userType.AddEnumValue("SaturationValue", global::Microsoft.UI.Xaml.Controls.ColorSpectrumComponents.SaturationValue);
                userType.AddEnumValue("ValueSaturation", global::Microsoft.UI.Xaml.Controls.ColorSpectrumComponents.ValueSaturation);
                userType.StaticInitializer = StaticInitializer_73_ColorSpectrumComponents;
                xamlType = userType;
                break;
            case 74:  // Microsoft.UI.Xaml.Controls.Orientation
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 75:  // Nullable`1<Windows.UI.Color>
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                userType.SetBoxedType(GetXamlTypeByName("Windows.UI.Color"));
                userType.BoxInstance = userType.BoxType<global::Windows.UI.Color>;
                userType.StaticInitializer = StaticInitializer_75_Nullable;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;
            case 76:  // Norlalix.App.Views.JobSetupPage
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
                userType.Activator =  Activate_76_JobSetupPage;
                _ = userType.AddMemberName("ViewModel");
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_76_JobSetupPage;
                xamlType = userType;
                break;
            case 77:  // Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.MenuFlyoutItem"));
                userType.Activator =  Activate_77_RadioMenuFlyoutItem;
                _ = userType.AddMemberName("IsChecked");
                _ = userType.AddMemberName("GroupName");
                _ = userType.AddMemberName("AreCheckStatesEnabled");
                userType.StaticInitializer = StaticInitializer_77_RadioMenuFlyoutItem;
                xamlType = userType;
                break;
            case 78:  // Microsoft.UI.Xaml.Controls.MenuFlyoutItem
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 79:  // Microsoft.UI.Xaml.Controls.MenuFlyoutSubItem
                xamlType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            case 80:  // Norlalix.App.Views.PreviewDialog
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentDialog"));
                userType.Activator =  Activate_80_PreviewDialog;
                _ = userType.AddMemberName("ViewModel");
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_80_PreviewDialog;
                xamlType = userType;
                break;
            case 81:  // Norlalix.App.ViewModels.PreviewViewModel
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Norlalix.App.ViewModels.ObservableBase"));
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_81_PreviewViewModel;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;
            case 82:  // Norlalix.App.Views.ResizeDialog
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentDialog"));
                userType.Activator =  Activate_82_ResizeDialog;
                _ = userType.AddMemberName("ViewModel");
                userType.SetIsLocalType();
                userType.StaticInitializer = StaticInitializer_82_ResizeDialog;
                xamlType = userType;
                break;
            case 83:  // Microsoft.UI.Xaml.Controls.TreeViewNode
                userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                userType.Activator =  Activate_83_TreeViewNode;
                _ = userType.AddMemberName("Children");
                _ = userType.AddMemberName("Content");
                _ = userType.AddMemberName("Depth");
                _ = userType.AddMemberName("HasChildren");
                _ = userType.AddMemberName("HasUnrealizedChildren");
                _ = userType.AddMemberName("IsExpanded");
                _ = userType.AddMemberName("Parent");
                userType.SetIsBindable();
                userType.StaticInitializer = StaticInitializer_83_TreeViewNode;
                xamlType = userType;
                break;
            case 84:  // Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>
                xamlType = userType = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType(this, typeName, type, null);
                userType.StaticInitializer = StaticInitializer_84_IList;
                userType.CollectionAdd = VectorAdd_84_IList;
                userType.SetIsReturnTypeStub();
                break;
            }
            return xamlType;
        }

        private global::System.Collections.Generic.List<Microsoft.UI.Xaml.Markup.IXamlMetadataProvider>? _otherProviders;
        private global::System.Collections.Generic.List<Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> OtherProviders
        {
            get
            {
                if (_otherProviders == null)
                {
                    var otherProviders = new global::System.Collections.Generic.List<Microsoft.UI.Xaml.Markup.IXamlMetadataProvider>();
                    global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider xmp;
                    xmp = new global::Microsoft.UI.Xaml.XamlTypeInfo.XamlControlsXamlMetaDataProvider();
                    otherProviders.Add(xmp);
                    _otherProviders = otherProviders;
                }
                return _otherProviders;
            }
        }

        private global::Microsoft.UI.Xaml.Markup.IXamlType? CheckOtherMetadataProvidersForName(string typeName)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType? xamlType = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType? secondaryXamlType = null;
            foreach (var xmp in OtherProviders)
            {
                xamlType = xmp.GetXamlType(typeName);
                if (xamlType != null)
                {
                    if (xamlType.IsConstructible)
                    {
                        return xamlType;
                    }
                    else
                    {
                        secondaryXamlType = xamlType;
                    }
                }
            }
            return secondaryXamlType;
        }

        private global::Microsoft.UI.Xaml.Markup.IXamlType? CheckOtherMetadataProvidersForType(global::System.Type type)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType? xamlType = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType? secondaryXamlType = null;
            foreach (var xmp in OtherProviders)
            {
                xamlType = xmp.GetXamlType(type);
                if (xamlType != null)
                {
                    if (xamlType.IsConstructible)
                    {
                        return xamlType;
                    }
                    else
                    {
                        secondaryXamlType = xamlType;
                    }
                }
            }
            return secondaryXamlType;
        }
        #endregion


        #region StaticInit
        private void StaticInitializer_0_XamlControlsResources()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.XamlControlsResources).TypeHandle);
        }

        private void StaticInitializer_4_Color()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Windows.UI.Color).TypeHandle);
        }

        private void StaticInitializer_5_ValueType()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.ValueType).TypeHandle);
        }

        private void StaticInitializer_6_Byte()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Byte).TypeHandle);
        }

        private void StaticInitializer_7_Thickness()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Thickness).TypeHandle);
        }

        private void StaticInitializer_9_CornerRadius()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.CornerRadius).TypeHandle);
        }

        private void StaticInitializer_10_MicaBackdrop()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Media.MicaBackdrop).TypeHandle);
        }

        private void StaticInitializer_12_MicaKind()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Composition.SystemBackdrops.MicaKind).TypeHandle);
        }

        private void StaticInitializer_13_Enum()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Enum).TypeHandle);
        }

        private void StaticInitializer_14_MainWindow()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.MainWindow).TypeHandle);
        }

        private void StaticInitializer_16_NumberBox()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.NumberBox).TypeHandle);
        }

        private void StaticInitializer_18_NumberBoxSpinButtonPlacementMode()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode).TypeHandle);
        }

        private void StaticInitializer_19_NumberBoxValidationMode()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.NumberBoxValidationMode).TypeHandle);
        }

        private void StaticInitializer_21_INumberFormatter2()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Windows.Globalization.NumberFormatting.INumberFormatter2).TypeHandle);
        }

        private void StaticInitializer_26_DropDownButton()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.DropDownButton).TypeHandle);
        }

        private void StaticInitializer_29_ProgressBar()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ProgressBar).TypeHandle);
        }

        private void StaticInitializer_31_ProgressBarTemplateSettings()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings).TypeHandle);
        }

        private void StaticInitializer_34_AdvancedDialog()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.Views.AdvancedDialog).TypeHandle);
        }

        private void StaticInitializer_36_JobSettingsViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.ViewModels.JobSettingsViewModel).TypeHandle);
        }

        private void StaticInitializer_37_ObservableBase()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.ViewModels.ObservableBase).TypeHandle);
        }

        private void StaticInitializer_38_BackgroundColourDialog()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.Views.BackgroundColourDialog).TypeHandle);
        }

        private void StaticInitializer_39_JobSidebar()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.Views.JobSidebar).TypeHandle);
        }

        private void StaticInitializer_41_ItemsRepeater()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ItemsRepeater).TypeHandle);
        }

        private void StaticInitializer_44_ItemCollectionTransitionProvider()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider).TypeHandle);
        }

        private void StaticInitializer_45_ItemsSourceView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ItemsSourceView).TypeHandle);
        }

        private void StaticInitializer_46_Layout()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.Layout).TypeHandle);
        }

        private void StaticInitializer_47_BatchCompletePage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.Views.BatchCompletePage).TypeHandle);
        }

        private void StaticInitializer_49_BatchCompleteViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.ViewModels.BatchCompleteViewModel).TypeHandle);
        }

        private void StaticInitializer_50_CompressingPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.Views.CompressingPage).TypeHandle);
        }

        private void StaticInitializer_51_CompressingViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.ViewModels.CompressingViewModel).TypeHandle);
        }

        private void StaticInitializer_52_CompressionDialog()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.Views.CompressionDialog).TypeHandle);
        }

        private void StaticInitializer_53_CropPreviewDialog()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.Views.CropPreviewDialog).TypeHandle);
        }

        private void StaticInitializer_55_RadioButtons()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.RadioButtons).TypeHandle);
        }

        private void StaticInitializer_56_IList()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.IList<object>).TypeHandle);
        }

        private void StaticInitializer_58_EmptyStatePage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.Views.EmptyStatePage).TypeHandle);
        }

        private void StaticInitializer_59_EmptyStateViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.ViewModels.EmptyStateViewModel).TypeHandle);
        }

        private void StaticInitializer_60_InfoBar()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.InfoBar).TypeHandle);
        }

        private void StaticInitializer_61_InfoBarSeverity()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.InfoBarSeverity).TypeHandle);
        }

        private void StaticInitializer_63_ICommand()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Windows.Input.ICommand).TypeHandle);
        }

        private void StaticInitializer_66_InfoBarTemplateSettings()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings).TypeHandle);
        }

        private void StaticInitializer_67_Expander()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.Expander).TypeHandle);
        }

        private void StaticInitializer_68_ExpandDirection()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ExpandDirection).TypeHandle);
        }

        private void StaticInitializer_70_ExpanderTemplateSettings()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ExpanderTemplateSettings).TypeHandle);
        }

        private void StaticInitializer_71_ColorPicker()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ColorPicker).TypeHandle);
        }

        private void StaticInitializer_72_ColorSpectrumShape()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ColorSpectrumShape).TypeHandle);
        }

        private void StaticInitializer_73_ColorSpectrumComponents()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ColorSpectrumComponents).TypeHandle);
        }

        private void StaticInitializer_75_Nullable()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Nullable<global::Windows.UI.Color>).TypeHandle);
        }

        private void StaticInitializer_76_JobSetupPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.Views.JobSetupPage).TypeHandle);
        }

        private void StaticInitializer_77_RadioMenuFlyoutItem()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem).TypeHandle);
        }

        private void StaticInitializer_80_PreviewDialog()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.Views.PreviewDialog).TypeHandle);
        }

        private void StaticInitializer_81_PreviewViewModel()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.ViewModels.PreviewViewModel).TypeHandle);
        }

        private void StaticInitializer_82_ResizeDialog()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Norlalix.App.Views.ResizeDialog).TypeHandle);
        }

        private void StaticInitializer_83_TreeViewNode()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.TreeViewNode).TypeHandle);
        }

        private void StaticInitializer_84_IList()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.TreeViewNode>).TypeHandle);
        }
        #endregion

        #region AddToMap
        private void MapAdd_0_XamlControlsResources(object instance, object key, object item)
        {
            var dictionary = (global::System.Collections.Generic.IDictionary<object, object>)instance;
            var key_ = (key);
            var item_ = (item);
            dictionary.Add(key_,item_);
        }
        #endregion

        #region AddToVector
        private void VectorAdd_56_IList(object instance, object item)
        {
            var vector = (global::System.Collections.Generic.ICollection<object>)instance;
            var item_ = (item);
            vector.Add(item_);
        }

        private void VectorAdd_84_IList(object instance, object item)
        {
            var vector = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.TreeViewNode>)instance;
            var item_ = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)(item);
            vector.Add(item_);
        }
        #endregion

        #region Properties
        // Property UseCompactResources for Microsoft.UI.Xaml.Controls.XamlControlsResources
        private object get_0_XamlControlsResources_UseCompactResources(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.XamlControlsResources)instance;
            return that.UseCompactResources;
        }
        private void set_0_XamlControlsResources_UseCompactResources(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.XamlControlsResources)instance;
            that.UseCompactResources = (bool)Value;
        }

        // Property A for Windows.UI.Color
        private object get_1_Color_A(object instance)
        {
            var that = (global::Windows.UI.Color)instance;
            return that.A;
        }
        private void set_1_Color_A(object instance, object Value)
        {
            var that = (global::Windows.UI.Color)instance;
            that.A = (byte)Value;
        }

        // Property R for Windows.UI.Color
        private object get_2_Color_R(object instance)
        {
            var that = (global::Windows.UI.Color)instance;
            return that.R;
        }
        private void set_2_Color_R(object instance, object Value)
        {
            var that = (global::Windows.UI.Color)instance;
            that.R = (byte)Value;
        }

        // Property G for Windows.UI.Color
        private object get_3_Color_G(object instance)
        {
            var that = (global::Windows.UI.Color)instance;
            return that.G;
        }
        private void set_3_Color_G(object instance, object Value)
        {
            var that = (global::Windows.UI.Color)instance;
            that.G = (byte)Value;
        }

        // Property B for Windows.UI.Color
        private object get_4_Color_B(object instance)
        {
            var that = (global::Windows.UI.Color)instance;
            return that.B;
        }
        private void set_4_Color_B(object instance, object Value)
        {
            var that = (global::Windows.UI.Color)instance;
            that.B = (byte)Value;
        }

        // Property Left for Microsoft.UI.Xaml.Thickness
        private object get_5_Thickness_Left(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Thickness)instance;
            return that.Left;
        }
        private void set_5_Thickness_Left(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Thickness)instance;
            that.Left = (double)Value;
        }

        // Property Top for Microsoft.UI.Xaml.Thickness
        private object get_6_Thickness_Top(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Thickness)instance;
            return that.Top;
        }
        private void set_6_Thickness_Top(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Thickness)instance;
            that.Top = (double)Value;
        }

        // Property Right for Microsoft.UI.Xaml.Thickness
        private object get_7_Thickness_Right(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Thickness)instance;
            return that.Right;
        }
        private void set_7_Thickness_Right(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Thickness)instance;
            that.Right = (double)Value;
        }

        // Property Bottom for Microsoft.UI.Xaml.Thickness
        private object get_8_Thickness_Bottom(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Thickness)instance;
            return that.Bottom;
        }
        private void set_8_Thickness_Bottom(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Thickness)instance;
            that.Bottom = (double)Value;
        }

        // Property TopLeft for Microsoft.UI.Xaml.CornerRadius
        private object get_9_CornerRadius_TopLeft(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.CornerRadius)instance;
            return that.TopLeft;
        }
        private void set_9_CornerRadius_TopLeft(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.CornerRadius)instance;
            that.TopLeft = (double)Value;
        }

        // Property TopRight for Microsoft.UI.Xaml.CornerRadius
        private object get_10_CornerRadius_TopRight(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.CornerRadius)instance;
            return that.TopRight;
        }
        private void set_10_CornerRadius_TopRight(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.CornerRadius)instance;
            that.TopRight = (double)Value;
        }

        // Property BottomRight for Microsoft.UI.Xaml.CornerRadius
        private object get_11_CornerRadius_BottomRight(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.CornerRadius)instance;
            return that.BottomRight;
        }
        private void set_11_CornerRadius_BottomRight(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.CornerRadius)instance;
            that.BottomRight = (double)Value;
        }

        // Property BottomLeft for Microsoft.UI.Xaml.CornerRadius
        private object get_12_CornerRadius_BottomLeft(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.CornerRadius)instance;
            return that.BottomLeft;
        }
        private void set_12_CornerRadius_BottomLeft(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.CornerRadius)instance;
            that.BottomLeft = (double)Value;
        }

        // Property Kind for Microsoft.UI.Xaml.Media.MicaBackdrop
        private object get_13_MicaBackdrop_Kind(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Media.MicaBackdrop)instance;
            return that.Kind;
        }
        private void set_13_MicaBackdrop_Kind(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Media.MicaBackdrop)instance;
            that.Kind = (global::Microsoft.UI.Composition.SystemBackdrops.MicaKind)Value;
        }

        // Property SpinButtonPlacementMode for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_14_NumberBox_SpinButtonPlacementMode(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.SpinButtonPlacementMode;
        }
        private void set_14_NumberBox_SpinButtonPlacementMode(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.SpinButtonPlacementMode = (global::Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode)Value;
        }

        // Property ValidationMode for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_15_NumberBox_ValidationMode(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.ValidationMode;
        }
        private void set_15_NumberBox_ValidationMode(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.ValidationMode = (global::Microsoft.UI.Xaml.Controls.NumberBoxValidationMode)Value;
        }

        // Property AcceptsExpression for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_16_NumberBox_AcceptsExpression(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.AcceptsExpression;
        }
        private void set_16_NumberBox_AcceptsExpression(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.AcceptsExpression = (bool)Value;
        }

        // Property Description for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_17_NumberBox_Description(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.Description;
        }
        private void set_17_NumberBox_Description(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.Description = (object)Value;
        }

        // Property Header for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_18_NumberBox_Header(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.Header;
        }
        private void set_18_NumberBox_Header(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.Header = (object)Value;
        }

        // Property HeaderTemplate for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_19_NumberBox_HeaderTemplate(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.HeaderTemplate;
        }
        private void set_19_NumberBox_HeaderTemplate(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.HeaderTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }

        // Property IsWrapEnabled for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_20_NumberBox_IsWrapEnabled(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.IsWrapEnabled;
        }
        private void set_20_NumberBox_IsWrapEnabled(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.IsWrapEnabled = (bool)Value;
        }

        // Property LargeChange for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_21_NumberBox_LargeChange(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.LargeChange;
        }
        private void set_21_NumberBox_LargeChange(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.LargeChange = (double)Value;
        }

        // Property Maximum for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_22_NumberBox_Maximum(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.Maximum;
        }
        private void set_22_NumberBox_Maximum(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.Maximum = (double)Value;
        }

        // Property Minimum for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_23_NumberBox_Minimum(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.Minimum;
        }
        private void set_23_NumberBox_Minimum(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.Minimum = (double)Value;
        }

        // Property NumberFormatter for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_24_NumberBox_NumberFormatter(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.NumberFormatter;
        }
        private void set_24_NumberBox_NumberFormatter(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.NumberFormatter = (global::Windows.Globalization.NumberFormatting.INumberFormatter2)Value;
        }

        // Property PlaceholderText for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_25_NumberBox_PlaceholderText(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.PlaceholderText;
        }
        private void set_25_NumberBox_PlaceholderText(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.PlaceholderText = (string)Value;
        }

        // Property PreventKeyboardDisplayOnProgrammaticFocus for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_26_NumberBox_PreventKeyboardDisplayOnProgrammaticFocus(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.PreventKeyboardDisplayOnProgrammaticFocus;
        }
        private void set_26_NumberBox_PreventKeyboardDisplayOnProgrammaticFocus(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.PreventKeyboardDisplayOnProgrammaticFocus = (bool)Value;
        }

        // Property SelectionFlyout for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_27_NumberBox_SelectionFlyout(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.SelectionFlyout;
        }
        private void set_27_NumberBox_SelectionFlyout(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.SelectionFlyout = (global::Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase)Value;
        }

        // Property SelectionHighlightColor for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_28_NumberBox_SelectionHighlightColor(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.SelectionHighlightColor;
        }
        private void set_28_NumberBox_SelectionHighlightColor(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.SelectionHighlightColor = (global::Microsoft.UI.Xaml.Media.SolidColorBrush)Value;
        }

        // Property SmallChange for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_29_NumberBox_SmallChange(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.SmallChange;
        }
        private void set_29_NumberBox_SmallChange(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.SmallChange = (double)Value;
        }

        // Property Text for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_30_NumberBox_Text(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.Text;
        }
        private void set_30_NumberBox_Text(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.Text = (string)Value;
        }

        // Property TextReadingOrder for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_31_NumberBox_TextReadingOrder(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.TextReadingOrder;
        }
        private void set_31_NumberBox_TextReadingOrder(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.TextReadingOrder = (global::Microsoft.UI.Xaml.TextReadingOrder)Value;
        }

        // Property Value for Microsoft.UI.Xaml.Controls.NumberBox
        private object get_32_NumberBox_Value(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            return that.Value;
        }
        private void set_32_NumberBox_Value(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.NumberBox)instance;
            that.Value = (double)Value;
        }

        // Property IsIndeterminate for Microsoft.UI.Xaml.Controls.ProgressBar
        private object get_33_ProgressBar_IsIndeterminate(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressBar)instance;
            return that.IsIndeterminate;
        }
        private void set_33_ProgressBar_IsIndeterminate(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressBar)instance;
            that.IsIndeterminate = (bool)Value;
        }

        // Property ShowError for Microsoft.UI.Xaml.Controls.ProgressBar
        private object get_34_ProgressBar_ShowError(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressBar)instance;
            return that.ShowError;
        }
        private void set_34_ProgressBar_ShowError(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressBar)instance;
            that.ShowError = (bool)Value;
        }

        // Property ShowPaused for Microsoft.UI.Xaml.Controls.ProgressBar
        private object get_35_ProgressBar_ShowPaused(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressBar)instance;
            return that.ShowPaused;
        }
        private void set_35_ProgressBar_ShowPaused(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressBar)instance;
            that.ShowPaused = (bool)Value;
        }

        // Property TemplateSettings for Microsoft.UI.Xaml.Controls.ProgressBar
        private object get_36_ProgressBar_TemplateSettings(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressBar)instance;
            return that.TemplateSettings;
        }

        // Property ViewModel for Norlalix.App.Views.AdvancedDialog
        private object get_37_AdvancedDialog_ViewModel(object instance)
        {
            var that = (global::Norlalix.App.Views.AdvancedDialog)instance;
            return that.ViewModel;
        }

        // Property ViewModel for Norlalix.App.Views.BackgroundColourDialog
        private object get_38_BackgroundColourDialog_ViewModel(object instance)
        {
            var that = (global::Norlalix.App.Views.BackgroundColourDialog)instance;
            return that.ViewModel;
        }

        // Property ViewModel for Norlalix.App.Views.JobSidebar
        private object get_39_JobSidebar_ViewModel(object instance)
        {
            var that = (global::Norlalix.App.Views.JobSidebar)instance;
            return that.ViewModel;
        }

        // Property ItemTemplate for Microsoft.UI.Xaml.Controls.ItemsRepeater
        private object get_40_ItemsRepeater_ItemTemplate(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            return that.ItemTemplate;
        }
        private void set_40_ItemsRepeater_ItemTemplate(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            that.ItemTemplate = (object)Value;
        }

        // Property ItemsSource for Microsoft.UI.Xaml.Controls.ItemsRepeater
        private object get_41_ItemsRepeater_ItemsSource(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            return that.ItemsSource;
        }
        private void set_41_ItemsRepeater_ItemsSource(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            that.ItemsSource = (object)Value;
        }

        // Property Background for Microsoft.UI.Xaml.Controls.ItemsRepeater
        private object get_42_ItemsRepeater_Background(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            return that.Background;
        }
        private void set_42_ItemsRepeater_Background(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            that.Background = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }

        // Property HorizontalCacheLength for Microsoft.UI.Xaml.Controls.ItemsRepeater
        private object get_43_ItemsRepeater_HorizontalCacheLength(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            return that.HorizontalCacheLength;
        }
        private void set_43_ItemsRepeater_HorizontalCacheLength(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            that.HorizontalCacheLength = (double)Value;
        }

        // Property ItemTransitionProvider for Microsoft.UI.Xaml.Controls.ItemsRepeater
        private object get_44_ItemsRepeater_ItemTransitionProvider(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            return that.ItemTransitionProvider;
        }
        private void set_44_ItemsRepeater_ItemTransitionProvider(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            that.ItemTransitionProvider = (global::Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider)Value;
        }

        // Property ItemsSourceView for Microsoft.UI.Xaml.Controls.ItemsRepeater
        private object get_45_ItemsRepeater_ItemsSourceView(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            return that.ItemsSourceView;
        }

        // Property Layout for Microsoft.UI.Xaml.Controls.ItemsRepeater
        private object get_46_ItemsRepeater_Layout(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            return that.Layout;
        }
        private void set_46_ItemsRepeater_Layout(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            that.Layout = (global::Microsoft.UI.Xaml.Controls.Layout)Value;
        }

        // Property VerticalCacheLength for Microsoft.UI.Xaml.Controls.ItemsRepeater
        private object get_47_ItemsRepeater_VerticalCacheLength(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            return that.VerticalCacheLength;
        }
        private void set_47_ItemsRepeater_VerticalCacheLength(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance;
            that.VerticalCacheLength = (double)Value;
        }

        // Property SidebarEnabled for Norlalix.App.Views.BatchCompletePage
        private object get_48_BatchCompletePage_SidebarEnabled(object instance)
        {
            var that = (global::Norlalix.App.Views.BatchCompletePage)instance;
            return that.SidebarEnabled;
        }

        // Property ViewModel for Norlalix.App.Views.BatchCompletePage
        private object get_49_BatchCompletePage_ViewModel(object instance)
        {
            var that = (global::Norlalix.App.Views.BatchCompletePage)instance;
            return that.ViewModel;
        }

        // Property SidebarEnabled for Norlalix.App.Views.CompressingPage
        private object get_50_CompressingPage_SidebarEnabled(object instance)
        {
            var that = (global::Norlalix.App.Views.CompressingPage)instance;
            return that.SidebarEnabled;
        }

        // Property ViewModel for Norlalix.App.Views.CompressingPage
        private object get_51_CompressingPage_ViewModel(object instance)
        {
            var that = (global::Norlalix.App.Views.CompressingPage)instance;
            return that.ViewModel;
        }

        // Property ViewModel for Norlalix.App.Views.CompressionDialog
        private object get_52_CompressionDialog_ViewModel(object instance)
        {
            var that = (global::Norlalix.App.Views.CompressionDialog)instance;
            return that.ViewModel;
        }

        // Property Title for Norlalix.App.Views.CropPreviewDialog
        private object get_53_CropPreviewDialog_Title(object instance)
        {
            var that = (global::Norlalix.App.Views.CropPreviewDialog)instance;
            return that.Title;
        }

        // Property Caption for Norlalix.App.Views.CropPreviewDialog
        private object get_54_CropPreviewDialog_Caption(object instance)
        {
            var that = (global::Norlalix.App.Views.CropPreviewDialog)instance;
            return that.Caption;
        }

        // Property ConfirmLabel for Norlalix.App.Views.CropPreviewDialog
        private object get_55_CropPreviewDialog_ConfirmLabel(object instance)
        {
            var that = (global::Norlalix.App.Views.CropPreviewDialog)instance;
            return that.ConfirmLabel;
        }

        // Property PreviewSource for Norlalix.App.Views.CropPreviewDialog
        private object get_56_CropPreviewDialog_PreviewSource(object instance)
        {
            var that = (global::Norlalix.App.Views.CropPreviewDialog)instance;
            return that.PreviewSource;
        }

        // Property Items for Microsoft.UI.Xaml.Controls.RadioButtons
        private object get_57_RadioButtons_Items(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioButtons)instance;
            return (System.Collections.Generic.IList<object>)that.Items;
        }

        // Property MaxColumns for Microsoft.UI.Xaml.Controls.RadioButtons
        private object get_58_RadioButtons_MaxColumns(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioButtons)instance;
            return that.MaxColumns;
        }
        private void set_58_RadioButtons_MaxColumns(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioButtons)instance;
            that.MaxColumns = (int)Value;
        }

        // Property SelectedIndex for Microsoft.UI.Xaml.Controls.RadioButtons
        private object get_59_RadioButtons_SelectedIndex(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioButtons)instance;
            return that.SelectedIndex;
        }
        private void set_59_RadioButtons_SelectedIndex(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioButtons)instance;
            that.SelectedIndex = (int)Value;
        }

        // Property ItemsSource for Microsoft.UI.Xaml.Controls.RadioButtons
        private object get_60_RadioButtons_ItemsSource(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioButtons)instance;
            return that.ItemsSource;
        }
        private void set_60_RadioButtons_ItemsSource(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioButtons)instance;
            that.ItemsSource = (object)Value;
        }

        // Property Header for Microsoft.UI.Xaml.Controls.RadioButtons
        private object get_61_RadioButtons_Header(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioButtons)instance;
            return that.Header;
        }
        private void set_61_RadioButtons_Header(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioButtons)instance;
            that.Header = (object)Value;
        }

        // Property HeaderTemplate for Microsoft.UI.Xaml.Controls.RadioButtons
        private object get_62_RadioButtons_HeaderTemplate(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioButtons)instance;
            return that.HeaderTemplate;
        }
        private void set_62_RadioButtons_HeaderTemplate(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioButtons)instance;
            that.HeaderTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }

        // Property ItemTemplate for Microsoft.UI.Xaml.Controls.RadioButtons
        private object get_63_RadioButtons_ItemTemplate(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioButtons)instance;
            return that.ItemTemplate;
        }
        private void set_63_RadioButtons_ItemTemplate(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioButtons)instance;
            that.ItemTemplate = (object)Value;
        }

        // Property SelectedItem for Microsoft.UI.Xaml.Controls.RadioButtons
        private object get_64_RadioButtons_SelectedItem(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioButtons)instance;
            return that.SelectedItem;
        }
        private void set_64_RadioButtons_SelectedItem(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioButtons)instance;
            that.SelectedItem = (object)Value;
        }

        // Property ViewModel for Norlalix.App.Views.EmptyStatePage
        private object get_65_EmptyStatePage_ViewModel(object instance)
        {
            var that = (global::Norlalix.App.Views.EmptyStatePage)instance;
            return that.ViewModel;
        }

        // Property Content for Microsoft.UI.Xaml.Controls.InfoBar
        private object get_66_InfoBar_Content(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.Content;
        }
        private void set_66_InfoBar_Content(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.Content = (object)Value;
        }

        // Property IsClosable for Microsoft.UI.Xaml.Controls.InfoBar
        private object get_67_InfoBar_IsClosable(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.IsClosable;
        }
        private void set_67_InfoBar_IsClosable(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.IsClosable = (bool)Value;
        }

        // Property Severity for Microsoft.UI.Xaml.Controls.InfoBar
        private object get_68_InfoBar_Severity(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.Severity;
        }
        private void set_68_InfoBar_Severity(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.Severity = (global::Microsoft.UI.Xaml.Controls.InfoBarSeverity)Value;
        }

        // Property ActionButton for Microsoft.UI.Xaml.Controls.InfoBar
        private object get_69_InfoBar_ActionButton(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.ActionButton;
        }
        private void set_69_InfoBar_ActionButton(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.ActionButton = (global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)Value;
        }

        // Property CloseButtonCommand for Microsoft.UI.Xaml.Controls.InfoBar
        private object get_70_InfoBar_CloseButtonCommand(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.CloseButtonCommand;
        }
        private void set_70_InfoBar_CloseButtonCommand(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.CloseButtonCommand = (global::System.Windows.Input.ICommand)Value;
        }

        // Property CloseButtonCommandParameter for Microsoft.UI.Xaml.Controls.InfoBar
        private object get_71_InfoBar_CloseButtonCommandParameter(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.CloseButtonCommandParameter;
        }
        private void set_71_InfoBar_CloseButtonCommandParameter(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.CloseButtonCommandParameter = (object)Value;
        }

        // Property CloseButtonStyle for Microsoft.UI.Xaml.Controls.InfoBar
        private object get_72_InfoBar_CloseButtonStyle(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.CloseButtonStyle;
        }
        private void set_72_InfoBar_CloseButtonStyle(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.CloseButtonStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }

        // Property ContentTemplate for Microsoft.UI.Xaml.Controls.InfoBar
        private object get_73_InfoBar_ContentTemplate(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.ContentTemplate;
        }
        private void set_73_InfoBar_ContentTemplate(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.ContentTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }

        // Property IconSource for Microsoft.UI.Xaml.Controls.InfoBar
        private object get_74_InfoBar_IconSource(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.IconSource;
        }
        private void set_74_InfoBar_IconSource(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.IconSource = (global::Microsoft.UI.Xaml.Controls.IconSource)Value;
        }

        // Property IsIconVisible for Microsoft.UI.Xaml.Controls.InfoBar
        private object get_75_InfoBar_IsIconVisible(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.IsIconVisible;
        }
        private void set_75_InfoBar_IsIconVisible(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.IsIconVisible = (bool)Value;
        }

        // Property IsOpen for Microsoft.UI.Xaml.Controls.InfoBar
        private object get_76_InfoBar_IsOpen(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.IsOpen;
        }
        private void set_76_InfoBar_IsOpen(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.IsOpen = (bool)Value;
        }

        // Property Message for Microsoft.UI.Xaml.Controls.InfoBar
        private object get_77_InfoBar_Message(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.Message;
        }
        private void set_77_InfoBar_Message(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.Message = (string)Value;
        }

        // Property TemplateSettings for Microsoft.UI.Xaml.Controls.InfoBar
        private object get_78_InfoBar_TemplateSettings(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.TemplateSettings;
        }

        // Property Title for Microsoft.UI.Xaml.Controls.InfoBar
        private object get_79_InfoBar_Title(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.Title;
        }
        private void set_79_InfoBar_Title(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.Title = (string)Value;
        }

        // Property Header for Microsoft.UI.Xaml.Controls.Expander
        private object get_80_Expander_Header(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.Expander)instance;
            return that.Header;
        }
        private void set_80_Expander_Header(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.Expander)instance;
            that.Header = (object)Value;
        }

        // Property ExpandDirection for Microsoft.UI.Xaml.Controls.Expander
        private object get_81_Expander_ExpandDirection(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.Expander)instance;
            return that.ExpandDirection;
        }
        private void set_81_Expander_ExpandDirection(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.Expander)instance;
            that.ExpandDirection = (global::Microsoft.UI.Xaml.Controls.ExpandDirection)Value;
        }

        // Property HeaderTemplate for Microsoft.UI.Xaml.Controls.Expander
        private object get_82_Expander_HeaderTemplate(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.Expander)instance;
            return that.HeaderTemplate;
        }
        private void set_82_Expander_HeaderTemplate(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.Expander)instance;
            that.HeaderTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }

        // Property HeaderTemplateSelector for Microsoft.UI.Xaml.Controls.Expander
        private object get_83_Expander_HeaderTemplateSelector(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.Expander)instance;
            return that.HeaderTemplateSelector;
        }
        private void set_83_Expander_HeaderTemplateSelector(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.Expander)instance;
            that.HeaderTemplateSelector = (global::Microsoft.UI.Xaml.Controls.DataTemplateSelector)Value;
        }

        // Property IsExpanded for Microsoft.UI.Xaml.Controls.Expander
        private object get_84_Expander_IsExpanded(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.Expander)instance;
            return that.IsExpanded;
        }
        private void set_84_Expander_IsExpanded(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.Expander)instance;
            that.IsExpanded = (bool)Value;
        }

        // Property TemplateSettings for Microsoft.UI.Xaml.Controls.Expander
        private object get_85_Expander_TemplateSettings(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.Expander)instance;
            return that.TemplateSettings;
        }

        // Property IsAlphaEnabled for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_86_ColorPicker_IsAlphaEnabled(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.IsAlphaEnabled;
        }
        private void set_86_ColorPicker_IsAlphaEnabled(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.IsAlphaEnabled = (bool)Value;
        }

        // Property IsColorSliderVisible for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_87_ColorPicker_IsColorSliderVisible(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.IsColorSliderVisible;
        }
        private void set_87_ColorPicker_IsColorSliderVisible(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.IsColorSliderVisible = (bool)Value;
        }

        // Property IsHexInputVisible for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_88_ColorPicker_IsHexInputVisible(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.IsHexInputVisible;
        }
        private void set_88_ColorPicker_IsHexInputVisible(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.IsHexInputVisible = (bool)Value;
        }

        // Property ColorSpectrumShape for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_89_ColorPicker_ColorSpectrumShape(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.ColorSpectrumShape;
        }
        private void set_89_ColorPicker_ColorSpectrumShape(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.ColorSpectrumShape = (global::Microsoft.UI.Xaml.Controls.ColorSpectrumShape)Value;
        }

        // Property Color for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_90_ColorPicker_Color(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.Color;
        }
        private void set_90_ColorPicker_Color(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.Color = (global::Windows.UI.Color)Value;
        }

        // Property ColorSpectrumComponents for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_91_ColorPicker_ColorSpectrumComponents(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.ColorSpectrumComponents;
        }
        private void set_91_ColorPicker_ColorSpectrumComponents(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.ColorSpectrumComponents = (global::Microsoft.UI.Xaml.Controls.ColorSpectrumComponents)Value;
        }

        // Property IsAlphaSliderVisible for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_92_ColorPicker_IsAlphaSliderVisible(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.IsAlphaSliderVisible;
        }
        private void set_92_ColorPicker_IsAlphaSliderVisible(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.IsAlphaSliderVisible = (bool)Value;
        }

        // Property IsAlphaTextInputVisible for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_93_ColorPicker_IsAlphaTextInputVisible(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.IsAlphaTextInputVisible;
        }
        private void set_93_ColorPicker_IsAlphaTextInputVisible(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.IsAlphaTextInputVisible = (bool)Value;
        }

        // Property IsColorChannelTextInputVisible for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_94_ColorPicker_IsColorChannelTextInputVisible(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.IsColorChannelTextInputVisible;
        }
        private void set_94_ColorPicker_IsColorChannelTextInputVisible(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.IsColorChannelTextInputVisible = (bool)Value;
        }

        // Property IsColorPreviewVisible for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_95_ColorPicker_IsColorPreviewVisible(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.IsColorPreviewVisible;
        }
        private void set_95_ColorPicker_IsColorPreviewVisible(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.IsColorPreviewVisible = (bool)Value;
        }

        // Property IsColorSpectrumVisible for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_96_ColorPicker_IsColorSpectrumVisible(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.IsColorSpectrumVisible;
        }
        private void set_96_ColorPicker_IsColorSpectrumVisible(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.IsColorSpectrumVisible = (bool)Value;
        }

        // Property IsMoreButtonVisible for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_97_ColorPicker_IsMoreButtonVisible(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.IsMoreButtonVisible;
        }
        private void set_97_ColorPicker_IsMoreButtonVisible(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.IsMoreButtonVisible = (bool)Value;
        }

        // Property MaxHue for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_98_ColorPicker_MaxHue(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.MaxHue;
        }
        private void set_98_ColorPicker_MaxHue(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.MaxHue = (int)Value;
        }

        // Property MaxSaturation for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_99_ColorPicker_MaxSaturation(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.MaxSaturation;
        }
        private void set_99_ColorPicker_MaxSaturation(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.MaxSaturation = (int)Value;
        }

        // Property MaxValue for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_100_ColorPicker_MaxValue(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.MaxValue;
        }
        private void set_100_ColorPicker_MaxValue(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.MaxValue = (int)Value;
        }

        // Property MinHue for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_101_ColorPicker_MinHue(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.MinHue;
        }
        private void set_101_ColorPicker_MinHue(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.MinHue = (int)Value;
        }

        // Property MinSaturation for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_102_ColorPicker_MinSaturation(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.MinSaturation;
        }
        private void set_102_ColorPicker_MinSaturation(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.MinSaturation = (int)Value;
        }

        // Property MinValue for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_103_ColorPicker_MinValue(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.MinValue;
        }
        private void set_103_ColorPicker_MinValue(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.MinValue = (int)Value;
        }

        // Property Orientation for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_104_ColorPicker_Orientation(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.Orientation;
        }
        private void set_104_ColorPicker_Orientation(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.Orientation = (global::Microsoft.UI.Xaml.Controls.Orientation)Value;
        }

        // Property PreviousColor for Microsoft.UI.Xaml.Controls.ColorPicker
        private object get_105_ColorPicker_PreviousColor(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            return that.PreviousColor;
        }
        private void set_105_ColorPicker_PreviousColor(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ColorPicker)instance;
            that.PreviousColor = (global::System.Nullable<global::Windows.UI.Color>)Value;
        }

        // Property ViewModel for Norlalix.App.Views.JobSetupPage
        private object get_106_JobSetupPage_ViewModel(object instance)
        {
            var that = (global::Norlalix.App.Views.JobSetupPage)instance;
            return that.ViewModel;
        }

        // Property IsChecked for Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem
        private object get_107_RadioMenuFlyoutItem_IsChecked(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem)instance;
            return that.IsChecked;
        }
        private void set_107_RadioMenuFlyoutItem_IsChecked(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem)instance;
            that.IsChecked = (bool)Value;
        }

        // Property GroupName for Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem
        private object get_108_RadioMenuFlyoutItem_GroupName(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem)instance;
            return that.GroupName;
        }
        private void set_108_RadioMenuFlyoutItem_GroupName(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem)instance;
            that.GroupName = (string)Value;
        }

        // AttachedProperty for Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem.AreCheckStatesEnabled
        private object get_109_RadioMenuFlyoutItem_AreCheckStatesEnabled(object instance)
        {
            return global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem.GetAreCheckStatesEnabled((global::Microsoft.UI.Xaml.Controls.MenuFlyoutSubItem)instance);
        }
        private void set_109_RadioMenuFlyoutItem_AreCheckStatesEnabled(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem.SetAreCheckStatesEnabled((global::Microsoft.UI.Xaml.Controls.MenuFlyoutSubItem)instance,(bool)Value);
        }

        // Property ViewModel for Norlalix.App.Views.PreviewDialog
        private object get_110_PreviewDialog_ViewModel(object instance)
        {
            var that = (global::Norlalix.App.Views.PreviewDialog)instance;
            return that.ViewModel;
        }

        // Property ViewModel for Norlalix.App.Views.ResizeDialog
        private object get_111_ResizeDialog_ViewModel(object instance)
        {
            var that = (global::Norlalix.App.Views.ResizeDialog)instance;
            return that.ViewModel;
        }

        // Property Children for Microsoft.UI.Xaml.Controls.TreeViewNode
        private object get_112_TreeViewNode_Children(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return (System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.TreeViewNode>)that.Children;
        }

        // Property Content for Microsoft.UI.Xaml.Controls.TreeViewNode
        private object get_113_TreeViewNode_Content(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.Content;
        }
        private void set_113_TreeViewNode_Content(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            that.Content = (object)Value;
        }

        // Property Depth for Microsoft.UI.Xaml.Controls.TreeViewNode
        private object get_114_TreeViewNode_Depth(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.Depth;
        }

        // Property HasChildren for Microsoft.UI.Xaml.Controls.TreeViewNode
        private object get_115_TreeViewNode_HasChildren(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.HasChildren;
        }

        // Property HasUnrealizedChildren for Microsoft.UI.Xaml.Controls.TreeViewNode
        private object get_116_TreeViewNode_HasUnrealizedChildren(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.HasUnrealizedChildren;
        }
        private void set_116_TreeViewNode_HasUnrealizedChildren(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            that.HasUnrealizedChildren = (bool)Value;
        }

        // Property IsExpanded for Microsoft.UI.Xaml.Controls.TreeViewNode
        private object get_117_TreeViewNode_IsExpanded(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.IsExpanded;
        }
        private void set_117_TreeViewNode_IsExpanded(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            that.IsExpanded = (bool)Value;
        }

        // Property Parent for Microsoft.UI.Xaml.Controls.TreeViewNode
        private object get_118_TreeViewNode_Parent(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.Parent;
        }
        #endregion

        #region Members
        private global::Microsoft.UI.Xaml.Markup.IXamlMember CreateXamlMember(string longMemberName)
        {
            global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember? xamlMember = null;
            global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType userType;

            switch (longMemberName)
            {
            case "Microsoft.UI.Xaml.Controls.XamlControlsResources.UseCompactResources":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.XamlControlsResources");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "UseCompactResources", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_0_XamlControlsResources_UseCompactResources;
                xamlMember.Setter = set_0_XamlControlsResources_UseCompactResources;
                break;
            case "Windows.UI.Color.A":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "A", "Byte");
                xamlMember.Getter = get_1_Color_A;
                xamlMember.Setter = set_1_Color_A;
                break;
            case "Windows.UI.Color.R":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "R", "Byte");
                xamlMember.Getter = get_2_Color_R;
                xamlMember.Setter = set_2_Color_R;
                break;
            case "Windows.UI.Color.G":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "G", "Byte");
                xamlMember.Getter = get_3_Color_G;
                xamlMember.Setter = set_3_Color_G;
                break;
            case "Windows.UI.Color.B":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "B", "Byte");
                xamlMember.Getter = get_4_Color_B;
                xamlMember.Setter = set_4_Color_B;
                break;
            case "Microsoft.UI.Xaml.Thickness.Left":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Thickness");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Left", "Double");
                xamlMember.Getter = get_5_Thickness_Left;
                xamlMember.Setter = set_5_Thickness_Left;
                break;
            case "Microsoft.UI.Xaml.Thickness.Top":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Thickness");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Top", "Double");
                xamlMember.Getter = get_6_Thickness_Top;
                xamlMember.Setter = set_6_Thickness_Top;
                break;
            case "Microsoft.UI.Xaml.Thickness.Right":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Thickness");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Right", "Double");
                xamlMember.Getter = get_7_Thickness_Right;
                xamlMember.Setter = set_7_Thickness_Right;
                break;
            case "Microsoft.UI.Xaml.Thickness.Bottom":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Thickness");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Bottom", "Double");
                xamlMember.Getter = get_8_Thickness_Bottom;
                xamlMember.Setter = set_8_Thickness_Bottom;
                break;
            case "Microsoft.UI.Xaml.CornerRadius.TopLeft":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.CornerRadius");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "TopLeft", "Double");
                xamlMember.Getter = get_9_CornerRadius_TopLeft;
                xamlMember.Setter = set_9_CornerRadius_TopLeft;
                break;
            case "Microsoft.UI.Xaml.CornerRadius.TopRight":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.CornerRadius");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "TopRight", "Double");
                xamlMember.Getter = get_10_CornerRadius_TopRight;
                xamlMember.Setter = set_10_CornerRadius_TopRight;
                break;
            case "Microsoft.UI.Xaml.CornerRadius.BottomRight":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.CornerRadius");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "BottomRight", "Double");
                xamlMember.Getter = get_11_CornerRadius_BottomRight;
                xamlMember.Setter = set_11_CornerRadius_BottomRight;
                break;
            case "Microsoft.UI.Xaml.CornerRadius.BottomLeft":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.CornerRadius");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "BottomLeft", "Double");
                xamlMember.Getter = get_12_CornerRadius_BottomLeft;
                xamlMember.Setter = set_12_CornerRadius_BottomLeft;
                break;
            case "Microsoft.UI.Xaml.Media.MicaBackdrop.Kind":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Media.MicaBackdrop");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Kind", "Microsoft.UI.Composition.SystemBackdrops.MicaKind");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_13_MicaBackdrop_Kind;
                xamlMember.Setter = set_13_MicaBackdrop_Kind;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.SpinButtonPlacementMode":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "SpinButtonPlacementMode", "Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_14_NumberBox_SpinButtonPlacementMode;
                xamlMember.Setter = set_14_NumberBox_SpinButtonPlacementMode;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.ValidationMode":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ValidationMode", "Microsoft.UI.Xaml.Controls.NumberBoxValidationMode");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_15_NumberBox_ValidationMode;
                xamlMember.Setter = set_15_NumberBox_ValidationMode;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.AcceptsExpression":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "AcceptsExpression", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_16_NumberBox_AcceptsExpression;
                xamlMember.Setter = set_16_NumberBox_AcceptsExpression;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.Description":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Description", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_17_NumberBox_Description;
                xamlMember.Setter = set_17_NumberBox_Description;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.Header":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Header", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_18_NumberBox_Header;
                xamlMember.Setter = set_18_NumberBox_Header;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.HeaderTemplate":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "HeaderTemplate", "Microsoft.UI.Xaml.DataTemplate");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_19_NumberBox_HeaderTemplate;
                xamlMember.Setter = set_19_NumberBox_HeaderTemplate;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.IsWrapEnabled":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IsWrapEnabled", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_20_NumberBox_IsWrapEnabled;
                xamlMember.Setter = set_20_NumberBox_IsWrapEnabled;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.LargeChange":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "LargeChange", "Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_21_NumberBox_LargeChange;
                xamlMember.Setter = set_21_NumberBox_LargeChange;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.Maximum":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Maximum", "Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_22_NumberBox_Maximum;
                xamlMember.Setter = set_22_NumberBox_Maximum;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.Minimum":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Minimum", "Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_23_NumberBox_Minimum;
                xamlMember.Setter = set_23_NumberBox_Minimum;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.NumberFormatter":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "NumberFormatter", "Windows.Globalization.NumberFormatting.INumberFormatter2");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_24_NumberBox_NumberFormatter;
                xamlMember.Setter = set_24_NumberBox_NumberFormatter;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.PlaceholderText":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "PlaceholderText", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_25_NumberBox_PlaceholderText;
                xamlMember.Setter = set_25_NumberBox_PlaceholderText;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.PreventKeyboardDisplayOnProgrammaticFocus":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "PreventKeyboardDisplayOnProgrammaticFocus", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_26_NumberBox_PreventKeyboardDisplayOnProgrammaticFocus;
                xamlMember.Setter = set_26_NumberBox_PreventKeyboardDisplayOnProgrammaticFocus;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.SelectionFlyout":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "SelectionFlyout", "Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_27_NumberBox_SelectionFlyout;
                xamlMember.Setter = set_27_NumberBox_SelectionFlyout;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.SelectionHighlightColor":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "SelectionHighlightColor", "Microsoft.UI.Xaml.Media.SolidColorBrush");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_28_NumberBox_SelectionHighlightColor;
                xamlMember.Setter = set_28_NumberBox_SelectionHighlightColor;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.SmallChange":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "SmallChange", "Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_29_NumberBox_SmallChange;
                xamlMember.Setter = set_29_NumberBox_SmallChange;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.Text":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Text", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_30_NumberBox_Text;
                xamlMember.Setter = set_30_NumberBox_Text;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.TextReadingOrder":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "TextReadingOrder", "Microsoft.UI.Xaml.TextReadingOrder");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_31_NumberBox_TextReadingOrder;
                xamlMember.Setter = set_31_NumberBox_TextReadingOrder;
                break;
            case "Microsoft.UI.Xaml.Controls.NumberBox.Value":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Value", "Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_32_NumberBox_Value;
                xamlMember.Setter = set_32_NumberBox_Value;
                break;
            case "Microsoft.UI.Xaml.Controls.ProgressBar.IsIndeterminate":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IsIndeterminate", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_33_ProgressBar_IsIndeterminate;
                xamlMember.Setter = set_33_ProgressBar_IsIndeterminate;
                break;
            case "Microsoft.UI.Xaml.Controls.ProgressBar.ShowError":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ShowError", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_34_ProgressBar_ShowError;
                xamlMember.Setter = set_34_ProgressBar_ShowError;
                break;
            case "Microsoft.UI.Xaml.Controls.ProgressBar.ShowPaused":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ShowPaused", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_35_ProgressBar_ShowPaused;
                xamlMember.Setter = set_35_ProgressBar_ShowPaused;
                break;
            case "Microsoft.UI.Xaml.Controls.ProgressBar.TemplateSettings":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "TemplateSettings", "Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings");
                xamlMember.Getter = get_36_ProgressBar_TemplateSettings;
                xamlMember.SetIsReadOnly();
                break;
            case "Norlalix.App.Views.AdvancedDialog.ViewModel":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Norlalix.App.Views.AdvancedDialog");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ViewModel", "Norlalix.App.ViewModels.JobSettingsViewModel");
                xamlMember.Getter = get_37_AdvancedDialog_ViewModel;
                xamlMember.SetIsReadOnly();
                break;
            case "Norlalix.App.Views.BackgroundColourDialog.ViewModel":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Norlalix.App.Views.BackgroundColourDialog");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ViewModel", "Norlalix.App.ViewModels.JobSettingsViewModel");
                xamlMember.Getter = get_38_BackgroundColourDialog_ViewModel;
                xamlMember.SetIsReadOnly();
                break;
            case "Norlalix.App.Views.JobSidebar.ViewModel":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Norlalix.App.Views.JobSidebar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ViewModel", "Norlalix.App.ViewModels.JobSettingsViewModel");
                xamlMember.Getter = get_39_JobSidebar_ViewModel;
                xamlMember.SetIsReadOnly();
                break;
            case "Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemTemplate":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ItemTemplate", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_40_ItemsRepeater_ItemTemplate;
                xamlMember.Setter = set_40_ItemsRepeater_ItemTemplate;
                break;
            case "Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemsSource":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ItemsSource", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_41_ItemsRepeater_ItemsSource;
                xamlMember.Setter = set_41_ItemsRepeater_ItemsSource;
                break;
            case "Microsoft.UI.Xaml.Controls.ItemsRepeater.Background":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Background", "Microsoft.UI.Xaml.Media.Brush");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_42_ItemsRepeater_Background;
                xamlMember.Setter = set_42_ItemsRepeater_Background;
                break;
            case "Microsoft.UI.Xaml.Controls.ItemsRepeater.HorizontalCacheLength":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "HorizontalCacheLength", "Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_43_ItemsRepeater_HorizontalCacheLength;
                xamlMember.Setter = set_43_ItemsRepeater_HorizontalCacheLength;
                break;
            case "Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemTransitionProvider":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ItemTransitionProvider", "Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_44_ItemsRepeater_ItemTransitionProvider;
                xamlMember.Setter = set_44_ItemsRepeater_ItemTransitionProvider;
                break;
            case "Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemsSourceView":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ItemsSourceView", "Microsoft.UI.Xaml.Controls.ItemsSourceView");
                xamlMember.Getter = get_45_ItemsRepeater_ItemsSourceView;
                xamlMember.SetIsReadOnly();
                break;
            case "Microsoft.UI.Xaml.Controls.ItemsRepeater.Layout":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Layout", "Microsoft.UI.Xaml.Controls.Layout");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_46_ItemsRepeater_Layout;
                xamlMember.Setter = set_46_ItemsRepeater_Layout;
                break;
            case "Microsoft.UI.Xaml.Controls.ItemsRepeater.VerticalCacheLength":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "VerticalCacheLength", "Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_47_ItemsRepeater_VerticalCacheLength;
                xamlMember.Setter = set_47_ItemsRepeater_VerticalCacheLength;
                break;
            case "Norlalix.App.Views.BatchCompletePage.SidebarEnabled":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Norlalix.App.Views.BatchCompletePage");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "SidebarEnabled", "Boolean");
                xamlMember.Getter = get_48_BatchCompletePage_SidebarEnabled;
                xamlMember.SetIsReadOnly();
                break;
            case "Norlalix.App.Views.BatchCompletePage.ViewModel":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Norlalix.App.Views.BatchCompletePage");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ViewModel", "Norlalix.App.ViewModels.BatchCompleteViewModel");
                xamlMember.Getter = get_49_BatchCompletePage_ViewModel;
                xamlMember.SetIsReadOnly();
                break;
            case "Norlalix.App.Views.CompressingPage.SidebarEnabled":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Norlalix.App.Views.CompressingPage");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "SidebarEnabled", "Boolean");
                xamlMember.Getter = get_50_CompressingPage_SidebarEnabled;
                xamlMember.SetIsReadOnly();
                break;
            case "Norlalix.App.Views.CompressingPage.ViewModel":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Norlalix.App.Views.CompressingPage");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ViewModel", "Norlalix.App.ViewModels.CompressingViewModel");
                xamlMember.Getter = get_51_CompressingPage_ViewModel;
                xamlMember.SetIsReadOnly();
                break;
            case "Norlalix.App.Views.CompressionDialog.ViewModel":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Norlalix.App.Views.CompressionDialog");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ViewModel", "Norlalix.App.ViewModels.JobSettingsViewModel");
                xamlMember.Getter = get_52_CompressionDialog_ViewModel;
                xamlMember.SetIsReadOnly();
                break;
            case "Norlalix.App.Views.CropPreviewDialog.Title":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Norlalix.App.Views.CropPreviewDialog");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Title", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_53_CropPreviewDialog_Title;
                xamlMember.SetIsReadOnly();
                break;
            case "Norlalix.App.Views.CropPreviewDialog.Caption":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Norlalix.App.Views.CropPreviewDialog");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Caption", "String");
                xamlMember.Getter = get_54_CropPreviewDialog_Caption;
                xamlMember.SetIsReadOnly();
                break;
            case "Norlalix.App.Views.CropPreviewDialog.ConfirmLabel":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Norlalix.App.Views.CropPreviewDialog");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ConfirmLabel", "String");
                xamlMember.Getter = get_55_CropPreviewDialog_ConfirmLabel;
                xamlMember.SetIsReadOnly();
                break;
            case "Norlalix.App.Views.CropPreviewDialog.PreviewSource":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Norlalix.App.Views.CropPreviewDialog");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "PreviewSource", "Microsoft.UI.Xaml.Media.ImageSource");
                xamlMember.Getter = get_56_CropPreviewDialog_PreviewSource;
                xamlMember.SetIsReadOnly();
                break;
            case "Microsoft.UI.Xaml.Controls.RadioButtons.Items":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Items", "System.Collections.Generic.IList`1<Object>");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_57_RadioButtons_Items;
                xamlMember.SetIsReadOnly();
                break;
            case "Microsoft.UI.Xaml.Controls.RadioButtons.MaxColumns":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "MaxColumns", "Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_58_RadioButtons_MaxColumns;
                xamlMember.Setter = set_58_RadioButtons_MaxColumns;
                break;
            case "Microsoft.UI.Xaml.Controls.RadioButtons.SelectedIndex":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "SelectedIndex", "Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_59_RadioButtons_SelectedIndex;
                xamlMember.Setter = set_59_RadioButtons_SelectedIndex;
                break;
            case "Microsoft.UI.Xaml.Controls.RadioButtons.ItemsSource":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ItemsSource", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_60_RadioButtons_ItemsSource;
                xamlMember.Setter = set_60_RadioButtons_ItemsSource;
                break;
            case "Microsoft.UI.Xaml.Controls.RadioButtons.Header":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Header", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_61_RadioButtons_Header;
                xamlMember.Setter = set_61_RadioButtons_Header;
                break;
            case "Microsoft.UI.Xaml.Controls.RadioButtons.HeaderTemplate":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "HeaderTemplate", "Microsoft.UI.Xaml.DataTemplate");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_62_RadioButtons_HeaderTemplate;
                xamlMember.Setter = set_62_RadioButtons_HeaderTemplate;
                break;
            case "Microsoft.UI.Xaml.Controls.RadioButtons.ItemTemplate":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ItemTemplate", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_63_RadioButtons_ItemTemplate;
                xamlMember.Setter = set_63_RadioButtons_ItemTemplate;
                break;
            case "Microsoft.UI.Xaml.Controls.RadioButtons.SelectedItem":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "SelectedItem", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_64_RadioButtons_SelectedItem;
                xamlMember.Setter = set_64_RadioButtons_SelectedItem;
                break;
            case "Norlalix.App.Views.EmptyStatePage.ViewModel":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Norlalix.App.Views.EmptyStatePage");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ViewModel", "Norlalix.App.ViewModels.EmptyStateViewModel");
                xamlMember.Getter = get_65_EmptyStatePage_ViewModel;
                xamlMember.SetIsReadOnly();
                break;
            case "Microsoft.UI.Xaml.Controls.InfoBar.Content":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Content", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_66_InfoBar_Content;
                xamlMember.Setter = set_66_InfoBar_Content;
                break;
            case "Microsoft.UI.Xaml.Controls.InfoBar.IsClosable":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IsClosable", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_67_InfoBar_IsClosable;
                xamlMember.Setter = set_67_InfoBar_IsClosable;
                break;
            case "Microsoft.UI.Xaml.Controls.InfoBar.Severity":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Severity", "Microsoft.UI.Xaml.Controls.InfoBarSeverity");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_68_InfoBar_Severity;
                xamlMember.Setter = set_68_InfoBar_Severity;
                break;
            case "Microsoft.UI.Xaml.Controls.InfoBar.ActionButton":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ActionButton", "Microsoft.UI.Xaml.Controls.Primitives.ButtonBase");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_69_InfoBar_ActionButton;
                xamlMember.Setter = set_69_InfoBar_ActionButton;
                break;
            case "Microsoft.UI.Xaml.Controls.InfoBar.CloseButtonCommand":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "CloseButtonCommand", "System.Windows.Input.ICommand");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_70_InfoBar_CloseButtonCommand;
                xamlMember.Setter = set_70_InfoBar_CloseButtonCommand;
                break;
            case "Microsoft.UI.Xaml.Controls.InfoBar.CloseButtonCommandParameter":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "CloseButtonCommandParameter", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_71_InfoBar_CloseButtonCommandParameter;
                xamlMember.Setter = set_71_InfoBar_CloseButtonCommandParameter;
                break;
            case "Microsoft.UI.Xaml.Controls.InfoBar.CloseButtonStyle":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "CloseButtonStyle", "Microsoft.UI.Xaml.Style");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_72_InfoBar_CloseButtonStyle;
                xamlMember.Setter = set_72_InfoBar_CloseButtonStyle;
                break;
            case "Microsoft.UI.Xaml.Controls.InfoBar.ContentTemplate":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ContentTemplate", "Microsoft.UI.Xaml.DataTemplate");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_73_InfoBar_ContentTemplate;
                xamlMember.Setter = set_73_InfoBar_ContentTemplate;
                break;
            case "Microsoft.UI.Xaml.Controls.InfoBar.IconSource":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IconSource", "Microsoft.UI.Xaml.Controls.IconSource");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_74_InfoBar_IconSource;
                xamlMember.Setter = set_74_InfoBar_IconSource;
                break;
            case "Microsoft.UI.Xaml.Controls.InfoBar.IsIconVisible":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IsIconVisible", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_75_InfoBar_IsIconVisible;
                xamlMember.Setter = set_75_InfoBar_IsIconVisible;
                break;
            case "Microsoft.UI.Xaml.Controls.InfoBar.IsOpen":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IsOpen", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_76_InfoBar_IsOpen;
                xamlMember.Setter = set_76_InfoBar_IsOpen;
                break;
            case "Microsoft.UI.Xaml.Controls.InfoBar.Message":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Message", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_77_InfoBar_Message;
                xamlMember.Setter = set_77_InfoBar_Message;
                break;
            case "Microsoft.UI.Xaml.Controls.InfoBar.TemplateSettings":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "TemplateSettings", "Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_78_InfoBar_TemplateSettings;
                xamlMember.SetIsReadOnly();
                break;
            case "Microsoft.UI.Xaml.Controls.InfoBar.Title":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Title", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_79_InfoBar_Title;
                xamlMember.Setter = set_79_InfoBar_Title;
                break;
            case "Microsoft.UI.Xaml.Controls.Expander.Header":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Expander");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Header", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_80_Expander_Header;
                xamlMember.Setter = set_80_Expander_Header;
                break;
            case "Microsoft.UI.Xaml.Controls.Expander.ExpandDirection":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Expander");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ExpandDirection", "Microsoft.UI.Xaml.Controls.ExpandDirection");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_81_Expander_ExpandDirection;
                xamlMember.Setter = set_81_Expander_ExpandDirection;
                break;
            case "Microsoft.UI.Xaml.Controls.Expander.HeaderTemplate":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Expander");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "HeaderTemplate", "Microsoft.UI.Xaml.DataTemplate");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_82_Expander_HeaderTemplate;
                xamlMember.Setter = set_82_Expander_HeaderTemplate;
                break;
            case "Microsoft.UI.Xaml.Controls.Expander.HeaderTemplateSelector":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Expander");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "HeaderTemplateSelector", "Microsoft.UI.Xaml.Controls.DataTemplateSelector");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_83_Expander_HeaderTemplateSelector;
                xamlMember.Setter = set_83_Expander_HeaderTemplateSelector;
                break;
            case "Microsoft.UI.Xaml.Controls.Expander.IsExpanded":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Expander");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IsExpanded", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_84_Expander_IsExpanded;
                xamlMember.Setter = set_84_Expander_IsExpanded;
                break;
            case "Microsoft.UI.Xaml.Controls.Expander.TemplateSettings":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Expander");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "TemplateSettings", "Microsoft.UI.Xaml.Controls.ExpanderTemplateSettings");
                xamlMember.Getter = get_85_Expander_TemplateSettings;
                xamlMember.SetIsReadOnly();
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.IsAlphaEnabled":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IsAlphaEnabled", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_86_ColorPicker_IsAlphaEnabled;
                xamlMember.Setter = set_86_ColorPicker_IsAlphaEnabled;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.IsColorSliderVisible":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IsColorSliderVisible", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_87_ColorPicker_IsColorSliderVisible;
                xamlMember.Setter = set_87_ColorPicker_IsColorSliderVisible;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.IsHexInputVisible":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IsHexInputVisible", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_88_ColorPicker_IsHexInputVisible;
                xamlMember.Setter = set_88_ColorPicker_IsHexInputVisible;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.ColorSpectrumShape":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ColorSpectrumShape", "Microsoft.UI.Xaml.Controls.ColorSpectrumShape");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_89_ColorPicker_ColorSpectrumShape;
                xamlMember.Setter = set_89_ColorPicker_ColorSpectrumShape;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.Color":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Color", "Windows.UI.Color");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_90_ColorPicker_Color;
                xamlMember.Setter = set_90_ColorPicker_Color;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.ColorSpectrumComponents":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ColorSpectrumComponents", "Microsoft.UI.Xaml.Controls.ColorSpectrumComponents");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_91_ColorPicker_ColorSpectrumComponents;
                xamlMember.Setter = set_91_ColorPicker_ColorSpectrumComponents;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.IsAlphaSliderVisible":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IsAlphaSliderVisible", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_92_ColorPicker_IsAlphaSliderVisible;
                xamlMember.Setter = set_92_ColorPicker_IsAlphaSliderVisible;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.IsAlphaTextInputVisible":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IsAlphaTextInputVisible", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_93_ColorPicker_IsAlphaTextInputVisible;
                xamlMember.Setter = set_93_ColorPicker_IsAlphaTextInputVisible;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.IsColorChannelTextInputVisible":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IsColorChannelTextInputVisible", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_94_ColorPicker_IsColorChannelTextInputVisible;
                xamlMember.Setter = set_94_ColorPicker_IsColorChannelTextInputVisible;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.IsColorPreviewVisible":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IsColorPreviewVisible", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_95_ColorPicker_IsColorPreviewVisible;
                xamlMember.Setter = set_95_ColorPicker_IsColorPreviewVisible;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.IsColorSpectrumVisible":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IsColorSpectrumVisible", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_96_ColorPicker_IsColorSpectrumVisible;
                xamlMember.Setter = set_96_ColorPicker_IsColorSpectrumVisible;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.IsMoreButtonVisible":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IsMoreButtonVisible", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_97_ColorPicker_IsMoreButtonVisible;
                xamlMember.Setter = set_97_ColorPicker_IsMoreButtonVisible;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.MaxHue":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "MaxHue", "Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_98_ColorPicker_MaxHue;
                xamlMember.Setter = set_98_ColorPicker_MaxHue;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.MaxSaturation":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "MaxSaturation", "Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_99_ColorPicker_MaxSaturation;
                xamlMember.Setter = set_99_ColorPicker_MaxSaturation;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.MaxValue":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "MaxValue", "Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_100_ColorPicker_MaxValue;
                xamlMember.Setter = set_100_ColorPicker_MaxValue;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.MinHue":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "MinHue", "Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_101_ColorPicker_MinHue;
                xamlMember.Setter = set_101_ColorPicker_MinHue;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.MinSaturation":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "MinSaturation", "Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_102_ColorPicker_MinSaturation;
                xamlMember.Setter = set_102_ColorPicker_MinSaturation;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.MinValue":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "MinValue", "Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_103_ColorPicker_MinValue;
                xamlMember.Setter = set_103_ColorPicker_MinValue;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.Orientation":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Orientation", "Microsoft.UI.Xaml.Controls.Orientation");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_104_ColorPicker_Orientation;
                xamlMember.Setter = set_104_ColorPicker_Orientation;
                break;
            case "Microsoft.UI.Xaml.Controls.ColorPicker.PreviousColor":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ColorPicker");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "PreviousColor", "System.Nullable`1<Windows.UI.Color>");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_105_ColorPicker_PreviousColor;
                xamlMember.Setter = set_105_ColorPicker_PreviousColor;
                break;
            case "Norlalix.App.Views.JobSetupPage.ViewModel":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Norlalix.App.Views.JobSetupPage");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ViewModel", "Norlalix.App.ViewModels.JobSettingsViewModel");
                xamlMember.Getter = get_106_JobSetupPage_ViewModel;
                xamlMember.SetIsReadOnly();
                break;
            case "Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem.IsChecked":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IsChecked", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_107_RadioMenuFlyoutItem_IsChecked;
                xamlMember.Setter = set_107_RadioMenuFlyoutItem_IsChecked;
                break;
            case "Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem.GroupName":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "GroupName", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_108_RadioMenuFlyoutItem_GroupName;
                xamlMember.Setter = set_108_RadioMenuFlyoutItem_GroupName;
                break;
            case "Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem.AreCheckStatesEnabled":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioMenuFlyoutItem");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "AreCheckStatesEnabled", "Boolean");
                xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.Controls.MenuFlyoutSubItem");
                xamlMember.SetIsDependencyProperty();
                xamlMember.SetIsAttachable();
                xamlMember.Getter = get_109_RadioMenuFlyoutItem_AreCheckStatesEnabled;
                xamlMember.Setter = set_109_RadioMenuFlyoutItem_AreCheckStatesEnabled;
                break;
            case "Norlalix.App.Views.PreviewDialog.ViewModel":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Norlalix.App.Views.PreviewDialog");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ViewModel", "Norlalix.App.ViewModels.PreviewViewModel");
                xamlMember.Getter = get_110_PreviewDialog_ViewModel;
                xamlMember.SetIsReadOnly();
                break;
            case "Norlalix.App.Views.ResizeDialog.ViewModel":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Norlalix.App.Views.ResizeDialog");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "ViewModel", "Norlalix.App.ViewModels.JobSettingsViewModel");
                xamlMember.Getter = get_111_ResizeDialog_ViewModel;
                xamlMember.SetIsReadOnly();
                break;
            case "Microsoft.UI.Xaml.Controls.TreeViewNode.Children":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Children", "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>");
                xamlMember.Getter = get_112_TreeViewNode_Children;
                xamlMember.SetIsReadOnly();
                break;
            case "Microsoft.UI.Xaml.Controls.TreeViewNode.Content":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Content", "Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_113_TreeViewNode_Content;
                xamlMember.Setter = set_113_TreeViewNode_Content;
                break;
            case "Microsoft.UI.Xaml.Controls.TreeViewNode.Depth":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Depth", "Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_114_TreeViewNode_Depth;
                xamlMember.SetIsReadOnly();
                break;
            case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasChildren":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "HasChildren", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_115_TreeViewNode_HasChildren;
                xamlMember.SetIsReadOnly();
                break;
            case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasUnrealizedChildren":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "HasUnrealizedChildren", "Boolean");
                xamlMember.Getter = get_116_TreeViewNode_HasUnrealizedChildren;
                xamlMember.Setter = set_116_TreeViewNode_HasUnrealizedChildren;
                break;
            case "Microsoft.UI.Xaml.Controls.TreeViewNode.IsExpanded":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "IsExpanded", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_117_TreeViewNode_IsExpanded;
                xamlMember.Setter = set_117_TreeViewNode_IsExpanded;
                break;
            case "Microsoft.UI.Xaml.Controls.TreeViewNode.Parent":
                userType = (global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::Norlalix.App.Norlalix_App_XamlTypeInfo.XamlMember(this, "Parent", "Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember.Getter = get_118_TreeViewNode_Parent;
                xamlMember.SetIsReadOnly();
                break;
            }
            return xamlMember!;
        }
        #endregion

        #endregion

        #endregion

        #region Metadata
        private global::System.Collections.Generic.Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByName = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlType>();
        private global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByType = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.UI.Xaml.Markup.IXamlType>();

        private global::System.Collections.Generic.Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlMember> _xamlMembers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlMember>();

        #nullable disable

        private string[] _typeNameTable;
        private global::System.Type[] _typeTable;
        #endregion
    }
    #nullable restore
}
