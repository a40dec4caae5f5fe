/*
 * Lets the user pick a manual adjustment for a pay period and request a bulk adjustment template
 * export for it. Refresh takes client and pay ids plus display text from a parameter dictionary
 * and starts loading the client's adjustments without waiting. ExportCommand needs a pay id and a
 * passing validation, asks the gross payroll service to start the export, reports the outcome in
 * an alert and closes the dialog. The validation rule is registered in Initialise, before any
 * export can run.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    class ExportBulkAdjustmentFileDialogViewModel : BaseNavigationViewModel
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ExportBulkAdjustmentFileDialogViewModel() : base("Export Bulk Adjustment", "Export Bulk Adjustment", null)
        {

        }
        #endregion

        #region Properties

        /// <summary>
        /// Set only by Refresh and not bound to the view; they select what GetAdjustmentListAsync
        /// loads and what ExportToBulkAdjustmentFile exports.
        /// </summary>
        private string _clientId;
        private string _payId;

        private string _clientName;
        public string ClientName { get { return _clientName; } set { Set(() => ClientName, ref _clientName, value); } }

        private string _payPeriodDescription;
        public string PayPeriodDescription { get { return _payPeriodDescription; } set { Set(() => PayPeriodDescription, ref _payPeriodDescription, value); } }

        private List<ManualAdjustmentResponse> _adjustmentList;
        public List<ManualAdjustmentResponse> AdjustmentList { get { return _adjustmentList; } set { Set(() => AdjustmentList, ref _adjustmentList, value); } }

        private ManualAdjustmentResponse _selectedAdjustment;
        public ManualAdjustmentResponse SelectedAdjustment { get { return _selectedAdjustment; } set { Set(() => SelectedAdjustment, ref _selectedAdjustment, value); } }

        #region Commands

        private RelayCommand _exportCommand;
        public RelayCommand ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand(ExportToBulkAdjustmentFile));
            }
        }

        #endregion


        #endregion

        #region Methods 
        /// <summary>
        /// Command handler; a blank pay id or a failed Validate returns without a call, an alert or
        /// closing.
        /// </summary>
        private async void ExportToBulkAdjustmentFile()
        {
            if (!string.IsNullOrWhiteSpace(_payId))
            {
                if (Validate())
                {
                    ReleaseCurrentCancelationToken();
                    var token = GetCurrentCancellationToken();
                    
                    var _exportId = string.Empty;
                    AddIsBusy();
                    
                    try
                    {
                        // SelectedAdjustment is the value guarded by the rule from
                        // CreateValidationRules; the returned export id signals whether the
                        // request started.
                        _exportId = await VMService.DataService.GrossPayrollServiceCoreAPI.ExportPayrollBulkAdjustmentTemplateBatch(_payId,SelectedAdjustment.PayScaleItemId, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // A cancelled call or a blank id from the service gives the error alert; the
                    // dialog closes in both cases.
                    if (!string.IsNullOrWhiteSpace(_exportId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Info, "Export bulk adjustment process request initialized successfully.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Export bulk adjustment process request initialization failed.");
                    }
                    CloseAfterSave();
                }
            }
            
        }

        /// <summary>
        /// A blank client id skips the call; cancellation leaves AdjustmentList at its earlier
        /// value.
        /// </summary>
        private async Task GetAdjustmentListAsync()
        {
            if (!string.IsNullOrWhiteSpace(_clientId))
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                AddIsBusy();

                try
                {
                    AdjustmentList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAdjustmentsByClientId(_clientId, true, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private void CreateValidationRules()
        {
            // The rule returns the message while nothing is selected and null once an adjustment
            // is chosen.
            AddPropertyValidation(() => SelectedAdjustment, () => SelectedAdjustment == null ? Messages.AdjustmentCannotBeEmpty : null);
        }
        #endregion

        #region Overriden Method

        /// <summary>
        /// Rules are added before the base initialisation runs.
        /// </summary>
        protected override void Initialise()
        {
            CreateValidationRules();
            base.Initialise();
        }
        protected override void Refresh(object parameter)
        {

            if (parameter != null)
            {
                var _parameter = parameter as Dictionary<string, object>;
                if (_parameter.ContainsKey("ClientName")) { ClientName = (string)_parameter["ClientName"]; }
                if (_parameter.ContainsKey("PayPeriodDescription")) { PayPeriodDescription = (string)_parameter["PayPeriodDescription"]; }

                // ClientId and PayId are read by indexer, so the dictionary must contain both
                // keys; ClientName and PayPeriodDescription are optional.
                _clientId = _parameter["ClientId"] as string;
                _payId = _parameter["PayId"] as string;
            }

            // Started without awaiting, so Refresh and the base refresh finish before the
            // adjustment list arrives.
            Task _ = GetAdjustmentListAsync();
            base.Refresh(parameter);
        }

        /// <summary>
        /// Empties and drops the adjustment list, clears the selection and drops the command before
        /// the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if(AdjustmentList != null)
            {
                AdjustmentList.Clear();
                AdjustmentList = null;
            }

            if(SelectedAdjustment != null)
            {
                SelectedAdjustment = null;
            }
            _exportCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
