/*
 * Holds the editable list of default customer schedule rows for the add-customer dialog. The rows
 * come from the data passed to the constructor; this class never loads them itself. Selection
 * changes, command refreshes and deletions all call back into the owning dialog through
 * RaiseParentCommandChange, so the dialog can re-check whether saving is allowed. Cleanup drops
 * that callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Microsoft.Practices.ObjectBuilder2;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput
{
    public class AddCustDateEditableCollectionViewModel : BaseEditableCollection<FNHOBDefaultCustomersDetailsViewModel>
    {
        private List<Common.Model.Finance.FNHOBDefaultCustomersDetails> _existingScheduleDate;
        private string _coyId;
        /// <summary>
        /// Company ids from the caller's customer list, with blanks skipped; for example, customers
        /// with ids A, empty and B give [A, B].
        /// </summary>
        private List<string> _existingCustCmpIds;

        /// <summary>
        /// Callback from the owning dialog, invoked whenever command availability here may have
        /// changed.
        /// </summary>
        public Action RaiseParentCommandChange;

        /// <summary>
        /// A null existingCustomerList yields an empty id list. Each default schedule row is
        /// wrapped in a row view model, so a null or empty defaultScheduleDate leaves the
        /// collection empty.
        /// </summary>
        public AddCustDateEditableCollectionViewModel(INavigationContext context, string coyId, List<BillInputsSalesInvResponseViewModel> existingCustomerList, List<Common.Model.Finance.FNHOBDefaultCustomersDetails> defaultScheduleDate, Action raiseParentCommandChange) : base(context)
        {
            _coyId = coyId;
            RaiseParentCommandChange = raiseParentCommandChange;
            var customersList = new BillInputsSalesInvResponseViewModel(base.NavigationContext, true);
            _existingScheduleDate = defaultScheduleDate;

            _existingCustCmpIds = new List<string>();
            if (existingCustomerList != null)
            {
                foreach (var item in existingCustomerList)
                {
                    if (!string.IsNullOrEmpty(item.CustomerCompanyId))
                    {
                        _existingCustCmpIds.Add(item.CustomerCompanyId);
                    }
                }
            }

            var items = new List<FNHOBDefaultCustomersDetailsViewModel>();
            if (defaultScheduleDate != null && defaultScheduleDate.Any())
            {
                items.AddRange(defaultScheduleDate
                    .Select(x => new FNHOBDefaultCustomersDetailsViewModel(x, context, true)));
            }

            AddRange(items);
        }

        #region Helper Methods

        /// <summary>
        /// A null row fails; otherwise the row's own Validate decides.
        /// </summary>
        protected override bool ValidateItem(FNHOBDefaultCustomersDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }

        /// <summary>
        /// Completes without loading anything, so the rows stay exactly those supplied at
        /// construction.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.Run(() =>
            {
            }, token);
        }

        /// <summary>
        /// Clears the selection before handing back a blank row view model.
        /// </summary>
        public override object Create()
        {
            SelectedItem = null;
            var newItem = new FNHOBDefaultCustomersDetailsViewModel(NavigationContext, true);

            return newItem;
        }

        /// <summary>
        /// Validates the row so its state is current before the base update runs.
        /// </summary>
        protected override void UpdateItem(FNHOBDefaultCustomersDetailsViewModel item)
        {
            if (item != null)
            {
                // do item specific stuff
                item.Validate();
            }

            base.UpdateItem(item);
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
        }

        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Notifies the parent first so the dialog's Save command is re-evaluated along with this
        /// collection's own commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            RaiseParentCommandChange?.Invoke();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Releases the row and drops its dirty flag before the base restores the old values, so a
        /// cancelled edit no longer counts as a change.
        /// </summary>
        protected override void Cancel(FNHOBDefaultCustomersDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            item.Cleanup();
            item.RemoveIsDirty();

            base.Cancel(item, oldValues);
        }

        #endregion

        #region Commands

        #region DeleteCommand

        /// <summary>
        /// The collection's dirty flag is what records the removal as a pending change, while the
        /// removed rows' own flags are cleared. The parent callback runs even when nothing was
        /// selected.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                if (!IsDirty)
                {
                    AddIsDirty();
                }

                SelectedItems.ForEach(x => x.ClearIsDirty());

                RemoveRange(SelectedItems);
            }

            RaiseParentCommandChange();
        }

        protected override bool CanDelete()
        {
            return
                !IsBusy &&
                SelectedItems != null &&
                SelectedItems.Any();
        }

        public override string GetDeleteConfirmationMessage()
        {
            return "Are you sure you want to remove selected item?";
        }

        #endregion

        #endregion

        /// <summary>
        /// Drops the parent callback so this collection no longer calls into the dialog after
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (RaiseParentCommandChange != null)
            {
                RaiseParentCommandChange = null;
            }
            base.Cleanup();
        }
    }
}
