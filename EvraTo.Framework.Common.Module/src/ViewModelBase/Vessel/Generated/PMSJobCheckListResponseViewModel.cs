/*
 * Extends the wrapper around a PMSJobCheckListResponse with a callback an owner can assign to hear
 * about command changes, and with teardown of its question child view models. Both
 * RaiseCommandChanges and the remarks handler forward to that callback, and Cleanup releases the
 * children and the callback before the base runs.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.AlertMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel.Generated
{
    /// <summary>
    /// Represents a ViewModelBase class for PMSJobCheckListResponse with properties that you can use to manipulate entity properties.
    /// </summary>
    public partial class PMSJobCheckListResponseViewModel : BaseEntityWrapper<PMSJobCheckListResponse>
    {
        /// <summary>
        /// Property of type Action within PMSJobCheckListResponseViewModel class.
        /// </summary>
        public Action OnRaiseCommandChanged;

        /// <summary>
        /// Child question view models; after Cleanup this field is null, so later readers must
        /// allow for that.
        /// </summary>
        private SpecialisedObservableCollection<QuestionDetailsResponseViewModel> _questionList;

        protected override void RaiseCommandChanges()
        {
            // The owner's callback runs before the base notification, and is skipped when none is
            // assigned.
            OnRaiseCommandChanged?.Invoke();
            base.RaiseCommandChanges();
        }
        public override void Cleanup()
        {
            if (_questionList != null)
            {
                if (_questionList.Any())
                {
                    foreach (var item in _questionList)
                    {
                        // Each child gets its own Cleanup before the list is emptied, while the
                        // children are still reachable.
                        item.Cleanup();
                    }
                }
                _questionList.Clear();
                // With the field null, a second Cleanup call skips this block.
                _questionList = null;
            }
            if (OnRaiseCommandChanged != null)
            {
                // Dropping the callback means the owner is no longer called after teardown.
                OnRaiseCommandChanged = null;
            }
            // The base runs last, after this class has released its own references.
            base.Cleanup();
        }


        private void OnRemarksChanged()
        {
            // A remarks change reaches the owner through the same callback as command changes.
            OnRaiseCommandChanged?.Invoke();
        }
    }
}
