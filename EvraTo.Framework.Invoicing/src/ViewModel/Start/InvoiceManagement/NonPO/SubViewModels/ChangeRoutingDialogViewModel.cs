/*
 * Lets the user move one or more invoices for approval to another department. Refresh receives the
 * invoice list, sets the title, loads the departments allowed for AP invoices and preselects the
 * department all invoices share; only after that does it treat department changes as edits. A
 * change marks the dialog dirty, which enables SaveCommand. Saving validates that a department is
 * chosen, sends only the invoices whose department differs, closes the dialog, reports the outcome
 * and broadcasts a change message to listeners of accounts changes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.SubViewModels
{
    public class ChangeRoutingDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        private List<Lookup> _departmentList;
        private Lookup _selectedDepartmentItem;
        private List<Contracts.Custom.Accounts.InvoiceForApproval> _invoiceList;
        /// <summary>
        /// Stays false while Refresh sets the initial department, so the preselection does not mark
        /// the dialog dirty or enable Save.
        /// </summary>
        private bool _isRefreshComplete;
        private RelayCommand _saveCommand;
        #endregion

        #region Properties

        #region Public
        public List<Lookup> DepartmentList { get => _departmentList; set => Set(() => DepartmentList, ref _departmentList, value); }
        public Lookup SelectedDepartmentItem
        {
            get => _selectedDepartmentItem;
            set
            {
                 if (Set(() => SelectedDepartmentItem, ref _selectedDepartmentItem, value))
                 {
                    if (_isRefreshComplete)
                    {
                        AddIsDirty();
                        RaiseCommandChanges();
                    }
                }    
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion
        #endregion

        public ChangeRoutingDialogViewModel() : base("Change Routing", "Change Routing")
        {
            AddValidationRules();
        }

        protected override async void Refresh(object parameter)
        {
            _invoiceList = parameter as List<Contracts.Custom.Accounts.InvoiceForApproval>;

            if (_invoiceList != null && _invoiceList.Any())
            {
                // One invoice gives a title such as "Change Routing - INV1 (AC1)"; two or more
                // give "Change Routing - Multi".
                base.Title = _invoiceList.Count() == 1 ? $"Change Routing - {_invoiceList.FirstOrDefault().InvoiceNumber} ({_invoiceList.FirstOrDefault().AccountingCompanyId})" : "Change Routing - Multi";
                await Task.WhenAll(new Task[] {
                    GetDepartmentList()                 
                });

                // Preselects only when every invoice has the same department name: A, A selects A;
                // A, B selects nothing and the user must choose. If no department has that
                // description, or the list did not load, the selection stays null.
                if (_invoiceList.Select(x => x.DepartmentName).Distinct().Count() == 1)
                {
                    SelectedDepartmentItem = DepartmentList?.Find(x => x.Description == _invoiceList.FirstOrDefault().DepartmentName);
                }
                _isRefreshComplete = true;
            }
        }

        public override void RaiseCommandChanges()
        {
            SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private void AddValidationRules()
        {
            // The guard keeps the rule from being added twice; a null department fails validation
            // with "Select Department".
            if (!ValidationRules.ContainsKey(nameof(SelectedDepartmentItem)))
            {
                ValidationRules.Add(nameof(SelectedDepartmentItem), () =>
                {
                    if (SelectedDepartmentItem == null)
                    {
                        return "Select Department";
                    }
                    return null;
                });
            }
        }

        public async Task GetDepartmentList()
        {
            // Cancellation is ignored silently, any other failure shows an alert, and the busy
            // count is released in every case.
            var token = CreateCurrentCancelationToken();
            var deptFilter = new DepartmentFilter { IsValidAPInvoice = true };
            AddIsBusy();
            try
            {
                DepartmentList = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, false, token);
            }
            catch (OperationCanceledException)
            { }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.ERROR, "Could not load departments.");
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Save is enabled only after the user has changed the department since the last refresh or
        /// save.
        /// </summary>
        private bool CanSave()
        {
            return IsDirty;
        }

        private async void Save()
        {
            if (Validate())
            {
                if (_invoiceList.Any())
                {
                    await Task.WhenAll(new Task[] {
                        AsyncSave()
                    });
                }
            }
        }

        private async Task AsyncSave()
        {
            bool result = false;
            try
            {
                AddIsBusy();
                // Releases any earlier token before creating a new one for this request.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // Sends only invoices whose department differs from the chosen one: with
                // departments A, B and none, choosing A sends the B and unnamed invoices. When
                // nothing differs, no call is made and the save counts as a success.
                var _invoiceIds = _invoiceList.Where(i=> i.DepartmentName == null || !i.DepartmentName.Equals(SelectedDepartmentItem.Description)).Select(x => x.InvoiceHeaderId).ToList();
                if (_invoiceIds.Count() > 0)
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.ChangeInvoiceRouting(new ChangeInvoiceRoutingRequest
                    {
                        InvoiceHeaderIds = _invoiceIds,
                        DepartmentId = SelectedDepartmentItem.Identifier
                    }, token);
                }
                else
                {
                    result = true;
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Runs even on cancellation, so the dialog is closed and no longer dirty; a
                // cancelled call leaves result false and shows the error alert.
                ClearIsDirty();
                RemoveIsBusy();
                CloseAfterSave();
            }
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.INFO, "Changed routing successfully.");
                // The payload is a new, empty view model; listeners react to the CHANGED_ACCOUNTS
                // change type and the navigation context ID, or an empty string when there is no
                // context.
                Messenger.Default.Send(new EntityChangedMessage<NonPOInvoiceForApprovalViewModel>(new NonPOInvoiceForApprovalViewModel(), ChangeTypes.CHANGED_ACCOUNTS, NavigationContext != null ? NavigationContext.ID : string.Empty));
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.ERROR, "Could not change routing.");
            }
        }

        /// <summary>
        /// Closing is blocked while a load or save is in progress.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

                /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Drops the command, empties and releases the department and invoice lists and clears
            // the selection before the base cleanup.
            if (SaveCommand != null)
            {
                _saveCommand = null;
            }
            if(_departmentList!=null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }
            if(SelectedDepartmentItem!=null)
            {
                SelectedDepartmentItem = null;
            }
            if(_invoiceList!=null)
            {
                _invoiceList.Clear();
                _invoiceList = null;
            }
            base.Cleanup();
        }
    }
}
