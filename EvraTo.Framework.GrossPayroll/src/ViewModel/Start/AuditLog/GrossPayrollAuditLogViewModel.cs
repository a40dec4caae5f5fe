/*
 * Shows the audit-log entries for either a vessel-level payroll header or one crew member's manual
 * payroll posting. Refresh unpacks a string-keyed dictionary into the bound display properties and
 * sets the title from the IsVessel flag. It then calls GetAuditLog, which uses the same flag to
 * choose the request's source id and table name, and replaces LogList with wrapped responses.
 * Cleanup empties and drops the list before the base cleanup runs.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.AuditLog {
    public class GrossPayrollAuditLogViewModel : BaseNavigationViewModel {
        #region Variables

        private SpecialisedObservableCollection<PayrollAuditLogResponseViewModel> _logList = null;
        private string _crewLastName;
        private string _crewFirstName;
        private string _crewMiddleName;
        private string _crewId;
        private string _rank;
        private string _department;
        private string _vesselName;
        private string _payName;
        /// <summary>
        /// Switches between vessel and crew mode. Refresh and GetAuditLog both read it, so it must
        /// be assigned before GetAuditLog builds its request.
        /// </summary>
        private bool _isVessel;

        #endregion Variables

        #region Properties

        public SpecialisedObservableCollection<PayrollAuditLogResponseViewModel> LogList {
            get { return _logList; }
            set { Set(() => LogList, ref _logList, value); }
        }

        public string CrewLastName {
            get { return _crewLastName; }
            set { Set(() => CrewLastName, ref _crewLastName, value); }
        }

        public string CrewFirstName {
            get { return _crewFirstName; }
            set { Set(() => CrewFirstName, ref _crewFirstName, value); }
        }

        public string CrewMiddleName {
            get { return _crewMiddleName; }
            set { Set(() => CrewMiddleName, ref _crewMiddleName, value); }
        }

        public string CrewId {
            get { return _crewId; }
            set { Set(() => CrewId, ref _crewId, value); }
        }

        public string Rank {
            get { return _rank; }
            set { Set(() => Rank, ref _rank, value); }
        }

        public string Department {
            get { return _department; }
            set { Set(() => Department, ref _department, value); }
        }

        public string VesselName {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public string PayName {
            get { return _payName; }
            set { Set(() => PayName, ref _payName, value); }
        }

        public bool IsVessel {
            get { return _isVessel; }
            set { Set(() => IsVessel, ref _isVessel, value); }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// The base is given empty title values; Title is assigned later in Refresh, once the mode
        /// is known.
        /// </summary>
        public GrossPayrollAuditLogViewModel() : base(string.Empty, string.Empty, null) {
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// The parameter is expected to be a Dictionary&lt;string, object&gt;. The keys IsVessel,
        /// PayName and PayId are always read. The crew keys are read only in crew mode, and
        /// VesselName only in vessel mode. A null parameter does nothing.
        /// </summary>
        protected override void Refresh(object parameter) {
            if (parameter != null) {
                string ppcId = null;
                var parameterDictionary = parameter as System.Collections.Generic.Dictionary<string, object>;
                bool? isVessel = parameterDictionary["IsVessel"] as bool?;
                PayName = parameterDictionary["PayName"] as string;
                var payId = parameterDictionary["PayId"] as string;
                // If the IsVessel entry is not a bool, the property keeps the value from the
                // previous refresh rather than resetting to false.
                if (isVessel.HasValue) {
                    IsVessel = isVessel.Value;
                }

                if (IsVessel) {
                    VesselName = parameterDictionary["VesselName"] as string;
                    Title = "Client Audit Log";
                } else {
                    CrewId = parameterDictionary["CrweId"] as string;
                    ppcId = parameterDictionary["PpcId"] as string;
                    CrewFirstName = parameterDictionary["CrewFirstName"] as string;
                    CrewLastName = parameterDictionary["CrewSurName"] as string;
                    CrewMiddleName = parameterDictionary["CrewMiddleName"] as string;
                    Rank = parameterDictionary["RankDescription"] as string;
                    Department = parameterDictionary["Department"] as string;
                    Title = "Crew Audit Log";
                }
                // In vessel mode ppcId is still null, and payId is used instead. GetAuditLog picks
                // between them, so both are always passed.
                GetAuditLog(ppcId, payId);
            }
        }

        /// <summary>
        /// Refresh does not await this async void call; it returns while the request is still in
        /// flight.
        /// </summary>
        private async void GetAuditLog(string ppcId, string payId) {
            PayrollAuditLogByIdRequest request = new PayrollAuditLogByIdRequest();
            // Crew mode queries the manual crew posting table by ppc id. Vessel mode queries the
            // payroll header table by pay id.
            if (!IsVessel) {
                request.SourceId = ppcId;
                request.TableName = EnumsHelper.GetKeyValue(AuditLogTableName.PayrollPostingCrewManual);
            } else {
                request.SourceId = payId;
                request.TableName = EnumsHelper.GetKeyValue(AuditLogTableName.PayrollHeader);
            }

            try {
                // The previous cancellation token is released and a new one is created for this
                // request.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
                // undone on success, cancellation or error.
                AddIsBusy();
              
                var logs = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollAuditLogById(request, token);
                // A null response leaves the previous LogList as it was. A non-null response
                // replaces it with a new collection, one view model per entry.
                if (logs != null) {
                    LogList = new SpecialisedObservableCollection<PayrollAuditLogResponseViewModel>(logs.Select(l => new PayrollAuditLogResponseViewModel(l, NavigationContext)).ToList());
                }     
              
            } catch (OperationCanceledException) { } finally {
                RemoveIsBusy();
            }
        }

        #endregion Methods

        #region Cleanup

        /// <summary>
        /// Clears and cleans the collection through the field before nulling it, so the bound items
        /// are released before the base cleanup.
        /// </summary>
        public override void Cleanup() {
            if (_logList != null) {
                _logList.Clear();
                _logList.Cleanup();
                _logList = null;
            }

            base.Cleanup();
        }
        #endregion Cleanup
    }
}
