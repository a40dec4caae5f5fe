using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Command;
using EvraTo.Framework.Common.Model.Menu;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Maintainer;
using System.Data;
using System.ComponentModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    /// <summary>
    /// Editable grid of the values that make up one answer scale. Saved values are soft-deleted by
    /// clearing IsActive, unsaved ones are removed outright, and only active values take part in
    /// the duplicate checks and the count.
    /// </summary>
    public class AppraisalAnswerListEditableCollection : BaseEditableCollection<AppraisalAnswerListLibraryViewModel>
    {
        #region Delegates

        /// <summary>
        /// Delegate definition
        /// </summary>
        public Action ExternalChanges;

        #endregion

        /// <summary>
        /// Local storage for the answer list values
        /// </summary>
        private List<AppraisalAnswerListLibrary> _appraisalAnswerListValues;

        /// <summary>
        /// Local storage for the colour list
        /// </summary>
        private List<Lookup> _colorList;

        /// <summary>
        /// Local storage for the active list value count
        /// </summary>
        private int _listValuesCount;

        /// <summary>
        /// Public accessor for the active list value count
        /// </summary>
        public int ListValuesCount
        {
            // Counts active values only, so soft-deleted rows stay in the grid but are not
            // counted. With three values of which one was deleted, this reads 2.
            get { return _listValuesCount; }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationContext">The inherited navigation context</param>
        /// <param name="answerListValues">The answer list values</param>
        /// <param name="colorList">The available colours</param>
        public AppraisalAnswerListEditableCollection(INavigationContext navigationContext, List<AppraisalAnswerListLibrary> answerListValues, List<Lookup> colorList) : base(navigationContext)
        {
            // The list is held, not copied, and is only turned into rows when
            // SetUserDefinedListValues runs.
            _appraisalAnswerListValues = answerListValues;
            _colorList = colorList;
        }

        /// <summary>
        /// Parameterless constructor for design-time
        /// </summary>
        public AppraisalAnswerListEditableCollection() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode) { }
        }

        /// <summary>
        /// Updates the current list in view, populating it with any new items
        /// </summary>
        /// <param name="token">The change cancellation token</param>
        public override Task RefreshItems(CancellationToken token)
        {
            SetUserDefinedListValues();

            // The work is synchronous, so an already completed task is returned. The cancellation
            // token is not observed.
            return Task.FromResult<AppraisalAnswerListLibraryViewModel>(null);
        }

        /// <summary>
        /// Overload the change behaviour so we can notify the service that there have been some changes
        /// </summary>
        /// <param name="eventArgs">The inherited collection changed notification event arguments</param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs eventArgs)
        {
            // The count is recalculated before the base raises its notification, so listeners see
            // the new count.
            UpdateListValuesCount();

            base.OnCollectionChanged(eventArgs);
        }

        /// <summary>
        /// Overload the create method to create a new entity
        /// </summary>
        /// <returns>The created entity</returns>
        public override object Create()
        {
            // New rows are marked as child values and active, so they join the duplicate checks at
            // once.
            var entity = new AppraisalAnswerListLibraryViewModel(NavigationContext)
            {
                IsChildListValue = true,
                IsActive = true
            };

            // Hook up the events
            entity.PropertyChanged += OnPropertyChanged;
            // Each row asks the collection for duplicate checks because only the collection can
            // see its sibling rows. Rows built in SetUserDefinedListValues are wired up the same
            // way.
            entity.CheckForDuplicateColor += OnCheckForDuplicateColor;
            entity.CheckForDuplicateListSequence += OnCheckForDuplicateListSequence;
            entity.CheckForDuplicateName += OnCheckForDuplicateListValue;

            // Adding a row counts as an edit, so the owner is told even before any field is typed.
            RaiseExternalChanges();

            return entity;
        }

        /// <summary>
        /// Overload the normal update
        /// </summary>
        /// <param name="item">The entity being created</param>
        protected override void UpdateItem(AppraisalAnswerListLibraryViewModel item)
        {
            // The owner is notified before the base update runs.
            RaiseExternalChanges();

            base.UpdateItem(item);
        }

        /// <summary>
        /// Validates and item within the collection
        /// </summary>
        /// <param name="item">The entity being validated</param>
        /// <param name="oldValues">The old values of the entity (used to restore old values on validation failure)</param>
        /// <returns>True if the item is valid; false otherwise</returns>
        protected override bool ValidateItem(AppraisalAnswerListLibraryViewModel item, IDictionary<string, object> oldValues)
        {
            // A null item fails validation, so a null never reaches item.Validate.
            return item != null && item.Validate();
        }

        /// <summary>
        /// Overload the cancel feature to remove the Entity from the collection
        /// </summary>
        /// <param name="item">The entity being cancelled</param>
        /// <param name="oldValues">The old values of the entity (used to restore old values on cancellation)</param>
        protected override void Cancel(AppraisalAnswerListLibraryViewModel item, IDictionary<string, object> oldValues)
        {
            // Only a row that was never added to the collection is cleaned up on cancel. A row
            // already in the collection keeps its state.
            if (item != null && !this.Contains(item))
            {
                item.Cleanup();
            }
        }

        /// <summary>
        /// Action the delete method
        /// </summary>
        protected override void ExecuteDelete()
        {
            // Scan the selected collection
            if (!string.IsNullOrWhiteSpace(SelectedItem.QalId))
            {
                // A row with a QalId has been saved, so it is soft-deleted and keeps its place in
                // the grid. A row without one has never been saved and is removed.
                SelectedItem.IsActive = false;
            }
            else
            {
                // Remove the current selected object from the collection
                Remove(SelectedItem);
            }

            // The count must be recalculated here because clearing IsActive does not change the
            // collection.
            UpdateListValuesCount();
        }

        /// <summary>
        /// Set the user defined list container
        /// </summary>
        public void SetUserDefinedListValues()
        {
            // A null or empty source list adds no rows, but the count is still reset below.
            if (_appraisalAnswerListValues != null && _appraisalAnswerListValues.Any())
            {
                // AddRange appends to whatever Items already holds. Calling this twice without
                // clearing would add every value again.
                AddRange(_appraisalAnswerListValues.Select(x => new AppraisalAnswerListLibraryViewModel(x, NavigationContext)));

                if (Items != null && Items.Any())
                {
                    // This walks every item in Items, including rows added earlier, so calling it
                    // again attaches each handler once more to those rows.
                    Items.ToList().ForEach(x =>
                    {
                        // Hook up the events
                        x.PropertyChanged += OnPropertyChanged;
                        x.CheckForDuplicateColor += OnCheckForDuplicateColor;
                        x.CheckForDuplicateListSequence += OnCheckForDuplicateListSequence;
                        x.CheckForDuplicateName += OnCheckForDuplicateListValue;

                        // SelectedColor is matched to the colour lookup by ScaleColor. If no
                        // identifier matches, it is left null.
                        if (_colorList != null && _colorList.Any() && !string.IsNullOrWhiteSpace(x.ScaleColor))
                        {
                            x.SelectedColor = _colorList.FirstOrDefault(y => y.Identifier == x.ScaleColor);
                        }
                    });
                }
            }

            UpdateListValuesCount();
        }

        /// <summary>
        /// Update the list count container
        /// </summary>
        private void UpdateListValuesCount()
        {
            // A null Items gives a count of zero rather than an exception.
            _listValuesCount = Items != null ? Items.Count(x => x.IsActive) : 0;

            RaisePropertyChanged(() => ListValuesCount);
        }

        /// <summary>
        /// Action property change events
        /// </summary>
        /// <param name="sender">The instigating object</param>
        /// <param name="eventOccurred">The event being raised</param>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
        {
            RaiseExternalChanges();
        }

        /// <summary>
        /// Checks for duplicate Entity
        /// </summary>
        /// <param name="entity">The Entity used for scanning</param>
        /// <returns>True if duplicates are found else no duplication</returns>
        private bool OnCheckForDuplicateListValue(AppraisalAnswerListLibraryViewModel entity)
        {
            // Two rows clash when both are active, have different IDs and have the same Name. The
            // comparison is exact, so case and surrounding spaces matter. An inactive entity is
            // never reported as a duplicate.
            return entity != null && entity.IsActive && this.Any() && this.Any(x => x.IsActive && !Equals(x.ID, entity.ID) && x.Name == entity.Name);
        }

        /// <summary>
        /// Checks for duplicate Entity
        /// </summary>
        /// <param name="entity">The Entity used for scanning</param>
        /// <returns>True if duplicates are found else no duplication</returns>
        private bool OnCheckForDuplicateListSequence(AppraisalAnswerListLibraryViewModel entity)
        {
            // Sequence numbers must be unique among active rows. Two active rows both numbered 1
            // are reported, but an active row and a soft-deleted row with the same number are not.
            return entity != null && entity.IsActive && this.Any() && this.Any(x => x.IsActive && !Equals(x.ID, entity.ID) && x.SequenceNumber == entity.SequenceNumber);
        }

        /// <summary>
        /// Checks for duplicate Entity
        /// </summary>
        /// <param name="entity">The Entity used for scanning</param>
        /// <returns>True if duplicates are found else no duplication</returns>
        private bool OnCheckForDuplicateColor(AppraisalAnswerListLibraryViewModel entity)
        {
            // Blank colours never clash, so any number of active rows may leave the colour unset.
            // Only two identical non-blank colours count as a duplicate.
            return entity != null && entity.IsActive && this.Any() && this.Any(x => x.IsActive && !Equals(x.ID, entity.ID) && !string.IsNullOrWhiteSpace(x.ScaleColor) && !string.IsNullOrWhiteSpace(entity.ScaleColor) && x.ScaleColor == entity.ScaleColor);
        }

        /// <summary>
        /// Raise changes events
        /// </summary>
        private void RaiseExternalChanges()
        {
            // The null check allows no subscriber. Because ExternalChanges is a public field, any
            // caller can replace it or set it to null.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }
    }
}
