/*
 * Shows one accounting company's basic service line items in a tab, lets the user add, edit, copy
 * and delete them, and keeps command states in step with the selection and the company's inactive
 * flag. Refresh is the central path: it loads the company's additional info to set the inactive
 * flag, stores the parameter, fetches the item list, wraps each item in a detail view model and
 * hooks selection changes to RaiseCommandChanges. Add, Edit and Copy open one shared dialog
 * through NavigateToVesselAddEditCopyBasicLineItemDialogView, while Delete asks for confirmation
 * and calls the service itself. A messenger registration keyed on the navigation context ID
 * reloads the list, and Cleanup removes that registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.SalesInvoicing.Model;



namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.Vessel_Adminstrative_Tools.BasicLineItems
{
    public class VesselBasicLineItemsTabViewModel : TabItemViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        #region Private Variables

        /// <summary>
        /// Set by Refresh whenever it gets a non-null parameter; the Add, Edit and Delete
        /// can-execute checks read its Entity.IsInactive, so those commands stay disabled until a
        /// refresh has stored a company entity.
        /// </summary>
        private AccountingCompanyPreviewWrapperViewModel _parameterValue = null;
        private AccountingCompanyDetailViewModel _accountingCompanyDetail = null;
        /// <summary>
        /// Replaced with a new collection on each successful Refresh rather than updated in place,
        /// so the selection handler has to be attached again every time.
        /// </summary>
        private SpecialisedObservableCollection<VesselBasicServiceItemDetailViewModel>
            _basicServiceItems = null;
        /// <summary>
        /// Rebuilt by RaiseCommandChanges so that each entry's visibility matches the current
        /// can-execute results.
        /// </summary>
        private List<MenuItem> _endDetailContextMenu = null;
        private RelayCommand _addBasicLineItemCommand;
        private RelayCommand _editBasicLineItemCommand;
        private RelayCommand _deleteBasicLineItemCommand;
        private RelayCommand _copyBasicLineItemCommand;

        #endregion

        #region Public Properties

        public AccountingCompanyDetailViewModel AccountingCompanyDetail
        {
            get { return _accountingCompanyDetail; }
            set { Set(() => AccountingCompanyDetail, ref _accountingCompanyDetail, value); }
        }

        public SpecialisedObservableCollection<VesselBasicServiceItemDetailViewModel> BasicServiceItems
        {
            get { return _basicServiceItems; }
            set { Set(() => BasicServiceItems, ref _basicServiceItems, value); }
        }

        public List<MenuItem> EndDetailContextMenu
        {
            get { return _endDetailContextMenu; }
            set { Set(() => EndDetailContextMenu, ref _endDetailContextMenu, value); }
        }

        /// <summary>
        /// True when the user holds either of the two security keys that InitialiseContextMenu
        /// checks: the first guards Edit and Copy, the second guards Delete. It is evaluated on
        /// every get, and this class raises no change notification for it.
        /// </summary>
        public bool IsToolBarVisible
        {
            get
            {
                return (VMService.ModuleService.GetSecurityKey("SalesInvoicing",
                            "BA82BA79-E2D0-4B31-BC1A-A0BE2BE6EF80").Permission)
                       ||
                       (VMService.ModuleService.GetSecurityKey("SalesInvoicing",
                            "D90990C5-AF8A-4E8F-87E3-09454DC79CF3").Permission);
            }
        }

        /// <summary>
        /// Each command is created lazily on first get and then cached; RaiseCommandChanges checks
        /// the backing fields for null, so it only notifies commands that something has already
        /// read.
        /// </summary>
        public RelayCommand AddBasicLineItemCommand
        {
            get
            {
                return _addBasicLineItemCommand
                       ?? (_addBasicLineItemCommand =
                           new RelayCommand(AddBasicLineItem, CanAddBasicLineItem));
            }
        }

        public RelayCommand EditBasicLineItemCommand
        {
            get
            {
                return _editBasicLineItemCommand
                       ?? (_editBasicLineItemCommand =
                           new RelayCommand(EditBasicLineItem, CanEditBasicLineItem));
            }
        }

        public RelayCommand DeleteBasicLineItemCommand
        {
            get
            {
                return _deleteBasicLineItemCommand
                       ?? (_deleteBasicLineItemCommand =
                           new RelayCommand(DeleteBasicLineItem, CanDeleteBasicLineItem));
            }
        }

        public RelayCommand CopyBasicLineItemCommand
        {
            get
            {
                return _copyBasicLineItemCommand
                       ?? (_copyBasicLineItemCommand =
                           new RelayCommand(CopyBasicLineItem, CanCopyBasicLineItem));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Only messages sent with this navigation context's ID as token reach RefreshList, so
        /// other tabs' messages are ignored; Cleanup must unregister with the same token and
        /// handler.
        /// </summary>
        public VesselBasicLineItemsTabViewModel(INavigationContext context)
            : base(context, "BASIC LINE ITEMS",
                false)
        {
            Messenger.Default.Register<VesselBasicServiceItemDetailViewModel>(this,
                    NavigationContext
                        .ID,
                    RefreshList);
        }

        public VesselBasicLineItemsTabViewModel()
        {
        }

        #endregion

        #region Private methods

        private void AddBasicLineItem()
        {
            NavigateToVesselAddEditCopyBasicLineItemDialogView("Add ");
        }

        /// <summary>
        /// Always passes the company ID, chart header ID and base currency, then adds the selected
        /// item ID and title by mode. Add passes a null item ID; Edit and Copy pass the VbsId of
        /// the first selected item. The mode strings carry a trailing space and must match exactly,
        /// otherwise the default case sends a null title and item ID.
        /// </summary>
        private void NavigateToVesselAddEditCopyBasicLineItemDialogView(string navigateTo)
        {
            Dictionary<string, object> parameterDictionary = new Dictionary<string, object>()
            {
                {"AccountingCompanyId",  Parameter.AccountingCompanyId },
                {"ChartHeaderId", Parameter.ChartHeaderId },
                {"BaseCurrency", Parameter.BaseCurrency }
            };
            switch (navigateTo)
            {
                case "Add ":
                    parameterDictionary.Add("SelectedBasicLineItemId", null);
                    parameterDictionary.Add("Title", "Add ");
                    break;
                case "Edit ":
                    // First() needs at least one selected item; the Edit and Copy can-execute
                    // checks require exactly one, so the first is the only one.
                    parameterDictionary.Add("SelectedBasicLineItemId", BasicServiceItems.SelectedItems.First().VbsId);
                    parameterDictionary.Add("Title", "Edit ");
                    break;
                case "Copy ":
                    parameterDictionary.Add("SelectedBasicLineItemId", BasicServiceItems.SelectedItems.First().VbsId);
                    parameterDictionary.Add("Title", "Copy ");
                    break;
                default:
                    parameterDictionary.Add("SelectedBasicLineItemId", null);
                    parameterDictionary.Add("Title", null);
                    break;
            }
            VMService.ModuleNavigationService.SalesInvoicing.OpenVesselAddEditCopyBasicLineItemDialogView(NavigationContext,parameterDictionary);
        }

        /// <summary>
        /// The message content is not used; any matching message reloads the list with the current
        /// Parameter.
        /// </summary>
        private void RefreshList(VesselBasicServiceItemDetailViewModel obj)
        {
            Refresh(Parameter);
        }

        private void EditBasicLineItem()
        {
            NavigateToVesselAddEditCopyBasicLineItemDialogView("Edit ");
        }

        /// <summary>
        /// Edit needs exactly one selected item and a loaded company entity that is not marked
        /// inactive.
        /// </summary>
        private bool CanEditBasicLineItem()
        {
            return BasicServiceItems != null && BasicServiceItems.SelectedItemCount == 1
                                    && _parameterValue != null && _parameterValue.Entity != null
                                    && !_parameterValue.Entity.IsInactive;
        }
        /// <summary>
        /// Add needs no selection, only a loaded company entity that is not inactive.
        /// </summary>
        private bool CanAddBasicLineItem()
        {
            return _parameterValue != null && _parameterValue.Entity != null
                                    && !_parameterValue.Entity.IsInactive;
        }
        /// <summary>
        /// Nothing is deleted here; the work happens in the Closed callback once the user answers.
        /// </summary>
        private void DeleteBasicLineItem()
        {
            VMService.DialogService.Confirm(new DialogParameters()
            {
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Content =
                    Messages.DeleteBasicLineMessage,
                Closed = DeleteSelectedBasicLine
            });
                
        }
        /// <summary>
        /// async void because it runs as the dialog's Closed callback. A null answer (dialog
        /// dismissed) or false does nothing. Selecting three rows and answering Yes sends all three
        /// VbsIds in one request.
        /// </summary>
        private async void DeleteSelectedBasicLine(bool? userResponse)
        {
            if (userResponse != null && userResponse.Value)
            {
                // Releases any previous token before creating a fresh one for this request.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // The IDs are captured before the await, so selection changes during the call do
                // not alter what is deleted.
                var vbsIds = BasicServiceItems.SelectedItems.Select(x => x.VbsId).ToList();
                var response = false;

                AddIsBusy();
                try
                {
                    response = await VMService.DataService.AccountsServiceCoreAPI.DeleteVesselBasicServiceItem(
                        new Common.Model.Finance.DeleteVesselBasicServiceItemRequest()
                        {
                            VbsIds = vbsIds
                        }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Response stays false when the call is cancelled, so a cancelled delete shows the
                // error alert and skips the reload.
                if (response)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Basic service line item(s) deleted successfully.");
                    Refresh(Parameter);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Could not delete basic service line item(s).");
                }
            }
        }

        /// <summary>
        /// Delete allows one or more selected items, unlike Edit and Copy.
        /// </summary>
        private bool CanDeleteBasicLineItem()
        {
            return BasicServiceItems != null && BasicServiceItems.SelectedItemCount > 0
                                    && _parameterValue != null && _parameterValue.Entity != null
                                    && !_parameterValue.Entity.IsInactive;
        }

        private void CopyBasicLineItem()
        {
            NavigateToVesselAddEditCopyBasicLineItemDialogView("Copy ");
        }

        /// <summary>
        /// Copy checks only that exactly one item is selected; it does not read the company entity.
        /// </summary>
        private bool CanCopyBasicLineItem()
        {
            return BasicServiceItems != null && BasicServiceItems.SelectedItemCount == 1;
        }

        /// <summary>
        /// A null parameter skips all loading but still re-evaluates commands and the menu. The
        /// company info is awaited before _parameterValue is stored so that IsInactive is already
        /// set when the can-execute checks next run.
        /// </summary>
        public override async void Refresh(AccountingCompanyPreviewWrapperViewModel parameter)
        {
            if (parameter != null)
            {
                var viewModel = parameter;
                if (viewModel != null && viewModel.Entity != null && !string.IsNullOrWhiteSpace(viewModel.Entity.AccountingCompanyId))
                {
                    await GetAccountCompanyAdditionalInfo(viewModel.Entity.AccountingCompanyId);
                    // Falls back to false (active) when no company detail has been loaded; a
                    // failed or cancelled load leaves any earlier AccountingCompanyDetail in
                    // place, and its flag is used.
                    viewModel.Entity.IsInactive = AccountingCompanyDetail?.IsInactive ?? false;
                }
                _parameterValue = viewModel;

                // Takes the current token without releasing one first, unlike
                // GetAccountCompanyAdditionalInfo and the delete path.
                var token = GetCurrentCancellationToken();
                List<Contracts.Custom.Accounts.VesselBasicServiceItemDetail> result = null;
                AddIsBusy();
                try
                {
                    // The list is fetched by the wrapper's AccountingCompanyId, while the company
                    // info above uses Entity.AccountingCompanyId.
                    result = await VMService.DataService.AccountsServiceCoreAPI
                        .GetVesselBasicServiceItemList(parameter.AccountingCompanyId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A null result, including after cancellation, keeps the previous collection and
                // its selection.
                if (result != null)
                {
                    BasicServiceItems =
                        new SpecialisedObservableCollection<VesselBasicServiceItemDetailViewModel>(
                            result.Select(x => new VesselBasicServiceItemDetailViewModel(x, NavigationContext)));
                    // Without this, selection changes would not re-evaluate the commands or
                    // rebuild the context menu.
                    BasicServiceItems.OnSelectedItemsChanged = RaiseCommandChanges;
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Rebuilds the menu first, then notifies each command that has been created so bound
        /// controls query CanExecute again.
        /// </summary>
        private void RaiseCommandChanges()
        {
            EndDetailContextMenu = InitialiseContextMenu();
            if (_addBasicLineItemCommand != null)
            {
                _addBasicLineItemCommand.RaiseCanExecuteChanged();
            }
            if (_editBasicLineItemCommand != null)
            {
                _editBasicLineItemCommand.RaiseCanExecuteChanged();
            }
            if (_deleteBasicLineItemCommand != null)
            {
                _deleteBasicLineItemCommand.RaiseCanExecuteChanged();
            }
            if (_copyBasicLineItemCommand != null)
            {
                _copyBasicLineItemCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Entries are added by permission and shown by can-execute result. For example, a user
        /// holding only the second key, with two rows selected on an active company, gets one
        /// visible Delete entry.
        /// </summary>
        protected List<MenuItem> InitialiseContextMenu()
        {
            var menuItems = new List<MenuItem>();
            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing",
                    "BA82BA79-E2D0-4B31-BC1A-A0BE2BE6EF80").Permission)
            {
                menuItems.Add(new MenuItem()
                {
                    Label = "Edit ",
                    Command = EditBasicLineItemCommand,
                    IsVisible = CanEditBasicLineItem(),
                    Icon = new ResourceIcon("EditGeometry")
                });
                menuItems.Add(new MenuItem()
                {
                    Label = "Copy ",
                    Command = CopyBasicLineItemCommand,
                    IsVisible = CanCopyBasicLineItem(),
                    Icon = new ResourceIcon("CopyGeometry")
                });
            }
            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing",
               "D90990C5-AF8A-4E8F-87E3-09454DC79CF3").Permission)
            {
                menuItems.Add(new MenuItem()
                {
                    Label = "Delete",
                    Command = DeleteBasicLineItemCommand,
                    IsVisible = CanDeleteBasicLineItem(),
                    Icon = new ResourceIcon("DeleteGeometry")
                });
            }
            return menuItems;
        }

        /// <summary>
        /// Releases the current token and takes a new one before calling the service.
        /// AccountingCompanyDetail is replaced only when an entity comes back.
        /// </summary>
        private async System.Threading.Tasks.Task GetAccountCompanyAdditionalInfo(string coyId)
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            Contracts.Custom.Accounts.AccountingCompanyDetail entity = null;
            try
            {
                entity = await VMService.DataService.AccountsServiceCoreAPI
                    .GetAccCompanyAdditionalInfo(coyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (entity != null)
            {
                AccountingCompanyDetail = new AccountingCompanyDetailViewModel(entity, NavigationContext);
            }
        }

        #endregion

        #region Overrided Methods

        /// <summary>
        /// Cleans up and drops the collection, discards the cached commands so a later get would
        /// build new ones, clears the menu, and unregisters from the messenger with the same token
        /// and handler used in the constructor before calling the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (BasicServiceItems != null)
            {
                BasicServiceItems.Cleanup();
                BasicServiceItems = null;
            }

            if (_addBasicLineItemCommand != null)
            {
                _addBasicLineItemCommand = null;
            }
            if (_copyBasicLineItemCommand != null)
            {
                _copyBasicLineItemCommand = null;
            }
            if (_editBasicLineItemCommand != null)
            {
                _editBasicLineItemCommand = null;
            }
            if (_deleteBasicLineItemCommand != null)
            {
                _deleteBasicLineItemCommand = null;
            }

            if (_endDetailContextMenu != null)
            {
                _endDetailContextMenu.Clear();
                _endDetailContextMenu = null;
            }

            _parameterValue = null;
            Messenger.Default.Unregister<VesselBasicServiceItemDetailViewModel>(this, NavigationContext.ID,
                RefreshList);
            base.Cleanup();
        }

        #endregion
    }
}
