/*
 * Drives a "Map Job" dialog that pairs a category/component tree with a list of job details.
 * Choosing a tree node sets SelectedCategoryComponent, which starts GetChildComponents without
 * awaiting it. GetChildComponents updates command state, points the job list at the node and, when
 * a vessel id is set, loads that node's system-area subtree using a fresh cancellation token.
 * Refresh rebuilds a fixed tree with an "All" root and two children, plus a new job list, and then
 * clears the busy state. Cleanup tears down the tree, the selection, the job list and the cancel
 * command before calling the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class SearchAndLinkJobsDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        private List<string> _jobId;
        private string _vesselId;
        private string _parentId;
        private bool _isRunningHours;
        private bool _isRevolutions;
        private bool _isEvents;
        private bool _isCalendar;
        private string _hierarchyTemplateId;
        #endregion

        private Start.Jobs.JobDetailsScrollCollectionViewModel _jobDescriptionList;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private RelayCommand _cancelCommand;

        /// <summary>
        /// Selected job details
        /// </summary>
        public Start.Jobs.JobDetailsScrollCollectionViewModel JobDescriptionList
        {
            get { return _jobDescriptionList; }
            set { Set(() => JobDescriptionList, ref _jobDescriptionList, value); }
        }
        /// <summary>
        /// Category/component tree of the dialog
        /// </summary>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }
        /// <summary>
        /// Selected category/component
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }

            set
            {
                // Set returns true only when the value actually changes, so picking the node that
                // is already selected does not reload anything.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
#pragma warning disable 4014
                    GetChildComponents();
#pragma warning restore 4014
                }
            }
        }
        /// <summary>
        /// Cancel Command
        /// </summary>
        public RelayCommand CancelCommand
        {
            // Created on first access and reused after that; because CanCancel always returns
            // true, the command is always enabled.
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        /// <summary>
        /// Search and link jobs dialog view model
        /// </summary>
        public SearchAndLinkJobsDialogViewModel()
            : base("Map Job", "Map Job", new ResourceIcon("JobsGeometry"))
        {
            // Sample tree and job list exist only under the designer; at run time both stay null
            // until Refresh assigns them.
            if (IsInDesignMode)
            {
                var navigationContext = NavigationContext.DesignContext();
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                var allTree = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "All" }, navigationContext);
                allTree.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                allTree.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "Category" }, navigationContext));
                allTree.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "Component", ComponentId = "GLAS000001" }, navigationContext));
                CategoryComponent.Add(allTree);
                JobDescriptionList = new Start.Jobs.JobDetailsScrollCollectionViewModel(navigationContext, null);
            }
        }

        /// <summary>
        /// Checks Cancel
        /// </summary>
        /// <returns></returns>
        private bool CanCancel()
        {
            return true;
        }

        /// <summary>
        /// Specifies commands when cancel
        /// </summary>
        private void Cancel()
        {
            // Closes only when CanClose allows it; otherwise the dialog stays open.
            if (CanClose())
                Close();
        }

        /// <summary>
        /// Refreshes the job details and the child tree of the selected category/component
        /// </summary>
        private async Task GetChildComponents()
        {
            // Runs before the null check, so command states are refreshed even when the selection
            // has been cleared.
            RaiseCommandChanges();
            if (SelectedCategoryComponent != null)
            {
                // The current token is released before the job list refresh, and a new token is
                // taken afterwards; that new token is the one handed to the tree load below.
                ReleaseCurrentCancelationToken();
                JobDescriptionList.RefreshJobDetails(SelectedCategoryComponent);
                var token = GetCurrentCancellationToken();

                var searchRequest = new SystemAreaTreeSearchRequest { VesselId = _vesselId, ShowMasterTree = false, RefreshTree = false, HierarchyTemplateId = _hierarchyTemplateId };
                // Without a vessel id the subtree load is skipped, but the job list has already
                // been refreshed for the node.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                    await Task.WhenAll(SelectedCategoryComponent.RefreshPMSSystemAreaTree(searchRequest, token));
            }
        }

        protected override void Refresh(object parameter)
        {
            // Builds the same fixed tree as the design-time constructor: an "All" root whose two
            // children are a category and a component.
            var navigationContext = NavigationContext.DesignContext();
            CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            var allTree = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "All" }, navigationContext);
            allTree.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            allTree.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "Category" }, navigationContext));
            allTree.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "Component", ComponentId = "GLAS000001" }, navigationContext));
            CategoryComponent.Add(allTree);
            JobDescriptionList = new Start.Jobs.JobDetailsScrollCollectionViewModel(navigationContext, null);

            // Clears the busy state only after the tree and job list have been replaced.
            RemoveIsBusy();
        }

        public override void Cleanup()
        {
            if (CategoryComponent != null)
            {
                // Each item is cleaned up first, then the collection is emptied and cleaned up
                // itself, and only then is the property released.
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }
            if (SelectedCategoryComponent != null)
            {
                // Goes through the property setter, so Set reports a change and GetChildComponents
                // runs; it refreshes commands, sees the null selection and stops.
                SelectedCategoryComponent = null;
            }
            if (JobDescriptionList != null)
            {
                JobDescriptionList.CleanupItems();
                JobDescriptionList.Clear();
                JobDescriptionList.Cleanup();
                JobDescriptionList = null;
            }
            if (_cancelCommand != null)
            {
                // Dropping the cached command means the next CancelCommand access would build a
                // new one.
                _cancelCommand = null;
            }
            base.Cleanup();
        }
    }
}
