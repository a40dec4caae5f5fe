/*
 * Loads validation details for the IBAN passed in through navigation, exposes them with a one-row
 * SEPA schema table for binding, and can hand the loaded details back to the caller through a
 * callback. RefreshAsync runs first: it stores the callback, the IBAN and the copy-button flag,
 * then awaits GetIBanDetails, which queries the data service while the busy indicator is shown. A
 * response with no failure messages fills IBanDetails, IsIbanValid and SepaDetails; otherwise its
 * first failure message is shown as a warning. CopyIbanCommand passes the details to the stored
 * callback and closes the view, and Cleanup releases the callback, the details and the table.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    public partial class BankDetalsIBanViewModel : BaseNavigationViewModel
    {
        private System.Action<IBANValidateResponse> _setBankDetails;
        private string _iBanHistory;
        private IBANValidateResponse _iBanDetails;
        private bool _isCopyButtonVisble;
        private bool _isIbanValid;
        private DataTable _sepaDetails;

        private RelayCommand _copyIbanCommand;
        public RelayCommand CopyIbanCommand { get { return _copyIbanCommand ?? (_copyIbanCommand = new RelayCommand(CopyIbanDetails)); } }

        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter returns without loading, so any earlier state stays as it was.
            if (parameter == null)
            {
                return;
            }
            // The dictionary must hold the keys "isNavigationFromAdd" (a bool), "Action" and
            // "Iban"; a missing key throws, while a wrong type for "Action" or "Iban" leaves that
            // field null.
            Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
            IsCopyButtonVisible = (bool)parameters["isNavigationFromAdd"];
            _setBankDetails = parameters["Action"] as System.Action<IBANValidateResponse>;
            _iBanHistory = parameters["Iban"] as string;
            await GetIBanDetails();
        }

        private async Task GetIBanDetails()
        {
            IBANValidateResponse result = null;
            AddIsBusy();
            try
            {
                // A cancelled request leaves result null, so nothing is shown; the finally block
                // removes the busy indicator whether the call succeeds, is cancelled or throws.
                result = await VMService.DataService.ShipsureMaintainerService.GetIBANDetails(_iBanHistory);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                // The response counts as a success only when its failure list is null or empty.
                if (result.IBANReqFailedMessage == null || !result.IBANReqFailedMessage.Any())
                {
                    IBanDetails = result;
                    // IsIbanValid is true only when the status ID matches this exact code.
                    IsIbanValid = result.IBANValidationStatusID == "VGRP000002";
                    if (result.IBANSEPASchemas != null && result.IBANSEPASchemas.Any())
                    {
                        // Builds a single row with one column per schema, named by SEPASchemaName,
                        // holding "Yes" or "No"; for example, schemas A (passed) and B (failed)
                        // give columns A and B with the values Yes and No. Two schemas with the
                        // same name make Columns.Add throw. With no schemas, SepaDetails keeps its
                        // earlier value.
                        DataTable dt = new DataTable();
                        DataRow row = dt.NewRow();
                        foreach (var item in result.IBANSEPASchemas)
                        {
                            string colName = item.SEPASchemaName;
                            dt.Columns.Add(colName);
                            row[item.SEPASchemaName] = item.SEPASchemaPassed ? "Yes" : "No";
                        }
                        dt.Rows.Add(row);
                        if (dt != null)
                        {
                            SepaDetails = dt;
                        }
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, result.IBANReqFailedMessage.FirstOrDefault().Message);
                }
            }
        }

        /// <summary>
        /// Without a stored callback the command does nothing and the view stays open.
        /// </summary>
        private void CopyIbanDetails()
        {
            if (_setBankDetails != null)
            {
                _setBankDetails(IBanDetails);
                Close();
            }
        }

        public override void Cleanup()
        {
            _setBankDetails = null;
            IBanDetails = null;
            _setBankDetails = null;
            _copyIbanCommand = null;
            if (SepaDetails != null)
            {
                // The rows are cleared before the table reference is dropped.
                SepaDetails.Clear();
                SepaDetails = null;
            }
            base.Cleanup();
        }


        /// <summary>
        /// Raises a change notification on every set so bound views update.
        /// </summary>
        public IBANValidateResponse IBanDetails
        {
            get { return _iBanDetails; }
            set
            {
                _iBanDetails = value;
                RaisePropertyChanged(() => IBanDetails);
            }
        }

        /// <summary>
        /// Gets or sets whether the IBAN details can be copied back to the bank detail, which is the
        /// case when the view was opened from adding a bank detail.
        /// </summary>
        public bool IsCopyButtonVisible
        {
            get { return _isCopyButtonVisble; }
            set
            {
                _isCopyButtonVisble = value;
                RaisePropertyChanged(() => IsCopyButtonVisible);
            }
        }

        /// <summary>
        /// Raises a change notification on every set so bound views update.
        /// </summary>
        public bool IsIbanValid
        {
            get { return _isIbanValid; }
            set
            {
                _isIbanValid = value;
                RaisePropertyChanged(() => IsIbanValid);
            }
        }

        public DataTable SepaDetails
        {
            get { return _sepaDetails; }
            set
            {
                _sepaDetails = value;
                RaisePropertyChanged(() => SepaDetails);
            }
        }
    }
}
