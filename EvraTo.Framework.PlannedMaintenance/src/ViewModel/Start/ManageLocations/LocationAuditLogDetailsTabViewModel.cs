/*
 * A tab labelled "LOGS" that hosts the location audit-log list. Refresh(parameter) takes a vessel
 * id and builds a fresh collection for it. A bool message sent through the default Messenger with
 * the parent id as its token reloads the existing list. Cleanup unregisters that message and
 * cleans up the list.
 */
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ManageLocations
{
    public class LocationAuditLogDetailsTabViewModel : TabItemViewModel
    {
        string _vesselId;
        string _parentId;
        LocationAuditLogDetailScrollCollection _auditLogList;
        public LocationAuditLogDetailScrollCollection AuditLogList
        {
            get
            {
                return _auditLogList;
            }
            set
            {
                Set(() => AuditLogList, ref _auditLogList, value);
            }
        }

        /// <summary>
        /// Registers with the parent id as the token, so only messages sent with that same token
        /// reach this tab. The bool payload is ignored.
        /// </summary>
        public LocationAuditLogDetailsTabViewModel(INavigationContext context, string id) : base(context, "LOGS", true, true)
        {
            _parentId = id;
            Messenger.Default.Register<bool>(this, _parentId, RefreshLogsDetails);
        }

        public LocationAuditLogDetailsTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "LOGS", false, true)
        {
            if (IsInDesignMode)
            {
                AuditLogList = new LocationAuditLogDetailScrollCollection();

            }
        }

        /// <summary>
        /// Does nothing until Refresh(parameter) has created a list, because AuditLogList is null
        /// before then.
        /// </summary>
        private void RefreshLogsDetails(bool obj)
        {
            if (AuditLogList != null)
            {
                AuditLogList.Refresh();
            }
        }

        /// <summary>
        /// A null parameter leaves the current list untouched. A non-string parameter gives a null
        /// vessel id, and that collection then returns only empty pages. The new collection is
        /// assigned through the property setter, so bound views switch to it.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if(parameter != null)
            {
                _vesselId = parameter as string;
                AuditLogList = new LocationAuditLogDetailScrollCollection(NavigationContext, _vesselId);
                AuditLogList.Refresh();
            }
        }

        public override void Cleanup()
        {
            // Uses the same token and handler as the constructor's registration, which this call
            // needs in order to match it.
            Messenger.Default.Unregister<bool>(this, _parentId, RefreshLogsDetails);

            if(_auditLogList != null)
            {
                _auditLogList.Cleanup();
                _auditLogList = null;
            }

            base.Cleanup();
        }
    }
}
