/*
 * Lets the user search agent advance invoices and pick one to link to an invoice. Refresh first
 * loads the global link limit, then reads a parameter dictionary that supplies a selection
 * callback, the invoice currency, the accounting company and supplier, and the vouchers already
 * linked. Search builds a new advances collection from the request filters; that collection is
 * given a callback that re-evaluates whether Select is enabled. OnSelected checks currency, open
 * status and the link limit, asks for confirmation when the advance's supplier differs from the
 * invoice's, then passes the advance to the callback and closes. Cleanup releases the child view
 * models and drops the stored references.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;

using System.Text;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.GlobalSettings;

namespace EvraTo.Framework.Invoicing.ViewModel.Lookups
{
    public class AgentAdvancesLookupViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Search filters: AccountingCompanyId comes from the caller, SupplierId from the supplier
        /// lookup, and the dates are reset by Clear.
        /// </summary>
        private InvoiceLookupRequestViewModel _agentAdvancesRequest;
        private AgentAdvancesInvoicesCollectionViewModel _agentAdvancesList;
        private CompanyLookupControlViewModel _supplierLookup;
        private PortLookupControlViewModel _portLookup;
        /// <summary>
        /// Voucher numbers already linked to the invoice, used for the duplicate check and counted
        /// against the limit; when null, OnSelected skips both checks.
        /// </summary>
        private List<string> _selectedVouchersList;
        /// <summary>
        /// Receives the chosen advance; when it is null, a valid selection still closes the lookup
        /// without handing anything back.
        /// </summary>
        private Action<InvoiceHeaderViewModel> _selectionAction;
        /// <summary>
        /// Compared with each advance's Currency; it stays null if the caller never passes
        /// "CurrencyId".
        /// </summary>
        private string _currencyId;
        private SpecialisedObservableCollection<InvoiceHeaderViewModel> _selectedAdvances;

        /// <summary>
        /// Supplier of the invoice; an advance from any other supplier needs user confirmation
        /// before it is linked.
        /// </summary>
        private string _invoiceSupplierId;

        /// <summary>
        /// Maximum number of linked advances, read from global settings; zero or less blocks
        /// linking entirely.
        /// </summary>
        int _advancesLinkedLimit;
        #endregion

        #region Properties

        public InvoiceLookupRequestViewModel AgentAdvancesRequest
        {
            get { return _agentAdvancesRequest; }
            set { Set(() => AgentAdvancesRequest, ref _agentAdvancesRequest, value); } 
        }

        public AgentAdvancesInvoicesCollectionViewModel AgentAdvancesList
        {
            get { return _agentAdvancesList; }
            set { Set(() => AgentAdvancesList, ref _agentAdvancesList, value); }
        }

        public CompanyLookupControlViewModel SupplierLookup
        {
            get { return _supplierLookup; }
            set { Set(() => SupplierLookup, ref _supplierLookup, value); }
        }

        public PortLookupControlViewModel PortLookup
        {
            get { return _portLookup; }
            set { Set(() => PortLookup, ref _portLookup, value); }
        }

        public int AdvancesLinkedLimit { get { return _advancesLinkedLimit; } }

        #endregion

        #region Command

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Commands are created on first access; Cleanup nulls the select and search
                // commands so a later access builds new ones.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search));
            }
        }

        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                // Enabled only while an advance is highlighted, which is why selection changes
                // must call RaiseCommandChanges.
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
            }
        }

        #endregion

        #region Constructor

        public AgentAdvancesLookupViewModel()
            : base("Agent Advances Lookup", "Agent Advances Lookup", (BaseIconViewModel)null)
        {
            // Starts at zero, so linking is refused until the global settings load successfully.
            _advancesLinkedLimit = 0;
        }

        #endregion
        #region Methods

        /// <summary>
        /// The supplier lookup is limited to Own_Account companies among activated accounting
        /// companies, and its change handler writes the chosen company into the request filter.
        /// </summary>
        protected override void Initialise()
        {
            AgentAdvancesRequest = new InvoiceLookupRequestViewModel(NavigationContext, false);

            CompanyLookupParameters _companyLookupParameters = new CompanyLookupParameters();
            _companyLookupParameters.CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Own_Account };
            _companyLookupParameters.ShowCredit = true;
            _companyLookupParameters.FetchOnlyActivatedAccountingCompanies = true;
            SupplierLookup = new CompanyLookupControlViewModel(NavigationContext, _companyLookupParameters, SupplierLookup_SelectedItemChanged, false);

            PortLookup = new PortLookupControlViewModel(NavigationContext, default(PortLookupWrapper), Convert.ToString(default(string)), SelectedPortChanged);

            base.Initialise();
        }


        /// <summary>
        /// Settings are awaited before the parameters are read, so the limit is set before
        /// base.Refresh runs.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            await GetGlobalSettingsAsync();

            if (parameter != null)
            {
                // Only an exact Dictionary<string, object> is read; each key is optional, and a
                // missing key leaves the earlier value in place.
                if (parameter.GetType().Equals(typeof(Dictionary<string, object>)))
                {
                    Dictionary<string, object> param = parameter as Dictionary<string, object>;
                    if (param.ContainsKey("ActionForAddingAgents"))
                    {
                        _selectionAction = (Action<InvoiceHeaderViewModel>)param["ActionForAddingAgents"];
                    }
                    if (param.ContainsKey("CurrencyId"))
                    {
                        _currencyId = (string)param["CurrencyId"];
                    }
                    if (param.ContainsKey("InvoiceLookupRequest"))
                    {
                        // The value must be an InvoiceLookupRequest; it provides both the
                        // accounting company filter and the invoice supplier used for the mismatch
                        // prompt.
                        AgentAdvancesRequest.AccountingCompanyId = (param["InvoiceLookupRequest"] as InvoiceLookupRequest).AccountingCompanyId;
                        _invoiceSupplierId = (param["InvoiceLookupRequest"] as InvoiceLookupRequest).SupplierId;
                    }
                    if (param.ContainsKey("SelectedAdvances"))
                    {
                        _selectedVouchersList = (List<string>)param["SelectedAdvances"];
                    }
                }
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Validates the highlighted advance in stages: currency and open status first, then the
        /// link limit and duplicates, then the supplier match.
        /// </summary>
        private void OnSelected()
        {
            if (AgentAdvancesList != null && AgentAdvancesList.SelectedItem != null)
            {
                // Status is matched as a string against the key that EnumsHelper returns for
                // InvoiceStatus.Open.
                if ((AgentAdvancesList.SelectedItem.Currency == _currencyId) && (AgentAdvancesList.SelectedItem.StatusNo.ToString() == EnumsHelper.GetKeyValue(InvoiceStatus.Open)))
                {
                    // Passes when the limit is positive and either no list was passed or the
                    // voucher is new and the list is below the limit. With a limit of 3, a list of
                    // 2 other vouchers passes, while a list of 3 goes to the limit alert.
                    if (AdvancesLinkedLimit > 0 && ((_selectedVouchersList != null && !_selectedVouchersList.Any(x => x == AgentAdvancesList.SelectedItem.VoucherNumber) && (_selectedVouchersList.Count < AdvancesLinkedLimit)) || (_selectedVouchersList == null)))
                    {
                        if (AgentAdvancesList.SelectedItem.SupplierId != _invoiceSupplierId)
                        {
                            // The callback and Close run only when the dialog returns true;
                            // answering No or dismissing it leaves the lookup open.
                            DialogParameters parameters = new DialogParameters()
                            {

                                Content = "The selected advance has a different agent from the invoice. Do you want to continue?",
                                CancelButtonContent = "No",
                                OkButtonContent = "Yes",
                                Closed = (returnValue) =>
                                {
                                    const bool expectedValue = true;
                                    if (returnValue.HasValue && (expectedValue == returnValue))
                                    {
                                        if (_selectionAction != null)
                                        {
                                            _selectionAction(AgentAdvancesList.SelectedItem);
                                        }
                                        RaiseCommandChanges();
                                        Close();
                                    }
                                }
                            };

                            VMService.DialogService.Confirm(parameters);
                        }
                        else
                        {
                            if (_selectionAction != null)
                            {
                                _selectionAction(AgentAdvancesList.SelectedItem);
                            }
                            RaiseCommandChanges();
                            Close();
                        }
                    }
                    else if (AdvancesLinkedLimit <= 0 || _selectedVouchersList.Count >= AdvancesLinkedLimit)
                    {
                        if (AdvancesLinkedLimit <= 0)
                        {
                            VMService.DialogService.Alert(String.Format("Can not link advances, Please contact administrative."));
                        }
                        else
                        {
                            VMService.DialogService.Alert(String.Format("Cannot link more than {0} advances.", AdvancesLinkedLimit));
                        }
                    }
                }
                else
                {
                    // Each failing check adds its own bullet, so an advance with the wrong
                    // currency and a non-open status gets both lines in one alert.
                    StringBuilder builder = new StringBuilder();
                    builder.Append("Selected Advance invalid for following reason(s).\n");
                    if (AgentAdvancesList.SelectedItem.Currency != _currencyId)
                    {
                        builder.Append(GetWrapMessageWithBulletAndNewLineCharacter(string.Format("Advance currency '{0}' is different from invoice currency '{1}'.", AgentAdvancesList.SelectedItem.Currency, _currencyId)));
                    }
                    if (AgentAdvancesList.SelectedItem.StatusNo.ToString() != EnumsHelper.GetKeyValue(InvoiceStatus.Open))
                    {
                        builder.Append(GetWrapMessageWithBulletAndNewLineCharacter(string.Format("Only invoices with status as 30 can be selected.")));
                    }
                    VMService.DialogService.Alert(builder.ToString());
                }
            }

        }

        /// <summary>
        /// For example, "abc" becomes "● abc\n".
        /// </summary>
        private string GetWrapMessageWithBulletAndNewLineCharacter(string message)
        {
            return "● " + message + "\n";
        }

        private bool CanSelect()
        {
            return AgentAdvancesList != null && AgentAdvancesList.SelectedItem != null;
        }

        /// <summary>
        /// Clearing the supplier selection sets the filter back to null, so later searches are not
        /// limited to one supplier.
        /// </summary>
        private void SupplierLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> supplier)
        {
            if (supplier != null && supplier.Entity != null)
            {
                AgentAdvancesRequest.SupplierId = supplier.Entity.CompanyId;
            }
            else
            {
                AgentAdvancesRequest.SupplierId = default(string);
            }

        }
        private void SelectedPortChanged(PortLookupWrapper selectedPort)
        {
        }

        /// <summary>
        /// Each search replaces the collection with a new one built from the current filters and
        /// the linked vouchers, then loads it.
        /// </summary>
        private void Search()
        {
            AgentAdvancesList = new AgentAdvancesInvoicesCollectionViewModel(NavigationContext,OnAdvancesSelection,AgentAdvancesRequest.Entity, _selectedVouchersList);
            AgentAdvancesList.Refresh();
        }

        /// <summary>
        /// Called by the collection when an advance is chosen, so that Select's enabled state
        /// follows the selection.
        /// </summary>
        private void OnAdvancesSelection(InvoiceHeaderViewModel obj)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Refreshes the enabled state of the buttons owned here before the base class refreshes
        /// its own.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null) { SelectCommand.RaiseCanExecuteChanged(); }
            if (SearchCommand != null) { SearchCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// When the supplier lookup exists, only its selection is reset; the request's SupplierId
        /// is written directly only when there is no lookup.
        /// </summary>
        private void Clear()
        {
            if (SupplierLookup != null)
            {
                SupplierLookup.SelectedItem = default(BaseScrollItem<CompanySearchResponse>);
            }
            else
            {
                AgentAdvancesRequest.SupplierId = default(string);
            }

            AgentAdvancesRequest.FromDate = default(DateTime?);
            AgentAdvancesRequest.ToDate = default(DateTime?);
        }

        /// <summary>
        /// Wraps the settings request in the busy indicator, and the finally block removes the
        /// indicator even on failure. A cancelled request is swallowed and leaves the current limit
        /// unchanged.
        /// </summary>
        private async Task GetGlobalSettingsAsync()
        {
            GlobalSettings result = null;
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GlobalSettingAPI.GetGlobalSetting(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                // Convert.ToInt32 turns a null setting into 0, which blocks linking.
                _advancesLinkedLimit = (Convert.ToInt32(result.GblSettings["GBL_FN_AdvancesLinkedLimit"]));
            }
        }
        /// <summary>
        /// Cleans up each child view model before releasing it, then clears the stored lists and
        /// callback so the screen holds no references from its caller.
        /// </summary>
        public override void Cleanup()
        {
            if (AgentAdvancesRequest != null)
            {
                AgentAdvancesRequest.Cleanup();
                AgentAdvancesRequest = null;
            }
            ClearAgentAdvancesList();

            if (SupplierLookup != null)
            {
                SupplierLookup.Cleanup();
                SupplierLookup = null;
            }
            if (PortLookup != null)
            {
                PortLookup.Cleanup();
                PortLookup = null;
            }

            if (_selectedAdvances != null)
            {
                _selectedAdvances.Cleanup();
                _selectedAdvances.Clear();
                _selectedAdvances = null;
            }

            if (_selectedVouchersList != null)
            {
                _selectedVouchersList.Clear();
                _selectedVouchersList = null;
            }
            if (_selectionAction != null)
            {
                _selectionAction = null;
            }
            _selectCommand = null;
            _searchCommand = null;

            base.Cleanup();
        }
        /// <summary>
        /// Cleans up and empties the results collection before dropping it.
        /// </summary>
        private void ClearAgentAdvancesList()
        {
            if (AgentAdvancesList != null)
            {
                AgentAdvancesList.Cleanup();
                AgentAdvancesList.Clear();
                AgentAdvancesList = null;
            }
        }
        #endregion
    }
}
