/*
 * Shows the details of one spare part. Refresh takes a search-result row and, when the row has a
 * VivId, loads the full part record and its attribute list from the vessel service. A row without
 * a VivId is turned into a record built from the row's own fields instead. The record is wrapped
 * in SparePartDetails and spread into three observable collections, for locations, mapped
 * components and inventory value entries, which Reset and Cleanup release. The attribute list is
 * kept in a private field that the view-attributes command later passes to navigation, and the
 * other two commands open usage history or a mapped component's editor. A parameterless
 * constructor fills the same properties with sample data for the designer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares {
    /// <summary>
    /// The entity type is the search-result row; the base class's Entity and ID are what the
    /// usage-history and component navigation commands pass on.
    /// </summary>
    public class SparesDetailsViewModel :
            BaseDetailsViewModel<SearchSparePartResponseViewModel> {
        /// <summary>
        /// Attributes fetched for the current VivId. It is null until GetSpareAttributeList assigns
        /// it and again after Reset, and NavigateViewAttributes passes it on only when it holds at
        /// least one item.
        /// </summary>
        private List<InventoryAttributeDetail> _attributeList;
        /// <summary>
        /// Refresh fetches the attribute list only when this is non-blank, while the spare part
        /// detail itself is fetched whether or not it is set.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Mirrors whether _attributeList has any items. It is recomputed in the finally block of
        /// GetSpareAttributeList and cleared by Reset.
        /// </summary>
        private bool _hasAttributeList;
        /// <summary>
        /// Component supplied at construction, possibly null. For a row with no VivId and no mapped
        /// components, Refresh lists its ComponentName and PtrId as the single mapped component.
        /// </summary>
        private ComponentMainViewModel _sharedObject;
        /// <summary>
        /// Wraps the loaded or constructed SparePartDetail. Refresh always replaces it, with an
        /// empty view model when no detail is available.
        /// </summary>
        private SparePartDetailViewModel _sparePartDetails;
        private
            SpecialisedObservableCollection
                <VesselInventoryLocationViewModel> _locationDetails;
        private
            SpecialisedObservableCollection<MappedComponentDetail>
                _mappedComponents;
        private
            SpecialisedObservableCollection
                <VesselInventoryValueDetailViewModel>
                _vesselInventoryValues;

        private UserMenuItem _selectedVessel;

        public string VesselId {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        public bool HasAttributeList {
            get { return _hasAttributeList; }
            set { Set(() => HasAttributeList, ref _hasAttributeList, value); }
        }

        public SparePartDetailViewModel SparePartDetails {
            get { return _sparePartDetails; }
            set { Set(() => SparePartDetails, ref _sparePartDetails, value); }
        }

        /// <summary>
        /// Each location from the detail is wrapped in a VesselInventoryLocationViewModel. Refresh
        /// creates this collection only when it is null and otherwise appends to the existing
        /// instance.
        /// </summary>
        public
            SpecialisedObservableCollection
                <VesselInventoryLocationViewModel> LocationDetails {
            get { return _locationDetails; }
            set {
                Set(
                    () => LocationDetails,
                    ref _locationDetails,
                    value
                );
            }
        }

        /// <summary>
        /// Holds the MappedComponentDetail contract objects directly, without a wrapping view
        /// model, and is also the parameter type of the component navigation command.
        /// </summary>
        public SpecialisedObservableCollection<MappedComponentDetail>
                MappedComponents {
            get { return _mappedComponents; }
            set {
                Set(
                    () => MappedComponents,
                    ref _mappedComponents,
                    value
                );
            }
        }

        /// <summary>
        /// Each inventory value entry from the detail is wrapped in a
        /// VesselInventoryValueDetailViewModel, created and appended the same way as the locations.
        /// </summary>
        public
            SpecialisedObservableCollection
                <VesselInventoryValueDetailViewModel> VesselInventoryValues {
            get { return _vesselInventoryValues; }
            set {
                Set(
                    () => VesselInventoryValues,
                    ref _vesselInventoryValues,
                    value
                );
            }
        }

        /// <summary>
        /// Passed to the component editor by NavigateComponentDetails; Cleanup clears the backing
        /// field directly, so no change notification is raised for that.
        /// </summary>
        public UserMenuItem SelectedVessel {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        #region Commands

        private RelayCommand _spareUsageHistoryCommand;

        /// <summary>
        /// Created on first access and cached in the field above; because Cleanup nulls that field,
        /// a later access builds a new command.
        /// </summary>
        public RelayCommand SpareUsageHistoryCommand
            =>
                _spareUsageHistoryCommand ??
                (_spareUsageHistoryCommand =
                    new RelayCommand(NavigateUsageHistory));

        private RelayCommand _viewAttributesCommand;

        /// <summary>
        /// Always executable, but NavigateViewAttributes navigates only when an attribute list with
        /// items has been loaded.
        /// </summary>
        public RelayCommand ViewAttributesCommand
            => _viewAttributesCommand ??
               (_viewAttributesCommand = new RelayCommand(NavigateViewAttributes
               ));

        private RelayCommand<MappedComponentDetail>
            _navigateComponentDetailsCommand;

        /// <summary>
        /// The parameter is the component chosen in the mapped-components list;
        /// CanNavigateComponentDetails returns true, so the command is always enabled.
        /// </summary>
        public RelayCommand<MappedComponentDetail>
                NavigateComponentDetailsCommand =>
            _navigateComponentDetailsCommand ??
            (_navigateComponentDetailsCommand =
                new RelayCommand<MappedComponentDetail>(
                    NavigateComponentDetails,
                    CanNavigateComponentDetails
                ));

        #endregion Commands

        #region Constructor

        /// <summary>
        /// sharedObject is only read in Refresh's mapped-component fallback, and isDetailVisible
        /// sets the initial IsVisible.
        /// </summary>
        public SparesDetailsViewModel(INavigationContext context,
                                      bool isDetailVisible = false,
                                      ComponentMainViewModel sharedObject = null)
                : base(context) {
            _sharedObject = sharedObject;

            IsVisible = isDetailVisible;
        }

        #endregion Constructor

        /// <summary>
        /// Parameterless constructor on the design navigation context. IsVisible is set to true in
        /// every case, but sample data is built only in design mode.
        /// </summary>
        public SparesDetailsViewModel()
                : base(NavigationContext.DesignContext()) {
            #region Sample Data

            // Sample costs, assigned to the estimated, last purchase and average cost fields of
            // the sample part below.
            var estimatedCost = 45;
            var purchaseCost = 35;
            var averageCost = 40;
            IsVisible = true;
            // Outside design mode this block is skipped, leaving SparePartDetails and all three
            // collections null.
            if (IsInDesignMode) {
                SparePartDetails =
                    new
                        SparePartDetailViewModel(
                        new SparePartDetail {
                            VesselInventoryName = "O ring",
                            MakerReferenceNumber = "036963",
                            DrawingPosition = "E43",
                            IsCritical = true,
                            IsOperationalCritical = true,
                            IsTechnicalCritical = true,
                            MeasurementUnit = "pc",
                            EstimatedCost = estimatedCost,
                            LastPurchaseCost = purchaseCost,
                            LastPurchaseDate = new System.DateTime(2017, 3, 23),
                            AverageCost = averageCost,
                            ReconciledQuantity = 12,
                            WorkOrderQuantity = 10,
                            ReceivedOrderQuantity = 20,
                            MappedComponents = new List<MappedComponentDetail> {
                                new MappedComponentDetail {
                                    ComponentId = "1",
                                    ComponentName =
                                        "ME Alpha Lubricator Booster Pump No.1 & El.Motor"
                                },
                                new MappedComponentDetail {
                                    ComponentId = "2",
                                    ComponentName = "Main Engine"
                                }
                            },
                            Locations = new List<VesselInventoryLocation> {
                                new VesselInventoryLocation {
                                    LocationCondition = "New",
                                    Quantity = 1,
                                    LocationName = "Location A",
                                    VivId = "1"
                                },
                                new VesselInventoryLocation {
                                    LocationCondition = "Reconditioned",
                                    Quantity = 2,
                                    LocationName = "Location B",
                                    VivId = "2"
                                },
                                new VesselInventoryLocation {
                                    LocationCondition = "Reconditioned",
                                    Quantity = 2,
                                    LocationName = "Location A",
                                    VivId = "3"
                                },
                                new VesselInventoryLocation {
                                    LocationCondition = "New",
                                    Quantity = 4,
                                    LocationName = "Location C",
                                    VivId = "4"
                                }
                            },
                            VesselInventoryValues = new List<VesselInventoryValueDetail> {
                                new VesselInventoryValueDetail {
                                    Stock = 0,
                                    AdjustedQuantity = -2,
                                    Source = "Report Work Done"
                                },
                                new VesselInventoryValueDetail {
                                    Stock = 4,
                                    AdjustedQuantity = 4,
                                    Source = "Report Work Done"
                                }
                            }
                        },
                        NavigationContext.DesignContext()
                        );
                // Each collection is created before the checks below because AddRange needs an
                // existing instance.
                LocationDetails =
                    new
                        SpecialisedObservableCollection
                            <VesselInventoryLocationViewModel>(NavigationContext
                                                                       .DesignContext());
                MappedComponents =
                    new
                        SpecialisedObservableCollection
                            <MappedComponentDetail>(NavigationContext
                                                                .DesignContext());
                VesselInventoryValues =
                        new
                                SpecialisedObservableCollection
                                <VesselInventoryValueDetailViewModel>(
                                    NavigationContext.DesignContext()
                                );
                // Mirrors Refresh: every non-empty list on the sample entity is copied into its
                // matching collection, wrapping locations and inventory values in their view
                // models.
                if (SparePartDetails.Entity.Locations != null &&
                    SparePartDetails.Entity.Locations.Any()) {
                    LocationDetails.AddRange(
                        SparePartDetails.Entity.Locations.Select(
                            x =>
                                        new
                                            VesselInventoryLocationViewModel(x,
                                                                             NavigationContext)).ToList());
                }

                if (SparePartDetails.Entity.MappedComponents != null &&
                    SparePartDetails.Entity.MappedComponents.Any()) {
                    MappedComponents.AddRange(
                        SparePartDetails.Entity.MappedComponents);
                }

                if (SparePartDetails.Entity.VesselInventoryValues != null &&
                    SparePartDetails.Entity.VesselInventoryValues.Any()) {
                    VesselInventoryValues
                            .AddRange(
                                SparePartDetails
                                        .Entity
                                        .VesselInventoryValues
                                        .Select(
                                            x =>
                                                    new
                                                            VesselInventoryValueDetailViewModel(
                                                                x,
                                                                NavigationContext
                                                                        .DesignContext())));
                }
            }
            #endregion Sample Data
        }

        /// <summary>
        /// Returns the view model to an empty state. SparePartDetails and the attribute list are
        /// released and nulled, while the three collections get Cleanup but keep their references,
        /// so Refresh's null checks reuse those instances.
        /// </summary>
        protected override void Reset() {
            HasAttributeList = false;

            // Nulling the list also makes NavigateViewAttributes do nothing until
            // GetSpareAttributeList assigns a new one.
            if (_attributeList != null) {
                _attributeList.Clear();
                _attributeList = null;
            }

            if (SparePartDetails != null) {
                SparePartDetails.Cleanup();
                SparePartDetails = null;
            }

            // Only Cleanup is called here, so the instance stays in place for the next Refresh to
            // append into.
            if (MappedComponents != null) {
                MappedComponents.Cleanup();
            }

            if (LocationDetails != null) {
                LocationDetails.Cleanup();
            }

            if (VesselInventoryValues != null) {
                VesselInventoryValues.Cleanup();
            }
        }

        /// <summary>
        /// Loads the detail for a row. With a non-blank VivId, the attribute list is fetched first
        /// (when VesselId is set) and then the detail, one after the other, under the busy
        /// indicator. Without a VivId, the detail is built locally from the row. Afterwards
        /// SparePartDetails is always replaced, the collections are ensured to exist, and the
        /// detail's lists are appended to them.
        /// </summary>
        protected override async Task Refresh(
                SearchSparePartResponseViewModel entity,
                CancellationToken token) {
            // Stays null when entity is null or when the detail fetch is cancelled; either way the
            // collections are left unfilled below.
            Contracts.Custom.PlannedMaintenance.SparePartDetail details = null;
            if (entity != null) {
                if (!string.IsNullOrWhiteSpace(entity.VivId)) {
                    // Paired with RemoveIsBusy in the finally block, so the busy count is balanced
                    // even when a call fails.
                    AddIsBusy();

                    try {
                        // The awaited attribute fetch runs before the detail fetch. Its
                        // cancellation is swallowed inside GetSpareAttributeList, but any other
                        // failure it raises leaves this try before GetSparePartDetail is called.
                        if (!string.IsNullOrWhiteSpace(VesselId)) {
                            await
                            GetSpareAttributeList(VesselId,
                                                  entity.VivId,
                                                  token);
                        }

                        // A cancellation here is swallowed by the catch below and leaves details
                        // null. Other exceptions propagate out of Refresh after RemoveIsBusy,
                        // before SparePartDetails is replaced.
                        details =
                            await
                            VMService.DataService.VesselServiceCoreAPI
                                     .GetSparePartDetail(entity.VivId,
                                                         token);
                    }
                    catch (OperationCanceledException) { }
                    finally {
                        RemoveIsBusy();
                    }
                }
                else {
                    // A row without a VivId has no server record to fetch, so one is built from
                    // the row itself and has no mapped components or inventory values.
                    details = CreateSparePartEntity(entity);
                }
            }

            // Even with no detail, an empty SparePartDetailViewModel is assigned, so the view
            // never binds to a null or stale detail.
            if (details != null) {
                SparePartDetails =
                    new SparePartDetailViewModel(details, NavigationContext);
            }
            else {
                SparePartDetails =
                    new SparePartDetailViewModel(NavigationContext);
            }

            // The collections are created only once and reused on later refreshes; nothing here
            // removes items that are already in them.
            if (LocationDetails == null) {
                LocationDetails =
                    new
                            SpecialisedObservableCollection
                            <VesselInventoryLocationViewModel>(
                                NavigationContext);
            }

            if (MappedComponents == null) {
                MappedComponents =
                    new
                            SpecialisedObservableCollection
                            <MappedComponentDetail>(NavigationContext);
            }

            if (VesselInventoryValues == null) {
                VesselInventoryValues =
                        new
                                SpecialisedObservableCollection
                                <VesselInventoryValueDetailViewModel>(
                                    NavigationContext);
            }

            // details is only non-null when entity is non-null, which makes the entity.VivId read
            // further down valid.
            if (details != null) {


                if (details.Locations != null && details.Locations.Any()) {
                    LocationDetails.AddRange(
                        details.Locations.Select(
                            x =>
                                    new
                                            VesselInventoryLocationViewModel(x,
                                                                             NavigationContext))
                               .ToList());
                }

                if (details.VesselInventoryValues != null && details.VesselInventoryValues.Any()) {
                    VesselInventoryValues
                            .AddRange(
                                details
                                        .VesselInventoryValues
                                        .Select(
                                            x =>
                                                    new
                                                            VesselInventoryValueDetailViewModel(
                                                                x,
                                                                NavigationContext)));
                }

                // Example: for a row with a blank VivId built by CreateSparePartEntity,
                // MappedComponents is null, so when a shared component exists it is added as the
                // sole entry. For a row with VivId "7" whose detail has no mapped components, the
                // blank-VivId test fails and nothing is added.
                if (details.MappedComponents != null &&
                    details.MappedComponents.Any()) {
                    MappedComponents.AddRange(details.MappedComponents);
                }
                else if (string.IsNullOrWhiteSpace(entity.VivId) &&
                         _sharedObject != null) {
                    // Uses the component's PtrId as the ComponentId, which is the value
                    // NavigateComponentDetails later passes to the editor.
                    MappedComponents.Add(
                        new MappedComponentDetail {
                            ComponentName = _sharedObject.ComponentName,
                            ComponentId = _sharedObject.PtrId
                        }
                    );
                }
            }
        }

        /// <summary>
        /// Fetches the attributes for one vessel and VivId into _attributeList. A cancellation is
        /// swallowed and leaves the field as it was, while other exceptions propagate to Refresh.
        /// </summary>
        private async Task GetSpareAttributeList(string vesId, string vivId,
                                                CancellationToken token) {
            try {
                 _attributeList =
                    await
                    VMService.DataService
                             .VesselServiceCoreAPI
                             .GetInventoryAttributes(
                                 new GetInventoryAttributesRequest {
                                    VesId = vesId,
                                     VivId = vivId
                                 },
                                 token
                             );
            }
            catch (OperationCanceledException) { }
            finally {
                // Runs on success, cancellation and failure alike. Example: a returned list of 3
                // items sets true, while an empty list or null sets false.
                HasAttributeList = _attributeList != null
                                   && _attributeList.Any();
            }
        }

        private
            Contracts.Custom.PlannedMaintenance.SparePartDetail
            CreateSparePartEntity(SearchSparePartResponseViewModel entity) {
            // Copies the row's display and criticality fields, maps EstimatedPrice onto
            // EstimatedCost, and takes the locations from the row's underlying Entity. Mapped
            // components and inventory values stay unset, so Refresh's fallback for mapped
            // components applies.
            return
                    new Contracts.Custom.PlannedMaintenance.SparePartDetail {
                        VesselInventoryName = entity.VesselInventoryName,
                        MakerReferenceNumber = entity.MakerReferenceNumber,
                        DrawingPosition = entity.DrawingPosition,
                        MeasurementUnit = entity.MeasurementUnit,
                        IsCritical = entity.IsCritical,
                        IsOperationalCritical = entity.IsOperationalCritical,
                        IsTechnicalCritical = entity.IsTechnicalCritical,
                        EstimatedCost = entity.EstimatedPrice,
                        Locations = entity.Entity.VesselInventoryLocationDetails
                    };
            }

        #region Commands Method

        /// <summary>
        /// Always true, so the component navigation command is enabled for any parameter.
        /// </summary>
        private bool CanNavigateComponentDetails(
                MappedComponentDetail selectedComponent) {
            return true;
        }

        /// <summary>
        /// Opens the component editor for the clicked component by its ComponentId, also passing
        /// this view model's ID and the selected vessel; the remaining positional arguments are
        /// fixed nulls and flags.
        /// </summary>
        private void NavigateComponentDetails(
                MappedComponentDetail selectedComponent) {
            VMService.ModuleNavigationService.PlannedMaintenance
                     .NavigateAddOrEditComponent(ID,
                                                 null,
                                                 selectedComponent.ComponentId,
                                                 null,
                                                 _selectedVessel,
                                                 null,
                                                 true,
                                                 false,
                                                 false,
                                                 null,
                                                 false
                     );
        }

        /// <summary>
        /// Does nothing until the base Entity is set. Otherwise it navigates to usage history with
        /// a dictionary keyed by name.
        /// </summary>
        private void NavigateUsageHistory() {
            if (Entity != null) {
                // Both the VivId and the whole row are passed, under the keys "VesselInventoryId"
                // and "SelectedSpare".
                var data = new Dictionary<string, object> {
                                                                  {
                                                                   "VesselInventoryId",
                                                                   Entity.VivId
                                                              }, {
                                                                   "SelectedSpare",
                                                                   Entity
                                                              }
                                                          };

                VMService
                        .ModuleNavigationService
                        .PlannedMaintenance
                        .NavigateUsageHistory(NavigationContext, data);
            }
        }

        /// <summary>
        /// Navigates only when attributes were loaded and the list is non-empty; the same list
        /// instance is handed over.
        /// </summary>
        private void NavigateViewAttributes() {
            if (_attributeList != null && _attributeList.Any()) {
                VMService
                        .ModuleNavigationService
                        .PlannedMaintenance
                        .NavigateSpareAttributesView(NavigationContext,
                                                     _attributeList);
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Unlike Reset, this nulls the collections after cleaning them, drops the selected vessel
        /// and two cached commands, then calls the base Cleanup last.
        /// </summary>
        public override void Cleanup() {
            if (_locationDetails != null) {
                _locationDetails.Cleanup();
                _locationDetails = null;
            }

            if (_mappedComponents != null) {
                _mappedComponents.Cleanup();
                _mappedComponents = null;
            }

            if (SparePartDetails != null) {
                SparePartDetails.Cleanup();
                SparePartDetails = null;
            }

            if (_vesselInventoryValues != null) {
                _vesselInventoryValues.Cleanup();
                _vesselInventoryValues = null;
            }

            if (_selectedVessel != null) {
                _selectedVessel = null;
            }

            // With the backing fields nulled, the lazy getters build fresh commands if they are
            // accessed again.
            _navigateComponentDetailsCommand = null;
            _spareUsageHistoryCommand = null;

            // Called after this class's own members are released.
            base.Cleanup();
        }

        #endregion Cleanup
    }
}
