/*
 * Hosts the client setup list-detail screen: a side list of clients, a detail view, and an Add
 * action shown only when a security key grants permission. Two messenger subscriptions link it to
 * the add/edit flow: a saved client reloads the side list, and an updated client id rebuilds the
 * page URL. A client identifier taken from the navigation parameter or from a saved client is held
 * until the side list finishes refreshing, then used once to select that client; otherwise the
 * first client is selected. Cleanup undoes the subscriptions and the side-list event handler.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel.Menu;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    public class ClientSetupMaintainerStartViewModel : ListDetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Fields
        /// <summary>
        /// The client still waiting to be selected after the next side-list refresh; it is cleared
        /// once used.
        /// </summary>
        private string _clientIdentifier;
        private ClientSetupItemsViewModel _sidelistItems;
        #endregion

        #region Properties
        #region ClientActions
        private List<MenuItem> _clientActions;
        /// <summary>
        /// Actions for the client setup
        /// </summary>
        public List<MenuItem> ClientActions
        {
            // Built once on first read, so the permission check runs only at that point.
            get { return _clientActions ?? (_clientActions = new List<MenuItem>(GetAddActions())); }
        }
        #endregion
        #region AddSummaryAccountCommand
        private RelayCommand _addSummaryAccountCommand;
        public RelayCommand AddSummaryAccountCommand
        {
            get
            {
                return _addSummaryAccountCommand ?? (_addSummaryAccountCommand =
                    new RelayCommand(AddEditRecord));
            }
        }
        #endregion
        #endregion

        #region Constructor
        public ClientSetupMaintainerStartViewModel()
            : base("Client Setup", "Client Setup", new ResourceIcon("ClientSetupGeometry"))
        {
            // The tokens must match the senders' tokens exactly; both handlers are removed again
            // in Cleanup.
            Messenger.Default.Register<ClientSetUpDetail>(this, "ClientAddEdit", RefreshListing);
            Messenger.Default.Register<string>(this, "ClientIdUpdted", SetVChatURL);
        }

        #endregion

        #region Overrides
        protected override INavigationChild CreateDetail()
        {
            return new ClientSetupItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            _sidelistItems = new ClientSetupItemsViewModel(NavigationContext, "Clientsetup");
            // The side list signals when its load ends, which is the point where a waiting client
            // can be selected.
            _sidelistItems.OnRefreshComplete += OnSideListRefreshComplete;
            return _sidelistItems;
        }
        protected override void Refresh(object parameter)
        {
            if (parameter != null && parameter is string)
            {
                // Stored before base.Refresh runs, so it is already set before any refresh that
                // the base call starts.
                _clientIdentifier = ContextDataHelper.GetAllSourceParameters(parameter as string, (parameter as string)) as string;
            }
            base.Refresh(parameter);
        }
        #endregion

        #region Private Methods
        private void RefreshListing(ClientSetUpDetail client)
        {
            // A saved client clears the dirty state on both this view model and the navigation
            // context.
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            // A null client or a blank identifier only clears the dirty flags and does not reload
            // the list.
            if (client != null && !string.IsNullOrWhiteSpace(client.ClientIdentifier))
            {
                _clientIdentifier = client.ClientIdentifier;
                if (_sidelistItems != null && _sidelistItems.SideFilter != null)
                {
                    // Clears the earlier search text before the reload.
                    _sidelistItems.SideFilter.SearchText = null;
                    _sidelistItems.Refresh();
                }
            }
        }

        private void SetVChatURL(string clientId)
        {
            // Points the page URL at this view, with the client id as both the tag source and the
            // navigation parameter.
            PageSourceParameters url = new PageSourceParameters
            {
                PageTags = ContextDataHelper.GenerateSourceTags(clientId, null),
                NavigationDetails = new PageSourceNavigationDetails()
                {
                    ModuleName = "GrossPayroll",
                    ViewName = "ClientSetupMaintainerStartView",
                    Param = clientId
                }
            };
            SetURL(url);
        }

        private void OnSideListRefreshComplete()
        {
            // An empty side list leaves the waiting identifier in place for a later refresh.
            if (_sidelistItems != null && _sidelistItems.Any())
            {
                if (!string.IsNullOrWhiteSpace(_clientIdentifier))
                {
                    _sidelistItems.SetSelectedClient(_clientIdentifier);
                }
                else
                {
                    _sidelistItems.SelectedItem = _sidelistItems.FirstOrDefault();
                }
                // Reset so that later refreshes fall back to selecting the first client.
                _clientIdentifier = null;
            }
        }

        private void AddEditRecord()
        {
            VMService.ModuleNavigationService.GrossPayroll.NavigateAddEditClientDetails(NavigationContext, null, false);
        }
#endregion

        #region Permissions
        private List<MenuItem> GetAddActions()
        {
            List<MenuItem> actions = new List<MenuItem>();
            // The key is looked up by module name and a fixed identifier; without permission the
            // list stays empty and no Add button appears.
            var accType = VMService.ModuleService.GetSecurityKey("GrossPayroll", "CBB33E25-4A00-4027-86E0-BB7049399C1E");
            if (accType.Permission)
            {
                actions.Add(new MenuItem { Command = AddSummaryAccountCommand, Label = "Add", Icon = "PlusGeometry", DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.LargeIcon });
            }
            return actions;
        }
        #endregion

        /// <summary>
        /// Unregisters both messenger handlers so the default messenger stops calling this
        /// instance, and detaches the refresh handler before the side list is cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<ClientSetUpDetail>(this, "ClientAddEdit", RefreshListing);
            Messenger.Default.Unregister<string>(this, "ClientIdUpdted", SetVChatURL);
            if (_sidelistItems != null)
            {
                _sidelistItems.OnRefreshComplete -= OnSideListRefreshComplete;
                _sidelistItems.Cleanup();
                _sidelistItems = null;
            }
            if (_clientActions != null)
            {
                _clientActions.Clear();
                _clientActions = null;
            }
            _addSummaryAccountCommand = null;
            base.Cleanup();
        }
    }
}
