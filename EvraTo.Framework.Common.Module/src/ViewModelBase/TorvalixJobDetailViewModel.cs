/*
 * Wraps a TorvalixJobDetail entity for editing in a multi-step wizard, and adds wizard validation
 * plus a few values kept only on the view model. The constructors either wrap a supplied entity or
 * create a new TorvalixJobDetail. They differ in the third base argument, which is false for a
 * supplied entity and true for a new one, and they default isStartMarkingDirty to true.
 * Entity-backed properties read through to the entity, and on a real change they write it and call
 * AddConditionalIsDirty; changing DateOfJoining also recomputes ApprovalDateLimit and may clear
 * ApprovalDate. AddValidation builds the rule set for a wizard step, RemoveValidation resets it,
 * and Cleanup releases the two child collections before the base cleanup.
 */
#region Using Directives

using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;
using Telerik.Windows.Documents.Fixed.Model.Editing.Tables;
using Telerik.Windows.Controls.GridView;
using System.Windows;
using EvraTo.Contracts.Custom;
using EvraTo.Framework.Common.Services;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Interaction logic for TorvalixJobDetailViewModel
    /// </summary>
    public partial class TorvalixJobDetailViewModel : BaseEntityWrapper<TorvalixJobDetail>, IWizardSharedData
    {
        /// <summary>
        /// Passes nothing to the base class, so unlike the other constructors it supplies no entity
        /// or navigation context; if Entity is left null, the entity-backed properties return null
        /// or defaults and ignore writes.
        /// </summary>
        public TorvalixJobDetailViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public TorvalixJobDetailViewModel(TorvalixJobDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public TorvalixJobDetailViewModel(TorvalixJobDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public TorvalixJobDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public TorvalixJobDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TorvalixJobDetail(), context, true, isStartMarkingDirty, true)
        {
        }


        #region Fields

        /// <summary>
        /// Edit mode, attachment, hazard count, overall risk summary and approval limit live in
        /// fields on this view model rather than on the entity, so changing them never calls
        /// AddConditionalIsDirty.
        /// </summary>
        private bool _isInEditMode = false;

        private object _attachmentObject;
        /// <summary>
        /// Every entity-backed property down to ApprovalDate follows the same pattern. A write with
        /// no entity is dropped silently, and a write equal to the current value under
        /// object.Equals changes nothing. Change notification is raised for both changed and
        /// unchanged values.
        /// </summary>
        public string JobExtensionId
        {
            get => Entity?.JobExtensionId;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.JobExtensionId, value))
                {
                    Entity.JobExtensionId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobExtensionId);
            }
        }
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselId);
            }
        }
        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselName);
            }
        }
        public string LineuplId
        {
            get => Entity?.LineuplId;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.LineuplId, value))
                {
                    Entity.LineuplId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LineuplId);
            }
        }
        public string JobId
        {
            get => Entity?.JobId;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.JobId, value))
                {
                    Entity.JobId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobId);
            }
        }
        public string SystemAreaId
        {
            get => Entity?.SystemAreaId;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.SystemAreaId, value))
                {
                    Entity.SystemAreaId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SystemAreaId);
            }
        }
        public string SystemAreaDescription
        {
            get => Entity?.SystemAreaDescription;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.SystemAreaDescription, value))
                {
                    Entity.SystemAreaDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SystemAreaDescription);
            }
        }
        public string JobName
        {
            get => Entity?.JobName;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.JobName, value))
                {
                    Entity.JobName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobName);
            }
        }
        public string Reason
        {
            get => Entity?.Reason;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.Reason, value))
                {
                    Entity.Reason = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Reason);
            }
        }
        public string Details
        {
            get => Entity?.Details;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.Details, value))
                {
                    Entity.Details = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Details);
            }
        }
        public string TechnicalOfficeId
        {
            get => Entity?.TechnicalOfficeId;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.TechnicalOfficeId, value))
                {
                    Entity.TechnicalOfficeId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TechnicalOfficeId);
            }
        }
        public string TechnicalOfficeDescription
        {
            get => Entity?.TechnicalOfficeDescription;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.TechnicalOfficeDescription, value))
                {
                    Entity.TechnicalOfficeDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TechnicalOfficeDescription);
            }
        }
        public string PlanningOfficeId
        {
            get => Entity?.PlanningOfficeId;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.PlanningOfficeId, value))
                {
                    Entity.PlanningOfficeId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PlanningOfficeId);
            }
        }
        public string PlanningOfficeDescription
        {
            get => Entity?.PlanningOfficeDescription;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.PlanningOfficeDescription, value))
                {
                    Entity.PlanningOfficeDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PlanningOfficeDescription);
            }
        }
        public string SuperintendentId
        {
            get => Entity?.SuperintendentId;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.SuperintendentId, value))
                {
                    Entity.SuperintendentId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SuperintendentId);
            }
        }
        public string SuperintendentName
        {
            get => Entity?.SuperintendentName;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.SuperintendentName, value))
                {
                    Entity.SuperintendentName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SuperintendentName);
            }
        }
        public string PlanningManagerId
        {
            get => Entity?.PlanningManagerId;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.PlanningManagerId, value))
                {
                    Entity.PlanningManagerId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PlanningManagerId);
            }
        }
        public string PlanningManagerName
        {
            get => Entity?.PlanningManagerName;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.PlanningManagerName, value))
                {
                    Entity.PlanningManagerName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PlanningManagerName);
            }
        }
        public string MobilisationManagerId
        {
            get => Entity?.MobilisationManagerId;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.MobilisationManagerId, value))
                {
                    Entity.MobilisationManagerId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MobilisationManagerId);
            }
        }
        public string MobilisationManagerName
        {
            get => Entity?.MobilisationManagerName;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.MobilisationManagerName, value))
                {
                    Entity.MobilisationManagerName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MobilisationManagerName);
            }
        }
        public string PortId
        {
            get => Entity?.PortId;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.PortId, value))
                {
                    Entity.PortId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PortId);
            }
        }
        public string PortDescription
        {
            get => Entity?.PortDescription;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.PortDescription, value))
                {
                    Entity.PortDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PortDescription);
            }
        }
        /// <summary>
        /// The only entity-backed setter with a side effect: after a real change it runs
        /// OnDateOfJoiningChanged, which can update ApprovalDateLimit and ApprovalDate.
        /// </summary>
        public DateTime? DateOfJoining
        {
            get => Entity?.DateOfJoining;
            set
            {
                if (Entity is null) return;
                // Two DateTime? values compare on their full value including time, so moving the
                // joining time within the same day still counts as a change and reruns the
                // handler.
                if (!Equals(Entity.DateOfJoining, value))
                {
                    Entity.DateOfJoining = value;
                    AddConditionalIsDirty();
                    // Runs after the entity field is written, so the DateOfJoining getter inside
                    // the handler already returns the new value; setting the same value again
                    // skips it.
                    OnDateOfJoiningChanged();
                }
                RaisePropertyChanged(() => DateOfJoining);
            }
        }
        /// <summary>
        /// No rule in this class links the lineup arrival and departure dates to each other or to
        /// DateOfJoining.
        /// </summary>
        public DateTime? LineupArrivalDate
        {
            get => Entity?.LineupArrivalDate;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.LineupArrivalDate, value))
                {
                    Entity.LineupArrivalDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LineupArrivalDate);
            }
        }
        public DateTime? LineupDepartureDate
        {
            get => Entity?.LineupDepartureDate;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.LineupDepartureDate, value))
                {
                    Entity.LineupDepartureDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LineupDepartureDate);
            }
        }
        /// <summary>
        /// Without an entity this reads as false, which looks the same as an inactive job.
        /// </summary>
        public bool JobActive
        {
            get => Entity?.JobActive ?? false;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.JobActive, value))
                {
                    Entity.JobActive = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobActive);
            }
        }
        public string Status
        {
            get => Entity?.Status;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.Status, value))
                {
                    Entity.Status = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Status);
            }
        }
        /// <summary>
        /// These are the entity's own risk factor fields, kept separate from the OverAllRiskFactor
        /// description and KPI held on the view model.
        /// </summary>
        public string RiskFactorId
        {
            get => Entity?.RiskFactorId;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.RiskFactorId, value))
                {
                    Entity.RiskFactorId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RiskFactorId);
            }
        }
        public string RiskFactorDescription
        {
            get => Entity?.RiskFactorDescription;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.RiskFactorDescription, value))
                {
                    Entity.RiskFactorDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RiskFactorDescription);
            }
        }
        public string CreatedBy
        {
            get => Entity?.CreatedBy;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.CreatedBy, value))
                {
                    Entity.CreatedBy = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CreatedBy);
            }
        }
        /// <summary>
        /// CreatedOn is non-nullable, unlike the other dates here, so with no entity it reports
        /// DateTime.MinValue.
        /// </summary>
        public DateTime CreatedOn
        {
            get => Entity?.CreatedOn ?? default(DateTime);
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.CreatedOn, value))
                {
                    Entity.CreatedOn = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CreatedOn);
            }
        }
        /// <summary>
        /// Besides user edits, OnDateOfJoiningChanged sets this to null through this setter, which
        /// then marks dirty and notifies like any other change.
        /// </summary>
        public DateTime? ApprovalDate
        {
            get => Entity?.ApprovalDate;
            set
            {
                if (Entity is null) return;
                if (!Equals(Entity.ApprovalDate, value))
                {
                    Entity.ApprovalDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ApprovalDate);
            }
        }

        /// <summary>
        /// The hazard and crew child lists start null and are assigned only through their
        /// properties; Cleanup empties and nulls both.
        /// </summary>
        private SpecialisedObservableCollection<TorvalixHazardDetailViewModel> _workActivityList = null;

        private SpecialisedObservableCollection<TorvalixCrewDetailViewModel> _crewDetailsList = null;

        private int _hazardCount;

        /// <summary>
        /// The overall risk description and KPI are summary values assigned from outside; nothing
        /// in this class derives them from RiskFactorId or the hazard list.
        /// </summary>
        private string _overAllRiskFactorDescription;

        private KPI _overAllRiskFactorKPI;

        /// <summary>
        /// A derived value: one day before DateOfJoining, time of day included, and it keeps its
        /// previous value when DateOfJoining becomes null.
        /// </summary>
        private DateTime? _approvalDateLimit;
        /// <summary>
        /// For example, joining set to day 10 at 14:00 gives an ApprovalDateLimit of day 9 at
        /// 14:00. An ApprovalDate on day 11 is then cleared, but one on day 10 at any hour stays,
        /// because only calendar dates are compared and the test is strictly greater than. When
        /// DateOfJoining is null, nothing runs here, so the old limit and approval date remain.
        /// </summary>
        private void OnDateOfJoiningChanged()
        {
            if (DateOfJoining != null)
            {
                // AddDays(-1) keeps the time of day and DateTimeKind; on DateTime.MinValue it
                // throws ArgumentOutOfRangeException.
                ApprovalDateLimit = DateOfJoining.Value.AddDays(-1);

                // Taking .Date drops the time of day, so an approval later in the day than joining
                // still counts as the same day and is kept.
                if (ApprovalDate != null && DateOfJoining != null && ApprovalDate.Value.Date > DateOfJoining.Value.Date)
                {
                    ApprovalDate = null;
                }
            }

        }
        #endregion

        #region IWizardSharedData Implementation

        /// <summary>
        /// AddValidation rebuilds the whole rule set for a step, so leaving the step clears it.
        /// </summary>
        public void RemoveValidation(int stepIndex)
        {
            // stepIndex is not read; the reset is the same whichever step is being left.
            ResetValidation();
        }

        /// <summary>
        /// Adds validation rules according to step index
        /// </summary>
        /// <param name="stepIndex"></param>
        public void AddValidation(int stepIndex)
        {
            // ResetValidation runs before anything is added, so a call for step 2 or 3, or for any
            // index with no case, ends with only the reset and no rules.
            ResetValidation();

            switch (stepIndex)
            {
                case 1:
                    // Each rule is keyed by the property name taken from the expression, so
                    // renaming the property keeps the key in step. The lambda runs when validation
                    // is evaluated and reads the current value at that moment. It returns null
                    // when the value is valid, or else the error text.
                    ValidationRules.Add(GetPropertyName(() => MobilisationManagerId), () =>
                    {
                        // IsNullOrWhiteSpace makes null, empty and all-blank values fail alike;
                        // the same test guards PortId, SystemAreaId, Reason and Details.
                        if (string.IsNullOrWhiteSpace(MobilisationManagerId))
                            return "Mobilisation manager cannot be blank.";
                        return null;
                    });
                    ValidationRules.Add(GetPropertyName(() => PortId), () =>
                    {
                        if (string.IsNullOrWhiteSpace(PortId))
                            return "Port details is invalid.";
                        return null;
                    });

                    // DateOfJoining is a nullable date, so it is checked against null rather than
                    // with a string test.
                    ValidationRules.Add(GetPropertyName(() => DateOfJoining), () =>
                    {
                        // Only presence is checked; no rule ties DateOfJoining to the lineup dates
                        // or to ApprovalDate, which OnDateOfJoiningChanged handles by clearing
                        // instead.
                        if (DateOfJoining is null)
                            return "Date of joining cannot be blank.";
                        return null;
                    });
                    ValidationRules.Add(GetPropertyName(() => SystemAreaId), () =>
                    {
                        if (string.IsNullOrWhiteSpace(SystemAreaId))
                            return "System area cannot be blank.";
                        return null;
                    });
                    ValidationRules.Add(GetPropertyName(() => Reason), () =>
                    {
                        if (string.IsNullOrWhiteSpace(Reason))
                            return "Reason cannot be blank.";
                        return null;
                    });
                    ValidationRules.Add(GetPropertyName(() => Details), () =>
                    {
                        if (string.IsNullOrWhiteSpace(Details))
                            return "Details cannot be blank.";
                        return null;
                    });
                    break;
                // Steps 2 and 3 add nothing after the reset, so they behave the same as an index
                // with no case.
                case 2:
                    break;
                case 3:
                    break;
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Performs cleanup operation
        /// </summary>
        public override void Cleanup()
        {
            // The crew list gets its own Cleanup before the reference is dropped; assigning null
            // goes through the property, so bindings are told the list is gone.
            if (CrewDetailsList != null)
            {
                CrewDetailsList.Cleanup();
                CrewDetailsList = null;
            }

            if (WorkActivityList != null)
            {
                // The hazard list is only emptied with Clear, with no Cleanup call like the one
                // the crew list gets, and is then nulled through its property.
                WorkActivityList.Clear();
                WorkActivityList = null;
            }
            // The base cleanup runs only after both child lists are released and their
            // property-changed notifications are raised.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Assigning a new list replaces the reference and notifies; the previous list is left as
        /// it was, and the entity is not marked dirty.
        /// </summary>
        public SpecialisedObservableCollection<TorvalixHazardDetailViewModel> WorkActivityList
        {
            get { return _workActivityList; }
            set
            {
                _workActivityList = value;
                RaisePropertyChanged(() => WorkActivityList);
            }
        }

        public SpecialisedObservableCollection<TorvalixCrewDetailViewModel> CrewDetailsList
        {
            get { return _crewDetailsList; }
            set
            {
                _crewDetailsList = value;
                RaisePropertyChanged(() => CrewDetailsList);
            }
        }

        /// <summary>
        /// Normally written by OnDateOfJoiningChanged; the setter has no check of its own and
        /// notifies on every assignment, even of the same value.
        /// </summary>
        public DateTime? ApprovalDateLimit
        {
            get { return _approvalDateLimit; }
            set
            {
                _approvalDateLimit = value;
                RaisePropertyChanged(() => ApprovalDateLimit);
            }
        }

        /// <summary>
        /// A plain flag with no link to the wrapper's dirty state; setting it notifies even when
        /// the value is unchanged.
        /// </summary>
        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set
            {
                _isInEditMode = value;
                RaisePropertyChanged(() => IsInEditMode);
            }
        }

        /// <summary>
        /// Typed as object, and Cleanup does not clear it.
        /// </summary>
        public object AttachmentObject
        {
            get { return _attachmentObject; }
            set
            {
                _attachmentObject = value;
                RaisePropertyChanged(() => AttachmentObject);
            }
        }

        /// <summary>
        /// Not computed from WorkActivityList here; it holds whatever count is assigned and
        /// notifies on each set.
        /// </summary>
        public int HazardCount
        {
            get { return _hazardCount; }
            set
            {
                _hazardCount = value;
                RaisePropertyChanged(() => HazardCount);
            }
        }

        public string OverAllRiskFactorDescription
        {
            get { return _overAllRiskFactorDescription; }
            set
            {
                _overAllRiskFactorDescription = value;
                RaisePropertyChanged(() => OverAllRiskFactorDescription);
            }
        }

        /// <summary>
        /// Holds a KPI object assigned from outside; it notifies on every set, including a repeat
        /// of the same reference.
        /// </summary>
        public KPI OverAllRiskFactorKPI
        {
            get { return _overAllRiskFactorKPI; }
            set
            {
                _overAllRiskFactorKPI = value;
                RaisePropertyChanged(() => OverAllRiskFactorKPI);
            }
        }
    }
}
