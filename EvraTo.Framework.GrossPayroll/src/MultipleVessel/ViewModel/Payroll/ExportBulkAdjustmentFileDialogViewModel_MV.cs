using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Core;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    /// <summary>
    /// View model for the view ExportBulkAdjustmentFileDialog.
    /// </summary>
    public class ExportBulkAdjustmentFileDialogViewModel_MV : BaseNavigationViewModel
    {
        #region Variable/Property
        /// <summary>
        /// The parameter contains clientId.
        /// </summary>
        private string _clientId;

        /// <summary>
        /// The parameter contains payId.
        /// </summary>
        private string _payId;
        private string _clientName;

        /// <summary>
        /// Gets or sets the client name.
        /// </summary>
        public string ClientName
        {
            get
            {
                return _clientName;
            }
            set
            {
                Set(() => ClientName, ref _clientName, value);
            }
        }

        private string _payPeriodDescription;

        /// <summary>
        /// Gets or sets the pay period description.
        /// </summary>
        public string PayPeriodDescription
        {
            get
            {
                return _payPeriodDescription;
            }
            set
            {
                Set(() => PayPeriodDescription, ref _payPeriodDescription, value);
            }
        }

        private List<ManualAdjustmentResponse> _adjustmentList;

        /// <summary>
        /// Gets or sets the adjustment show available for exporting.
        /// </summary>
        public List<ManualAdjustmentResponse> AdjustmentList
        {
            get
            {
                return _adjustmentList;
            }
            set
            {
                Set(() => AdjustmentList, ref _adjustmentList, value);
            }
        }

        private ManualAdjustmentResponse _selectedAdjustment;

        /// <summary>
        /// Gets or sets the selected adjustment.
        /// </summary>
        public ManualAdjustmentResponse SelectedAdjustment
        {
            get
            {
                return _selectedAdjustment;
            }
            set
            {
                Set(() => SelectedAdjustment, ref _selectedAdjustment, value);
            }
        }

        private RelayCommand _exportCommand;

        /// <summary>
        /// Gets the export command.
        /// </summary>
        public RelayCommand ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand(ExportToBulkAdjustmentFile));
            }
        }

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportBulkAdjustmentFileDialogViewModel_MV"/> class.
        /// </summary>
        public ExportBulkAdjustmentFileDialogViewModel_MV() : base("Export Bulk Adjustment", "Export Bulk Adjustment")
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method to export to adjustment bulk update file.
        /// </summary>
        private async void ExportToBulkAdjustmentFile()
        {
            // An export needs a pay id and a passing validation, which means an adjustment must be
            // selected. Otherwise the click does nothing and the dialog stays open.
            if (!string.IsNullOrWhiteSpace(_payId) && Validate())
            {
                // Releasing the previous token first gives this export its own token, separate
                // from any earlier adjustment-list load.
                ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken token = GetCurrentCancellationToken();
                string _exportId = null;
                AddIsBusy();
                try
                {                
                    _exportId = await VMService.DataService.GrossPayrollServiceCoreAPI.ExportPayrollBulkAdjustmentTemplateBatch_MV(_payId, SelectedAdjustment.PayScaleItemId, token);
                }
                catch (OperationCanceledException)
                {
                    // do nothing for cancellation requests
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled or empty response leaves the id empty, so it is reported as a
                // failure.
                if (!string.IsNullOrWhiteSpace(_exportId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Export bulk adjustment process request initialized successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Export bulk adjustment process request initialization failed.");
                }

                // The dialog closes after either message, so a failed request must be started
                // again from a new dialog.
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Method to load adjustment list.
        /// </summary>
        private async Task GetAdjustmentListAsync()
        {
            if (!string.IsNullOrWhiteSpace(_clientId))
            {
                // The adjustment list load uses the current token, and a later export releases it,
                // which may cancel a load that has not finished.
                ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken token = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    // The second argument is passed as true for every load. If the call is
                    // cancelled, AdjustmentList keeps its previous value.
                    AdjustmentList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAdjustmentsByClientId(_clientId, true, token);
                }
                catch (OperationCanceledException)
                {
                    // do nothing for cancellation requests
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return;
        }

        /// <summary>
        /// The rule blocks export until an adjustment is chosen, and the rule supplies the message
        /// that is shown.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => SelectedAdjustment, () =>
            {
                return (SelectedAdjustment == null) ? Messages.AdjustmentCannotBeEmpty : null;
            });
        }

        #endregion

        #region BaseNavigationViewModel
        /// <summary>
        /// Initialises all your variables. The parameter is passed in by the InitialiseViewModel method of VMServices.
        /// Be aware that every Initialise method you implement you should pass true to InitialiseViewModel
        /// call in the base to ensure base.Initialise() is called.
        /// </summary>
        protected override void Initialise()
        {
            // The rules are registered before base initialisation, so they exist before the base
            // class does any setup that could validate.
            CreateValidationRules();
            base.Initialise();
        }

        /// <summary>
        /// Refreshes the View with updated data. Use it to bind data to your ViewModel.
        /// </summary>
        /// <param name="parameter">Dictionary holding the client, pay period and pay details.</param>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // A parameter that is not a dictionary gives null here, and the ContainsKey call
                // then throws. ClientName and PayPeriodDescription are optional. ClientId and
                // PayId are required, and reading either throws if its key is absent.
                Dictionary<string, object> data = parameter as Dictionary<string, object>;
                if (data.ContainsKey("ClientName"))
                {
                    ClientName = (string)data["ClientName"];
                }
                if (data.ContainsKey("PayPeriodDescription"))
                {
                    PayPeriodDescription = (string)data["PayPeriodDescription"];
                }

                _clientId = data["ClientId"] as string;
                _payId = data["PayId"] as string;
            }

            // The load is started and not awaited, so base.Refresh runs while the adjustment list
            // is still loading. Errors other than cancellation are not observed here.
            var getData = GetAdjustmentListAsync();

            // Call the BaseViewModel Refresh
            base.Refresh(parameter);
        }

        /// <summary>
        /// Ensure resources are disposed.
        /// </summary>
        public override void Cleanup()
        {
            // The list is cleared before it is dropped, which also empties any other holder of the
            // same list instance.
            if (AdjustmentList != null)
            {
                AdjustmentList.Clear();
                AdjustmentList = null;
            }

            if (SelectedAdjustment != null)
            {
                SelectedAdjustment = null;
            }

            _exportCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
