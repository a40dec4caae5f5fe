using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Constants;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    /// <summary>
    /// One class serves two roles: a company row whose InactiveInvoiceResponseList holds its locked
    /// invoices, and each invoice row inside that list. Invoice rows are built with no list and no
    /// refresh callback, so they have no children and refresh nothing themselves.
    /// </summary>
    public class InactiveInvoiceDetailsResponseViewModel : BaseEntityWrapper<InactiveInvoiceDetailsResponse>
    {
        public new delegate Task RefreshAfterInvoiceActivated();
        public new delegate void SetAllInvoiceSelectChanged();

        public SetAllInvoiceSelectChanged SetAllInvoiceSelected;
        public RefreshAfterInvoiceActivated RefreshAfterInvoiceIsActivated;

        private SpecialisedObservableCollection<InactiveInvoiceDetailsResponseViewModel> _inactiveInvoiceResponseList;
        private Int32 _inactiveInvoiceCoyCount;

        private Boolean _isSelected;
        private Boolean _isSelectAllInvoices;
        private Boolean _isSelectInvoice;
        public String InvoiceId
        {
            get { return Entity == null ? null : Entity.INV_ID; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.INV_ID, value))
                    {
                        Entity.INV_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceId);
                }
            }
        }
        public String CoyId
        {
            get { return Entity == null ? null : Entity.SRC_COY_ID; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SRC_COY_ID, value))
                    {
                        Entity.SRC_COY_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public Double? Amount
        {
            get { return Entity == null ? null : Entity.Amount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }
        public String Currency
        {
            get { return Entity == null ? null : Entity.CUR_ID; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CUR_ID, value))
                    {
                        Entity.CUR_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }
        public DateTime? InvoiceDate
        {
            get { return Entity == null ? null : Entity.INH_InvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.INH_InvoiceDate, value))
                    {
                        Entity.INH_InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }
        public SpecialisedObservableCollection<InactiveInvoiceDetailsResponseViewModel> InactiveInvoiceResponseList { get { return _inactiveInvoiceResponseList; } set { Set(() => InactiveInvoiceResponseList, ref _inactiveInvoiceResponseList, value); } }
        public Int32 InactiveInvoiceCoyCount { get { return _inactiveInvoiceCoyCount; } set { Set(() => InactiveInvoiceCoyCount, ref _inactiveInvoiceCoyCount, value); } }
        public Boolean IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // Collapsing a company row clears select-all first, then pushes that false to
                    // every child, so hiding the list unticks all its invoices. Swapping the two
                    // steps would copy the old select-all value to the children.
                    if (!value && InactiveInvoiceResponseList != null && InactiveInvoiceResponseList.Any())
                    {
                        IsSelectAllInvoices = false;
                        CheckInactiveInvoice(this);
                    }
                    RaiseCommandChanges();
                }
            }
        }

        public Boolean IsSelectAllInvoices
        {
            get { return _isSelectAllInvoices; }
            set
            {
                if (Set(() => IsSelectAllInvoices, ref _isSelectAllInvoices, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public Boolean IsSelectInvoice
        {
            get
            {
                return _isSelectInvoice;
            }
            set
            {
                if (Set(() => IsSelectInvoice, ref _isSelectInvoice, value))
                {
                    // A real change reports to the parent company row so its select-all box
                    // follows the children.
                    if (SetAllInvoiceSelected != null)
                    {
                        SetAllInvoiceSelected();
                    }
                }
            }
        }
        private RelayCommand<InactiveInvoiceDetailsResponseViewModel> _showInactiveInvoiceListCommand;
        public RelayCommand<InactiveInvoiceDetailsResponseViewModel> ShowInactiveInvoiceListCommand
        {
            get { return _showInactiveInvoiceListCommand ?? (_showInactiveInvoiceListCommand = new RelayCommand<InactiveInvoiceDetailsResponseViewModel>((selectedCoy) => ShowInactiveInvoiceList(selectedCoy))); }
        }
        private RelayCommand<InactiveInvoiceDetailsResponseViewModel> _hideInactiveInvoiceListCommand;
        public RelayCommand<InactiveInvoiceDetailsResponseViewModel> HideInactiveInvoiceListCommand
        {
            get { return _hideInactiveInvoiceListCommand ?? (_hideInactiveInvoiceListCommand = new RelayCommand<InactiveInvoiceDetailsResponseViewModel>((selectedCoy) => HideInactiveInvoiceList(selectedCoy))); }
        }
        private RelayCommand<InactiveInvoiceDetailsResponseViewModel> _checkInactiveInvoiceCommand;
        public RelayCommand<InactiveInvoiceDetailsResponseViewModel> CheckInactiveInvoiceCommand
        {
            get { return _checkInactiveInvoiceCommand ?? (_checkInactiveInvoiceCommand = new RelayCommand<InactiveInvoiceDetailsResponseViewModel>(CheckInactiveInvoice)); }
        }
        private RelayCommand<InactiveInvoiceDetailsResponseViewModel> _activateInactiveInvoiceCommand;
        public RelayCommand<InactiveInvoiceDetailsResponseViewModel> ActivateInactiveInvoiceCommand
        {
            get { return _activateInactiveInvoiceCommand ?? (_activateInactiveInvoiceCommand = new RelayCommand<InactiveInvoiceDetailsResponseViewModel>(ActiveInactiveInvoice, CanActiveInactiveInvoice)); }
        }
        public InactiveInvoiceDetailsResponseViewModel(InactiveInvoiceDetailsResponse entity, INavigationContext context, List<InactiveInvoiceDetailsResponse> inactiveInvoiceDetailList, RefreshAfterInvoiceActivated refreshAfterInvoiceActivated, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            // Children, their parent hookup and the refresh callback are set only when the list
            // has items. A company with no invoices never triggers a refresh.
            if (inactiveInvoiceDetailList != null && inactiveInvoiceDetailList.Any())
            {
                InactiveInvoiceResponseList = new SpecialisedObservableCollection<InactiveInvoiceDetailsResponseViewModel>(inactiveInvoiceDetailList.Select(y => new InactiveInvoiceDetailsResponseViewModel(y, NavigationContext, null, null, false)));

                if (InactiveInvoiceResponseList != null && InactiveInvoiceResponseList.Any())
                {
                    foreach (var inactiveInvoice in InactiveInvoiceResponseList)
                    {
                        // Each child reports its tick changes back to this row.
                        inactiveInvoice.SetAllInvoiceSelected += SetAllInvoiceSelectedOnSingleInvoiceSelection;
                    }
                }
                this.RefreshAfterInvoiceIsActivated += refreshAfterInvoiceActivated;
            }
        }

        private Boolean CanActiveInactiveInvoice(InactiveInvoiceDetailsResponseViewModel selectedItem)
        {
            // Unlocking is allowed only when at least one invoice under the company row is ticked.
            // The button state is requeried through RaiseCommandChanges.
            return selectedItem != null && selectedItem.InactiveInvoiceResponseList != null && selectedItem.InactiveInvoiceResponseList.Any(x => x.IsSelectInvoice == true);
        }
        private void ActiveInactiveInvoice(InactiveInvoiceDetailsResponseViewModel selectedItem)
        {
            var parameters = new DialogParameters
            {
                Content = "Are you sure you want to unlock the selected invoice(s) and/or credit note(s) ?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async (returnValue) =>
                {
                    // Only an explicit true sends the request. No, or any other close result,
                    // leaves the invoices locked.
                    if (Equals(returnValue, true))
                    {
                        var task = ActiveInactiveInvoiceRequest(selectedItem);
                    }
                }
            };
            VMService.DialogService.Confirm(parameters);
        }
        private async Task ActiveInactiveInvoiceRequest(InactiveInvoiceDetailsResponseViewModel selectedItem)
        {
            // Checked again because ticks can change while the confirmation is open.
            if (CanActiveInactiveInvoice(selectedItem))
            {
                Boolean result = false;
                AddIsBusy();
                try
                {
                    // Sends the INV_ID of every ticked invoice row that has an Entity.
                    result = await VMService.DataService.InvoiceAPI.UpdateInactiveInvoices(selectedItem.InactiveInvoiceResponseList.Where(x => x.Entity != null && x.IsSelectInvoice).Select(x => x.Entity.INV_ID).ToList(), CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
                // A cancelled request leaves result false, so it ends in the error alert. The busy
                // marker is already removed before either alert.
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Invoice(s) unlocked successfully.");
                    if (RefreshAfterInvoiceIsActivated != null)
                    {
                        // The refresh runs only after a successful unlock, and only after the
                        // success alert is raised.
                        await RefreshAfterInvoiceIsActivated();
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Invoice unlocked failed.");
                }
            }
        }
        private void ShowInactiveInvoiceList(InactiveInvoiceDetailsResponseViewModel selectedCoy)
        {
            if (selectedCoy != null)
            {
                selectedCoy.IsSelected = true;
            }
        }
        private void HideInactiveInvoiceList(InactiveInvoiceDetailsResponseViewModel selectedCoy)
        {
            if (selectedCoy != null)
            {
                selectedCoy.IsSelected = false;
            }
        }
        private void CheckInactiveInvoice(InactiveInvoiceDetailsResponseViewModel selectedItem)
        {
            // Copies the company row's IsSelectAllInvoices to each invoice. The value is read
            // afresh on every pass.
            if (selectedItem != null && selectedItem.InactiveInvoiceResponseList != null && selectedItem.InactiveInvoiceResponseList.Any())
            {
                foreach (var invoice in selectedItem.InactiveInvoiceResponseList)
                {
                    invoice.SetInactiveInvoiceSelected(selectedItem.IsSelectAllInvoices);
                }
                RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Writes the field, not the setter, so a bulk change does not call back to the parent once
        /// per invoice. Through the setter, ticking the first of three children would make the
        /// parent see "not all ticked" and reset IsSelectAllInvoices to false. The other two would
        /// then be set to false.
        /// </summary>
        private void SetInactiveInvoiceSelected(Boolean setInactiveInvoiceSelectValue)
        {
            _isSelectInvoice = setInactiveInvoiceSelectValue;
            RaisePropertyChanged(() => IsSelectInvoice);
            RaiseCommandChanges();
        }
        private void SetAllInvoiceSelectedOnSingleInvoiceSelection()
        {
            if (InactiveInvoiceResponseList != null && InactiveInvoiceResponseList.Any())
            {
                // An empty list and any unticked invoice both give false. For example, 3 of 4
                // ticked leaves select-all off.
                if (InactiveInvoiceResponseList.All(x => x.IsSelectInvoice == true))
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
        public void RaiseActivateInvoiceCommandChanges()
        {
            RaiseCommandChanges();
        }
        protected override void RaiseCommandChanges()
        {
            // The command is created lazily on first read, so it may not exist yet.
            if (_activateInactiveInvoiceCommand != null)
            {
                _activateInactiveInvoiceCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        public override void Cleanup()
        {
            // Cleans up the child rows before dropping the list. The delegates are cleared so this
            // row no longer holds the callbacks.
            if (_inactiveInvoiceResponseList != null) { _inactiveInvoiceResponseList.Cleanup(); _inactiveInvoiceResponseList = null; }
            SetAllInvoiceSelected = null;
            RefreshAfterInvoiceIsActivated = null;
            _activateInactiveInvoiceCommand = null;
            _showInactiveInvoiceListCommand = null;
            _hideInactiveInvoiceListCommand = null;
            _checkInactiveInvoiceCommand = null;
            base.Cleanup();
        }
    }
}
