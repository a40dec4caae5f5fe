/*
 * Keeps the editable list of lookup detail view models for a dropdown-type attribute, creating one
 * view model per loaded record or per new row and wiring each row to the collection's handlers. A
 * property change on any row re-evaluates the delete command and invokes the callback given to the
 * constructor. A selection change on a row recomputes IsAllSelected, and setting IsAllSelected
 * pushes the value to every row that is not cancelled. Deleting flags the selected row as
 * cancelled, keeps it in a private list and removes it from the collection, and Cleanup later
 * detaches and cleans up those rows before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AttributeMaintainer
{
    public class AttributeDropdownDataTypeCollection : BaseEditableCollection<AttributeLookupDetailViewModel>
    {
        #region Fields
        public Action _raiseCommandChanges;
        private bool _isAllSelected;
        private RelayCommand _deleteDropdownDetailsCommand;
        #endregion
        #region Properties

        /// <summary>
        /// Rows removed by the delete command, kept so Cleanup can still detach and clean them up
        /// after they have left the collection.
        /// </summary>
        private List<AttributeLookupDetailViewModel> _deletedRecords { get; set; }

        public bool IsAllSelected
        {
            get => _isAllSelected;
            set
            {
                // Rows are updated only when the value really changes. The internal recompute
                // writes the field directly, so it never reaches this setter.
                if (Set(() => IsAllSelected, ref _isAllSelected, value))
                {
                    OnIsAllSelectedChanged();
                }
            }
        }
        #endregion

        public AttributeDropdownDataTypeCollection(Action raiseCommandChanges, INavigationContext context) : base(context)
        {
            _raiseCommandChanges = raiseCommandChanges;
            _deletedRecords = new List<AttributeLookupDetailViewModel>();
        }

        #region Commands

        public RelayCommand DeleteDropdownDetailsCommand => _deleteDropdownDetailsCommand ?? (_deleteDropdownDetailsCommand = new RelayCommand(DeleteDropdownDetails, CanDeleteDropdownDetails));

        #endregion

        #region Overrides
        protected override bool ValidateItem(AttributeLookupDetailViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }

        protected override void Cancel(AttributeLookupDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // Only an item that is not in the collection is cleaned up here. A cancelled edit of
            // an existing row leaves that row and its handlers in place.
            if (item != null && !this.Contains(item))
            {
                item.Cleanup();
            }
        }

        public override Task RefreshItems(CancellationToken token)
        {
            // Nothing is reloaded here; rows come only from SetDataOnLoad and Create.
            return Task.FromResult<object>(null);
        }

        public void SetDataOnLoad(List<CrewAttributeLookupDetail> dataSet)
        {
            if (dataSet != null && dataSet.Any())
            {
                AddRange(dataSet.Select(detail => CreateVm(detail)));
            }
        }
        #endregion

        public override object Create()
        {
            return CreateVm();
        }

        public bool CanDeleteDropdownDetails()
        {
            // Delete is blocked while an item is being edited. RaiseCommandChanges asks this again
            // after every row property change.
            return !IsInEditMode;
        }

        private void DeleteDropdownDetails()
        {
            if (SelectedItem != null)
            {
                // The row is flagged cancelled before removal, and its handlers stay attached
                // until Cleanup.
                SelectedItem.IsCancelled = true;
                _deletedRecords.Add(SelectedItem);
                Remove(SelectedItem);
            }
        }

        private void OnIsAllSelectedChanged()
        {
            (from item in this
             where !item.IsCancelled
             select item).ToList().ForEach(item => item.UpdateIsSelectedInternally(IsAllSelected));
        }

        #region Private Methods

        private AttributeLookupDetailViewModel CreateVm()
        {
            return CreateVm(null);
        }

        private AttributeLookupDetailViewModel CreateVm(CrewAttributeLookupDetail dropdownDetail)
        {
            AttributeLookupDetailViewModel item = null;
            if (dropdownDetail != null)
            {
                item = new AttributeLookupDetailViewModel(dropdownDetail, NavigationContext);
            }
            else
            {
                item = new AttributeLookupDetailViewModel(NavigationContext, true);
            }
            item.SetStartMarkDirty();
            item.PropertyChanged += OnItemPropertyChanged;
            item.IsSelectedChanged += OnItemIsSelectedChanged;
            item.AttributeNameValidating += OnItemAttributeNameValidating;
            return item;
        }

        private bool OnItemAttributeNameValidating(AttributeLookupDetailViewModel selectedItem)
        {
            bool isValid = true;
            // When there are no active rows, any name passes.
            if (selectedItem != null && this.Any(item => !item.IsCancelled))
            {
                // Uses static Equals, so two null descriptions count as duplicates. For example,
                // if another active row already has "Red", a second "Red" fails, but a cancelled
                // "Red" does not count.
                isValid = !this.Any(item => !Equals(item, selectedItem) && !item.IsCancelled && Equals(item.AttributeLookupDesc, selectedItem.AttributeLookupDesc));
            }

            return isValid;
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        protected override void RaiseCommandChanges()
        {
            _deleteDropdownDetailsCommand?.RaiseCanExecuteChanged();
            _raiseCommandChanges?.Invoke();
        }

        private void OnItemIsSelectedChanged(object sender, EventArgs e)
        {
            UpdateIsAllSelectedInternally();
        }

        private void UpdateIsAllSelectedInternally()
        {
            // Writes the field instead of the property so that OnIsAllSelectedChanged does not
            // push the value back onto the rows. Three active rows with two selected gives false,
            // and no active rows also gives false.
            _isAllSelected = this.Any(item => !item.IsCancelled) ? this.Where(item => !item.IsCancelled).All(item => item.IsSelected) : false;
            
            RaisePropertyChanged(() => IsAllSelected);
        }

        private void DetachEventsFromItem(AttributeLookupDetailViewModel item)
        {
            item.PropertyChanged -= OnItemPropertyChanged;
        }

        public override void Cleanup()
        {
            _deleteDropdownDetailsCommand = null;
            _raiseCommandChanges = null;

            // A ToList copy is taken before the handlers are detached. Only PropertyChanged is
            // unhooked; the selection and validation handlers remain.
            this.ToList().ForEach(item => DetachEventsFromItem(item));

            if (_deletedRecords != null)
            {
                _deletedRecords.ForEach(item =>
                {
                    DetachEventsFromItem(item);
                    item.Cleanup();
                });

                _deletedRecords.Clear();
            }

            base.Cleanup();
        }

        #endregion
    }
}
