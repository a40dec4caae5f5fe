/*
 * Loads a list of auxiliary-code bill rows from the finance API, wraps each row for editing, lets
 * the user load lookup options per row, and saves every row back in one call. Refresh reads the
 * load request and an optional callback from a dictionary parameter, starts the load, backs up
 * each row already present, and looks up the accounting company to set the base currency. Save
 * validates, sends all rows, shows a success or error alert, runs the callback and closes the
 * dialog. Each AddIsBusy is paired with a RemoveIsBusy in a finally block. Cleanup drops the rows,
 * the selection, the commands and the callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.Model;
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class CompleteAuxCodeBillsDialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Rows shown in the dialog. GetCompleteAuxCode replaces the whole list, and SaveAuxCode
        /// sends one record for each entry.
        /// </summary>
        private List<AuxCodeBillsWrapperViewModel> _auxCodeCollection;
        /// <summary>
        /// Callback passed in under the "RefreshOnChange" key. Save runs it after the save attempt
        /// and before closing; it stays null when the key is absent.
        /// </summary>
        private Action _refreshOnChange;
        private AuxCodeBillsWrapperViewModel _selectedItem;
        private string _baseCurrency;

        /// <summary>
        /// Taken from the request's SrcCoyId and kept between refreshes. Refresh uses it to look up
        /// the company's currency.
        /// </summary>
        private string _accountingCmpId;

        private RelayCommand<AuxCodeBillsWrapperViewModel> _getAuxiliariesCommand;
        private RelayCommand _saveCommand;
        #endregion

        #region Public Members

        public List<AuxCodeBillsWrapperViewModel> AuxCodeCollection
        {
            get { return _auxCodeCollection; }
            set { Set(() => AuxCodeCollection, ref _auxCodeCollection, value); }
        }

        public AuxCodeBillsWrapperViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                Set(() => SelectedItem, ref _selectedItem, value);
                RaisePropertyChanged(() => SelectedItem);
                // AddIsDirty is only called once a collection has been set, so a selection made
                // while the list is still null does not flag changes.
                if (AuxCodeCollection != null)
                {
                    AddIsDirty();
                }

            }
        }
        public string BaseCurrency
        {
            get { return _baseCurrency; }
            set { Set(() => BaseCurrency, ref _baseCurrency, value); }
        }
        public RelayCommand<AuxCodeBillsWrapperViewModel> GetAuxiliariesCommand
        {
            // Created on first access and reused afterwards; the command parameter is the row
            // whose lookups should be loaded.
            get { return _getAuxiliariesCommand ?? (_getAuxiliariesCommand = new RelayCommand<AuxCodeBillsWrapperViewModel>(GetDebitAuxiliaryDescriptions)); }
        }
        public RelayCommand SaveCommand
        {
            // CanSave returns true, so the command is always enabled and Validate inside Save is
            // the only gate.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        #region Constructor

        public CompleteAuxCodeBillsDialogViewModel()
            : base("Complete Aux Code", "Complete Aux Code")
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Get Complete Aux Code
        /// </summary>
        /// <param name="request">complete aux code request</param>
        /// <returns></returns>
        private async Task<List<AuxCodeBillsWrapperViewModel>> GetCompleteAuxCode(CompleteAuxCodeRequest request)
        {
            ReleaseCurrentCancelationToken();
            // Each load gets a fresh token after the previous one is released.
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                var data = await VMService.DataService.SSFinanceAPI.GetCompleteAuxCode(request, token);
                if (data != null)
                {
                    // Each API item is copied field by field into a new CompleteAuxCodeResponse
                    // and wrapped with this dialog's NavigationContext; assigning through the
                    // property raises change notification.
                    AuxCodeCollection = data.Select(item => new AuxCodeBillsWrapperViewModel(new CompleteAuxCodeResponse { AccId = item.AccId, Amount = item.Amount, Desc = item.Desc, AuxCnt = item.AuxCnt, AuxDetails = item.AuxDetails }, NavigationContext)).ToList();
                    return AuxCodeCollection;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Reached when the API returns null or the call is canceled: an empty list is returned
            // and AuxCodeCollection keeps its previous value.
            return new List<AuxCodeBillsWrapperViewModel>();
        }

        /// <summary>
        /// GetDebitAuxiliaryDescriptions
        /// </summary>
        /// <param name="detailLevelViewModel"></param>
        private async void GetDebitAuxiliaryDescriptions(AuxCodeBillsWrapperViewModel detailLevelViewModel)
        {
            // Loads lookups only for the row passed as the command parameter; a null parameter
            // does nothing.
            if (detailLevelViewModel != null)
            {
                await detailLevelViewModel.AuxiliaryLookups.GetAuxiliaries();
            }
        }

        /// <summary>
        /// Save
        /// </summary>
        private async void Save()
        {
            // When validation fails, nothing is saved and the dialog stays open.
            if (Validate())
            {
                // Awaited so that the callback and closing happen only after the save call and its
                // alert have finished.
                await SaveAuxCode(GetCurrentCancellationToken());
                if (_refreshOnChange != null)
                {
                    _refreshOnChange();
                }
                CloseAfterSave();
            }
        }

        /// <summary>
        /// SaveAuxCode
        /// </summary>
        /// <returns></returns>
        private async Task SaveAuxCode(CancellationToken token)
        {
            // Builds one flat record per row: the two ids come from the wrapper and the rest from
            // its AuxDetails. AuxCodeCollection and every row's AuxDetails must be non-null here.
            var responseList = new List<BillingInputAuxListResponse>();
            foreach (var item in AuxCodeCollection)
            {
                BillingInputAuxListResponse response = new BillingInputAuxListResponse();
                response.HBI_Id = item.HbiId;
                response.HBA_Id = item.HbaId;
                response.RATId = item.AuxDetails.RATId;
                response.GLTId = item.AuxDetails.GLTId;
                response.GLRId = item.AuxDetails.GLRId;
                response.IDRId = item.AuxDetails.IDRId;
                response.VesselShortCode = item.AuxDetails.VesselShortCode;
                response.AuxGen1ShortCode = item.AuxDetails.AuxGen1ShortCode;
                response.AuxGen2ShortCode = item.AuxDetails.AuxGen2ShortCode;
                response.AuxGen3ShortCode = item.AuxDetails.AuxGen3ShortCode;
                response.AuxVesselShortCode = item.AuxDetails.AuxVesselShortCode;
                response.SeasonalShortCode = item.AuxDetails.SeasonalShortCode;
                response.NationalityShortCode = item.AuxDetails.NationalityShortCode;
                response.RankShortCode = item.AuxDetails.RankShortCode;
                response.AuoShortCode = item.AuxDetails.AuoShortCode;
                response.HFMC1ShortCode = item.AuxDetails.HFMC1ShortCode;
                response.HFMC3ShortCode = item.AuxDetails.HFMC3ShortCode;
                responseList.Add(response);
            }

            // Stays null if the save is canceled, which leads to the error alert below.
            int? result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSFinanceAPI.SaveCompleteAuxCode(responseList, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Any returned value, including 0, counts as success; only a null result, as after
            // cancellation, shows the error message.
            if (result.HasValue && result.HasValue)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, Messages.AuxCodeSavedSuccessfully);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, Messages.AuxCodeFailed);
            }
        }

        /// <summary>
        /// CanSave
        /// </summary>
        /// <returns></returns>
        private bool CanSave()
        {
            return true;
        }

        /// <summary>
        /// GetAccountingCompanyById
        /// </summary>
        /// <param name="accountingCompanyId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task<AccCompanyDetail> GetAccountingCompanyById(string accountingCompanyId, CancellationToken token)
        {
            AccCompanyDetail baseParamater = null;
            AddIsBusy();
            try
            {
                // An empty or whitespace id skips the service call, and the method returns null.
                if (!string.IsNullOrWhiteSpace(accountingCompanyId))
                {
                    baseParamater = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(accountingCompanyId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return baseParamater;
        }


        /// <summary>
        ///  Refresh
        /// </summary>
        /// <param name="parameter"></param>
        protected override async void Refresh(object parameter)
        {
            // Only a Dictionary<string, object> is read. Any other parameter still runs the backup
            // and currency steps below using state from earlier refreshes.
            if (parameter != null)
            {
                var inputParameter = parameter as Dictionary<string, object>;
                CompleteAuxCodeRequest request = null;
                if (inputParameter != null)
                {
                    if (inputParameter.ContainsKey("AuxCodeCollection"))
                    {
                        // The value must be a CompleteAuxCodeRequest, because its SrcCoyId is read
                        // two lines below.
                        request = inputParameter["AuxCodeCollection"] as CompleteAuxCodeRequest;
                        // The call is not awaited, so the steps below run while the rows are still
                        // being loaded.
                        GetCompleteAuxCode(request);
                        _accountingCmpId = request.SrcCoyId;

                    }
                    if (inputParameter.ContainsKey("RefreshOnChange"))
                    {
                        _refreshOnChange = inputParameter["RefreshOnChange"] as Action;
                    }
                }
            }

            if (AuxCodeCollection != null)
            {
                // Backs up each row that is in the collection at this moment.
                AuxCodeCollection.ToList().ForEach(x => x.TakeAuxBackup());
            }
            // The company id persists from an earlier refresh, so the currency lookup repeats even
            // when the parameter has no "AuxCodeCollection" key.
            if (_accountingCmpId != null)
            {
                CancellationToken token = GetCurrentCancellationToken();
                AccCompanyDetail AccountingCmp = null;
                AddIsBusy();
                try
                {
                    AccountingCmp = await GetAccountingCompanyById(_accountingCmpId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A null result, from cancellation or an empty id, leaves BaseCurrency at its
                // previous value.
                if (AccountingCmp != null)
                {
                    BaseCurrency = AccountingCmp.CoyCurr;
                }
            }
            // The base refresh runs last, after the awaited currency lookup.
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            if (AuxCodeCollection != null)
            {
                AuxCodeCollection.Clear();
                AuxCodeCollection = null;
            }

            if (SelectedItem != null)
            {
                // Setting SelectedItem to null goes through its setter. AuxCodeCollection was
                // already set to null above, so the setter does not call AddIsDirty during
                // cleanup.
                SelectedItem.Cleanup();
                SelectedItem = null;
            }
            _getAuxiliariesCommand = null;
            _saveCommand = null;
            _refreshOnChange = null;
            base.Cleanup();
        }
        #endregion
    }
}
