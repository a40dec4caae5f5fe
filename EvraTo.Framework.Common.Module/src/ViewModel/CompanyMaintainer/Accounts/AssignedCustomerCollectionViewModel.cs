/*
 * Loads the customers assigned to one company as editable rows, keeps track of deleted rows, and
 * checks the rows for errors and duplicates. The constructor stores the company id and calls
 * Refresh. RefreshItems fetches the records, wraps each one in a detail view model, selects the
 * first row and subscribes to every row's PropertyChanged. Row edits and command refreshes are
 * passed to the owner through the two public Action fields. Deleted rows are flagged and held in a
 * list until Cleanup disposes of them and clears both callbacks.
 */
using GalaSoft.MvvmLight;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    public partial class AssignedCustomerCollectionViewModel : BaseEditableCollection<AssignedCustomersDetailsViewModel>
    {        
        private string _companyId;
        /// <summary>
        /// Rows removed by ExecuteDelete, kept with IsDeleted set; Cleanup disposes of them.
        /// </summary>
        private List<AssignedCustomersDetailsViewModel> _deletedRecords;
        /// <summary>
        /// Called first on every RaiseCommandChanges, so the owner can refresh its own commands.
        /// </summary>
        public Action RaiseExternalCommandChanges;
        public Action RaisePropertyChanged;

        public AssignedCustomerCollectionViewModel(INavigationContext context, string companyId) 
            : base(context)
        {
            _deletedRecords = new List<AssignedCustomersDetailsViewModel>();
            _companyId = companyId;
            Refresh();
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            await GetAssignedCustomerDetailsAsyc(token);
            // Selects the first loaded row, or null when the company has no assigned customers.
            SelectedItem = Items.FirstOrDefault();

            // Subscribes every row present after loading, so any edit on a row reaches the owner
            // through RaisePropertyChanged.
            Items.ForEach(x => x.PropertyChanged += X_PropertyChanged);
        }

        protected override void RaiseCommandChanges()
        {
            RaiseExternalCommandChanges?.Invoke();
            RaisePropertyChanged?.Invoke();
            base.RaiseCommandChanges();
        }

        protected override void Cancel(AssignedCustomersDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // Cleans up only a row that is not in the collection, such as a newly created row
            // whose add was cancelled; a row already in the list is left as it is.
            if (item != null && !Contains(item))
            {
                item.Cleanup();
            }
        }

        public override object Create()
        {
           var item = new AssignedCustomersDetailsViewModel(NavigationContext, false);

            // A new row is marked initialised before dirty tracking starts, the same order used
            // for loaded rows.
            item.SetIsInitialised(true);
            item.SetStartMarkDirty();

            return item;
        }

        protected override bool CanDelete()
        {
            return SelectedItem != null;
        }

        protected override void ExecuteDelete()
        {
            if(SelectedItem != null)
            {
                // The flag is set before removal, so the row in _deletedRecords still reports that
                // it was deleted.
                SelectedItem.IsDeleted = true;
                _deletedRecords.Add(SelectedItem);

                Remove(SelectedItem);

                if (Items != null && Items.Any())
                {
                    // Picks the first remaining row that is not deleted; when no rows remain, this
                    // step is skipped.
                    SelectedItem = Items.FirstOrDefault(x => x.IsDeleted == false);
                }
                RaiseCommandChanges();
            }           
        }

        private async Task GetAssignedCustomerDetailsAsyc(CancellationToken token)
        {
            List<AssignedCustomersDetails> result = null;

            try
            {
                result = await VMService.DataService.ShipsureMaintainerService.GetAssignedCustomerDetailsByCompanyId(_companyId);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs after success, cancellation or any other exception; cancellation is
                // swallowed, so result stays null and no rows are added.
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                AddRange(result.Select(x => new AssignedCustomersDetailsViewModel(x, NavigationContext, false)));

                // Applies to every row in Items after the new rows are added, not only to the rows
                // just loaded.
                Items.ForEach(x => x.SetIsInitialised(true));
                Items.ForEach(x => x.SetStartMarkDirty());
            }

        }

        protected override bool ValidateItem(AssignedCustomersDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            if (item.Validate())
            {
                // A duplicate is another row with a different ID but the same CoyId and AccountId,
                // e.g. IDs 1 and 2 both with CoyId "A" and AccountId "X", which shows the alert
                // and fails.
                var exists = Items.Any(c => item.ID != c.ID && c.CoyId == item.CoyId && c.AccountId == item.AccountId);

                if (exists)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Assigned customer is already added.");
                    return false;
                }
                else
                    return true;
            }
            else
                return false;
        }

        public bool ValidateList()
        {
            List<bool> validate = new List<bool>();

            // When only one row exists, it is forced to be the default before validation.
            if(Items.Count == 1)
            {
                Items.ForEach(x => x.IsDefault = true);
            }
            
            // Validate runs on every row, with no early stop, before the results are combined.
            foreach (var item in Items)
            {
                validate.Add(item.Validate());
            }

            var status = validate.All(x => x == true);
            return status;

        }

        private void X_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged?.Invoke();
        }

        public override void Cleanup()
        {
            if (RaiseExternalCommandChanges != null)
                RaiseExternalCommandChanges = null;

            if (RaisePropertyChanged != null)
                RaisePropertyChanged = null;

            // Deleted rows are cleaned up once and the list is set to null, so a second Cleanup
            // skips this block.
            if (_deletedRecords != null )
            {
                _deletedRecords.ForEach(item =>
                {
                    item.Cleanup();

                });
                _deletedRecords.Clear();
                _deletedRecords = null;
            }
            base.Cleanup();
        }
    }
}
