/*
 * Drives a dialog that creates or edits a vessel's contract with a supplier: dates, contract
 * length, purchase-order frequency, currency, per-period contract values and document attachments.
 * Refresh loads the lookups and the vessel header, then either loads the stored contract or builds
 * a fresh one from a contract supplier type. It wraps the result in a
 * VesselContractSupplierDetailViewModel, whose property changes feed Entity_PropertyChanged.
 * PassedContractValueList is the shared working list of period rows: entity changes resize and
 * date it, EditContractValues wraps it for editing, and SaveContractDetails merges it into the
 * entity's stored rows. A supplier chosen elsewhere arrives through the messenger, and the
 * entity's SaveExecuted event uploads attachments, notifies the parent and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using System.Reflection;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Contracts
{
    public class ContractSupplierDialogViewModel : BaseNavigationViewModel
    {
        #region private fields

        /// <summary>
        /// Messenger token read from the navigation parameter; once saving finishes, an empty
        /// string is sent on it.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Supplier id held before the latest supplier pick, compared with the new one to decide
        /// whether the currency list must be reloaded.
        /// </summary>
        private string _previousSupplierId;
        private string _vesselId;
        /// <summary>
        /// Raw lookup results kept alongside the view-model collections built from them; Cleanup
        /// clears both.
        /// </summary>
        private List<Lookup> _contractList;
        private List<Lookup> _FrequencyList;
        private bool _hasPurchasingRights;
        private EditContractValueEditableViewModel _contractValueList;
        private List<VesselContractValueDetails> _passedContractValueList;
        private VesselContractSupplierDetailViewModel _contractSupplierEntity;
        private SpecialisedObservableCollection<CmpCurrDetail> _currencyList;
        private SpecialisedObservableCollection<LookupViewModel> _contractLength;
        private SpecialisedObservableCollection<LookupViewModel> _frequencyPoLength;
        private LookupViewModel _selectedContractLength;
        private LookupViewModel _selectedFrequencyPo;
        /// <summary>
        /// Default amount given to period rows that have no amount yet.
        /// </summary>
        private decimal? _yearValue;
        private CmpCurrDetail _selectedCurrency;
        private DocumentDetailCollectionViewModel _items;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private bool _showRollingPODetails;
        #region Relay Commands

        private RelayCommand _selectRollingPOCommand;

        private RelayCommand _saveCommand;

        private RelayCommand _attachSupplierCommand;

        private RelayCommand<VesselContractValueDetailsViewModel> _navigateOrderCommand;

        #endregion Relay Commands

        #endregion private fields

        #region Viewmodel properties

        /// <summary>
        /// Filled during RefreshDetails, true only when the loaded module list contains a module
        /// named "Purchasing".
        /// </summary>
        public bool HasPurchasingRights
        {
            get { return _hasPurchasingRights; }
            set { Set(() => HasPurchasingRights, ref _hasPurchasingRights, value); }
        }
        /// <summary>
        /// Replaced by a new instance every time EditContractValues runs, so bindings must follow
        /// the property rather than keep an older instance.
        /// </summary>
        public EditContractValueEditableViewModel ContractValueList
        {
            get { return _contractValueList; }
            set
            { Set(() => ContractValueList, ref _contractValueList, value); }
        }
        /// <summary>
        /// Working list of per-period value rows, kept in year order; it is resized by entity
        /// changes and merged into the stored rows on save.
        /// </summary>
        public List<VesselContractValueDetails> PassedContractValueList
        {
            get { return _passedContractValueList; }
            set
            { Set(() => PassedContractValueList, ref _passedContractValueList, value); }
        }
        public VesselContractSupplierDetailViewModel ContractSupplierEntity
        {
            get { return _contractSupplierEntity; }
            set
            { Set(() => ContractSupplierEntity, ref _contractSupplierEntity, value); }
        }
        public SpecialisedObservableCollection<CmpCurrDetail> CurrencyList
        {
            get { return _currencyList; }
            set
            { Set(() => CurrencyList, ref _currencyList, value); }
        }
        public SpecialisedObservableCollection<LookupViewModel> ContractLength
        {
            get { return _contractLength; }
            set
            { Set(() => ContractLength, ref _contractLength, value); }
        }
        public SpecialisedObservableCollection<LookupViewModel> FrequencyPoLength
        {
            get { return _frequencyPoLength; }
            set
            { Set(() => FrequencyPoLength, ref _frequencyPoLength, value); }
        }

        /// <summary>
        /// Its Identifier picks month or year arithmetic in SetEndDate; while it is null,
        /// EditContractValues shows no rows.
        /// </summary>
        public LookupViewModel SelectedContractLength
        {
            get { return _selectedContractLength; }
            set
            { Set(() => SelectedContractLength, ref _selectedContractLength, value); }
        }

        /// <summary>
        /// One of two identifiers makes Entity_PropertyChanged give rows monthly or yearly date
        /// ranges; any other value leaves row dates untouched.
        /// </summary>
        public LookupViewModel SelectedFrequencyPo
        {
            get { return _selectedFrequencyPo; }
            set
            { Set(() => SelectedFrequencyPo, ref _selectedFrequencyPo, value); }
        }

        public decimal? YearValue
        {
            get { return _yearValue; }
            set
            {
                // Set returns true only when the value actually changed; a positive new value
                // rebuilds the rows so those without an amount take it, while zero, negative or
                // null leaves the rows as they are.
                if (Set(() => YearValue, ref _yearValue, value))
                {
                    if (YearValue > 0)
                    {
                        EditContractValues();
                    }
                }
            }
        }

        public CmpCurrDetail SelectedCurrency
        {
            get { return _selectedCurrency; }
            set
            {
                if (Set(() => SelectedCurrency, ref _selectedCurrency, value))
                {
                    // Clearing the selection leaves the entity's currency id as it was; only a
                    // non-null currency is copied across.
                    if (SelectedCurrency != null && ContractSupplierEntity != null)
                    {
                        ContractSupplierEntity.CurrenyId = SelectedCurrency.CurId;
                    }
                    RaiseCommandChanges();
                }
            }
        }

        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set
            { Set(() => Items, ref _items, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Set to show rolling Po details
        /// </summary>
        public bool ShowRollingPODetails
        {
            get { return _showRollingPODetails; }
            set
            { Set(() => ShowRollingPODetails, ref _showRollingPODetails, value); }
        }

        public RelayCommand SelectRollingPOCommand
        {
            get
            {
                // Each command is created lazily on first read and then reused; Cleanup nulls the
                // backing fields, so a later read builds a new one.
                return _selectRollingPOCommand ?? (_selectRollingPOCommand = new RelayCommand(SelectRollingPO));
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand AttachSupplierCommand
        {
            get
            {
                return _attachSupplierCommand ?? (_attachSupplierCommand = new RelayCommand(AttachSupplierDetail));
            }
        }

        public RelayCommand<VesselContractValueDetailsViewModel> NavigateOrderCommand
        {
            get { return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<VesselContractValueDetailsViewModel>(ViewOrder)); }
        }
        #endregion Viewmodel properties

        #region ctor

        public ContractSupplierDialogViewModel() : base("Edit Contract", "Edit Contract", null)
        {
            // Design-time sample data, so a designer can render the dialog without loading
            // anything.
            if (base.IsInDesignMode == true)
            {
                ContractSupplierEntity = new VesselContractSupplierDetailViewModel
                {
                    Comment = "Comments",
                    EndDate = new DateTime(2017, 8, 11, 11, 0, 0),
                    StartDate = new DateTime(2017, 5, 1, 11, 0, 0)
                };
            }
            // Listens for MakerSupplierDetailViewModel messages sent with this view model's ID as
            // token; AttachSupplierDetail passes the same ID as ParentId.
            Messenger.Default.Register<MakerSupplierDetailViewModel>(this, ID, AddSuppliers);
        }

        #endregion ctor

        #region Command execution methods

        /// <summary>
        /// Method to view order
        /// </summary>
        /// <param name="selectedItem"></param>
        private void ViewOrder(VesselContractValueDetailsViewModel selectedItem)
        {
            //Navigate to the purchasing order of the selected contract value.
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.VpvOrderNo) && !string.IsNullOrWhiteSpace(selectedItem.Entity.VpvCoyId))
            {
                // Navigates only when both the order number and the order's company id are
                // non-blank; otherwise the command does nothing.
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedItem.Entity.VpvOrderNo, selectedItem.Entity.VpvCoyId);
            }
        }

        /// <summary>
        /// Selects rolling PO order
        /// </summary>
        private void SelectRollingPO()
        {
            // All four ids must be non-blank because each is handed to the rolling order selection
            // view; any blank one shows an alert instead.
            if (!string.IsNullOrWhiteSpace(ContractSupplierEntity.VesselId) && !string.IsNullOrWhiteSpace(ContractSupplierEntity.AccId)
                && !string.IsNullOrWhiteSpace(ContractSupplierEntity.CurrenyId) && !string.IsNullOrWhiteSpace(ContractSupplierEntity.CmpId))
            {
                Dictionary<string, object> fundingDictionary = new Dictionary<string, object>();

                fundingDictionary.Add("VesselId", ContractSupplierEntity.VesselId);
                fundingDictionary.Add("SupplierId", ContractSupplierEntity.CmpId);
                fundingDictionary.Add("CurrencyId", ContractSupplierEntity.CurrenyId);
                fundingDictionary.Add("AccId", ContractSupplierEntity.AccId);
                // The callback travels inside the dictionary so the selection view can hand the
                // chosen order back to OnOrderSelect.
                fundingDictionary.Add("ActionToBePerformed", new Action<Dictionary<string, object>>(OnOrderSelect));

                VMService.ModuleNavigationService.Vessel.NavigateSelectRollingPOOrder(base.NavigationContext, fundingDictionary);
            }
            else
            {
                VMService.DialogService.Alert("Please select Account,Supplier and currency before proceed.");
            }
        }

        /// <summary>
        /// Method gets executed on selecting order
        /// </summary>
        /// <param name="selectedOrder"></param>
        private void OnOrderSelect(Dictionary<string, object> selectedOrder)
        {
            if (selectedOrder != null && ContractSupplierEntity != null)
            {
                // Only keys that are present are copied; a missing key leaves the entity's current
                // value, and Convert.ToString turns a null value into an empty string.
                if (selectedOrder.ContainsKey("AccountingCompanyId"))
                {
                    ContractSupplierEntity.CoyId = Convert.ToString(selectedOrder["AccountingCompanyId"]);
                }
                if (selectedOrder.ContainsKey("OrderNumber"))
                {
                    ContractSupplierEntity.OrderNo = Convert.ToString(selectedOrder["OrderNumber"]);
                }
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Method gets the passed contract value data from the grid control to the data grid dialog
        /// </summary>
        /// <param name="data"></param>
        public void GetContractValueData(object data)
        {
            // Anything other than a list of rows is ignored; the rows are sorted by year because
            // Entity_PropertyChanged trims and extends from the end of the list.
            if (data is List<VesselContractValueDetails> && (List<VesselContractValueDetails>)data != null)
            {
                PassedContractValueList = ((List<VesselContractValueDetails>)data).OrderBy(x => x.VpvYear).ToList();
                AddIsDirty();
            }
        }
        /// <summary>
        /// Method to edit contract values
        /// </summary>
        public void EditContractValues()
        {
            // Hands the new collection RaiseCommandChanges as a callback, which is the route by
            // which row edits can re-evaluate the Save command.
            ContractValueList = new EditContractValueEditableViewModel(base.NavigationContext, RaiseCommandChanges);
            if (PassedContractValueList != null && PassedContractValueList.Any() && SelectedContractLength != null)
            {
                foreach (var item in PassedContractValueList)
                {
                    // && binds tighter than ||, so a null amount always takes YearValue (even a
                    // null one), while zero or negative amounts are replaced only when YearValue
                    // is positive; with YearValue 500, null and 0 become 500 and 200 stays 200.
                    if (item.VpvAmount == null || item.VpvAmount <= 0 && YearValue > 0)
                    {
                        item.VpvAmount = YearValue;
                    }
                }
                ContractValueList.AddRange(PassedContractValueList.Select(x => new VesselContractValueDetailsViewModel(x, base.NavigationContext)).ToList());
            }
            else if (SelectedContractLength != null)
            {
                // With a length unit selected but no rows, the passed list is dropped. The
                // save merge then treats this as "delete all stored rows".
                PassedContractValueList = null;
            }
        }
        /// <summary>
        /// Method to add end date when updating start date
        /// </summary>
        public void SetEndDate()
        {
            // Every condition must hold to compute an end date; otherwise the else branch clears
            // it.
            if (ContractSupplierEntity != null && ContractSupplierEntity.ContractLength != null && ContractSupplierEntity.ContractLength > 0 && ContractSupplierEntity.StartDate != null && SelectedContractLength != null)
            {
                // The first identifier counts the length in months, the second in years; start 1
                // May with length 3 months gives 1 Aug minus one day, 31 Jul. An identifier
                // matching neither leaves the end date unchanged.
                if (SelectedContractLength.Identifier == "GLAS00000344")
                {
                    ContractSupplierEntity.EndDateSelectedValue = ContractSupplierEntity.StartDate.Value.AddMonths(ContractSupplierEntity.ContractLength.Value).AddDays(-1);
                }

                else if (SelectedContractLength.Identifier == "GLAS00000345")
                {
                    // Length 2 years from 1 May gives 30 Apr two years later.
                    ContractSupplierEntity.EndDateSelectedValue = ContractSupplierEntity.StartDate.Value.AddYears(ContractSupplierEntity.ContractLength.Value).AddDays(-1);
                }
            }
            else
            {
                ContractSupplierEntity.EndDateSelectedValue = null;
            }
        }

        /// <summary>
        /// Method to check if save command can be executed
        /// </summary>
        /// <returns></returns>
        public bool CanSave()
        {
            bool isSaveEnable;

            // && binds tighter than ||, so Save is enabled when any one holds: the entity is
            // dirty, any attachment is dirty, or the value collection is dirty.
            if (ContractSupplierEntity != null && ContractSupplierEntity.IsDirty == true || Items != null && Items.Any(x => x.IsDirty == true) ||
                ContractValueList != null && ContractValueList.IsDirty == true)
            {
                isSaveEnable = true;
            }
            else
            {
                isSaveEnable = false;
            }

            return isSaveEnable;
        }

        /// <summary>
        /// Method to save
        /// </summary>
        public void Save()
        {
            // Starts the asynchronous save without awaiting it; the command returns at once and
            // completion is signalled through the entity's SaveExecuted event.
            var task = SaveContractDetails();
        }

        /// <summary>
        /// Method to save the updated data
        /// </summary>
        /// <returns></returns>
        private async Task SaveContractDetails()
        {
            if (ContractSupplierEntity != null)
            {
                if (!string.IsNullOrWhiteSpace(ContractSupplierEntity.Comment))
                {
                    ContractSupplierEntity.Comment = ContractSupplierEntity.Comment.Trim();
                }
                // Ensures the stored list exists so the merge below can add to it.
                if (ContractSupplierEntity.Entity.ContractValueDetails == null)
                {
                    ContractSupplierEntity.Entity.ContractValueDetails = new List<VesselContractValueDetails>();
                }
                if (PassedContractValueList != null && PassedContractValueList.Any())
                {
                    // Every stored row is first marked deleted; each passed row that matches one
                    // clears its flag, so stored rows with no match stay marked for deletion.
                    if (ContractSupplierEntity.Entity.ContractValueDetails.Any())
                    {
                        ContractSupplierEntity.Entity.ContractValueDetails.ForEach(x => x.IsVpvDelete = true);
                    }
                    foreach (var item in PassedContractValueList)
                    {
                        // Two candidate matches: by VpvId, only when the passed row has one, and
                        // by year.
                        VesselContractValueDetails selectedItemVpvId = ContractSupplierEntity.Entity.ContractValueDetails.FirstOrDefault(x => (!string.IsNullOrWhiteSpace(item.VpvId) && x.VpvId == item.VpvId));
                        VesselContractValueDetails selectedItem = ContractSupplierEntity.Entity.ContractValueDetails.FirstOrDefault(x => x.VpvYear == item.VpvYear);

                        // A VpvId match wins and overwrites every period field of the stored row.
                        if (selectedItemVpvId != null)
                        {
                            selectedItemVpvId.IsVpvDelete = false;
                            selectedItemVpvId.ContractValuePeriod = item.ContractValuePeriod;
                            selectedItemVpvId.VpvId = item.VpvId;
                            selectedItemVpvId.VpvYear = item.VpvYear;
                            selectedItemVpvId.VpvAmount = item.VpvAmount;
                            selectedItemVpvId.VpvToDate = item.VpvToDate;
                            selectedItemVpvId.VpvFromDate = item.VpvFromDate;
                        }
                        else if (selectedItem != null && item.VpvId != null)
                        {
                            selectedItem.IsVpvDelete = false;
                            selectedItem.ContractValuePeriod = item.ContractValuePeriod;
                            selectedItem.VpvId = item.VpvId;
                            selectedItem.VpvYear = item.VpvYear;
                            selectedItem.VpvAmount = item.VpvAmount;
                            selectedItem.VpvToDate = item.VpvToDate;
                            selectedItem.VpvFromDate = item.VpvFromDate;
                        }
                        else if (string.IsNullOrWhiteSpace(item.VpvId) && (item.IsVpvDelete == false || item.IsVpvDelete == null))
                        {
                            ContractSupplierEntity.Entity.ContractValueDetails.Add(item);
                        }
                    }
                }
                else if ((PassedContractValueList == null || PassedContractValueList.Any() != true) && ContractSupplierEntity.Entity.ContractValueDetails.Any())
                {
                    ContractSupplierEntity.Entity.ContractValueDetails.ForEach(x => x.IsVpvDelete = true);
                }
            }
            var isPOValueValidated = true;
            // Any row still active (delete flag false or null) with a null, zero or negative
            // amount blocks the save.
            if (ContractSupplierEntity != null && ContractSupplierEntity.Entity != null && ContractSupplierEntity.Entity.ContractValueDetails != null &&
                 ContractSupplierEntity.Entity.ContractValueDetails.Any())
                isPOValueValidated = !ContractSupplierEntity.Entity.ContractValueDetails.Any(x => (x.IsVpvDelete == false || x.IsVpvDelete == null) && (x.VpvAmount == null || x.VpvAmount <= 0));
            // Validation runs whatever the amount check found, so its messages show even when the
            // amount check fails.
            var check = this.Validate();
            if (isPOValueValidated && check)
            {
                // Completion continues in ContractSupplierEntity_SaveExecuted when the entity
                // raises SaveExecuted.
                await ContractSupplierEntity.Save();
            }
        }
        #endregion Command execution methods

        #region Validation
        public override bool Validate()
        {
            // Assumes ContractSupplierEntity is set; RefreshDetails always assigns one before
            // saving is possible.
            var isValid = ContractSupplierEntity.Validate();
            if (ContractValueList != null && ContractValueList.Any())
            {
                var yearValidate = true;
                foreach (var row in ContractValueList)
                {
                    // &= on bool does not short-circuit, so every row's Validate runs and each row
                    // can show its own errors.
                    yearValidate &= row.Validate();
                }
                isValid &= yearValidate;
            }
            isValid &= base.Validate();
            return isValid;
        }

        #endregion Validation

        #region Property changed method

        private void Entity_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            // Only these four properties rebuild the value rows; every other change skips to
            // SetEndDate and RaiseCommandChanges below.
            if (eventArgs.PropertyName == ObservableObject.GetPropertyName(() => ContractSupplierEntity.ContractLength) ||
                eventArgs.PropertyName == ObservableObject.GetPropertyName(() => ContractSupplierEntity.ContractLengthPeriod) ||
                 eventArgs.PropertyName == ObservableObject.GetPropertyName(() => ContractSupplierEntity.ContractPoFrequency) ||
                eventArgs.PropertyName == ObservableObject.GetPropertyName(() => ContractSupplierEntity.StartDate))
            {
                if (PassedContractValueList == null)
                {
                    PassedContractValueList = new List<VesselContractValueDetails>();
                }

                // A length of zero is accepted: RemoveRange(0, count) empties the list, and
                // EditContractValues then drops it.
                if (ContractSupplierEntity != null && ContractSupplierEntity.ContractLength != null && ContractSupplierEntity.ContractLength >= 0)
                {
                    if (PassedContractValueList.Count > ContractSupplierEntity.ContractLength.Value)
                    {
                        // Trims from the end, which in year order removes the latest years; 5 rows
                        // with length 3 removes 2 rows starting at index 3.
                        PassedContractValueList.RemoveRange(ContractSupplierEntity.ContractLength.Value, PassedContractValueList.Count - ContractSupplierEntity.ContractLength.Value);
                    }
                    else if (PassedContractValueList.Count < ContractSupplierEntity.ContractLength.Value)
                    {
                        // Max over nullable years returns null on an empty list, so numbering
                        // starts at 1; with rows for years 1 and 2 and length 4, years 3 and 4 are
                        // added with YearValue as amount.
                        int minCounter = PassedContractValueList.Max(x => x.VpvYear).GetValueOrDefault() + 1;
                        for (int i = ContractSupplierEntity.ContractLength.Value, j = minCounter; j <= i; j++)
                        {
                            PassedContractValueList.Add(new VesselContractValueDetails
                            {
                                VpvYear = j,
                                IsVpvDelete = false,
                                VpvAmount = YearValue
                            });
                        }
                    }
                }
                foreach (var row in PassedContractValueList)
                {
                    // Same fill rule as in EditContractValues: null amounts always take YearValue,
                    // non-positive ones only when YearValue is positive.
                    if (row.VpvAmount == null || row.VpvAmount <= 0 && YearValue > 0)
                    {
                        row.VpvAmount = YearValue;
                    }
                    // Every row takes the entity's current length period.
                    row.ContractValuePeriod = ContractSupplierEntity.ContractLengthPeriod;
                }
                // The first identifier gives monthly ranges, the second yearly, chained from the
                // start date; monthly from 1 Jan gives 1–31 Jan, then 1 Feb to the last day of
                // Feb, and so on. Without a start date, row dates stay untouched.
                if (SelectedFrequencyPo != null && (SelectedFrequencyPo.Identifier == "GLAS00000346" || SelectedFrequencyPo.Identifier == "GLAS00000347"))
                {
                    if (ContractSupplierEntity != null && ContractSupplierEntity.StartDate.HasValue)
                    {
                        DateTime vpvDate = ContractSupplierEntity.StartDate.Value;
                        foreach (var item in PassedContractValueList)
                        {
                            item.VpvFromDate = vpvDate;
                            item.VpvToDate = SelectedFrequencyPo.Identifier == "GLAS00000346" ? vpvDate.AddMonths(1).AddDays(-1) : vpvDate.AddYears(1).AddDays(-1);
                            // Each range begins the day after the previous range ends.
                            vpvDate = item.VpvToDate.Value.AddDays(1);
                        }
                    }
                }
                // Rewraps the updated rows so the dialog shows the new count, amounts and dates.
                EditContractValues();
            }
            // These two steps run for every property change, so any entity edit refreshes the end
            // date and the Save command state.
            SetEndDate();
            RaiseCommandChanges();
        }

        #endregion Property changed method

        #region Attach Supplier Detail

        /// <summary>
        /// Action which is navigated to display common data attach supplier dialog, when Attach Supplier Detail Command is executed.
        /// </summary>
        private void AttachSupplierDetail()
        {
            // Passes the current supplier id as an existing id, or null when none is set; ParentId
            // carries this view model's ID, the token AddSuppliers was registered under.
            var attachNavigationParameter = new CommonViewNavigationParameter
            {
                ExistingIds = ContractSupplierEntity == null || string.IsNullOrWhiteSpace(ContractSupplierEntity.CmpId) ? null : new List<string> { ContractSupplierEntity.CmpId },
                ParentId = this.ID
            };
            VMService.ModuleNavigationService.Common.NavigateToCommonAttachSupplierNavigationView(this.NavigationContext, attachNavigationParameter);
        }

        /// <summary>
        /// Add selected supplier to contract
        /// </summary>
        /// <param name="selectedSupplier"></param>
        private void AddSuppliers(MakerSupplierDetailViewModel selectedSupplier)
        {
            if (selectedSupplier != null && ContractSupplierEntity != null)
            {
                // The old id is kept before it is overwritten so the check below can tell whether
                // the supplier changed.
                _previousSupplierId = ContractSupplierEntity.CmpId;
                ContractSupplierEntity.CmpId = selectedSupplier.SupplierId;
                ContractSupplierEntity.CompanyName = selectedSupplier.SupplierName;
                ContractSupplierEntity.CompanyAddress = selectedSupplier.Address;
                ContractSupplierEntity.CntId = selectedSupplier.CountryId;
                ContractSupplierEntity.CountryDescription = selectedSupplier.CountryName;
                // The supplier's currency id also becomes the preferred selection after the
                // currency list loads.
                ContractSupplierEntity.CurrenyId = selectedSupplier.CurrencyId;

                // The currency list is reloaded when there was no previous supplier or the
                // supplier changed; picking the same supplier again keeps the current list.
                if (string.IsNullOrWhiteSpace(_previousSupplierId) || _previousSupplierId != ContractSupplierEntity.CmpId)
                {
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    // Started without awaiting, so AddSuppliers returns before the currency list
                    // arrives.
                    var task = LoadSelectedSupplierCurrency(ContractSupplierEntity.CmpId, selectedSupplier.CurrencyId, cancelToken);
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Load selected supplier currency
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="selectedCurrenyId"></param>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task LoadSelectedSupplierCurrency(string companyId, string selectedCurrenyId, System.Threading.CancellationToken cancelToken)
        {
            // Selection and list are cleared before the request so no currency of the previous
            // supplier stays visible while loading.
            SelectedCurrency = null;

            CleanupCurrencyList();

            List<CmpCurrDetail> currencyList = null;

            try
            {
                currencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrencyListForSupplier(new List<string> { companyId }, cancelToken);
            }
            catch (OperationCanceledException) { }

            if (currencyList != null && currencyList.Any())
            {
                CurrencyList = new SpecialisedObservableCollection<CmpCurrDetail>(currencyList);

                if (!string.IsNullOrWhiteSpace(selectedCurrenyId))
                {
                    // A preferred id that is not in the returned list leaves the selection null
                    // rather than falling back to the first entry.
                    SelectedCurrency = currencyList.Where(x => x.CurId == selectedCurrenyId).FirstOrDefault();
                }
                else
                {
                    // Without a preferred id, the first returned currency is selected.
                    SelectedCurrency = currencyList.FirstOrDefault();
                }
            }
            else
            {
                SelectedCurrency = null;
            }

            // Raises a change notification named after this method, for any listener watching that
            // name to learn the load has finished.
            RaisePropertyChanged("LoadSelectedSupplierCurrency");
        }

        /// <summary>
        /// Clean up supplier currency
        /// </summary>
        private void CleanupCurrencyList()
        {
            if (CurrencyList != null)
            {
                // The collection is emptied before the reference is dropped, so anything still
                // bound to it sees it cleared.
                CurrencyList.Clear();
                CurrencyList = null;
            }
        }

        #endregion Attach Supplier Detail

        #region Initialisation methods

        /// <summary>
        /// Executed to initialise file attachments.
        /// </summary>
        private void InitialiseFileAttachments()
        {
            // The attachment collection is created once; later calls only refresh it.
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = ContractSupplierEntity == null || string.IsNullOrWhiteSpace(ContractSupplierEntity.VcsId) ? null : ContractSupplierEntity.VcsId,
                    DocumentSubModule = SubModule.Contract,
                    Category = DocumentCategory.ContractSupplier,
                    DctId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentCategoryType.Attachment),
                    EtxId = GlobalResource.GetMasterDataKeyValue(63, 1)
                });
                // Adding or removing documents re-evaluates the Save command.
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }
            // Stored contracts load their existing documents; new ones have none to load.
            if (ContractSupplierEntity != null && !string.IsNullOrWhiteSpace(ContractSupplierEntity.VcsId))
            {
                Items.Refresh();
            }
        }

        private void ContractSupplierEntity_SaveExecuted(object sender, EventArgs<bool> eventOccurred)
        {
            VesselContractSupplierDetailViewModel entity = sender as VesselContractSupplierDetailViewModel;
            // When IsSaveFailed is true nothing happens here and the dialog stays open.
            if (entity != null && !entity.IsSaveFailed)
            {
                /*After saving supplier, we need to save documents if any*/
                if (Items != null && Items.Any() && entity != null && entity.Entity != null && !string.IsNullOrWhiteSpace(entity.Entity.VcsId))
                {
                    // Attachments are uploaded only when there are some and the saved entity has a
                    // VcsId; SaveDocuments then does the notify-and-close steps itself.
                    var task = SaveDocuments(entity.Entity.VcsId, entity.Entity.VesselId);
                }
                else
                {
                    // Notifies the parent on its token, then clears the dirty state of this
                    // dialog's context and its parent so neither counts as unsaved when the dialog
                    // closes.
                    Messenger.Default.Send<string>(string.Empty, _parentId);
                    if (NavigationContext != null)
                    {
                        NavigationContext.ClearIsDirty();
                        if (NavigationContext.ParentNavigationContext != null)
                        {
                            NavigationContext.ParentNavigationContext.ClearIsDirty();
                        }
                    }
                    CloseAfterSave();
                }
            }
        }
        /// <summary>
        /// Save the documents
        /// </summary>
        /// <param name="vcsId"></param>
        /// <param name="vesselId"></param>
        /// <returns></returns>
        private async Task SaveDocuments(string vcsId, string vesselId)
        {
            if (Items != null && Items.Any())
            {
                var uploadResponse = false;

                AddIsBusy();

                try
                {
                    // Uploads under the saved contract's id and vessel id in the contract supplier
                    // category.
                    uploadResponse = await Items.UploadAttachments(vesselId, vcsId, DocumentCategory.ContractSupplier, null);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Runs once the upload returns or is cancelled: the same notify, clear-dirty and close
            // steps as the no-attachment path.
            Messenger.Default.Send<string>(string.Empty, _parentId);
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }
            CloseAfterSave();
        }

        /// <summary>
        /// Executed to Get Vessel Details
        /// </summary>
        /// <param name="vesselId"></param>
        /// <returns></returns>
        private async Task GetVesselDetailAsync(string vesselId)
        {
            // The header view model is created once and reused, with only its vessel id changed
            // before each refresh.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Is called when close command is fired.
        /// </summary>
        /// <returns></returns>
        public override bool CanClose()
        {
            // Closing is blocked while the entity is busy, for example during a save. A failed
            // load leaves no entity, and the dialog can still be closed.
            return ContractSupplierEntity == null || !ContractSupplierEntity.IsBusy;
        }

        public override void RaiseCommandChanges()
        {

            // Raises only when the Save command has already been read, so this call never creates
            // it.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Method gets executed when Navigation View is shown
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Loading runs without being awaited; progress is shown through the busy counter
            // inside RefreshDetails.
            var task = RefreshDetails(parameter);
        }

        #endregion Initialisation methods

        #region data retrival method

        /// <summary>
        /// Method to load the purchasing rights and the contract supplier details
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private async Task RefreshDetails(object parameter)
        {
            // This first busy span covers only the module check.
            AddIsBusy();
            try
            {
                var moduleList = await VMService.ModuleService.GetModules();
                _hasPurchasingRights = moduleList != null && moduleList.Any(x => x.ModuleName == "Purchasing");
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Paired with the RemoveIsBusy in the finally block at the end of the method.
            AddIsBusy();
            try
            {
            if (parameter != null)
            {
                Dictionary<string, string> parameterdictionary = parameter as Dictionary<string, string>;

                // The parameter must be a dictionary of strings holding ParentId, VesselId and
                // VesselContractSupplierId; a missing key throws KeyNotFoundException.
                // ContractSupplierTypeId is read only when creating a new contract.
                _parentId = parameterdictionary["ParentId"];
                _vesselId = parameterdictionary["VesselId"];

                // One new token is shared by every load in this refresh.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // The vessel header and both lookups load in parallel and are awaited together, so
                // the lookup lists are filled before the entity is built.
                await Task.WhenAll(GetVesselDetailAsync(_vesselId), GetAttributeLookupDetails(token), GetFrequencyPODetails(token));
                VesselContractSupplierDetail entityToUpdate = null;
                // A non-blank contract supplier id means editing a stored contract; a blank one
                // means creating a new contract.
                if (!string.IsNullOrWhiteSpace(parameterdictionary["VesselContractSupplierId"]))
                {
                    entityToUpdate = await VMService.DataService.VesselServiceCoreAPI.GetVesselContractSupplierDetailForEdit(parameterdictionary["VesselContractSupplierId"], token);
                    if (entityToUpdate != null && !string.IsNullOrWhiteSpace(entityToUpdate.CmpId))
                    {
                        // The stored supplier's currency list is loaded with the stored currency
                        // preselected.
                        await LoadSelectedSupplierCurrency(entityToUpdate.CmpId, entityToUpdate.CurrenyId, token);
                    }
                }
                else
                {
                    var request = new ContractSupplierTypeRequest
                    {
                        VesselId = _vesselId
                    };
                    List<ContractSupplierTypeResponse> items = await VMService.DataService.VesselServiceCoreAPI.GetVesselContractSupplierDetail(request, token);
                    ContractSupplierTypeResponse selectedContractSupplierType = null;
                    if (items != null)
                        selectedContractSupplierType = items.Select(type => type).Where(type => type.CstId == parameterdictionary["ContractSupplierTypeId"]).FirstOrDefault();
                    if (selectedContractSupplierType != null)
                        entityToUpdate = new VesselContractSupplierDetail { VesselId = _vesselId, CstId = selectedContractSupplierType.CstId, Area = selectedContractSupplierType.Area, ContractSupplierType = selectedContractSupplierType.ContractSupplierType };
                }
                if (PassedContractValueList == null)
                {
                    PassedContractValueList = new List<VesselContractValueDetails>();
                }
                if (entityToUpdate != null && entityToUpdate.ContractValueDetails != null && entityToUpdate.ContractValueDetails.Any())
                {
                    // Stored rows are copied into new row objects, sorted by year, so dialog edits
                    // reach the stored rows only through the merge in SaveContractDetails.
                    PassedContractValueList.AddRange(entityToUpdate.ContractValueDetails.Select(x => new VesselContractValueDetails
                    {
                        VpvId = x.VpvId,
                        ContractValuePeriod = x.ContractValuePeriod,
                        IsVpvDelete = x.IsVpvDelete,
                        VpvAmount = x.VpvAmount,
                        VpvYear = x.VpvYear,
                        VpvToDate = x.VpvToDate,
                        VpvFromDate = x.VpvFromDate,
                        VpvCoyId = x.VpvCoyId,
                        VpvOrderNo = x.VpvOrderNo
                    })
                   .OrderBy(y => y.VpvYear).ToList());
                }
                if (entityToUpdate != null && entityToUpdate.IsAuthorised == null)
                {
                    // A null authorisation flag is treated as not authorised.
                    entityToUpdate.IsAuthorised = false;
                }


                ContractSupplierEntity = new VesselContractSupplierDetailViewModel(entityToUpdate, base.NavigationContext);
                // The rolling order section is shown only for contracts whose area is
                // "Purchasing".
                ShowRollingPODetails = ContractSupplierEntity != null && ContractSupplierEntity.Area == "Purchasing";
                if (ContractSupplierEntity != null)
                {
                    // These subscriptions drive the row rebuild and the post-save steps; Cleanup
                    // detaches both.
                    ContractSupplierEntity.PropertyChanged += Entity_PropertyChanged;
                    ContractSupplierEntity.SaveExecuted += ContractSupplierEntity_SaveExecuted;
                }
                // Order matters: rows are wrapped first, then the end date is computed, then
                // attachments are set up using the entity's VcsId, and finally command state is
                // refreshed.
                EditContractValues();
                SetEndDate();
                InitialiseFileAttachments();
                RaiseCommandChanges();
            }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Method to get the various look up details
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetAttributeLookupDetails(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // On cancellation the field keeps its previous value, which may be null.
                _contractList = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.Contract, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The collection is created even when the lookup returns nothing, so bindings always
            // get a non-null list; results are appended to it.
            if (ContractLength == null)
            {
                ContractLength = new SpecialisedObservableCollection<LookupViewModel>(base.NavigationContext);
            }
            if (_contractList != null && _contractList.Any())
            {
                ContractLength.AddRange(_contractList.Select(x => new LookupViewModel(x, base.NavigationContext)).ToList());
            }
        }

        /// <summary>
        /// Method to get frequency po length details
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetFrequencyPODetails(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Same pattern as GetAttributeLookupDetails, for the purchase-order frequency
                // lookup.
                _FrequencyList = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.FrequencyPO, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (FrequencyPoLength == null)
            {
                FrequencyPoLength = new SpecialisedObservableCollection<LookupViewModel>(base.NavigationContext);
            }
            if (_FrequencyList != null && _FrequencyList.Any())
            {
                FrequencyPoLength.AddRange(_FrequencyList.Select(x => new LookupViewModel(x, base.NavigationContext)).ToList());
            }
        }

        #endregion data retrival method

        #region cleanup methods

        /// <summary>
        /// Method to call when clean up is required.
        /// </summary>
        public override void Cleanup()
        {
            // Handlers are detached before the entity is cleaned up so it no longer calls back
            // into this dialog.
            if (ContractSupplierEntity != null)
            {
                ContractSupplierEntity.PropertyChanged -= Entity_PropertyChanged;
                ContractSupplierEntity.SaveExecuted -= ContractSupplierEntity_SaveExecuted;
                ContractSupplierEntity.Cleanup();
                ContractSupplierEntity = null;
            }
            if (_saveCommand != null)
            {
                // Nulling the command field makes the next read of SaveCommand build a new
                // command.
                _saveCommand = null;
            }
            if (_currencyList != null)
            {
                _currencyList.Cleanup();
                _currencyList = null;
            }
            if (_selectedCurrency != null)
            {
                _selectedCurrency = null;
            }

            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_contractList != null)
            {
                _contractList.Clear();
                _contractList = null;
            }

            if (_contractLength != null)
            {
                _contractLength.Cleanup();
                _contractLength = null;
            }

            if (_passedContractValueList != null)
            {
                _passedContractValueList.Clear();
                _passedContractValueList = null;
            }

            if (_selectedContractLength != null)
            {
                _selectedContractLength.Cleanup();
                _selectedContractLength = null;
            }

            if (_contractValueList != null)
            {
                _contractValueList.Cleanup();
                _contractValueList = null;
            }

            if (_frequencyPoLength != null)
            {
                _frequencyPoLength.Cleanup();
                _frequencyPoLength = null;
            }

            if (_FrequencyList != null)
            {
                _FrequencyList.Clear();
                _FrequencyList = null;
            }

            if (_selectedFrequencyPo != null)
            {
                _selectedFrequencyPo.Cleanup();
                _selectedFrequencyPo = null;
            }

            _selectRollingPOCommand = null;
            _attachSupplierCommand = null;
            _navigateOrderCommand = null;
            // The base cleanup runs last, after every owned object has been released.
            base.Cleanup();
        }
        #endregion cleanup methods
    }
}
