/*
 * Manages the editable list of recovery detail rows for an entity invoice. Each row is an
 * EntityRecoveryDetailWrapperViewModel around a RecoveryEditEntityResponse, and the rows are built
 * from the header's ids, currencies, description, amount and account types. Rows come from the
 * constructor and from Create, and ValidateItem checks them with on-screen warnings. ExecuteDelete
 * removes the selected rows and hands their entities back through a callback, then sets a delete
 * flag so the next validation passes. Command-state changes are passed on to the owning dialog,
 * and GetAuxiliariesCommand loads auxiliary lookups for a row, locking them when the row is a
 * read-only recovery.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoice
{
    public class EntityRecoveriesDetailCollectionViewModel : BaseEditableCollection<EntityRecoveryDetailWrapperViewModel>
    {
        #region Members

        /// <summary>
        /// Company types offered to every row; BindData fills it before any row is built, because
        /// each wrapper receives this list.
        /// </summary>
        private List<CompanyTypeEnum> _companyTypeList;
        /// <summary>
        /// Header-level ids and currency ids, passed unchanged into every wrapper this collection
        /// creates.
        /// </summary>
        private string _chhId, _coyId, _curId, _coyCurId;

        /// <summary>
        /// Callback from the owning dialog; RaiseCommandChanges calls it so the dialog's own
        /// commands re-evaluate when this grid's commands change.
        /// </summary>
        private Action _raiseDialogCommandChanges;
        /// <summary>
        /// The last row that failed validation; it is cleared on a successful validation and
        /// cleaned up in Cleanup.
        /// </summary>
        private EntityRecoveryDetailWrapperViewModel _lastValidatedEntity;

        private RelayCommand<EntityRecoveryDetailWrapperViewModel> _getAuxiliariesCommand;

        /// <summary>
        /// Receives the entities of rows removed by ExecuteDelete, so the owner can track
        /// deletions.
        /// </summary>
        private Action<List<RecoveryEditEntityResponse>> _itemsDeleted;

        private string _description;
        private decimal? _amount;
        private string _customerCompany;
        /// <summary>
        /// Set by ExecuteDelete so the next ValidateItem passes whatever the row's state; cleared
        /// by that validation or by Refresh.
        /// </summary>
        private bool _isInDeleteMode;
        /// <summary>
        /// When true, ShowAddButton stays false, so no rows can be added by hand.
        /// </summary>
        private bool _isSeafarerRecoveryAvailable;

        private List<FNAttributeLookupCodeDetails> _crewSpecificAccountType;
        #endregion

        #region Properties
        public List<CompanyTypeEnum> CompanyTypeList { get { return _companyTypeList; } set { Set(() => CompanyTypeList, ref _companyTypeList, value); } }
        /// <summary>
        /// Created lazily on first access and reused after that; Cleanup drops it so the next
        /// access builds a new one.
        /// </summary>
        public RelayCommand<EntityRecoveryDetailWrapperViewModel> GetAuxiliariesCommand { get { return _getAuxiliariesCommand ?? (_getAuxiliariesCommand = new RelayCommand<EntityRecoveryDetailWrapperViewModel>(GetAuxiliaryDescriptions)); } }

        /// <summary>
        /// Hidden while a row is being edited or when a seafarer recovery is available.
        /// </summary>
        public bool ShowAddButton
        {
            get { return !IsInEditMode && !_isSeafarerRecoveryAvailable; }

        }
        #endregion

        /// <summary>
        /// items must not be null, since Select is called on it; the other arguments become the
        /// defaults for new and existing rows.
        /// </summary>
        public EntityRecoveriesDetailCollectionViewModel(INavigationContext context, List<RecoveryEditEntityResponse> items, string chhId, string coyId, Action raiseDialogCommandChanges,
                                                    string curId, string coyCurrId, Action<List<RecoveryEditEntityResponse>> itemsDeleted, string description, decimal? indAmountCurr,
                                                    string customerCompany, List<FNAttributeLookupCodeDetails> crewSpecificAccountType, bool isSeafarerRecoveryAvailable)
            : base(context)
        {
            _customerCompany = customerCompany;
            _chhId = chhId;
            _coyId = coyId;
            _curId = curId;
            _coyCurId = coyCurrId;
            _raiseDialogCommandChanges = raiseDialogCommandChanges;
            _itemsDeleted = itemsDeleted;
            _description = description;

            // Stored for the first row made by Create; a null amount becomes 0.00, so that row
            // starts at zero, not empty.
            _amount = indAmountCurr ?? 0.00M;

            // Must run before rows are wrapped, because CompanyTypeList is handed to each wrapper.
            BindData();
            // Also set before AddRange so that existing rows receive the account types.
            _crewSpecificAccountType = crewSpecificAccountType;
            _isSeafarerRecoveryAvailable = isSeafarerRecoveryAvailable;
            // Raised after the seafarer flag is set, so the add button reflects the constructor's
            // value.
            RaisePropertyChanged(() => ShowAddButton);
            // Each existing row is wrapped with its own IndText2 as description and its own
            // IndAmountCurr as amount.
            AddRange(new SpecialisedObservableCollection<EntityRecoveryDetailWrapperViewModel>(items.Select(vm => new EntityRecoveryDetailWrapperViewModel(vm, base.NavigationContext, chhId, coyId, CompanyTypeList, _curId, _coyCurId,
                                                                                                                                (!items.Any()) ? description : vm.IndText2, (!items.Any()) ? indAmountCurr : vm.IndAmountCurr, _customerCompany, _crewSpecificAccountType))));

        }

        /// <summary>
        /// Design-time constructor; it uses the design navigation context and adds no rows.
        /// </summary>
        public EntityRecoveriesDetailCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        #region Methods

        /// <summary>
        /// Does nothing, so rows are never reloaded here; the collection holds only what the
        /// constructor and Create supply.
        /// </summary>
        public override async Task RefreshItems(System.Threading.CancellationToken token)
        {
        }

        public override void Refresh()
        {
            // Cleared first so a refresh never leaves validation suppressed by an earlier delete.
            _isInDeleteMode = false;
            base.Refresh();
        }

        /// <summary>
        /// Builds a new recovery row. Every new row gets the header currency, account type "R",
        /// IndVatable 0 and today's date.
        /// </summary>
        public override object Create()
        {
            // Only the first row inherits the header description and amount. For example, with an
            // amount of 150, the first row starts at 150, while later rows start with an empty
            // description and a null amount.
            if (!this.Any())
            {
                EntityRecoveryDetailWrapperViewModel entityDetailViewModel = new EntityRecoveryDetailWrapperViewModel(new RecoveryEditEntityResponse(), base.NavigationContext, _chhId, _coyId, CompanyTypeList, _curId, _coyCurId,
                                                                                                                        _description, _amount, _customerCompany, _crewSpecificAccountType)
                {
                    CurId = _curId,
                    IndPoaccType = "R",
                    IndVatable = 0,
                    DateEntered = DateTime.Today.Date,
                };
                return entityDetailViewModel;
            }
            else
            {
                return new EntityRecoveryDetailWrapperViewModel(new RecoveryEditEntityResponse(), base.NavigationContext, _chhId, _coyId, CompanyTypeList, _curId, _coyCurId,
                                                                    string.Empty, null, _customerCompany, _crewSpecificAccountType)
                {
                    CurId = _curId,
                    IndPoaccType = "R",
                    IndVatable = 0,
                    DateEntered = DateTime.Today.Date,
                };
            }
        }

        /// <summary>
        /// Returns false, and so keeps the row in edit, only when the row is invalid and no delete
        /// has just happened.
        /// </summary>
        protected override bool ValidateItem(EntityRecoveryDetailWrapperViewModel item, IDictionary<string, object> oldValues)
        {
            if (!item.Validate() && !_isInDeleteMode)
            {
                // At most one warning is shown, checked in this order: missing auxiliary fields,
                // then other mandatory fields, then a recovery company that matches the supplier.
                // Any other invalid state fails with no message.
                if (item.IsAuxMandatoryDetailsMissing)
                {
                    base.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Mandatory aux fields are missing at detail level.");
                }
                else if (item.IsNonAuxMandatoryDetailsMissing)
                {
                    base.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Mandatory fields are missing at detail level.");
                }
                else if (item.IsCompanySameAsSupplier)
                {
                    base.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Recovery company cannot be same as Invoice supplier!");
                }
                _lastValidatedEntity = item;
                return false;
            }
            else
            {
                // A pass after a delete also clears the delete flag, so only one validation is
                // skipped per delete.
                _isInDeleteMode = false;
                _lastValidatedEntity = null;
                return true;
            }
        }

        private void BindData()
        {
            // Fixed set of three company types: vessel, custom and office.
            CompanyTypeList = new List<CompanyTypeEnum> { CompanyTypeEnum.Vessel, CompanyTypeEnum.Custom, CompanyTypeEnum.Office };
        }

        protected override void RaiseCommandChanges()
        {
            // The owning dialog is notified before the base class updates this collection's own
            // commands.
            if (_raiseDialogCommandChanges != null)
            {
                _raiseDialogCommandChanges();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Runs from GetAuxiliariesCommand. It does nothing for a null row or a row without
        /// auxiliary lookups, and otherwise waits for the lookups to load before changing them.
        /// </summary>
        private async void GetAuxiliaryDescriptions(EntityRecoveryDetailWrapperViewModel detailLevelViewModel)
        {
            if (detailLevelViewModel != null && detailLevelViewModel.AuxiliaryLookups != null)
            {
                await detailLevelViewModel.AuxiliaryLookups.GetAuxiliaries();

                //Disable Auxiliary Lookups If Read-Only Recovery
                if (detailLevelViewModel.IsReadOnlyRecovery)
                {
                    if (detailLevelViewModel.AuxiliaryLookups.InsuranceClaimsLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.InsuranceClaimsLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.InsuranceClaimsLookup.AllowSearch = false;
                    }
                    if (detailLevelViewModel.AuxiliaryLookups.SeasonalLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.SeasonalLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.SeasonalLookup.AllowSearch = false;
                    }
                    if (detailLevelViewModel.AuxiliaryLookups.NationalityLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.NationalityLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.NationalityLookup.AllowSearch = false;
                    }
                    if (detailLevelViewModel.AuxiliaryLookups.RankLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.RankLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.RankLookup.AllowSearch = false;
                    }
                    if (detailLevelViewModel.AuxiliaryLookups.VesselLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.VesselLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.VesselLookup.AllowSearch = false;
                    }
                    if (detailLevelViewModel.AuxiliaryLookups.General1Lookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.General1Lookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.General1Lookup.AllowSearch = false;
                    }
                    if (detailLevelViewModel.AuxiliaryLookups.General3Lookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.General3Lookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.General3Lookup.AllowSearch = false;
                    }
                    if (detailLevelViewModel.AuxiliaryLookups.EntityVesselLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.EntityVesselLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.EntityVesselLookup.AllowSearch = false;
                    }
                    if (detailLevelViewModel.AuxiliaryLookups.DepartmentLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.DepartmentLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.DepartmentLookup.AllowSearch = false;
                    }
                    if (detailLevelViewModel.AuxiliaryLookups.EmployeeLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.EmployeeLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.EmployeeLookup.AllowSearch = false;
                    }
                    if (detailLevelViewModel.AuxiliaryLookups.ProjectLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.ProjectLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.ProjectLookup.AllowSearch = false;
                    }
                    if (detailLevelViewModel.AuxiliaryLookups.ExpenseLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.ExpenseLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.ExpenseLookup.AllowSearch = false;
                    }
                    if (detailLevelViewModel.AuxiliaryLookups.Aux7Lookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.Aux7Lookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.Aux7Lookup.AllowSearch = false;
                    }
                    if (detailLevelViewModel.AuxiliaryLookups.Aux8Lookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.Aux8Lookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.Aux8Lookup.AllowSearch = false;
                    }
                    if (detailLevelViewModel.AuxiliaryLookups.Aux9Lookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.Aux9Lookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.Aux9Lookup.AllowSearch = false;
                    }
                    if (detailLevelViewModel.AuxiliaryLookups.Hfmc1Lookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.Hfmc1Lookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.Hfmc1Lookup.AllowSearch = false;
                    }
                    if (detailLevelViewModel.AuxiliaryLookups.Hfmc3Lookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.Hfmc3Lookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.Hfmc3Lookup.AllowSearch = false;
                    }
                    if (detailLevelViewModel.AuxiliaryLookups.GroupLookup != null)
                    {
                        detailLevelViewModel.AuxiliaryLookups.GroupLookup.AllowLookup = false;
                        detailLevelViewModel.AuxiliaryLookups.GroupLookup.AllowSearch = false;
                    }
                }
            }
        }

        protected override bool CanDelete()
        {
            // Allows deletion only when at least one recovery row is selected and none of the
            // selected rows is a read-only recovery.
            return SelectedItems != null && SelectedItems.OfType<EntityRecoveryDetailWrapperViewModel>().Any() && !SelectedItems.OfType<EntityRecoveryDetailWrapperViewModel>().Any(x => x.IsReadOnlyRecovery);
        }

        /// <summary>
        /// Removes the selected rows and reports their entities to the owner.
        /// </summary>
        protected override void ExecuteDelete()
        {
            // Affected Lines are tracked only for Delete Purpose.

            List<RecoveryEditEntityResponse> changedLines = new List<RecoveryEditEntityResponse>();
            if (this != null && this.Any() && SelectedItems != null && SelectedItems.Any())
            {
                // Copied to a list so the loop does not iterate a selection that Remove may
                // change.
                List<EntityRecoveryDetailWrapperViewModel> selectedItems = SelectedItems.ToList();
                foreach (EntityRecoveryDetailWrapperViewModel item in selectedItems)
                {
                    changedLines.Add(item.Entity);
                    this.Remove(item);
                }
            }
            // The callback runs only when at least one row was removed; the collection is then
            // marked dirty once, so the save state shows the deletion.
            if (_itemsDeleted != null && changedLines != null && changedLines.Any())
            {
                _itemsDeleted(changedLines);
                if (!this.IsDirty)
                { this.AddIsDirty(); }
            }
            // Set after removal so the next ValidateItem accepts whichever row is current, instead
            // of warning about a row the user chose to drop.
            _isInDeleteMode = true;
            RemoveRange(SelectedItems.OfType<EntityRecoveryDetailWrapperViewModel>());
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Releases the lists, callbacks and the last failed row before the base cleanup. The
        /// collection is not meant for use afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (_companyTypeList != null)
            {
                _companyTypeList.Clear();
                _companyTypeList = null;
            }
            _getAuxiliariesCommand = null;
            if (_raiseDialogCommandChanges != null)
            {
                _raiseDialogCommandChanges = null;
            }
            if (_lastValidatedEntity != null)
            {
                // The failed row is cleaned up here because this collection holds the only
                // reference to it besides the rows themselves.
                _lastValidatedEntity.Cleanup();
                _lastValidatedEntity = null;
            }
            if (_itemsDeleted != null)
            {
                _itemsDeleted = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
