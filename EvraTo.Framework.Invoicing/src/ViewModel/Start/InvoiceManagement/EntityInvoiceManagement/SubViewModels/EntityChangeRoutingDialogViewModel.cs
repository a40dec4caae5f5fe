/*
 * Drives a dialog that moves one or more entity invoices to a different department. Refresh takes
 * the invoice list as its parameter, sets the title, loads the department lookups and preselects a
 * department when all invoices share one. Only after that does a department change mark the dialog
 * dirty. Save is enabled only while dirty, checks that a department is chosen, then sends the IDs
 * of invoices not already in that department to the accounts service. Once past validation, the
 * dialog closes, and on success it broadcasts an update message.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement.SubViewModels
{
    public class EntityChangeRoutingDialogViewModel : BaseNavigationViewModel
    {
        #region Member Variables

        private List<global::EvraTo.DataServices.Shared.Contracts.Common.Lookup> _departmentList;
        private global::EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedDepartmentItem;
        private List<EntityCostApprovalDetailsResult> _invoiceList;
        /// <summary>
        /// Stays false until Refresh finishes, so the preselection made while loading is not
        /// counted as an edit and does not enable Save.
        /// </summary>
        private bool _isRefreshComplete;
        private RelayCommand _saveCommand;

        #endregion

        #region Public Properties

        public List<global::EvraTo.DataServices.Shared.Contracts.Common.Lookup> DepartmentList
        {
            get => _departmentList;
            set => Set(() => DepartmentList, ref _departmentList, value);
        }


        public global::EvraTo.DataServices.Shared.Contracts.Common.Lookup SelectedDepartmentItem
        {
            get => _selectedDepartmentItem;
            set
            {
                // Set returns true only when the value changed, so picking the same department
                // again neither dirties the dialog nor re-evaluates SaveCommand.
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

        /// <summary>
        /// Commands
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #endregion

        #region Initialization

        public EntityChangeRoutingDialogViewModel()
            : base(title: "Change Routing", description: "Change Routing", icon: null)
        {
            // Registers the department rule once; Save calls Validate, which checks it.
            AddValidationRules();
        }
        #endregion

        #region Load Data


        protected override async void Refresh(object parameter)
        {
            _invoiceList = parameter as List<EntityCostApprovalDetailsResult>;

            // A null or empty parameter leaves no departments loaded and _isRefreshComplete false,
            // so later selections never enable Save.
            if (_invoiceList != null && _invoiceList.Any())
            {
                // One invoice gives a title such as "Change Routing - INV1 (AC1)"; two or more
                // give "Change Routing - Multi".
                Title = _invoiceList.Count() == 1 ? "Change Routing - " + _invoiceList.FirstOrDefault().InvoiceNumber + " (" + _invoiceList.FirstOrDefault().AccountingCompanyId + ")" : "Change Routing - Multi";

                await Task.WhenAll(GetDepartmentList());

                // Preselects only when every invoice has the same department name. Find matches on
                // Description and yields null when nothing matches or the list failed to load,
                // which leaves the validation rule failing.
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

        #endregion

        #region Local Method

        private void AddValidationRules()
        {
            if (!ValidationRules.ContainsKey(nameof(SelectedDepartmentItem)))
            {
                ValidationRules.Add(nameof(SelectedDepartmentItem), () =>
                {
                    if (SelectedDepartmentItem == null)
                    {
                        return $"Select Department";
                    }

                    return null;
                });
            }
        }

        public async Task GetDepartmentList()
        {
            // A cancellation is swallowed silently, other failures show an alert, and the busy
            // count is released in every case.
            var token = CreateCurrentCancelationToken();

            DepartmentFilter deptFilter = new DepartmentFilter { IsValidAPInvoice = true };
            AddIsBusy();

            try
            {
                DepartmentList = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, false, token);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Could not load departments.");
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Dirty is set only by a department change after Refresh and cleared after each save.
        /// </summary>
        private bool CanSave() => IsDirty;

        private async void Save()
        {
            if (Validate())
            {
                if (_invoiceList.Any())
                {
                    await Task.WhenAll(AsyncSave());
                }
            }
        }

        private async Task AsyncSave()
        {
            var result = false;


            try
            {
                AddIsBusy();
                // Replaces the current cancellation token with a fresh one for the save call.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // Invoices already in the chosen department are skipped, and a null department
                // name counts as different. Example: names A, B and null with B chosen send the
                // first and third IDs.
                List<string> _invoiceIds = _invoiceList.Where(i => i.DepartmentName == null || !i.DepartmentName.Equals(SelectedDepartmentItem.Description)).Select(x => x.InvoiceHeaderId).ToList();
                if (_invoiceIds.Count() > 0)
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.ChangeInvoiceRoutingForEntity(new global::EvraTo.Framework.Common.Model.Finance.ChangeInvoiceRoutingForEntityRequest()
                    {
                        InvoiceHeaderIds = _invoiceIds,
                        DepartmentId = SelectedDepartmentItem.Identifier,

                    }, token);
                }
                else
                {
                    // When every invoice is already in the chosen department, no call is made and
                    // the save counts as a success.
                    result = true;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // These run even when the call is cancelled, so the dialog closes either way. A
                // cancelled save leaves result false and reaches the error alert.
                ClearIsDirty();
                RemoveIsBusy();
                CloseAfterSave();
            }
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, $"Changed routing successfully.");
                // The message carries a new, empty view model, type Updated, and the navigation
                // context ID, or an empty string when there is no context.
                Messenger.Default.Send(new EntityChangedMessage<EntityNonPOInvoiceForApprovalViewModel>(new EntityNonPOInvoiceForApprovalViewModel(),
                    ChangeTypes.Updated, NavigationContext != null ? NavigationContext.ID : string.Empty));
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Could not change routing.");
            }
        }

        #endregion

        #region BaseViewModel  overrides

        /// <summary>
        /// Closing is blocked while a load or save holds the busy flag.
        /// </summary>
        public override bool CanClose() => !IsBusy;

        public override void Cleanup()
        {
            if (SaveCommand != null)
            {
                _saveCommand = null;
            }

            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }

            // Goes through the property setter, so change notification is raised.
            if (SelectedDepartmentItem != null)
            {
                SelectedDepartmentItem = null;
            }

            if (_invoiceList != null)
            {
                _invoiceList.Clear();
                _invoiceList = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
