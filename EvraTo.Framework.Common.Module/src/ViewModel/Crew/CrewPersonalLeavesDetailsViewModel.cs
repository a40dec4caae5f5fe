/*
 * Wraps a CrewPersonalLeavesDetails entity for editing one crew leave entry. Each property reads
 * from the entity and writes through to it, marks the wrapper dirty only when the value really
 * changes, and raises change notification on every set. Both constructors end in OnInitialised,
 * which registers the Days and EffectiveDate rules and announces the Days colour. Validation is
 * therefore in place whether an existing entity is wrapped or a new one is created. With no
 * entity, getters fall back to null, zero or false, and setters do nothing.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    public partial class CrewPersonalLeavesDetailsViewModel : BaseEntityWrapper<CrewPersonalLeavesDetails>
    {
        #region Properties
        /// <summary>
        /// Every pass-through property below has this shape. A null Entity makes the getter return
        /// null and the setter a no-op. The Equals guard keeps AddConditionalIsDirty from firing
        /// when the same value is set again, while RaisePropertyChanged still fires on every set.
        /// </summary>
        public string PrlId
        {
            get { return Entity?.PrlId; }
            set { if (Entity != null) { if (!Equals(Entity.PrlId, value)) { Entity.PrlId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PrlId); } }
        }

        public string LeaveTypeId
        {
            get { return Entity?.LeaveTypeId; }
            set { if (Entity != null) { if (!Equals(Entity.LeaveTypeId, value)) { Entity.LeaveTypeId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LeaveTypeId); } }
        }

        public string LeaveTypeName
        {
            get { return Entity?.LeaveTypeName; }
            set { if (Entity != null) { if (!Equals(Entity.LeaveTypeName, value)) { Entity.LeaveTypeName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LeaveTypeName); } }
        }

        public string StatusId
        {
            get { return Entity?.StatusId; }
            set { if (Entity != null) { if (!Equals(Entity.StatusId, value)) { Entity.StatusId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => StatusId); } }
        }

        public string StatusDesc
        {
            get { return Entity?.StatusDesc; }
            set { if (Entity != null) { if (!Equals(Entity.StatusDesc, value)) { Entity.StatusDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => StatusDesc); } }
        }

        public string SubStatusId
        {
            get { return Entity?.SubStatusId; }
            set { if (Entity != null) { if (!Equals(Entity.SubStatusId, value)) { Entity.SubStatusId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SubStatusId); } }
        }

        public string SubStatusDesc
        {
            get { return Entity?.SubStatusDesc; }
            set { if (Entity != null) { if (!Equals(Entity.SubStatusDesc, value)) { Entity.SubStatusDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SubStatusDesc); } }
        }

        /// <summary>
        /// Nullable and fractional. The Days rule rejects null and zero, and it rejects negatives
        /// only while IsAllowNegative is false, so -1.5 passes when that flag is true or null.
        /// </summary>
        public decimal? Days
        {
            get { return Entity?.Days; }
            set { if (Entity != null) { if (!Equals(Entity.Days, value)) { Entity.Days = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Days); } }
        }

        public string CrewId
        {
            get { return Entity?.CrewId; }
            set { if (Entity != null) { if (!Equals(Entity.CrewId, value)) { Entity.CrewId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewId); } }
        }

        /// <summary>
        /// Required by its validation rule and compared against EmploymentStartDate there.
        /// </summary>
        public DateTime? EffectiveDate
        {
            get { return Entity?.EffectiveDate; }
            set { if (Entity != null) { if (!Equals(Entity.EffectiveDate, value)) { Entity.EffectiveDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EffectiveDate); } }
        }

        /// <summary>
        /// Gets or sets the start of the employment the leave belongs to; the effective date may not
        /// fall before it.
        /// </summary>
        public DateTime? EmploymentStartDate
        {
            get { return Entity?.EmploymentStartDate; }
            set { if (Entity != null) { if (!Equals(Entity.EmploymentStartDate, value)) { Entity.EmploymentStartDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EmploymentStartDate); } }
        }

        public DateTime? EndDate
        {
            get { return Entity?.EndDate; }
            set { if (Entity != null) { if (!Equals(Entity.EndDate, value)) { Entity.EndDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EndDate); } }
        }

        public string VesselId
        {
            get { return Entity?.VesselId; }
            set { if (Entity != null) { if (!Equals(Entity.VesselId, value)) { Entity.VesselId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselId); } }
        }

        public decimal? LeaveRatio
        {
            get { return Entity?.LeaveRatio; }
            set { if (Entity != null) { if (!Equals(Entity.LeaveRatio, value)) { Entity.LeaveRatio = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LeaveRatio); } }
        }

        public int? ServiceDays
        {
            get { return Entity?.ServiceDays; }
            set { if (Entity != null) { if (!Equals(Entity.ServiceDays, value)) { Entity.ServiceDays = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ServiceDays); } }
        }
        public string VesselName
        {
            get { return Entity?.VesselName; }
            set { if (Entity != null) { if (!Equals(Entity.VesselName, value)) { Entity.VesselName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselName); } }
        }

        /// <summary>
        /// Unlike Days this is not nullable, so a missing Entity reads as 0 rather than null.
        /// </summary>
        public decimal BalanceDays
        {
            get { return Entity != null ? Entity.BalanceDays : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BalanceDays, value))
                    {
                        Entity.BalanceDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BalanceDays);
                }
            }
        }

        public string Notes
        {
            get { return Entity?.Notes; }
            set { if (Entity != null) { if (!Equals(Entity.Notes, value)) { Entity.Notes = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Notes); } }
        }
        
        /// <summary>
        /// Read by the Days rule, where only an explicit false blocks negative days; true or null
        /// lets them through.
        /// </summary>
        public bool? IsAllowNegative
        {
            get { return Entity?.IsAllowNegative; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAllowNegative, value))
                    {
                        Entity.IsAllowNegative = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAllowNegative);
                }
            }
        }

        /// <summary>
        /// Reads as false when there is no Entity.
        /// </summary>
        public bool IsCancelled
        {
            get { return Entity != null && Entity.IsCancelled; }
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
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps an entity supplied by the caller and forwards isNew to the base as given.
        /// </summary>
        public CrewPersonalLeavesDetailsViewModel(CrewPersonalLeavesDetails entity, INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from an empty CrewPersonalLeavesDetails and passes true as isNew, forwarding
        /// isStartMarkingDirty to the base as given.
        /// </summary>
        public CrewPersonalLeavesDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewPersonalLeavesDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Runs at the end of both constructors, so rules and the initial colour exist on either
        /// construction path.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidationRules();
            // DaysForegroundColor is computed rather than stored, so it is announced here to
            // publish the colour for the starting Days value.
            RaisePropertyChanged(() => DaysForegroundColor);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Negative Days map to KPI.Error. Zero, positive and null map to KPI.Normal, because a
        /// lifted comparison with null is false.
        /// </summary>
        public KPI DaysForegroundColor => Days < 0 ? KPI.Error : KPI.Normal;
        #endregion

        #region Validation
        /// <summary>
        /// Each rule returns an error message, or null when the value is acceptable.
        /// </summary>
        private void CreateValidationRules()
        {

            AddPropertyValidation(() => Days, () =>
            {
                // Checked first so that null never reaches the negative test; null and 0 give the
                // same message.
                if (Days == null || Days == 0)
                {
                    return "Leave days cannot be blank or zero.";
                }
                else if (IsAllowNegative is false && Days < 0)
                {
                    // Days = -2 with IsAllowNegative false lands here. With IsAllowNegative null,
                    // the `is false` pattern does not match and the value is accepted.
                    return "Please enable 'Allow Negative' to enter negative leave days.";
                }
                else
                {
                    return null;
                }
            });

            AddPropertyValidation(() => EffectiveDate, () =>
            {
                if (EffectiveDate == null)
                {
                    return "Effective date cannot be blank.";
                }
                else if (EffectiveDate < EmploymentStartDate)
                {
                    // Reached only when both dates are set and EffectiveDate is earlier. A null
                    // EmploymentStartDate makes the lifted comparison false, so any non-null
                    // effective date is then accepted.
                    return "Effective date cannot be less than leave start date.";
                }
                else
                {
                    return null;
                }
            });
        }
        #endregion
    }
}
