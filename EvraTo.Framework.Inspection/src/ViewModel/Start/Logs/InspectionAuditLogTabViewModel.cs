/*
 * Shows the audit log entries of one inspection in a tab. Refresh takes the inspection id from a
 * VesselInspectionItemViewModel parameter, stores it and loads the logs. Selecting the tab reloads
 * them with the stored id. Each load clears the list, marks the tab busy, swaps the shared
 * cancellation token and fills a new collection from the core API result. Cleanup cleans the items
 * and then the collection.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Logs
{
    public class InspectionAuditLogTabViewModel : Common.Module.Patterns.Tabs.TabItemViewModel

    {
        #region Field
        /// <summary>
        /// Written only by Refresh. Until a VesselInspectionItemViewModel arrives it stays null, so
        /// a load triggered by OnSelected skips the API call and leaves the list empty.
        /// </summary>
        private string _inspectionId;
        private SpecialisedObservableCollection<InspectionAuditLogLight> _auditLogsList;
        #endregion
        #region Properties
        public SpecialisedObservableCollection<InspectionAuditLogLight> AuditLogsList
        {
            get { return _auditLogsList; }
            set { Set(() => AuditLogsList, ref _auditLogsList, value); }
        }
        #endregion
        public InspectionAuditLogTabViewModel(INavigationContext context) : base(context, "LOGS")
        {
        }

        public InspectionAuditLogTabViewModel() : base(NavigationContext.DesignContext(), "")
        {
            if (IsInDesignMode)
            {
            }
        }

        protected override void OnSelected()
        {
            CallGetAuditLogs(_inspectionId);
            
            base.OnSelected();
        }

        public override void Refresh(object parameter)
        {
            var item = parameter as VesselInspectionItemViewModel;
            if(item != null)
            {
                _inspectionId = item.Entity.InspectionId;
                CallGetAuditLogs(_inspectionId);
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Declared async void, so OnSelected and Refresh continue without waiting. AddIsBusy and
        /// RemoveIsBusy bracket the whole call.
        /// </summary>
        private async void CallGetAuditLogs(string inspectionId)
        {
            // Cleared first so the previous inspection's logs are not shown while the new request
            // runs.
            AuditLogsList = null;
            AddIsBusy();

            // Swaps the shared token so the newest call owns the current one. A cancelled request
            // ends in the OperationCanceledException caught below.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                if (!string.IsNullOrWhiteSpace(inspectionId))
                {
                    var logsList = await VMService.DataService.VesselServiceCoreAPI.GetInspectionAuditLogsByInspectionId(inspectionId, cancelToken);
                    // A null result leaves AuditLogsList null, as it was set at the start.
                    if(logsList != null)
                    {
                        AuditLogsList = new SpecialisedObservableCollection<InspectionAuditLogLight>(logsList);
                    }
                    
                }
            }
            catch (OperationCanceledException)
            {
            }
            // Reached after success, a blank id, a null result or cancellation, balancing the
            // AddIsBusy call above.
            RemoveIsBusy();
        }

        public override void Cleanup()
        {
            if(AuditLogsList != null)
            {
                // The items are cleaned before the collection itself. The property is then nulled
                // through its setter, so bindings get a change notification.
                AuditLogsList.CleanupItems();
                AuditLogsList.Cleanup();
                AuditLogsList = null;
            }
            base.Cleanup();
        }
    }
}
