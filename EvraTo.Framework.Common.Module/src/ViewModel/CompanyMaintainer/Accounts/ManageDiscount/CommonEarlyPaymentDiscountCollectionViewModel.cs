/*
 * Lists a company's early-payment discounts and lets the user add, edit, view and delete them.
 * Refresh loads the discounts for the company id and wraps each one. Add and Edit open the shared
 * dialog with UpdateItem as its callback, and UpdateItem applies the returned entity to the list.
 * Delete asks for confirmation. It then removes unsaved rows or flags saved ones as deleted. After
 * an add, edit or delete, the non-deleted count is recalculated and the owner's callback is
 * invoked so its commands update.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Contracts.Custom.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts.ManageDiscount
{
    public partial class CommonEarlyPaymentDiscountCollectionViewModel : BaseEntityCollection<CompanyEarlyPaymentDiscountDetailViewModel>
    {
        private string _companyId;
        /// <summary>
        /// Owner's callback, invoked after an add, edit or delete so the owner can re-evaluate its
        /// own commands.
        /// </summary>
        private Action _raiseCommandChanges;
        /// <summary>
        /// Count of rows not flagged as deleted; UpdateDsicountCount recalculates it.
        /// </summary>
        private int _dicountNotDeletedCount;

        public CommonEarlyPaymentDiscountCollectionViewModel(INavigationContext context, string companyId, Action raiseCommandChanges) : base(context)
        {
            _companyId = companyId;
            _raiseCommandChanges = raiseCommandChanges;
        }


        private RelayCommand<object> _viewCommand;
        public RelayCommand<object> ViewCommand
        {
            get
            {
                return _viewCommand ?? (_viewCommand = new RelayCommand<object>(ViewItem));
            }

        }
        #region RemoveCommand

        private RelayCommand _removeCommand;
        public RelayCommand RemoveCommand
        {
            get
            {
                return _removeCommand ?? (_removeCommand = new RelayCommand(RemoveItem, CanRemove));
            }
        }

        #endregion RemoveCommand


        /// <summary>
        /// When the load is cancelled, nothing is added, but the count is still recalculated. Each
        /// wrapper is marked at its start state before it is added, so loaded rows begin clean.
        /// </summary>
        protected override async Task Refresh(System.Threading.CancellationToken token)
        {
            #region Model Api

            List<CompanyEarlyPaymentDiscountDetail> companyDiscounts = null;
            try
            {
                companyDiscounts = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyDiscountByCmpId(_companyId, token);
            }
            catch (OperationCanceledException)
            { }

            if (companyDiscounts != null && companyDiscounts.Any())
            {
                var companyDiscountsVM = companyDiscounts.Select(y => new CompanyEarlyPaymentDiscountDetailViewModel(y, NavigationContext, false)).ToList();
                companyDiscountsVM.ToList().ForEach(x => x.SetStartMarkDirty());
                AddRange(companyDiscountsVM);
            }

            UpdateDsicountCount();

            #endregion
        }

        /// <summary>
        /// Add, Edit and Delete depend on the selection, so they are re-evaluated whenever it
        /// changes; RemoveCommand is refreshed through RaiseCommandChanges.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }

            if (EditCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }

            if (DeleteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
            }

            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Opens the dialog on a new entity that has only the company id set; the true flag makes
        /// UpdateItem add it as a new row.
        /// </summary>
        protected override void ExecuteAdd()
        {
            var discountDetailEntity = new CompanyEarlyPaymentDiscountDetail();
            discountDetailEntity.CmpId = _companyId;
            VMService.ModuleNavigationService.Common.NavigateToAddEditManageDiscountsDialogView(NavigationContext, discountDetailEntity, UpdateItem, true);
        }

        protected override bool CanEdit()
        {
            return SelectedItem != null;
        }

        protected override void ExecuteEdit(CompanyEarlyPaymentDiscountDetailViewModel item)
        {
            // Passes the selected row's entity; the dialog works on a copy, and the changes come
            // back through UpdateItem.
            VMService.ModuleNavigationService.Common.NavigateToAddEditManageDiscountsDialogView(NavigationContext, SelectedItem.Entity, UpdateItem, false);
        }

        private bool CanRemove()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Counts only rows whose IsDeleted is false. For example, 3 rows with one flagged gives 2.
        /// The field is written directly, and a notification is raised.
        /// </summary>
        private void UpdateDsicountCount()
        {
            _dicountNotDeletedCount = this.Items.Where(x => x.IsDeleted == false).Count();
            RaisePropertyChanged(() => DicountNotDeletedCount);
        }

        /// <summary>
        /// Deletion happens only when the confirmation closes with a value equal to true; any other
        /// result leaves the row untouched.
        /// </summary>
        private void RemoveItem()
        {
            var dialogParameters = new DialogParameters()
            {
                Content = "Are you sure you want to delete the selected Discount?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = returnValue =>
                {
                    if (object.Equals(returnValue, true))
                    {
                        ExecuteRemove();
                    }
                }
            };
            if (CanRemove())
            {
                VMService.DialogService.Confirm(dialogParameters);
            }
        }

        /// <summary>
        /// CanRemove is checked again, because the selection may have changed while the
        /// confirmation was open. A row with a blank PddId is taken out of the list. A row that has
        /// an id stays in the list with IsDeleted set, so it drops out of the count but remains in
        /// Items. The selection is then cleared.
        /// </summary>
        private void ExecuteRemove()
        {
            if (CanRemove())
            {
                if(string.IsNullOrWhiteSpace(SelectedItem.PddId))
                {
                    this.Remove(SelectedItem);
                }
                else
                {
                    SelectedItem.IsDeleted = true;
                }
                AddIsDirty();
                SelectedItem = null;
                UpdateDsicountCount();
                RaiseCommandChanges();

                if (_raiseCommandChanges != null)
                {
                    _raiseCommandChanges.Invoke();
                }
            }
        }

        /// <summary>
        /// This is the dialog's save callback; fromAdd must be a boxed bool. On add, the returned
        /// entity is wrapped and appended. On edit, the fields are copied onto SelectedItem, so the
        /// selection must still be the row that was opened. The office id list is assigned as is,
        /// not copied.
        /// </summary>
        private void UpdateItem(object parameter, object fromAdd)
        {
            AddIsBusy();
            CompanyEarlyPaymentDiscountDetail discountDetailParam = parameter as CompanyEarlyPaymentDiscountDetail;
            var isAdd = (bool)fromAdd;
            if (isAdd)
            {
                this.Add(new CompanyEarlyPaymentDiscountDetailViewModel(discountDetailParam, NavigationContext));
                AddIsDirty();
            }
            else
            {
                SelectedItem.PddId = discountDetailParam.PddId;
                SelectedItem.CmpId = discountDetailParam.CmpId;
                SelectedItem.Days = discountDetailParam.Days;
                SelectedItem.Discount = discountDetailParam.Discount;
                SelectedItem.IsForAllOffice = discountDetailParam.IsForAllOffice;
                SelectedItem.IsDeleted = discountDetailParam.IsDeleted;
                SelectedItem.Entity.ApplicableOfficeIds = discountDetailParam.ApplicableOfficeIds;
                AddIsDirty();
                SelectedItem.UpdateCount();
            }
            UpdateDsicountCount();
            RemoveIsBusy();
            RaiseCommandChanges();

            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges.Invoke();
            }
        }

        /// <summary>
        /// Ignores any parameter that is not a discount row.
        /// </summary>
        private void ViewItem(object parameter)
        {
            var viewModelWrapper = parameter as CompanyEarlyPaymentDiscountDetailViewModel;
            if (viewModelWrapper != null)
            {
                VMService.ModuleNavigationService.Common.NavigateToViewManageDiscountsDialogView(NavigationContext, viewModelWrapper.Entity);
            }
        }

        protected override void RaiseCommandChanges()
        {
            if (RemoveCommand != null)
            {
                RemoveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The Delete entry uses RemoveCommand, so it goes through the confirmation before anything
        /// is removed.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>()
                {
                     new MenuItem()
                    {
                        Label = "Edit",
                        Command = this.EditCommand,
                        Icon = new ResourceIcon("EditGeometry"),
                        EllipseSize = 15
                    },
                    new MenuItem()
                    {
                        Label = "Delete",
                        Command = this.RemoveCommand,
                        Icon = new ResourceIcon("DeleteGeometry"),
                        EllipseSize = 16
                    }
                };
        }

        /// <summary>
        /// Drops the commands and the owner's callback, so this collection no longer calls back
        /// into its owner.
        /// </summary>
        public override void Cleanup()
        {
            _removeCommand = null;
            _viewCommand = null;
            _raiseCommandChanges = null;
            base.Cleanup();
        }

        public int DicountNotDeletedCount
        {
            get { return _dicountNotDeletedCount; }
            set
            {
                _dicountNotDeletedCount = value;
                RaisePropertyChanged(() => DicountNotDeletedCount);
            }
        }
    }
}
