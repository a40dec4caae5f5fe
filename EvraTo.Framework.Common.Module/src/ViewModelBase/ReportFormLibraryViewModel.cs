/*
 * Presents one report-form library record to the UI and loads two lists about it on demand. The
 * eight pass-through properties read and write the wrapped Entity, and they mark it dirty only
 * when a value really changes. MappedSystemAreaShowCommand and ShowMappedJobsCommand call async
 * loaders that share the busy counter and the current cancellation token, query the PMS library
 * data service, and publish results through SystemAreaList and MappedJobs. System areas are
 * fetched again on every command run. Mapped jobs load only once, because any assigned collection,
 * even an empty one, blocks later loads. Cleanup drops the lists, the cached commands and the
 * SelectionChanged handler before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReportFormLibraryViewModel : BaseEntityWrapper<ReportFormLibrary>
    {
        #region public method

        /// <summary>
        /// Each property below follows one pattern. With no Entity wrapped, the getter returns null
        /// or the type's default, and the setter does nothing at all, not even a change
        /// notification. With an Entity, an unequal value is written and AddConditionalIsDirty is
        /// called. PropertyChanged is raised even when the value was equal, so bindings refresh
        /// without the record being marked dirty.
        /// </summary>
        public string FormId
        {
            get
            {
                return Entity?.FormId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormId, value))
                    {
                        Entity.FormId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FormId);
                }
            }
        }

        public string PjlId
        {
            get
            {
                return Entity?.PjlId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PjlId, value))
                    {
                        Entity.PjlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PjlId);
                }
            }
        }

        public string FormName
        {
            get
            {
                return Entity?.FormName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormName, value))
                    {
                        Entity.FormName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FormName);
                }
            }
        }

        public string PgrId
        {
            get
            {
                return Entity?.PgrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PgrId);
                }
            }
        }

        /// <summary>
        /// Reads 0 when no Entity is wrapped, so a missing record and a record with a zero count
        /// look the same to bindings.
        /// </summary>
        public int Count
        {
            get
            {
                return Entity?.Count ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares their values, so setting 5 over 5
                    // skips the dirty mark but still notifies below.
                    if (!object.Equals(Entity.Count, value))
                    {
                        Entity.Count = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Count);
                }
            }
        }

        public string SystemAreaName
        {
            get
            {
                return Entity?.SystemAreaName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SystemAreaName);
                }
            }
        }

        public int MappedJobsCount
        {
            get
            {
                return Entity?.MappedJobsCount ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedJobsCount, value))
                    {
                        Entity.MappedJobsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MappedJobsCount);
                }
            }
        }

        /// <summary>
        /// Reads false when no Entity is wrapped.
        /// </summary>
        public bool IsSelectedSystemAreaMapped
        {
            get
            {
                return Entity?.IsSelectedSystemAreaMapped ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSelectedSystemAreaMapped, value))
                    {
                        Entity.IsSelectedSystemAreaMapped = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsSelectedSystemAreaMapped);
                }
            }
        }

        #endregion


        /// <summary>
        /// This is a public delegate field rather than an event, so any holder can replace or clear
        /// it. OnIsSelectedChanged invokes it only when it is non-null, and Cleanup sets it back to
        /// null.
        /// </summary>
        public Action SelectionChanged;

        private bool _isSelected;
        /// <summary>
        /// Backing list for SystemAreaList. It holds the same instance the service returned, so the
        /// Clear in Cleanup empties that instance for every holder of the reference.
        /// </summary>
        private List<string> _systemAreaList;
        /// <summary>
        /// Backing collection for MappedJobs. Null means the jobs have not been loaded yet, which
        /// is the condition GetMappedJobs tests.
        /// </summary>
        private SpecialisedObservableCollection<GenericMaintenanceJobDetailViewModel> _mappedJobs;

        #region Commands

        private RelayCommand _mappedSystemAreaShowCommand = null;
        public RelayCommand MappedSystemAreaShowCommand
        {
            get
            {
                // Created on first access and then reused. After Cleanup nulls the field, the next
                // access builds a fresh command.
                return _mappedSystemAreaShowCommand ?? (_mappedSystemAreaShowCommand = new RelayCommand(MappedSystemAreas));
            }
        }

        private RelayCommand _showMappedJobsCommand = null;
        public RelayCommand ShowMappedJobsCommand
        {
            get
            {
                return _showMappedJobsCommand ?? (_showMappedJobsCommand = new RelayCommand(ShowMappedJobs));
            }
        }

        #endregion

        #region Command 

        /// <summary>
        /// Forwards to whatever single delegate is stored in SelectionChanged; with none assigned,
        /// nothing happens.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            if (SelectionChanged != null)
            {
                this.SelectionChanged();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Loads the system areas mapped to this form.
        /// </summary>
        private async void MappedSystemAreas()
        {
            // Being async void, this handler cannot be awaited by the RelayCommand, so any
            // exception other than cancellation surfaces here instead of reaching a caller.
            await GetMappedSystemAreasAsync();
        }

        private async Task GetMappedSystemAreasAsync()
        {
            // The busy counter is raised before any work and lowered in the finally block, so it
            // stays balanced on success, on cancellation and on a thrown service error.
            this.AddIsBusy();
            // The current token is released before a new one is created. The new token then
            // becomes the one shared by this view model's loaders and is the one passed to the
            // service.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();

            List<string> systemAreas = null;

            // Prefers FormId and falls back to PjlId only when FormId is null. Example: FormId
            // null and PjlId "A1" gives "A1". FormId "" is not null, so formId is "" and the
            // whitespace check below skips the service call.
            string formId = Entity.FormId != null ? Entity.FormId : Entity.PjlId;

            try
            {
                if (!string.IsNullOrWhiteSpace(formId))
                {
                    systemAreas = await VMService.DataService.PMSLibraryService.GetMappedSystemAreaForReportForm(formId, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            // A cancelled or skipped call leaves systemAreas null, and an empty result has no
            // items. In both cases the previous SystemAreaList is kept and no notification is
            // raised; only a non-empty list replaces it.
            if (systemAreas != null && systemAreas.Any())
            {
                SystemAreaList = systemAreas;
            }
        }

        /// <summary>
        /// Loads the jobs mapped to this form.
        /// </summary>
        private async void ShowMappedJobs()
        {
            // Same async void wrapper shape as MappedSystemAreas, here around the one-time jobs
            // load.
            await GetMappedJobs();
        }

        private async Task GetMappedJobs()
        {
            // Loads only while MappedJobs is null. Once any collection is assigned, later command
            // runs return at once until Cleanup clears _mappedJobs.
            if (MappedJobs == null)
            {
                this.AddIsBusy();
                this.ReleaseCurrentCancelationToken();
                CancellationToken token = this.CreateCurrentCancelationToken();

                List<GenericMaintenanceJobDetail> jobs = null;

                try
                {
                    // Unlike the system-area load, this one keys only on PjlId, with no FormId
                    // fallback. A null or blank PjlId skips the call and leads to an empty
                    // collection.
                    if (!string.IsNullOrWhiteSpace(PjlId))
                    {
                        jobs = await VMService.DataService.PMSLibraryService.GetMappedGenericJobForReportForm(PjlId, token);
                    }
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (jobs != null && jobs.Any())
                {
                    // Each returned job is wrapped in its own GenericMaintenanceJobDetailViewModel
                    // that shares this view model's NavigationContext.
                    MappedJobs = new SpecialisedObservableCollection<GenericMaintenanceJobDetailViewModel>(this.NavigationContext, jobs.Select(x => new GenericMaintenanceJobDetailViewModel(x, NavigationContext)));
                }
                else
                {
                    // A null result (cancelled, skipped or nothing returned) or an empty list
                    // still assigns an empty collection. That marks the jobs as loaded, so a
                    // cancelled load is not retried on the next command run.
                    MappedJobs = new SpecialisedObservableCollection<GenericMaintenanceJobDetailViewModel>(this.NavigationContext);
                }
            }
        }

        #endregion
        /// <summary>
        /// After this runs, MappedJobs reads null again, so a later ShowMappedJobsCommand would
        /// load the jobs anew through a newly built command.
        /// </summary>
        public override void Cleanup()
        {
            if (_systemAreaList != null)
            {
                _systemAreaList.Clear();
                _systemAreaList = null;
            }

            if (_mappedJobs != null)
            {
                _mappedJobs.Cleanup();
                _mappedJobs = null;
            }

            _mappedSystemAreaShowCommand = null;
            _showMappedJobsCommand = null;

            if (SelectionChanged != null)
            {
                SelectionChanged = null;
            }

            base.Cleanup();
        }

        public List<string> SystemAreaList
        {
            get { return _systemAreaList; }
            // Assigns and notifies on every set, with no equality check and no dirty marking,
            // since the list is not part of the wrapped Entity.
            set
            {
                _systemAreaList = value;
                RaisePropertyChanged(() => SystemAreaList);
            }
        }

        public SpecialisedObservableCollection<GenericMaintenanceJobDetailViewModel> MappedJobs
        {
            get { return _mappedJobs; }
            // Raises PropertyChanged on every assignment, even when the same instance is assigned
            // again.
            set
            {
                _mappedJobs = value;
                RaisePropertyChanged(() => MappedJobs);
            }
        }
    }
}
