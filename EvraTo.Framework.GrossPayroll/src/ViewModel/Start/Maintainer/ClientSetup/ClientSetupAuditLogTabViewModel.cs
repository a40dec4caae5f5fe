/*
 * Shows the audit log for one client setup record inside a tab labelled "LOGS". Each Refresh whose
 * parameter carries a client identifier starts a background fetch of that identifier's log entries
 * and publishes them through LogList. Cleanup empties and drops the list.
 */
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared;
using System;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    /// <summary>
    /// This class is used to show the client setup audit log tab
    /// </summary>
    public class ClientSetupAuditLogTabViewModel : TabItemViewModel<ClientSetUpResponseViewModel>
    {
        private List<PayrollAuditLogResponse> _logList;
        public List<PayrollAuditLogResponse> LogList
        {
            get => _logList;
            set => Set<List<PayrollAuditLogResponse>>(() => LogList, ref _logList, value);
        }

        public ClientSetupAuditLogTabViewModel(INavigationContext navigationContext)
     : base(navigationContext, "LOGS", false)
        {
        }

        /// <summary>
        /// The fetch is started without waiting, so base.Refresh runs before the log arrives. A
        /// null parameter or a blank identifier keeps the previous LogList.
        /// </summary>
        public override void Refresh(ClientSetUpResponseViewModel parameter)
        {
            if ((parameter != null) && !string.IsNullOrWhiteSpace(parameter.ClientIdentifier))
            {
                GetAuditLog(parameter.ClientIdentifier);
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Being async void and called from Refresh without awaiting, the caller sees neither its
        /// completion nor its exceptions.
        /// </summary>
        private async void GetAuditLog(string cliId)
        {
            if (!string.IsNullOrWhiteSpace(cliId))
            {
                try
                {
                    // The previous token is released and a fresh one is created for each fetch, so
                    // every call runs with its own token.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    AddIsBusy();                   
                    PayrollAuditLogByIdRequest request = new PayrollAuditLogByIdRequest();
                    request.SourceId = cliId;
                    // A fixed table key sent along with the client identifier to choose which
                    // audit records are returned.
                    request.TableName = "GLAS00000063";
                    // A cancelled call leaves LogList as it was; the busy state is removed in
                    // finally either way.
                    LogList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollAuditLogById(request, token);                    
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); };
            }
        }
        /// <summary>
        /// Clears and nulls the backing field directly, so no property change is raised before base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_logList != null)
            {
                _logList.Clear();
                _logList = null;
            }
            base.Cleanup();
        }
    }
}
