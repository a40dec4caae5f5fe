/*
 * Shows the details of a spare part picked from a search result, next to the list. Refresh
 * receives the selected row. If the row has a VivId, it fetches the full detail from the vessel
 * service; if not, it builds a detail from the row's own fields. It then wraps the detail and
 * appends its locations, inventory values and mapped components to three bindable collections. For
 * a part with no VivId, when no mapped components exist and a shared component object was
 * supplied, that component is shown as the mapped one. Reset releases everything between
 * selections, and Cleanup does the same with the commands and vessel added; the design-time
 * constructor fills sample data.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.SideDetails
{
    public class HdmSparesSideDetailsViewModel : BaseDetailsViewModel<SearchSparePartResponseViewModel>
    {
        /// <summary>
        /// Optional component handed in by the runtime constructor and may be null; Refresh reads
        /// it only to pre-map a component for a part without a VivId.
        /// </summary>
        private ComponentMainViewModel _sharedObject;

        private SparePartDetailViewModel _sparePartDetails;
        /// <summary>
        /// Replaced on every Refresh and never left null afterwards; Reset and Cleanup call Cleanup
        /// on it and set it to null.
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

        private SpecialisedObservableCollection<VesselInventoryLocationViewModel> _locationDetails;
        /// <summary>
        /// Created by Refresh only while null and then appended to. Reset cleans it but keeps the
        /// instance, so the next Refresh reuses it instead of creating a new one.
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

        private SpecialisedObservableCollection<MappedComponentDetail> _mappedComponents;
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

        private SpecialisedObservableCollection<VesselInventoryValueDetailViewModel> _vesselInventoryValues;
        public SpecialisedObservableCollection<VesselInventoryValueDetailViewModel> VesselInventoryValues
        {
            get
            {
                return _vesselInventoryValues;
            }
            set
            {
                Set(() => VesselInventoryValues, ref _vesselInventoryValues, value);
            }
        }


        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Passed unchanged as the vessel argument when navigating to component details; Cleanup
        /// clears the backing field.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }


        #region Commands

        private RelayCommand _spareUsageHistoryCommand;
        public RelayCommand SpareUsageHistoryCommand
        {
            get
            {
                // Built on first access and cached; Cleanup nulls the field, so a later access
                // builds a new command.
                return _spareUsageHistoryCommand ?? (_spareUsageHistoryCommand = new RelayCommand(NavigateUsageHistory));
            }
        }

        private RelayCommand<MappedComponentDetail> _navigateComponentDetailsCommand;
        public RelayCommand<MappedComponentDetail> NavigateComponentDetailsCommand
        {
            get
            {
                // The parameter is the clicked MappedComponentDetail; the can-execute check always
                // returns true, so the command is never disabled.
                return _navigateComponentDetailsCommand ?? (_navigateComponentDetailsCommand = new RelayCommand<MappedComponentDetail>(NavigateComponentDetails, CanNavigateComponentDetails));
            }
        }

        #endregion

        /// <summary>
        /// Runtime constructor: isDetailVisible sets the initial IsVisible, and sharedObject may be
        /// omitted, which turns off component pre-mapping.
        /// </summary>
        public HdmSparesSideDetailsViewModel(INavigationContext context, bool isDetailVisible, ComponentMainViewModel sharedObject = null) : base(context)
        {
            _sharedObject = sharedObject;
            IsVisible = isDetailVisible;
        }

        /// <summary>
        /// Designer constructor with a design navigation context; IsVisible is always true, but
        /// sample data is only built when IsInDesignMode.
        /// </summary>
        public HdmSparesSideDetailsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Sample figures for EstimatedCost, LastPurchaseCost and AverageCost.
            int calculatedValue = 45, lastPurchaseCost = 35, averageCost = 40;

            IsVisible = true;
            if (IsInDesignMode)
            {
                SparePartDetails = new SparePartDetailViewModel(new SparePartDetail
                {
                    VesselInventoryName = "O ring",
                    MakerReferenceNumber = "036963",
                    DrawingPosition = "E43",
                    IsCritical = true,
                    IsOperationalCritical = true,
                    IsTechnicalCritical = true,
                    MeasurementUnit = "pc",
                    EstimatedCost = calculatedValue,
                    LastPurchaseCost = lastPurchaseCost,
                    LastPurchaseDate = new DateTime(2017,3,23),
                    AverageCost = averageCost,
                    ReconciledQuantity = 12,
                    WorkOrderQuantity = 10,
                    ReceivedOrderQuantity = 20,
                    MappedComponents = new List<MappedComponentDetail>
                    {
                        new MappedComponentDetail{ComponentId = "1",ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Motor"},
                        new MappedComponentDetail{ComponentId = "2",ComponentName = "Main Engine"}
                    },
                    Locations = new List<VesselInventoryLocation>
                    {
                        new VesselInventoryLocation{ LocationCondition = "New", Quantity = 1, LocationName = "Location A", VivId = "1"},
                        new VesselInventoryLocation{ LocationCondition = "Reconditioned", Quantity = 2, LocationName = "Location B", VivId = "2"},
                        new VesselInventoryLocation{ LocationCondition = "Reconditioned", Quantity = 2, LocationName = "Location A", VivId = "3"},
                        new VesselInventoryLocation{ LocationCondition = "New", Quantity = 4, LocationName = "Location C", VivId = "4"}
                    },
                    VesselInventoryValues = new List<VesselInventoryValueDetail>
                    {
                        new VesselInventoryValueDetail{Stock=0, AdjustedQuantity = -2, Source="Report Work Done"},
                        new VesselInventoryValueDetail{Stock=4, AdjustedQuantity = 4, Source="Report Work Done"}
                    }
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                // The collections must exist before the AddRange calls below fill them from the
                // sample entity.
                LocationDetails = new SpecialisedObservableCollection<VesselInventoryLocationViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                MappedComponents = new SpecialisedObservableCollection<MappedComponentDetail>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                VesselInventoryValues = new SpecialisedObservableCollection<VesselInventoryValueDetailViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());

                if (SparePartDetails.Entity.Locations != null && SparePartDetails.Entity.Locations.Any())
                {
                    LocationDetails.AddRange(SparePartDetails.Entity.Locations.Select(x => new VesselInventoryLocationViewModel(x, NavigationContext)).ToList());
                }

                if (SparePartDetails.Entity.MappedComponents != null && SparePartDetails.Entity.MappedComponents.Any())
                {
                    MappedComponents.AddRange(SparePartDetails.Entity.MappedComponents);
                }

                if (SparePartDetails.Entity.VesselInventoryValues != null && SparePartDetails.Entity.VesselInventoryValues.Any())
                {
                    VesselInventoryValues.AddRange(SparePartDetails.Entity.VesselInventoryValues.Select(x => new VesselInventoryValueDetailViewModel(x, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())));
                }
            }
        }

        /// <summary>
        /// Clears state between selections: the detail view model is cleaned and set to null, while
        /// the three collections are cleaned but kept, so Refresh's null checks skip re-creating
        /// them.
        /// </summary>
        protected override void Reset()
        {
            if (SparePartDetails != null)
            {
                SparePartDetails.Cleanup();
                SparePartDetails = null;
            }

            if (MappedComponents != null)
            {
                MappedComponents.Cleanup();
            }

            if (LocationDetails != null)
            {
                LocationDetails.Cleanup();
            }

            if (VesselInventoryValues != null)
            {
                VesselInventoryValues.Cleanup();
            }
        }

        /// <summary>
        /// Loads the details for the selected row. A null entity, or a fetch that is canceled,
        /// leaves sparePartDetail null, which yields an empty SparePartDetailViewModel and adds no
        /// collection items.
        /// </summary>
        protected async override Task Refresh(SearchSparePartResponseViewModel entity, CancellationToken token)
        {
            SparePartDetail sparePartDetail = null;
            if (entity != null)
            {
                if (!string.IsNullOrWhiteSpace(entity.VivId))
                {
                    // The busy counter is raised here and lowered in finally, so it is balanced
                    // even when the call fails or is canceled.
                    AddIsBusy();
                    try
                    {
                        // A cancellation is swallowed and leaves sparePartDetail null; any other
                        // exception propagates after the busy counter is lowered.
                        sparePartDetail = await VMService.DataService.VesselServiceCoreAPI.GetSparePartDetail(entity.VivId, token);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
                else
                {
                    // Without a VivId there is no server record to fetch, so the detail is built
                    // locally from the search row.
                    sparePartDetail = CreateSparePartEntity(entity);
                }
            }

            if (sparePartDetail != null)
            {
                // Both branches assign a new view model, so SparePartDetails is never null after
                // Refresh.
                SparePartDetails = new SparePartDetailViewModel(sparePartDetail, NavigationContext);
            }
            else
            {
                SparePartDetails = new SparePartDetailViewModel(NavigationContext);
            }
            // Created only once; later refreshes append into the existing instances after Reset
            // has cleaned them.
            if (LocationDetails == null)
            {
                LocationDetails = new SpecialisedObservableCollection<VesselInventoryLocationViewModel>(NavigationContext);
            }

            if (MappedComponents == null)
            {
                MappedComponents = new SpecialisedObservableCollection<MappedComponentDetail>(NavigationContext);
            }

            if (VesselInventoryValues == null)
            {
                VesselInventoryValues = new SpecialisedObservableCollection<VesselInventoryValueDetailViewModel>(NavigationContext);
            }

            // sparePartDetail can only be non-null when entity is non-null, so entity.VivId below
            // is safe to read.
            if (sparePartDetail != null)
            {
                if (sparePartDetail.Locations != null && sparePartDetail.Locations.Any())
                {
                    // Each location is wrapped in its own view model; ToList materialises them
                    // before AddRange.
                    LocationDetails.AddRange(sparePartDetail.Locations.Select(x => new VesselInventoryLocationViewModel(x, NavigationContext)).ToList());
                }

                if (sparePartDetail.VesselInventoryValues != null && sparePartDetail.VesselInventoryValues.Any())
                {
                    VesselInventoryValues.AddRange(sparePartDetail.VesselInventoryValues.Select(x => new VesselInventoryValueDetailViewModel(x, NavigationContext)));
                }

                if (sparePartDetail.MappedComponents != null && sparePartDetail.MappedComponents.Any())//set mapped Component                                                                                                     
                {
                    MappedComponents.AddRange(sparePartDetail.MappedComponents);
                }
                else if (string.IsNullOrWhiteSpace(entity.VivId) && _sharedObject !=null)//For Create mode , add componnetId of selcted Comp from Comp Tree
                {
                    // For a part with no VivId, the component currently selected in the tree
                    // becomes its single mapped component. Example: a shared object with PtrId "7"
                    // and name "Main Engine" gives one entry with ComponentId "7".
                    MappedComponents.Add(new MappedComponentDetail() { ComponentName = _sharedObject.ComponentName, ComponentId = _sharedObject.PtrId });
                }
            }

        }

        /// <summary>
        /// Copies the row's display fields into a new detail; EstimatedPrice goes to EstimatedCost
        /// and locations come from the row's underlying Entity, which therefore must not be null.
        /// Mapped components and inventory values are not set, so Refresh adds none from here.
        /// </summary>
        private SparePartDetail CreateSparePartEntity(SearchSparePartResponseViewModel entity)
        {
            return new SparePartDetail
            {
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

        private bool CanNavigateComponentDetails(MappedComponentDetail selectedComponent)
        {
            return true;
        }

        private void NavigateComponentDetails(MappedComponentDetail selectedComponent)
        {
            // Opens the component editor for the clicked component's ComponentId, with this view's
            // ID and the selected vessel; selectedComponent must not be null because ComponentId
            // is read directly. The other arguments are fixed.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, selectedComponent.ComponentId, null, _selectedVessel, null, true, false, false);
        }

        /// <summary>
        /// Does nothing when no row is selected; otherwise it passes the row's VivId and the row
        /// itself under the "VesselInventoryId" and "SelectedSpare" keys.
        /// </summary>
        private void NavigateUsageHistory()
        {
            if (Entity != null)
            {
                var param = new Dictionary<string, object>
                {
                    { "VesselInventoryId", Entity.VivId },
                    { "SelectedSpare", Entity }
                };
                VMService.ModuleNavigationService.Common.NavigateUsageHistory(NavigationContext, param);
            }
        }

        /// <summary>
        /// Final teardown: unlike Reset, it nulls the collection fields directly, without raising
        /// property-change notifications, and also drops the vessel and both cached commands.
        /// base.Cleanup runs last, after this class's own resources are released.
        /// </summary>
        public override void Cleanup()
        {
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

            if (SparePartDetails != null)
            {
                SparePartDetails.Cleanup();
                SparePartDetails = null;
            }

            if (_vesselInventoryValues != null)
            {
                _vesselInventoryValues.Cleanup();
                _vesselInventoryValues = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            _navigateComponentDetailsCommand = null;

            _spareUsageHistoryCommand = null;

            base.Cleanup();
        }
    }

}
