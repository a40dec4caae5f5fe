/*
 * Shows one crew member's allowance lines for one pay item in a dialog. Refresh reads the crew,
 * pay and access values from a string-keyed dictionary and maps the payroll status to a colour and
 * two-letter code. It then starts an asynchronous load that fetches allowance responses for the
 * crew and pay ids and wraps each in a row view model. Rows carry the access flag remembered from
 * Refresh, and Cleanup empties and drops the list when the dialog is torn down.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Localisation;
using Json = Newtonsoft.Json.JsonConvert;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class CrewAllowanceDetailsDialogViewModel_MV : BaseNavigationViewModel
    {
        /// <summary>
        /// Kept from Refresh so the load can copy it onto each row once results arrive; null when
        /// the parameter value is not a bool.
        /// </summary>
        private bool? _hasCrewListAccess;
        private List<PayrollCrewAllowanceResponseViewModel> _crewAllowanceDetails;
        public List<PayrollCrewAllowanceResponseViewModel> CrewAllowanceDetails
        {
            get { return _crewAllowanceDetails; }
            set { Set(() => CrewAllowanceDetails, ref _crewAllowanceDetails, value); }
        }

        private string _crewLastName = default(string);
        public string CrewLastName
        {
            get { return _crewLastName; }
            set { Set(() => CrewLastName, ref _crewLastName, value); }
        }
        private string _crewFirstName = default(string);
        public string CrewFirstName
        {
            get { return _crewFirstName; }
            set { Set(() => CrewFirstName, ref _crewFirstName, value); }
        }
        private string _crewMiddleName = default(string);
        public string CrewMiddleName
        {
            get { return _crewMiddleName; }
            set { Set(() => CrewMiddleName, ref _crewMiddleName, value); }
        }
        private string _crewId = default(string);
        public string CrewId
        {
            get { return _crewId; }
            set { Set(() => CrewId, ref _crewId, value); }
        }
        private string _payName = default(string);
        public string PayName
        {
            get { return _payName; }
            set { Set(() => PayName, ref _payName, value); }
        }
        private string _clientCurrency = default(string);
        public string ClientCurrency
        {
            get { return _clientCurrency; }
            set { Set(() => ClientCurrency, ref _clientCurrency, value); }
        }

        private PayrollStatus? _crewPayrollStatus;
        public PayrollStatus? CrewPayrollStatus
        {
            get { return _crewPayrollStatus; }
            set { Set(() => CrewPayrollStatus, ref _crewPayrollStatus, value); }
        }
        private KPI _crewPayrollStatusColour = default(KPI);
        public KPI CrewPayrollStatusColour
        {
            get { return _crewPayrollStatusColour; }
            set { Set(() => CrewPayrollStatusColour, ref _crewPayrollStatusColour, value); }
        }
        private string _crewPayrollStatusShortCode = default(string);
        public string CrewPayrollStatusShortCode
        {
            get { return _crewPayrollStatusShortCode; }
            set { Set(() => CrewPayrollStatusShortCode, ref _crewPayrollStatusShortCode, value); }
        }

        /// <summary>
        /// The same text is given to the base for both of its title arguments.
        /// </summary>
        public CrewAllowanceDetailsDialogViewModel_MV() : base("Crew Allowances", "Crew Allowances")
        {
            if (this.IsInDesignMode)
            {
            }
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // Every key read below must be present, because the dictionary indexer throws
                // KeyNotFoundException for a missing key; a value of the wrong type becomes null
                // through the as casts.
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
                PayName = parameters["PayName"] as string;
                string payId = parameters["PayId"] as string;
                // The key is read as "CrweId" and the value lands in _crewId through the setter,
                // which the load call below then uses.
                CrewId = parameters["CrweId"] as string;
                CrewFirstName = parameters["CrewFirstName"] as string;
                CrewLastName = parameters["CrewSurName"] as string;
                CrewMiddleName = parameters["CrewMiddleName"] as string;
                ClientCurrency = parameters["Currency"] as string;
                _hasCrewListAccess = parameters["HasCrewListAccess"] as bool?;

                // Each listed status sets both colour and code, so Verified gives KPI.Activity and
                // "VE"; a null or unlisted status takes the default branch, which sets only the
                // colour and leaves the short code from any earlier refresh.
                CrewPayrollStatus = parameters["Status"] as PayrollStatus?;
                switch (CrewPayrollStatus)
                {
                    case PayrollStatus.Open:
                        CrewPayrollStatusColour = KPI.Normal;
                        CrewPayrollStatusShortCode = "OP";
                        break;
                    case PayrollStatus.Submitted:
                        CrewPayrollStatusColour = KPI.Marine;
                        CrewPayrollStatusShortCode = "SM";
                        break;
                    case PayrollStatus.Verified:
                        CrewPayrollStatusColour = KPI.Activity;
                        CrewPayrollStatusShortCode = "VE";
                        break;
                    case PayrollStatus.PaymentProcessing:
                        CrewPayrollStatusColour = KPI.ATotal;
                        CrewPayrollStatusShortCode = "PP";
                        break;
                    case PayrollStatus.PaymentSent:
                        CrewPayrollStatusColour = KPI.Good;
                        CrewPayrollStatusShortCode = "PS";
                        break;
                    case PayrollStatus.PaymentPaid:
                        CrewPayrollStatusColour = KPI.Alert;
                        CrewPayrollStatusShortCode = "PC";
                        break;
                    case PayrollStatus.PaymentRejected:
                        CrewPayrollStatusColour = KPI.Ewarning;
                        CrewPayrollStatusShortCode = "PG";
                        break;
                    case PayrollStatus.AmountAdjusted:
                        CrewPayrollStatusColour = KPI.Error;
                        CrewPayrollStatusShortCode = "AA";
                        break;
                    default:
                        CrewPayrollStatusColour = KPI.Good;
                        break;
                }
                // The load returns here at its first unfinished await, so the base refresh below
                // normally runs before the rows arrive.
                GetCrewAllowances(payId,_crewId);
            }
            // Runs whether or not a parameter was supplied.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Results are applied only if the request completes; cancellation is swallowed and the
        /// busy marker is always removed in finally, pairing with AddIsBusy.
        /// </summary>
        private async void GetCrewAllowances(string payId,string crewId)
        {
            try
            {
                // The previous token is released before a new one is created for this request, and
                // that new token is the one passed to the service call.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                this.AddIsBusy();
                List<PayrollCrewAllowanceResponse> allowances = new List<PayrollCrewAllowanceResponse>();
                allowances = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCrewAllowanceDetailsByCrewId(new EvraTo.Framework.Common.Model.GrossPayroll.SearchCrewMultiServicePayrollDetailRequest { CrewId = crewId, PayId = payId }, token);
                // A null or empty result leaves CrewAllowanceDetails as it was, so rows from an
                // earlier load stay visible.
                if (allowances != null && allowances.Any())
                {
                    CrewAllowanceDetails = new List<PayrollCrewAllowanceResponseViewModel>(allowances.Select(a => new PayrollCrewAllowanceResponseViewModel(a, this.NavigationContext)).ToList());
                    // A missing access flag becomes false here through GetValueOrDefault.
                    CrewAllowanceDetails.ForEach(ca => ca.HasCrewListAccess = _hasCrewListAccess.GetValueOrDefault());
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            if (CrewAllowanceDetails != null)
            {
                // The list is emptied before the property is set to null.
                CrewAllowanceDetails.Clear();
                CrewAllowanceDetails = null;
            }
            base.Cleanup();
        }
    }
}
