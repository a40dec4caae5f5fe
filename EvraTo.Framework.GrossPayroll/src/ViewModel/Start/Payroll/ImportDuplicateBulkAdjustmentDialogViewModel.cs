/*
 * Dialog listing duplicate bulk-adjustment records together with client name, pay period, currency
 * and a colour-coded payroll status. Refresh copies whichever optional keys the parameter
 * dictionary contains into properties, then derives the status description, colour and short code
 * from the payroll status. The Import command runs a callback supplied by the caller and then
 * closes the dialog, which leaves the real import work to the caller. Cleanup tears down the rows
 * and drops the command and callback references.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class ImportDuplicateBulkAdjustmentDialogViewModel : BaseNavigationViewModel
    {
        #region Fields       
        /// <summary>
        /// Caller-supplied callback taken from the "Action" key; Import invokes it if present.
        /// </summary>
        private Action _importExecuted;
        /// <summary>
        /// Set only from the "PayrollStatus" key and read only by SetPayrollStatus.
        /// </summary>
        private PayrollStatus? _payrollStatus;

        private string _clientName;
        private string _payrollPeriod;
        private string _currency;
        private KPI _statusColour;
        private string _statusShortCode;
        private string _statusDescription;
        private List<ImportBulkAdjustmentMultiTypeResponseViewModel> _duplicateCrewDetailList;
        private RelayCommand _importCommand;
        #endregion

        #region Properties
        public string ClientName
        {
            get { return _clientName; }
            set { Set(() => ClientName, ref _clientName, value); }
        }

        public string PayrollPeriod
        {
            get { return _payrollPeriod; }
            set { Set(() => PayrollPeriod, ref _payrollPeriod, value); }
        }

        public string Currency
        {
            get { return _currency; }
            set { Set(() => Currency, ref _currency, value); }
        }

        public KPI StatusColour
        {
            get { return _statusColour; }
            set { Set(() => StatusColour, ref _statusColour, value); }
        }

        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set { Set(() => StatusShortCode, ref _statusShortCode, value); }
        }

        public string StatusDescription
        {
            get { return _statusDescription; }
            set { Set(() => StatusDescription, ref _statusDescription, value); }
        }

        public List<ImportBulkAdjustmentMultiTypeResponseViewModel> DuplicateCrewDetailList
        {
            get { return _duplicateCrewDetailList; }
            set { Set(() => DuplicateCrewDetailList, ref _duplicateCrewDetailList, value); }
        }
        /// <summary>
        /// Created lazily on first access; Cleanup sets the field to null.
        /// </summary>
        public RelayCommand ImportCommand
        {
            get { return _importCommand ?? (_importCommand = new RelayCommand(Import)); }
        }
        #endregion
        #region ctor         
        public ImportDuplicateBulkAdjustmentDialogViewModel() : base("Bulk Adjustment Duplicate Records", "Bulk Adjustment Duplicate Records", null)
        {
        }
        #endregion
        #region methods

        /// <summary>
        /// Parameters are extracted before the status is mapped, because SetPayrollStatus reads
        /// _payrollStatus, which ExtractParameters fills. A null or non-dictionary parameter leaves
        /// the dialog unchanged.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                ExtractParameters(parameter as Dictionary<string, object>);
                SetPayrollStatus();
            }
        }

        /// <summary>
        /// Every key is optional: a missing key leaves the current value, and a value of the wrong
        /// type becomes null through the as casts.
        /// </summary>
        private void ExtractParameters(Dictionary<string, object> inputParameter)
        {
            if (inputParameter.ContainsKey("ClientName"))
            {
                ClientName = inputParameter["ClientName"] as string;
            }
            if (inputParameter.ContainsKey("PayrollStatus"))
            {
                // The as cast yields null unless the value is a boxed PayrollStatus, in which case
                // no status is shown.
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
                // Each response is wrapped in a row view model sharing this dialog's
                // NavigationContext. If the value is not a List of
                // ImportBulkAdjustmentMultiTypeResponse, the as cast gives null and Select throws
                // ArgumentNullException.
                DuplicateCrewDetailList = new List<ImportBulkAdjustmentMultiTypeResponseViewModel>((inputParameter["TransactionDetails"] as List<ImportBulkAdjustmentMultiTypeResponse>).Select((x) => new ImportBulkAdjustmentMultiTypeResponseViewModel(x, NavigationContext)));
            }

            if (inputParameter.ContainsKey("Action"))
            {
                _importExecuted = inputParameter["Action"] as Action;
            }
        }

        /// <summary>
        /// The callback runs before the dialog closes; without one, Import only closes the dialog.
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
        /// Description, colour and short code are set together from the status. With no status
        /// nothing changes, and a status value not listed in the switch updates only the
        /// description.
        /// </summary>
        private void SetPayrollStatus()
        {
            if (_payrollStatus.HasValue)
            {
                if (_payrollStatus.HasValue)
                {
                    StatusDescription = EnumsHelper.GetDescription(_payrollStatus.Value);
                    switch (_payrollStatus.Value)
                    {
                        case PayrollStatus.Open:
                            StatusColour = KPI.Positive;
                            StatusShortCode = "OP";
                            break;
                        case PayrollStatus.Submitted:
                            StatusColour = KPI.Warning;
                            StatusShortCode = "SM";
                            break;
                        // Validated and Published fall through to the same colour and short code.
                        case PayrollStatus.Validated:
                        case PayrollStatus.Published:
                            StatusColour = KPI.Orange;
                            StatusShortCode = "PP";
                            break;
                        case PayrollStatus.Simulate:
                            StatusColour = KPI.Purple;
                            StatusShortCode = "PS";
                            break;
                        case PayrollStatus.Locked:
                            StatusColour = KPI.Negative;
                            StatusShortCode = "PC";
                            break;
                        case PayrollStatus.DeletionRequested:
                            StatusColour = KPI.Yellow;
                            StatusShortCode = "PG";
                            break;
                        case PayrollStatus.Cancelled:
                            StatusColour = KPI.Cyan;
                            StatusShortCode = "PA";
                            break;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Each row is cleaned before the list is cleared and dropped; the command and callback
        /// references are released before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_duplicateCrewDetailList is not null)
            {
                _duplicateCrewDetailList.ForEach((item) => { item.Cleanup(); });
                _duplicateCrewDetailList.Clear();
                _duplicateCrewDetailList = null;
            }           
            if (_importCommand is not null)
            {
                _importCommand = null;
            }
            if(_importExecuted is not null)
            {
                _importExecuted = null;
            }
            base.Cleanup();
        }
    }
}
