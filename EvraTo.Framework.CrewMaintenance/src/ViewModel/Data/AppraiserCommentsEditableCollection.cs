/*
 * Keeps the editable list of appraisal comment headers, each carrying its own filled-by
 * multi-select list. The constructor copies the supplied options once into a template, and Create
 * clones that template into each new header and hooks the header's events back here. Property
 * changes, deletes and command refreshes all call the owner's callback. Deletion only flags an
 * item, and the duplicate-category check skips flagged items. Cleanup detaches handlers from items
 * still in the collection, then releases the template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class AppraiserCommentsEditableCollection : BaseEditableCollection<AppraisalCommentsHeadersResponseViewModel>
    {
        /// <summary>
        /// Owner's callback, invoked on every item property change and command refresh; it is null
        /// after Cleanup, so each call site checks it first.
        /// </summary>
        private Action _raiseCommandChange;
        #region Overrides of BaseEditableCollection<AppraisalCommentsHeadersResponseViewModel>

        /// <summary>
        /// Template of filled-by options with nothing selected; it stays null when the constructor
        /// gets a null or empty list, and then Create gives new headers a null FilledByList.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<EvraTo.DataServices.Shared.Contracts.Common.Lookup>>> _filledByList;
        public AppraiserCommentsEditableCollection(INavigationContext context,
                                               List<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<EvraTo.DataServices.Shared.Contracts.Common.Lookup>>> filledBy, Action raiseCommandChange) : base(context)
        {
            _raiseCommandChange = raiseCommandChange;

            if (filledBy != null && filledBy.Any())
            {
                _filledByList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<EvraTo.DataServices.Shared.Contracts.Common.Lookup>>>(NavigationContext,
                filledBy.Select(x => new MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<EvraTo.DataServices.Shared.Contracts.Common.Lookup>>()
                {
                    Entity = new MultiSelectDropdownWrapper<EvraTo.DataServices.Shared.Contracts.Common.Lookup>(NavigationContext) { Item = x.Entity.Item },
                    IsSelected = false
                }));
            }
        }

        //Not Required
        public override Task RefreshItems(CancellationToken token)
        {
            // Returns an already completed task, so a refresh neither loads nor changes any items.
            return Task.FromResult<AppraiserCommentsViewModel>(null);
        }

        protected override void RaiseCommandChanges()
        {
            if (_raiseCommandChange != null)
            {
                _raiseCommandChange();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Returns new Item for Appraisal Comments Header
        /// </summary>
        /// <returns></returns>
        public override object Create()
        {
            // The filled-by list is built afresh from the template for each header, so ticking an
            // option in one header does not change another header or the template.
            var item = new AppraisalCommentsHeadersResponseViewModel(NavigationContext, isDirty: false)
            {
                FilledByList = _filledByList == null ? null : new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<EvraTo.DataServices.Shared.Contracts.Common.Lookup>>>(NavigationContext,
                _filledByList.Select(x => new MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<EvraTo.DataServices.Shared.Contracts.Common.Lookup>>()
                    {
                        Entity = new MultiSelectDropdownWrapper<EvraTo.DataServices.Shared.Contracts.Common.Lookup>(NavigationContext) { Item = x.Entity.Item}
                    })),
                IsCrewMaintainer = true
            };
            if (item.FilledByList != null)
            {
                // Clears the wrapper-level IsSelected on every copied option so a new header
                // starts with no filled-by choice.
                item.FilledByList.ToList().ForEach(x => x.Entity.IsSelected = false);
            }
            // Attaching here pairs with the detach in Cleanup, which only reaches items that ended
            // up in the collection.
            AttachEvents(item);
            item.SetStartMarkDirty();
            return item;
        }

        protected override bool ValidateItem(AppraisalCommentsHeadersResponseViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }

        protected override void Cancel(AppraisalCommentsHeadersResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // Only an item that never joined the collection, such as a new one being cancelled, is
            // cleaned up; existing items are left as they were.
            if (item != null && !this.Contains(item))
            {
                item.Cleanup();
            }
        }

        protected override bool CanDelete()
        {
            return this.SelectedItem != null && this.SelectedItem.Entity != null;
        }

        protected override void ExecuteDelete()
        {
            // Deletes softly: the item stays in the collection with IsDeleted set, and the
            // duplicate check ignores it from then on.
            this.SelectedItem.IsDeleted = true;
            this.SelectedItem = null;
            RaiseCommandChanges();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
        {
            if (_raiseCommandChange != null)
            {
                _raiseCommandChange();
            }
        }

        public void AttachEvents(AppraisalCommentsHeadersResponseViewModel entity)
        {
            entity.PropertyChanged += OnPropertyChanged;
            entity.CheckForDuplicateCategory += OnCheckForDuplicateCategory;
        }

        public void DettachEvents(AppraisalCommentsHeadersResponseViewModel entity)
        {
            entity.PropertyChanged -= OnPropertyChanged;
            entity.CheckForDuplicateCategory -= OnCheckForDuplicateCategory;
        }
      
        private bool OnCheckForDuplicateCategory(AppraisalCommentsHeadersResponseViewModel entity)
        {
           // True when some non-deleted item with a different ID shares the entity's CategoryId; a
           // null entity gives false. Example: A (ID 1, category 5) is live and B (ID 2, category
           // 5) is deleted; checking C (ID 3, category 5) matches A and returns true, and with A
           // deleted too it returns false.
           return entity != null && this.Any(y => !y.IsDeleted.GetValueOrDefault()) && this.Where(y => !y.IsDeleted.GetValueOrDefault()).Any(x => !Equals(x.ID, entity.ID) && Equals(entity.CategoryId, x.CategoryId));
        }
        #endregion
        public override void Cleanup()
        {
            this.ToList().ForEach(entity => DettachEvents(entity));
            _raiseCommandChange = null;

            if (_filledByList != null)
            {
                _filledByList.Cleanup();
                _filledByList = null;
            }

            base.Cleanup();
        }
    }
}
