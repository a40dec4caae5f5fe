/*
 * Wraps a JobSafetyAnalysis entity for a vessel dashboard and turns some of its counts into
 * clickable tiles. Each int property reads through to the entity and gives 0 when there is none.
 * Each setter runs a partial Changing hook, stores the value and marks the wrapper dirty only on a
 * real change, and raises a change notice whenever an entity exists. The constructor hands a new
 * entity to the base class, runs OnCreated and then builds five LandingPageDetails tiles. Each
 * tile copies one count and routes its clicks through ActionMethod to the host-assigned
 * ActionCommandMethod. Cleanup drops the handler and two of the tiles before the base cleanup
 * runs.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselDashboard
{
    /// <summary>
    /// Description of JobSafetyAnalysisViewModel.
    /// </summary>
    public partial class JobSafetyAnalysisViewModel : BaseEntityWrapper<JobSafetyAnalysis>
    {
        /// <summary>
        /// Handler that receives the tile the user clicked. It is cleared in Cleanup, and clicks
        /// are ignored while it is null.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        #region Model Wrapper methods

        /// <summary>
        /// OnInitialised reads this once to fill the AwaitingClosure tile. If there is no entity at
        /// that moment, the tile shows the getter's fallback of 0.
        /// </summary>
        public int OverdueForClosureCount
        {
            get
            {
                // With no entity attached every count reads as 0.
                return this.Entity != null ? this.Entity.OverdueForClosureCount : 0;
            }
            // With no entity the whole setter is skipped: the value is dropped, nothing is marked
            // dirty and no notice is raised.
            set
            {
                if(this.Entity != null)
                {
                    // The partial hook may change the value before it is compared with the stored
                    // one.
                    OnOverdueForClosureCountChanging(ref value);
                    // Only a real change marks the record dirty and calls the changed hook, so
                    // assigning an equal value leaves the dirty state untouched.
                    if(!object.Equals(this.Entity.OverdueForClosureCount, value))
                    {
                        // The stored value is the one left after the Changing hook, which may
                        // differ from what the caller assigned.
                        this.Entity.OverdueForClosureCount = value;
                        // Dirty marking follows the store, so the entity already holds the new
                        // figure when it runs.
                        AddConditionalIsDirty();
                        // The Changed hook runs last within the branch, so an implementation of it
                        // reads the new entity value and the dirty state already set.
                        OnOverdueForClosureCountChanged();
                    }
                    // Notification is raised even when the value is unchanged, as long as an
                    // entity is present.
                    RaisePropertyChanged(() => OverdueForClosureCount);
                }
            }
        }
        /// <summary>
        /// This and the other priority values are wrapped in the same way as the counts but do not
        /// feed any tile built below.
        /// </summary>
        public int OpenPriority
        {
            get
            {
                return this.Entity != null ? this.Entity.OpenPriority : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    OnOpenPriorityChanging(ref value);
                    // object.Equals boxes both ints and compares their values. If the entity holds
                    // 3 and 3 is assigned, Equals is true, so neither the dirty mark nor
                    // OnOpenPriorityChanged runs, but the notice on the next line is still raised.
                    if(!object.Equals(this.Entity.OpenPriority, value))
                    {
                        this.Entity.OpenPriority = value;
                        AddConditionalIsDirty();
                        OnOpenPriorityChanged();
                    }
                    RaisePropertyChanged(() => OpenPriority);
                }
            }
        }
        /// <summary>
        /// Uses the same read-through and change-gated pattern as OpenPriority. No tile is built
        /// from this value.
        /// </summary>
        public int PendingOfficeApprovalPriority
        {
            get
            {
                return this.Entity != null ? this.Entity.PendingOfficeApprovalPriority : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    OnPendingOfficeApprovalPriorityChanging(ref value);
                    if(!object.Equals(this.Entity.PendingOfficeApprovalPriority, value))
                    {
                        this.Entity.PendingOfficeApprovalPriority = value;
                        AddConditionalIsDirty();
                        OnPendingOfficeApprovalPriorityChanged();
                    }
                    RaisePropertyChanged(() => PendingOfficeApprovalPriority);
                }
            }
        }
        /// <summary>
        /// OnInitialised uses OverdueForClosureCount for its closure tile, not this priority.
        /// </summary>
        public int OverdueForClosurePriority
        {
            get
            {
                return this.Entity != null ? this.Entity.OverdueForClosurePriority : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    OnOverdueForClosurePriorityChanging(ref value);
                    if(!object.Equals(this.Entity.OverdueForClosurePriority, value))
                    {
                        this.Entity.OverdueForClosurePriority = value;
                        AddConditionalIsDirty();
                        OnOverdueForClosurePriorityChanged();
                    }
                    RaisePropertyChanged(() => OverdueForClosurePriority);
                }
            }
        }
        /// <summary>
        /// Shares the zero fallback and the change-gated dirty marking of the properties above. It
        /// is only a property here and never becomes a tile.
        /// </summary>
        public int ResidualRiskMediumAndHighPriority
        {
            get
            {
                return this.Entity != null ? this.Entity.ResidualRiskMediumAndHighPriority : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    OnResidualRiskMediumAndHighPriorityChanging(ref value);
                    if(!object.Equals(this.Entity.ResidualRiskMediumAndHighPriority, value))
                    {
                        this.Entity.ResidualRiskMediumAndHighPriority = value;
                        AddConditionalIsDirty();
                        OnResidualRiskMediumAndHighPriorityChanged();
                    }
                    RaisePropertyChanged(() => ResidualRiskMediumAndHighPriority);
                }
            }
        }
        /// <summary>
        /// OnInitialised does not read this count, so changes to it reach bindings but no tile.
        /// </summary>
        public int ResidualRiskLowCount
        {
            get
            {
                return this.Entity != null ? this.Entity.ResidualRiskLowCount : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    OnResidualRiskLowCountChanging(ref value);
                    if(!object.Equals(this.Entity.ResidualRiskLowCount, value))
                    {
                        this.Entity.ResidualRiskLowCount = value;
                        AddConditionalIsDirty();
                        OnResidualRiskLowCountChanged();
                    }
                    RaisePropertyChanged(() => ResidualRiskLowCount);
                }
            }
        }
        /// <summary>
        /// OnInitialised does not read this count either, so it has no tile of its own.
        /// </summary>
        public int ResidualRiskMediumAndHighCount
        {
            get
            {
                return this.Entity != null ? this.Entity.ResidualRiskMediumAndHighCount : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    OnResidualRiskMediumAndHighCountChanging(ref value);
                    if(!object.Equals(this.Entity.ResidualRiskMediumAndHighCount, value))
                    {
                        this.Entity.ResidualRiskMediumAndHighCount = value;
                        AddConditionalIsDirty();
                        OnResidualRiskMediumAndHighCountChanged();
                    }
                    RaisePropertyChanged(() => ResidualRiskMediumAndHighCount);
                }
            }
        }
        /// <summary>
        /// The source of the OfficeAwaitingApproval tile's ValueData, copied at construction.
        /// </summary>
        public int PendingOfficeApprovalCount
        {
            get
            {
                return this.Entity != null ? this.Entity.PendingOfficeApprovalCount : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    OnPendingOfficeApprovalCountChanging(ref value);
                    if(!object.Equals(this.Entity.PendingOfficeApprovalCount, value))
                    {
                        this.Entity.PendingOfficeApprovalCount = value;
                        AddConditionalIsDirty();
                        OnPendingOfficeApprovalCountChanged();
                    }
                    RaisePropertyChanged(() => PendingOfficeApprovalCount);
                }
            }
        }
        /// <summary>
        /// No tile reads CompletedCount. It is only exposed as a bindable property.
        /// </summary>
        public int CompletedCount
        {
            get
            {
                return this.Entity != null ? this.Entity.CompletedCount : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    OnCompletedCountChanging(ref value);
                    if(!object.Equals(this.Entity.CompletedCount, value))
                    {
                        this.Entity.CompletedCount = value;
                        AddConditionalIsDirty();
                        OnCompletedCountChanged();
                    }
                    RaisePropertyChanged(() => CompletedCount);
                }
            }
        }
        /// <summary>
        /// The source of the VesselAwaitingApproval tile's ValueData, copied at construction.
        /// </summary>
        public int VesselAwaitingApprovalCount
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselAwaitingApprovalCount : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    OnVesselAwaitingApprovalCountChanging(ref value);
                    if(!object.Equals(this.Entity.VesselAwaitingApprovalCount, value))
                    {
                        this.Entity.VesselAwaitingApprovalCount = value;
                        AddConditionalIsDirty();
                        OnVesselAwaitingApprovalCountChanged();
                    }
                    RaisePropertyChanged(() => VesselAwaitingApprovalCount);
                }
            }
        }
        /// <summary>
        /// Feeds the ReOpened tile, which is tagged JSAStatus.Handover.
        /// </summary>
        public int ReOpenedCount
        {
            get
            {
                return this.Entity != null ? this.Entity.ReOpenedCount : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    OnReOpenedCountChanging(ref value);
                    if(!object.Equals(this.Entity.ReOpenedCount, value))
                    {
                        this.Entity.ReOpenedCount = value;
                        AddConditionalIsDirty();
                        OnReOpenedCountChanged();
                    }
                    RaisePropertyChanged(() => ReOpenedCount);
                }
            }
        }
        /// <summary>
        /// Feeds the ReducedRisk tile, whose Type is a RiskAssessment value.
        /// </summary>
        public int ReducedRiskCount
        {
            get
            {
                return this.Entity != null ? this.Entity.ReducedRiskCount : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    OnReducedRiskCountChanging(ref value);
                    if(!object.Equals(this.Entity.ReducedRiskCount, value))
                    {
                        this.Entity.ReducedRiskCount = value;
                        AddConditionalIsDirty();
                        OnReducedRiskCountChanged();
                    }
                    RaisePropertyChanged(() => ReducedRiskCount);
                }
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// partial constructor for JobSafetyAnalysisViewModel.
        /// This type extends BaseEntityWrapper<JobSafetyAnalysis> . 
        /// </summary>
        public JobSafetyAnalysisViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new JobSafetyAnalysis(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before the tiles are built so partial setup is applied first.
            OnCreated();
            // The tiles capture the counts once, here. Later property changes do not update their
            // ValueData.
            OnInitialised();
        }

        #endregion
        #region Initialise


        /// <summary>
        /// Called once from the constructor. Convert.ToInt32 on an int returns the same number, so
        /// each ValueData equals the count read at that moment. Assigning each tile goes through
        /// its property setter and raises a change notice for that tile.
        /// </summary>
        private void OnInitialised()
        {
            // This tile shows VesselAwaitingApprovalCount and is tagged with JSAStatus.Initiated,
            // so the click handler receives that status.
            VesselAwaitingApproval = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(VesselAwaitingApprovalCount),
                CommandData = ActionMethod,
                Type = JSAStatus.Initiated
            };

            // This tile pairs PendingOfficeApprovalCount with JSAStatus.PendingOfficeApproval.
            OfficeAwaitingApproval = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(PendingOfficeApprovalCount),
                CommandData = ActionMethod,
                Type = JSAStatus.PendingOfficeApproval
            };

            // This tile shows OverdueForClosureCount but is tagged JSAStatus.Closed. The handler
            // sees the tag, not the property name.
            AwaitingClosure = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(OverdueForClosureCount),
                CommandData = ActionMethod,
                Type = JSAStatus.Closed
            };

            // This tile shows ReOpenedCount and is tagged JSAStatus.Handover.
            ReOpened = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(ReOpenedCount),
                CommandData = ActionMethod,
                Type = JSAStatus.Handover
            };

            // The Type here comes from RiskAssessment, not JSAStatus, so a handler that switches
            // on Type has to allow for both enums.
            ReducedRisk = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(ReducedRiskCount),
                CommandData = ActionMethod,
                Type = RiskAssessment.Handover
            };
        }




        /// <summary>
        /// All five tiles share this method as their command, so one handler serves every tile.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            // Once Cleanup has set the handler to null, any later click does nothing.
            if (ActionCommandMethod != null)
            {
                // The tile passes itself in, so the host handler receives the tile's ValueData and
                // Type unchanged.
                this.ActionCommandMethod(details);
            }
        }
        #endregion

        #region ICleanup Members
        /// <summary>
        /// Method to cleanup references in current viewmodel
        /// </summary>
        public override void Cleanup()
        {
            // The handler is dropped first so that a click arriving during teardown finds no
            // target.
            if (ActionCommandMethod != null)
            {
                // After this, ActionMethod's null check turns every later tile click into a no-op.
                ActionCommandMethod = null;
            }

            // Only VesselAwaitingApproval and OfficeAwaitingApproval are cleaned and released
            // here. The other three tiles are left as they are.
            if (VesselAwaitingApproval != null)
            {
                // The tile's own Cleanup runs before the reference is dropped, while it can still
                // be reached.
                VesselAwaitingApproval.Cleanup();
                // Nulling through the property raises a change notice, so a bound view stops
                // showing the tile. A second Cleanup call skips it because of the null check.
                VesselAwaitingApproval = null;
            }

            // The same clean-then-null order is used for the office approval tile.
            if (OfficeAwaitingApproval != null)
            {
                OfficeAwaitingApproval.Cleanup();
                // This setter also raises a notice, as for the vessel tile above.
                OfficeAwaitingApproval = null;
            }
            // Base cleanup runs after the tile references have been released.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Each count and priority has a Changing hook taking the value by ref and a Changed hook
        /// with no arguments. Where no part of the class implements a pair, both calls do nothing
        /// and the assigned value passes through unchanged.
        /// </summary>
        partial void OnOverdueForClosureCountChanging(ref int value);
        partial void OnOverdueForClosureCountChanged();
        /// <summary>
        /// These priority hooks follow the same Changing and Changed pairing as the count hooks.
        /// </summary>
        partial void OnOpenPriorityChanging(ref int value);
        partial void OnOpenPriorityChanged();
        partial void OnPendingOfficeApprovalPriorityChanging(ref int value);
        partial void OnPendingOfficeApprovalPriorityChanged();
        partial void OnOverdueForClosurePriorityChanging(ref int value);
        partial void OnOverdueForClosurePriorityChanged();
        partial void OnResidualRiskMediumAndHighPriorityChanging(ref int value);
        partial void OnResidualRiskMediumAndHighPriorityChanged();
        /// <summary>
        /// The hooks for the remaining counts are listed in the same order as their properties
        /// above.
        /// </summary>
        partial void OnResidualRiskLowCountChanging(ref int value);
        partial void OnResidualRiskLowCountChanged();
        partial void OnResidualRiskMediumAndHighCountChanging(ref int value);
        partial void OnResidualRiskMediumAndHighCountChanged();
        partial void OnPendingOfficeApprovalCountChanging(ref int value);
        partial void OnPendingOfficeApprovalCountChanged();
        partial void OnCompletedCountChanging(ref int value);
        partial void OnCompletedCountChanged();
        partial void OnVesselAwaitingApprovalCountChanging(ref int value);
        partial void OnVesselAwaitingApprovalCountChanged();
        partial void OnReOpenedCountChanging(ref int value);
        partial void OnReOpenedCountChanged();
        partial void OnReducedRiskCountChanging(ref int value);
        partial void OnReducedRiskCountChanged();

        /// <summary>
        /// Backing field for the tile filled from VesselAwaitingApprovalCount. It is set in
        /// OnInitialised and cleared in Cleanup.
        /// </summary>
        private LandingPageDetails _vesselAwaitingApproval;

        /// <summary>
        /// The setter has no equality check, so every assignment raises a notice, including the
        /// null assigned during Cleanup.
        /// </summary>
        public LandingPageDetails VesselAwaitingApproval
        {
            get { return _vesselAwaitingApproval; }
            set
            {
                _vesselAwaitingApproval = value;
                RaisePropertyChanged(() => VesselAwaitingApproval);
            }
        }

        /// <summary>
        /// Backing field for the tile filled from PendingOfficeApprovalCount. Like the vessel tile,
        /// it is nulled in Cleanup.
        /// </summary>
        private LandingPageDetails _officeAwaitingApproval;

        public LandingPageDetails OfficeAwaitingApproval
        {
            get { return _officeAwaitingApproval; }
            set
            {
                _officeAwaitingApproval = value;
                RaisePropertyChanged(() => OfficeAwaitingApproval);
            }
        }

        /// <summary>
        /// Backing field for the tile tagged JSAStatus.Closed. Within this class it is assigned
        /// only in OnInitialised.
        /// </summary>
        private LandingPageDetails _awaitingClosure;

        /// <summary>
        /// It raises a notice on each assignment, like the other tile properties.
        /// </summary>
        public LandingPageDetails AwaitingClosure
        {
            get { return _awaitingClosure; }
            set
            {
                _awaitingClosure = value;
                RaisePropertyChanged(() => AwaitingClosure);
            }
        }

        /// <summary>
        /// Backing field for the tile tagged JSAStatus.Handover. It is assigned only in
        /// OnInitialised here.
        /// </summary>
        private LandingPageDetails _reOpened;

        public LandingPageDetails ReOpened
        {
            get { return _reOpened; }
            set
            {
                _reOpened = value;
                RaisePropertyChanged(() => ReOpened);
            }
        }

        /// <summary>
        /// Backing field for the tile tagged RiskAssessment.Handover. It is assigned only in
        /// OnInitialised here.
        /// </summary>
        private LandingPageDetails _reducedRisk;

        public LandingPageDetails ReducedRisk
        {
            get { return _reducedRisk; }
            set
            {
                _reducedRisk = value;
                RaisePropertyChanged(() => ReducedRisk);
            }
        }

    }
}
