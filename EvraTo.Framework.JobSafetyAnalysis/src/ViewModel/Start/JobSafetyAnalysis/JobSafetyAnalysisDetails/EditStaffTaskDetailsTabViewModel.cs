/*
 * Builds the task details tab of a JSA job edit screen. The constructor copies each task breakdown
 * entry of the shared job into a JSATaskBreakdownEntityWrapper with a running sequence number and
 * adds it to a TaskBreakdownCollectionViewModel. It then watches each wrapper for property
 * changes. Any change marks the tab dirty and calls the owner's callback so commands re-evaluate.
 * Refresh pushes the job's proposed start and estimated end dates into the collection before the
 * base refresh. Cleanup tears down the shared job, the callback and the collection.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    public class EditStaffTaskDetailsTabViewModel : TabItemViewModel<JSAJobDetailViewModel>
    {
        #region Attributes
        /// <summary>
        /// Supplied by the owning view and also passed to the task collection; set to null in
        /// Cleanup.
        /// </summary>
        public System.Action RaiseCommandChanges;
        private string _vesselId;

        #endregion

        #region Properties
        public JSAJobDetailViewModel SharedObject
        {
            get => _sharedObject;
            set => Set(() => SharedObject, ref _sharedObject, value);
        } Common.Module.ViewModelBase.JSAJobDetailViewModel _sharedObject;
        public TaskBreakdownCollectionViewModel TaskBreakdownItems
        {
            get { return _taskBreakdownItems; }
            set { Set(() => TaskBreakdownItems, ref _taskBreakdownItems, value); }
        }
        TaskBreakdownCollectionViewModel _taskBreakdownItems;


        #endregion
        #region Constructors
        public EditStaffTaskDetailsTabViewModel(INavigationContext context, UserMenuItem vesselDetails, JSAJobDetailViewModel sharedObject, System.Action raiseCommandChanges)
            : base(context, "TASK DETAILS", true, false)
        {
            SharedObject = sharedObject;
            // The vessel identifier comes from the menu item's Identifier and is used both for the
            // collection and for every wrapper created below.
            _vesselId = vesselDetails.Identifier;
            TaskBreakdownItems = new TaskBreakdownCollectionViewModel(NavigationContext, _vesselId, sharedObject.JobId, raiseCommandChanges);
            RaiseCommandChanges = raiseCommandChanges;
            if (sharedObject != null)
                if (sharedObject.Entity.TaskBreakdownList != null)
                    if (sharedObject.Entity.TaskBreakdownList.Any())
                    {
                        // Sequence numbers start at 1 and follow list order, so the third entry
                        // gets SeqNo 3.
                        var count = 0;
                        foreach (var item in sharedObject.Entity.TaskBreakdownList)
                        {
                            count++;
                            var JSATBitem = new JSATaskBreakdownEntityWrapper(NavigationContext, _vesselId) { SeqNo = count };
                            JSATBitem.JtdId = item.JtdId;
                            JSATBitem.StepDescription = item.StepDescription;
                            JSATBitem.TaskDescription = item.TaskDescription;
                            JSATBitem.EstCompletionDateTime = item.EstCompletionDateTime;
                            // The lookup's selected item is a display object built only from the
                            // stored names; for example, forename "Ana" and last name "Lee" give
                            // "Ana, Lee".
                            JSATBitem.CrewLookup.SelectedItem = new Common.ViewModel.BaseScrollItem<Common.Module.ViewModelBase.OnboardCrewSearchResponseViewModel>(new Common.Module.ViewModelBase.OnboardCrewSearchResponseViewModel(NavigationContext) { FullName = item.CrewForeName + ", " + item.CrewLastName });
                            JSATBitem.CrewId = item.CrewId;
                            JSATBitem.CrewIdTp = item.CrewIdTp;
                            JSATBitem.CrewForeName = item.CrewForeName;
                            JSATBitem.CrewLastName = item.CrewLastName;
                            JSATBitem.RankId = item.RankId;
                            JSATBitem.Rank = item.Rank;
                            // Runs only after every crew field above has been set on the wrapper.
                            JSATBitem.SetNewCrewId();
                            TaskBreakdownItems.Add(JSATBitem);
                        }
                        // Handlers are attached only when the job had entries; a null or empty
                        // list leaves nothing to watch.
                        if (TaskBreakdownItems != null)
                            if (TaskBreakdownItems.Any())
                                foreach (var task in TaskBreakdownItems)
                                    task.PropertyChanged += item_PropertyChanged;
                    }
        }


        /// <summary>
        /// Design-time constructor: outside the designer, TaskBreakdownItems stays null.
        /// </summary>
        public EditStaffTaskDetailsTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "TASK DETAILS", true, false)
        {
            if (IsInDesignMode)
            {
                GetDummyData();
            }
        }
        #endregion

        #region Common functions
        public override void Refresh(JSAJobDetailViewModel parameter)
        {
            // The dates are copied before base.Refresh runs, using the Parameter the base class
            // holds at that moment.
            setTaskDetails();
            base.Refresh(parameter);
        }

        private void setTaskDetails()
        {
            // Only dates that have a value are copied, so a missing date leaves the collection's
            // current value unchanged.
            if (base.Parameter.EstimatedEndDate.HasValue)
                TaskBreakdownItems.EstimatedEndDate = base.Parameter.EstimatedEndDate.Value;
            if (base.Parameter.ProposedStartDate.HasValue)
                TaskBreakdownItems.ProposedStartDate = base.Parameter.ProposedStartDate.Value;
        }

        private void GetDummyData()
        {
            // Uses empty vessel and job ids and no callback, which is enough for the designer to
            // bind an empty list.
            TaskBreakdownItems = new TaskBreakdownCollectionViewModel(NavigationContext, "", "", null);
        }

        /// <summary>
        /// Resets dirty state for each task item, then the shared job, then the tab itself,
        /// skipping any member that is null.
        /// </summary>
        public void ClearItemIsDirty()
        {
            if (TaskBreakdownItems != null)
            {
                // clear all items
                TaskBreakdownItems.ToList().ForEach(x => x.ClearIsDirty());
            }

            if (SharedObject != null)
            {
                SharedObject.ClearIsDirty();
            }

            ClearIsDirty();
        }

        #endregion

        private void item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Unlike the crew tab, a task change also marks this tab dirty before the callback
            // runs.
            AddIsDirty();
            RaiseCommandChanges?.Invoke();
        }
        /// <summary>
        /// Calls Cleanup on the shared job passed into the constructor, then drops the callback and
        /// cleans up the task collection before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }
            
            if (RaiseCommandChanges != null)
            {
                RaiseCommandChanges = null;
            }
            if (TaskBreakdownItems != null)
            {
                TaskBreakdownItems.Cleanup();
                TaskBreakdownItems = null;
            }
            base.Cleanup();
        }

    }


}
