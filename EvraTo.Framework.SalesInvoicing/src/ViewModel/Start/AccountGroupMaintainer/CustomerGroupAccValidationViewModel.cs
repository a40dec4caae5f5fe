/*
 * Alert dialog that lists the destination customer's accounts that stop a customer copy. Refresh
 * reads the destination name and the account list from the navigation parameters and builds the
 * alert text. CopyAccountsCommand puts a one-line summary of the account ids on the clipboard.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.AccountGroupMaintainer
{
    public class CustomerGroupAccValidationViewModel : BaseNavigationViewModel
    {
        private string _destinationCustName;
        /// <summary>
        /// Built in Refresh from the destination name; stays null if that key is missing.
        /// </summary>
        public string AlertText
        {
            get { return _alertText; }
            set { Set(() => AlertText, ref _alertText, value); }
        }

        private string _alertText;

        private List<GroupAccountMappingResponse> _accountsList;
        public List<GroupAccountMappingResponse> AccountsList
        {
            get { return _accountsList; }
            set { Set(() => AccountsList, ref _accountsList, value); }
        }

        public CustomerGroupAccValidationViewModel() : base("Alert", "Alert")
        {
        }

     
        #region Bounded Commands
        private RelayCommand _copyAccountsCommand;

        public RelayCommand CopyAccountsCommand
        {
            get
            {
                return _copyAccountsCommand ?? (_copyAccountsCommand = new RelayCommand(Copy));
            }
        }

        /// <summary>
        /// The parameter is expected to be a Dictionary&lt;string, object&gt; holding
        /// "DestinationCustCmpName" and "Accounts", the same keys the copy dialog sends.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var parameters = parameter as Dictionary<string, object>;

                if (parameters.ContainsKey("DestinationCustCmpName"))
                {
                    _destinationCustName = parameters["DestinationCustCmpName"] as string;
                    AlertText = $"Please remove the following account(s) from customer '{_destinationCustName}', to proceed with copying the customer.";
                }

                if (parameters.ContainsKey("Accounts"))
                {
                    AccountsList = parameters["Accounts"] as List<GroupAccountMappingResponse>;
                }
            }

            base.Refresh(parameter);
        }
        #endregion

        /// <summary>
        /// Expects AccountsList to be set by Refresh, because the account ids are read from it.
        /// </summary>
        private void Copy()
        {
            DataObject copyObject = new DataObject();
            StringBuilder concatText = new StringBuilder();
            // For destination X and accounts A1 and A2 the text is "Accounts already found in X :
            // A1,A2" followed by CR LF.
            concatText.Append("Accounts already found in " + _destinationCustName + " : " + string.Join(",", AccountsList.Select(x => x.AccId).ToList()) + "\r\n");
            // The text is stored under both the ANSI and the Unicode format, so any paste target
            // can read it.
            copyObject.SetData(DataFormats.Text, concatText.ToString());
            copyObject.SetData(DataFormats.UnicodeText, concatText.ToString());
            // Passing true keeps the data on the clipboard after the application exits.
            System.Windows.Clipboard.SetDataObject(copyObject, true);
        }


        public override void Cleanup()
        {
            if (_accountsList != null) { _accountsList = null; }
            _copyAccountsCommand = null;
            base.Cleanup();
        }
    }
}
