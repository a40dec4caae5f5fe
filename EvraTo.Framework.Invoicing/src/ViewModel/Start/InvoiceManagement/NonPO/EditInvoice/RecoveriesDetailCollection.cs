/*
 * Holds the editable recovery detail rows of a non-PO invoice. Each InvoiceDetailRechargeEntity is
 * wrapped in a RecoveryDetailWrapperViewModel, which also receives the invoice-level ids,
 * currency, company type list and customer company. When the collection is empty, Create seeds the
 * new row with the invoice description and amount; later rows start blank. Failed validation shows
 * an alert and remembers the failing row. Deleted entities are reported to the owner through the
 * itemsDeleted callback, and command-state changes are forwarded to the owning dialog before the
 * base class handles them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Models;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice
{
    public class RecoveriesDetailCollection : BaseEditableCollection<RecoveryDetailWrapperViewModel>
    {
        private List<CompanyTypeEnum> _companyTypeList;
        private string _chhId;
        private string _coyId;
        private string _curId;
        /// <summary>
        /// A null constructor amount becomes 0 here; only the first row made by Create uses this
        /// value.
        /// </summary>
        private decimal? _amount ;
        private string _customerCompany;

        private string _description;

        public List<CompanyTypeEnum> CompanyTypeList
        {
            get { return _companyTypeList; }
            set { Set(() => CompanyTypeList, ref _companyTypeList, value); }
        }

        /// <summary>
        /// Owner callback run from RaiseCommandChanges before the base implementation.
        /// </summary>
        private Action _raiseDialogCommandChanges;
        /// <summary>
        /// Set to the row that last failed ValidateItem, reset to null on success, and cleaned up
        /// in Cleanup.
        /// </summary>
        private RecoveryDetailWrapperViewModel _lastValidatedEntity;

        private RelayCommand<RecoveryDetailWrapperViewModel> _getAuxiliariesCommand;
        public RelayCommand<RecoveryDetailWrapperViewModel> GetAuxiliariesCommand
        {
            get
            {
                return _getAuxiliariesCommand ??
                       (_getAuxiliariesCommand = new RelayCommand<RecoveryDetailWrapperViewModel>(GetAuxiliaryDescriptions));
            }
        }


        /// <summary>
        /// Receives the entities removed by ExecuteDelete, so the owner can track the deletions.
        /// </summary>
        private Action<EntityCollection<InvoiceDetailRechargeEntity>> _itemsDeleted;

        public bool ShowAddButton
        {
            get
            {
                // Read fresh from IsInEditMode each time, so the add button is hidden while a row
                // is being edited.
                return !IsInEditMode;
            }
        }

        public RecoveriesDetailCollection(INavigationContext context,
            EntityCollection<InvoiceDetailRechargeEntity> items,
            string chhId,
            string coyId,
            Action raiseDialogCommandChanges,
            string curId, Action<EntityCollection<InvoiceDetailRechargeEntity>> itemsDeleted, string description, decimal? indAmountCurr, string customerCompany)
            : base(context)
        {
            this._customerCompany = customerCompany;
            _chhId = chhId;
            _coyId = coyId;
            _curId = curId;
            this._raiseDialogCommandChanges = raiseDialogCommandChanges;
            this._itemsDeleted = itemsDeleted;
            this._description = description;
            // For example, indAmountCurr null gives _amount 0, but the rows built below still
            // receive null.
            this._amount = indAmountCurr ?? 0.00M;

            // Must run before the rows are wrapped, because each wrapper is given CompanyTypeList.
            this.BindData();

            // Rows with a null or empty IndId take the invoice description and the raw
            // indAmountCurr; rows with an IndId keep their own IndText2 and IndAmountCurr. For
            // example, IndId "" with indAmountCurr null gives a row with the invoice description
            // and a null amount.
            this.AddRange(new SpecialisedObservableCollection<RecoveryDetailWrapperViewModel>(
                items.Select(vm => new RecoveryDetailWrapperViewModel(vm, this.NavigationContext, chhId,
                    coyId, this.CompanyTypeList, this._curId, string.IsNullOrEmpty(vm.IndId) ? description : vm.IndText2, string.IsNullOrEmpty(vm.IndId) ? indAmountCurr : vm.IndAmountCurr, this._customerCompany))));

        }

        /// <summary>
        /// Design-time constructor on a design navigation context; it sets no fields and creates no
        /// rows.
        /// </summary>
        public RecoveriesDetailCollection()
           : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }

        }



        /// <summary>
        /// Loads nothing; the collection is never refetched here.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {

        }

        public override void Refresh()
        {
            base.Refresh();
        }

        public override object Create()
        {
            // Only the first row inherits the invoice defaults. For example, with description
            // "Hire" and amount 100, an empty collection yields a row with "Hire" and 100, and the
            // next row gets an empty description and a null amount.
            if (!this.Items.Any())
            {
                return new RecoveryDetailWrapperViewModel(new InvoiceDetailRechargeEntity(), this.NavigationContext, this._chhId, this._coyId, this.CompanyTypeList, this._curId, this._description, this._amount, this._customerCompany)
                    {
                        CurId = _curId,
                        IndPoaccType = "R",
                        IndVatable = 0
                    };
            }


            // Both branches set the same currency, account type and IndVatable 0; they differ only
            // in description and amount.
            return new RecoveryDetailWrapperViewModel(new InvoiceDetailRechargeEntity(), this.NavigationContext, this._chhId, this._coyId, this.CompanyTypeList, this._curId, string.Empty, null, this._customerCompany)
                {
                    CurId = _curId,
                    IndPoaccType = "R",
                    IndVatable = 0
                };
        }

        protected override bool ValidateItem(RecoveryDetailWrapperViewModel item, IDictionary<string, object> oldValues)
        {
            // The aux-field message takes precedence over the general one; if neither flag is set,
            // no alert is shown but the row still fails.
            if (!item.Validate())
            {
                if (item.IsAuxMandatoryDetailsMissing)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error,
                        "Mandatory aux fields are missing at detail level.");
                }
                else if (item.IsNonAuxMandatoryDetailsMissing)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Mandatory fields are missing at detail level.");
                }
                _lastValidatedEntity = item;
                return false;
            }
            _lastValidatedEntity = null;
            return true;
        }

        private void BindData()
        {
            // A fixed list of three company types, passed to every row as the same instance.
            CompanyTypeList = new List<CompanyTypeEnum>() { CompanyTypeEnum.Owners, CompanyTypeEnum.Charterer,CompanyTypeEnum.Customers };
        }

        protected override void  RaiseCommandChanges()
        {
            if (this._raiseDialogCommandChanges != null)
            {
                this._raiseDialogCommandChanges();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Declared async void because it is a command handler; a null row or a row without lookups
        /// is skipped.
        /// </summary>
        private async void GetAuxiliaryDescriptions(RecoveryDetailWrapperViewModel detailLevelViewModel)
        {
            if (detailLevelViewModel != null && detailLevelViewModel.AuxiliaryLookups != null)
            {
                await detailLevelViewModel.AuxiliaryLookups.GetAuxiliaries();
            }
        }

        protected override bool CanDelete()
        {
            // Delete is enabled only when the selection holds at least one
            // RecoveryDetailWrapperViewModel.
            return SelectedItems != null && SelectedItems.OfType<RecoveryDetailWrapperViewModel>().Any();
        }

        protected override void ExecuteDelete()
        {
            var invoiceDetailCharterHireDeletedItems = new EntityCollection<InvoiceDetailRechargeEntity>();

            if (this != null && this.Any() && SelectedItems != null && SelectedItems.Any())
            {
                // The loop iterates a copy of the selection, so removing rows inside it does not
                // enumerate the live selection.
                var invoiceDetailsSelected = SelectedItems.ToList();
                foreach (var invoiceDetail in invoiceDetailsSelected)
                {
                    invoiceDetailCharterHireDeletedItems.Add(invoiceDetail.Entity);
                    this.Remove(invoiceDetail);
                }

            }


            if (this._itemsDeleted != null)
            {
                // The owner is notified only when at least one entity was collected, and the dirty
                // flag is added once.
                if (invoiceDetailCharterHireDeletedItems != null && invoiceDetailCharterHireDeletedItems.Any())
                {
                    this._itemsDeleted(invoiceDetailCharterHireDeletedItems);
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                }
            }

            this.RemoveRange(SelectedItems.OfType<RecoveryDetailWrapperViewModel>());
        }

        public override void Cleanup()
        {
            // The list is cleared as well as released, so holders of the same instance see it
            // empty.
            if (this._companyTypeList != null)
            {
                this._companyTypeList.Clear();
                this._companyTypeList = null;
            }

            this._getAuxiliariesCommand = null;
            if (this._raiseDialogCommandChanges != null)
            {
                this._raiseDialogCommandChanges = null;
            }

            if (this._lastValidatedEntity!= null)
            {
                this._lastValidatedEntity.Cleanup();
                this._lastValidatedEntity = null;
            }
            if (this._itemsDeleted != null)
            {
                this._itemsDeleted = null;
            }

            base.Cleanup();
        }
    }
}
