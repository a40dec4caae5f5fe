/*
 * Wraps one crew optimiser result summary for a planning cell so a view can bind to its counts,
 * draw a doughnut from four of them, offer a selection checkbox and load that cell's vessel
 * summaries on demand. The entity-backed properties read from and write through to the wrapped
 * entity. The selection, checkbox, request and list properties live only in this wrapper.
 * OnInitialised runs once at construction and derives the checkbox visibility and doughnut data
 * from the entity counts. The command fills the vessel list asynchronously using RequestId and
 * PlanningCellId, and Cleanup releases both collections and the selection callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewOptimiserResultPlanningCellSummaryViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Crew.CrewOptimiserResultPlanningCellSummary>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewOptimiserResultPlanningCellSummaryViewModel(EvraTo.DataServices.Shared.Contracts.Crew.CrewOptimiserResultPlanningCellSummary entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewOptimiserResultPlanningCellSummaryViewModel(EvraTo.DataServices.Shared.Contracts.Crew.CrewOptimiserResultPlanningCellSummary entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has received the entity, so the counts OnInitialised
            // reads come from the supplied entity.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CrewOptimiserResultPlanningCellSummaryViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Public delegate field that Cleanup sets to null, so the wrapper stops holding a
        /// reference to whatever callback it was given.
        /// </summary>
        public Action OnSelectionChanged;

        private SpecialisedObservableCollection<int> _resultPlanningCellDoughnut;
        private bool _isPlanningCellSelected;
        private bool _isCheckBoxVisible;
        private string _requestId;
        private SpecialisedObservableCollection<OptResultVesselSummaryViewModel> _vesselSummaryList;
        /// <summary>
        /// The same pattern holds for every entity-backed property. With no entity the getter
        /// returns null (or 0) and the setter does nothing. With an entity, dirty tracking is added
        /// only when the value actually differs, but PropertyChanged is raised on every set, even
        /// an unchanged one.
        /// </summary>
        public string PlanningCellId
        {
            get
            {
                if (Entity == null)
                    return null;
                return Entity.PlanningCellId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningCellId, value))
                    {
                        Entity.PlanningCellId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCellId);
                }
            }
        }

        public string PlanningCellName
        {
            get
            {
                if (Entity == null)
                    return null;
                return Entity.PlanningCellName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningCellName, value))
                    {
                        Entity.PlanningCellName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCellName);
                }
            }
        }

        public string OfficeName
        {
            get
            {
                if (Entity == null)
                    return null;
                return Entity.OfficeName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeName, value))
                    {
                        Entity.OfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeName);
                }
            }
        }

        public string ManagerName
        {
            get
            {
                if (Entity == null)
                    return null;
                return Entity.ManagerName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagerName, value))
                    {
                        Entity.ManagerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagerName);
                }
            }
        }

        /// <summary>
        /// Numeric properties return 0 when there is no entity, so a missing entity looks like an
        /// all-zero summary to OnInitialised.
        /// </summary>
        public int VesselCount
        {
            get
            {
                if (Entity == null)
                    return 0;
                return Entity.VesselCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselCount, value))
                    {
                        Entity.VesselCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselCount);
                }
            }
        }

        public int SolvedBerthCount
        {
            get
            {
                if (Entity == null)
                    return 0;
                return Entity.SolvedBerthCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SolvedBerthCount, value))
                    {
                        Entity.SolvedBerthCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SolvedBerthCount);
                }
            }
        }

        public int SlotCount
        {
            get
            {
                if (Entity == null)
                    return 0;
                return Entity.SlotCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SlotCount, value))
                    {
                        Entity.SlotCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SlotCount);
                }
            }
        }


        public int RelieverCount
        {
            get
            {
                if (Entity == null)
                    return 0;
                return Entity.RelieverCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverCount, value))
                    {
                        Entity.RelieverCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverCount);
                }
            }
        }

        public int RecruitmentCount
        {
            get
            {
                if (Entity == null)
                    return 0;
                return Entity.RecruitmentCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecruitmentCount, value))
                    {
                        Entity.RecruitmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecruitmentCount);
                }
            }
        }

        /// <summary>
        /// This count decides checkbox visibility only when OnInitialised reads it at construction.
        /// Setting it later does not show or hide the checkbox.
        /// </summary>
        public int ActionPendingCount
        {
            get
            {
                if (Entity == null)
                    return 0;
                return Entity.ActionPendingCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionPendingCount, value))
                    {
                        Entity.ActionPendingCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionPendingCount);
                }
            }
        }

        /// <summary>
        /// Builds a fresh contract object for the wrapper and passes true as the third base
        /// argument, where the existing-entity constructor passes false.
        /// </summary>
        public CrewOptimiserResultPlanningCellSummaryViewModel(Services.INavigationContext context, bool isStartMarkingDirty) : base( new EvraTo.DataServices.Shared.Contracts.Crew.CrewOptimiserResultPlanningCellSummary(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        void OnInitialised()
        {
            // For example, 2 pending actions make the checkbox visible. With 0 it stays hidden,
            // and ChangePlanningCellSelection then ignores this cell.
            IsCheckBoxVisible = ActionPendingCount > 0 ? true : false;
            // When all four counts are zero the doughnut is null, so the view gets no data instead
            // of a ring of zeroes.
            if(SolvedBerthCount == 0 && SlotCount == 0 && RelieverCount == 0 && RecruitmentCount == 0)
            {
                ResultPlanningCellDoughnut = null;
            }
            else
            {
                // The order is fixed: solved berths, slots, relievers, recruitment. Counts 3, 0,
                // 2, 1 give [3, 0, 2, 1], and zero entries are kept so each position keeps its
                // meaning. This is a snapshot, so later count changes are not reflected.
                ResultPlanningCellDoughnut = new SpecialisedObservableCollection<int>
                {
                    SolvedBerthCount,
                    SlotCount,
                    RelieverCount,
                    RecruitmentCount
                };
            }

            
            // Always starts as a new empty collection, so the first fetch can clear and add to it
            // directly.
            VesselSummaryList = new SpecialisedObservableCollection<OptResultVesselSummaryViewModel>();
        }
        public RelayCommand GetVesselSummaryCommand
        {
            get
            {
                // Created on the first read and reused for every later read.
                return _getVesselSummaryCommand ?? (_getVesselSummaryCommand = new RelayCommand(GetVesselSummaryAsync));
            }
        }

        RelayCommand _getVesselSummaryCommand;
        /// <summary>
        /// Invokes the callback only when one is assigned.
        /// </summary>
        void RaiseOnSelectionChanged()
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Applies a select-all state to this cell. Cells with a hidden checkbox are skipped, so
        /// their selection stays as it was. It writes the field and raises the change, which has
        /// the same effect as the setter.
        /// </summary>
        public void ChangePlanningCellSelection(bool isAllSelected)
        {
            if (IsCheckBoxVisible)
            {
                _isPlanningCellSelected = isAllSelected;
                RaisePropertyChanged(() => IsPlanningCellSelected);
            }
        }
        public void GetVesselSummaryAsync()
        {
            // Starts the fetch with the current cancellation token and returns without awaiting.
            // The task is kept only in a local.
            Task task = GetResultVesselSummary(GetCurrentCancellationToken());
        }
        public async Task GetResultVesselSummary(CancellationToken token)
        {
            // Previous results are cleared before the request starts, so the list is empty while
            // loading.
            if (VesselSummaryList != null && VesselSummaryList.Any())
                VesselSummaryList.Clear();

            // Starts as an empty list, so if the call is cancelled the check below adds nothing.
            List<Contracts.Custom.Crew.OptResultVesselSummary> tempVesselSummaryList = new List<Contracts.Custom.Crew.OptResultVesselSummary>();
            // Paired with RemoveIsBusy in the finally block, so the busy state is released after
            // success, cancellation or any other exception.
            AddIsBusy();
            try
            {
                // RequestId does not come from the entity, so the caller must set it before this
                // runs. It is sent together with PlanningCellId.
                tempVesselSummaryList = await VMService.DataService.CrewingDataserviceAPI.GetOptResultVesselSummary(RequestId, PlanningCellId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result leaves the list empty.
            if (tempVesselSummaryList != null && tempVesselSummaryList.Any())
            {
                // Each result is wrapped with this view model's navigation context and false as
                // the third argument. The whole batch is added in one AddRange call.
                VesselSummaryList.AddRange(tempVesselSummaryList.Select(x => new OptResultVesselSummaryViewModel(x, NavigationContext, false)).ToList());
            }
        }

        /// <summary>
        /// For each collection, the items are cleaned before the collection itself. Each is then
        /// nulled through its setter, which raises PropertyChanged. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if(ResultPlanningCellDoughnut != null)
            {
                ResultPlanningCellDoughnut.CleanupItems();
                ResultPlanningCellDoughnut.Cleanup();
                ResultPlanningCellDoughnut = null;
            }

            if(VesselSummaryList != null)
            {
                VesselSummaryList.CleanupItems();
                VesselSummaryList.Cleanup();
                VesselSummaryList = null;
            }

            OnSelectionChanged = null;
            base.Cleanup();
        }

        public SpecialisedObservableCollection<int> ResultPlanningCellDoughnut
        {
            get { return _resultPlanningCellDoughnut; }
            set
            {
                _resultPlanningCellDoughnut = value;
                RaisePropertyChanged(() => ResultPlanningCellDoughnut);
            }
        }

        /// <summary>
        /// Assigns and raises the change without checking IsCheckBoxVisible, unlike
        /// ChangePlanningCellSelection.
        /// </summary>
        public bool IsPlanningCellSelected
        {
            get { return _isPlanningCellSelected; }
            set
            {
                _isPlanningCellSelected = value;
                RaisePropertyChanged(() => IsPlanningCellSelected);
            }
        }

        public bool IsCheckBoxVisible
        {
            get { return _isCheckBoxVisible; }
            set
            {
                _isCheckBoxVisible = value;
                RaisePropertyChanged(() => IsCheckBoxVisible);
            }
        }

        /// <summary>
        /// Held only in the wrapper, not the entity, so setting it never marks anything dirty.
        /// </summary>
        public string RequestId
        {
            get { return _requestId; }
            set
            {
                _requestId = value;
                RaisePropertyChanged(() => RequestId);
            }
        }

        /// <summary>
        /// Cleanup sets this to null.
        /// </summary>
        public SpecialisedObservableCollection<OptResultVesselSummaryViewModel> VesselSummaryList
        {
            get { return _vesselSummaryList; }
            set
            {
                _vesselSummaryList = value;
                RaisePropertyChanged(() => VesselSummaryList);
            }
        }
    }
}
