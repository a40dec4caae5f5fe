/*
 * Backs the Crew Logs screen for an extra crew entry in the multiple vessel flow. Refresh reads
 * crew details and ids from a Dictionary<string, object> of navigation parameters into bindable
 * properties, then starts GetAuditLog. That method sends a request carrying both PecId and PphId
 * to GetExtraCrewAuditLogById_MV, so the pay period header id must be set before the fetch starts.
 * Each returned entry is wrapped in a PayrollAuditLogResponseViewModel and published as LogList,
 * with the busy indicator and a fresh cancellation token around the call. Cleanup releases LogList
 * and then runs the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.GrossPayroll;


namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.AuditLog
{
    public class GrossPayrollExtraCrewAuditLogViewModel_MV : BaseNavigationViewModel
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
        /// Swapped for a new collection on each successful fetch rather than edited in place.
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
        public GrossPayrollExtraCrewAuditLogViewModel_MV() : base("Crew Logs", "Crew Logs")
        {
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Nothing happens for a null parameter; any other value must be a Dictionary&lt;string,
        /// object&gt;, because ContainsKey is called on the result of the as cast.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> inputDictionary = parameter as Dictionary<string, object>;
                // Keys are optional: an absent key keeps the property's prior value, and a
                // non-string value is stored as null.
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
                    // The last name is looked up under the CrewSurName text that
                    // Constant.CrewLastName holds.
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
                // PphId is filled before GetAuditLog runs because the request below sends it
                // alongside PecId; without this key it goes out as null or as a stale value from
                // an earlier Refresh.
                if (inputDictionary.ContainsKey(Constant.PayrollPeriodHeaderId))
                {
                    PphId = inputDictionary[Constant.PayrollPeriodHeaderId] as string;
                }
                // GetAuditLog is async void, so Refresh returns at once and LogList updates when
                // the service answers.
                GetAuditLog();
            }
        }

        private async void GetAuditLog()
        {
            try
            {
                // A fresh cancellation token replaces the current one before each fetch;
                // cancellation is caught below and leaves LogList untouched.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // Balanced by RemoveIsBusy in finally, so the busy state clears on success,
                // cancellation or an exception.
                AddIsBusy();
                // The multiple vessel lookup takes both ids in one request object instead of PecId
                // alone.
                var logs = await VMService.DataService.GrossPayrollServiceCoreAPI.GetExtraCrewAuditLogById_MV(new SearchMVExtraCrewAuditLogByIdRequest() { PecId = PecId, PphId = PphId }, token);
                // A null response keeps whatever list an earlier load produced.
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
        /// The list's own cleanup runs before the reference is set to null, then the base class
        /// cleanup follows.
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
