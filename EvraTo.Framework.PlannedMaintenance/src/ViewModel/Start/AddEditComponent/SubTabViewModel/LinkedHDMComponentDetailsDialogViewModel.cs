/*
 * Loads and shows details of one linked HDM component on a vessel: its component hierarchy path,
 * its component details and the vessel header. RefreshAsync takes the vessel and component ids
 * from a navigation parameter, then runs the three loads concurrently while the busy indicator is
 * raised. The two service calls share one cancellation token and treat cancellation or a missing
 * id as no data, setting their property to null. Cleanup releases the child view models and the
 * hierarchy list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using Contract = EvraTo.Contracts.Custom;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    public class LinkedHDMComponentDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region PrivateMembers

        /// <summary>
        /// Both ids are set only by ExtractParameters and persist across refreshes until a new
        /// PMSNavigationParameter replaces them.
        /// </summary>
        private string _vesselId;
        private string _linkedHdmComponentId;
        private HDMComponentDetailsViewModel _linkedHdmComponentDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;

        #endregion

        #region Properties

        public HDMComponentDetailsViewModel LinkedHdmComponentDetails
        {
            get => _linkedHdmComponentDetails;
            set => Set(() => LinkedHdmComponentDetails, ref _linkedHdmComponentDetails, value);
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        /// <summary>
        /// A plain List, so the UI sees a change only when a whole new list is assigned through
        /// this property, which is how GetComponentHierarchyPath updates it.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get => _componentHierarchy;
            set => Set(() => ComponentHierarchy, ref _componentHierarchy, value);
        }

        #endregion

        #region Constructor

        public LinkedHDMComponentDetailsDialogViewModel() : base("HDM Component Details", "HDM Component Details", null)
        {

        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// Fields are nulled directly rather than through the properties, so no change
        /// notifications are raised during teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_linkedHdmComponentDetails != null)
            {
                _linkedHdmComponentDetails.Cleanup();
                _linkedHdmComponentDetails = null;
            }

            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// A null parameter loads nothing; a non-null parameter of another type still triggers the
        /// loads, using the ids from the previous refresh.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            if (parameter != null)
            {
                AddIsBusy();

                try
                {
                    // The token is taken only after the previous one is released, and both service
                    // calls receive this same token.
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = GetCurrentCancellationToken();

                    // CAll Task parallel
                    await Task.WhenAll(
                        GetComponentHierarchyPath(cancelToken),
                        GetHDMComponentDetails(cancelToken),
                        GetVesselHeaderDetail(_vesselId)
                        );
                }
                finally
                {
                    // Runs even if a load throws, so the busy count raised above is always
                    // lowered.
                    RemoveIsBusy();
                }
            }
        }

        private void ExtractParameters(object parameter)
        {
            if (parameter is PMSNavigationParameter pmsNavigationParameter)
            {
                _linkedHdmComponentId = pmsNavigationParameter.ComponentId;
                _vesselId = pmsNavigationParameter.VesselId;
            }
        }

        /// <summary>
        /// A missing id skips the call and leaves the list empty, and cancellation is swallowed
        /// with the same effect, so either case ends with ComponentHierarchy null. Other exceptions
        /// propagate to the Task.WhenAll in RefreshAsync.
        /// </summary>
        private async Task GetComponentHierarchyPath(CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_linkedHdmComponentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(
                        new GetComponentHierarchyRequest()
                        {
                            VesselId = _vesselId,
                            ComponentId = _linkedHdmComponentId,
                            SystemAreaId = null
                        }, cancelToken
                    );
                }

            }
            catch (OperationCanceledException) { }


            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Sorted by Index descending, so responses with Index 0, 1, 2 appear as 2, 1, 0,
                // each wrapped in a view model bound to this NavigationContext.
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>
                    (componentHierarchy.OrderByDescending(sya => sya.Index).Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        /// <summary>
        /// Follows the same pattern as GetComponentHierarchyPath: missing ids or cancellation leave
        /// componentDetail null, which clears LinkedHdmComponentDetails.
        /// </summary>
        private async Task GetHDMComponentDetails(CancellationToken cancelToken)
        {
            Contract.HotelDefectManager.HDMComponentDetails componentDetail = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_linkedHdmComponentId))
                {
                    componentDetail = await VMService.DataService.VesselHDMService.GetHDMComponent(new GetHDMComponentRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _linkedHdmComponentId
                    }, cancelToken);
                }

            }
            catch (OperationCanceledException) { }


            if (componentDetail != null)
            {
                LinkedHdmComponentDetails = new HDMComponentDetailsViewModel(componentDetail, NavigationContext, false);
            }
            else
            {
                LinkedHdmComponentDetails = null;
            }

        }

        /// <summary>
        /// Takes no cancellation token, so cancelling a refresh does not stop this load. The header
        /// view model is created once with this view model's ID and then reused; each call points
        /// it at the given vessel id and reloads it, raising the busy count for its own duration on
        /// top of RefreshAsync's.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                // Initialize vesseldetail
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
    }
}
