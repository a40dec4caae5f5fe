using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Filters;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Command;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Menu;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    /// <summary>
    /// Top-level list of answer scales, filtered by active status. Adding and editing happen in a
    /// separate view, and that view sends a bool message on this collection's ID to trigger a
    /// refresh.
    /// </summary>
    public class AppraisalAnswerListLibraryCollection : BaseEntityCollection<AppraisalAnswerListLibraryViewModel>
    {
        /// <summary>
        /// Local storage for the active list
        /// </summary>
        private SpecialisedObservableCollection<Criticality> _activeList;

        /// <summary>
        /// Local storage for the selected active flag
        /// </summary>
        private Criticality? _selectedActiveFlag;
        private RelayCommand _searchCommand;

        /// <summary>
        /// Publically accessible list of active flags
        /// </summary>
        public SpecialisedObservableCollection<Criticality> ActiveList
        {
            get { return _activeList; }
            set { Set(() => ActiveList, ref _activeList, value); }
        }

        /// <summary>
        /// Publically accessible  selected active flag
        /// </summary>
        public Criticality? SelectedActiveFlag
        {
            get { return _selectedActiveFlag; }
            set { Set(() => SelectedActiveFlag, ref _selectedActiveFlag, value); }
        }

        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchList, CanSearchList)); }
        }

        public AppraisalAnswerListLibraryCollection(INavigationContext navigationContext) : base(navigationContext)
        {
            // The message token is this collection's ID, so only the add/edit view opened with
            // that ID can reach RefreshListing.
            Messenger.Default.Register<bool>(this, ID, RefreshListing);

            // Get the Active, InActive options for the UI
            GetActiveFlagList();
        }

        /// <summary>
        /// Parameterless constructor for design-time
        /// </summary>
        public AppraisalAnswerListLibraryCollection() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode) { }
        }

        /// <summary>
        /// Overload the refresh method to populate the collection
        /// </summary>
        /// <param name="token">The cancellation token</param>
        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();

            var request = new AppraisalAnswerListLibraryRequest();

            // Apply the Active, InActive or All option
            if (SelectedActiveFlag.HasValue)
            {
                // The key value of the Criticality member is used as the filter: -1 means all, 1
                // means active, and any other value means inactive.
                switch (Convert.ToInt16(SelectedActiveFlag.Value.GetKeyValue()))
                {
                    //-1 for all
                    case -1:
                        request.IsActive = null;
                        break;
                    //1 for active
                    case 1:
                        request.IsActive = true;
                        break;
                    default:
                        // 0 for inactive
                        request.IsActive = false;
                        break;
                }
            }
            else
            {
                // With no flag selected, the request asks for all records, active and inactive.
                request.IsActive = null;
            }


            List<AppraisalAnswerListLibrary> userDefinedList = null;

            try
            {
                if (request != null)
                {
                    // A cancelled request leaves userDefinedList as null, so nothing is added. The
                    // busy indicator is cleared in every case.
                    userDefinedList = await VMService.DataService.MaintainerService.GetAppraisalAnswerListLibraryDetail(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (userDefinedList != null && userDefinedList.Any())
            {
                // Rows are only appended here. Clearing any previous rows is left to the base
                // Refresh.
                AddRange(userDefinedList.Select(x => new AppraisalAnswerListLibraryViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Action the add method
        /// </summary>
        protected override void ExecuteAdd()
        {
            VMService.ModuleNavigationService.CrewMaintenance.NavigateAddEditAppraisalAnswerListView(NavigationContext, ID, null);
        }

        /// <summary>
        /// Action the edit method
        /// </summary>
        /// <param name="item">The selected entity being edited</param>
        protected override void ExecuteEdit(AppraisalAnswerListLibraryViewModel item)
        {
            // Rows without a QalId are ignored, so an unsaved row never opens the editor.
            if (!string.IsNullOrWhiteSpace(SelectedItem.QalId))
            {
                VMService.ModuleNavigationService.CrewMaintenance.NavigateAddEditAppraisalAnswerListView(NavigationContext, ID, SelectedItem.QalId);
            }
        }

        /// <summary>
        /// Action the delete method
        /// </summary>
        /// <param name="item">The selected entity being deleted</param>
        protected override async Task ExecuteDelete(AppraisalAnswerListLibraryViewModel item)
        {
            // The handler is attached on every delete, so deleting the same row again adds a
            // second handler.
            SelectedItem.DeleteExecuted += SelectedItem_DeleteExecuted;

            AddIsBusy();

            try
            {
                await SelectedItem.Delete();
            }
            finally
            {
                RemoveIsBusy();
            }

            // Refresh the collection to ensure no added entities are included
            Refresh();
        }

        /// <summary>
        /// Determines whether the selected item can be deleted
        /// </summary>
        protected override bool CanDelete()
        {
            // A row that is already inactive cannot be deleted again.
            return SelectedItem != null && SelectedItem.IsActive;
        }

        /// <summary>
        /// Method will construct the list for the required list request
        /// </summary>
        private void GetActiveFlagList()
        {
            //Bind the Active flag
            ActiveList = new SpecialisedObservableCollection<Criticality>(System.Enum.GetValues(typeof(Criticality)).OfType<Criticality>().ToList());
            // The first enum member becomes the default filter, so the order in which the enum is
            // declared decides the initial search.
            if (ActiveList != null && ActiveList.Any())
            {
                // Set the active flag
                SelectedActiveFlag = ActiveList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Refreshes the entity listing
        /// </summary>
        /// <param name="refresh">The flag used to refresh</param>
        private void RefreshListing(bool refresh)
        {
            // Dirty flags on this collection and its contexts are cleared first, so the refresh
            // does not trigger unsaved-change prompts.
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            // NavigationContext is used here without the null guard applied just above.
            if (NavigationContext.ParentNavigationContext != null)
            {
                NavigationContext.ParentNavigationContext.ClearIsDirty();
            }
            if (refresh)
            {
                // Refresh the collection
                Refresh();
            }
        }

        /// <summary>
        /// Validate search input
        /// </summary>
        /// <returns>True/false</returns>
        private bool CanSearchList()
        {
            // Search is only allowed while a flag is selected, so Refresh maps an explicit choice.
            return SelectedActiveFlag != null;
        }

        /// <summary>
        /// Search the  list
        /// </summary>
        private void SearchList()
        {
            Refresh();
        }

        /// <summary>
        /// Action the result of the deletion
        /// </summary>
        /// <param name="sender">The instigating view model</param>
        /// <param name="eventArgs">The event arguments</param>
        private void SelectedItem_DeleteExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                RefreshListing(eventArgs.Data);
            }
        }

        /// <summary>
        /// Cleanup method to release resources
        /// </summary>
        public override void Cleanup()
        {
            if (_activeList != null)
            {
                _activeList.Cleanup();
                _activeList = null;
            }

            // Criticality? is a nullable value type, so this only resets the field.
            if (_selectedActiveFlag != null)
            {
                _selectedActiveFlag = null;
            }

            if (_searchCommand != null)
            {
                _searchCommand = null;
            }

            base.Cleanup();
        }

    }
}
