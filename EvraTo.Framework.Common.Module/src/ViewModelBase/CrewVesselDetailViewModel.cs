/*
 * Wraps a CrewVesselDetail entity for data binding and lets the user unmap report rules from the
 * vessel. Each scalar property reads straight from the entity, falling back to the type's default
 * when there is none. Its setter writes and marks the wrapper dirty only when the value really
 * changes, yet raises PropertyChanged on every set while an entity exists. The rule list lives in
 * VesselReportRules, and InitialsedVesselReportList must be called after it is assigned so that
 * selection changes re-evaluate UnMapVesselRulesCommand. Running that command asks for
 * confirmation. Once confirmed, it deactivates saved rules, records every selected rule in
 * UnMappedVesselRules, raises OnSelectedVesselRulesUnmapped and then removes the rules from the
 * list.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Crew;
using System.Linq;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewVesselDetailViewModel : BaseEntityWrapper<CrewVesselDetail>
    {
        /// <summary>
        /// Passes nothing to the base class. While Entity is null, every getter below returns its
        /// type's default and every setter returns without storing anything or raising a
        /// notification.
        /// </summary>
        public CrewVesselDetailViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewVesselDetailViewModel(CrewVesselDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewVesselDetailViewModel(CrewVesselDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CrewVesselDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CrewVesselDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewVesselDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Backing store for VesselReportRules. It is held here rather than on the entity, so
        /// replacing it never marks the wrapper dirty.
        /// </summary>
        SpecialisedObservableCollection<HobGroupReportRuleDetailsViewModel> _vesselReportRules;
        #region "Public Properties"

        /// <summary>
        /// Setter pattern used by all the entity-backed properties below: object.Equals decides
        /// whether the value changed. Only then is the entity written and AddConditionalIsDirty
        /// called, but PropertyChanged is raised either way, so re-setting "V1" over "V1" refreshes
        /// bindings without dirtying. A null and an empty string count as different values here.
        /// </summary>
        public string CrewPoolVesselId
        {
            get { return Entity == null ? null : Entity.CrewPoolVesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPoolVesselId, value))
                    {
                        Entity.CrewPoolVesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolVesselId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                if (Entity != null)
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
            get { return Entity == null ? null : Entity.VesselName; }
            set
            {
                if (Entity != null)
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

        public string VesselOwnerName
        {
            get { return Entity == null ? null : Entity.VesselOwnerName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselOwnerName, value))
                    {
                        Entity.VesselOwnerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselOwnerName);
                }
            }
        }

        public string VesselFlagId
        {
            get { return Entity == null ? null : Entity.VesselFlagId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselFlagId, value))
                    {
                        Entity.VesselFlagId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselFlagId);
                }
            }
        }

        public string VesselFlagDescription
        {
            get { return Entity == null ? null : Entity.VesselFlagDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselFlagDescription, value))
                    {
                        Entity.VesselFlagDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselFlagDescription);
                }
            }
        }

        /// <summary>
        /// Reads as 0 when there is no entity. object.Equals compares the boxed ints by value, so
        /// setting 5 over 5 leaves the dirty state alone.
        /// </summary>
        public int OnboardCrewCount
        {
            get { return Entity == null ? default(int) : Entity.OnboardCrewCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardCrewCount, value))
                    {
                        Entity.OnboardCrewCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardCrewCount);
                }
            }
        }

        public string CrewPoolDescription
        {
            get { return Entity == null ? null : Entity.CrewPoolDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPoolDescription, value))
                    {
                        Entity.CrewPoolDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolDescription);
                }
            }
        }

        public string PlanningFleetDescription
        {
            get { return Entity == null ? null : Entity.PlanningFleetDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlanningFleetDescription, value))
                    {
                        Entity.PlanningFleetDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningFleetDescription);
                }
            }
        }

        public string CrewPoolManager
        {
            get { return Entity == null ? null : Entity.CrewPoolManager; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPoolManager, value))
                    {
                        Entity.CrewPoolManager = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolManager);
                }
            }
        }

        public bool IsDefault
        {
            get { return Entity == null ? default(bool) : Entity.IsDefault; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDefault, value))
                    {
                        Entity.IsDefault = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefault);
                }
            }
        }

        public string CrewCoordinatorPotId
        {
            get { return Entity == null ? null : Entity.CrewCoordinatorPotId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewCoordinatorPotId, value))
                    {
                        Entity.CrewCoordinatorPotId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewCoordinatorPotId);
                }
            }
        }

        /// <summary>
        /// For this nullable count, object.Equals(null, null) is true, but null and 0 differ, so
        /// changing null to 0 marks the wrapper dirty.
        /// </summary>
        public int? CellCount
        {
            get { return Entity == null ? default(int?) : Entity.CellCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CellCount, value))
                    {
                        Entity.CellCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CellCount);
                }
            }
        }

        public string DefaultCellId
        {
            get { return Entity == null ? null : Entity.DefaultCellId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DefaultCellId, value))
                    {
                        Entity.DefaultCellId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefaultCellId);
                }
            }
        }

        public int? AssignToMobilisationCellSiteCount
        {
            get { return Entity == null ? default(int?) : Entity.AssignToMobilisationCellSiteCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssignToMobilisationCellSiteCount, value))
                    {
                        Entity.AssignToMobilisationCellSiteCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssignToMobilisationCellSiteCount);
                }
            }
        }

        /// <summary>
        /// Nullable dates compare through DateTime.Equals, which compares ticks only. Two values
        /// with the same ticks but a different Kind count as equal and do not dirty the wrapper.
        /// </summary>
        public DateTime? VesselStartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.VesselStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselStartDate, value))
                    {
                        Entity.VesselStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselStartDate);
                }
            }
        }

        public DateTime? VesselEndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.VesselEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselEndDate, value))
                    {
                        Entity.VesselEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselEndDate);
                }
            }
        }

        public bool IsCancelled
        {
            get { return Entity == null ? default(bool) : Entity.IsCancelled; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }

        /// <summary>
        /// The setter replaces the collection without comparing or dirtying. It does not hook the
        /// new collection's selection callback, so call InitialsedVesselReportList afterwards or
        /// the unmap command will not react to selection changes.
        /// </summary>
        public SpecialisedObservableCollection<HobGroupReportRuleDetailsViewModel> VesselReportRules
        {
            get
            {
                return _vesselReportRules;
            }
            set
            {
                _vesselReportRules = value;
                RaisePropertyChanged(() => VesselReportRules);
            }
        }

        #endregion

        #region "Commands"

        /// <summary>
        /// Created lazily on the first read of UnMapVesselRulesCommand and reused after that.
        /// </summary>
        RelayCommand _unMapVesselRulesCommand;

        public RelayCommand UnMapVesselRulesCommand
        {
            // CanRemoveVesselMappedRules is the command's can-execute predicate. It is re-queried
            // whenever RaiseCommandChanges runs.
            get { return _unMapVesselRulesCommand ?? (_unMapVesselRulesCommand = new RelayCommand(RemoveVesselMappedRules, CanRemoveVesselMappedRules)); }
        }

        #endregion
        #region "Events"

        /// <summary>
        /// Raised after a confirmed unmap with a list copy of the selected rules. The copy is taken
        /// before the rules leave VesselReportRules.
        /// </summary>
        public event Action<List<HobGroupReportRuleDetailsViewModel>> OnSelectedVesselRulesUnmapped;

        #endregion

        /// <summary>
        /// Only added to in this class, never cleared. Repeated unmaps therefore accumulate here
        /// for the lifetime of the wrapper.
        /// </summary>
        private readonly List<HobGroupReportRuleDetailsViewModel> _unMappedVesselRules = new List<HobGroupReportRuleDetailsViewModel>();

        /// <summary>
        /// Every rule unmapped from the vessel so far, saved ones switched off and new ones as they were.
        /// </summary>
        public List<HobGroupReportRuleDetailsViewModel> UnMappedVesselRules
        {
            get { return _unMappedVesselRules; }
        }

        #region "Methods"
        /// <summary>
        /// Called once VesselReportRules has been given its rules: a change of the rules selected
        /// re-evaluates the unmap command.
        /// </summary>
        public void InitialsedVesselReportList()
        {
            if (VesselReportRules != null)
            {
                // Plain assignment, so it replaces whatever callback the collection already had
                // rather than adding to it.
                VesselReportRules.OnSelectedItemsChanged = RaiseCommandChanges;
            }
        }

        /// <summary>
        /// Method used to raise command changes
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // Reading the property creates the command if needed. Then bound controls are told to
            // re-query CanRemoveVesselMappedRules before the base class raises its own command
            // changes.
            if (UnMapVesselRulesCommand != null)
                UnMapVesselRulesCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Method used to check the condition for unmapping the vessel rules
        /// </summary>
        bool CanRemoveVesselMappedRules()
        {
            // All four checks must pass, and they short-circuit left to right, so a null list or
            // null selection never reaches Any(). For example, three rules with none selected
            // gives false and disables the command.
            return VesselReportRules != null && VesselReportRules.Any() && VesselReportRules.SelectedItems != null && VesselReportRules.SelectedItems.Any();
        }

        void RemoveVesselMappedRules()
        {
            // The list or selection may have changed since the can-execute check, so the condition
            // is tested again before asking for confirmation.
            if (CanRemoveVesselMappedRules())
            {
                // Nothing is unmapped here. The dialog passes its result to
                // UnMapSellectedRulesFromVessels, which does the work only on a positive answer.
                VMService.DialogService.Confirm("Are you sure you want to unmap selected rules?", res => UnMapSellectedRulesFromVessels(res));

            }
        }

        void UnMapSellectedRulesFromVessels(bool? isConfirm)
        {
            // GetValueOrDefault turns a null result into false, so a dismissed dialog cancels just
            // like a "No".
            if (isConfirm.GetValueOrDefault())
            {
                // The loop only reads SelectedItems and modifies no collection. The selected rules
                // are removed after the loop, once the event has been raised.
                foreach (HobGroupReportRuleDetailsViewModel vesselRule in VesselReportRules.SelectedItems)
                {
                    // A rule with a non-empty HobReportRuleId is treated as already saved and is
                    // switched off rather than dropped. A rule whose id is null or empty is
                    // recorded unchanged. For example, selecting a saved rule "R7" and a new rule
                    // with no id gives one inactive rule and one untouched rule, and both are
                    // added below.
                    if (!string.IsNullOrEmpty(vesselRule.HobReportRuleId))
                    {
                        vesselRule.IsActive = false;
                    }
                    UnMappedVesselRules.Add(vesselRule);
                }
                if (OnSelectedVesselRulesUnmapped != null)
                {
                    // ToList snapshots the selection, so handlers still receive the rules after
                    // RemoveRange below takes them out of the collection.
                    OnSelectedVesselRulesUnmapped(VesselReportRules.SelectedItems.ToList());
                }
                // Removal comes last so the loop and the event above still see the full selection.
                // Afterwards the removed rules remain reachable only through UnMappedVesselRules
                // and the event's list.
                VesselReportRules.RemoveRange(VesselReportRules.SelectedItems);
            }
        }
        #endregion

    }
}
