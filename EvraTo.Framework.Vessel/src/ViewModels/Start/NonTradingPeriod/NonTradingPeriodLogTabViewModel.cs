/*
 * Tab view model that lists the audit log entries of one non-trading period. The entries are
 * requested by vessel id, with the VDI id as ReferenceId, and limited to the NonTradingPeriod
 * audit source. Refresh starts GetNonTradingPeriodLogs without awaiting it. That method marks the
 * tab busy, swaps the cancellation token, calls the core vessel service and then replaces
 * NonTradingPeriodLogs with a new collection. The collection holds the wrapped entries, or is
 * empty when the call was cancelled or returned null. Cleanup releases that collection before the
 * base.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.NonTradingPeriod
{
    public class NonTradingPeriodLogTabViewModel : TabItemViewModel
    {
        #region :: Properties ::

        /// <summary>
        /// Unlike the detail tab, blank ids are not checked, so the request is sent whatever these
        /// hold.
        /// </summary>
        private string _vesselId;
        private string _vdiId;

        /// <summary>
        /// Replaced as a whole on every load rather than changed in place, so bindings react
        /// through the property change.
        /// </summary>
        private SpecialisedObservableCollection<VesselAuditLogDetailViewModel> _nonTradingPeriodLogs;
        public SpecialisedObservableCollection<VesselAuditLogDetailViewModel> NonTradingPeriodLogs
        {
            get => _nonTradingPeriodLogs;
            set => Set(() => NonTradingPeriodLogs, ref _nonTradingPeriodLogs, value);
        }

        #endregion

        #region :: Constructor & Destructor ::

        /// <summary>
        /// The tab title comes from the LOGS content key.
        /// </summary>
        public NonTradingPeriodLogTabViewModel(INavigationContext navigationContext, string vesselId, string vdiId)
            : base(navigationContext, EvraToContent.LOGS.ToString(), true, true)
        {
            _vesselId = vesselId;
            _vdiId = vdiId;
        }

        /// <summary>
        /// Designer-only constructor that fills one sample log entry; outside design mode the
        /// collection stays null until Refresh.
        /// </summary>
        public NonTradingPeriodLogTabViewModel() : base(NavigationContext.DesignContext(), EvraToContent.LOGS.ToString(), true, true)
        {
            if (this.IsInDesignMode)
            {
                var nContext = NavigationContext.DesignContext();
                var logs = new System.Collections.Generic.List<VesselAuditLogDetailViewModel>
                {
                    new VesselAuditLogDetailViewModel(
                        new VesselAuditLogDetail
                        {
                            LogDateLocal = new System.DateTime(2020, 6, 18),
                            LogDateUTC= new System.DateTime(2020, 6, 18),
                            Event = "Vessel Name: Ocean Star",
                            Action = "Non Trading Period Added",
                            UserName = "John Smith",
                            UserRole = "Superintendent"
                        }, nContext)
                };
                NonTradingPeriodLogs = new SpecialisedObservableCollection<VesselAuditLogDetailViewModel>(nContext, logs);
            }

        }

        #endregion

        #region :: Overridden Methods ::

        public override void Refresh(object parameter)
        {
            var refreshTask = GetNonTradingPeriodLogs();
        }

        private async Task GetNonTradingPeriodLogs()
        {
            this.AddIsBusy();

            // Each load gets a fresh cancellation token, which is passed to the audit log request.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            System.Collections.Generic.List<VesselAuditLogDetail> data = null;

            var request = new VesselAuditLogRequest
            {
                VesselId = _vesselId,
                ReferenceId = _vdiId,
                SourceTypeId = EnumsHelper.GetKeyValue(VesselAuditLogSource.NonTradingPeriod),
            };

            try
            {
                data = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselAuditLogDetail(request, token);
            }
            catch (System.OperationCanceledException)
            {
                //silent fail
            }
            finally
            {
                // Runs in finally so the busy count is restored even if the service call throws.
                this.RemoveIsBusy();
            }

            // A non-null but empty list also gives an empty collection; the branches differ only
            // in which collection constructor is used.
            if (data != null)
            {
                this.NonTradingPeriodLogs = new SpecialisedObservableCollection<VesselAuditLogDetailViewModel>(data.Select(x => new VesselAuditLogDetailViewModel(x, this.NavigationContext)));
            }
            else
            {
                this.NonTradingPeriodLogs = new SpecialisedObservableCollection<VesselAuditLogDetailViewModel>(this.NavigationContext);
            }
        }

        /// <summary>
        /// Releases the log collection and drops the reference before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_nonTradingPeriodLogs != null)
            {
                _nonTradingPeriodLogs.Cleanup();
                _nonTradingPeriodLogs = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
