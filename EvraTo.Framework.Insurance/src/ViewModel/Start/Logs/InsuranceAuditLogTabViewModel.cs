/*
 * Shows the audit log of one insurance claim as a tab. Refresh takes a claim view model, keeps its
 * id and loads the logs; selecting the tab loads them again with the stored id. Each load first
 * empties the list, marks the tab busy and swaps in a fresh cancellation token. It then fetches
 * the logs by claim id and wraps any result in a new collection. Cleanup releases the items, the
 * collection and the reference before the base cleanup runs.
 */
using System;
using EvraTo.Contracts.Custom.Insurance;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Logs
{
  public  class InsuranceAuditLogTabViewModel : TabItemViewModel
    {
        #region variables
        private string _claimId;
        private SpecialisedObservableCollection<InsuranceClaimLogs> _auditLogsList;
        #endregion
        #region properties
        public SpecialisedObservableCollection<InsuranceClaimLogs> AuditLogsList
        {
            get { return _auditLogsList; }
            set { Set(() => AuditLogsList, ref _auditLogsList, value); }
        }
        #endregion
        #region public methods
        public InsuranceAuditLogTabViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : base(context, "LOGS", false) { }
        public InsuranceAuditLogTabViewModel() : base(NavigationContext.DesignContext(), "", false)
        {
            if (IsInDesignMode)
            {
              

            }
        }
        protected override void OnSelected()
        {
            // Before any Refresh has supplied a claim, _claimId is null, so this only empties the
            // list and toggles the busy marker.
            CallGetAuditLogs(_claimId);
            base.OnSelected();
        }
        public override void Refresh(object parameter)
        {
            // Any other parameter type keeps the previous claim id and triggers no reload, but
            // base.Refresh still runs.
            var parm = parameter as InsuranceClaimViewModel;
            if (parm != null)
            {
                _claimId = parm.Entity.Id;
                CallGetAuditLogs(_claimId);
            }
          
         

            base.Refresh(parameter);
        }
        #endregion
        #region private methods
        /// <summary>
        /// Async void: callers do not wait, and a failed load leaves the list empty.
        /// </summary>
        private async void CallGetAuditLogs(string inspectionId)
        {

            // The list is emptied first, so stale logs from an earlier claim never show while
            // loading. It stays empty if the call is cancelled, fails or returns null.
            AuditLogsList = null;

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // Each load swaps the current cancellation token for a new one before the request is
            // sent.
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // A null, empty or blank id skips the request and leaves the list empty.
                if (!string.IsNullOrWhiteSpace(inspectionId))
                {
                    // The request reads the _claimId field rather than the parameter. Both callers
                    // pass that same field, so the two values match.
                    var logsList = await VMService.DataService.VesselServiceCoreAPI.GetInsuranceClaimLogsByClaimId(_claimId, cancelToken);
                    if (logsList != null)
                    {
                        AuditLogsList = new SpecialisedObservableCollection<InsuranceClaimLogs>(logsList);

                    }
                }
            }
            catch (OperationCanceledException) { }
            catch (Exception) { }
            finally
            {
                // In a finally block, so the busy marker is always removed.
                RemoveIsBusy();
            }
        }
        public override void Cleanup()
        {
            if (AuditLogsList != null)
            {
             
                // Items are cleaned before the collection itself, and the property is then set to
                // null.
                AuditLogsList.CleanupItems();
                AuditLogsList.Cleanup();
                AuditLogsList = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
