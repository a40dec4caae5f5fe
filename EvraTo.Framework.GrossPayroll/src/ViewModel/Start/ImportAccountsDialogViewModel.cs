/*
 * Backs a dialog for choosing a payroll client to import account codes from. RefreshAsync loads
 * the client list, leaving out the client whose identifier is passed in, and choosing a client
 * re-evaluates ImportCommand. Import broadcasts the chosen identifier on the messenger under the
 * token ImportClientAccountToken and then closes the dialog, so the import itself is done by
 * whichever receiver is registered for that token.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class ImportAccountsDialogViewModel : BaseNavigationViewModel
    {
        #region private memebers
        private List<Lookup> _clientList;
        private Lookup _selectedClient;
        #endregion
        #region Public fields
        public List<Lookup> ClientList
        {
            get
            {
                return _clientList;
            }
            set
            {
                Set(() => ClientList, ref _clientList, value);
            }
        }

        public Lookup SelectedClient
        {
            get
            {
                return _selectedClient;
            }
            set
            {
                // Set returns true only on a real change, and only then is the import command's
                // availability rechecked.
                if (Set(() => SelectedClient, ref _selectedClient, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private RelayCommand _importCommand;

        public RelayCommand ImportCommand
        {
            get { return _importCommand ?? (_importCommand = new RelayCommand(Import, CanImport)); }
        }
        #endregion

        #region public constructor
        public ImportAccountsDialogViewModel() :
            base("Import Account Codes", "", null)
        {
        }
        #endregion
        #region Refresh control
        /// <summary>
        /// The parameter must be null or a string client identifier; any other type makes the cast
        /// throw.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            string clientId = null;
            if (parameter != null)
            {
                clientId = (string)parameter;
            }
            // A fresh token is created for each call after the previous one is released;
            // cancellation is swallowed below, leaving ClientList as it was.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                var clientList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientList(token);
                if (clientList != null)
                {
                    if (!string.IsNullOrWhiteSpace(clientId))
                    {
                        // The passed client is removed from the choices.
                        clientList.RemoveAll(x => x.Identifier == clientId);
                    }
                    // LongDescription prefixes the lookup code when it is not blank: code C1 with
                    // description Main gives "C1 - Main", and a blank code gives just "Main". A
                    // null list from the service leaves ClientList unchanged.
                    ClientList = new List<Lookup>(clientList.Select(item => new Lookup()
                    {
                        Identifier = item.Identifier,
                        Description = item.Description,
                        LongDescription = !string.IsNullOrWhiteSpace(item.LookupCode) ? item.LookupCode + " - " + item.Description : item.Description
                    }));
                }
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                // Runs on success, cancellation or failure, so the busy count added above is
                // always released.
                RemoveIsBusy();
            }
        }
        #endregion
        #region Commands
        public override void RaiseCommandChanges()
        {
            // The command is created on the first read of ImportCommand, so before that there is
            // nothing to notify.
            if (_importCommand != null)
                _importCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private bool CanImport()
        {
            // Import is allowed only for a selected client with a non-blank Identifier.
            return SelectedClient != null && !string.IsNullOrWhiteSpace(SelectedClient.Identifier);
        }

        private void Import()
        {
            // Only subscribers registered with this token receive the identifier.
            Messenger.Default.Send(SelectedClient.Identifier, "ImportClientAccountToken");
            CloseAfterSave();
        }
        #endregion
        #region clean up
        public override void Cleanup()
        {
            if (_clientList != null)
            {
                _clientList.Clear();
                _clientList = null;
            }
            if (_selectedClient != null)
            {
                _selectedClient = null;
            }
            _importCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
