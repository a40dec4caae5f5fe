/*
 * Presents a company row of locked invoices and credit notes with its child invoice rows, and lets
 * the user select rows and unlock them after a confirmation dialog and an accounts service call.
 * The constructor turns the raw invoice list into child wrappers, subscribes this row to each
 * child's SetAllInvoiceSelected callback and attaches the owner's refresh callback. Ticking
 * select-all pushes the value down to every child; a child calling back makes the parent recompute
 * select-all. The unlock command is enabled only while at least one child is selected, and the
 * RaiseCommandChanges override re-evaluates it whenever selection changes.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    using Microsoft.Practices.ObjectBuilder2;
    using Unity;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.ViewModel;
    using System;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Finance;
    using Telerik.Windows.Controls.Carousel;
    using EvraTo.Framework.Resource;
    using System.Windows.Controls;
    using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
    using System.Collections.Generic;
    using EvraTo.Framework.Common.Services;
    using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
    using EvraTo.DataServices.Shared.Enumerations;
    using SD.LLBLGen.Pro.ORMSupportClasses;
    public partial class VesselInactiveInvDetailsResponseViewModel : BaseEntityWrapper<VesselConsLockedInvWithoutBatchResponse>
    {
        /// <summary>
        /// Returns a Task so the unlock flow can await the owner's reload after a successful
        /// unlock.
        /// </summary>
        public delegate Task RefreshAfterInvoiceActivated();

        public delegate void SetAllInvoiceSelectChanged();

        /// <summary>
        /// Plain delegate fields rather than events, combined with += and cleared in Cleanup. On a
        /// child row, SetAllInvoiceSelected points at its parent's recompute handler.
        /// </summary>
        public SetAllInvoiceSelectChanged SetAllInvoiceSelected;
        public RefreshAfterInvoiceActivated RefreshAfterInvoiceIsActivated;

        /// <summary>
        /// Child rows. Each child is built with no list of its own, so only the company row has
        /// children.
        /// </summary>
        private SpecialisedObservableCollection<VesselInactiveInvDetailsResponseViewModel> _inactiveInvoiceResponseList;
        private int _inactiveInvoiceCoyCount;
        private bool _isSelected;
        private bool _isSelectAllInvoices;
        /// <summary>
        /// Selection of a single invoice row; the unlock request sends the InvoiceId of each child
        /// where this is set.
        /// </summary>
        private bool _isSelectInvoice;

        private RelayCommand<VesselInactiveInvDetailsResponseViewModel> _showInactiveInvoiceListCommand;
        private RelayCommand<VesselInactiveInvDetailsResponseViewModel> _hideInactiveInvoiceListCommand;
        private RelayCommand<VesselInactiveInvDetailsResponseViewModel> _checkInactiveInvoiceCommand;
        private RelayCommand<VesselInactiveInvDetailsResponseViewModel> _activateInactiveInvoiceCommand;


        public decimal? Amount
        {
            get => Entity?.Amount; set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        public DateTime? InvoiceDate
        {
            get => Entity?.InvoiceDate; set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }

        public RelayCommand<VesselInactiveInvDetailsResponseViewModel> ShowInactiveInvoiceListCommand
        {
            get
            {
                return _showInactiveInvoiceListCommand ?? (_showInactiveInvoiceListCommand = new RelayCommand<VesselInactiveInvDetailsResponseViewModel>(ShowInactiveInvoiceList));
            }
        }

        public RelayCommand<VesselInactiveInvDetailsResponseViewModel> HideInactiveInvoiceListCommand
        {
            get
            {
                return _hideInactiveInvoiceListCommand ?? (_hideInactiveInvoiceListCommand = new RelayCommand<VesselInactiveInvDetailsResponseViewModel>(HideInactiveInvoiceList));
            }
        }

        public RelayCommand<VesselInactiveInvDetailsResponseViewModel> CheckInactiveInvoiceCommand
        {
            get
            {
                return _checkInactiveInvoiceCommand ?? (_checkInactiveInvoiceCommand = new RelayCommand<VesselInactiveInvDetailsResponseViewModel>(CheckInactiveInvoice));
            }
        }

        public RelayCommand<VesselInactiveInvDetailsResponseViewModel> ActivateInactiveInvoiceCommand
        {
            get
            {
                // Unlike the other commands, this one has a CanExecute check, which the
                // RaiseCommandChanges override re-queries when selection changes.
                return _activateInactiveInvoiceCommand ?? (_activateInactiveInvoiceCommand = new RelayCommand<VesselInactiveInvDetailsResponseViewModel>(ActiveInactiveInvoice, CanActiveInactiveInvoice));
            }
        }

        public VesselInactiveInvDetailsResponseViewModel(VesselConsLockedInvWithoutBatchResponse entity, INavigationContext context, List<VesselConsLockedInvWithoutBatchResponse> inactiveInvoiceDetailList, RefreshAfterInvoiceActivated refreshAfterInvoiceActivated, bool isStartMarkingDirty)
            : base(entity, context, false,isStartMarkingDirty, true)
        {
            // The refresh callback is attached only when there are children, so a row built from
            // an empty or null list never triggers a reload. Children get no callback and are
            // always built with isStartMarkingDirty false.
            if (inactiveInvoiceDetailList != null && inactiveInvoiceDetailList.Any())
            {
                InactiveInvoiceResponseList = new SpecialisedObservableCollection<VesselInactiveInvDetailsResponseViewModel>(inactiveInvoiceDetailList.Select(y => new VesselInactiveInvDetailsResponseViewModel(y, NavigationContext, null,null, false)));

                if (InactiveInvoiceResponseList != null && InactiveInvoiceResponseList.Any())
                {
                    foreach (VesselInactiveInvDetailsResponseViewModel inactiveInvoice in InactiveInvoiceResponseList)
                    {
                        inactiveInvoice.SetAllInvoiceSelected += SetAllInvoiceSelectedOnSingleInvoiceSelection;
                    }
                }

                RefreshAfterInvoiceIsActivated += refreshAfterInvoiceActivated;
            }
        }

        private bool CanActiveInactiveInvoice(VesselInactiveInvDetailsResponseViewModel selectedItem)
        {
            // For example, a row with three children and none selected returns false and disables
            // the command; selecting any one of them makes it true.
            return selectedItem != null && selectedItem.InactiveInvoiceResponseList != null && selectedItem.InactiveInvoiceResponseList.Any(x => x.IsSelectInvoice);
        }

        private void ActiveInactiveInvoice(VesselInactiveInvDetailsResponseViewModel selectedItem)
        {
            // Nothing is sent until the user confirms. Only a dialog result equal to true starts
            // the request, and any other result does nothing.
            DialogParameters activeInactiveInvoice = new DialogParameters()
            {
                Content = "Are you sure you want to unlock the selected invoice(s) and/or credit note(s) ?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async returnValue =>
                {
                    if (Equals(returnValue, true))
                    {
                        await ActiveInactiveInvoiceRequest(selectedItem);
                    }
                }
            };

            VMService.DialogService.Confirm(activeInactiveInvoice);
        }

        private async Task ActiveInactiveInvoiceRequest(VesselInactiveInvDetailsResponseViewModel selectedItem)
        {
            // Checked again because the dialog's Closed handler runs after the command's own
            // CanExecute check, and the selection may have changed meanwhile.
            if (CanActiveInactiveInvoice(selectedItem))
            {
                // Starts false, so a cancelled call, which is swallowed below, ends in the failure
                // alert just as an error does.
                bool result = false;
                // Busy state is added before the call and removed in finally, so it is released on
                // success, cancellation and error alike.
                AddIsBusy();
                try
                {
                    // Sends the ids of the selected children that have an entity. With child 11
                    // selected, 12 not selected and 13 selected, the list is [11, 13].
                    result = await VMService.DataService.AccountsServiceCoreAPI.UpdateVesselInactiveInvoices(selectedItem.InactiveInvoiceResponseList.Where(x => x.Entity != null && x.IsSelectInvoice).Select(x => x.Entity.InvoiceId).ToList(), CreateCurrentCancelationToken());

                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception)
                {
                    result = false;
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Invoice(s) unlocked successfully.");
                    // The reload runs only after a successful unlock and after the success alert,
                    // and is skipped when no refresh callback was attached.
                    if (RefreshAfterInvoiceIsActivated != null)
                        await RefreshAfterInvoiceIsActivated();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "Invoice unlocked failed.");
                }
            }
        }

        private void CheckInactiveInvoice(VesselInactiveInvDetailsResponseViewModel selectedItem)
        {
            // Works on the row passed in rather than this one, copying that row's select-all value
            // onto each of its children. A row without children is left unchanged.
            if (selectedItem != null && selectedItem.InactiveInvoiceResponseList != null && selectedItem.InactiveInvoiceResponseList.Any())
            {
                foreach (VesselInactiveInvDetailsResponseViewModel inactiveInvoice in selectedItem.InactiveInvoiceResponseList)
                {
                    inactiveInvoice.SetInactiveInvoiceSelected(selectedItem.IsSelectAllInvoices);
                }
                RaiseCommandChanges();
            }
        }

        private void SetInactiveInvoiceSelected(bool setInactiveInvoiceSelectValue)
        {
            // Writes the backing field and raises the notification here, then refreshes this
            // child's own commands. The parent's select-all value is not recomputed from this
            // path.
            if (setInactiveInvoiceSelectValue)
            {
                _isSelectInvoice = true;
            }
            else
            {
                _isSelectInvoice = false;
            }
            RaisePropertyChanged(() => IsSelectInvoice);
            RaiseCommandChanges();
        }

        private void SetAllInvoiceSelectedOnSingleInvoiceSelection()
        {
            // Select-all becomes true only when every child is selected: three of three gives
            // true, two of three gives false, and no children gives false.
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
                this.IsSelectAllInvoices = false;
            }
            RaiseCommandChanges();
        }

        protected override void RaiseCommandChanges()
        {
            // The command is created lazily, so it may not exist yet. When it does, its CanExecute
            // is re-queried before the base class refreshes its own commands.
            if (_activateInactiveInvoiceCommand != null)
            {
                _activateInactiveInvoiceCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        public override void Cleanup()
        {
            // Children are cleaned up first. The delegate fields and commands are then dropped, so
            // the row no longer holds its parent's handler or the owner's refresh callback when
            // the base cleanup runs.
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

        /// <summary>
        /// Assigning a list here does not subscribe its rows to this row; only the constructor does
        /// that wiring, for the list it builds.
        /// </summary>
        public SpecialisedObservableCollection<VesselInactiveInvDetailsResponseViewModel> InactiveInvoiceResponseList
        {
            get { return _inactiveInvoiceResponseList; }
            set
            {
                _inactiveInvoiceResponseList = value;
                RaisePropertyChanged(() => InactiveInvoiceResponseList);
            }
        }

        /// <summary>
        /// These flags are view state only: unlike the entity-backed properties, their setters
        /// always raise PropertyChanged and never mark the entity dirty.
        /// </summary>
        public bool IsSelectAllInvoices
        {
            get { return _isSelectAllInvoices; }
            set
            {
                _isSelectAllInvoices = value;
                RaisePropertyChanged(() => IsSelectAllInvoices);
            }
        }

        public bool IsSelectInvoice
        {
            get { return _isSelectInvoice; }
            // Setting this does not itself invoke SetAllInvoiceSelected or refresh commands.
            set
            {
                _isSelectInvoice = value;
                RaisePropertyChanged(() => IsSelectInvoice);
            }
        }

        /// <summary>
        /// Expands the company row passed in to show its inactive invoices; a null argument is ignored.
        /// </summary>
        private void ShowInactiveInvoiceList(VesselInactiveInvDetailsResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.IsSelected = true;
            }
        }

        /// <summary>
        /// Collapses the company row passed in; a null argument is ignored.
        /// </summary>
        private void HideInactiveInvoiceList(VesselInactiveInvDetailsResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.IsSelected = false;
            }
        }
    }
}
