/*
 * Wraps a CopyToVesselRequest entity and pairs its entity-backed properties with a list of mapped
 * components that lives only on the view model. Construction runs OnInitialised, which registers
 * two validation rules and creates an empty component list. Callers then grow or shrink that list
 * through MapComponents, RemoveMappedComponents and RemoveAllMappedComponents. Each of these ends
 * by recomputing MappedComponentsCount, which the second validation rule reads.
 * ViewComponentsCommand hands the vessel, this request's ID and the mapped component IDs to
 * navigation. Cleanup tears down the list, the command and the SelectionChanged callback, after
 * which the list methods do nothing.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CopyToVesselRequestViewModel : BaseEntityWrapper<CopyToVesselRequest>
    {
        /// <summary>
        /// Forwards isStartMarkingDirty with two fixed flags to the base, then registers the
        /// validations and creates the empty mapped list, so MapComponents has a list to add to on
        /// a fresh instance.
        /// </summary>
        public CopyToVesselRequestViewModel(CopyToVesselRequest entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Convenience overload that starts with isStartMarkingDirty set to true.
        /// </summary>
        public CopyToVesselRequestViewModel(CopyToVesselRequest entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// A public delegate field rather than an event, so any holder can overwrite it.
        /// RaiseSelectionChanged calls it only when it is set, and Cleanup clears it to drop the
        /// subscriber.
        /// </summary>
        public System.Action SelectionChanged;

        /// <summary>
        /// View-model-only flags that are neither stored on Entity nor dirty-tracked. If any of the
        /// three is true, the mapped-components rule in CreateValidations applies.
        /// </summary>
        private bool _copySparesToVessel;
        private bool _copyJobToVessel;
        private bool _copyComponentsToVessel;
        /// <summary>
        /// Backing list for MappedComponents. It becomes null after Cleanup or if MappedComponents
        /// is assigned null, and every list method checks for that.
        /// </summary>
        private List<SearchJobMapComponentResponseViewModel> _mappedComponents;
        /// <summary>
        /// Cached count that UpdateMappedComponentsCount refreshes; it is not computed from the
        /// list on each read.
        /// </summary>
        private int _mappedComponentsCount;
        private bool _isSelected;
        private RelayCommand _viewComponentsCommand;

        public RelayCommand ViewComponentsCommand
        {
            get
            {
                // Created on first access and reused afterwards. Cleanup nulls the field, so a
                // later access builds a new command.
                return _viewComponentsCommand ?? (_viewComponentsCommand = new RelayCommand(this.ViewComponents));
            }
        }

        private void OnInitialised()
        {
            CreateValidations();
            InitialiseMappedComponents();
        }

        private void CreateValidations()
        {
            // Lastdate is required only while CopyAllScheduleTask is set. True with a null date
            // yields the message; any other combination yields string.Empty.
            this.AddPropertyValidation(() => Lastdate, () =>
                (CopyAllScheduleTask && Lastdate == null)
                    ? "Last completed date cannot be blank."
                    : string.Empty
            );

            // Reads the cached MappedComponentsCount, not the list, so the rule sees only what the
            // last map or remove call counted. Example: CopyJobToVessel true with a count of 0
            // fails, while all three flags false passes even at 0.
            this.AddPropertyValidation(() => MappedComponentsCount, () =>
                ((_copyComponentsToVessel || _copySparesToVessel || _copyJobToVessel) && MappedComponentsCount <= 0)
                    ? "Atleast one component should be mapped to the vessel."
                    : string.Empty
            );
        }

        private void InitialiseMappedComponents()
        {
            // Keeps any list assigned earlier. Assigning through the property raises
            // PropertyChanged for MappedComponents, while the count stays at its default of 0.
            if (_mappedComponents == null)
            {
                this.MappedComponents = new List<SearchJobMapComponentResponseViewModel>();
            }
        }

        /// <summary>
        /// Counts the mapped components; a missing list counts as none.
        /// </summary>
        private void UpdateMappedComponentsCount()
        {
            // Assigning through the property raises PropertyChanged for MappedComponentsCount
            // every time, even when the number is the same.
            MappedComponentsCount = _mappedComponents != null ? _mappedComponents.Count : 0;
        }

        /// <summary>
        /// Appends without checking for duplicates: mapping the same three items onto a list of two
        /// gives a count of five. The count is refreshed even when nothing is added, and after
        /// Cleanup the list is null, so the count falls to 0.
        /// </summary>
        public void MapComponents(List<SearchJobMapComponentResponseViewModel> components)
        {
            if (components != null && components.Any() && _mappedComponents != null)
            {
                _mappedComponents.AddRange(components);
            }

            UpdateMappedComponentsCount();
        }

        public void RemoveMappedComponents(List<SearchJobMapComponentResponseViewModel> components)
        {
            if (components != null && components.Any() && _mappedComponents != null)
            {
                foreach (var component in components)
                {
                    // List.Remove drops only the first element equal to the argument and ignores
                    // items not in the list, so an item mapped twice needs removing twice.
                    _mappedComponents.Remove(component);
                }
            }

            UpdateMappedComponentsCount();
        }

        public void RemoveAllMappedComponents()
        {
            if (_mappedComponents != null && _mappedComponents.Any())
            {
                // Removes only entries with a non-blank ComponentId; entries whose ComponentId is
                // null or whitespace stay. Example: three entries, one with a blank ID, leave a
                // count of 1.
                _mappedComponents.RemoveAll(c => !string.IsNullOrWhiteSpace(c.ComponentId));
            }

            UpdateMappedComponentsCount();
        }

        public List<string> GetMappedComponentIds()
        {
            if (_mappedComponents != null && _mappedComponents.Any())
            {
                // Keeps list order and duplicates, and yields a null entry for any component that
                // has no ComponentId.
                return _mappedComponents.Select(c => c.ComponentId)?.ToList();
            }
            // Returns null, not an empty list, when nothing is mapped or the list is gone, and
            // ViewComponents passes that null on as MappedComponentIds.
            return null;
        }

        /// <summary>
        /// Opens the component mapping of the vessel, showing the components mapped so far.
        /// </summary>
        private void ViewComponents()
        {
            // VesselId and VesselName come from Entity and are null without one. ParentId is this
            // request's ID from the base wrapper.
            var parameters = new EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter
            {
                VesselId = VesselId,
                VesselName = VesselName,
                ParentId = ID,
                MappedComponentIds = GetMappedComponentIds()
            };
            // Hands off to the planned maintenance navigation service, using this view model's
            // NavigationContext.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateMapComponent(NavigationContext, parameters);
        }

        private void RaiseSelectionChanged()
        {
            // Skips the call when nothing has been assigned to SelectionChanged.
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        public override void Cleanup()
        {
            // Each child's Cleanup runs before the list is cleared and dropped. Afterwards the
            // list methods do nothing, GetMappedComponentIds returns null, and
            // MappedComponentsCount keeps its last value until a list method runs.
            if (_mappedComponents != null)
            {
                if (_mappedComponents.Any())
                {
                    _mappedComponents.ForEach(c => c.Cleanup());
                }

                _mappedComponents.Clear();
                _mappedComponents = null;
            }

            _viewComponentsCommand = null;

            SelectionChanged = null;
            // The base cleanup runs last, after this class has released its own list, command and
            // callback.
            base.Cleanup();
        }

        /// <summary>
        /// The entity-backed properties from here on share one pattern: the setter is a no-op
        /// without Entity, marks dirty only on a value change, and raises PropertyChanged on every
        /// assignment.
        /// </summary>
        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string JobId
        {
            get { return Entity != null ? Entity.JobId : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Drives the Lastdate rule in CreateValidations. Turning it on while Lastdate is null
        /// makes that rule return its message.
        /// </summary>
        public bool CopyAllScheduleTask
        {
            get { return Entity != null ? Entity.CopyAllScheduleTask : default(bool); }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.CopyAllScheduleTask, value))
                    {
                        Entity.CopyAllScheduleTask = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CopyAllScheduleTask);
                }
            }
        }

        public bool CopyAllSpares
        {
            get { return Entity != null ? Entity.CopyAllSpares : default(bool); }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.CopyAllSpares, value))
                    {
                        Entity.CopyAllSpares = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CopyAllSpares);
                }
            }
        }

        public bool CopyAllChildComponents
        {
            get { return Entity != null ? Entity.CopyAllChildComponents : default(bool); }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.CopyAllChildComponents, value))
                    {
                        Entity.CopyAllChildComponents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CopyAllChildComponents);
                }
            }
        }

        /// <summary>
        /// Validation requires it only while CopyAllScheduleTask is true. Null is also what the
        /// getter returns when there is no Entity.
        /// </summary>
        public System.DateTime? Lastdate
        {
            get { return Entity != null ? Entity.Lastdate : default(System.DateTime?); }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.Lastdate, value))
                    {
                        Entity.Lastdate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Lastdate);
                }
            }
        }

        /// <summary>
        /// Nullable, so object.Equals sees null and 0 as different: clearing 0 to null writes the
        /// value and marks dirty.
        /// </summary>
        public int? RunningHoursForecastAverage
        {
            get { return Entity != null ? Entity.RunningHoursForecastAverage : default(int?); }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.RunningHoursForecastAverage, value))
                    {
                        Entity.RunningHoursForecastAverage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunningHoursForecastAverage);
                }
            }
        }

        public int? RevolutionsForecastAverage
        {
            get { return Entity != null ? Entity.RevolutionsForecastAverage : default(int?); }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.RevolutionsForecastAverage, value))
                    {
                        Entity.RevolutionsForecastAverage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RevolutionsForecastAverage);
                }
            }
        }

        public int? EventsForecastAverage
        {
            get { return Entity != null ? Entity.EventsForecastAverage : default(int?); }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.EventsForecastAverage, value))
                    {
                        Entity.EventsForecastAverage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventsForecastAverage);
                }
            }
        }

        public string ResponsibleDepartmentId
        {
            get { return Entity != null ? Entity.ResponsibleDepartmentId : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.ResponsibleDepartmentId, value))
                    {
                        Entity.ResponsibleDepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleDepartmentId);
                }
            }
        }

        public string ResponsibleRankId
        {
            get { return Entity != null ? Entity.ResponsibleRankId : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.ResponsibleRankId, value))
                    {
                        Entity.ResponsibleRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleRankId);
                }
            }
        }

        public string ApproverRankId
        {
            get { return Entity != null ? Entity.ApproverRankId : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.ApproverRankId, value))
                    {
                        Entity.ApproverRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverRankId);
                }
            }
        }

        public bool IsCritical
        {
            get { return Entity != null ? Entity.IsCritical : default(bool); }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public bool? CopyJobWithPPMComponent
        {
            get { return Entity != null ? Entity.CopyJobWithPPMComponent : default(bool?); }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.CopyJobWithPPMComponent, value))
                    {
                        Entity.CopyJobWithPPMComponent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CopyJobWithPPMComponent);
                }
            }
        }

        public string ComponentList
        {
            get { return Entity != null ? Entity.ComponentList : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.ComponentList, value))
                    {
                        Entity.ComponentList = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentList);
                }
            }
        }

        public string CMTSource
        {
            get { return Entity != null ? Entity.CMTSource : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.CMTSource, value))
                    {
                        Entity.CMTSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CMTSource);
                }
            }
        }

        public string CMTGrade
        {
            get { return Entity != null ? Entity.CMTGrade : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.CMTGrade, value))
                    {
                        Entity.CMTGrade = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CMTGrade);
                }
            }
        }

        public string CMTAnalysingCompany
        {
            get { return Entity != null ? Entity.CMTAnalysingCompany : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.CMTAnalysingCompany, value))
                    {
                        Entity.CMTAnalysingCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CMTAnalysingCompany);
                }
            }
        }

        public string CMTTemplate
        {
            get { return Entity != null ? Entity.CMTTemplate : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.CMTTemplate, value))
                    {
                        Entity.CMTTemplate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CMTTemplate);
                }
            }
        }

        public bool? CopySpareWithPPMComponent
        {
            get { return Entity != null ? Entity.CopySpareWithPPMComponent : default(bool?); }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.CopySpareWithPPMComponent, value))
                    {
                        Entity.CopySpareWithPPMComponent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CopySpareWithPPMComponent);
                }
            }
        }

        public string SpareList
        {
            get { return Entity != null ? Entity.SpareList : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.SpareList, value))
                    {
                        Entity.SpareList = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpareList);
                }
            }
        }

        public string ParentPtrId
        {
            get { return Entity != null ? Entity.ParentPtrId : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.ParentPtrId, value))
                    {
                        Entity.ParentPtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentPtrId);
                }
            }
        }

        public string PgrId
        {
            get { return Entity != null ? Entity.PgrId : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        /// <summary>
        /// The setter swaps the whole list without refreshing MappedComponentsCount, and it raises
        /// PropertyChanged even for the same instance. The count catches up only on the next
        /// MapComponents or remove call.
        /// </summary>
        public List<SearchJobMapComponentResponseViewModel> MappedComponents
        {
            get { return _mappedComponents; }
            set
            {
                _mappedComponents = value;
                RaisePropertyChanged(() => MappedComponents);
            }
        }

        /// <summary>
        /// The public setter writes the cached count directly. Because the mapped-components rule
        /// reads this value, setting it out of step with the list changes the validation result.
        /// </summary>
        public int MappedComponentsCount
        {
            get { return _mappedComponentsCount; }
            set
            {
                _mappedComponentsCount = value;
                RaisePropertyChanged(() => MappedComponentsCount);
            }
        }

        /// <summary>
        /// Local flag, neither saved on Entity nor dirty-tracked. When true, the mapped-components
        /// rule requires at least one mapping.
        /// </summary>
        public bool CopyJobToVessel
        {
            get { return _copyJobToVessel; }
            set
            {
                _copyJobToVessel = value;
                RaisePropertyChanged(() => CopyJobToVessel);
            }
        }
    }}
