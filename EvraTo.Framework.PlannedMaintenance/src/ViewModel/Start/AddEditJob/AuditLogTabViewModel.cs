/*
 * Shows the audit log entries of one job as a tab. The job id is fixed when the view model is
 * built, and the constructor loads the log straight away through Refresh. Every later refresh
 * replaces the scroll collection with a new one for that same job. Cleanup releases the collection
 * before the base tab cleans up.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Properties;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Windows.Markup;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
    public class AuditLogTabViewModel : TabItemViewModel
    {

        private string _jobId;
        /// <summary>
        /// The job id is stored before Refresh runs because Refresh reads the field, not its
        /// argument.
        /// </summary>
        public AuditLogTabViewModel(INavigationContext navigtionContext, string jobId) :
            base(navigtionContext, "LOGS", true, false)
        {
            _jobId = jobId;
            Refresh(_jobId);
        }
        /// <summary>
        /// Design-time constructor: gives the designer an empty log collection and never queries
        /// data.
        /// </summary>
        public AuditLogTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "LOGS", false)
        {
            AuditLogs = new JobAuditLogDetailScrollCollection();
        }

        private JobAuditLogDetailScrollCollection _auditLogs;
        public JobAuditLogDetailScrollCollection AuditLogs
        {
            get { return _auditLogs; }
            set
            {
                Set(() => AuditLogs, ref _auditLogs, value);
            }
        }


        /// <summary>
        /// A non-null parameter only acts as a trigger: the new collection is always built for the
        /// stored job id, whatever value is passed. A null parameter leaves the current collection
        /// as it is.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                AuditLogs = new JobAuditLogDetailScrollCollection(NavigationContext, _jobId);
                AuditLogs.Refresh();
            }
        }

        /// <summary>
        /// The collection is cleaned and detached before base.Cleanup, so the binding sees a null
        /// list rather than a disposed one.
        /// </summary>
        public override void Cleanup()
        {
            if (AuditLogs != null)
            {
                AuditLogs.Cleanup();
                AuditLogs = null;
            }
            base.Cleanup();
        }
    }
}
