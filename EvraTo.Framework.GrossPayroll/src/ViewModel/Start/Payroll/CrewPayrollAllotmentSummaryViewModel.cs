/*
 * View model for a crew allotment summary screen: Refresh takes a dictionary of navigation values
 * and copies crew identity fields from one of two response types into bindable properties. When
 * the crew has a PPC id, it also starts an asynchronous load of allotment rows. The load marks the
 * view busy and fetches the rows through the gross payroll service. It masks each account number
 * down to its last four characters and appends the rows to the bound collection. Cleanup releases
 * the collection and the period item and drops the crew references before the base cleanup runs.
 */
#region Namespace
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Base;
#endregion
namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class CrewPayrollAllotmentSummaryViewModel : BaseNavigationViewModel
    {
        #region Property
        #region Private Members
        /// <summary>
        /// Set by Refresh when the CrewDetail entry is a CrewEarningDeductionSummaryResponse; the
        /// other branch fills CrewViewModel instead.
        /// </summary>
        private CrewEarningDeductionSummaryResponse _crewDetail;
        private PayrollPeriodHeaderViewModel _payRollPeriodItem;
        /// <summary>
        /// Created lazily by GetAllotmentData and then kept, so each later load adds to the same
        /// instance rather than replacing it.
        /// </summary>
        private SpecialisedObservableCollection<CrewPayrollAllotmentDetails> _payrollAllotmentDetails;
        private string _vesselName;
        private string _periodDate;
        private string _crewLastName;
        private string _crewFirstName;
        private string _crewMiddleName;
        private string _crewId;
        /// <summary>
        /// Backs ClientCurrency and is filled from the dictionary's Currency entry.
        /// </summary>
        private string _clientCurency;
        /// <summary>
        /// Set by Refresh when the CrewDetail entry is not a CrewEarningDeductionSummaryResponse;
        /// its members are named LastName, FirstName and PpcId rather than CrewLastName and PPCId.
        /// </summary>
        private PayrollCrewSummaryResponse _crewViewModel;
        private string _rankdescription;
        private string _deptName;
        #endregion


        public CrewEarningDeductionSummaryResponse CrewDetail
        {
            get
            {
                return _crewDetail;
            }
            set
            {
                Set(() => CrewDetail, ref _crewDetail, value);
            }
        }

        public PayrollPeriodHeaderViewModel PayRollPeriodItem
        {
            get
            {
                return _payRollPeriodItem;
            }
            set
            {
                Set(() => PayRollPeriodItem, ref _payRollPeriodItem, value);
            }
        }


        public SpecialisedObservableCollection<CrewPayrollAllotmentDetails> PayrollAllotmentDetails
        {
            get
            {
                return _payrollAllotmentDetails;
            }
            set
            {
                Set(() => PayrollAllotmentDetails, ref _payrollAllotmentDetails, value);
            }
        }

        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        public string PeriodDate
        {
            get
            {
                return _periodDate;
            }
            set
            {
                Set(() => PeriodDate, ref _periodDate, value);
            }
        }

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

        public string ClientCurrency
        {
            get
            {
                return _clientCurency;
            }
            set
            {
                Set(() => ClientCurrency, ref _clientCurency, value);
            }
        }

        public PayrollCrewSummaryResponse CrewViewModel
        {
            get
            {
                return _crewViewModel;
            }
            set
            {
                Set(() => CrewViewModel, ref _crewViewModel, value);
            }
        }

        public string RankDescription
        {
            get
            {
                return _rankdescription;
            }
            set
            {
                Set(() => RankDescription, ref _rankdescription, value);
            }
        }

        public string DeptName
        {
            get
            {
                return _deptName;
            }
            set
            {
                Set(() => DeptName, ref _deptName, value);
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Passes the screen title to the base class with no icon.
        /// </summary>
        public CrewPayrollAllotmentSummaryViewModel() : base("Crew Allotment Summary", null, (BaseIconViewModel)null)
        {
        }
        #endregion
        /// <summary>
        /// A parameter that is not a Dictionary&lt;string, object&gt; skips all copying but still
        /// reaches base.Refresh. The keys PayRollPeriodDate, CrewDetail, VesselName and Currency
        /// are read with the indexer, so a missing key throws KeyNotFoundException.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null && (parameter is Dictionary<string, object>))
            {
                Dictionary<string, object> dic = parameter as Dictionary<string, object>;
                PeriodDate = dic["PayRollPeriodDate"] as string;
                // The runtime type of the CrewDetail entry chooses which response shape supplies
                // the crew fields.
                if (dic["CrewDetail"] is CrewEarningDeductionSummaryResponse)
                {
                    CrewDetail = dic["CrewDetail"] as CrewEarningDeductionSummaryResponse;
                    RankDescription = CrewDetail.RankDescription;
                    DeptName = CrewDetail.DepartmentShortCode;
                    CrewId = CrewDetail.CrewId;
                    CrewLastName = CrewDetail.CrewLastName;
                    CrewFirstName = CrewDetail.CrewFirstName;
                    CrewMiddleName = CrewDetail.CrewMiddleName;
                    // The discard starts the load without awaiting it, so Refresh returns before
                    // the rows arrive. When PPCId is null no load runs, and the collection keeps
                    // whatever it held before.
                    if (CrewDetail.PPCId != null)
                        _ = GetAllotmentData(CrewDetail.PPCId);
                }
                else
                {

                    CrewViewModel = dic["CrewDetail"] as PayrollCrewSummaryResponse;
                    CrewId = CrewViewModel.CrewId;
                    CrewLastName = CrewViewModel.LastName;
                    CrewFirstName = CrewViewModel.FirstName;
                    CrewMiddleName = CrewViewModel.MiddleName;
                    RankDescription = CrewViewModel.RankDescription;
                    DeptName = CrewViewModel.DepartmentShortCode;
                    if (CrewViewModel.PpcId != null)
                        _ = GetAllotmentData(CrewViewModel.PpcId);
                }
                VesselName = dic["VesselName"] as string;
                ClientCurrency = dic["Currency"] as string;
            }
            base.Refresh(parameter);
        }


        /// <summary>
        /// Fetches the allotment rows for one PPC id, masks their account numbers and merges them
        /// into PayrollAllotmentDetails.
        /// </summary>
        private async Task GetAllotmentData(string ppcId)
        {
            // The token comes from the base class. Cancelling it surfaces here as an
            // OperationCanceledException, which is swallowed below.
            CancellationToken token = CreateCurrentCancelationToken();
            // Starting from an empty list matters when the request is cancelled: the loop and
            // AddRange then see zero rows, and the Clear branch is not reached.
            List<CrewPayrollAllotmentDetails> localCrewAllotment = new List<CrewPayrollAllotmentDetails>();
            // Paired with RemoveIsBusy in finally, so the busy state is released whether the call
            // succeeds, is cancelled or throws. Any error other than cancellation leaves through
            // the discarded task.
            AddIsBusy();
            try
            {
                localCrewAllotment = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewAllotmentSummary(ppcId, token);
            }
            catch (OperationCanceledException)
            {
                //non blocking
            }
            finally
            {
                RemoveIsBusy();
            }
            if (PayrollAllotmentDetails == null)
                PayrollAllotmentDetails = new SpecialisedObservableCollection<CrewPayrollAllotmentDetails>();

            // A null result from the service clears the collection instead of appending.
            if (localCrewAllotment != null)
            {
                foreach(var item in localCrewAllotment)
                {
                    // Values that are blank or four characters or shorter are left unmasked.
                    // Example: "123456789" has length 9, the last four are "6789", and five
                    // asterisks are prefixed to give "*****6789". The items themselves are changed
                    // in place.
                    if(!string.IsNullOrWhiteSpace(item.AccountNumber) && item.AccountNumber.Length >4)
                    {
                        var getLastFourDigit = item.AccountNumber.Substring(item.AccountNumber.Length - 4, 4);
                        item.AccountNumber = new string('*', item.AccountNumber.Length - getLastFourDigit.Length) + getLastFourDigit;
                    }
                }
                // Rows are appended, so rows from an earlier load stay in the collection.
                PayrollAllotmentDetails.AddRange(localCrewAllotment);
            }
               
            else
                PayrollAllotmentDetails.Clear();
        }


        #region Cleanup
        /// <summary>
        /// Tears down state in order, then calls base.Cleanup last. The collection and the period
        /// item get their own Cleanup before they are nulled. The two crew responses are only
        /// dereferenced.
        /// </summary>
        public override void Cleanup()
        {
            if (PayrollAllotmentDetails != null)
            {
                PayrollAllotmentDetails.Cleanup();
                PayrollAllotmentDetails = null;
            }

            // PayRollPeriodItem is a view model of its own, so it is cleaned up rather than just
            // dropped.
            if (PayRollPeriodItem != null)
            {
                PayRollPeriodItem.Cleanup();
                PayRollPeriodItem = null;
            }
            if (CrewDetail != null)
            {
                CrewDetail = null;
            }
            if (CrewViewModel != null)
            {
                CrewViewModel = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
