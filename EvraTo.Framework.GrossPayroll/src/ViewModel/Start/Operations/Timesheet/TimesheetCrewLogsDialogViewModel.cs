/*
 * Shows the payroll audit log for one crew member in a dialog. Refresh unpacks a dictionary of
 * crew details, the audited table and two source ids, picks the id that matches the table and
 * hands it to GetAuditLog, which queries the gross payroll service and replaces LogList with
 * wrapped entries. The crew header properties are only set for display. TableName is the state
 * shared by Refresh and GetAuditLog, so it is assigned before the fetch starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Operations.Timesheet
{
    public class TimesheetCrewLogsDialogViewModel : BaseNavigationViewModel
    {
        #region Properties       
        /// <summary>
        /// Replaced as a whole on each successful fetch rather than edited in place, so a load
        /// reaches bindings through a single property assignment.
        /// </summary>
        private SpecialisedObservableCollection<PayrollAuditLogResponseViewModel> _logList;

        public SpecialisedObservableCollection<PayrollAuditLogResponseViewModel> LogList
        {
            get
            {
                return this._logList;
            }
            set
            {
                this.Set(() => this.LogList, ref this._logList, value);
            }
        }

        /// <summary>
        /// Selects the audit table sent with the request and which of the two ids Refresh passes
        /// on; it keeps its previous value when Refresh gets no parameter.
        /// </summary>
        private AuditLogTableName _tableName;

        public AuditLogTableName TableName
        {
            get
            {
                return this._tableName;
            }
            set
            {
                this.Set(() => TableName, ref this._tableName, value);
            }
        }
        #endregion

        #region Binding Properties
        private string _crewId;

        public string CrewId
        {
            get
            {
                return _crewId;
            }
            set
            {
                Set(() => CrewId, ref _crewId, value);
            }
        }

        private string _crewFirstName;

        public string CrewFirstName
        {
            get
            {
                return _crewFirstName;
            }
            set
            {
                Set(() => CrewFirstName, ref _crewFirstName, value);
            }
        }

        private string _crewMiddleName;

        public string CrewMiddleName
        {
            get
            {
                return _crewMiddleName;
            }
            set
            {
                Set(() => CrewMiddleName, ref _crewMiddleName, value);
            }
        }

        private string _crewLastName;

        public string CrewLastName
        {
            get
            {
                return _crewLastName;
            }
            set
            {
                Set(() => CrewLastName, ref _crewLastName, value);
            }
        }

        private string _rank;

        public string Rank
        {
            get
            {
                return _rank;
            }
            set
            {
                Set(() => Rank, ref _rank, value);
            }
        }

        private string _payRollPeriodDate;

        public string PayRollPeriodDate
        {
            get
            {
                return _payRollPeriodDate;
            }
            set
            {
                Set(() => PayRollPeriodDate, ref _payRollPeriodDate, value);
            }
        }

        #endregion

        #region Constructor
        public TimesheetCrewLogsDialogViewModel()
            : base("Crew Logs", "Crew Logs", null)
        {
        }
        #region Methods

        /// <summary>
        /// Gets the audit log.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        private async void GetAuditLog(string identifier)
        {
            // A null or blank id skips the request, leaving LogList and the busy state unchanged;
            // this is the path taken when Refresh receives no parameter or an empty PCDId.
            if (!string.IsNullOrWhiteSpace(identifier))
            {
                try
                {
                    // The previous token is released before a new one is created, and only the new
                    // token is handed to the service call below.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // Busy is raised inside the try, so the finally block balances it with
                    // RemoveIsBusy whether the call succeeds, is cancelled or throws.
                    AddIsBusy();

                    var request = new PayrollAuditLogByIdRequest();
                    request.SourceId = identifier;
                    // The enum is sent as the key produced by GetKeyValue, not as the enum value
                    // itself.
                    request.TableName = TableName.GetKeyValue();

                    var logs = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollAuditLogById(request, token);

                    // A null response leaves the current LogList in place; otherwise every
                    // returned entry is wrapped with the navigation context and the list is
                    // swapped in one assignment.
                    if (logs != null)
                        LogList = new SpecialisedObservableCollection<PayrollAuditLogResponseViewModel>(logs.Select(l => new PayrollAuditLogResponseViewModel(l, NavigationContext)).ToList());
                }
                catch (OperationCanceledException)
                {
                    //Do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        #endregion Methods
        #endregion

        #region BaseViewModel events
        protected override void Refresh(object parameter)
        {
            // Both ids stay null when no parameter is given, which makes GetAuditLog return
            // without a request.
            string ptsId = null;
            string pcdId = null;

            if (parameter != null)
            {
                var dic = parameter as Dictionary<string, object>;

                // Every key read through the indexer must be present and spelled exactly as
                // written here; only PCDId is checked before it is read.
                this.CrewId = dic["CrweId"] as string;
                ptsId = dic["PTSId"] as string;
                // A missing PCDId becomes an empty string, which GetAuditLog treats as blank.
                pcdId = dic.ContainsKey("PCDId") ? (string)dic["PCDId"] : string.Empty;
                this.CrewFirstName = dic["CrewFirstName"] as string;
                this.CrewLastName = dic["CrewSurName"] as string;
                this.CrewMiddleName = dic["CrewMiddleName"] as string;
                this.Rank = dic["RankDescription"] as string;
                this.PayRollPeriodDate = dic["PayRollPeriodDate"] as string;

                // A null TableName entry falls back to the timesheet staging table; any other
                // value must be an AuditLogTableName or the cast throws.
                TableName = dic["TableName"] != null ? (AuditLogTableName)dic["TableName"] : AuditLogTableName.PayrollTimesheetStaging;
            }

            // Example: with TableName PayrollTimesheetStaging and PTSId "A1" the fetch uses "A1";
            // for any other table it uses pcdId instead.
            GetAuditLog(TableName == AuditLogTableName.PayrollTimesheetStaging ? ptsId : pcdId);
        }

        public override void Cleanup()
        {
            // The null check covers a dialog closed before any fetch filled the list; the
            // collection's own Cleanup runs before the reference is dropped.
            if (LogList != null)
            {
                LogList.Cleanup();
                LogList = null;
            }
        }
        #endregion
    }
}
