/*
 * Drives a dialog that lists bulk adjustment validation results before an import. Refresh takes a
 * string-keyed dictionary and copies the header values (client, period, currency, payroll status).
 * It wraps each transaction detail in ImportBulkAdjustmentMultiTypeResponseViewModel and stores a
 * caller-supplied callback. SetPayrollStatus then maps the stored status to a colour, a two-letter
 * code and a description. ImportCommand runs the callback and closes the dialog, so the caller
 * performs the actual import; Cleanup releases the rows and drops the command and the callback.
 */
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    #region Usings

    using System;
    using System.Linq;
    using System.Collections.Generic;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.GrossPayroll;
    using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.GrossPayroll.ViewModel.Data;
    using EvraTo.Framework.Common.Module;
    using EvraTo.Framework.GrossPayroll.MultipleVessel;
    
    #endregion


    public class ImportMultiTypeBulkAdjustmentVallidationDialogViewModel_MV : BaseNavigationViewModel
    {

        #region Members

        /// <summary>
        /// Callback supplied under the Action key; Import invokes it, so this view model does not
        /// perform the import itself.
        /// </summary>
        private Action _importExecuted = null;
        /// <summary>
        /// Raw status taken from the parameter dictionary; it is kept private and turned into the
        /// display properties by SetPayrollStatus.
        /// </summary>
        private PayrollStatus? _payrollStatus;
        #endregion
        #region Properties 

        private string _clientName;
        /// <summary>
        /// ClientName
        /// </summary>
        public string ClientName
        {
            get { return _clientName; }
            set { Set(() => ClientName, ref _clientName, value); }
        }
        private string _payrollPeriod;
        /// <summary>
        /// PayrollPeriod
        /// </summary>
        public string PayrollPeriod
        {
            get { return _payrollPeriod; }
            set { Set(() => PayrollPeriod, ref _payrollPeriod, value); }
        }
        private string _currency;
        /// <summary>
        /// Currency
        /// </summary>
        public string Currency
        {
            get { return _currency; }
            set { Set(() => Currency, ref _currency, value); }
        }
        /// <summary>
        /// Set only by SetPayrollStatus; a status with no matching case leaves the previous colour
        /// in place.
        /// </summary>
        private KPI _statusColour;
        /// <summary>
        /// StatusColour
        /// </summary>
        public KPI StatusColour
        {
            get { return _statusColour; }
            set { Set(() => StatusColour, ref _statusColour, value); }
        }
        private string _statusShortCode;
        /// <summary>
        /// StatusShortCode
        /// </summary>
        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set { Set(() => StatusShortCode, ref _statusShortCode, value); }
        }
        private string _statusDescription;
        /// <summary>
        /// StatusDescription
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { Set(() => StatusDescription, ref _statusDescription, value); }
        }

        /// <summary>
        /// A plain List rather than an observable collection: the view sees changes only when the
        /// property is reassigned, not when items are added or removed.
        /// </summary>
        private List<ImportBulkAdjustmentMultiTypeResponseViewModel> _validationCrewDetailList;
        /// <summary>
        /// ValidationCrewDetailList
        /// </summary>
        public List<ImportBulkAdjustmentMultiTypeResponseViewModel> ValidationCrewDetailList
        {
            get { return _validationCrewDetailList; }
            set { Set(() => ValidationCrewDetailList, ref _validationCrewDetailList, value); }
        }

        private RelayCommand _importCommand;
        /// <summary>
        /// Gets the ImportCommand.
        /// </summary>
        public RelayCommand ImportCommand
        {
            get
            {
                // The command is created on first read and cached, so every binding shares one
                // instance until Cleanup clears the field.
                return _importCommand ??
                       (_importCommand =
                        new RelayCommand(Import));
            }
        }

        #endregion




        public ImportMultiTypeBulkAdjustmentVallidationDialogViewModel_MV()
            : base("Bulk Adjustment Validation Errors", "Bulk Adjustment Validation Errors", null)
        {

        }
        #region Methods

        /// <summary>
        /// Parameters other than a Dictionary&lt;string, object&gt;, including null, are ignored
        /// and leave every property as it was. SetPayrollStatus must run after ExtractParameters
        /// because it reads the status that extraction stores.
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
        /// Each key is optional and read only if present, so a missing key keeps the current value.
        /// Values are read with as, so a value of the wrong type becomes null rather than raising a
        /// cast error.
        /// </summary>
        private void ExtractParameters(Dictionary<string, object> inputParameter)
        {


            if (inputParameter.ContainsKey("ClientName"))
            {
                ClientName = inputParameter["ClientName"] as string;
            }


            if (inputParameter.ContainsKey("PayrollStatus"))
            {
                // A boxed PayrollStatus unboxes to the nullable here; a value of any other type
                // gives null, which SetPayrollStatus then skips.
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
                // The TransactionDetails value is expected to be a
                // List<ImportBulkAdjustmentMultiTypeResponse>. Each row is wrapped with this view
                // model's NavigationContext; for example, three response rows give three wrapper
                // view models in the same order.
                ValidationCrewDetailList = new List<ImportBulkAdjustmentMultiTypeResponseViewModel>(              
                    (inputParameter["TransactionDetails"] as List<ImportBulkAdjustmentMultiTypeResponse>).Select(x => new ImportBulkAdjustmentMultiTypeResponseViewModel(x, NavigationContext)));
            }

            if (inputParameter.ContainsKey("Action"))
            {
                _importExecuted = inputParameter["Action"] as Action;
            }
        }
        /// <summary>
        /// The callback runs before the dialog closes; with no callback the dialog simply closes.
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
        /// Acts only when a status has been stored. The description comes from the enum value
        /// through EnumsHelper, and the colour and code come from the switch.
        /// </summary>
        private void SetPayrollStatus()
        {
            if (_payrollStatus != null && _payrollStatus.HasValue)
            {
                StatusDescription = EnumsHelper.GetDescription<PayrollStatus>(_payrollStatus.Value);
                // A status without a case keeps the earlier colour and code, while the description
                // above is still updated.
                switch (_payrollStatus)
                {
                    case PayrollStatus.Open:
                        StatusColour = KPI.KpiRed;
                        StatusShortCode = "OP";
                        break;
                    case PayrollStatus.Submitted:
                        StatusColour = KPI.KPIYellow;
                        StatusShortCode = "SM";
                        break;
                    
                    // Approved and Pending_Post_Audit share one branch, so both show the flora
                    // colour and the PP code.
                    case PayrollStatus.Approved:
                    case PayrollStatus.Pending_Post_Audit:
                        StatusColour = KPI.KpiFlora;
                        StatusShortCode = "PP";
                        break;
                    case PayrollStatus.Ready_For_Posting:
                        StatusColour = KPI.KpiCyan;
                        StatusShortCode = "PS";
                        break;
                    case PayrollStatus.Confirmed:
                        StatusColour = KPI.KPIGreen;
                        StatusShortCode = "PC";
                        break;
                    case PayrollStatus.Posted:
                        StatusColour = KPI.KpiGrey;
                        StatusShortCode = "PG";
                        break;
                    case PayrollStatus.Paused:
                        StatusColour = KPI.KpiBlue;
                        StatusShortCode = "PA";
                        break;
                }

            }

        }
        #endregion
        /// <summary>
        /// Each row's Cleanup runs before the list is cleared and dropped. The command and callback
        /// references are also dropped, so a later read of ImportCommand builds a new command.
        /// </summary>
        public override void Cleanup()
        {
            if (_validationCrewDetailList != null)
            {
                _validationCrewDetailList.ForEach(item => item.Cleanup());
                _validationCrewDetailList.Clear();
                _validationCrewDetailList = null;
            }
            if(_importCommand!=null)
                _importCommand=null;

            if(_importExecuted!=null)
                _importExecuted = null;
            base.Cleanup();
        }

    }
}
