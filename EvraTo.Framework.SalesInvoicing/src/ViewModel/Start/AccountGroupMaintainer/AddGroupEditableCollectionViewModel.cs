/*
 * Holds the editable grid of customer-group account mapping rows and keeps the grid's dirty flag
 * and command state in step with edits. The constructor wraps each incoming mapping in a row view
 * model. Create, delete and cancel then adjust the rows and the dirty flag through the base
 * collection's hooks. Each command refresh first runs the callback the owner supplied, so the
 * owner's own commands re-evaluate with the grid's.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.AccountGroupMaintainer
{
    public class AddGroupEditableCollectionViewModel : BaseEditableCollection<GetCustGroupAccMappingResponseViewModel>
    {
        private readonly Action _raiseCommandChange;
        private string _gcmId;
        private string _chhId;
        private string _coyId;
        /// <summary>
        /// Existing mappings become rows built with the given chh and coy ids and a true flag; a
        /// null or empty list leaves the grid empty.
        /// </summary>
        public AddGroupEditableCollectionViewModel(INavigationContext context, string gcmId, Action raiseCommandChange, string chhId, List<GetCustGroupAccMappingResponse> getCustGroupAccMappings, string coyId)
       : base(context)
        {
            _gcmId = gcmId;
            _raiseCommandChange = raiseCommandChange;
            _chhId = chhId;
            _coyId = coyId;

            if (getCustGroupAccMappings != null && getCustGroupAccMappings.Any())
            {
                this.AddRange(getCustGroupAccMappings.Select(x => new GetCustGroupAccMappingResponseViewModel(x, NavigationContext, chhId, true, coyId)));
            }
        }

        /// <summary>
        /// A null row never passes; otherwise the row's own Validate decides.
        /// </summary>
        protected override bool ValidateItem(GetCustGroupAccMappingResponseViewModel item, System.Collections.Generic.IDictionary<string, object> oldValues)
        {
            if (item == null)
                return false;

            return item.Validate();
        }

        public override System.Threading.Tasks.Task RefreshItems(System.Threading.CancellationToken token)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
            }, token);
        }

        /// <summary>
        /// Clears the selection and returns a fresh row that is not yet in the collection. The grid
        /// is marked dirty at once, so a newly added row makes the owner see unsaved changes.
        /// </summary>
        public override object Create()
        {
            SelectedItem = null;

            var result = new GetCustGroupAccMappingResponseViewModel(NavigationContext, _chhId, true, _coyId);

            if (!IsDirty)
                AddIsDirty();

            return result;
        }

        /// <summary>
        /// The row is validated before the base update, so its error state is current when the base
        /// logic runs.
        /// </summary>
        protected override void UpdateItem(GetCustGroupAccMappingResponseViewModel item)
        {
            if (item != null)
            {
                item.Validate();
            }

            base.UpdateItem(item);
        }

        /// <summary>
        /// The owner's callback runs before the base refresh; a null callback is skipped.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_raiseCommandChange != null)
                _raiseCommandChange();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The row's state is released and its dirty mark dropped before the base restores the old
        /// values.
        /// </summary>
        protected override void Cancel(GetCustGroupAccMappingResponseViewModel item, System.Collections.Generic.IDictionary<string, object> oldValues)
        {
            item.Cleanup();
            item.RemoveIsDirty();
            base.Cancel(item, oldValues);
        }

        /// <summary>
        /// Only acts when something is selected: marks the grid dirty, runs Cleanup on each
        /// selected row, then removes them all in one RemoveRange call.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if ((this.SelectedItems != null && this.SelectedItems.Any()))
            {
                if (!IsDirty)
                    AddIsDirty();

                foreach (var itm in SelectedItems)
                {
                    itm.Cleanup();
                }

                this.RemoveRange(SelectedItems);
            }
        }

        /// <summary>
        /// Deleting is blocked while busy or when nothing is selected.
        /// </summary>
        protected override bool CanDelete()
        {
            return !IsBusy && this.SelectedItems != null && SelectedItems.Any();
        }

        public override string GetDeleteConfirmationMessage()
        {
            return "Are you sure you want to remove selected item?";
        }
        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
