/*
 * Loads the audit log entries of one vessel insurance record into a tab and offers a print command
 * whose availability depends on the list. Refresh takes the selected preview and passes its PviId
 * to GetAuditLogListAsync. That method fetches the entries from the maintainer service, wraps each
 * one in a detail view model, replaces AuditLogsList and re-evaluates PrintCommand. Cleanup
 * releases the list before the base cleanup runs.
 */
#region Usings

using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;

using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using System;
using Telerik.Windows.Documents.Spreadsheet.Model;

using System.Windows;

using System.Collections.Generic;
using EvraTo.Framework.Insurance;
using System.Windows.Media.Converters;
using EvraTo.Framework.Common.Helpers;



#endregion

namespace EvraTo.Framework.Insurance.ViewModel.Start.InsuranceMaintainer
{
    public class InsuranceMaintainerAuditLogsTabViewModel :
        TabItemViewModel<InsuranceMaintainerPreviewViewModel>
    {
        #region Private variables

        private SpecialisedObservableCollection<VesselInsuranceAuditLogDetailViewModel> _auditLogsList;

        private RelayCommand _printCommand = null;

        #endregion

        #region Properties

        public SpecialisedObservableCollection<VesselInsuranceAuditLogDetailViewModel> AuditLogsList
        {
            get => _auditLogsList;
            set
            {
                Set(() => AuditLogsList, ref _auditLogsList, value);
            }
        }

        #endregion

        #region Commands

        public RelayCommand PrintCommand
        {
            get
            {
                // Created on first read and then reused. Its CanExecute result changes only when
                // RaiseCanExecuteChanged is called after a load.
                return _printCommand ?? (_printCommand = new RelayCommand(PrintLogs, CanPrintLogs));
            }
        }

        #endregion

        #region Constructors

        public InsuranceMaintainerAuditLogsTabViewModel(INavigationContext context)
            : base(context, "LOGS", includeDetailsTab: false)
        {
        }

        public InsuranceMaintainerAuditLogsTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "LOGS", includeDetailsTab: false)
        {
        }

        #endregion

        #region Private methods

        #region Refresh

        /// <summary>
        /// Because this is async void, callers cannot await it, and the base refresh runs only
        /// after the load finishes. A null parameter skips the load and leaves the current list in
        /// place.
        /// </summary>
        public override async void Refresh(InsuranceMaintainerPreviewViewModel parameter)
        {
            if (parameter != null)
            {
                await GetAuditLogListAsync(parameter.PviId);
            }
            base.Refresh(parameter);
        }

        public async Task GetAuditLogListAsync(string vesselInsuranceId)
        {
            List<VesselInsuranceAuditLogDetail> result = null;
            // The current token is released and a new one created, so this load runs under its own
            // token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();

            // A cancelled request is swallowed and leaves result null. The busy marker added above
            // is removed on every path through finally.
            try
            {
                result = await VMService.DataService.MaintainerService.GetInsuranceAuditLogsById(vesselInsuranceId, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // When the call was cancelled or returned null, the previous list is kept rather than
            // cleared.
            if (result != null)
            {
                AuditLogsList = new SpecialisedObservableCollection<VesselInsuranceAuditLogDetailViewModel>(result.Select(x => new VesselInsuranceAuditLogDetailViewModel(x,NavigationContext)));
                RaiseCommandChanges();
            }
        }

        #endregion

        #region Utilities

        #region Raise command changes

        private void RaiseCommandChanges()
        {
            if (PrintCommand != null) PrintCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region Print Logs

        private bool CanPrintLogs()
        {
            // Printing is enabled only for a non-null, non-empty list. For example, a load that
            // returns 0 entries leaves the command disabled.
            return AuditLogsList !=null && AuditLogsList.Any();
        }

        private void PrintLogs()
        {
            
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // The collection is cleaned up and the field is nulled directly, bypassing the setter,
            // so no change notification is raised during teardown.
            if (_auditLogsList != null)
            {
                _auditLogsList.Cleanup();
                _auditLogsList = null;
            }
            base.Cleanup();
        }

        #endregion
        #endregion

        #endregion
    }
}
