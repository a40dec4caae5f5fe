/*
 * Keeps an editable grid of company detail rows seeded from a supplied list, and checks each row
 * through its own Validate method. Creating, editing, deleting and refreshing commands all invoke
 * an optional callback so the owner can refresh its own commands. On delete, rows that have a
 * cmpId are flagged isDeleted and kept in DeletedItem, while rows without one are simply dropped.
 * Cleanup nulls both the deleted list and the callback, so it should come last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.MapLegalEntity
{
    public class AddCustCompanyEditableCollectionViewModel : BaseEditableCollection<CoyLegalCompanyDetailsResponseViewModel>
    {
        #region Fields

        private Action _onItemChanged;
        private string _coyId;
        private bool _isForAddView;
        /// <summary>
        /// When the caller passes a list, this is that same instance rather than a copy; otherwise
        /// it is a new empty list.
        /// </summary>
        private List<CoyLegalCompanyDetailsResponseViewModel> _customerList;
        /// <summary>
        /// Collects removed rows that already had a cmpId; it is null after Cleanup.
        /// </summary>
        private List<CoyLegalCompanyDetailsResponseViewModel> _deletedItem;

        #endregion

        #region Properties
        public List<CoyLegalCompanyDetailsResponseViewModel> CustomerList { get => _customerList; set => Set(() => CustomerList, ref _customerList, value); }
        public List<CoyLegalCompanyDetailsResponseViewModel> DeletedItem { get => _deletedItem; set => Set(() => DeletedItem, ref _deletedItem, value); }

        #endregion

        #region Constructor

        public AddCustCompanyEditableCollectionViewModel(
            Common.Services.INavigationContext context, string coyId,
            List<CoyLegalCompanyDetailsResponseViewModel> customerList, bool isForAddView = false, Action RaiseCommandChanges = null) : base(context)
        {
            _coyId = coyId;
            _customerList = customerList;
            // A null list becomes an empty one, so AddRange and later reads of CustomerList never
            // meet null.
            _customerList = customerList ?? new List<CoyLegalCompanyDetailsResponseViewModel>();
            AddRange(_customerList);
            _isForAddView = isForAddView;
            _onItemChanged = RaiseCommandChanges;
            _deletedItem= new List<CoyLegalCompanyDetailsResponseViewModel>();
        }

        #endregion

        #region Methods

        protected override bool ValidateItem(CoyLegalCompanyDetailsResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // A null row counts as invalid rather than throwing.
            if (item != null)
                return item.Validate();

            return false;
        }

        public override Task RefreshItems(CancellationToken token)
        {
            // Nothing is reloaded: the grid holds only what the constructor supplied plus later
            // edits.
            return Task.Run(() => { }, token);
        }

        public override object Create()
        {
            // Clears the selection and marks the grid dirty, then fires the callback, even though
            // the new row is only returned here.
            SelectedItem = null;
            var newItem = new CoyLegalCompanyDetailsResponseViewModel(NavigationContext, false);

            if (!IsDirty)
                AddIsDirty();

            _onItemChanged?.Invoke();
            return newItem;
        }

        protected override void UpdateItem(CoyLegalCompanyDetailsResponseViewModel item)
        {
            if (item != null)
                item.Validate();

            _onItemChanged?.Invoke();

            base.UpdateItem(item);
        }

        protected override void RaiseCommandChanges()
        {
            _onItemChanged?.Invoke();
            base.RaiseCommandChanges();
        }

        protected override void Cancel(CoyLegalCompanyDetailsResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // The row's state and dirty flag are reset before the base class restores its old
            // values.
            item.Cleanup();

            item.RemoveIsDirty();

            base.Cancel(item, oldValues);
        }

        protected override void ExecuteDelete()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                if (!IsDirty)
                    AddIsDirty();

                //set isDeleted true for original record
                SelectedItems.Where(x => !string.IsNullOrEmpty(x.cmpId)).ToList().ForEach(x => x.isDeleted = true);

                //Get deleted record
                List<CoyLegalCompanyDetailsResponseViewModel> deletedRecords = SelectedItems.Where(x => x.isDeleted).ToList();

                // For example, selecting three rows, two with a cmpId and one new, flags the two
                // and adds both here, while all three leave the grid.
                if (deletedRecords != null && deletedRecords.Any())
                    DeletedItem.AddRange(deletedRecords);

                RemoveRange(SelectedItems);
            }
            // Fires even when nothing was selected.
            _onItemChanged?.Invoke();
        }

        protected override bool CanDelete()
        {
            return !IsBusy && SelectedItems != null && SelectedItems.Any();
        }

        public override string GetDeleteConfirmationMessage()
        {
            return "Are you sure you want to remove selected item?";
        }

        public override void Cleanup()
        {
            // The null check keeps a second Cleanup from failing.
            if (_deletedItem != null)
            {
                _deletedItem.Clear();
                _deletedItem = null;
            }
            _onItemChanged = null;
            base.Cleanup();
        }
        #endregion

    }
}
