/*
 * Wraps one inactive invoice summary together with a child list of inactive invoice rows built
 * from the detail list given to the constructor, and lets the user select rows and unlock them.
 * The commands take the parent as their parameter. The check command copies the parent's
 * select-all flag to every child, and each child reports back through SetAllInvoiceSelected so the
 * parent recomputes select-all. The activate command asks for confirmation, sends the selected
 * invoice IDs to UpdateInactiveInvoices, and then awaits the refresh callback. Children are built
 * with no list and no callback, so nesting stops at one level.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ValidationAttributes;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class InactiveInvoiceDetailsResponseViewModel : BaseEntityWrapper<InactiveInvoiceDetailsResponse>
    {
        #region Event Handler

        /// <summary>
        /// Signature of the callback a child uses to tell its parent that a row's selection
        /// changed.
        /// </summary>
        public delegate void SetAllInvoiceSelectChanged();

        public SetAllInvoiceSelectChanged SetAllInvoiceSelected;

        /// <summary>
        /// Awaited only after a successful unlock, so the success alert is shown first and the
        /// request task ends only when this refresh completes.
        /// </summary>
        public delegate Task RefreshAfterInvoiceActivated();

        public RefreshAfterInvoiceActivated RefreshAfterInvoiceIsActivated;
        #endregion

        #region Private Properties

        private SpecialisedObservableCollection<InactiveInvoiceDetailsResponseViewModel>
            _inactiveInvoiceResponseList;
        private int _inactiveInvoiceCoyCount;
        private bool _isSelected;
        private bool _isSelectAllInvoices;
        private bool _isSelectInvoice;
        private RelayCommand<InactiveInvoiceDetailsResponseViewModel> _showInactiveInvoiceListCommand;

        private RelayCommand<InactiveInvoiceDetailsResponseViewModel> _hideInactiveInvoiceListCommand;

        private RelayCommand<InactiveInvoiceDetailsResponseViewModel> _checkInactiveInvoiceCommand;
        private RelayCommand<InactiveInvoiceDetailsResponseViewModel> _activateInactiveInvoiceCommand;
        #endregion

        #region Public Command Property

        public RelayCommand<InactiveInvoiceDetailsResponseViewModel> ShowInactiveInvoiceListCommand
        {
            get
            {
                return _showInactiveInvoiceListCommand ?? (_showInactiveInvoiceListCommand =
                    new RelayCommand<InactiveInvoiceDetailsResponseViewModel>(ShowInactiveInvoiceList));
            }
        }

        public RelayCommand<InactiveInvoiceDetailsResponseViewModel> HideInactiveInvoiceListCommand
        {
            get
            {
                return _hideInactiveInvoiceListCommand ?? (_hideInactiveInvoiceListCommand =
                    new RelayCommand<InactiveInvoiceDetailsResponseViewModel>(HideInactiveInvoiceList));
            }
        }

        public RelayCommand<InactiveInvoiceDetailsResponseViewModel> CheckInactiveInvoiceCommand
        {
            get
            {
                return _checkInactiveInvoiceCommand ?? (_checkInactiveInvoiceCommand =
                    new RelayCommand<InactiveInvoiceDetailsResponseViewModel>(CheckInactiveInvoice));
            }
        }

        /// <summary>
        /// Enabled only while at least one child of the command parameter is selected;
        /// RaiseCommandChanges re-queries this after selection changes.
        /// </summary>
        public RelayCommand<InactiveInvoiceDetailsResponseViewModel> ActivateInactiveInvoiceCommand
        {
            get
            {
                return _activateInactiveInvoiceCommand ?? (_activateInactiveInvoiceCommand =
                    new RelayCommand<InactiveInvoiceDetailsResponseViewModel>(ActiveInactiveInvoice,CanActiveInactiveInvoice));
            }
        }
        #endregion

        #region Public Get and Set Property


        [MapPropertyTo(MapTo = true, Description = "Amount", Name = "Amount", Nullable = true, SaveNull = false,
            IsPrimaryKey = false, IsFetch = true, IsBrowse = true, IsLookUp = false, IsAlterField = false,
            MaxLength = 15)]
        [NumberValidation(Destination = NumberValidationType.MustNotBeZeroOrNegative, AllowSpecialNumber = true,
            MaxLimitType = NumberLimitType.Limited, MaxLimit = 999999999.999999999,
            DecimalPlaceLimitType = NumberLimitType.Limited, DecimalPlace = 12)]
        public double? Amount
        {
            get { return Entity?.Amount; }
            set
            {
                // With no entity the write is ignored; a changed value marks the wrapper dirty,
                // and the change notice is raised even when the value is equal.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        [MapPropertyTo(MapTo = true, Description = "InvoiceDate", Name = "InterCoChhId", Nullable = true,
            SaveNull = false, IsPrimaryKey = false, IsFetch = true, IsBrowse = true, IsLookUp = false,
            IsAlterField = false, MaxLength = 10)]
        public DateTime? InvoiceDate
        {
            // Reads and writes the entity's INH_InvoiceDate, with the same ignore, dirty and
            // notify rules as Amount.
            get { return Entity?.INH_InvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.INH_InvoiceDate, value))
                    {
                        Entity.INH_InvoiceDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }
        #endregion

        #region Constructor and Function

        public InactiveInvoiceDetailsResponseViewModel(InactiveInvoiceDetailsResponse entity, INavigationContext context, List<InactiveInvoiceDetailsResponse> inactiveInvoiceDetailList, InactiveInvoiceDetailsResponseViewModel.RefreshAfterInvoiceActivated refreshAfterInvoiceActivated, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Children, their selection hookup and the refresh callback are set up only for a
            // non-empty detail list; otherwise InactiveInvoiceResponseList and
            // RefreshAfterInvoiceIsActivated stay unset.
            if (inactiveInvoiceDetailList != null && inactiveInvoiceDetailList.Any())
            {
                // Each child gets a null list, a null callback and false for isStartMarkingDirty,
                // so a child never has rows of its own.
                InactiveInvoiceResponseList = new SpecialisedObservableCollection<InactiveInvoiceDetailsResponseViewModel>(inactiveInvoiceDetailList.Select(y => new InactiveInvoiceDetailsResponseViewModel(y, NavigationContext, null, null,false)));

                if (InactiveInvoiceResponseList != null && InactiveInvoiceResponseList.Any())
                {
                    foreach (var item in InactiveInvoiceResponseList)
                    {
                        // Routes each child's selection notice to this parent so the select-all
                        // flag can be recalculated.
                        item.SetAllInvoiceSelected += SetAllInvoiceSelectedOnSingleInvoiceSelection;
                    }
                }
                RefreshAfterInvoiceIsActivated += refreshAfterInvoiceActivated;
            }

        }

        /// <summary>
        /// Example: three children with one selected gives true; with none selected, or with a null
        /// list, it gives false.
        /// </summary>
        private bool CanActiveInactiveInvoice(InactiveInvoiceDetailsResponseViewModel selectedItem)
        {
            return selectedItem != null && selectedItem.InactiveInvoiceResponseList != null &&
                   selectedItem.InactiveInvoiceResponseList.Any(x => x.IsSelectInvoice);
        }

        private void ActiveInactiveInvoice(InactiveInvoiceDetailsResponseViewModel selectedItem)
        {

            // Choosing Yes starts the unlock request; any other close of the dialog does nothing.
            var dialogParam = new DialogParameters
            {
                Content =
                    "Are you sure you want to unlock the selected invoice(s) and/or credit note(s) ?",
                CancelButtonContent = "No", OkButtonContent = "Yes",
                Closed = async returnValue =>
                {
                    if (Equals(returnValue, true))
                    {
                        var task = ActiveInactiveInvoiceRequest(selectedItem);
                    }
                }
            };
            VMService.DialogService.Confirm(dialogParam);
       }

       

        private async Task ActiveInactiveInvoiceRequest(InactiveInvoiceDetailsResponseViewModel selectedItem)
        {
            // The selection is checked again because the dialog reply arrives later than the
            // command.
            if (CanActiveInactiveInvoice(selectedItem))
            {
                bool result = false;
                AddIsBusy();
                try
                {
                    // Sends only the INV_ID of selected children that have an entity; with three
                    // children where the first and third are selected, two IDs are sent.
                    result = await VMService.DataService.InvoiceAPI.UpdateInactiveInvoices(new
                        List<string>(selectedItem.InactiveInvoiceResponseList.Where(x => x.Entity != null && x.IsSelectInvoice).Select(x => x.Entity.INV_ID)), CreateCurrentCancelationToken());

                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // In finally, so the busy count taken by AddIsBusy is released even when the
                    // call throws.
                    RemoveIsBusy();
                }

                // A cancelled call leaves result false, so it ends in the failure alert.
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Complete, "Invoice(s) unlocked successfully.");
                    if (RefreshAfterInvoiceIsActivated != null)
                    {
                        await RefreshAfterInvoiceIsActivated();
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Invoice unlocked failed.");
                }
            }

        }

        /// <summary>
        /// Copies the parent's IsSelectAllInvoices onto every child and then refreshes commands; it
        /// does nothing when the list is null or empty.
        /// </summary>
        private void CheckInactiveInvoice(InactiveInvoiceDetailsResponseViewModel selectedItem)
        {
            if (selectedItem != null && selectedItem.InactiveInvoiceResponseList != null && selectedItem.InactiveInvoiceResponseList.Any())
            {
                foreach (var item in selectedItem.InactiveInvoiceResponseList)
                {
                    item.SetInactiveInvoiceSelected(selectedItem.IsSelectAllInvoices);
                }

                RaiseCommandChanges();
            }
        }

        private void SetInactiveInvoiceSelected(bool setInactiveInvoiceSelectValue)
        {
            // Sets the flag without going through the IsSelectInvoice property, then raises that
            // property's change notice and refreshes commands itself.
            _isSelectInvoice = setInactiveInvoiceSelectValue;
            RaisePropertyChanged(() => IsSelectInvoice);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Example: three of three children selected sets select-all to true, two of three sets it
        /// to false, and a null or empty list also gives false.
        /// </summary>
        private void SetAllInvoiceSelectedOnSingleInvoiceSelection()
        {
            if (InactiveInvoiceResponseList != null && InactiveInvoiceResponseList.Any())
            {
                if (InactiveInvoiceResponseList.All(x => x.IsSelectInvoice))
                {
                    IsSelectAllInvoices = true;
                }
                else
                {
                    IsSelectAllInvoices = false;
                }
            }
            else
            {
                IsSelectAllInvoices = false;
            }

            RaiseCommandChanges();
        }
        #endregion

        protected override void RaiseCommandChanges()
        {
            // The command is created lazily by its getter; if it was never read, there is nothing
            // to refresh.
            if (_activateInactiveInvoiceCommand != null)
            {
                _activateInactiveInvoiceCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #region Cleanup

        /// <summary>
        /// Cleans up the children, then drops the delegates and cached commands so this wrapper
        /// holds no references. If read again, the command getters would build new commands.
        /// </summary>
        public override void Cleanup()
        {
            if (_inactiveInvoiceResponseList != null)
            {
                _inactiveInvoiceResponseList.Cleanup();
                _inactiveInvoiceResponseList = null;
            }

            SetAllInvoiceSelected = null;
            RefreshAfterInvoiceIsActivated = null;
            _activateInactiveInvoiceCommand = null;
            _showInactiveInvoiceListCommand = null;
            _hideInactiveInvoiceListCommand = null;
            _checkInactiveInvoiceCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
