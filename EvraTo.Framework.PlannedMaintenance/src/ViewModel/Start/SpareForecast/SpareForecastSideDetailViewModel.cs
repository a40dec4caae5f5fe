/*
 * Backs a side panel that shows one spare forecast entry's spare part, its stock locations, mapped
 * components, attributes and mapped work orders. Refresh takes the entry's VivId, asks the vessel
 * core API for inventory attributes and the spare part detail, then calls GetJobDetails for work
 * orders. It then builds the bound collections from the results. The vessel identifier captured in
 * the constructor gates the attribute and work order requests. Reset and Cleanup release the child
 * view models, and the three commands navigate to usage history, the attribute view and component
 * editing.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.SpareForecast;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.SpareForecast
{
    /// <summary>
    /// SpareForecastSideDetailViewModel
    /// </summary>
    public class SpareForecastSideDetailViewModel : BaseDetailsViewModel<SpareForecastSummaryDetailViewModel>
    {
        /// <summary>
        /// Filled by Refresh and read both when HasAttributeList is computed and by
        /// NavigateViewAttributes; null means no attributes were loaded.
        /// </summary>
        private List<InventoryAttributeDetail> _attributeList;
        /// <summary>
        /// Copied from the selected vessel's Identifier in the constructor; when null or blank,
        /// Refresh skips the attribute request and GetJobDetails skips the work order request.
        /// </summary>
        private string _vesselId;
        private UserMenuItem _selectedVessel;
        private bool _hasAttributeList;
        private SparePartDetailViewModel _sparePartDetails;
        private SpecialisedObservableCollection<VesselInventoryLocationViewModel> _locationDetails;
        private SpecialisedObservableCollection<MappedComponentDetail> _mappedComponents;
        private bool _isSparesView;
        private SpecialisedObservableCollection<MappedWorkOrderResponseViewModel> _workOrders;
        private RelayCommand _spareUsageHistoryCommand;
        private RelayCommand _viewAttributesCommand;
        private RelayCommand<MappedComponentDetail> _navigateComponentDetailsCommand;

        /// <summary>
        /// HasAttributeList
        /// </summary>
        public bool HasAttributeList
        {
            get
            {
                return _hasAttributeList;
            }
            set
            {
                Set(() => HasAttributeList, ref _hasAttributeList, value);
            }
        }

        /// <summary>
        /// SparePartDetails
        /// </summary>
        public SparePartDetailViewModel SparePartDetails
        {
            get
            {
                return _sparePartDetails;
            }
            set
            {
                Set(() => SparePartDetails, ref _sparePartDetails, value);
            }
        }

        /// <summary>
        /// LocationDetails
        /// </summary>
        public SpecialisedObservableCollection<VesselInventoryLocationViewModel> LocationDetails
        {
            get
            {
                return _locationDetails;
            }

            set
            {
                Set(() => LocationDetails, ref _locationDetails, value);
            }
        }

        /// <summary>
        /// MappedComponents
        /// </summary>
        public SpecialisedObservableCollection<MappedComponentDetail> MappedComponents
        {
            get
            {
                return _mappedComponents;
            }

            set
            {
                Set(() => MappedComponents, ref _mappedComponents, value);
            }
        }

        /// <summary>
        /// IsSparesView
        /// </summary>
        public bool IsSparesView
        {
            get
            {
                return _isSparesView;
            }

            set
            {
                Set(() => IsSparesView, ref _isSparesView, value);
            }
        }

        /// <summary>
        /// WorkOrders
        /// </summary>
        public SpecialisedObservableCollection<MappedWorkOrderResponseViewModel> WorkOrders
        {
            get
            {
                return _workOrders;
            }
            set
            {
                Set(() => WorkOrders, ref _workOrders, value);
            }
        }

        /// <summary>
        /// SpareUsageHistoryCommand
        /// </summary>
        public RelayCommand SpareUsageHistoryCommand
        {
            get
            {
                // Created on first access and cached; Cleanup nulls the field, so a later access
                // creates a new command.
                return _spareUsageHistoryCommand ?? (_spareUsageHistoryCommand = new RelayCommand(NavigateUsageHistory));
            }
        }

        /// <summary>
        /// View attributes command
        /// </summary>
        public RelayCommand ViewAttributesCommand
        {
            get
            {
                return _viewAttributesCommand ??
                    (_viewAttributesCommand = new RelayCommand(NavigateViewAttributes));
            }
        }

        /// <summary>
        /// NavigateComponentDetailsCommand
        /// </summary>
        public RelayCommand<MappedComponentDetail> NavigateComponentDetailsCommand
        {
            get
            {
                // The can-execute delegate always returns true, so the command is enabled whenever
                // it is bound.
                return _navigateComponentDetailsCommand ??
                    (_navigateComponentDetailsCommand = new RelayCommand<MappedComponentDetail>(NavigateComponentDetails, CanNavigateComponentDetails));
            }
        }

        /// <summary>
        /// ViewModel
        /// </summary>
        public SpareForecastSideDetailViewModel(INavigationContext context, bool isDetailVisible, UserMenuItem selectedVessel) : base(context)
        {
            _selectedVessel = selectedVessel;
            // A null vessel leaves _vesselId null, which later turns off the vessel-scoped
            // requests.
            if (_selectedVessel != null)
            {
                _vesselId = _selectedVessel.Identifier;
            }
            IsVisible = isDetailVisible;
        }



        /// <summary>
        /// View model
        /// </summary>
        public SpareForecastSideDetailViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            IsVisible = true;
            // Outside design mode this constructor only sets IsVisible, leaving every collection
            // and SparePartDetails null until Refresh runs.
            if (IsInDesignMode)
            {
                var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                var ReportWorkDone = (decimal)45;
                var ReportWorkCost = (decimal)35;
                var ReportWorkAverage = (decimal)40;
                // Sample spare part for the designer, with two mapped components, four locations
                // and two inventory value rows; values are display-only.
                SparePartDetails = new SparePartDetailViewModel(new SparePartDetail()
                {
                    VesselInventoryName = "O ring",
                    MakerReferenceNumber = "036963",
                    DrawingPosition = "E43",
                    IsCritical = true,
                    IsOperationalCritical = true,
                    IsTechnicalCritical = true,
                    MeasurementUnit = "pc",
                    EstimatedCost = ReportWorkDone,
                    LastPurchaseCost = ReportWorkCost,
                    LastPurchaseDate = new DateTime(2017, 3, 23),
                    AverageCost = ReportWorkAverage,
                    ReconciledQuantity = 12,
                    WorkOrderQuantity = 10,
                    ReceivedOrderQuantity = 20,
                    MappedComponents = new List<MappedComponentDetail>()
                    {
                         new MappedComponentDetail()
                        {
                           ComponentId = "1",
                           ComponentName="ME Alpha Lubricator Booster Pump No.1 & El.Motor"
                        },
                        new MappedComponentDetail()
                        {
                            ComponentId = "2",
                           ComponentName="Main Engine"
                        }
                    },
                    Locations = new List<VesselInventoryLocation>()
                    {
                        new VesselInventoryLocation()
                        {
                            LocationCondition = "New",
                            Quantity = 1,
                            LocationName = "Location A",
                            VivId = "1"
                        },
                        new VesselInventoryLocation()
                        {
                            LocationCondition = "Reconditioned",
                            Quantity = 2,
                             LocationName = "Location B",
                              VivId = "2"
                        },
                        new VesselInventoryLocation()
                        {
                            LocationCondition = "Reconditioned",
                            Quantity = 2,
                            LocationName = "Location A",
                             VivId = "3"
                        },
                         new VesselInventoryLocation()
                        {
                            LocationCondition = "New",
                            Quantity = 4,
                            LocationName = "Location C",
                             VivId = "4"
                        }
                    },
                    VesselInventoryValues = new List<VesselInventoryValueDetail>()
                    {
                        new VesselInventoryValueDetail()
                        {
                            Stock = 0,
                            AdjustedQuantity = -2,
                            Source = "Report Work Done"
                        },
                        new VesselInventoryValueDetail()
                        {
                            Stock = 4,
                            AdjustedQuantity = 4,
                            Source = "Report Work Done"
                        }
                    }
                }, navigationContext);
                LocationDetails = new SpecialisedObservableCollection<VesselInventoryLocationViewModel>(navigationContext);
                MappedComponents = new SpecialisedObservableCollection<MappedComponentDetail>(navigationContext);

                // Fills the collections the same way Refresh does, so the designer shows the same
                // layout as runtime data.
                if (SparePartDetails.Entity.Locations != null && SparePartDetails.Entity.Locations.Any())
                {
                    LocationDetails.AddRange(SparePartDetails.Entity.Locations.Select(x => new VesselInventoryLocationViewModel(x, navigationContext)).ToList());
                }

                if (SparePartDetails.Entity.MappedComponents != null && SparePartDetails.Entity.MappedComponents.Any())
                {
                    MappedComponents.AddRange(SparePartDetails.Entity.MappedComponents);
                }
            }
        }


        /// <summary>
        /// Reset
        /// </summary>
        protected override void Reset()
        {
            // Clears attribute state first so the View attributes option is off until the next
            // Refresh finds attributes.
            HasAttributeList = false;

            if (_attributeList != null)
            {
                _attributeList.Clear();
                _attributeList = null;
            }

            if (SparePartDetails != null)
            {
                SparePartDetails.Cleanup();
                SparePartDetails = null;
            }

            // MappedComponents and LocationDetails are cleaned but kept, unlike SparePartDetails
            // and WorkOrders, so Refresh reuses these instances instead of creating new ones.
            if (MappedComponents != null)
            {
                MappedComponents.Cleanup();
            }

            if (LocationDetails != null)
            {
                LocationDetails.Cleanup();
            }

            if (WorkOrders != null)
            {
                WorkOrders.Cleanup();
                WorkOrders = null;
            }

        }

        /// <summary>
        /// Refresh data
        /// </summary>
        protected override async Task Refresh(SpareForecastSummaryDetailViewModel entity, CancellationToken token)
        {
            // Stays null when the entity is null, VivId is blank or the request is cancelled, and
            // that leads to the empty SparePartDetailViewModel branch below.
            SparePartDetail sparepart = null;
            if (entity != null)
            {
                // Paired with RemoveIsBusy in the finally block so the busy indicator is released
                // on success, cancellation or any other exception.
                AddIsBusy();
                try
                {
                    if (!String.IsNullOrWhiteSpace(entity.VivId))
                    {
                        // The attribute request needs both VivId and the vessel id; with no vessel
                        // id, _attributeList keeps whatever value it already had.
                        if (!String.IsNullOrWhiteSpace(_vesselId))
                        {
                            _attributeList = await VMService.DataService.VesselServiceCoreAPI
                                .GetInventoryAttributes(new GetInventoryAttributesRequest { VesId = _vesselId, VivId = entity.VivId }, token);

                        }
                        sparepart = await VMService.DataService.VesselServiceCoreAPI.GetSparePartDetail(entity.VivId, token);
                        // Runs after the spare part request, and GetJobDetails adds its own busy
                        // marker. It reads the base Entity property rather than the entity
                        // argument.
                        await GetJobDetails(token);
                    }

                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }


            // Computed after the load whether it succeeded or not; for example, an attribute list
            // of zero items gives false, and so does a null list.
            HasAttributeList = _attributeList != null && _attributeList.Any();

            if (sparepart != null)
            {
                // A new view model replaces SparePartDetails on every Refresh, even when nothing
                // was loaded, so the panel never binds to a stale part.
                SparePartDetails = new SparePartDetailViewModel(sparepart, NavigationContext);
            }
            else
            {
                SparePartDetails = new SparePartDetailViewModel(NavigationContext);
            }

            // Collections are created only when missing, and Reset keeps them, so the items below
            // are added to the existing instances.
            if (LocationDetails == null)
            {
                LocationDetails = new SpecialisedObservableCollection<VesselInventoryLocationViewModel>(NavigationContext);
            }

            if (MappedComponents == null)
            {
                MappedComponents = new SpecialisedObservableCollection<MappedComponentDetail>(NavigationContext);
            }

            if (sparepart != null)
            {
                // Each location is wrapped in its own view model; a null or empty list adds
                // nothing.
                if (sparepart.Locations != null && sparepart.Locations.Any())
                {
                    LocationDetails.AddRange(sparepart.Locations.Select(x => new VesselInventoryLocationViewModel(x, NavigationContext)).ToList());
                }


                if (sparepart.MappedComponents != null && sparepart.MappedComponents.Any())
                {
                    // Components are added as plain detail objects without wrapping, matching the
                    // collection's element type.
                    MappedComponents.AddRange(sparepart.MappedComponents);
                }
            }
        }


        private bool CanNavigateComponentDetails(MappedComponentDetail selectedComponent)
        {
            return true;
        }

        /// <summary>
        /// Navigate to component details
        /// </summary>
        private void NavigateComponentDetails(MappedComponentDetail selectedComponent)
        {
            // Opens component add/edit for the clicked component, passing this view model's ID,
            // the component's ComponentId and the selected vessel, with the other arguments left
            // null.
            VMService.ModuleNavigationService.PlannedMaintenance
                    .NavigateAddOrEditComponent(ID, null, selectedComponent.ComponentId, null, _selectedVessel);
        }

        /// <summary>
        /// Navigate View Usage History
        /// </summary>
        private void NavigateUsageHistory()
        {
            //pass spare part usage 

            if (Entity != null)
            {
                // Builds a minimal search result from the current Entity so the usage history
                // screen receives the part's VivId, name and maker reference in the shape it
                // takes.
                SearchSparePartResponseViewModel spare = new SearchSparePartResponseViewModel(new SearchSparePartResponse()

                {
                    VivId = Entity.VivId,
                    VesselInventoryName = Entity.PartName,
                    MakerReferenceNumber = Entity.MakerReferenceNumber
                }, NavigationContext);
                // The usage history screen receives its inputs through these two string keys, so
                // both must keep these exact names.
                var details = new Dictionary<string, object>() {
                    { "VesselInventoryId",  Entity.VivId},
                    {"SelectedSpare",spare }
                };
                // Does nothing when Entity is null, so the command is silently inert before an
                // entry is loaded.
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateUsageHistory(NavigationContext, details);
            }
        }

        /// <summary>
        /// Navigate View Attributes
        /// </summary>
        private void NavigateViewAttributes()
        {
            // Navigation happens only when Refresh loaded at least one attribute, matching the
            // HasAttributeList flag.
            if (_attributeList != null && _attributeList.Any())
            {
                //pass spare parts attributes
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateSpareAttributesView(NavigationContext, _attributeList);
            }
        }

        /// <summary>
        /// Get Job Details
        /// </summary>
        private async Task GetJobDetails(CancellationToken token)
        {
            // The collection is created before the guard, so the view gets an empty work order
            // list even when the request is skipped.
            if (WorkOrders == null)
            {
                WorkOrders = new SpecialisedObservableCollection<MappedWorkOrderResponseViewModel>(NavigationContext);
            }

            // Needs a loaded Entity with a VivId and a non-blank vessel id; otherwise no work
            // orders are requested.
            if (Entity != null && !String.IsNullOrWhiteSpace(Entity.VivId) && !String.IsNullOrWhiteSpace(_vesselId))
            {
                List<MappedWorkOrderResponse> result = null;
                var request = new MappedWorkOrderRequest()
                {
                    VesselId = _vesselId,
                    VesselInventoryId = Entity.VivId
                };

                AddIsBusy();
                try
                {
                    // On cancellation result stays null and the catch below swallows the
                    // exception, so nothing is added.
                    result = await VMService.DataService.VesselPMSService.GetMappedWorkOrderByVivId(request, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // WorkOrders is checked again after the await, since Reset sets it to null.
                if (result != null && result.Any() && WorkOrders != null)
                {
                    // Each response is wrapped with the navigation context and selected vessel,
                    // and the whole list is added in one call.
                    WorkOrders.AddRange(
                        result.Select(x => new MappedWorkOrderResponseViewModel(NavigationContext, x, _selectedVessel)).ToList());

                }
            }
        }


        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Works on the backing fields directly, so the release raises no property change
            // notifications.
            if (_locationDetails != null)
            {
                _locationDetails.Cleanup();
                _locationDetails = null;
            }

            if (_mappedComponents != null)
            {
                _mappedComponents.Cleanup();
                _mappedComponents = null;
            }

            if (_sparePartDetails != null)
            {
                _sparePartDetails.Cleanup();
                _sparePartDetails = null;
            }

            // Dropping the vessel reference leaves _vesselId unchanged; only the object is
            // released.
            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_attributeList != null)
            {
                _attributeList.Clear();
                _attributeList = null;
            }

            // Nulling the cached commands lets the property getters build fresh commands if the
            // view model is used again.
            _navigateComponentDetailsCommand = null;
            _spareUsageHistoryCommand = null;
            _viewAttributesCommand = null;
            // The base cleanup runs last, after this class has released its own child view models.
            base.Cleanup();
        }



    }
}
