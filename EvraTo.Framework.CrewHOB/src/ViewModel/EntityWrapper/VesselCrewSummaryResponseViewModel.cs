/*
 * Wraps a VesselCrewSummaryResponse entity in a bindable view model. Each entity-backed setter
 * writes to the entity only when the value really changes, then calls AddConditionalIsDirty, and
 * it raises a property notification whenever an entity is present. Three setters also run change
 * handlers: ExcludeInReport and IsCrewConfirmed clear each other so both cannot stay true, and a
 * comment change sets IsCommentEdited. The constructors that take an entity split the
 * comma-separated ValideRuleIds into CrewRulesAppliedIdsList. When the base class reports a change
 * in the dirty state, IsEdited latches to true and RaiseCommandChangesAction is invoked before the
 * base handler runs.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resources.ApplicationLocalization;

namespace EvraTo.Framework.CrewHOB.ViewModel.EntityWrapper
{
    public class VesselCrewSummaryResponseViewModel : BaseEntityWrapper<VesselCrewSummaryResponse>
    {

        #region Propery Raise
        /// <summary>
        /// Public field invoked with no arguments from OnIsDirtyChanged on every change of the
        /// dirty state, in either direction, when it is not null. Being a plain field rather than
        /// an event, each assignment replaces any earlier callback.
        /// </summary>
        public Action RaiseCommandChangesAction;
        #endregion


        #region Entity Properties

        #region Text Properties
        /// <summary>
        /// Pattern shared by every entity-backed property below: with no Entity the getter returns
        /// null (or false for bools) and the setter does nothing, not even a notification. With an
        /// Entity, the notification is raised even when the value is unchanged, but the entity
        /// write and dirty marking happen only on a real change.
        /// </summary>
        public string HrdId
        {
            get => Entity?.HrdId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HrdId, value))
                    {
                        Entity.HrdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HrdId);
                }
            }
        }
        public string CrewId
        {
            get => Entity?.CrewId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        public string CrewPCN
        {
            get => Entity?.CrewPCN;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPCN, value))
                    {
                        Entity.CrewPCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPCN);
                }
            }
        }
        public string CrewFirstName
        {
            get => Entity?.CrewFirstName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }
        public string CrewLastName
        {
            get => Entity?.CrewLastName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        /// <summary>
        /// Equals on the nullable DateTime compares the boxed values, so null to null and equal
        /// timestamps count as no change and do not mark the wrapper dirty.
        /// </summary>
        public DateTime? CrewSignOn
        {
            get => Entity?.CrewSignOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewSignOn, value))
                    {
                        Entity.CrewSignOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewSignOn);
                }
            }
        }
        public DateTime? CrewDueRelief
        {
            get => Entity?.CrewDueRelief;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewDueRelief, value))
                    {
                        Entity.CrewDueRelief = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewDueRelief);
                }
            }
        }
        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        public string CrewNationality
        {
            get => Entity?.CrewNationality;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewNationality, value))
                    {
                        Entity.CrewNationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewNationality);
                }
            }
        }

        /// <summary>
        /// Order matters here: the entity is updated and dirty marking runs before
        /// OnExcludeInReportChanged, so the handler reads the new value. Any IsCrewConfirmed
        /// notification it causes is raised before this property's own notification.
        /// </summary>
        public bool ExcludeInReport
        {
            get => Entity?.ExcludeInReport ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExcludeInReport, value))
                    {
                        Entity.ExcludeInReport = value;
                        AddConditionalIsDirty();
                        // Trace: IsCrewConfirmed is true and ExcludeInReport becomes true. The
                        // handler sets IsCrewConfirmed to false, and that setter calls
                        // OnIsCrewConfirmedChanged. That handler sees IsCrewConfirmed false and
                        // leaves ExcludeInReport alone, so the mutual reset stops after one step.
                        OnExcludeInReportChanged();

                    }
                    RaisePropertyChanged(() => ExcludeInReport);
                }
            }
        }
        /// <summary>
        /// Only the constructors that take an entity parse this value into CrewRulesAppliedIdsList.
        /// Assigning it later does not rebuild that list.
        /// </summary>
        public string ValideRuleIds
        {
            get => Entity?.ValideRuleIds;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ValideRuleIds, value))
                    {
                        Entity.ValideRuleIds = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ValideRuleIds);
                }
            }
        }
        public string ValidRuleDescriptions
        {
            get => Entity?.ValidRuleDescriptions;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ValidRuleDescriptions, value))
                    {
                        Entity.ValidRuleDescriptions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ValidRuleDescriptions);
                }
            }
        }
        public string CrewReportComment
        {
            get => Entity?.CrewReportComment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewReportComment, value))
                    {
                        Entity.CrewReportComment = value;
                        AddConditionalIsDirty();
                        // IsCommentEdited is only ever set to true in this class. Clearing the
                        // comment or restoring its old text still leaves it true.
                        OnCrewReportCommentChanged();
                    }
                    RaisePropertyChanged(() => CrewReportComment);
                }
            }
        }
        public bool IsCrewConfirmed
        {
            get => Entity?.IsCrewConfirmed ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrewConfirmed, value))
                    {
                        Entity.IsCrewConfirmed = value;
                        AddConditionalIsDirty();
                        // Mirror of the ExcludeInReport handler. Confirming a crew member who is
                        // excluded sets ExcludeInReport back to false, and the chain ends there
                        // because IsCrewConfirmed is already true.
                        OnIsCrewConfirmedChanged();
                    }
                    RaisePropertyChanged(() => IsCrewConfirmed);
                }
            }
        }
        public string RankId
        {
            get => Entity?.RankId;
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
        public string BerthTypeId
        {
            get => Entity?.BerthTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BerthTypeId, value))
                    {
                        Entity.BerthTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthTypeId);
                }
            }
        }
        public string BerthTypeDescription
        {
            get => Entity?.BerthTypeDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BerthTypeDescription, value))
                    {
                        Entity.BerthTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthTypeDescription);
                }
            }
        }
        public string BerthTypeShortCode
        {
            get => Entity?.BerthTypeShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BerthTypeShortCode, value))
                    {
                        Entity.BerthTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthTypeShortCode);
                }
            }
        }
        public string RankCategoryId
        {
            get => Entity?.RankCategoryId;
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

        public string RankCategoryDescription
        {
            get => Entity?.RankCategoryDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankCategoryDescription, value))
                    {
                        Entity.RankCategoryDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankCategoryDescription);
                }
            }
        }

        public string RankCategoryShortName
        {
            get => Entity?.RankCategoryShortName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankCategoryShortName, value))
                    {
                        Entity.RankCategoryShortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankCategoryShortName);
                }
            }
        }
        public string ServiceId
        {
            get => Entity?.ServiceId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceId, value))
                    {
                        Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }



        /// <summary>
        /// Has no change handler, so it is not tied to ExcludeInReport or IsCrewConfirmed the way
        /// those two are tied to each other.
        /// </summary>
        public bool RemoveCrewFromReport
        {
            get => Entity?.RemoveCrewFromReport ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RemoveCrewFromReport, value))
                    {
                        Entity.RemoveCrewFromReport = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemoveCrewFromReport);
                }
            }
        }

        public string CrewReportCommentId
        {
            get => Entity?.CrewReportCommentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewReportCommentId, value))
                    {
                        Entity.CrewReportCommentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewReportCommentId);
                }
            }
        }
        public string SupplyTypeShortCode
        {
            get => Entity?.SupplyTypeShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplyTypeShortCode, value))
                    {
                        Entity.SupplyTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplyTypeShortCode);
                }
            }
        }
        /// <summary>
        /// Computed on each read from the two name properties with a single space between them. A
        /// null part becomes an empty string, so with both names null the result is " ". The name
        /// setters raise notifications only for their own names, not for this one.
        /// </summary>
        public string CrewFullName
        {
            get { return CrewFirstName + " " + CrewLastName; }

        }
        #endregion

        #endregion

        #region Additional Properties
        /// <summary>
        /// Held on the view model, not on the entity, so changing it raises a notification but
        /// never calls AddConditionalIsDirty.
        /// </summary>
        private int _serialNumber;
        public int SerialNumber
        {
            get => _serialNumber;
            set => Set(() => SerialNumber, ref _serialNumber, value);
        }

        private List<string> _crewRulesAppliedList;
        /// <summary>
        /// Nothing in this class assigns this list. RuleCount reads its count, and a new list
        /// assigned through the setter raises only this property's notification.
        /// </summary>
        public List<string> CrewRulesAppliedList
        {
            get => _crewRulesAppliedList;
            set => Set(() => CrewRulesAppliedList, ref _crewRulesAppliedList, value);
        }
        private List<string> _crewRulesAppliedIdsList;
        /// <summary>
        /// Filled by SetRulesValidatedList from ValideRuleIds. It stays null when that string is
        /// null, empty or whitespace, or when a constructor without an entity is used.
        /// </summary>
        public List<string> CrewRulesAppliedIdsList
        {
            get => _crewRulesAppliedIdsList;
            set => Set(() => CrewRulesAppliedIdsList, ref _crewRulesAppliedIdsList, value);
        }

        /// <summary>
        /// Returns 0 when CrewRulesAppliedList is null. Because this property is computed, nothing
        /// raises a notification for it when the list is replaced.
        /// </summary>
        public int RuleCount
        {
            get => CrewRulesAppliedList != null ? CrewRulesAppliedList.Count() : 0;
        }

        private Lookup _selectedBerthType;

        public Lookup SelectedBerthType
        {
            get => _selectedBerthType;
            set
            {
                // The entity fields are copied only when Set reports a change. Assigning null
                // clears the berth fields.
                if (Set(() => SelectedBerthType, ref _selectedBerthType, value))
                {
                    // Each assignment goes through the entity-backed setter, so every field that
                    // really changes marks the wrapper dirty and raises its own notification. The
                    // short-code field receives the lookup's LongDescription.
                    BerthTypeId = SelectedBerthType?.Identifier;
                    BerthTypeShortCode = SelectedBerthType?.LongDescription;
                    BerthTypeDescription = SelectedBerthType?.Description;
                }
            }
        }

        private Lookup _selectedRankCategoryType;
        public Lookup SelectedRankCategoryType
        {
            get => _selectedRankCategoryType;
            set
            {
                // Same pattern as the berth lookup: fields are copied only on change, a null value
                // clears them, and RankCategoryShortName is not updated from the lookup.
                if (Set(() => SelectedRankCategoryType, ref _selectedRankCategoryType, value))
                {
                    RankCategoryId = SelectedRankCategoryType?.Identifier;
                    RankCategoryDescription = SelectedRankCategoryType?.Description;
                }
            }
        }
        /// <summary>
        /// Backed by the entity like the properties above, using the same change-then-notify
        /// pattern, even though it sits among the additional properties.
        /// </summary>
        public string BudgetRankNationality
        {
            get => Entity?.BudgetRankNationality;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetRankNationality, value))
                    {
                        Entity.BudgetRankNationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetRankNationality);
                }
            }
        }

        /// <summary>
        /// Set to true by OnIsDirtyChanged when the wrapper becomes dirty. Nothing in this class
        /// sets it back to false, so it stays true after the dirty state clears.
        /// </summary>
        private bool _isEdited;
        public bool IsEdited
        {
            get => _isEdited;
            set => Set(() => IsEdited, ref _isEdited, value);
        }

        private bool _isCommentEdited;
        public bool IsCommentEdited
        {
            get => _isCommentEdited;
            set => Set(() => IsCommentEdited, ref _isCommentEdited, value);
        }

        /// <summary>
        /// Uses the same entity-backed pattern and returns false when there is no entity. It has no
        /// change handler.
        /// </summary>
        public bool IsCrewOnsigner
        {
            get => Entity?.IsCrewOnsigner ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrewOnsigner, value))
                    {
                        Entity.IsCrewOnsigner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewOnsigner);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Both entity constructors end in the three-argument form. The isStartMarkingDirty flag
        /// defaults to true and is passed on to the base class.
        /// </summary>
        public VesselCrewSummaryResponseViewModel(VesselCrewSummaryResponse entity, INavigationContext context) : this(entity, context, true) { }
        public VesselCrewSummaryResponseViewModel(VesselCrewSummaryResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so Entity is already available and ValideRuleIds
            // can read it. Only these entity-taking constructors populate the rule id list.
            SetRulesValidatedList();
        }
        public VesselCrewSummaryResponseViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Creates a fresh VesselCrewSummaryResponse and passes true as the third base argument,
        /// where the entity constructor passes false. SetRulesValidatedList is not called on this
        /// path.
        /// </summary>
        public VesselCrewSummaryResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselCrewSummaryResponse(), context, true, isStartMarkingDirty, true) { }
        /// <summary>
        /// Passes nothing to the base constructor. Unless an entity is supplied some other way,
        /// entity-backed getters return null or false and their setters are ignored.
        /// </summary>
        public VesselCrewSummaryResponseViewModel() { }
        #endregion

        #region On Changed Methods

        /// <summary>
        /// Runs only after ExcludeInReport really changed. It acts only when the new value is true
        /// and IsCrewConfirmed is also true; setting ExcludeInReport to false leaves
        /// IsCrewConfirmed untouched.
        /// </summary>
        private void OnExcludeInReportChanged()
        {
            // set IsCrewConfirmed value to false when ExcludeInReport is true
            if (IsCrewConfirmed && ExcludeInReport)
            {
                IsCrewConfirmed = false;
            }
        }

        /// <summary>
        /// Called only from the CrewReportComment setter after a real change, so assigning the same
        /// text again does not set the flag.
        /// </summary>
        private void OnCrewReportCommentChanged()
        {
            IsCommentEdited = true;
        }

        /// <summary>
        /// Acts only when the confirmation has just become true while ExcludeInReport is true.
        /// Unconfirming never changes ExcludeInReport.
        /// </summary>
        private void OnIsCrewConfirmedChanged()
        {
            // set ExcludeInReport value to false when IsCrewConfirmed is true
            if (ExcludeInReport && IsCrewConfirmed)
            {
                ExcludeInReport = false;
            }
        }

        #endregion
        #region Functions

        /// <summary>
        /// Splits on commas and trims each piece, keeping empty pieces. For example, "12, 7 ,3"
        /// gives ["12","7","3"], and "4,,5," gives ["4","","5",""]. Null or whitespace input leaves
        /// the list as it was rather than setting an empty list.
        /// </summary>
        private void SetRulesValidatedList()
        {
            if (!string.IsNullOrWhiteSpace(ValideRuleIds))
            {
                CrewRulesAppliedIdsList = ValideRuleIds.Split(',').Select(x => x.Trim()).ToList();
            }
        }

        /// <summary>
        /// IsEdited is latched on the transition to dirty only. The callback runs on both
        /// transitions, before base.OnIsDirtyChanged, so it sees IsEdited already updated but runs
        /// before whatever the base handler does.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            if (IsDirty)
            {
                IsEdited = true;
            }
            if (RaiseCommandChangesAction != null)
            {
                RaiseCommandChangesAction();
            }
            base.OnIsDirtyChanged();
        }
        #endregion
    }
}
