/*
 * Holds the editable links between conditions and the jobs they trigger for a condition-based
 * task. SetData fills it from stored trigger jobs and keeps only those whose trigger job appears
 * in the supplied job list; Create adds blank rows. Every row gets RaiseConditionalValuesChanged
 * as its callback, so edits, updates and deletes all reach the owner through
 * ConditionalValuesChanged. Saved rows are flagged as deleted rather than removed, and MappedCount
 * counts only the rows not flagged.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class ConditionalJobAddEditViewModel : BaseEditableCollection<CBMConditionalTriggerJobViewModel>
    {
        public Action ConditionalValuesChanged;
        int _mappedCount;
        /// <summary>
        /// Number of rows not flagged as deleted. It is recomputed on each read and announced by
        /// UpdateMappedCount after collection changes, updates and deletes.
        /// </summary>
        public int MappedCount
        {
            get
            {
                return _mappedCount = Items == null || !Items.Any() ? 0 : Items.Count(x => !x.IsDeleted);
            }
        }
        public ConditionalJobAddEditViewModel(INavigationContext context) : base(context)
        {
        }
        

        /// <summary>
        /// Adds to the existing rows without clearing them first. Example: triggers with
        /// PstIdTrigger "A" and "B" checked against a job list holding only PstId "A" add one row.
        /// </summary>
        public void SetData(List<CBMConditionalTriggerJob> jobTriggerList, SpecialisedObservableCollection<JobsToTriggerViewModel> jobList, SpecialisedObservableCollection<CBMTaskConditionViewModel> conditionsList)
        {
            
            if (jobTriggerList!=null && jobTriggerList.Any())
            {
                bool isMatch = false;
                foreach (var item in jobTriggerList)
                {
                    isMatch = jobList.Any(x => x.PstId == item.PstIdTrigger);
                    if (isMatch)
                    {
                        // Each row shares the job and condition lists and reports its changes
                        // through this collection's callback.
                        Add(new CBMConditionalTriggerJobViewModel(item, NavigationContext, jobList, conditionsList, null, false) { ConditionalValuesChanged = RaiseConditionalValuesChanged });
                    }
                }
            }
            
        }

        private void RaiseConditionalValuesChanged()
        {
            if (ConditionalValuesChanged != null)
            {
                ConditionalValuesChanged();
            }
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            base.OnCollectionChanged(eventArgs);
            UpdateMappedCount();
        }

        /// <summary>
        /// Nothing is loaded from a service; rows come only from SetData and Create.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            await Task.FromResult<CBMConditionalTriggerJobViewModel>(null);
        }

        public override object Create()
        {
            // Blank rows get the same callback as loaded rows, so new rows also notify the owner.
            return new CBMConditionalTriggerJobViewModel(new CBMConditionalTriggerJob(), NavigationContext){ConditionalValuesChanged = RaiseConditionalValuesChanged };
        }

        /// <summary>
        /// Runs for an edited row: refreshes command states and the mapped count, then notifies the
        /// owner.
        /// </summary>
        protected override void UpdateItem(CBMConditionalTriggerJobViewModel item)
        {
            RaiseCommandChanges();
            UpdateMappedCount();
            RaiseConditionalValuesChanged();
        }

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            RaiseCommandChanges();
        }

        void UpdateMappedCount()
        {
            RaisePropertyChanged(() => MappedCount);
        }
        protected override bool ValidateItem(CBMConditionalTriggerJobViewModel item, IDictionary<string, object> oldValues)
        {
            bool isValid = true;
            // The blank and duplicate checks run only when the collection has rows and the row's
            // own Validate passes; otherwise the result stays true.
            if (Items != null && Items.Any() && item.Validate())
            {
                if(string.IsNullOrWhiteSpace(item.TcmId) || string.IsNullOrWhiteSpace(item.PstIdTrigger))
                {
                    isValid = false;
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Condition or job cannot be blank.");
                }
                else
                {
                    // The row being checked is itself in Items, so exactly one match means no
                    // other row shares its pair. Example: TcmId " X" and "X " with the same
                    // PstIdTrigger give two matches and fail. Only spaces are trimmed, and only
                    // from TcmId, and rows flagged as deleted still count.
                    isValid = Items.Where(x => item.TcmId?.Trim(' ')== x.TcmId?.Trim(' ') && x.PstIdTrigger == item.PstIdTrigger).Count()== 1;
                    if (!isValid)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Combination of condition and job already exist.");
                    }
                }
            }
            return isValid;
        }

        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                // A non-blank CtjId marks a saved row, which stays in Items flagged as deleted; an
                // unsaved row is removed outright.
                if (!string.IsNullOrWhiteSpace(SelectedItem.CtjId))
                {
                    SelectedItem.IsDeleted = true;
                }
                else
                {

                    Remove(SelectedItem);
                }
            }
            // Selection moves to the first row not flagged as deleted, or to null when none
            // remain.
            SelectedItem = Items != null && Items.Any(x => !x.IsDeleted) ? Items.Where(x => !x.IsDeleted).FirstOrDefault() : null;
            UpdateMappedCount();
            RaiseCommandChanges();
            RaiseConditionalValuesChanged();
        }

       

        /// <summary>
        /// Releases the owner's callback before the base cleanup; rows created earlier still call
        /// RaiseConditionalValuesChanged, which then does nothing.
        /// </summary>
        public override void Cleanup()
        {
            if (ConditionalValuesChanged != null)
            {
                ConditionalValuesChanged = null;
            }
            base.Cleanup();
        }
    }
}
