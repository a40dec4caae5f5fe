/*
 * Runs the dialog that sets each customer's default day of the month for scheduled billing under
 * one supplier company. RefreshAsync reads the company id, a refresh callback and the customer
 * list from its parameter. It then loads the stored schedule rows, keeps them as the baseline in
 * _existingScheduleDate, and builds the editable collection from copies of them, passing
 * RaiseCommandChanges so collection changes re-check SaveCommand. Save rejects duplicate customers
 * and sends only changed rows, plus removed rows flagged for deletion. On success it alerts, runs
 * the refresh callback, messages the logs tab and closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput
{
    public class AddCustGenerateBillingDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Customer list from the CustomerList parameter entry, handed to the collection, which
        /// keeps only the non-empty company ids.
        /// </summary>
        private List<BillInputsSalesInvResponseViewModel> _existingCustCmpIds { get; set; }
        public AddCustDateEditableCollectionViewModel CustomerScheduleDateList
        {
            get { return _customerScheduleDateList; }
            set { Set(() => CustomerScheduleDateList, ref _customerScheduleDateList, value); }
        }
        /// <summary>
        /// Stored rows from the last load, which Save uses as the baseline for finding unchanged
        /// and removed rows.
        /// </summary>
        private List<Common.Model.Finance.FNHOBDefaultCustomersDetails> _existingScheduleDate { get; set; }
        /// <summary>
        /// Callback from the caller, run after a successful save.
        /// </summary>
        private Action _refreshList { get; set; }
        private string _coyId { get; set; }
        private AddCustDateEditableCollectionViewModel _customerScheduleDateList;
        private bool _isFilterSortingAllowed;

        public bool IsFilterSortingAllowed
        {
            get { return _isFilterSortingAllowed; }
            set { Set(() => IsFilterSortingAllowed, ref _isFilterSortingAllowed, value); }
        }

        /// <summary>
        /// Created on first use; enabled only while the navigation context is dirty.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(ExecuteSave, CanSave)); }
        }

        public AddCustGenerateBillingDialogViewModel() : base("Add Default Customer - {0}", "Add Default Customer - {0}", null)
        {
        }

        #region helper methods
        /// <summary>
        /// Re-queries CanSave; the collection calls this through its parent callback.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region command methods

        #region edit item
        private RelayCommand _saveCommand = null;

        private bool CanSave()
        {
            return
                NavigationContext != null &&
                NavigationContext.IsDirty;
        }

        /// <summary>
        /// Starts the asynchronous save without awaiting it; the busy state and result alerts are
        /// handled inside Save.
        /// </summary>
        private void ExecuteSave()
        {
            if (CanSave())
            {
                var dd = Save();
            }
        }

        #endregion
        #endregion

        #region backend util
        private async Task Save()
        {
            AddIsBusy();

            // Counts distinct (company id, coy id) pairs, and anonymous types compare by value.
            // Three rows, two of them for the same customer, give 2, which differs from 3 and
            // stops the save.
            var itemCounts = CustomerScheduleDateList
                .Select(x => new
                {
                    x.CustomerCompanyId,
                    x.CustomerCoyId
                })
                .Distinct()
                .Count();

            if (itemCounts != CustomerScheduleDateList.Count)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "The same customer has been added more than once. Please remove the duplicate entry.");
                RemoveIsBusy();
                return;
            }

            bool response = false;

            try
            {
                // Schedule days are clamped against the length of the current month.
                DateTime today = DateTime.Now.Date;
                int targetYear = today.Year;
                int targetMonth = today.Month;

                List<Common.Model.Finance.FNHOBDefaultCustomersDetails> request = new List<Common.Model.Finance.FNHOBDefaultCustomersDetails>();

                // Only edited rows are considered. A missing day defaults to 1, and a day past the
                // month's end is cut down, so 31 in a 30-day month becomes 30.
                foreach (var x in CustomerScheduleDateList.Where(x => x.IsDirty))
                {
                    int daysInMonth = DateTime.DaysInMonth(targetYear, targetMonth);
                    int dayValue = x.ScheduleDayOfMonth ?? 1;
                    sbyte finalDay = (sbyte)Math.Min(dayValue, daysInMonth);

                    // Finds a stored row with the same customer, supplier and entered day. The row
                    // is skipped only if the clamped day equals the stored day, so a stored 31
                    // reached in a 30-day month is resent as 30.
                    var existing = _existingScheduleDate.FirstOrDefault(e =>
                        e.CustomerCompanyId == x.CustomerCompanyId &&
                        e.CustomerCoyId == x.CustomerCoyId &&
                        e.SupplierCoyId == _coyId &&
                        e.ScheduleDayOfMonth == x.ScheduleDayOfMonth);

                    if (existing != null && existing.ScheduleDayOfMonth == finalDay)
                    {
                        continue;
                    }

                    request.Add(new Common.Model.Finance.FNHOBDefaultCustomersDetails
                    {
                        CustomerCompanyId = x.CustomerCompanyId,
                        CustomerCoyId = x.CustomerCoyId,
                        SupplierCoyId = _coyId,
                        ScheduleDayOfMonth = finalDay,
                    });
                }

                // A stored row whose customer and supplier no longer appear in the list was
                // removed by the user, so it is sent back flagged for deletion.
                if (_existingScheduleDate != null)
                {
                    foreach (var item in _existingScheduleDate)
                    {
                        bool existsInUserList = CustomerScheduleDateList.Any(x =>
                            x.CustomerCompanyId == item.CustomerCompanyId &&
                            x.CustomerCoyId == item.CustomerCoyId &&
                            x.SupplierCoyId == item.SupplierCoyId);

                        if (!existsInUserList)
                        {
                            item.IsForDelete = true; 
                            request.Add(item);
                        }
                    }
                }

                // With nothing to send, the save counts as successful without calling the service.
                if (request.Count == 0)
                {
                    response = true;
                }
                else
                {
                    response = await VMService.DataService.AccountsServiceCoreAPI.SaveGenerateBillingInvScheduleDate(request, base.GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
                // A cancelled save ends without any alert; the finally block still clears the busy
                // state.
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            // On failure the dialog stays open with its edits intact.
            if (response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Customer updated successfully.");

                _refreshList?.Invoke();

                Messenger.Default.Send(true, "RefreshLogsTab");
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Unable to add Customer.");
            }
        }

      
        #endregion

        /// <summary>
        /// Expects a dictionary with optional CoyId, RefreshList and CustomerList entries. A null
        /// parameter skips loading and goes straight to the base refresh. Filtering and sorting
        /// stay off until the load returns rows.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                IsFilterSortingAllowed = false;
                var dr = parameter as Dictionary<string, object>;
                if (dr.ContainsKey("CoyId"))
                {
                    _coyId = dr["CoyId"] as string;
                }
                if (dr.ContainsKey("RefreshList"))
                {
                    _refreshList = (Action)dr["RefreshList"];
                }
                if (dr.ContainsKey("CustomerList"))
                {
                    _existingCustCmpIds = dr["CustomerList"] as List<BillInputsSalesInvResponseViewModel>;
                }
                Title = string.Format("Add Default Customer - {0}", _coyId);

                // Loading also sets _existingScheduleDate, which must happen before the collection
                // is built so Save has its baseline.
                var consolidatedList = await GetHOBDefaultCustomerDetails();

                // The rows are copied into new model objects, so edits in the collection do not
                // alter the baseline rows Save compares against.
                CustomerScheduleDateList = new AddCustDateEditableCollectionViewModel(NavigationContext, _coyId, _existingCustCmpIds, consolidatedList.Select(x => new Common.Model.Finance.FNHOBDefaultCustomersDetails
                {
                    CustomerCompanyId = x.CustomerCompanyId,
                    CustomerCompanyName = x.CustomerCompanyName,
                    CustomerCoyId = x.CustomerCoyId,
                    IsForDelete = x.IsForDelete,
                    ScheduleDayOfMonth = x.ScheduleDayOfMonth,
                    SupplierCoyId = x.SupplierCoyId
                }).ToList(), RaiseCommandChanges);

                dr = null;
                consolidatedList = null;
            }

            base.Refresh(parameter);
        }
        /// <summary>
        /// Releases the earlier token and takes a fresh one for this request. A cancelled call
        /// leaves the empty list, and a null service result is stored as empty, so the baseline is
        /// never null afterwards. Filtering and sorting are enabled only when rows came back.
        /// </summary>
        public async Task<List<Common.Model.Finance.FNHOBDefaultCustomersDetails>> GetHOBDefaultCustomerDetails()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            var customersDetails = new List<Common.Model.Finance.FNHOBDefaultCustomersDetails>();

            AddIsBusy();
            try
            {

                customersDetails = await VMService.DataService.AccountsServiceCoreAPI.GetHOBDefaultScheduleDateForCust(_coyId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            _existingScheduleDate = customersDetails ?? new List<Common.Model.Finance.FNHOBDefaultCustomersDetails>();

            if (customersDetails != null && customersDetails.Any())
            {
                IsFilterSortingAllowed = true;
                return customersDetails;
            }

            return new List<Common.Model.Finance.FNHOBDefaultCustomersDetails>();
        }

        #region helper methods

        /// <summary>
        /// After closing, clears dirty flags on the collection, this context and its parent, so no
        /// unsaved-change state remains once the dialog is gone.
        /// </summary>
        public override void Close()
        {
            base.Close();
            CustomerScheduleDateList?.ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                NavigationContext.ParentNavigationContext?.ClearIsDirty();
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Cleans up the child collection, which drops its callback into this dialog, then releases
        /// the command and the refresh callback.
        /// </summary>
        public override void Cleanup()
        {
            if (CustomerScheduleDateList != null)
            {
                CustomerScheduleDateList.Cleanup();
                CustomerScheduleDateList = null;
            }

            _saveCommand = null;

            _isFilterSortingAllowed = false;
            _refreshList = null;

            base.Cleanup();
        }

        #endregion
    }
}
