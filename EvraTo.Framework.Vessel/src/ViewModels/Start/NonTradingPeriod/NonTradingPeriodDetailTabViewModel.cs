/*
 * Tab view model that loads the detail of one non-trading period, identified by a vessel id and a
 * VDI id, and exposes it as NonTradingPeriod for binding. Refresh starts GetNonTradingPeriodDetail
 * without awaiting it. That load marks the tab busy, swaps in a fresh cancellation token and calls
 * the core vessel service only when both ids are non-blank. It then assigns a new detail view
 * model, built either from the fetched record or empty. Cleanup releases that child view model
 * before the base cleanup runs.
 */
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Vessel.ViewModels.Start.NonTradingPeriod
{
    public class NonTradingPeriodDetailTabViewModel : TabItemViewModel
    {
        #region :: Properties ::

        /// <summary>
        /// Set only by the main constructor; if either id is blank, no service call is made and the
        /// tab shows an empty detail.
        /// </summary>
        private string _vesselId;
        private string _vdiId;

        private VesselNonTradingPeriodDetailViewModel _nonTradingPeriod;
        public VesselNonTradingPeriodDetailViewModel NonTradingPeriod
        {
            get { return _nonTradingPeriod; }
            // Set stores the new view model and raises change notification, so bindings follow
            // each replacement made by a load.
            set { this.Set(() => NonTradingPeriod, ref _nonTradingPeriod, value); }
        }

        #endregion

        #region :: Constructor & Destructor ::

        /// <summary>
        /// The tab title comes from the DETAILS content key, and the two flags are passed to the
        /// base unchanged.
        /// </summary>
        public NonTradingPeriodDetailTabViewModel(INavigationContext navigationContext, string vesselId, string vdiId)
            : base(navigationContext, EvraToContent.DETAILS.ToString(), true, true)
        {
            _vesselId = vesselId;
            _vdiId = vdiId;
        }

        /// <summary>
        /// Designer-only constructor: outside design mode, NonTradingPeriod stays null until
        /// Refresh runs, because no ids are stored.
        /// </summary>
        public NonTradingPeriodDetailTabViewModel() : base(NavigationContext.DesignContext(), EvraToContent.DETAILS.ToString(), true, true)
        {
            if (this.IsInDesignMode)
            {
                var nContext = NavigationContext.DesignContext();
                this.NonTradingPeriod = new VesselNonTradingPeriodDetailViewModel(new VesselNonTradingPeriodDetail
                {
                    EstimatedStartDate = new System.DateTime(2020, 6, 1),
                    EstimatedEndDate = new System.DateTime(2020, 10, 1),
                    MaxPostponementDays = 120,
                    UpdatedBy = "Jane Doe",
                    UpdatedOn = new System.DateTime(2020, 6, 1)
                }, nContext);

            }
        }

        #endregion

        #region :: Overridden Methods ::

        /// <summary>
        /// The parameter is ignored, and the load task is kept only in a local, so Refresh returns
        /// before the detail arrives.
        /// </summary>
        public override void Refresh(object parameter)
        {
            var refreshTask = GetNonTradingPeriodDetail();
        }

        private async Task GetNonTradingPeriodDetail()
        {
            this.AddIsBusy();

            // Replaces the current cancellation token so that each load runs under its own token,
            // which is handed to the service call.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            VesselNonTradingPeriodDetail detail = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_vdiId))
                {
                    detail = await this.VMService.DataService.VesselServiceCoreAPI.GetNonTradingPeriodForEdit(
                      new Framework.Common.Model.VesselDetails.GetNonTradingPeriodForEditRequest
                      {
                          VesselId = _vesselId,
                          VdiId = _vdiId,
                      }, token);
                }
            }
            catch (System.OperationCanceledException)
            {
                //silent fail
            }
            finally
            {
                // Runs in finally so the busy count stays balanced with AddIsBusy even when the
                // service call throws.
                this.RemoveIsBusy();
            }

            // detail is null when an id is blank, when the request was cancelled or when the
            // service returned nothing. In each case an empty detail view model is assigned.
            if (detail != null)
            {
                NonTradingPeriod = new VesselNonTradingPeriodDetailViewModel(detail, NavigationContext);
            }
            else
            {
                NonTradingPeriod = new VesselNonTradingPeriodDetailViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Releases the child detail view model and drops the reference before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_nonTradingPeriod != null)
            {
                _nonTradingPeriod.Cleanup();
                _nonTradingPeriod = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
