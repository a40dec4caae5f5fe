/*
 * Backs the LOGS tab of the user add/edit screen, which exposes a paged audit-log collection for
 * the user being edited. The runtime constructor builds and immediately refreshes that collection
 * only when a user id is given. For a user without an id, AuditLogs stays null and the view has
 * nothing to bind. The parameterless constructor fills in one sample entry for the designer, and
 * Cleanup releases the collection.
 */
using System;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Security;

namespace EvraTo.Framework.Security.ViewModel.AddEditUser
{
    public class AddEditUserLogsTabViewModel : TabItemViewModel
    {
        private string _userId;
        private AddEditUserLogsScrollCollectionViewModel _auditLogs;

        public AddEditUserLogsScrollCollectionViewModel AuditLogs
        {
            get { return _auditLogs; }
            set { Set(() => this.AuditLogs, ref _auditLogs, value); }
        }

        public AddEditUserLogsTabViewModel(INavigationContext navigationContext, string userId)
            : base(navigationContext, "LOGS", true)
        {
            this._userId = userId;

            // Blank or whitespace ids skip loading entirely, since there is no user id to filter
            // the logs by.
            if (!string.IsNullOrWhiteSpace(this._userId))
            {
                this.AuditLogs = new AddEditUserLogsScrollCollectionViewModel(this.NavigationContext, this._userId);
                this.AuditLogs.Refresh();
            }
        }

        public AddEditUserLogsTabViewModel()
            : base(NavigationContext.DesignContext(), "LOGS")
        {
            // Sample data is added only in the designer; at runtime this constructor leaves
            // AuditLogs null.
            if (this.IsInDesignMode)
            {
                this.AuditLogs = new AddEditUserLogsScrollCollectionViewModel(NavigationContext.DesignContext(), "");
                this.AuditLogs.Add(new UserAuditEventLogViewModel(new UserAuditEventLog
                {
                    LogDateLocal = Convert.ToDateTime("2019-01-01"),
                    LogDateUTC = Convert.ToDateTime("2019-01-01"),
                    Event = "User updated",
                    Description = "Department updated",
                    NewValue = "Account",
                    OldValue = "All Ship",
                    UserName = "Alex Sample",
                    UserRole = "Buyer"
                }, this.NavigationContext));
            }
        }

        public override void Cleanup()
        {
            // The collection is cleaned up and dropped before the base cleanup; the null check
            // covers tabs created without a user id.
            if (this.AuditLogs != null)
            {
                this.AuditLogs.Cleanup();
                this.AuditLogs = null;
            }

            base.Cleanup();
        }
    }
}
