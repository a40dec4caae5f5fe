/*
 * Shows one crew member's allotment summary for a payroll period. Refresh takes a dictionary of
 * navigation values and copies identity, rank, department and vessel fields from whichever of two
 * crew response types sits under the "CrewDetail" key. It then starts an asynchronous fetch of
 * allotment rows by that record's PPC id. The fetch masks account numbers before the rows reach
 * the bound collection. Each property setter goes through the base Set helper, and Cleanup lets go
 * of the collection and the held response objects.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class CrewPayrollAllotmentSummaryViewModel_MV: BaseNavigationViewModel
    {
        private CrewEarningDeductionSummaryResponse _crewDetail;
        public CrewEarningDeductionSummaryResponse CrewDetail
        {
            get { return _crewDetail; }
            set
            {
                Set(() => CrewDetail, ref _crewDetail, value);
            }
        }

        private PayrollPeriodHeaderViewModel _payRollPeriodItem;
        public PayrollPeriodHeaderViewModel PayRollPeriodItem
        {
            get { return _payRollPeriodItem; }
            set
            {
                Set(() => PayRollPeriodItem, ref _payRollPeriodItem, value);
            }
        }

        /// <summary>
        /// Stays null until the first allotment fetch creates it, and Cleanup sets it back to null.
        /// </summary>
        private SpecialisedObservableCollection<CrewPayrollAllotmentDetails> _payrollAllotmentDetails;
        public SpecialisedObservableCollection<CrewPayrollAllotmentDetails> PayrollAllotmentDetails
        {
            get { return _payrollAllotmentDetails; }
            set { Set(() => PayrollAllotmentDetails, ref _payrollAllotmentDetails, value); }
        }


        private string _vesselName;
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


        private string _periodDate;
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

        private string _clientCurency;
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

        #region Properties
        private PayrollCrewSummaryResponse _crewViewModel;
        public PayrollCrewSummaryResponse CrewViewModel
        {
            get { return _crewViewModel; }
            set
            {
                Set(() => CrewViewModel, ref _crewViewModel, value);
            }
        }


        private string _rankdescription;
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

        private string _deptName;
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

        

        /// <summary>
        /// Passes the screen title and two null arguments to the navigation base class.
        /// </summary>
        public CrewPayrollAllotmentSummaryViewModel_MV() : base("Crew Allotment Summary", null, null)
        {
           

        }

        

        protected override void Refresh(object parameter)
        {
            // Any other kind of parameter leaves every property as it was, and only base.Refresh
            // runs.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> Parameter = parameter as Dictionary<string, object>;
                // The Dictionary indexer throws KeyNotFoundException if the key is absent, and "as
                // string" gives null for a value that is not a string.
                PeriodDate = Parameter["PayRollPeriodDate"] as string;
              // The caller may pass either of two response types under the same key, and their
              // member names differ (CrewLastName vs LastName, PPCId vs PpcId).
              if (Parameter["CrewDetail"] is CrewEarningDeductionSummaryResponse)
                {
                    CrewDetail = Parameter["CrewDetail"] as CrewEarningDeductionSummaryResponse;
                    RankDescription = CrewDetail.RankDescription;
                    DeptName = CrewDetail.DepartmentShortCode;
                    CrewId = CrewDetail.CrewId;
                    CrewLastName = CrewDetail.CrewLastName;
                    CrewFirstName = CrewDetail.CrewFirstName;
                    CrewMiddleName = CrewDetail.CrewMiddleName;
                    if (CrewDetail.PPCId != null)
                    {
                        // The Task is not awaited, so Refresh goes on to set VesselName and
                        // Currency and to call base.Refresh before the allotment rows arrive.
                        GetAllotmentData(CrewDetail.PPCId);
                    }

                    VesselName = CrewDetail.VesselName;
                }
                else
                {
                    // In this branch the value is expected to be a PayrollCrewSummaryResponse,
                    // because the lines below read its members directly.
                    CrewViewModel = Parameter["CrewDetail"] as PayrollCrewSummaryResponse;
                    CrewId = CrewViewModel.CrewId;
                    CrewLastName = CrewViewModel.LastName;
                    CrewFirstName = CrewViewModel.FirstName;
                    CrewMiddleName = CrewViewModel.MiddleName;
                    RankDescription = CrewViewModel.RankDescription;
                    DeptName = CrewViewModel.DepartmentShortCode;
                    if (CrewViewModel.PpcId != null)
                    {
                        GetAllotmentData(CrewViewModel.PpcId);
                    }
                    VesselName = CrewViewModel.VesselName;
                }
                // Currency is read for both crew shapes, outside the type check.
                ClientCurrency = Parameter["Currency"] as string;
            }
            // Runs whether or not the parameter was usable, and only after the local fields are
            // set.
            base.Refresh(parameter);
        }
        private async Task GetAllotmentData(string ppcId)
        {
            // If this token is cancelled, the call ends with OperationCanceledException, which the
            // catch below swallows.
            var token = CreateCurrentCancelationToken();
            // Starting from an empty list rather than null means a cancelled call adds nothing and
            // leaves any existing rows in place, instead of clearing them.
            List<CrewPayrollAllotmentDetails> localCrewAllotment = new List<CrewPayrollAllotmentDetails>();
            // The finally block pairs this with RemoveIsBusy, so the busy count drops even when
            // the service call throws.
            AddIsBusy();
            try
            {
                localCrewAllotment = await (VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewAllotmentSummary(ppcId, token));
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (PayrollAllotmentDetails == null)
            {
                PayrollAllotmentDetails = new SpecialisedObservableCollection<CrewPayrollAllotmentDetails>();
            }
            // A null result from the service clears the collection. A non-null result is appended
            // without clearing first, so a second fetch adds its rows after the ones already
            // shown.
            if (localCrewAllotment != null)
            {
                foreach (var item in localCrewAllotment)
                {
                   
                    // Null, blank or short values (four characters or fewer) are left as they are.
                    // The masking changes the returned items themselves before they are added.
                    if (!String.IsNullOrWhiteSpace(item.AccountNumber) && item.AccountNumber.Length > 4)
                    {
                        string getLastFourDigit = item.AccountNumber.Substring(item.AccountNumber.Length - 4, 4);
                        // For example, "1234567890" (length 10) keeps "7890" and gets six
                        // asterisks in front, giving "******7890".
                        item.AccountNumber = new String('*', item.AccountNumber.Length - getLastFourDigit.Length) + getLastFourDigit;
                    }
                }
                PayrollAllotmentDetails.AddRange(localCrewAllotment);
            }
            else
                PayrollAllotmentDetails.Clear();
            
        }

        /// <summary>
        /// The collection and the period header each get their own Cleanup before being dropped,
        /// the two response objects are only released, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (PayrollAllotmentDetails != null)
            {
                PayrollAllotmentDetails.Cleanup();
                PayrollAllotmentDetails = null;
            }

            if(PayRollPeriodItem != null)
            {
                PayRollPeriodItem.Cleanup();
                PayRollPeriodItem = null;
            }

            if(CrewDetail != null)
            {
                CrewDetail = null;
            }

            if (CrewViewModel != null)
            {
                CrewViewModel = null;
            }
            base.Cleanup();
        }

    }
}
