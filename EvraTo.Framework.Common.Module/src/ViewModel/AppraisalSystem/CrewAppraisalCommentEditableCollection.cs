/*
 * Keeps an editable list of crew appraisal comment view models where deleting a comment only flags
 * it IsDeleted and leaves it in the list. After each collection change or delete, the count of
 * comments not deleted is recomputed and those comments are renumbered from 1 in list order, so a
 * new comment gets the next number. Whoever is assigned to OnCommentsCollectionChanged is told of
 * changes, and Cleanup clears it.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModel.AppraisalSystem
{
    public partial class CrewAppraisalCommentEditableCollection : BaseEditableCollection<CrewAppraisalCommentViewModel>
    {
        public System.Action OnCommentsCollectionChanged;
        private bool _isMandatory;
        private int _actualItemsCount;

        public CrewAppraisalCommentEditableCollection(Services.INavigationContext navigationContext, bool isMandatory)
            : base(navigationContext)
        {
            _isMandatory = isMandatory;
        }

        /// <summary>
        /// New comments take ActualItemsCount + 1. With three live comments and one deleted one,
        /// the new comment gets 4. The mandatory flag given to the constructor is passed on to each
        /// new comment.
        /// </summary>
        public override object Create() => new CrewAppraisalCommentViewModel(new CrewAppraisalComment()
        {
            SequenceNumber = this.ActualItemsCount + 1
        }, this._isMandatory, true, this.NavigationContext);

        protected override bool ValidateItem(
          CrewAppraisalCommentViewModel item,
          IDictionary<string, object> oldValues)
        {
            this.RaiseCommandChanges();
            return base.ValidateItem(item, oldValues);
        }

        protected override void OnCollectionChanged(
          System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            this.OnCommentsCollectionChanged?.Invoke();
            this.UpdateActualItemsCount();
        }

        protected override void UpdateItem(CrewAppraisalCommentViewModel item)
        {
            this.OnCommentsCollectionChanged?.Invoke();
        }

        protected override void ExecuteDelete()
        {
            if (this.SelectedItem == null)
                return;
            // The item is only flagged, not removed. OnCollectionChanged therefore does not fire,
            // so the count and the numbering are refreshed here directly.
            this.SelectedItem.IsDeleted = true;
            this.SelectedItem = null;
            this.UpdateActualItemsCount();
            this.OnCommentsCollectionChanged?.Invoke();
        }

        private void UpdateActualItemsCount()
        {
            // Example: items [live, deleted, live] give a count of 2, and the two live items
            // become 1 and 2. A deleted item keeps its old number. With no live items, the early
            // return below skips renumbering.
            this.ActualItemsCount = this.Count(obj => !obj.IsDeleted);
            if (!Enumerable.Where(this, x => !x.IsDeleted).Any())
                return;
            int no = 1;
            foreach (CrewAppraisalCommentViewModel appraisalCommentViewModel in Enumerable.ToList(Enumerable.Where(this, x => !x.IsDeleted)))
            {
                appraisalCommentViewModel.SequenceNumber = no++;
            }
        }

        public override void Cleanup()
        {
            // Dropping the delegate before the base cleanup stops later changes from calling back
            // into whoever assigned it.
            if (this.OnCommentsCollectionChanged != null)
                this.OnCommentsCollectionChanged = null;
            base.Cleanup();
        }

        public int ActualItemsCount
        {
            get { return _actualItemsCount; }
            set
            {
                _actualItemsCount = value;
                RaisePropertyChanged(() => ActualItemsCount);
            }
        }
    }
}
