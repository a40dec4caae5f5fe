/*
 * Observable collection of section questions that tracks whether every question has an answer.
 * After each collection change it rewires every item with its column actions and a callback to
 * RaiseIsAllCompleteChecked. That method sets IsCompleted to true only when each item has at least
 * one checked column.
 */
using System.Linq;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class SectionQuestionCollectionViewModel : SpecialisedObservableCollection<DummySectionsQuestions>
    {
        #region FIELDS
        private bool _isCompleted;
        #endregion

        #region Properties

        public bool IsCompleted
        {
            get { return _isCompleted; }

            set
            {
                Set(() => this.IsCompleted, ref _isCompleted, value);
            }
        }
        #endregion
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            base.OnCollectionChanged(eventArgs);
            // All items, not only the added ones, are rewired on each change, so the callback
            // assignment replaces any earlier one.
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(x =>
                {
                    x.SetColumnActions();
                    x.IsCompleteChecked = RaiseIsAllCompleteChecked;
                }
                );
            }
        }

        private void RaiseIsAllCompleteChecked()
        {
            // With no items, IsCompleted keeps its last value. Example: with three items where the
            // second has no checked column, isAllChecked ends as false.
            if (Items != null && Items.Any())
            {
                var isAllChecked = true;
                Items.ToList().ForEach(x =>
                {
                    isAllChecked = isAllChecked && x.Columns.Any(y => y.IsChecked);
                }

                );
                IsCompleted = isAllChecked;
            }
        }
    }
}
