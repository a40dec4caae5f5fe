/*
 * Shows crew adjustments that failed validation, under the client's pay header. Refresh reads a
 * dictionary of client id, pay period dates, a pay scale item id and a ready-made error
 * collection. It then fetches the pay scale item, stamps its name on each row, loads the header
 * and calls SetStartMarkDirty on each row. ImportAdjustmentCommand broadcasts a messenger token
 * and closes the dialog, and Cleanup releases the rows and the command.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    /// <summary>
    /// Dialog listing crew adjustments that failed validation, each tagged with the pay scale
    /// item's name, under the client's pay header.
    /// </summary>
    class ImportBulkAdjustmentValidationViewModel_MV : BaseNavigationViewModel
    {
        #region Properties

        #region Header

        private DateTime _payPeriodStartDate;
        public DateTime PayPeriodStartDate
        {
            get { return _payPeriodStartDate; }
            set { Set(() => PayPeriodStartDate, ref _payPeriodStartDate, value); }
        }

        private DateTime _payPeriodEndDate;
        public DateTime PayPeriodEndDate
        {
            get { return _payPeriodEndDate; }
            set { Set(() => PayPeriodEndDate, ref _payPeriodEndDate, value); }
        }

        private string _payFrequency;
        public string PayFrequency
        {
            get { return _payFrequency; }
            set { Set(() => PayFrequency, ref _payFrequency, value); }
        }

        private string _clientName;
        public string ClientName
        {
            get { return _clientName; }
            set { Set(() => ClientName, ref _clientName, value); }
        }

        private string _accountingCompany;
        public string AccountingCompany
        {
            get { return _accountingCompany; }
            set { Set(() => AccountingCompany, ref _accountingCompany, value); }
        }

        private string _vesselCurrency;
        public string VesselCurrency
        {
            get { return _vesselCurrency; }
            set { Set(() => VesselCurrency, ref _vesselCurrency, value); }
        }

        private bool? _isVesselOnboard;
        public bool? IsVesselOnboard
        {
            get { return _isVesselOnboard; }
            set { Set(() => IsVesselOnboard, ref _isVesselOnboard, value); }
        }

        /// <summary>
        /// Assigned only in Refresh, from the "InvalidAdjustmentDetails" entry; the as cast leaves
        /// it null when that entry holds another type.
        /// </summary>
        private ImportAdjustmentValidationErrorCollectionViewModel_NS _crewAdjustmentValidationList;
        public ImportAdjustmentValidationErrorCollectionViewModel_NS CrewAdjustmentValidationList
        {
            get { return _crewAdjustmentValidationList; }
            set { Set(() => CrewAdjustmentValidationList, ref _crewAdjustmentValidationList, value); }
        }

        /// <summary>
        /// Holds no text until Refresh runs past the item lookup, then always the same fixed
        /// sentence.
        /// </summary>
        private string _noteMessage;
        public string NoteMessage
        {
            get { return _noteMessage; }
            set { Set(() => NoteMessage, ref _noteMessage, value); }
        }

        #endregion

        private RelayCommand _importAdjustmentCommand;
        public RelayCommand ImportAdjustmentCommand
        {
            get
            {
                // Built on first read; because Cleanup nulls the field, a later read builds a
                // fresh command.
                return _importAdjustmentCommand ?? (_importAdjustmentCommand = new RelayCommand(ImportBulkAdjustments));
            }
        }
        #endregion

        #region ImportAdjustmentValidationDialogViewModel
        public ImportBulkAdjustmentValidationViewModel_MV() : base("Validation Errors", "Validation Errors")
        {
        }
        #endregion

        #region Methods

        #region Overrides

        /// <summary>
        /// async void, so exceptions here are not returned to the caller: a missing key throws
        /// KeyNotFoundException, and a date entry that is null or not a DateTime fails the unboxing
        /// cast.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            // A parameter that is not a Dictionary<string, object>, including null, leaves every
            // property unchanged.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var inputParameter = (parameter as Dictionary<string, object>);

                if (inputParameter != null)
                {
                    var clientId = inputParameter["ClientId"] as string;
                    PayPeriodStartDate = (DateTime)inputParameter["PayRollPeriodStartDate"];
                    PayPeriodEndDate = (DateTime)inputParameter["PayRollPeriodEndDate"];
                    var payId = inputParameter["PayId"] as string;
                    // The as cast turns a non-string value into null, which is then passed to the
                    // lookup unchanged.
                    var psnId = inputParameter["PsnId"] as string;

                    PayScaleItemDetail payScaleItem = null;

                    // Runs without the busy indicator; a cancellation here ends Refresh before
                    // the list is set.
                    PayScaleItemDetail psnDetail = null;
                    try
                    {
                        psnDetail = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayscaleItemDetailById(psnId, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException)
                    {
                        return;
                    }
                    payScaleItem = psnDetail;

                    // The caller passes the collection itself; this dialog takes ownership and
                    // cleans it up on close.
                    CrewAdjustmentValidationList = (inputParameter["InvalidAdjustmentDetails"] as ImportAdjustmentValidationErrorCollectionViewModel_NS);

                    // ToList takes a snapshot of the rows, so every row present at this point gets
                    // the name even if the collection changes while ForEach runs.
                    if (CrewAdjustmentValidationList != null && CrewAdjustmentValidationList.Any())
                    {
                        // Every row gets the same adjustment type; payScaleItem must not be null
                        // here or this throws.
                        CrewAdjustmentValidationList.ToList().ForEach(item =>
                        {
                            item.AdjustmentType = payScaleItem.Name;
                        });
                    }

                    // Set after the rows are tagged, and before the header call is awaited.
                    NoteMessage = "There were errors while importing the adjustment(s) for the following crew(s), therefore, adjustment(s) for these crew(s) will not be imported.";

                    // The header loads before rows are marked, so marking starts from the final
                    // loaded state.
                    await Task.WhenAll(GetHeaderDetails(clientId));

                    // Checked again because the null case skipped the tagging block above and can
                    // still reach this line.
                    if (CrewAdjustmentValidationList != null)
                        CrewAdjustmentValidationList.ToList().ForEach(av => av.SetStartMarkDirty());
                }
            }
        }

        #region Private
        /// <summary>
        /// Loads the header fields only for a non-blank client id. The busy indicator is released
        /// in finally, so it is removed on success, cancellation or any other exception. A
        /// cancelled or null response leaves the previous header values in place.
        /// </summary>
        private async Task GetHeaderDetails(string clientId)
        {
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                ClientSetUpResponse clientEntity = null;
                AddIsBusy();
                try
                {
                    var request = new PayrollClientHeaderRequest { ClientId = clientId };
                    clientEntity = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    // do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (clientEntity != null)
                {
                    PayFrequency = clientEntity.FrequencyDescription;
                    ClientName = clientEntity.ClientName;
                    // With id "AC1" and name "Main" this shows "AC1 - Main"; with a null or empty
                    // id it shows just "Main".
                    AccountingCompany = (!string.IsNullOrEmpty(clientEntity.AccountingCompanyId)) ? clientEntity.AccountingCompanyId + " - " + clientEntity.AccountingCompanyName : clientEntity.AccountingCompanyName;
                    VesselCurrency = clientEntity.VesselCurrencyId;
                    // A null onboard flag from the service becomes false, so after a successful
                    // load this property never holds null.
                    IsVesselOnboard = clientEntity.IsVesselOnboard ?? false;
                }
            }
        }
        #endregion

        #region Public

        #region CloseBehaviour

        private void ImportBulkAdjustments()
        {
            // The same string is message and token; the import runs in whichever listener is
            // registered for it.
            Messenger.Default.Send("ImportAdjustmentToken", "ImportAdjustmentToken");
            // Runs straight after Send returns, whether or not the import succeeds.
            CloseAfterSave();
        }

        public override void Cleanup()
        {
            // Items are cleaned before the reference is dropped, since this dialog owns the
            // collection.
            if (CrewAdjustmentValidationList != null)
            {
                CrewAdjustmentValidationList.CleanupItems();
                // Setting the property to null raises a change notification, so bound views drop
                // the rows.
                CrewAdjustmentValidationList = null;
            }
            // Nulled so the cleaned-up dialog keeps no command instance.
            _importAdjustmentCommand = null;

            base.Cleanup();
        }


        #endregion

        #endregion

        #endregion

        #endregion
    }
}
