/*
 * Shows the payroll audit log either for a whole vessel pay run or for one crew member's
 * transaction in it. Navigation passes a dictionary into Refresh, which fills the header
 * properties and picks the mode through IsVessel. It then calls GetAuditLog, which reads IsVessel
 * to choose the source id and audit table for the request. The response is wrapped into row view
 * models in LogList, and Cleanup empties that list when the view is torn down.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.AuditLog
{
    public class GrossPayrollAuditLogViewModel_MV : BaseNavigationViewModel
    {
        #region private members
        private SpecialisedObservableCollection<PayrollAuditLogResponseViewModel> _logList;
        private string _crewLastName;
        private string _crewFirstName;
        private string _crewMiddleName;
        private string _crewId;
        private string _rank;
        private string _department;
        private string _vesselName;
        private string _payName;
        private bool _isVessel;
        #endregion
        #region public members
        public SpecialisedObservableCollection<PayrollAuditLogResponseViewModel> LogList
        {
            get { return _logList; }
            set { Set(() => LogList, ref _logList, value); }
        }

        public string CrewLastName
        {
            get { return _crewLastName; }
            set { Set(() => CrewLastName, ref _crewLastName, value); }
        }

        public string CrewFirstName
        {
            get { return _crewFirstName; }
            set { Set(() => CrewFirstName, ref _crewFirstName, value); }
        }

        public string CrewMiddleName
        {
            get { return _crewMiddleName; }
            set { Set(() => CrewMiddleName, ref _crewMiddleName, value); }
        }

        public string CrewId
        {
            get { return _crewId; }
            set { Set(() => CrewId, ref _crewId, value); }
        }

        public string Rank
        {
            get { return _rank; }
            set { Set(() => Rank, ref _rank, value); }
        }

        public string Department
        {
            get { return _department; }
            set { Set(() => Department, ref _department, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public string PayName
        {
            get { return _payName; }
            set { Set(() => PayName, ref _payName, value); }
        }

        public bool IsVessel
        {
            get { return _isVessel; }
            set { Set(() => IsVessel, ref _isVessel, value); }
        }

        #endregion
        public GrossPayrollAuditLogViewModel_MV()
            : base(string.Empty, string.Empty, null)
        {
        }

        /// <summary>
        /// Reads navigation data keyed by name; IsVessel, PayName and PayId are always read through
        /// the indexer, so those keys must be present. A null parameter leaves every property as it
        /// was and loads nothing.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                string ppcId = null;
                var selectedParameter = parameter as System.Collections.Generic.Dictionary<string, object>;
                var isVesselValue = selectedParameter["IsVessel"] as bool?;
                PayName = selectedParameter["PayName"] as string;
                var payId = selectedParameter["PayId"] as string;
                // When IsVessel is missing or not a bool, the previous IsVessel value stays and
                // decides the branch below.
                if (isVesselValue.HasValue)
                {
                    IsVessel = isVesselValue.Value;
                }
                // Vessel mode leaves ppcId null because GetAuditLog uses payId in that mode; crew
                // mode fills the crew header and passes ppcId.
                if (IsVessel)
                {
                    VesselName = selectedParameter["VesselName"] as string;
                    Title = "Client Audit Log";
                }
                else
                {
                    CrewId = selectedParameter["CrweId"] as string;
                    ppcId = selectedParameter["PpcId"] as string;
                    CrewFirstName = selectedParameter["CrewFirstName"] as string;
                    CrewLastName = selectedParameter["CrewSurName"] as string;
                    CrewMiddleName = selectedParameter["CrewMiddleName"] as string;
                    Rank = selectedParameter["RankDescription"] as string;
                    Department = selectedParameter["Department"] as string;
                    Title = "Crew Audit Log";
                }
                // Must run after IsVessel is set, because GetAuditLog branches on the property
                // rather than on a parameter.
                GetAuditLog(ppcId, payId);
            }
        }

        /// <summary>
        /// Runs as async void from Refresh, so callers cannot await it; cancellation is swallowed
        /// and the busy counter is always released in the finally block.
        /// </summary>
        private async void GetAuditLog(string ppcId, string payId)
        {
            PayrollAuditLogByIdRequest request = new PayrollAuditLogByIdRequest();
            // Crew mode queries the crew transaction audit table by ppcId; vessel mode queries the
            // process header table by payId.
            if (!IsVessel)
            {
                request.SourceId = ppcId;
                request.TableName = EnumsHelper.GetKeyValue(AuditLogTableName.PAY_PRCES_CREW_TRAN);
            }
            else
            {
                request.SourceId = payId;
                request.TableName = EnumsHelper.GetKeyValue(AuditLogTableName.PAY_PRCES_HEADER);
            }
            try
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                AddIsBusy();
                var logs = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollAuditLogById(request, token);
                // A null response keeps whatever LogList already held instead of clearing it.
                if (logs != null)
                {
                    LogList = new SpecialisedObservableCollection<PayrollAuditLogResponseViewModel>(
                           logs.Select(l => new PayrollAuditLogResponseViewModel(l, NavigationContext)));
                }
            }
            catch(OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Empties and releases the row list before the base cleanup, so LogList reads null
        /// afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (_logList != null)
            {
                _logList.Clear();
                _logList.Cleanup();
                _logList = null;
            }
            base.Cleanup();
        }
    }
}
