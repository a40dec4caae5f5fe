/*
 * Shows the side-panel details of one selected spare part. Refresh takes the selected search row,
 * fetches its full detail from the vessel service by VivId and wraps it in
 * SparePartDetailViewModel; if there is no id, the call is cancelled or nothing comes back, it
 * uses an empty detail model instead. Reset and Cleanup both release the current detail model and
 * clear the property. The parameterless constructor is for the designer and fills the panel with
 * fixed sample data.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    /// <summary>
    /// ViewModel that holds details for spare details page
    /// </summary>
    public class ComponentSpareSideDetailsViewModel: BaseDetailsViewModel<SearchSparePartResponseViewModel>
    {
        #region MemberFields

        /// <summary>
        /// Holds the detail model for the current spare; Refresh replaces it, and Reset and Cleanup
        /// release it.
        /// </summary>
        private SparePartDetailViewModel _sparePartDetails;

        #endregion MemberFields

        #region Properties

        /// <summary>
        /// Get or set spare part details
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
        #endregion Properties

        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="context"></param>
        public ComponentSpareSideDetailsViewModel(INavigationContext context, bool isDetailVisible) : base(context)
        {
            // Whether the panel is shown comes from the caller and is set once here.
            IsVisible = isDetailVisible;
        }

        /// <summary>
        /// constructor for design mode
        /// </summary>
        public ComponentSpareSideDetailsViewModel(): base(NavigationContext.DesignContext())
        {
            // Sample costs for the designer preview only; they fill EstimatedCost,
            // LastPurchaseCost and AverageCost below.
            const int costOne = 45;
            const int costTwo = 35;
            const int costThree = 40;

            IsVisible = true;
            // The sample spare, with two mapped components and four stock locations, is built only
            // when running inside the designer.
            if (IsInDesignMode)
            {
                SparePartDetails = new SparePartDetailViewModel(new SparePartDetail()
                {
                    VesselInventoryName = "O ring",
                    MakerReferenceNumber = "036963",
                    DrawingPosition = "E43",
                    IsCritical = true,
                    IsOperationalCritical = true,
                    IsTechnicalCritical = true,
                    MeasurementUnit = "pc",
                    MappedComponents = new System.Collections.Generic.List<MappedComponentDetail>(){
                        new MappedComponentDetail()
                        {
                            ComponentId = "1",
                            ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Motor"
                        },
                        new MappedComponentDetail()
                        {
                            ComponentId = "2",
                            ComponentName = "Main Engine"
                        }
                    },
                    EstimatedCost = costOne,
                    LastPurchaseCost = costTwo,
                    LastPurchaseDate = new System.DateTime(2017, 3, 23),
                    AverageCost = costThree,
                    ReconciledQuantity = 12,
                    WorkOrderQuantity = 10,
                    ReceivedOrderQuantity = 20,
                    Locations = new System.Collections.Generic.List<VesselInventoryLocation>(){                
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
            }
                }, NavigationContext.DesignContext());
            }
        }
        #endregion Constructors

        #region Overrides

        /// <summary>
        /// Reset data on context change
        /// </summary>
        protected override void Reset()
        {
            if (SparePartDetails != null)
            {
                // The detail model is cleaned up before the property is cleared, and setting null
                // through the property raises a change so the view stops showing the old spare.
                SparePartDetails.Cleanup();
                SparePartDetails = null;
            }
        }

        /// <summary>
        /// Refresh data on context change
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        protected override async Task Refresh(SearchSparePartResponseViewModel entity, CancellationToken token)
        {
            // Stays null when no entity is given, its VivId is blank or the request is cancelled,
            // which leads to the empty fallback below.
            SparePartDetail entityData = null;

            try
            {
                // Without a non-blank VivId there is nothing to look up, so no service call is
                // made.
                if (entity != null && !string.IsNullOrWhiteSpace(entity.VivId))
                {
                    // ConfigureAwait(true) resumes on the captured context, so the assignment to
                    // SparePartDetails below runs there too.
                    entityData = await VMService.DataService.VesselServiceCoreAPI.GetSparePartDetail(entity.VivId, token).ConfigureAwait(true);
                }
            }
            catch (OperationCanceledException) { }

            // After Refresh, SparePartDetails is never null; at worst it is an empty detail model.
            if (entityData != null)
            {
                SparePartDetails = new SparePartDetailViewModel(entityData, NavigationContext);
            }
            else
            {
                // The empty model is used both when no spare is selected and when a request
                // returns nothing or is cancelled.
                SparePartDetails = new SparePartDetailViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Cleanup the object data
        /// </summary>
        public override void Cleanup()
        {
            // Same release as Reset, done before the base cleanup so the child is disposed while
            // this object is still intact.
            if (SparePartDetails != null)
            {
                SparePartDetails.Cleanup();
                SparePartDetails = null;
            }
            base.Cleanup();
        }
        #endregion Overrides

    }
}
