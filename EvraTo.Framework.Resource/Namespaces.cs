// Namespaces that code names in using directives (or as targets of unused using aliases) without using
// any of their types; each holds an internal marker so that the directives resolve.

namespace EvraTo.Framework.Resource.API
{
    /// <summary>
    /// Being static, the class can't be instantiated or derived from, and being internal, it is
    /// visible only inside this assembly. The same declaration is repeated in every namespace
    /// below, which is legal because each copy lives in a different namespace. Code that imports
    /// two of these namespaces compiles until it writes the simple name NamespaceMarker, which is
    /// then ambiguous.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.APIHelper.GenericApi
{
    /// <summary>
    /// A using directive imports only the types declared directly in the namespace it names.
    /// Importing APIHelper.GenericApi therefore brings in nothing from
    /// EvraTo.Framework.Resource.APIHelper, and nothing from any namespace nested below it.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Amendment
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Attributes
{
    /// <summary>
    /// LocalizedDisplayNameAttribute is declared in EvraTo.Framework.Resource itself, not here.
    /// Importing only this namespace does not make [LocalizedDisplayName] resolve; the file must
    /// import, or sit inside, EvraTo.Framework.Resource.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.BaseClasses
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Behaviors
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.CM
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Caching
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Class
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.CodeControls
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ColourResource
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Command
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.CommandBindings.DefaultCommand
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Commands
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Common.FrameworkProperties
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Common.Marine.DPIR
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Common.Marine.Defects
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Common.Models.Ledger
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Common.Resources
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Common.Services
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Common.Utilities
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.CommonEnums
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.CommonHelpers.GridView
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.CommonHelpers.Theme
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Constant
{
    /// <summary>
    /// Inside any EvraTo.Framework.Resource namespace, this namespace is found before the types
    /// that file-level using directives bring in. A plain Constant.Print written there therefore
    /// binds to this namespace and does not reach SpreadsheetHelper.Constant. Members of
    /// SpreadsheetHelper see their own nested Constant class first; other code writes
    /// SpreadsheetHelper.Constant.Print.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Constants.Common
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Constants.DataGrid
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Contracts
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ControlCustomizations
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ControlFactory
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ControlTitles
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controller
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.Base.ViewModel
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.Board
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.Common
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.ControlModel
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.Dialog
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.DocumentViewer
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.Filter.Filtering_UI
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.Global.ViewModel
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.Helper
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.HelperClass
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.ListViewBase
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.MessageBox
{
    /// <summary>
    /// Within EvraTo.Framework.Resource.Controls and the namespaces nested in it, a bare MessageBox
    /// binds to this namespace. That happens before the System.Windows.MessageBox class from a
    /// file-level using is considered, so MessageBox.Show(...) written there needs the full type
    /// name.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.Model
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.Popup
{
    /// <summary>
    /// For the same lookup reason, a bare Popup in Controls code means this namespace rather than
    /// the System.Windows.Controls.Primitives.Popup class.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.Schedule.Controls
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.Skins.DefaultAppTheme.Events
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.Skins.VComponent.Common
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.Skins.VComponentAPVF.Common
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.Storage
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.StyleManager
{
    /// <summary>
    /// A bare StyleManager in Controls code binds here rather than to Telerik's StyleManager class.
    /// Writing Telerik.Windows.Controls.StyleManager there does not help either, because Telerik
    /// first resolves to Controls.Telerik; global::Telerik.Windows.Controls.StyleManager reaches
    /// the class.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.StyleSelectors
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.Telerik
{
    /// <summary>
    /// Inside EvraTo.Framework.Resource.Controls and below, a name starting with Telerik resolves
    /// to this namespace first, so Telerik.Windows.Controls.X written there does not bind to the
    /// library. global::Telerik does reach it. File-level using directives are bound from the
    /// global namespace and are not affected.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.TreeGridView
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.UserControls.Dialog
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.VGridViewTemplateColumn
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.VResize
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.Validations
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Controls.detailView
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Conversion
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Convertor
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Core
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Cow
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Crew
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Culture
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Custom.Collection
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.CustomControls.Control
{
    /// <summary>
    /// In EvraTo.Framework.Resource.CustomControls and below, a bare Control names this namespace
    /// rather than System.Windows.Controls.Control. A class declared there that derives from
    /// Control must qualify its base type.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Customs.IControlRegionAdapter
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Dashboard.Enum
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.DataAccess
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.DataGrid.GridViewTitles
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.DataTemplates
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.DefectManager.Constant
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Dialog
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.DialogContent.Finance
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Dialogs
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Dictionary
{
    /// <summary>
    /// Only a non-generic use of the name is affected, because a namespace matches a simple name
    /// only when no type arguments are given. Dictionary&lt;string, int&gt; inside
    /// EvraTo.Framework.Resource code still finds the generic collection class, while a bare
    /// Dictionary binds here.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.DictionaryResource.Common.Icons
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.DisplayMessage
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Displays.UINotifications.MessageBox
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Displays.UINotifications.SaveDialogBox
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Document
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Encoding
{
    /// <summary>
    /// In any EvraTo.Framework.Resource namespace, Encoding.UTF8 binds to this namespace even when
    /// the file has a file-level using System.Text. Such code writes System.Text.Encoding.UTF8.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Enum
{
    /// <summary>
    /// Because EvraTo.Framework.Resource contains this namespace, a bare Enum anywhere inside
    /// EvraTo.Framework.Resource binds here before System.Enum from a file-level using System.
    /// Enum.GetValues(typeof(T)) written there must be System.Enum.GetValues. Enums, one letter
    /// longer, is a separate namespace.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Enumeration.Common
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Enumerations.Accounting
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Enumerations.Forms
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Enumerations.Hrms
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Enumerations.Logistics
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Enumerations.MasterData.Vessel
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Enumerations.Planning
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Enumerations.Resources.Common
{
    /// <summary>
    /// Inside EvraTo.Framework.Resource.Enumerations and below, a name starting with Resources
    /// binds to Enumerations.Resources, not to the top-level EvraTo.Framework.Resource.Resources.
    /// Resources.Finance written there therefore looks under Enumerations.Resources.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Enumerations.ShipsureMaintainer.PartMaintainer.UdlCode
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Enums
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.EnvironmentalManagement
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ErrorHandling
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.EventArgsClasses
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Events
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Exceptions.Exceptions
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Extension
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ExtensionMethods
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Extensions
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Framework.Toast
{
    /// <summary>
    /// This nests a Framework namespace inside EvraTo.Framework.Resource. In
    /// EvraTo.Framework.Resource code, a name beginning with Framework binds to
    /// EvraTo.Framework.Resource.Framework rather than to EvraTo.Framework, so only the full
    /// EvraTo.Framework path reaches the outer namespace from there.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.FrameworkDialog
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.General
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.GeneralMessages.DesktopAlert
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.GeneralMessages.Information
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Geometries
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Global.Messages
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Global.Statics
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Global.Strings
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Globalization
{
    /// <summary>
    /// Inside EvraTo.Framework.Resource code, Globalization.CultureInfo binds to this namespace
    /// even under using System. SpreadsheetHelper imports System.Globalization and writes
    /// CultureInfo alone, which is found through that directive at the global level.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.HarzardObservation.Library.Model
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Helper
{
    /// <summary>
    /// Helper differs from Helpers by one letter and is a separate namespace. Importing it brings
    /// in none of HyperlinkHelper, MapLocationHelper, SpreadsheetHelper or UIHelper, which sit in
    /// EvraTo.Framework.Resource.Helpers.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Helpers.Common
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Helpers.Extensions
{
    /// <summary>
    /// Extension methods come into scope only through their own namespace. A file that imports
    /// Helpers.Extensions but not EvraTo.Framework.Resource.Helpers cannot call
    /// worksheet.SetWidthOfColumns(...) or element.FindVisualParent&lt;T&gt;() as extensions. Code
    /// declared inside any Helpers.* namespace does see them, because enclosing namespaces are
    /// searched too.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Helpers.Helpers
{
    /// <summary>
    /// Inside EvraTo.Framework.Resource.Helpers, the simple name Helpers means this nested
    /// namespace. A qualified Helpers.SpreadsheetHelper written there looks in Helpers.Helpers,
    /// while the bare SpreadsheetHelper resolves.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Helpers.Messaging
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Helpers.Spreadsheet
{
    /// <summary>
    /// This namespace is unrelated to SpreadsheetHelper, a class in
    /// EvraTo.Framework.Resource.Helpers. Importing it gives neither that class's worksheet and
    /// cell style extensions nor HeaderBlockRows.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Helpers.View
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.I18n
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.IView
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Icons
{
    /// <summary>
    /// The icon shapes views use are ImageContainer.ImageList.FilePath and the key in
    /// InventoryLandingForm.EvraToGeometryResources. Icons, Images and ImageStore hold neither, so
    /// importing those namespaces gives access to neither.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ImageStore
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Images
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Implementation
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Interface
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Interfaces
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.LandingForm
{
    /// <summary>
    /// LandingForm is a different namespace from InventoryLandingForm, which holds
    /// EvraToGeometryResources.LandingFormGeometry. Importing this one does not bring that key
    /// class in.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Lang
{
    /// <summary>
    /// LangEngineRes is declared in this same namespace in its own file, and declarations of one
    /// namespace across files merge. Importing Lang therefore gives both, and
    /// LangEngineRes.REPORTING.REPORT sits beside this class.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Language.Common
{
    /// <summary>
    /// Lang, Language, Languages, Localisation, Localization, Localize, Locale, Local and Loc are
    /// all distinct namespaces, because a using directive must match a name exactly. A directive
    /// with one spelling finds none of the types under the others.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Language.Module
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Language.Shipping.Framework.Inspection.Resources.LanguageResources
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.LanguageManager.Services
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Languages
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Loc
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Local
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Locale
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Localisation
{
    /// <summary>
    /// The Message text class also lives here. Outside this namespace but inside
    /// EvraTo.Framework.Resource, a bare Message binds to the namespace
    /// EvraTo.Framework.Resource.Message before a file-level using of Localisation is consulted.
    /// Such code writes Localisation.Message.MenuAdjustStock, or places the using inside its
    /// namespace declaration, where it is searched earlier.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Localization.DataServices
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Localization.LocalizationResources
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Localization.ResourceHandler
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Localize
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.LogProvider
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Lookup.Asset
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Lookup.Catalogues
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Lookup.GetLookupKeys
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.MASC.EvraToResource
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.MASC.Strings.ShellForm.Elements
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Main.Properties
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Maintainer.InspectionType
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Manager
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Marine.OfficeManagementOfChange
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Marine.WorkPlanningManagementResources
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Message
{
    /// <summary>
    /// Inside the Localisation namespace the Message class wins, because a file's own namespace is
    /// searched before its enclosing ones. Everywhere else under EvraTo.Framework.Resource, a bare
    /// Message resolves to this namespace.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Messages.Back.GrossPayroll
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Messages.System
{
    /// <summary>
    /// In code declared inside EvraTo.Framework.Resource.Messages or any namespace below it, such
    /// as Messages.Finance, a name starting with System binds here. System.Linq.Enumerable written
    /// there does not resolve and needs global::System. File-level using System directives are
    /// bound from the global namespace and still work.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Model
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Models.Common
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Models.Search
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Models.WorkPlanning
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Module.Constants.Common
{
    /// <summary>
    /// Module.Constants.Common and the top-level Constants.Common are different namespaces that
    /// share their last two parts, so importing one does not bring in the other. Inside
    /// EvraTo.Framework.Resource.Module code, a name starting with Constants binds to the Module
    /// one first.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Module.Constants.PlannedMaintenance
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Module.Helpers
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Module.PlannedMaintenance.Language
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Module.ViewModel.CommonAddThirdPartyCrew.CommonAddThirdPartyCrewDialogResources
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Module.ViewModel.Vessel.VesselResourceManager
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ModuleResource.ClientResource.Framework.Dashboard.MobilisationOverview.MobilisationOverviewMessageResource
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ModuleResource.ModuleLanguage.VoyageReporting
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Native
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.NonModularResource
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Notice
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.NotificationLog
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.PassporModule
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Payroll.Start
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.PlannedMaintenance.Common
{
    /// <summary>
    /// In most EvraTo.Framework.Resource code, a name starting with PlannedMaintenance binds to
    /// this namespace's parent, EvraTo.Framework.Resource.PlannedMaintenance. Inside Module or
    /// Resources code, their own nested PlannedMaintenance namespaces are found first.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.PlannedMaintenance.Properties
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.PopupModelRefactoring
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Port.Planning
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Properties.Fluent
{
    /// <summary>
    /// Within EvraTo.Framework.Resource code, Properties binds to
    /// EvraTo.Framework.Resource.Properties, which holds the nested Fluent and Widgets namespaces.
    /// Main.Properties, PlannedMaintenance.Properties, Settings.Properties and UIMessage.Properties
    /// are reached only by their longer paths.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Properties.Widgets
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Property
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.PropertyManager
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Purchasing
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Report.ReportViewer.Toolbar
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resource.Common.Alert
{
    /// <summary>
    /// Inside EvraTo.Framework.Resource, the simple name Resource refers to this nested Resource
    /// namespace, not to the enclosing one. A qualified Resource.Helpers.UIHelper written there
    /// does not resolve, while the full EvraTo.Framework.Resource path does.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resource.Module.Framework
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ResourceClass.Resources.CommonModule
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ResourceConstant.Attachments
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ResourceHelper
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ResourceManager
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ResourceService
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ResourceStrings.CommonUI
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.ApplicationLocalization
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.Common.General
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.Dialog
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.Finance
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.GrossPayroll
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.IndependentModuleResources
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.Language
{
    /// <summary>
    /// Resources.Language and Resources.Languages differ by one letter and both sit beside the
    /// top-level Language.* and Languages namespaces. Each using directive matches exactly one of
    /// the four.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.Languages
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.Localization.ModuleDescription
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.Message
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.ModuleResource
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.NTechnical.TomPurchasing
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.PlannedMaintenance
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.Resx.Common
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.Resx.Inspection
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.Resx.Logistics
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.Resx.Pivot
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.Resx.Settings
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.Resx.Vessel
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.TOM.StandardMessage
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.Tooling
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resources.UserManual
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ResourcesModules.GrossPayroll
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Results
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Resx.English.Locale
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.SDMessageHandling
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.SchedMaintenance
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.SecurityManager
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Serialize
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Service
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Services.Default
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Services.Dialog
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Settings.Properties
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Shared
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ShipSure
{
    /// <summary>
    /// Namespace names are case-sensitive. ShipSure here and the Shipsure part of
    /// Enumerations.ShipsureMaintainer would stay distinct even at the same level.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Source
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Start
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.StaticResource
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.String
{
    /// <summary>
    /// Within EvraTo.Framework.Resource namespaces a bare String binds here rather than to
    /// System.String, so String.IsNullOrEmpty does not resolve there. The keyword string, as used
    /// in SpreadsheetHelper.SetFormatForColumn, is not a name lookup and is unaffected.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.StringResource
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.StringResources
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Strings
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Styles
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Support
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Tabs.Components
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Text
{
    /// <summary>
    /// A bare Text used as a type or namespace name in EvraTo.Framework.Resource code binds here.
    /// Member access such as textBlock.Text in SpreadsheetHelper.GetHeaderText goes through the
    /// instance and is unaffected.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Theme
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Themes.Globalization
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Tools
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Translate
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Translation
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.UI
{
    /// <summary>
    /// UIHelper.FindVisualParent is declared in EvraTo.Framework.Resource.Helpers, not in UI. A
    /// file that imports only this namespace cannot call it as an extension on a DependencyObject.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.UIMessage.Properties
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.UserControlItems
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.UserControls.Attachment
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.UserControls.MiscUserControls.AttachmentUpload
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.UserControls.MiscUserControls.PictureUpload
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.UserMessages
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Util
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Utilities.Extensions
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Utilities.Helpers
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Utility.Enumerations
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Utils
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.VesselComponentIcon
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.View.Controls
{
    /// <summary>
    /// Inside EvraTo.Framework.Resource.View and below, a name starting with Controls binds to
    /// View.Controls before EvraTo.Framework.Resource.Controls. Controls.MessageBox written there
    /// therefore looks under View.Controls.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.View.ManagementOfChange
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ViewActivation
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ViewControls
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ViewModel.Crews
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ViewModel.Helpers
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ViewModel.Popup
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ViewModel.Search
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ViewModelEvent
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ViewModels
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.ViewResource
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Views.Common
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Views.Controls
{
    /// <summary>
    /// View and Views are separate namespaces, each with its own Controls. Code under Views
    /// resolves Controls to Views.Controls, and importing one of the two never brings in the
    /// other's types.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Views.PlannedMaintenance.AddJobs
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Views.Popup
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.WorkAndRest
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.WorkPlanning
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Wpf.Presentation.Enumerations.Common
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.Wrapper
{
    internal static class NamespaceMarker
    {
    }
}

namespace EvraTo.Framework.Resource.i18nResx
{
    /// <summary>
    /// Namespace names are case-sensitive and i18nResx is unrelated to I18n, so the two never
    /// merge. The declarations follow ordinal order of their full names, where upper-case letters
    /// sort before lower-case ones, which is why this one comes last.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
