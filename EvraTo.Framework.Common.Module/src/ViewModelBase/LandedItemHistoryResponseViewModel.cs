/*
 * Wraps a landed-item history record so a view can bind to it and open related screens. Each
 * entity-backed property reads from and writes through to the wrapped entity. When a write
 * actually changes a value, the base wrapper is asked to mark the record dirty. The constructors
 * that take a navigation context run OnInitialised once, which derives the component flag, the
 * button visibility and the port-with-country text from the loaded values. Two commands use those
 * same values to choose a destination and navigate there through the shared module navigation
 * service.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Resource;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Windows;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LandedItemHistoryResponseViewModel : BaseEntityWrapper<LandedItemHistoryResponse>
    {
        /// <summary>
        /// Does not call OnInitialised, so IsComponent and IsButtonVisible stay false and
        /// PortWithCountryName stays null until they are set directly.
        /// </summary>
        public LandedItemHistoryResponseViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public LandedItemHistoryResponseViewModel(LandedItemHistoryResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public LandedItemHistoryResponseViewModel(LandedItemHistoryResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor so the entity's values are readable when the derived
            // display state is computed.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public LandedItemHistoryResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public LandedItemHistoryResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LandedItemHistoryResponse(), context, true, isStartMarkingDirty, true)
        {
            // The entity here is freshly created, so the derived state is computed from whatever
            // defaults the new entity carries.
            OnInitialised();
        }

        /// <summary>
        /// Backing fields for state computed once in OnInitialised, not read from the entity.
        /// </summary>
        private bool _isComponent;
        private bool _isButtonVisible;
        private string _portWithCountryName;
        /// <summary>
        /// Created lazily by the command properties below, so every binding shares one instance per
        /// view model.
        /// </summary>
        private RelayCommand _viewDetailCommand;
        private RelayCommand _navigateLandingFormCommand;

        /// <summary>
        /// Has no can-execute check, so it can always run. Visibility is handled separately through
        /// IsButtonVisible, which uses the same identifier test as ViewDetail.
        /// </summary>
        public RelayCommand ViewDetailCommand
        {
            get { return _viewDetailCommand ?? (_viewDetailCommand = new RelayCommand(ViewDetail)); }
        }
        public RelayCommand NavigateLandingFormCommand
        {
            // CanNavigateLandingForm gates this command, so it can run only when a landing form id
            // is present.
            get { return _navigateLandingFormCommand ?? (_navigateLandingFormCommand = new RelayCommand(NavigateLandingForm,CanNavigateLandingForm)); }
        }

        /// <summary>
        /// Opens the detail editor for the landed item. A spare, identified by VivId, takes
        /// precedence over a component, identified by LandedComponentId. If both are blank, nothing
        /// happens.
        /// </summary>
        private void ViewDetail()
        {
            // The menu item identifies the vessel and tags the request as coming from the
            // inventory landing form. It is built the same way for both destinations.
            UserMenuItem usermenuitem = new UserMenuItem();
            usermenuitem.Identifier = VesselId;
            usermenuitem.UserMenuItemType = UserMenuItemType.InventoryLandingForm;
            if (!string.IsNullOrWhiteSpace(VivId))
            {
                // Spare branch: passes the VivId and PtrId of this record along with the
                // navigation context.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, usermenuitem, VivId, PtrId, null, true);
            }
            else if (!string.IsNullOrWhiteSpace(LandedComponentId))
            {
                // Component branch: used only when VivId is blank. It passes the wrapper's ID and
                // the landed component id; the remaining positional arguments are fixed literals.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, LandedComponentId, null, usermenuitem, null, true, false, false, null, false);

            }
        }

        /// <summary>
        /// The landing form opens when the item was landed under one.
        /// </summary>
        private bool CanNavigateLandingForm()
        {
            // Whitespace-only ids count as absent, the same test used for the other identifiers in
            // this class.
            return !string.IsNullOrWhiteSpace(LandingFormId);
        }

        /// <summary>
        /// The title of the landing form dialog: the form number and the port it was landed at, for example
        /// "LF-12 Rotterdam".
        /// </summary>
        private string GetLandingFormTitle()
        {
            // Trim drops the joining space when a part is missing. For example, FormNumber "LF-7"
            // with PortName null gives "LF-7 " and then "LF-7". Both parts null gives an empty
            // string.
            return (FormNumber + " " + PortName).Trim();
        }

        /// <summary>
        /// Opens the landing form dialog for this record, with view mode requested in the
        /// parameters, using the form and vessel this history row points at.
        /// </summary>
        private void NavigateLandingForm()
        {
            // ParentId is the wrapper's own ID, and LfdId is the landing form id that
            // CanNavigateLandingForm checked.
            LandingFormNavigationParameter p = new LandingFormNavigationParameter()
            {
                ParentId = ID,
                VesselId = VesselId,
                LfdId = LandingFormId,
                LandingFormTitle = GetLandingFormTitle(),
                IsInViewMode = true
            };
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateAddEditLandingFormDialog(NavigationContext, p);
        }

        #region Properties

        /// <summary>
        /// Every entity-backed property follows this pattern. With no entity, the getter returns
        /// the type's default and the setter does nothing. Otherwise, the value is compared with
        /// object.Equals, and only a real change is written and reported to AddConditionalIsDirty.
        /// The property-changed notification is raised even when the value is unchanged.
        /// </summary>
        public string VesselId { get { return Entity != null ? Entity.VesselId : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.VesselId, value)) { Entity.VesselId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselId); } } }

        /// <summary>
        /// Read by CanNavigateLandingForm and passed as LfdId. Changing it after construction does
        /// not itself raise a can-execute change for the landing form command.
        /// </summary>
        public string LandingFormId { get { return Entity != null ? Entity.LandingFormId : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.LandingFormId, value)) { Entity.LandingFormId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LandingFormId); } } }

        /// <summary>
        /// Combined with PortName to build the landing form dialog title.
        /// </summary>
        public string FormNumber { get { return Entity != null ? Entity.FormNumber : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.FormNumber, value)) { Entity.FormNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => FormNumber); } } }

        public string ItemName { get { return Entity != null ? Entity.ItemName : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.ItemName, value)) { Entity.ItemName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ItemName); } } }

        /// <summary>
        /// When non-blank, selects the spare branch in ViewDetail and makes IsButtonVisible true at
        /// construction.
        /// </summary>
        public string VivId { get { return Entity != null ? Entity.VivId : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.VivId, value)) { Entity.VivId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VivId); } } }

        public string MakerReferenceNumber { get { return Entity != null ? Entity.MakerReferenceNumber : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.MakerReferenceNumber, value)) { Entity.MakerReferenceNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => MakerReferenceNumber); } } }

        public string DrawingPosition { get { return Entity != null ? Entity.DrawingPosition : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.DrawingPosition, value)) { Entity.DrawingPosition = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DrawingPosition); } } }

        public string PlateSheetNumber { get { return Entity != null ? Entity.PlateSheetNumber : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.PlateSheetNumber, value)) { Entity.PlateSheetNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PlateSheetNumber); } } }

        public string MeasurementUnit { get { return Entity != null ? Entity.MeasurementUnit : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.MeasurementUnit, value)) { Entity.MeasurementUnit = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => MeasurementUnit); } } }

        public string Type { get { return Entity != null ? Entity.Type : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.Type, value)) { Entity.Type = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Type); } } }

        /// <summary>
        /// Feeds both the dialog title and PortWithCountryName. Changing it later updates the title
        /// on the next navigation, but does not rebuild PortWithCountryName.
        /// </summary>
        public string PortName { get { return Entity != null ? Entity.PortName : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.PortName, value)) { Entity.PortName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PortName); } } }

        /// <summary>
        /// Appended to PortWithCountryName only when a port name is also present.
        /// </summary>
        public string CountryName { get { return Entity != null ? Entity.CountryName : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.CountryName, value)) { Entity.CountryName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CountryName); } } }

        public DateTime? LandedOrReceivedDate { get { return Entity != null ? Entity.LandedOrReceivedDate : default(DateTime?); } set { if (Entity != null) { if (!object.Equals(Entity.LandedOrReceivedDate, value)) { Entity.LandedOrReceivedDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LandedOrReceivedDate); } } }

        public int? Quantity { get { return Entity != null ? Entity.Quantity : default(int?); } set { if (Entity != null) { if (!object.Equals(Entity.Quantity, value)) { Entity.Quantity = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Quantity); } } }

        public string ReasonForLanding { get { return Entity != null ? Entity.ReasonForLanding : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.ReasonForLanding, value)) { Entity.ReasonForLanding = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReasonForLanding); } } }

        public string Comments { get { return Entity != null ? Entity.Comments : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.Comments, value)) { Entity.Comments = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Comments); } } }

        public string UserName { get { return Entity != null ? Entity.UserName : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.UserName, value)) { Entity.UserName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UserName); } } }

        public string UserRole { get { return Entity != null ? Entity.UserRole : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.UserRole, value)) { Entity.UserRole = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UserRole); } } }

        /// <summary>
        /// Passed alongside VivId when navigating to the spare editor.
        /// </summary>
        public string PtrId { get { return Entity != null ? Entity.PtrId : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.PtrId, value)) { Entity.PtrId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PtrId); } } }

        public decimal? ItemWeight { get { return Entity != null ? Entity.ItemWeight : default(decimal?); } set { if (Entity != null) { if (!object.Equals(Entity.ItemWeight, value)) { Entity.ItemWeight = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ItemWeight); } } }

        public decimal? ItemVolume { get { return Entity != null ? Entity.ItemVolume : default(decimal?); } set { if (Entity != null) { if (!object.Equals(Entity.ItemVolume, value)) { Entity.ItemVolume = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ItemVolume); } } }

        public string ComponentPosition { get { return Entity != null ? Entity.ComponentPosition : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.ComponentPosition, value)) { Entity.ComponentPosition = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ComponentPosition); } } }

        public string ComponentMaker { get { return Entity != null ? Entity.ComponentMaker : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.ComponentMaker, value)) { Entity.ComponentMaker = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ComponentMaker); } } }

        public string ComponentModel { get { return Entity != null ? Entity.ComponentModel : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.ComponentModel, value)) { Entity.ComponentModel = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ComponentModel); } } }

        public DateTime? ComponentWarrantyDate { get { return Entity != null ? Entity.ComponentWarrantyDate : default(DateTime?); } set { if (Entity != null) { if (!object.Equals(Entity.ComponentWarrantyDate, value)) { Entity.ComponentWarrantyDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ComponentWarrantyDate); } } }

        public string ComponentClassCode { get { return Entity != null ? Entity.ComponentClassCode : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.ComponentClassCode, value)) { Entity.ComponentClassCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ComponentClassCode); } } }

        /// <summary>
        /// Value type, so with no entity the getter returns false.
        /// </summary>
        public bool IsComponentActive { get { return Entity != null ? Entity.IsComponentActive : default(bool); } set { if (Entity != null) { if (!object.Equals(Entity.IsComponentActive, value)) { Entity.IsComponentActive = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsComponentActive); } } }

        /// <summary>
        /// When non-blank, marks the record as a component and, if VivId is blank, selects the
        /// component branch in ViewDetail.
        /// </summary>
        public string LandedComponentId { get { return Entity != null ? Entity.LandedComponentId : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.LandedComponentId, value)) { Entity.LandedComponentId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LandedComponentId); } } }

        public string ItemType { get { return Entity != null ? Entity.ItemType : default(string); } set { if (Entity != null) { if (!object.Equals(Entity.ItemType, value)) { Entity.ItemType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ItemType); } } }
        #endregion


        #region Private Method

        /// <summary>
        /// Derives display state from the entity's current values. It is called only from the
        /// constructors, so later property edits do not refresh these values.
        /// </summary>
        private void OnInitialised()
        {
            // Whitespace-only ids count as absent, so an id of "  " does not make the record a
            // component.
            IsComponent = !string.IsNullOrWhiteSpace(LandedComponentId);
            // True when either detail destination exists, matching the two branches ViewDetail can
            // take.
            IsButtonVisible = (!string.IsNullOrWhiteSpace(LandedComponentId) || !string.IsNullOrWhiteSpace(VivId));
            if (!string.IsNullOrWhiteSpace(PortName))
            {
                // The port is copied first because the country is appended only when a port is
                // present.
                PortWithCountryName = PortName;
            }
            if (!string.IsNullOrWhiteSpace(CountryName) && !string.IsNullOrWhiteSpace(PortWithCountryName))
            {
                // For example, PortName "Antwerp" with CountryName "Belgium" gives "Antwerp,
                // Belgium". A country without a port leaves PortWithCountryName null instead of
                // showing the country alone.
                PortWithCountryName = PortWithCountryName + ", " + CountryName;
            }
        }
        #endregion

        /// <summary>
        /// Set during initialisation from LandedComponentId. The setter always raises a
        /// notification, even when the value is unchanged, and never marks the entity dirty.
        /// </summary>
        public bool IsComponent
        {
            get { return _isComponent; }
            set
            {
                _isComponent = value;
                RaisePropertyChanged(() => IsComponent);
            }
        }

        /// <summary>
        /// Controls whether the detail action is shown. It is computed once from VivId and
        /// LandedComponentId.
        /// </summary>
        public bool IsButtonVisible
        {
            get { return _isButtonVisible; }
            set
            {
                _isButtonVisible = value;
                RaisePropertyChanged(() => IsButtonVisible);
            }
        }

        /// <summary>
        /// Display-only text kept outside the entity, so setting it never marks the record dirty.
        /// It is null when no port name was loaded.
        /// </summary>
        public string PortWithCountryName
        {
            get { return _portWithCountryName; }
            set
            {
                _portWithCountryName = value;
                RaisePropertyChanged(() => PortWithCountryName);
            }
        }
    }
}
