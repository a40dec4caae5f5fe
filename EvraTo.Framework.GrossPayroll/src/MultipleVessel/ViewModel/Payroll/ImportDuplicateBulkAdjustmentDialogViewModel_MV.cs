/*
 * Backs a dialog that lists duplicate bulk adjustment records found during an import, with client
 * name, payroll period, currency and payroll status shown as a header. Refresh accepts a
 * string-keyed dictionary: ExtractParameters copies each value that is present, and
 * SetPayrollStatus turns the stored status into a description, a colour and a two-letter code. The
 * Import command runs a callback supplied under the "Action" key, if there is one, and then closes
 * the dialog. Cleanup drops the command and the callback.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class ImportDuplicateBulkAdjustmentDialogViewModel_MV : BaseNavigationViewModel
    {
        #region Properties
        /// <summary>
        /// Callback taken from the "Action" parameter; when it is absent, Import only closes the
        /// dialog.
        /// </summary>
        private Action _importExecuted;
        /// <summary>
        /// Null until a "PayrollStatus" parameter supplies a value; SetPayrollStatus does nothing
        /// while it is null.
        /// </summary>
        private PayrollStatus? _payrollStatus;

        private string _clientName;
        public string ClientName
        {
            get { return _clientName; }
            set { Set(() => ClientName, ref _clientName, value); }
        }

        private string _payrollPeriod;
        public string PayrollPeriod
        {
            get
            {
                return _payrollPeriod;
            }
            set
            {
                Set(() => PayrollPeriod, ref _payrollPeriod, value);
            }
        }

        private string _currency;
        public string Currency
        {
            get { return _currency; }
            set { Set(() => Currency, ref _currency, value); }
        }

        private KPI _statusColour;
        public KPI StatusColour
        {
            get { return _statusColour; }
            set { Set(() => StatusColour, ref _statusColour, value); }
        }

        private string _statusShortCode;
        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set { Set(() => StatusShortCode, ref _statusShortCode, value); }
        }

        private string _statusDescription;

        public string StatusDescription
        {
            get { return _statusDescription; }
            set
            {
                Set(() => StatusDescription, ref _statusDescription, value);
            }
        }

        /// <summary>
        /// Rows built from the "TransactionDetails" parameter, one view model for each duplicate
        /// response.
        /// </summary>
        private List<ImportBulkAdjustmentMultiTypeResponseViewModel> _duplicateCrewDetailList;
        public List<ImportBulkAdjustmentMultiTypeResponseViewModel> DuplicateCrewDetailList
        {
            get { return _duplicateCrewDetailList; }
            set
            {
                Set(() => DuplicateCrewDetailList, ref _duplicateCrewDetailList, value);
            }
        }

        private RelayCommand _importCommand;
        public RelayCommand ImportCommand
        {
            get
            {
                return _importCommand ?? (_importCommand = new RelayCommand(Import));
            }
        }

        #endregion

        #region ImportBulkAdjustmentDuplicateDialogViewModel_MV
        public ImportDuplicateBulkAdjustmentDialogViewModel_MV()
            : base("Bulk Adjustment Duplicate Records", "Bulk Adjustment Duplicate Records")
        {

        }
        #endregion

        #region Method

        #region Protected

        /// <summary>
        /// Parameters that are null or not a Dictionary&lt;string, object&gt; are ignored, leaving
        /// every property as it was.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if ((parameter != null) && parameter is Dictionary<string, object>)
            {
                ExtractParameters(parameter as Dictionary<string, object>);
                SetPayrollStatus();
            }
        }

        #endregion

        #region Private
        /// <summary>
        /// Each key is optional, and a missing key leaves its property unchanged; a value of the
        /// wrong type becomes null through the as casts.
        /// </summary>
        private void ExtractParameters(Dictionary<string, object> inputParameter)
        {
            if (inputParameter.ContainsKey("ClientName"))
            {
                ClientName = inputParameter["ClientName"] as string;
            }

            if (inputParameter.ContainsKey("PayrollStatus"))
            {
                // A boxed PayrollStatus unboxes to the nullable; a value of any other type gives
                // null.
                _payrollStatus = inputParameter["PayrollStatus"] as PayrollStatus?;
            }

            if (inputParameter.ContainsKey("PayPeriodDescription"))
            {
                PayrollPeriod = inputParameter["PayPeriodDescription"] as string;
            }

            if (inputParameter.ContainsKey("Currency"))
            {
                Currency = inputParameter["Currency"] as string;
            }

            if (inputParameter.ContainsKey("TransactionDetails"))
            {
                // If the value is not a List<ImportBulkAdjustmentMultiTypeResponse>, the cast
                // gives null and Select throws ArgumentNullException.
                DuplicateCrewDetailList = new List<ImportBulkAdjustmentMultiTypeResponseViewModel>((inputParameter["TransactionDetails"] as List<ImportBulkAdjustmentMultiTypeResponse>).Select(x => new ImportBulkAdjustmentMultiTypeResponseViewModel(x, NavigationContext)));
            }
            if (inputParameter.ContainsKey("Action"))
            {
                _importExecuted = inputParameter["Action"] as Action;
            }
        }


        /// <summary>
        /// The callback runs before the dialog closes, so its work starts while the dialog is still
        /// open.
        /// </summary>
        private void Import()
        {
            if (_importExecuted != null)
            {
                _importExecuted();
            }

            CloseAfterSave();
        }



        /// <summary>
        /// Maps a status to a KPI colour and a short code: Submitted gives Warning and "SM", and
        /// both processing states give Highlight and "PP". A status outside the listed cases still
        /// updates the description, but the colour and code keep their previous values.
        /// </summary>
        private void SetPayrollStatus()
        {
            if (_payrollStatus.HasValue && _payrollStatus.HasValue)
            {
                // The description comes from the enum's description through EnumsHelper,
                // separately from the switch below.
                StatusDescription = EnumsHelper.GetDescription(_payrollStatus.Value);

                switch (_payrollStatus.Value)
                {
                    case PayrollStatus.Open:
                        StatusColour = KPI.Success;
                        StatusShortCode = "OP";
                        break;
                    case PayrollStatus.Submitted:
                        StatusColour = KPI.Warning;
                        StatusShortCode = "SM";
                        break;
                    case PayrollStatus.ProcessingPayRoll:
                    case PayrollStatus.ProcessingAllotments:
                        StatusColour = KPI.Highlight;
                        StatusShortCode = "PP";
                        break;
                    case PayrollStatus.ProcessingSage:
                        StatusColour = KPI.Logistics;
                        StatusShortCode = "PS";
                        break;
                    case PayrollStatus.Processed:
                        StatusColour = KPI.New;
                        StatusShortCode = "PC";
                        break;
                    case PayrollStatus.Printed:
                        StatusColour = KPI.Faulted;
                        StatusShortCode = "PG";
                        break;
                    case PayrollStatus.Approved:
                        StatusColour = KPI.Comments;
                        StatusShortCode = "PA";
                        break;
                }
            }
        }
        #endregion

        #region Public

        #region Cleanup
        /// <summary>
        /// Clears the command and callback, so a later Import goes through a new command and has no
        /// callback to run.
        /// </summary>
        public override void Cleanup()
        {

            if (_importCommand != null)
                _importCommand = null;

            if (_importExecuted != null)
                _importExecuted = null;

            base.Cleanup();
        }
        #endregion
        #endregion

        #endregion
    }
}
