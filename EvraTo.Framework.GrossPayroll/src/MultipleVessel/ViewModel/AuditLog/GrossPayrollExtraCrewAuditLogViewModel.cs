/*
 * Backs the Crew Logs screen for an extra crew entry. Refresh takes a Dictionary<string, object>
 * of navigation parameters, copies the crew's pay name, names, rank, department and ids into
 * bindable properties, then starts GetAuditLog. GetAuditLog asks the gross payroll service for the
 * audit entries of PecId alone, wraps each in a PayrollAuditLogResponseViewModel and publishes
 * them as LogList. The busy indicator and a per-request cancellation token surround that call.
 * Cleanup releases LogList before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.AuditLog
{
    public class GrossPayrollExtraCrewAuditLogViewModel : BaseNavigationViewModel
    {
        private string _payName;
        private string _crewFirstName;
        private string _crewLastName;
        private string _crewMiddleName;
        private string _rank;
        private string _department;
        private string _pecId;
        private string _pphId;
        /// <summary>
        /// Replaced as a whole on each successful fetch rather than edited in place, so bindings
        /// see a single property change per load.
        /// </summary>
        private SpecialisedObservableCollection<PayrollAuditLogResponseViewModel> _logList;
        #region Public Properties

        public string PayName
        {
            get
            { return _payName; }
            set
            { Set(() => PayName, ref _payName, value); }
        }
        public string CrewFirstName
        {
            get
            { return _crewFirstName; }
            set
            { Set(() => CrewFirstName, ref _crewFirstName, value); }
        }
        public string CrewLastName
        {
            get
            { return _crewLastName; }
            set
            { Set(() => CrewLastName, ref _crewLastName, value); }
        }
        public string CrewMiddleName
        {
            get
            { return _crewMiddleName; }
            set
            { Set(() => CrewMiddleName, ref _crewMiddleName, value); }
        }
        public string Rank
        {
            get
            { return _rank; }
            set
            { Set(() => Rank, ref _rank, value); }
        }
        public string Department
        {
            get
            { return _department; }
            set
            { Set(() => Department, ref _department, value); }
        }

        public string PecId
        {
            get
            { return _pecId; }
            set
            { Set(() => PecId, ref _pecId, value); }
        }
        public string PphId
        {
            get
            { return _pphId; }
            set
            { Set(() => PphId, ref _pphId, value); }
        }
        public SpecialisedObservableCollection<PayrollAuditLogResponseViewModel> LogList
        {
            get
            { return _logList; }
            set
            { Set(() => LogList, ref _logList, value); }
        }
        #endregion

        #region Constructor

        //Crew Logs
        public GrossPayrollExtraCrewAuditLogViewModel() : base("Crew Logs", "Crew Logs")
        {
        }

        #endregion

        #region Overrides
        /// <summary>
        /// A null parameter does nothing and keeps earlier values; otherwise the parameter must be
        /// a Dictionary&lt;string, object&gt;, since ContainsKey is called on the cast result.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> inputDictionary = parameter as Dictionary<string, object>;
                // Each key is optional: a missing key keeps that property's previous value, and a
                // value that is not a string becomes null through the as cast.
                if (inputDictionary.ContainsKey(Constant.PayName))
                {
                    PayName = inputDictionary[Constant.PayName] as string;
                }
                if (inputDictionary.ContainsKey(Constant.CrewFirstName))
                {
                    CrewFirstName = inputDictionary[Constant.CrewFirstName] as string;
                }
                if (inputDictionary.ContainsKey(Constant.CrewLastName))
                {
                    // The last name arrives under the CrewSurName text held by
                    // Constant.CrewLastName.
                    CrewLastName = inputDictionary[Constant.CrewLastName] as string;
                }
                if (inputDictionary.ContainsKey(Constant.CrewMiddleName))
                {
                    CrewMiddleName = inputDictionary[Constant.CrewMiddleName] as string;
                }
                if (inputDictionary.ContainsKey(Constant.RankDescription))
                {
                    Rank = inputDictionary[Constant.RankDescription] as string;
                }
                if (inputDictionary.ContainsKey(Constant.Department))
                {
                    Department = inputDictionary[Constant.Department] as string;
                }
                if (inputDictionary.ContainsKey(Constant.PecId))
                {
                    PecId = inputDictionary[Constant.PecId] as string;
                }
                if (inputDictionary.ContainsKey(Constant.PayrollPeriodHeaderId))
                {
                    PphId = inputDictionary[Constant.PayrollPeriodHeaderId] as string;
                }
                // GetAuditLog is async void, so Refresh returns before any log data arrives and
                // the list fills in later.
                GetAuditLog();
            }
        }

        private async void GetAuditLog()
        {
            try
            {
                // Drops the current cancellation token and creates a fresh one, so this fetch runs
                // under its own token; a cancelled fetch lands in the empty catch below and leaves
                // LogList as it was.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // AddIsBusy pairs with RemoveIsBusy in finally, so the busy count is restored
                // whether the call succeeds, is cancelled or throws.
                AddIsBusy();
                var logs = await VMService.DataService.GrossPayrollServiceCoreAPI.GetExtraCrewAuditLogById(PecId, token);
                // A null response keeps the list from any earlier load instead of clearing it.
                if (logs != null)
                {
                    this.LogList = new SpecialisedObservableCollection<PayrollAuditLogResponseViewModel>(logs.Select(l => new PayrollAuditLogResponseViewModel(l, NavigationContext)).ToList());
                }
            }
            catch (OperationCanceledException)
            {
                //Request cancelled
            }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Cleans up the list's items before dropping the reference, then lets the base class
        /// finish its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (LogList != null)
            {
                LogList.Cleanup();
                LogList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
