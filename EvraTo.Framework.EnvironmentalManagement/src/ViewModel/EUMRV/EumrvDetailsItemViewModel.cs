/*
 * Shows the detail pane for one EU MRV search result and picks a view by the result's status. The
 * constructor builds one completed-detail and one pending-detail sub-view, and these are reused on
 * every refresh. Refresh empties Details, copies the vessel id and date range from the parameter,
 * then refreshes the sub-view that matches the status and exposes it through Details. A changed
 * VesselId starts a background load of the vessel header into VesselHeaderDetail. Cleanup tears
 * down the header and both sub-views.
 */
#region Using Directives

using GalaSoft.MvvmLight.CommandWpf;

using System;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.SubViewModel;

#endregion

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV
{
    public class EumrvDetailsItemViewModel : DetailViewModel<EumrvDetailSearchResponseViewModel>
    {
        private EumrvCompleteDetailsViewModel _completeDetailView;
        private EumrvPendingDetailsViewModel _pendingDetailView;

        #region Constructors

        public EumrvDetailsItemViewModel(INavigationContext context)
            : base(context)
        {
            // Both sub-views are created once here and only refreshed later, so their state lives
            // as long as this item.
            _completeDetailView = new EumrvCompleteDetailsViewModel(context);
            _pendingDetailView = new EumrvPendingDetailsViewModel(NavigationContext);
        }

        public EumrvDetailsItemViewModel() : base(NavigationContext.DesignContext())
        {
            // This code is only used when in design mode.
            if (IsInDesignMode)
            {
                INavigationContext ctxt = NavigationContext.DesignContext();
                FromDate = new DateTime(2011, 12, 06);
                ToDate = new DateTime(2014, 1, 16);

                // Gives the designer a completed-details view to render; none of the runtime
                // sub-views exist in this constructor.
                Details = new EumrvCompleteDetailsViewModel();
            }
        }

        #endregion

        #region Variables

        private string _vesselId;
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                // Set returns false for an unchanged id. Refreshing with another result for the
                // same vessel, such as switching pivot items, does not reload the header.
                if (Set(() => VesselId, ref _vesselId, value))
                {
                    OnVesselIdChanged();
                }
            }
        }

        private object _details;
        /// <summary>
        /// Details is untyped and holds the completed view, the pending view, or null when no
        /// status matched.
        /// </summary>
        public object Details
        {
            get { return _details; }
            set { Set(() => Details, ref _details, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private DateTime _fromDate;
        public DateTime FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        private DateTime _toDate;
        public DateTime ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="parameter"></param>
        public override void Refresh(object parameter)
        {
            //called when switch the pivot item in same vessel -> clean group
            if (Details != null && Details is EumrvPendingDetailsViewModel)
            {
                (this.Details as EumrvPendingDetailsViewModel).CleanupGroupDescriptor();
            }

            //empty the details object
            Details = null;
            //set all the parameters required
            SetParameters(parameter);

            //if parameter is EumrvDetailSearchResponse, set all the parameters for details pages
            if (parameter is EumrvDetailSearchResponseViewModel && parameter != null)
            {
                // By this point SetParameters may already have started a header load for a new
                // vessel, running alongside the sub-view refresh below.
                EumrvDetailSearchResponseViewModel response = parameter as EumrvDetailSearchResponseViewModel;
                //if status is completed, assign the parameter and refresh the complete detail view model
                if (response.StatusEnum != null && response.StatusEnum.Value == EUMRVStatus.Completed && _completeDetailView != null)
                {
                    // For example, a response whose StatusEnum is Completed refreshes the
                    // completed view with the same response object and shows it. A null
                    // StatusEnum, any other status, or a view already removed by Cleanup leaves
                    // Details null.
                    _completeDetailView.Refresh(parameter);
                    Details = _completeDetailView;
                }
                else if (response.StatusEnum != null && response.StatusEnum.Value == EUMRVStatus.Pending && _pendingDetailView != null)
                {
                    // The pending branch is only reached when the status is not Completed, so at
                    // most one sub-view is shown.
                    _pendingDetailView.Refresh(parameter);
                    Details = _pendingDetailView;
                }
            }

            // The base refresh runs last, after Details has been chosen.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Parameters of any other type leave the previous vessel id and dates in place.
        /// </summary>
        private void SetParameters(object parameter)
        {
            //parameter is only EumrvDetailSearchResponse
            if (parameter is EumrvDetailSearchResponseViewModel)
            {
                EumrvDetailSearchResponseViewModel searchResponse = parameter as EumrvDetailSearchResponseViewModel;
                VesselId = searchResponse.VesselId;
                FromDate = searchResponse.FromDate;
                ToDate = searchResponse.ToDate;
            }
        }

        /// <summary>
        /// The header view model is created on first use and reused afterwards; each call only
        /// swaps its VesselId and refreshes it.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, this.ID);
            }
            VesselHeaderDetail.VesselId = vesselId;

            // The busy state spans the header refresh, so the page shows as busy until the vessel
            // header has loaded.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private void OnVesselIdChanged()
        {
            // Started without awaiting so the VesselId setter returns immediately.
            Task task = GetVesselHeaderDetail(_vesselId);
        }

        /// <summary>
        /// Each child is cleaned and then nulled. A later Refresh then finds no sub-view and leaves
        /// Details null.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_pendingDetailView != null)
            {
                _pendingDetailView.Cleanup();
                _pendingDetailView = null;
            }

            if (_completeDetailView != null)
            {
                _completeDetailView.Cleanup();
                _completeDetailView = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
