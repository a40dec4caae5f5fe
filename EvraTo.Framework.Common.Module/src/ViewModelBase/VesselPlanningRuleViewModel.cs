/*
 * Wraps a VesselPlanningRule entity for editing. Each entity-backed property reads from the entity
 * and, on a real change, writes the value back, calls AddConditionalIsDirty and raises a change
 * notification. Some setters chain into hooks, so clearing ActiveFrom also clears ActiveTo, and
 * changing ApprovalType resets ApprovedBy. OnInitialised needs a non-null entity: it builds the
 * approval-detail child collection, forwards that collection's item events, registers the
 * validation rules and only then sets Initialised. The coverage choice (SelectedCoverage plus
 * SelectedSubType) lives only on the view model until GetSelectedCoverage copies it into one of
 * the department, category or rank ids. Cleanup releases the child collection and drops the held
 * references.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows;
    using EvraTo.Contracts.Custom.Crew;

    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Helper.Collections;

    using EvraTo.Framework.Common.Model.Crew;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
    using EvraTo.Framework.Common.ViewModel;

    public partial class VesselPlanningRuleViewModel : BaseEntityWrapper<VesselPlanningRule>
    {
        /// <summary>
        /// Supplies the first lookup for a given coverage type. GetFirstSubType calls it only for
        /// Department, Category and Rank, and only while no sub type is selected, so it must be
        /// non-null by then. Cleanup sets it to null.
        /// </summary>
        private Func<PoolConfigurationTabCoverageType, Lookup> _getFirstSubType;

        #region Properties

        /// <summary>
        /// Gets and sets PlanningVesselRuleId
        /// </summary>
        public string PlanningVesselRuleId
        {
            get
            {
                // With no entity, every getter here yields null and every setter does nothing, not
                // even raise a notification.
                return Entity != null ? Entity.PlanningVesselRuleId : null;
            }

            set
            {
                if (Entity != null)
                {
                    // The entity is written and marked dirty only when the value differs, so
                    // assigning the current value leaves the dirty state alone.
                    if (!Equals(Entity.PlanningVesselRuleId, value))
                    {
                        Entity.PlanningVesselRuleId = value;
                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value is unchanged, as long as an
                    // entity exists. The same pattern repeats in every entity-backed property
                    // below.
                    RaisePropertyChanged(() => PlanningVesselRuleId);
                }
            }
        }

        /// <summary>
        /// Gets and sets VesselId
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets and sets BerthId
        /// </summary>
        public string BerthId
        {
            get
            {
                return Entity != null ? Entity.BerthId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BerthId, value))
                    {
                        Entity.BerthId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BerthId);
                }
            }
        }

        /// <summary>
        /// Gets and sets DepartmentId
        /// </summary>
        public string DepartmentId
        {
            get
            {
                return Entity != null ? Entity.DepartmentId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }

        /// <summary>
        /// Gets and sets RankCategoryId
        /// </summary>
        public string RankCategoryId
        {
            get
            {
                return Entity != null ? Entity.RankCategoryId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankCategoryId, value))
                    {
                        Entity.RankCategoryId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankCategoryId);
                }
            }
        }

        /// <summary>
        /// Gets and sets RankId
        /// </summary>
        public string RankId
        {
            get
            {
                return Entity != null ? Entity.RankId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// Gets and sets RuleType
        /// </summary>
        public int? RuleType
        {
            get
            {
                return Entity?.RuleType;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RuleType, value))
                    {
                        Entity.RuleType = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, after the entity holds the new value and the
                        // dirty mark has been added.
                        OnRuleTypeChanged();
                    }

                    RaisePropertyChanged(() => RuleType);
                }
            }
        }

        /// <summary>
        /// Gets and sets ActiveFrom
        /// </summary>
        public DateTime? ActiveFrom
        {
            get
            {
                return Entity?.ActiveFrom;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActiveFrom, value))
                    {
                        Entity.ActiveFrom = value;
                        AddConditionalIsDirty();
                        // Only on a real change. Setting ActiveFrom to null cascades into
                        // ActiveTo's setter, which clears it, marks the wrapper dirty and
                        // notifies, all before ActiveFrom's own notification is raised.
                        OnActiveFromChanged();
                    }

                    RaisePropertyChanged(() => ActiveFrom);
                }
            }
        }

        /// <summary>
        /// Gets and sets ActiveTo
        /// </summary>
        public DateTime? ActiveTo
        {
            get
            {
                return Entity?.ActiveTo;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActiveTo, value))
                    {
                        Entity.ActiveTo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActiveTo);
                }
            }
        }

        /// <summary>
        /// Gets and sets ApprovalType
        /// </summary>
        public int? ApprovalType
        {
            get
            {
                return Entity?.ApprovalType;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovalType, value))
                    {
                        Entity.ApprovalType = value;
                        AddConditionalIsDirty();
                        // Reassigns ApprovedBy through its setter, which may fire that property's
                        // own hook. One edit here can therefore call AddConditionalIsDirty twice
                        // and raise two notifications.
                        OnApprovalTypeChanged();
                    }

                    RaisePropertyChanged(() => ApprovalType);
                }
            }
        }

        /// <summary>
        /// Gets and sets ApprovedBy
        /// </summary>
        public int? ApprovedBy
        {
            get
            {
                return Entity?.ApprovedBy;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovedBy, value))
                    {
                        Entity.ApprovedBy = value;
                        AddConditionalIsDirty();
                        OnApprovedByChanged();
                    }

                    RaisePropertyChanged(() => ApprovedBy);
                }
            }
        }

        /// <summary>
        /// Gets and sets Notes
        /// </summary>
        public string Notes
        {
            get
            {
                return Entity != null ? Entity.Notes : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        /// <summary>
        /// Gets and sets IsCancelled
        /// </summary>
        public bool? IsCancelled
        {
            get
            {
                return Entity?.IsCancelled;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }

        /// <summary>
        /// Gets and sets ApprovalCellId
        /// </summary>
        public string ApprovalCellId
        {
            get
            {
                return Entity != null ? Entity.ApprovalCellId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovalCellId, value))
                    {
                        Entity.ApprovalCellId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApprovalCellId);
                }
            }
        }

        /// <summary>
        /// Gets and sets IsEnabled
        /// </summary>
        public bool? IsEnabled
        {
            get
            {
                return Entity?.IsEnabled;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsEnabled, value))
                    {
                        Entity.IsEnabled = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsEnabled);
                }
            }
        }

        /// <summary>
        /// Gets and sets RecruitmentCellId
        /// </summary>
        public string RecruitmentCellId
        {
            get
            {
                return Entity != null ? Entity.RecruitmentCellId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecruitmentCellId, value))
                    {
                        Entity.RecruitmentCellId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecruitmentCellId);
                }
            }
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Called when [initialised].
        /// </summary>
        private void OnInitialised()
        {
            // Entity is dereferenced without a null check here and below, so this must only run
            // once an entity is set.
            ApprovalDetailsList = new VesselPlanningApprovalDetailsCollection(NavigationContext);
            // Re-raises every item change from the child collection on this view model's own
            // event, passing the collection's sender and arguments through unchanged.
            ApprovalDetailsList.ItemsPropertyChanged += (s, e) => ItemsPropertyChanged?.Invoke(s, e);

            // A null or empty ApprovalDetails list leaves the new collection empty. Otherwise each
            // detail entity is wrapped in its own item view model that shares this
            // NavigationContext.
            if (Entity.ApprovalDetails != null && Entity.ApprovalDetails.Any())
            {
                ApprovalDetailsList.AddRange(Entity.ApprovalDetails.Select(x => new VesselPanningApprovalDetailsViewModel(x, NavigationContext, true)));
            }

            // Goes through the property setter. An entity loaded with IsCancelled true or null is
            // changed to false and AddConditionalIsDirty is called; a loaded false only raises the
            // notification.
            IsCancelled = false;
            CreateValidationRules();
            // Set last, so OnApprovalTypeChanged, which checks Initialised, does not treat changes
            // made earlier during setup as coming from the user.
            Initialised = true;
        }

        /// <summary>
        /// Gets whether the rule has been loaded from its entity; changes after that are the user's.
        /// </summary>
        private bool Initialised { get; set; }

        /// <summary>
        /// Called when [active from changed].
        /// </summary>        
        private void OnActiveFromChanged()
        {
            // Only clearing is handled. A new non-null ActiveFrom leaves ActiveTo as it is, even
            // if ActiveTo is now earlier; the ActiveTo validation rule is what reports that case.
            if (!ActiveFrom.HasValue)
            {
                ActiveTo = null;
            }
        }

        /// <summary>
        /// Called when [approval type changed].
        /// </summary>
        private void OnApprovalTypeChanged()
        {
            // ApprovalType is compared with the None key value converted to int. Any other value,
            // including a null ApprovalType, falls to the else branch. For example, changing
            // ApprovalType from None to null sets ApprovedBy to the Superintendent key value, not
            // to null.
            if (ApprovalType.HasValue && ApprovalType == Convert.ToInt32(PoolConfigurationTabApprovalType.None.GetKeyValue()))
            {
                ApprovedBy = null;
            }
            else
            {
                ApprovedBy = Convert.ToInt32(PoolConfigurationTabApprovedBy.Superintendent.GetKeyValue());
            }

            // _changedByUser is set here only once Initialised is true, so approval-type changes
            // made while loading do not count.
            if (Initialised)
            {
                _changedByUser = true;
            }
        }

        #endregion

        /// <summary>
        /// Occurs when [items property changed].
        /// </summary>

        public event EventHandler ItemsPropertyChanged;

        /// <summary>
        /// Gets the selected coverage.
        /// </summary>
        public void GetSelectedCoverage()
        {
            // SelectedCoverage is a string compared with each coverage type's key value. In the
            // three matching branches SelectedSubType must be non-null, because its Identifier is
            // read unguarded. The Identifier goes into the matching id, and the other three ids,
            // including BerthId, are cleared through their setters. Any other coverage, such as
            // Vessel or null, leaves all four ids untouched. Example: coverage Rank with a sub
            // type whose Identifier is R1 gives RankId R1 and null BerthId, RankCategoryId and
            // DepartmentId.
            if (SelectedCoverage == PoolConfigurationTabCoverageType.Department.GetKeyValue())
            {
                DepartmentId = SelectedSubType.Identifier;
                BerthId = null;
                RankId = null;
                RankCategoryId = null;
            }
            else if (SelectedCoverage == PoolConfigurationTabCoverageType.Category.GetKeyValue())
            {
                RankCategoryId = SelectedSubType.Identifier;
                BerthId = null;
                RankId = null;
                DepartmentId = null;
            }
            else if (SelectedCoverage == PoolConfigurationTabCoverageType.Rank.GetKeyValue())
            {
                RankId = SelectedSubType.Identifier;
                BerthId = null;
                RankCategoryId = null;
                DepartmentId = null;
            }
        }

        #region Validation Rule

        /// <summary>
        /// Creates the validation rules.
        /// </summary>
        private void CreateValidationRules()
        {
            // Each rule returns an empty string when valid and a message otherwise. The sub type
            // is required for every coverage except Vessel, so a null SelectedCoverage with no sub
            // type also fails.
            AddPropertyValidation(() => SelectedSubType, () =>
            {
                var error = string.Empty;
                if (SelectedSubType == null && SelectedCoverage != PoolConfigurationTabCoverageType.Vessel.GetKeyValue())
                {
                    error = "Sub type cannot be empty";
                }

                return error;
            });


            AddPropertyValidation(() => ActiveFrom, () =>
            {
                var error = string.Empty;
                if (!ActiveFrom.HasValue)
                {
                    error = "Active from date cannot be blank.";
                }

                return error;
            });


            AddPropertyValidation(() => ActiveTo, () =>
            {
                var error = string.Empty;
                // The rule checks only when both dates are set, and compares calendar days only.
                // An ActiveTo earlier in the day than ActiveFrom on the same date passes, and a
                // missing ActiveTo is valid.
                if (ActiveTo.HasValue && ActiveFrom.HasValue)
                {
                    if (ActiveTo.Value.Date < ActiveFrom.Value.Date)
                    {
                        error = "Active to date cannot be less than active from date.";
                    }
                }

                return error;
            });
        }


        /// <summary>
        /// Gets the first sub type.
        /// </summary>
        private void GetFirstSubType()
        {
            // Each check re-tests SelectedSubType, so an existing selection is never replaced, and
            // Vessel or any other coverage leaves it as it is. If the delegate returns null, the
            // selection stays null, which the sub type rule reports as an error for these
            // coverages.
            if (SelectedSubType == null && SelectedCoverage == PoolConfigurationTabCoverageType.Department.GetKeyValue())
            {
                SelectedSubType = _getFirstSubType(PoolConfigurationTabCoverageType.Department);
            }

            if (SelectedSubType == null && SelectedCoverage == PoolConfigurationTabCoverageType.Category.GetKeyValue())
            {
                SelectedSubType = _getFirstSubType(PoolConfigurationTabCoverageType.Category);
            }

            if (SelectedSubType == null && SelectedCoverage == PoolConfigurationTabCoverageType.Rank.GetKeyValue())
            {
                SelectedSubType = _getFirstSubType(PoolConfigurationTabCoverageType.Rank);
            }
        }

        #endregion

        public override void Cleanup()
        {
            // Fields are cleared directly rather than through the properties, so no change
            // notifications are raised during teardown.
            if (_selectedSubType != null)
            {
                _selectedSubType = null;
            }

            if (_approvalDetailsList != null)
            {
                // The child collection runs its own Cleanup before this wrapper drops the
                // reference.
                _approvalDetailsList.Cleanup();
                _approvalDetailsList = null;
            }

            _selectedCell = null;
            _getFirstSubType = null;

            // Base cleanup runs last, after this class's own references are released.
            base.Cleanup();
        }

        #region Fields        
        
        private string _selectedCoverage;
        private bool _subTypeEnable;
        private bool isActiveTo;
        private Lookup _selectedSubType;
        private bool _isSubTypeSelected;
        private bool _intialised;
        /// <summary>
        /// Becomes true when ApprovalType changes after initialisation.
        /// </summary>
        private bool _changedByUser;
        private VesselPlanningApprovalDetailsCollection _approvalDetailsList;
        private CrewPoolDetailsAPI _selectedCell;
        private CrewPoolDetailsAPI _selectedRecruitmentCell;

        #endregion
        /// <summary>
        /// Hooks for RuleType and ApprovedBy changes. As partial methods they return void, and a
        /// call to one with no implementing declaration has no effect.
        /// </summary>
        partial void OnRuleTypeChanged();
        partial void OnApprovedByChanged();

        public string SelectedCoverage
        {
            get { return _selectedCoverage; }
            // Unlike the entity-backed properties, this setter always notifies and never compares,
            // marks dirty or touches the entity. GetSelectedCoverage must be called to apply the
            // choice.
            set
            {
                _selectedCoverage = value;
                RaisePropertyChanged(() => SelectedCoverage);
            }
        }

        public Lookup SelectedSubType
        {
            get { return _selectedSubType; }
            // Assigning a sub type notifies listeners but does not update the entity ids;
            // GetSelectedCoverage does that.
            set
            {
                _selectedSubType = value;
                RaisePropertyChanged(() => SelectedSubType);
            }
        }

        public VesselPlanningApprovalDetailsCollection ApprovalDetailsList
        {
            get { return _approvalDetailsList; }
            // Only the collection built in OnInitialised has its ItemsPropertyChanged forwarded; a
            // collection assigned here gets no such subscription.
            set
            {
                _approvalDetailsList = value;
                RaisePropertyChanged(() => ApprovalDetailsList);
            }
        }
    }
}
