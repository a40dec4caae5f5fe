/*
 * Backs a dialog that creates or edits a customer group: a group name, invoice and period
 * descriptions, an optional indirect customer picked through a supplier company lookup, and a grid
 * of account mapping rows with auxiliary short codes and a line currency. RefreshAsync reads the
 * caller's parameter dictionary, loads the stored rows when editing, builds the row collection,
 * the currency list and the lookup, and only then switches on dirty tracking. SaveCommand is
 * enabled while the navigation context or its parent is dirty. Save validates the rows, rejects
 * duplicate group names and duplicate rows, splits the rows into edited, deleted and added
 * details, sends one request and, on success, calls the caller's refresh callback and closes the
 * dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Lookups;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.AccountGroupMaintainer
{
    public class AddGroupDialogViewModel : BaseNavigationViewModel
    {
        #region "Variables"
        /// <summary>
        /// Callback taken from the "RefreshList" parameter; invoked after a successful save so the
        /// caller can reload its list, and dropped in Cleanup.
        /// </summary>
        private Action _refreshList;
        /// <summary>
        /// Stays false until RefreshAsync has filled the fields, so the setters of GroupName,
        /// InvDesc and PeriodDesc do not mark the dialog dirty while a loaded group's values are
        /// assigned.
        /// </summary>
        private bool _startMarkDirty = false;
        private string _chhId = null;
        private string _gcmId = null;
        /// <summary>
        /// Set from "SelectedGchId" only in edit mode, otherwise null; sent as GchId and used to
        /// leave the edited group itself out of the duplicate-name check.
        /// </summary>
        private string _gchId = null;
        /// <summary>
        /// Name of the group as first loaded; in edit mode a stored row under this name that
        /// matches a grid row is not reported as a duplicate.
        /// </summary>
        private string _oldGroupNameForEdit = null;
        /// <summary>
        /// Rows of the group being edited, as handed in by the caller; the basis for deciding which
        /// grid rows count as edited, added or deleted on save.
        /// </summary>
        private List<GetCustGroupAccMappingResponse> _selectedGroup;
        /// <summary>
        /// Stored mapping rows across groups from "GroupList"; read by the duplicate group-name
        /// check and the duplicate-row check in Save.
        /// </summary>
        private List<GetCustGroupAccMappingResponse> _existingAccList;
        private bool _isEdit;
        private AddGroupEditableCollectionViewModel _accountGroupList;
        private string _groupName;
        private string _invDesc;
        private string _periodDesc;
        /// <summary>
        /// Accounting company of this dialog; sent as CoyId and compared with the indirect
        /// customer's accounting company in Save.
        /// </summary>
        private string _coyId;
        private string _indirectCustCmpId;
        private string _indirectCustCmpName;
        private string _indirectCustCoyId;
        /// <summary>
        /// Client customer company passed in by the caller; the indirect customer may not be this
        /// company.
        /// </summary>
        private string _clientCustCmpId;
        private string _clientCustCmpName;
        private string _clientCustCoyId;
        /// <summary>
        /// True only during the tail of RefreshAsync, so SupplierLookupItemChanged skips AddIsDirty
        /// while the lookup is built and the stored indirect customer is preselected.
        /// </summary>
        private bool _isStartLoad = false;
        private bool _indirect;
        private CompanyLookupControlViewModel _indirectCustLookup;
        private AuxiliaryLookupsViewModel _auxiliaryLookups;
        private AuxiliariesReadOnlyViewModel _auxiliaryReadOnly;
        private bool _isAuxiliaryVisible;
        private int _auxiliaryCount;
        /// <summary>
        /// Gates the AuxiliaryCount setter; while false the setter ignores assigned values, and
        /// CheckAuxCount writes _auxiliaryCount directly instead.
        /// </summary>
        private bool _isAuxCountUpdateOnAccountChange;
        private ApplicableAccountAuxiliariesViewModel _accountAuxFlags;
        private List<DataServices.Shared.Contracts.Common.Lookup> _currencyList;
        private RelayCommand _saveCommand;
        #endregion "Variables"

        #region "Properties"
        /// <summary>
        /// Row collection built in RefreshAsync; Save reads it as
        /// GetCustGroupAccMappingResponseViewModel rows.
        /// </summary>
        public AddGroupEditableCollectionViewModel AccountGroupList
        {
            get { return _accountGroupList; }
            set { Set(() => AccountGroupList, ref _accountGroupList, value); }
        }

        public string GroupName
        {
            get { return _groupName; }
            set
            {
                // Set returns false for an unchanged value, so nothing follows then; a real change
                // marks the dialog dirty once loading is over and re-evaluates SaveCommand.
                if (Set(() => GroupName, ref _groupName, value))
                {
                    if (!IsDirty && _startMarkDirty)
                    {
                        AddIsDirty();
                    }
                    RaiseCommandChanges();
                }
            }
        }

        public string InvDesc
        {
            get { return _invDesc; }
            set
            {
                // Same dirty and command handling as GroupName.
                if (Set(() => InvDesc, ref _invDesc, value))
                {
                    if (!IsDirty && _startMarkDirty)
                    {
                        AddIsDirty();
                    }
                    RaiseCommandChanges();
                }
            }
        }

        public string PeriodDesc
        {
            get { return _periodDesc; }
            set
            {
                if (Set(() => PeriodDesc, ref _periodDesc, value))
                {
                    if (!IsDirty && _startMarkDirty)
                    {
                        AddIsDirty();
                    }
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Binding target for the indirect customer rule in AddValidation; Indirect and
        /// SupplierLookupItemChanged raise its change notification so that rule is evaluated again.
        /// </summary>
        public string IndirectCustCmpId
        {
            get { return _indirectCustCmpId; }
            set { Set(() => IndirectCustCmpId, ref _indirectCustCmpId, value); }
        }

        public bool Indirect
        {
            get { return _indirect; }
            set
            {
                if (Set(() => Indirect, ref _indirect, value))
                {
                    // Turning Indirect off clears the lookup selection, so the request then
                    // carries no indirect customer and the validation stops asking for one.
                    if (value == false && IndirectCustLookup != null)
                    {
                        IndirectCustLookup.SelectedItem = null;
                    }
                    RaisePropertyChanged(() => IndirectCustCmpId);
                }
            }
        }

        public CompanyLookupControlViewModel IndirectCustLookup
        {
            get { return _indirectCustLookup; }
            set { Set(() => IndirectCustLookup, ref _indirectCustLookup, value); }
        }

        public AuxiliaryLookupsViewModel AuxiliaryLookups { get => _auxiliaryLookups; set => Set(ref _auxiliaryLookups, value); }
        public AuxiliariesReadOnlyViewModel AuxiliaryReadOnly { get => _auxiliaryReadOnly; set => Set(ref _auxiliaryReadOnly, value); }

        public bool IsAuxiliaryVisible
        {
            get { return _isAuxiliaryVisible; }
            set
            {
                // The value is stored first; on becoming visible, AuxiliaryLookups is cleaned up
                // in edit mode and AuxiliaryReadOnly in add mode.
                Set(ref _isAuxiliaryVisible, value);
                if (value)
                {
                    if (_isEdit)
                    {
                        if (AuxiliaryLookups != null)
                        {
                            AuxiliaryLookups.Cleanup();
                        }
                    }
                    else
                    {
                        if (AuxiliaryReadOnly != null)
                        {
                            AuxiliaryReadOnly.Cleanup();
                        }
                    }
                }
            }
        }

        public int AuxiliaryCount
        {
            get { return _auxiliaryCount; }
            set
            {
                // Assignments are dropped unless the gate flag is set; see CheckAuxCount for how
                // the count is actually kept.
                if (_isAuxCountUpdateOnAccountChange)
                {
                    Set(() => AuxiliaryCount, ref _auxiliaryCount, value);
                }
            }
        }

        public ApplicableAccountAuxiliariesViewModel AccountAuxFlags
        {
            get { return _accountAuxFlags; }
            set
            {
                Set(() => AccountAuxFlags, ref _accountAuxFlags, value);
                // Every new flags object triggers a recount and an update of IsAuxiliaryVisible.
                CheckAuxCount();

            }
        }
        /// <summary>
        /// Currency lookup list filled by GetCurrencies, with descriptions already in "Identifier -
        /// Description" form.
        /// </summary>
        public List<DataServices.Shared.Contracts.Common.Lookup> CurrencyList
        {
            get { return _currencyList; }
            set { Set(() => CurrencyList, ref _currencyList, value); }
        }

        /// <summary>
        /// Created on first read; the command polls CanSave, and RaiseCommandChanges asks it to
        /// poll again after edits.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(ExecuteSave, CanSave));
        #endregion "Properties"

        #region "Constructor"
        public AddGroupDialogViewModel()
            : base("Add Customer Group", "Add Customer Group")
        {
            // Registers the property rules once per instance; Save later runs them through
            // Validate.
            AddValidation();
        }

        #endregion "Constructor"

        #region "Methods"
        private bool CanSave()
        {
            // True only when a navigation context exists and either it or its parent context is
            // dirty; a clean dialog cannot save.
            return (NavigationContext != null && (NavigationContext.IsDirty || NavigationContext.ParentNavigationContext.IsDirty));
        }


        private void ExecuteSave()
        {
            // CanSave is checked again here so a direct Execute call does nothing when nothing is
            // dirty.
            if (CanSave())
            {
                //Yields back to UI thread until it is finished
                Task save = Save();
            }

        }


        // This method returns true if two account group items are same
        // It uses for duplicate checking 
        private bool IsSame(GetCustGroupAccMappingResponse existing,GetCustGroupAccMappingResponseViewModel item)
        {
         // AccId must be equal, and every short code and LineCurr must match after trimming, with
         // null treated as empty and case significant; for example "V01 " and "V01" match, while
         // "v01" and "V01" do not.
         return
                existing.AccId == item.AccId&&
                string.Equals((existing.VesselShortCode ?? string.Empty).Trim(),
                              (item.VesselShortCode ?? string.Empty).Trim( ),
                              StringComparison.Ordinal
                ) &&
                string.Equals((existing.AuxGen1ShortCode ?? string.Empty).Trim(),
                              (item.AuxGen1ShortCode ?? string.Empty).Trim(),
                              StringComparison.Ordinal
                ) &&
                string.Equals((existing.AuxGen2ShortCode ?? string.Empty).Trim(),
                              (item.AuxGen2ShortCode ?? string.Empty).Trim(),
                              StringComparison.Ordinal
                ) &&
                string.Equals((existing.AuxGen3ShortCode ?? string.Empty).Trim(),
                              (item.AuxGen3ShortCode ?? string.Empty).Trim(),
                              StringComparison.Ordinal
                ) &&
                string.Equals((existing.AuxVesselShortCode ?? string.Empty).Trim(),
                              (item.AuxVesselShortCode ?? string.Empty).Trim(),
                              StringComparison.Ordinal
                ) &&
                string.Equals((existing.SeasonalShortCode ?? string.Empty).Trim(),
                              (item.SeasonalShortCode ?? string.Empty).Trim(),
                              StringComparison.Ordinal
                ) &&
                string.Equals((existing.NationalityShortCode ?? string.Empty).Trim(),
                              (item.NationalityShortCode ?? string.Empty).Trim(),
                              StringComparison.Ordinal
                ) &&
                string.Equals((existing.RankShortCode ?? string.Empty).Trim(),
                              (item.RankShortCode ?? string.Empty).Trim(),
                              StringComparison.Ordinal
                ) &&
                string.Equals((existing.HFMC1ShortCode ?? string.Empty).Trim(),
                              (item.HFMC1ShortCode ?? string.Empty).Trim(),
                              StringComparison.Ordinal
                ) &&
                string.Equals((existing.HFMC3ShortCode ?? string.Empty).Trim(),
                              (item.HFMC3ShortCode ?? string.Empty).Trim(),
                              StringComparison.Ordinal
                ) &&
                string.Equals((existing.AuoShortCode ?? string.Empty).Trim(),
                              (item.AuoShortCode ?? string.Empty).Trim(),
                              StringComparison.Ordinal
                ) &&
                string.Equals((existing.LineCurr ?? string.Empty).Trim(),
                              (item.LineCurr ?? string.Empty).Trim(),
                              StringComparison.Ordinal
                );

        }

        /// <summary>
        /// Runs its checks in a fixed order and returns at the first failure after an alert:
        /// group-name uniqueness, indirect customer conflicts, then duplicate rows within the grid
        /// and against stored rows. Row validation runs first, but its result is only combined with
        /// the dialog's own rules at the end, just before the request is sent. A null or empty grid
        /// skips everything and shows the "add at least one account" alert.
        /// </summary>
        private async Task Save()
        {
            bool isValid = true;
            /// Validate Each Item First - BOC
            if (AccountGroupList != null && AccountGroupList.Any())
            {

                foreach (GetCustGroupAccMappingResponseViewModel company in AccountGroupList)
                {
                    // Each row validates itself so its own error state is current before the
                    // combined result is taken.
                    company.Validate();
                }

                isValid = AccountGroupList.All(company => company.IsValid);

                #region "Check for Duplicate Group"
                // Rows carrying the same GchId as the edited group are skipped; in add mode _gchId
                // is null, so only stored rows with a null GchId are skipped. Names compare
                // ignoring case, so "Fleet A" clashes with a stored "FLEET A".
                var existingGroup = _existingAccList.Where(y => y.GchId != _gchId)
                                            .FirstOrDefault(x => x.GroupDesc.Equals(GroupName, StringComparison.OrdinalIgnoreCase));

                if (existingGroup != null)
                {
                    // Repeats the test from the query, so any match found above leads to this
                    // alert.
                    if (existingGroup.GroupDesc.Equals(GroupName, StringComparison.OrdinalIgnoreCase))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Group '{0}' already exists. " +
                                                  "Group name must be unique.", GroupName));
                        return;
                    }
                }

                #endregion "Check for Duplicate Group"

                #region "Check Indirect Customer Lookup"

                // Applies only with Indirect on and an entity selected: the chosen company may be
                // neither this dialog's accounting company nor the client customer company. On
                // either clash the lookup is cleared and saving stops.
                if (Indirect && IndirectCustLookup != null && IndirectCustLookup.SelectedItem != null && IndirectCustLookup.SelectedItem.Entity != null)
                {
                    if (IndirectCustLookup.SelectedItem.Entity.AccountingCompanyId != null && IndirectCustLookup.SelectedItem.Entity.AccountingCompanyId == _coyId)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Customer and Supplier cannot be same.");
                        IndirectCustLookup.Clear();
                        return;
                    }
                    else if (IndirectCustLookup.SelectedItem.Entity.CompanyId != null && IndirectCustLookup.SelectedItem.Entity.CompanyId == _clientCustCmpId)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Customer and Client cannot be same.");
                        IndirectCustLookup.Clear();
                        return;
                    }
                }

                #endregion "Check Indirect Customer Lookup"
                #region "Check for duplicate chart row"
                // Each row is tested first against the other grid rows and then against the stored
                // rows, using the same field rules as IsSame. x != newItem compares references, so
                // two distinct rows holding equal values count as duplicates of each other.
                foreach (var newItem in AccountGroupList)
                {
                    // ---- A) UI duplicate check (excluding itself) ----
                    var uiDuplicate = AccountGroupList
                        .Where(x => x != newItem)
                        .FirstOrDefault(x =>
                            x.AccId == newItem.AccId &&
                            string.Equals((x.VesselShortCode ?? string.Empty).Trim(),
                                          (newItem.VesselShortCode ?? string.Empty).Trim(),
                                          StringComparison.Ordinal) &&
                            string.Equals((x.AuxGen1ShortCode ?? string.Empty).Trim(),
                                          (newItem.AuxGen1ShortCode ?? string.Empty).Trim(),
                                          StringComparison.Ordinal) &&
                            string.Equals((x.AuxGen2ShortCode ?? string.Empty).Trim(),
                                          (newItem.AuxGen2ShortCode ?? string.Empty).Trim(),
                                          StringComparison.Ordinal) &&
                            string.Equals((x.AuxGen3ShortCode ?? string.Empty).Trim(),
                                          (newItem.AuxGen3ShortCode ?? string.Empty).Trim(),
                                          StringComparison.Ordinal) &&
                            string.Equals((x.AuxVesselShortCode ?? string.Empty).Trim(),
                                          (newItem.AuxVesselShortCode ?? string.Empty).Trim(),
                                          StringComparison.Ordinal) &&
                            string.Equals((x.SeasonalShortCode ?? string.Empty).Trim(),
                                          (newItem.SeasonalShortCode ?? string.Empty).Trim(),
                                          StringComparison.Ordinal) &&
                            string.Equals((x.NationalityShortCode ?? string.Empty).Trim(),
                                          (newItem.NationalityShortCode ?? string.Empty).Trim(),
                                          StringComparison.Ordinal) &&
                            string.Equals((x.RankShortCode ?? string.Empty).Trim(),
                                          (newItem.RankShortCode ?? string.Empty).Trim(),
                                          StringComparison.Ordinal) &&
                            string.Equals((x.HFMC1ShortCode ?? string.Empty).Trim(),
                                          (newItem.HFMC1ShortCode ?? string.Empty).Trim(),
                                          StringComparison.Ordinal) &&
                            string.Equals((x.HFMC3ShortCode ?? string.Empty).Trim(),
                                          (newItem.HFMC3ShortCode ?? string.Empty).Trim(),
                                          StringComparison.Ordinal) &&
                            string.Equals((x.AuoShortCode ?? string.Empty).Trim(),
                                          (newItem.AuoShortCode ?? string.Empty).Trim(),
                                          StringComparison.Ordinal) &&
                            string.Equals((x.LineCurr ?? string.Empty).Trim(),
                                          (newItem.LineCurr ?? string.Empty).Trim(),
                                          StringComparison.Ordinal)
                        );

                    // The first duplicate pair stops the save; with rows A and B equal, A's pass
                    // already finds B.
                    if (uiDuplicate != null)
                    {
                        VMService.DialogService.AlertOnUI(
                            MessageType.Error,
                            "This account mapping already exists in the same group with same auxiliary details and currency.");
                        return;
                    }

                    // ---- B) DB duplicate (existing selected group) ----
                    var dbDuplicate = _existingAccList
                        .FirstOrDefault(oldItem => IsSame(oldItem, newItem));

                    // Only the first stored match is examined. In edit mode a match under the
                    // group's loaded name is allowed, since the edited group's own rows are still
                    // in the stored list; any other match rejects the row.
                    if (_isEdit && dbDuplicate != null && dbDuplicate.GroupDesc == _oldGroupNameForEdit)
                    {
                        // Editing same group row -> allowed
                    }
                    else if (dbDuplicate != null)
                    {
                        // Ordinal here, unlike the case-insensitive name check above, so a name
                        // differing only in case takes the other-group message.
                        var isSameGroup = string.Equals(
                            dbDuplicate.GroupDesc ?? string.Empty,
                            GroupName ?? string.Empty,
                            StringComparison.Ordinal);

                        if (isSameGroup)
                        {
                            VMService.DialogService.AlertOnUI(
                                MessageType.Error,
                                "This account mapping already exists in the same group with same auxiliary details and currency.");
                            return;
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(
                                MessageType.Error,
                                $"Account '{newItem.AccId}' is already mapped in group '{dbDuplicate.GroupDesc}' with the same auxiliary details and currency.");
                            return;
                        }
                    }
                }

                #endregion"Check for duplicate chart row"

                // Validate runs the rules from AddValidation; both it and every row must pass,
                // otherwise Save ends here with no further alert.
                if (Validate() && isValid)
                {

                    // The indirect fields below are filled only when Indirect is on and an entity
                    // is selected; otherwise all three are sent as null.
                    bool hasSupplierSelection = IndirectCustLookup != null && IndirectCustLookup.SelectedItem != null && IndirectCustLookup.SelectedItem.Entity != null ? true : false;
                    CustGroupAccMappingRequest request = new CustGroupAccMappingRequest()
                    {
                        GcmId = _gcmId,
                        GroupDesc = GroupName,
                        InvDesc = InvDesc,
                        GchId = _gchId,
                        PeriodDesc = PeriodDesc,
                        IsIndirectCustomer = Indirect,
                        IndirectCustCoyId = Indirect && hasSupplierSelection ? IndirectCustLookup.SelectedItem.Entity.AccountingCompanyId : null,
                        IndirectCustCmpId = Indirect && hasSupplierSelection ? IndirectCustLookup.SelectedItem.Entity.CompanyId : null,
                        IndirectCustCmpName = Indirect && hasSupplierSelection ? IndirectCustLookup.SelectedItem.Entity.CompanyName : null,
                        CoyId = _coyId,
                    };
                    #region "Edit the existing account mapping"
                    // Edited rows are the dirty, non-new rows that carry a stored GcdId or whose
                    // AccId occurs in the group as first loaded. They keep their GcdId so that the
                    // service updates them in place.
                    List<CustGroupAccDetails> editedData = AccountGroupList
                   .Where(item => item.IsDirty && !item.IsNew &&
                       (item.GcdId != null || _selectedGroup.Any(x => x.AccId == item.AccId)))
                   .Select(item => new CustGroupAccDetails()
                   {
                       VesselShortCode = item.VesselShortCode,
                       HFMC3ShortCode = item.HFMC3ShortCode,
                       HFMC1ShortCode = item.HFMC1ShortCode,
                       RankShortCode = item.RankShortCode,
                       NationalityShortCode = item.NationalityShortCode,
                       SeasonalShortCode = item.SeasonalShortCode,
                       AuxVesselShortCode = item.AuxVesselShortCode,
                       AuxGen3ShortCode = item.AuxGen3ShortCode,
                       AuxGen2ShortCode = item.AuxGen2ShortCode,
                       AuxGen1ShortCode = item.AuxGen1ShortCode,
                       AuoShortCode = item.AuoShortCode,
                       LineCurr = item.LineCurr,
                       AccId = item.AccId,
                       GcdId = item.GcdId,
                       IsDeleted = false,
                   })
                   .ToList();
                    #endregion
                    #region "Delete the existing account mapping"
                    // Stored rows of the edited group whose GcdId appears on no grid row are sent
                    // with IsDeleted true; grid rows with a null GcdId never match one. Stays null
                    // when no group was loaded.
                    List<CustGroupAccDetails> deletedData = null;
                    if (_selectedGroup != null && _selectedGroup.Any())
                        deletedData = _selectedGroup
                        .Where(oldItem => !AccountGroupList.Any(newItem => newItem.GcdId != null && newItem.GcdId == oldItem.GcdId))
                        .Select(deleted => new CustGroupAccDetails()
                        {
                            VesselShortCode = deleted.VesselShortCode,
                            HFMC3ShortCode = deleted.HFMC3ShortCode,
                            HFMC1ShortCode = deleted.HFMC1ShortCode,
                            RankShortCode = deleted.RankShortCode,
                            NationalityShortCode = deleted.NationalityShortCode,
                            SeasonalShortCode = deleted.SeasonalShortCode,
                            AuxVesselShortCode = deleted.AuxVesselShortCode,
                            AuxGen3ShortCode = deleted.AuxGen3ShortCode,
                            AuxGen2ShortCode = deleted.AuxGen2ShortCode,
                            AuxGen1ShortCode = deleted.AuxGen1ShortCode,
                            AuoShortCode = deleted.AuoShortCode,
                            LineCurr = deleted.LineCurr,
                            AccId = deleted.AccId,
                            GcdId = deleted.GcdId,
                            IsDeleted = true,
                        }).ToList();
                    #endregion"Delete the existing Variation"
                    #region "Add the new Account mapping item"
                    // A row is sent as new when it is flagged new or when it has no stored GcdId
                    // and its AccId was not in the loaded group. GcdId is forced to null so that
                    // the service inserts the row. _selectedGroup must be non-null at this point,
                    // or Any throws.
                    List<CustGroupAccDetails> addedData = AccountGroupList
                       .Where(item => item.IsNew ||
                              (item.GcdId == null && !_selectedGroup.Any(x => x.AccId == item.AccId)))
                       .Select(item => new CustGroupAccDetails()
                       {
                           VesselShortCode = item.VesselShortCode,
                           HFMC3ShortCode = item.HFMC3ShortCode,
                           HFMC1ShortCode = item.HFMC1ShortCode,
                           RankShortCode = item.RankShortCode,
                           NationalityShortCode = item.NationalityShortCode,
                           SeasonalShortCode = item.SeasonalShortCode,
                           AuxVesselShortCode = item.AuxVesselShortCode,
                           AuxGen3ShortCode = item.AuxGen3ShortCode,
                           AuxGen2ShortCode = item.AuxGen2ShortCode,
                           AuxGen1ShortCode = item.AuxGen1ShortCode,
                           AuoShortCode = item.AuoShortCode,
                           LineCurr = item.LineCurr,
                           AccId = item.AccId,
                           GcdId = null,
                           IsDeleted = false,
                       }).ToList();

                    #endregion"Add the new Variation"
                    // editedData and addedData come from ToList and are never null, so AccDetails
                    // is always created here; rows go in the order edited, deleted, added.
                    if (editedData != null || deletedData != null || addedData != null)
                    {
                        request.AccDetails = new List<CustGroupAccDetails>();
                        if (editedData != null)
                        {
                            request.AccDetails.AddRange(editedData);
                        }
                        if (deletedData != null)
                        {
                            request.AccDetails.AddRange(deletedData);
                        }
                        if (addedData != null)
                        {
                            request.AccDetails.AddRange(addedData);
                        }
                    }

                    // Any earlier token is released and a fresh one created for this call; the
                    // finally block removes the busy state whether the call completes, is
                    // cancelled or throws.
                    AddIsBusy();
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = CreateCurrentCancelationToken();
                    UpdateResponse<List<string>> response = null;
                    try
                    {
                        response = await VMService.DataService.AccountsServiceCoreAPI.SaveCustGroupAccMappingDetails(request, cancelToken);
                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }

                    // A cancelled call leaves response null, so cancellation shows the same
                    // failure alert and the dialog stays open.
                    if (response == null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Unable to add Account Group.");
                        return;
                    }

                    // If API returned multiple duplicate errors
                    List<string> errors = response.Result == null
                        ? new List<string>(): response.Result.Where(x => !string.IsNullOrWhiteSpace(x)).Distinct().ToList(); 

                    // Blank and repeated messages in Result are dropped; any that remain are shown
                    // one per line and keep the dialog open. A null Result counts as success.
                    if (errors.Any())
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Join(Environment.NewLine, errors));
                        return;
                    }

                    // Success
                    VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Account Group added successfully.");

                    // The caller's list is refreshed before the dialog closes.
                    if (_refreshList != null) { _refreshList(); }
                    CloseAfterSave();
                }
            }
            else
            {
                // Reached when AccountGroupList is null or holds no rows.
                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Add atleast one account to create a Group."));
            }
        }
        #region "Validation"
        /// <summary>
        /// Each rule returns an empty string when valid and a message otherwise; the customer rule
        /// applies only with Indirect on and needs a selected lookup entity.
        /// </summary>
        public void AddValidation()
        {
            AddPropertyValidation(() => GroupName, () =>
            string.IsNullOrWhiteSpace(GroupName) ? "Group Name cannot be blank." : string.Empty);

            AddPropertyValidation(() => InvDesc, () =>
            string.IsNullOrWhiteSpace(InvDesc) ? "Invoice Description cannot be blank." : string.Empty);

            AddPropertyValidation(() => IndirectCustCmpId, () => Indirect && (IndirectCustLookup == null || IndirectCustLookup.SelectedItem == null || IndirectCustLookup.SelectedItem.Entity == null) ? "Customer cannot be blank." : string.Empty);
        }
        #endregion"Validation"
        /// <summary>
        /// Reads the navigation parameters in order: the selected group first, filling the text
        /// fields while dirty tracking is still off, then ids, the callback, the edit flag, the
        /// stored lists and company data. In edit mode the stored rows are fetched by _gcmId and
        /// _gchId before the row collection is built. A null parameter skips all of this but still
        /// rebuilds the currency list and the lookup.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;

                if (parameters.ContainsKey("SelectedItem"))
                {
                    _selectedGroup = (List<GetCustGroupAccMappingResponse>)parameters["SelectedItem"];
                    if (_selectedGroup != null && _selectedGroup.Any())
                    {
                        // Group-level fields are read from the first row only; the loaded name is
                        // also kept for the edit-mode duplicate rule.
                        _oldGroupNameForEdit = _selectedGroup[0].GroupDesc;
                        GroupName = _selectedGroup[0].GroupDesc;
                        InvDesc = _selectedGroup[0].InvDesc;
                        PeriodDesc = _selectedGroup[0].PeriodDesc;
                    }

                }

                if (parameters.ContainsKey("SelectedGcmId"))
                {
                    _gcmId = parameters["SelectedGcmId"] as string;
                }

                if (parameters.ContainsKey("RefreshList"))
                {
                    _refreshList = (Action)parameters["RefreshList"];
                }

                if (parameters.ContainsKey("IsEdit"))
                {
                    _isEdit = (bool)parameters["IsEdit"];
                }

                if (parameters.ContainsKey("ChartHeaderId"))
                {
                    _chhId = (string)parameters["ChartHeaderId"];
                }

                if (parameters.ContainsKey("GroupList"))
                {
                    _existingAccList = (List<GetCustGroupAccMappingResponse>)parameters["GroupList"];
                }

                // Depends on IsEdit having been read above; in add mode GchId is reset to null
                // even if the key is present.
                if (_isEdit && parameters.ContainsKey("SelectedGchId"))
                {
                    _gchId = parameters["SelectedGchId"] as string;
                }
                else
                {
                    _gchId = null;
                }

                // In edit mode the stored indirect customer is kept in fields and preselected in
                // the lookup further down.
                if (_isEdit && parameters.ContainsKey("IndirectCustCmpId"))
                {
                    _indirectCustCmpId = parameters["IndirectCustCmpId"] as string;
                    _indirectCustCmpName = parameters["IndirectCustCmpName"] as string;
                    _indirectCustCoyId = parameters["IndirectCustCoyId"] as string;
                }
                if (parameters.ContainsKey("ClientCustCmpId"))
                {
                    _clientCustCmpId = parameters["ClientCustCmpId"] as string;
                    _clientCustCmpName = parameters["ClientCustCmpName"] as string;
                    _clientCustCoyId = parameters["ClientCustCoyId"] as string;
                }

                if (parameters.ContainsKey("CoyId"))
                {
                    _coyId = (string)parameters["CoyId"];
                }
                List<GetCustGroupAccMappingResponse> custGroupAccMap = null;
                if (_isEdit)
                {
                    Title = "Edit Customer Group";
                    // Stored rows are fetched only when editing; in add mode custGroupAccMap stays
                    // null.
                    custGroupAccMap = await LoadAccountGroupMappingsAsync(_gcmId, _gchId);
                }
                else
                {
                    Title = "Add Customer Group";
                }
                // The collection receives RaiseCommandChanges as a callback, so row edits
                // re-evaluate SaveCommand.
                AccountGroupList = new AddGroupEditableCollectionViewModel(NavigationContext, _gcmId, () => RaiseCommandChanges(), _chhId, custGroupAccMap, _coyId);
            }
            // Until this flag is reset, SupplierLookupItemChanged does not mark the dialog dirty.
            _isStartLoad = true;
            // The lookup offers only supplier companies that are AP valid and have activated
            // accounting companies.
            var companyParam = new CompanyLookupParameters
            {
                FetchAPValid = true,
                FetchOnlyApValid = true,
                FetchOnlyActivatedAccountingCompanies = true,
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Suppliers }
            };
            await GetCurrencies(GetCurrentCancellationToken());
            IndirectCustLookup = new CompanyLookupControlViewModel(NavigationContext, companyParam, data => SupplierLookupItemChanged(data), false);
            if (_indirectCustCmpId != null)
            {
                // Writes the field instead of Indirect so the setter does not clear the selection;
                // Indirect is announced once the item is set.
                _indirect = true;
                IndirectCustLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(
                    new CompanySearchResponse
                    {
                        CompanyId = _indirectCustCmpId,
                        CompanyName = _indirectCustCmpName,
                        AccountingCompanyId = _indirectCustCoyId
                    });
                RaisePropertyChanged(() => Indirect);
            }
            RaiseCommandChanges();
            // Dirty tracking for the text fields starts only now, after every loaded value is in
            // place.
            _startMarkDirty = true;
            _isStartLoad = false;
            // Base refresh runs last, after the lookup, currencies and rows exist.
            base.Refresh(parameter);
        }

        private void RaiseCommandChanges()
        {
            // Does nothing until SaveCommand has been read once, since the command is created on
            // first read.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Counts the true values among eleven nullable flags, with null and false both adding
        /// nothing, and writes the field directly because the setter is gated. For example Vessel
        /// and Hfmc1 true with the rest null or false gives 2 and makes the auxiliaries visible.
        /// With no flags object the count becomes 0 but no notification is raised.
        /// </summary>
        public void CheckAuxCount()
        {
            _auxiliaryCount = 0;
            if (AccountAuxFlags != null)
            {
                if (AccountAuxFlags.Vessel != null && AccountAuxFlags.Vessel != false)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountAuxFlags.Department != null && AccountAuxFlags.Department != false)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountAuxFlags.Employee != null && AccountAuxFlags.Employee != false)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountAuxFlags.Project != null && AccountAuxFlags.Project != false)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountAuxFlags.Group != null && AccountAuxFlags.Group != false)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountAuxFlags.Expense != null && AccountAuxFlags.Expense != false)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountAuxFlags.Aux7 != null && AccountAuxFlags.Aux7 != false)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountAuxFlags.Aux8 != null && AccountAuxFlags.Aux8 != false)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountAuxFlags.Aux9 != null && AccountAuxFlags.Aux9 != false)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountAuxFlags.Hfmc1 != null && AccountAuxFlags.Hfmc1 != false)
                {
                    _auxiliaryCount += 1;
                }
                if (AccountAuxFlags.Hfmc3 != null && AccountAuxFlags.Hfmc3 != false)
                {
                    _auxiliaryCount += 1;
                }
                RaisePropertyChanged(() => AuxiliaryCount);
                IsAuxiliaryVisible = this.AuxiliaryCount > 0;
            }


        }
        /// <summary>
        /// To fetch the account group mapping details
        /// </summary>
        /// <param name="gcmId"></param>
        /// <returns></returns>
        private async Task<List<GetCustGroupAccMappingResponse>> LoadAccountGroupMappingsAsync(string gcmId, string gchId)
        {
            // Busy state wraps the fetch; a cancelled fetch returns null, which RefreshAsync
            // passes on to the row collection as it is.
            AddIsBusy();
            List<GetCustGroupAccMappingResponse> mappingResponse = null;

            try
            {
                var request = new GetCustGroupAccMappingRequest()
                {
                    GcmId = gcmId,
                    GchId = gchId,
                };

                mappingResponse = await VMService.DataService.AccountsServiceCoreAPI.GetCustGroupAccMappingList(request, GetCurrentCancellationToken());

            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            return mappingResponse;
        }


        private async void SupplierLookupItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // Only selections made after loading mark the dialog dirty; the validation and the
            // save command state are refreshed on every change.
            if (!_isStartLoad)
            {
                AddIsDirty();
            }
            RaisePropertyChanged(() => IndirectCustCmpId);
            RaiseCommandChanges();
        }

        private async Task GetCurrencies(CancellationToken token)
        {
            // Any previous list is emptied and replaced by the newly loaded one, which may be
            // null.
            if (CurrencyList != null)
            {
                CurrencyList.Clear();
                CurrencyList = null;
            }
            CurrencyList = await GetCurrencyLookup(token);
        }

        private async Task<List<DataServices.Shared.Contracts.Common.Lookup>> GetCurrencyLookup(CancellationToken token)
        {
            List<DataServices.Shared.Contracts.Common.Lookup> lookups = null;
            AddIsBusy();
            try
            {
                lookups = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // Each entry's Description becomes "Identifier - Description", e.g. identifier USD
            // with description "US Dollar" gives "USD - US Dollar". Null or empty results are
            // returned unchanged, and cancellation yields null.
            if (lookups != null && lookups.Any())
                lookups = lookups.Select(l => new DataServices.Shared.Contracts.Common.Lookup()
                {
                    Identifier = l.Identifier,
                    Description = l.Identifier + " - " + l.Description
                }).ToList();

            return lookups;
        }

        public override void Cleanup()
        {
            // Child view models are cleaned up before their references are dropped.
            if (AccountGroupList != null)
            {
                AccountGroupList.Cleanup();
                AccountGroupList = null;
            }
            if (_indirectCustLookup != null)
            {
                _indirectCustLookup.Cleanup();
                _indirectCustLookup = null;
            }
            if (AuxiliaryLookups != null)
            {
                AuxiliaryLookups.Cleanup();
                AuxiliaryLookups = null;
            }

            // Clear acts on the list objects taken from the parameter dictionary, not on copies.
            if(_selectedGroup!=null)
            {
                _selectedGroup.Clear();
                _selectedGroup = null;
            }
            if(_existingAccList!=null)
            {
                _existingAccList.Clear();
                _existingAccList = null;
            }
            _refreshList = null;
            base.Cleanup();
        }
        #endregion "Methods"
    }
}
