/*
 * Holds the editable recovery lines of an invoice line, each wrapped in an
 * EntityPORecoveryDetailWrapperViewModel that receives the shared ids, currencies, company-type
 * list and customer company. The constructor and RefreshRecoveryCollection build rows from
 * RecoveryEditEntityResponse items. Create makes new rows and gives the invoice line's description
 * and amount only to the first row of an empty list. Deleting flags rows that have an ErdId,
 * removes the others, and sets a flag that lets the next item validation pass. Command changes go
 * to the owning dialog through a callback before the base handling runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using Default = EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Properties;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityCreateInvoiceManually
{
    public class EntityPORecoveryCollectionViewModel : BaseEditableCollection<EntityPORecoveryDetailWrapperViewModel>
    {
        private List<CompanyTypeEnum> _companyTypeList;
        private string _chhId;
        private string _coyId;
        private string _curId;
        private string _coyCurId;
        /// <summary>
        /// Supplied by the owning dialog; RaiseCommandChanges runs it so the dialog's commands are
        /// re-evaluated along with the collection's.
        /// </summary>
        private Action _raiseDialogCommandChanges;
        private Action<List<RecoveryEditEntityResponse>> _itemsDeleted;
        private string _description;
        private decimal? _amount;
        private string _customerCompany;

        public List<CompanyTypeEnum> CompanyTypeList
        {
            get { return _companyTypeList; }
            private set { _companyTypeList = value; }
        }

        /// <summary>
        /// Set by ExecuteDelete and reset by the next ValidateItem call, which passes even for an
        /// invalid row while it is set.
        /// </summary>
        private bool _isInDeleteMode;

        public EntityPORecoveryCollectionViewModel(INavigationContext context, List<RecoveryEditEntityResponse> items, string chhId, string coyId, Action raiseDialogCommandChanges,
            string curId, string coyCurrId, Action<List<RecoveryEditEntityResponse>> itemsDeleted, string description, decimal? indAmountCurr, string customerCompany) : base(context)
        {
            _customerCompany = customerCompany;
            _chhId = chhId;
            _coyId = coyId;
            _curId = curId;
            _coyCurId = coyCurrId;
            _raiseDialogCommandChanges = raiseDialogCommandChanges;
            _itemsDeleted = itemsDeleted;
            _description = description;
            // A null amount becomes 0, so the first row Create adds to an empty list gets 0 rather
            // than no amount.
            _amount = indAmountCurr ?? 0.00m;
            // Must run before the rows below are built, since each row receives CompanyTypeList.
            this.BindData();

            // The lambda runs only for a non-empty list, so each row takes its own IndText2 and
            // IndAmountCurr; every row shares the same CompanyTypeList instance.
            AddRange(new SpecialisedObservableCollection<EntityPORecoveryDetailWrapperViewModel>(items.Select(vm => new EntityPORecoveryDetailWrapperViewModel(vm, base.NavigationContext, chhId, coyId, CompanyTypeList, _curId, _coyCurId, !items.Any() ? description : vm.IndText2, !items.Any() ? indAmountCurr : vm.IndAmountCurr, _customerCompany))));
        }


        #region [ Constructors ]
        public EntityPORecoveryCollectionViewModel() : base(Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion [ Constructors ]

        #region [ Overrides Of BaseEdiableCollection]

        public override async Task RefreshItems(CancellationToken token)
        {
        }

        /// <summary>
        /// Both branches set the same defaults: currency from CurId, IndPoaccType "R", not vatable,
        /// and today's date with kind Unspecified, so it is marked neither local nor UTC. Example:
        /// for an invoice line "Freight" with 120.00, the first row gets "Freight" and 120.00, and
        /// later rows get an empty text and no amount.
        /// </summary>
        public override object Create()
        {
            if (!Items.Any()) 
            {
                return new EntityPORecoveryDetailWrapperViewModel(new RecoveryEditEntityResponse(), base.NavigationContext, _chhId, _coyId, CompanyTypeList, _curId, _coyCurId, _description, _amount, _customerCompany)
                {

                  CurId = _curId,
                  IndPoaccType = "R",
                  IndVatable = 0,  
                  DateEntered = DateTime.SpecifyKind(DateTime.Today.Date, DateTimeKind.Unspecified)
                };
            } else {
                 return new EntityPORecoveryDetailWrapperViewModel(new RecoveryEditEntityResponse(), base.NavigationContext, _chhId, _coyId, CompanyTypeList, _curId, _coyCurId, string.Empty, null, _customerCompany)
                {
                   CurId = _curId,
                   IndPoaccType = "R",
                   IndVatable = 0,
                   DateEntered = DateTime.SpecifyKind(DateTime.Today.Date, DateTimeKind.Unspecified)
                };
            }
        }

        protected override bool ValidateItem(EntityPORecoveryDetailWrapperViewModel item, IDictionary<string, object> oldValues)
        {
            // A failing row is rejected unless a delete is pending. The alert gives the aux-field
            // message in preference to the general one, and the row is rejected silently when
            // neither missing flag is set.
            if (!item.Validate() && !_isInDeleteMode)
            {
                if (item.IsAuxMandatoryDetailsMissing)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Mandatory aux fields are missing at detail level.");
                }
                else if (item.IsNonAuxMandatoryDetailsMissing)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Mandatory fields are missing at detail level.");
                }

                return false;
            }
            // Reached for a valid row or while a delete is pending; either way the delete flag is
            // consumed here.
            _isInDeleteMode = false;
            return true;
        }

        protected override void RaiseCommandChanges()
        {
            if (_raiseDialogCommandChanges != null)
            {
                // Runs before the base handling so the dialog's buttons follow the collection's
                // state.
                _raiseDialogCommandChanges();
            }

            base.RaiseCommandChanges();
        }

        #endregion
        private void BindData()
        {
            CompanyTypeList = new List<CompanyTypeEnum>() { CompanyTypeEnum.Invoicing, CompanyTypeEnum.Personnel, CompanyTypeEnum.Supplier };
        }
        #region RelayCommands

        private RelayCommand<EntityPORecoveryDetailWrapperViewModel> _getAuxiliariesCommand;
        public RelayCommand<EntityPORecoveryDetailWrapperViewModel> GetAuxiliariesCommand
        {
            get
            {
                return _getAuxiliariesCommand ?? (_getAuxiliariesCommand = new RelayCommand<EntityPORecoveryDetailWrapperViewModel>(GetAuxiliaryDescriptions));
            }
        }

        private async void GetAuxiliaryDescriptions(EntityPORecoveryDetailWrapperViewModel detailLevelViewModel)
        {
            // A null row or a row without AuxiliaryLookups is ignored; otherwise the row's
            // auxiliaries are fetched and awaited.
            if (detailLevelViewModel != null && detailLevelViewModel.AuxiliaryLookups != null)
            {
               await detailLevelViewModel.AuxiliaryLookups.GetAuxiliaries();
            }
        }

        protected override bool CanDelete()
        {
            // Rows already flagged IsDeleted do not count, so Delete is disabled when every
            // selected row is flagged.
            return SelectedItems != null && SelectedItems.OfType<EntityPORecoveryDetailWrapperViewModel>().Any(x => !x.IsDeleted);
        }

        protected override void ExecuteDelete()
        {

            // Marks the collection dirty even when nothing is selected.
            if (!IsDirty)
            {
                AddIsDirty();
            }
            if (SelectedItems != null && SelectedItems.Any())
            {
                // Walks a snapshot list, so the loop is unaffected if removing a row changes
                // SelectedItems.
                foreach (var item in SelectedItems.OfType<EntityPORecoveryDetailWrapperViewModel>().ToList())
                {
                    // Rows with an ErdId stay in the list and are only flagged IsDeleted.
                    if (!string.IsNullOrWhiteSpace(item.ErdId))
                    {
                        item.IsDeleted = true;
                    }
                    else
                    {
                        // Lines not yet saved are removed outright.
                        this.RemoveRange(new List<EntityPORecoveryDetailWrapperViewModel> { item });
                    }
                }
                // Lets the next ValidateItem call pass whatever the state of the row it checks.
                _isInDeleteMode = true;
            }
        }
        #endregion

        #region [ Cleanup ]

        public override void Cleanup()
        {
            if (_companyTypeList != null)
            {
                // This is the same list handed to every row, so clearing it empties their list as
                // well.
                _companyTypeList.Clear();
                _companyTypeList = null;
            }
            this._getAuxiliariesCommand = null;
            if (_raiseDialogCommandChanges != null)
            {
                _raiseDialogCommandChanges = null;
            }
            if (_itemsDeleted != null)
            {
                _itemsDeleted = null;
            }
            base.Cleanup();
        }

        #endregion [ Cleanup ]


        /// <summary>
        /// The customer company of the invoice line the recovery lines belong to; new lines take it.
        /// </summary>
        internal string _selectedTaxCoyId
        {
            // Read when rows are built, so a new value affects only rows created afterwards.
            get { return _customerCompany; }
            set { _customerCompany = value; }
        }

        /// <summary>
        /// The invoice line's description, given to the first line created in an empty list.
        /// </summary>
        internal string _ediDescription
        {
            // Existing rows keep the text they were built with; only a later Create on an empty
            // list uses a new value.
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// The invoice line's amount, given to the first line created in an empty list.
        /// </summary>
        internal decimal? _ediLineAmount
        {
            // Existing rows keep the amount they were built with; only a later Create on an empty
            // list uses a new value.
            get { return _amount; }
            set { _amount = value; }
        }

        /// <summary>
        /// Replaces the lines with the given recovery lines, each keeping its own text and amount.
        /// </summary>
        public void RefreshRecoveryCollection(List<RecoveryEditEntityResponse> items)
        {
            // With null items the list ends empty; rebuilt rows use the current CurId, customer
            // company and company-type list.
            Clear();
            if (items != null)
            {
                AddRange(items.Select(vm => new EntityPORecoveryDetailWrapperViewModel(vm, base.NavigationContext, _chhId, _coyId, CompanyTypeList, _curId, _coyCurId, vm.IndText2, vm.IndAmountCurr, _customerCompany)));
            }
        }

        public string CurId
        {
            get { return _curId; }
            set
            {
                // Only rows created afterwards get the new currency; existing rows keep theirs.
                _curId = value;
                RaisePropertyChanged(() => CurId);
            }
        }
    }

}
