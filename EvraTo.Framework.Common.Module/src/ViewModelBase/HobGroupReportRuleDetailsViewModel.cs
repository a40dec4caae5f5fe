/*
 * Wraps a HobGroupReportRuleDetails entity for binding and resolves its master rule through a
 * caller-supplied event. Each entity-backed property reads through to Entity, returns the type
 * default when no entity is wrapped, and on a real change writes the value and calls
 * AddConditionalIsDirty. Constructors either wrap a given entity or create a new one, with the
 * third base argument set to false or true respectively. After subscribing a handler to
 * MasterReportRuleDetailsRequested, a caller runs InitialisedSelectedValues, which asks that
 * handler for the view model matching ReportRuleMasterId and stores it in SelectedMasterRule.
 * Cleanup clears that selection, detaches every handler, and then calls the base cleanup.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HobGroupReportRuleDetailsViewModel : BaseEntityWrapper<HobGroupReportRuleDetails>
    {
        /// <summary>
        /// Passes no entity to the base. The other constructors either wrap a supplied entity,
        /// passing false as the third base argument, or create a new HobGroupReportRuleDetails,
        /// passing true. The overloads without isStartMarkingDirty pass true for it.
        /// </summary>
        public HobGroupReportRuleDetailsViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public HobGroupReportRuleDetailsViewModel(HobGroupReportRuleDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public HobGroupReportRuleDetailsViewModel(HobGroupReportRuleDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public HobGroupReportRuleDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public HobGroupReportRuleDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new HobGroupReportRuleDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Backing field for SelectedMasterRule. It is filled by InitialisedSelectedValues and
        /// cleared in Cleanup.
        /// </summary>
        private HobReportMasterRuleDetailsViewModel _selectedMasterRule;

        #region Event Handler

        /// <summary>
        /// Used as a lookup callback: the handler receives a master rule id and returns its view
        /// model. With several handlers, the delegate invocation returns only the last handler's
        /// result.
        /// </summary>
        public event Func<string, HobReportMasterRuleDetailsViewModel> MasterReportRuleDetailsRequested;
        #endregion Event Handler

        #region Properties
        #region CrewPoolId
        /// <summary>
        /// Gets or sets the CrewPoolId property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.CrewFieldNames.CrewPoolId)]
        public string CrewPoolId
        {
            // Returns null without an entity. The attribute key for this property comes from
            // CrewFieldNames, not HobGroupReportRuleDetailsFieldNames.
            get { return Entity == null ? default(string) : Entity.CrewPoolId; }
            set
            {
                if (Entity != null)
                {
                    // Equal strings and two nulls count as unchanged, so assigning the same pool
                    // id does not mark the wrapper dirty.
                    if (!Object.Equals(Entity.CrewPoolId, value))
                    {
                        Entity.CrewPoolId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolId);
                }
            }
        }
        #endregion CrewPoolId

        #region HobReportRuleId
        /// <summary>
        /// Gets or sets the HobReportRuleId property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.HobGroupReportRuleDetailsFieldNames.HobReportRuleId)]
        public string HobReportRuleId
        {
            get { return Entity == null ? default(string) : Entity.HobReportRuleId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HobReportRuleId, value))
                    {
                        Entity.HobReportRuleId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HobReportRuleId);
                }
            }
        }
        #endregion HobReportRuleId

        #region CompanyId
        /// <summary>
        /// Gets or sets the CompanyId property. 
        /// </summary>
        [EntityPropertyName(CrewingCustomFieldNames.CrewCustomFieldNames.CompanyId)]
        public string CompanyId
        {
            get { return Entity == null ? default(string) : Entity.CompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }
        #endregion CompanyId

        #region ReportRuleMasterId
        /// <summary>
        /// Gets or sets the ReportRuleMasterId property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.HobGroupReportRuleDetailsFieldNames.ReportRuleMasterId)]
        public string ReportRuleMasterId
        {
            // InitialisedSelectedValues reads this id. Changing it later does not refresh
            // SelectedMasterRule; that happens only when InitialisedSelectedValues runs again.
            get { return Entity == null ? default(string) : Entity.ReportRuleMasterId; }
            set
            {
                if (Entity != null)
                {
                    // Setting this compares and writes only the id. SelectedMasterRule is left
                    // alone.
                    if (!Object.Equals(Entity.ReportRuleMasterId, value))
                    {
                        Entity.ReportRuleMasterId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportRuleMasterId);
                }
            }
        }
        #endregion ReportRuleMasterId

        #region VesselId
        /// <summary>
        /// Gets or sets the VesselId property. 
        /// </summary>
        [EntityPropertyName(CrewingCustomFieldNames.CrewCustomFieldNames.VesselId)]
        public string VesselId
        {
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        #endregion VesselId

        #region VesselName
        /// <summary>
        /// Gets or sets the VesselName property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.CrewFieldNames.VesselName)]
        public string VesselName
        {
            get { return Entity == null ? default(string) : Entity.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        #endregion VesselName

        #region VesselFlag
        /// <summary>
        /// Gets or sets the VesselFlag property. 
        /// </summary>
        [EntityPropertyName(CrewingCustomFieldNames.CrewCustomFieldNames.VesselFlag)]
        public string VesselFlag
        {
            get { return Entity == null ? default(string) : Entity.VesselFlag; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselFlag, value))
                    {
                        Entity.VesselFlag = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselFlag);
                }
            }
        }
        #endregion VesselFlag

        #region CompanyName
        /// <summary>
        /// Gets or sets the CompanyName property. 
        /// </summary>
        [EntityPropertyName(CrewingCustomFieldNames.CrewCustomFieldNames.CompanyName)]
        public string CompanyName
        {
            get { return Entity == null ? default(string) : Entity.CompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }
        #endregion CompanyName

        #region IsActive
        /// <summary>
        /// Gets or sets the IsActive property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.ReportRuleMasterFieldNames.IsActive)]
        public bool IsActive
        {
            // Reads false when no entity is wrapped. Its attribute key comes from
            // ReportRuleMasterFieldNames.
            get { return Entity == null ? default(bool) : Entity.IsActive; }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value, so setting false over false
                    // skips the dirty call but still notifies.
                    if (!Object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        #endregion IsActive

        #region ReportMasterRuleValue
        /// <summary>
        /// Gets or sets the ReportMasterRuleValue property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.HobGroupReportRuleDetailsFieldNames.ReportMasterRuleValue)]
        public int? ReportMasterRuleValue
        {
            // Null means "not set". The value, minimum and maximum are stored independently, and
            // nothing here keeps the minimum at or below the value or the maximum. For example, a
            // minimum of 10 with a maximum of 5 is accepted.
            get { return Entity == null ? default(int?) : Entity.ReportMasterRuleValue; }
            set
            {
                if (Entity != null)
                {
                    // Boxed int? values compare by value. For example, 5 to 5 skips the dirty
                    // call, and null to 0 makes it because null and 0 differ.
                    if (!Object.Equals(Entity.ReportMasterRuleValue, value))
                    {
                        Entity.ReportMasterRuleValue = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportMasterRuleValue);
                }
            }
        }
        #endregion ReportMasterRuleValue

        #region ReportMasterRuleMinValue
        /// <summary>
        /// Gets or sets the ReportMasterRuleMinValue property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.HobGroupReportRuleDetailsFieldNames.ReportMasterRuleMinValue)]
        public int? ReportMasterRuleMinValue
        {
            // Yields null when no entity is wrapped. The setter accepts any int, including one
            // larger than ReportMasterRuleMaxValue.
            get { return Entity == null ? default(int?) : Entity.ReportMasterRuleMinValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportMasterRuleMinValue, value))
                    {
                        Entity.ReportMasterRuleMinValue = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportMasterRuleMinValue);
                }
            }
        }
        #endregion ReportMasterRuleMinValue

        #region ReportMasterRuleMaxValue
        /// <summary>
        /// Gets or sets the ReportMasterRuleMaxValue property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.HobGroupReportRuleDetailsFieldNames.ReportMasterRuleMaxValue)]
        public int? ReportMasterRuleMaxValue
        {
            // The same pass-through as the minimum. The code applies no ordering check between the
            // two bounds.
            get { return Entity == null ? default(int?) : Entity.ReportMasterRuleMaxValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportMasterRuleMaxValue, value))
                    {
                        Entity.ReportMasterRuleMaxValue = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportMasterRuleMaxValue);
                }
            }
        }
        #endregion ReportMasterRuleMaxValue

        #region ReportMasterRuleDescription
        /// <summary>
        /// Gets or sets the ReportMasterRuleDescription property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.HobGroupReportRuleDetailsFieldNames.ReportMasterRuleDescription)]
        public string ReportMasterRuleDescription
        {
            // Held on the entity as given. It is not updated from SelectedMasterRule when that
            // selection changes.
            get { return Entity == null ? default(string) : Entity.ReportMasterRuleDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportMasterRuleDescription, value))
                    {
                        Entity.ReportMasterRuleDescription = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportMasterRuleDescription);
                }
            }
        }
        #endregion ReportMasterRuleDescription

        #region ReportMasterRuleName
        /// <summary>
        /// Gets or sets the ReportMasterRuleName property. 
        /// </summary>
        [EntityPropertyName(CrewingFieldNames.HobGroupReportRuleDetailsFieldNames.ReportMasterRuleName)]
        public string ReportMasterRuleName
        {
            // Returns null without an entity, and when no Entity exists the setter drops its value
            // without notifying.
            get { return Entity == null ? default(string) : Entity.ReportMasterRuleName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportMasterRuleName, value))
                    {
                        Entity.ReportMasterRuleName = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportMasterRuleName);
                }
            }
        }
        #endregion ReportMasterRuleName
        #endregion Properties

        #region Public Method

        /// <summary>
        /// Call this after a handler is subscribed to MasterReportRuleDetailsRequested. Without a
        /// subscriber, the lookup returns null and SelectedMasterRule becomes null.
        /// </summary>
        public void InitialisedSelectedValues()
        {
            // An id that is null, empty or only whitespace skips the lookup and leaves
            // SelectedMasterRule as it was, not cleared.
            if (!string.IsNullOrWhiteSpace(ReportRuleMasterId))
            {
                // For example, with ReportRuleMasterId "M1" and one subscriber, this stores
                // whatever that handler returns for "M1", which may itself be null.
                SelectedMasterRule = GetMasterReportRuleDetails(ReportRuleMasterId);
            }
        }
        #endregion Public Method

        #region Private Method
        /// <summary>
        /// Wraps the event so that a missing subscriber yields null instead of throwing.
        /// </summary>
        private HobReportMasterRuleDetailsViewModel GetMasterReportRuleDetails(string hmrId)
        {
            // The null-conditional operator returns null when no handler is attached. With several
            // handlers, each one runs and the last one's result is returned.
            return MasterReportRuleDetailsRequested?.Invoke(hmrId);
        }
        #endregion Private Method

        /// <summary>
        /// Tear-down order: drop the selection, detach all lookup handlers, and only then run the
        /// base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            SelectedMasterRule = null;
            // The null check skips the detach step when no handler is attached, as on a second
            // Cleanup call.
            if (MasterReportRuleDetailsRequested != null)
            {
                // The invocation list is a copy taken before the loop, so removing handlers inside
                // the loop does not change what is being enumerated.
                foreach (Func<string, HobReportMasterRuleDetailsViewModel> d in MasterReportRuleDetailsRequested.GetInvocationList())
                {
                    MasterReportRuleDetailsRequested -= d;
                }
                // Inside the declaring class the event can be assigned directly, so this nulls the
                // backing delegate after the individual removals.
                MasterReportRuleDetailsRequested = null;
            }

            // Runs last, after this class has dropped its selection and handlers.
            base.Cleanup();
        }

        /// <summary>
        /// This property is not backed by the entity, so setting it never marks the wrapper dirty.
        /// Every set raises a notification, including a set to null.
        /// </summary>
        public HobReportMasterRuleDetailsViewModel SelectedMasterRule
        {
            get { return _selectedMasterRule; }
            set
            {
                _selectedMasterRule = value;
                RaisePropertyChanged(() => SelectedMasterRule);
            }
        }
    }
}
