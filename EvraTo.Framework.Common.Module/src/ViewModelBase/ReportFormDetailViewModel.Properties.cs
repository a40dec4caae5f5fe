/*
 * Wraps a ReportFormDetail entity as a bindable view model. Each entity-backed property reads from
 * the entity and writes through to it, flags the wrapper dirty only on a real change, and then
 * raises PropertyChanged. The constructors hand the entity to the base wrapper and then derive
 * IsSelected from PgrId, so a form that already has a PgrId starts selected and fires
 * OnIsSelectedChanged during construction. VesselId, SystemAreaList and MappedJobs are held on the
 * view model, not on the entity. MappedSystemAreas and ShowMappedJobs start their async loaders
 * without awaiting them.
 */
using System;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using Newtonsoft.Json;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.Common.Module.ViewModelBase 
{
    public partial class ReportFormDetailViewModel : BaseEntityWrapper<ReportFormDetail>
    {
        #region properties

        public string FormId
        {
            // With no Entity the getter yields null rather than throwing, and the setter below
            // drops the value silently and raises nothing.
            get { return (Entity != null) ? Entity.FormId : null; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal, so assigning null over null, or the
                    // same text again, writes nothing and leaves the dirty state alone.
                    if (!Object.Equals(Entity.FormId, value))
                    {
                        Entity.FormId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value did not change, as long as an
                    // Entity exists.
                    RaisePropertyChanged(() => FormId);
                }
            }
        }

        public string PjlId
        {
            get { return (Entity != null) ? Entity.PjlId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PjlId, value))
                    {
                        Entity.PjlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjlId);
                }
            }
        }

        public string FormName
        {
            get { return (Entity != null) ? Entity.FormName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FormName, value))
                    {
                        Entity.FormName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormName);
                }
            }
        }

        public string PgrId
        {
            get { return (Entity != null) ? Entity.PgrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public int Count
        {
            // With no Entity the count reads as 0.
            get { return (Entity != null) ? Entity.Count : 0; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both ints and compares their values, so setting 5 over 5
                    // counts as no change.
                    if (!Object.Equals(Entity.Count, value))
                    {
                        Entity.Count = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Count);
                }
            }
        }

        public string SystemAreaName
        {
            get { return (Entity != null) ? Entity.SystemAreaName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaName);
                }
            }
        }

        public int MappedJobsCount
        {
            get { return (Entity != null) ? Entity.MappedJobsCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MappedJobsCount, value))
                    {
                        Entity.MappedJobsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedJobsCount);
                }
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Chains with isStartMarkingDirty set to true.
        /// </summary>
        public ReportFormDetailViewModel(ReportFormDetail entity, INavigationContext context)
                                         : this(entity, context, true)
        {
        }
        /// <summary>
        /// Wraps an existing entity: the third base argument is false here, whereas the
        /// constructors that create a new ReportFormDetail pass true.
        /// </summary>
        public ReportFormDetailViewModel(ReportFormDetail entity, INavigationContext context, bool isStartMarkingDirty)
                                         : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        public ReportFormDetailViewModel(INavigationContext context) : this(context, true)
        {
        }
        public ReportFormDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
                                         : base(new ReportFormDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Skips OnInitialised, so IsSelected keeps its default of false whatever PgrId holds.
        /// </summary>
        public ReportFormDetailViewModel()
        {
        }
        #endregion
        #region Methods
        private void OnInitialised()
        {
            // A whitespace-only PgrId counts as absent: null, empty or "  " gives false, and any
            // other text gives true.
            IsSelected = !string.IsNullOrWhiteSpace(this.PgrId);
        }
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Set returns true only when the stored value actually changes, so
                // OnIsSelectedChanged runs once per change and not on repeated assignments of the
                // same value.
                if(Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        public string VesselId
        {
            get => _vesselId;
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        public List<string> SystemAreaList
        {
            get => _systemAreaList;
            set
            {
                Set(() => SystemAreaList, ref _systemAreaList, value);
            }
        }
        public SpecialisedObservableCollection<JobDetailViewModel> MappedJobs
        {
            get => _mappedJobs;
            set
            {
                Set(() => MappedJobs, ref _mappedJobs, value);
            }
        }

        private void MappedSystemAreas()
        {
            // The task is discarded, so this returns at once and any fault carried by the task is
            // not observed here.
            _ = GetMappedSystemAreasAsync();
        }

        private void ShowMappedJobs()
        {
            // Same fire-and-forget pattern as MappedSystemAreas: the caller does not wait for the
            // jobs to load.
            _ = GetMappedJobs();
        }

        #endregion
    }
}
