/*
 * A "Link Jobs" dialog that lets the user tick maintenance jobs and hands the ticked jobs back to
 * the caller. ExtractParameter reads the save callback, the already linked ids and a single-select
 * flag from a CommonViewNavigationParameter. Initialisation then builds the job list around those
 * ids and loads the job-type and time-based interval lookups in parallel. With a category
 * component chosen, GetChildComponents refreshes its system-area tree and the job list for that
 * category. MapJob passes the selected entities to the callback and closes the dialog, while
 * CanMapJob keeps the Map command disabled until at least one job is ticked.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonLinkJobMaintainer
{
    public partial class CommonLinkJobMaintainerDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Receives a List of the selected rows' Entity values as an object; it stays null when no
        /// matching parameter was supplied.
        /// </summary>
        private Action<object> OnSaveAction = null;

        #region Properties

        #region Properties - Privates

        //#common
        private List<string> _existingIds = null;

        #endregion

        #region Properties - Protected

        //# Common
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;

        //# Data List
        private JobLinksMaintainerScrollCollectionViewModel _jobsMaintainerData;

        private SpecialisedObservableCollection<Lookup> _jobTypes;

        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypes;

        private SpecialisedObservableCollection<Criticality> _criticality;

        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;

        #region Command

        private RelayCommand _mapJobCommand;

        /// <summary>
        /// Taken from the parameter and exposed for binding; CanMapJob and MapJob do not read it.
        /// </summary>
        private bool _isSingleSelect;
        
        #endregion

        #endregion

        #region Properties - Publics

        #region Commands

        public RelayCommand MapJobCommand
        {
            // Lazily created with CanMapJob as its guard, so the command's enabled state follows
            // the current selection each time it is re-queried.
            get { return _mapJobCommand ?? (_mapJobCommand = new RelayCommand(MapJob, CanMapJob)); }
        }

        #endregion

        private bool _isSystemAreaTreeOpen = true;

        #endregion

        #endregion

        #region Constructors

        public CommonLinkJobMaintainerDialogViewModel()
            : base("Link Jobs", "Link Jobs", null) { }

        #endregion

        #region Methods

        #region Methods - Public

        /// <summary>
        /// Re-queries CanMapJob on the Map command, then lets the base refresh its own commands;
        /// reading MapJobCommand here creates the command if it does not exist yet.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if(MapJobCommand != null)
                MapJobCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #endregion

        #region Methods - Protected

        /// <summary>
        /// This will extract the parameter which is set in the .XAML
        /// </summary>
        /// <param name="parameter">This comes from the .XAML if seen from the Dialogbase <see cref="Dialogs.Template.DialogBase"/>, Dialogbase will track down till this function</param>
        protected override void ExtractParameter(object parameter)
        {
            // Any other parameter type, or null, leaves the callback, the ids and the flag at
            // their defaults: null, null and false.
            if (parameter != null && parameter is CommonViewNavigationParameter)
            {
                CommonViewNavigationParameter sharedData = (CommonViewNavigationParameter)parameter;

                if (sharedData != null)
                {
                    this.OnSaveAction = sharedData.OnDataSaveAction;
                    this._existingIds = sharedData.ExistingIds;
                    this.IsSingleSelect = sharedData.IsSingleSelect;
                }
            }
        }

        protected async override Task GetInitialiseAsync()
        {
            // The jobs list is built once the parameter is read, so it flags the jobs the caller
            // already links; ticking a job re-evaluates Map.
            JobsMaintainerData = new JobLinksMaintainerScrollCollectionViewModel(NavigationContext) { MappedJobs = _existingIds, OnRaiseChanges = RaiseCommandChanges };

            // This outer busy mark spans both loads, and each load adds and removes its own, so
            // the dialog stays busy until both finish.
            AddIsBusy();
            CancellationToken token = GetCurrentCancellationToken();

            // Both lookups share one token and run concurrently; a cancelled load is swallowed and
            // leaves its lookup null.
            await Task.WhenAll(GetJobTypeDetail(token), GetJobIntervalTypeDetail(token));
            RemoveIsBusy();
        }

        #region Data

        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                AddIsBusy();
                // The current token is released and a fresh one is created before refreshing, so
                // this refresh runs under its own token.
                ReleaseCurrentCancelationToken();
                CancellationToken cancellationToken = CreateCurrentCancelationToken();
                try
                {
                    await SelectedCategoryComponent.RefreshSystemAreaTreeForJobMaintainer(cancellationToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // Runs after the finally block, so the job list is refreshed for the category even
                // when the tree refresh was cancelled.
                JobsMaintainerData.RefreshComponentMaintainer(_selectedCategoryComponent.CategoryId);
            }
            // Called whether or not a category is selected, so Map is re-evaluated after every
            // attempt.
            RaiseCommandChanges();
        }

        private async Task GetJobTypeDetail(CancellationToken token)
        {
            // Loads only while JobTypes is null; a null or empty response leaves it null, so a
            // later call tries again.
            if (JobTypes == null)
            {
                List<Lookup> jobType = null;
                AddIsBusy();
                try
                {
                    jobType = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.All, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (jobType != null && jobType.Any())
                {
                    JobTypes = new SpecialisedObservableCollection<Lookup>(NavigationContext, jobType);
                }
            }
        }

        private async Task GetJobIntervalTypeDetail(CancellationToken token)
        {
            if (JobIntervalTypes == null)
            {
                // Starts empty; if the request is cancelled it stays empty, and the Any check
                // below skips the assignment.
                List<MaintenanceAttributeLookup> jobAttributeList = new List<MaintenanceAttributeLookup>();
                List<JobAttributeEnum> lookupCodes = new List<JobAttributeEnum>();
                lookupCodes.Add(JobAttributeEnum.TimeBased);

                AddIsBusy();
                try
                {
                    jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // As with job types, an empty result leaves JobIntervalTypes null and allows a
                // retry.
                if (jobAttributeList != null && jobAttributeList.Any())
                {
                    JobIntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, jobAttributeList);
                }
            }
        }

        #endregion

        #region Data - Command

        private bool CanMapJob()
        {
            // True only when the job list exists and at least one row is ticked; for example,
            // three loaded rows with none ticked keep Map disabled.
            return _jobsMaintainerData != null && _jobsMaintainerData.Any() && _jobsMaintainerData.Any(x => x.IsSelected);
        }

        private void MapJob()
        {
            // With nothing ticked, or no callback, nothing is reported to the caller.
            if (_jobsMaintainerData != null && _jobsMaintainerData.Any() && _jobsMaintainerData.Any(x => x.IsSelected))
            {
                if(OnSaveAction != null)
                    OnSaveAction.Invoke(_jobsMaintainerData.Where(x=> x.IsSelected).Select(x => x.Entity).ToList());
            }

            // The dialog closes after every Map, including when no callback ran.
            CloseAfterSave();
        }
        #endregion

        #endregion

        #region Methods - Private

        public override void Cleanup()
        {
            if (_mapJobCommand != null)
            {
                _mapJobCommand = null;
            }

            // The job list is owned by this dialog, so it is cleaned up and released before the
            // base cleanup.
            if (_jobsMaintainerData != null)
            {
                _jobsMaintainerData.Cleanup();
                _jobsMaintainerData = null;
            }

            base.Cleanup();
        }

        #endregion

        #endregion

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypes
        {
            get { return _jobIntervalTypes; }
            set { Set(() => JobIntervalTypes, ref _jobIntervalTypes, value); }
        }

        public SpecialisedObservableCollection<Lookup> JobTypes
        {
            get { return _jobTypes; }
            set { Set(() => JobTypes, ref _jobTypes, value); }
        }

        /// <summary>
        /// Built in GetInitialiseAsync and released by Cleanup; CanMapJob and MapJob read the
        /// backing field directly.
        /// </summary>
        public JobLinksMaintainerScrollCollectionViewModel JobsMaintainerData
        {
            get { return _jobsMaintainerData; }
            set { Set(() => JobsMaintainerData, ref _jobsMaintainerData, value); }
        }

        /// <summary>
        /// Setting this does not reload anything by itself; GetChildComponents reads it to refresh
        /// the tree and the job list.
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set { Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value); }
        }

        public bool IsSingleSelect
        {
            get { return _isSingleSelect; }
            set { Set(() => IsSingleSelect, ref _isSingleSelect, value); }
        }
    }

    public partial class JobLinksMaintainerScrollCollectionViewModel : BaseScrollCollection<GenericSearchJobResponseViewModel>
    {

        #region Properties
        #region Properties - Privates
        #endregion
        #region Properties - Protected
        #region Commands
        #endregion
        #endregion
        #endregion
        #region Methods
        #region Methods - Private

        #endregion

        #endregion
    }
}
