/*
 * Binds a ComplianceTemplateVesselDetails entity to views through properties that read and write
 * the Entity held by BaseEntityWrapper. Each setter returns without effect when Entity is null.
 * Otherwise it writes the value and calls AddConditionalIsDirty only on a change detected by
 * Object.Equals, then always raises PropertyChanged. Without an entity, reads give null, false or
 * 0 according to the property type. The constructors take an existing entity or create one and
 * forward isStartMarkingDirty, defaulting to true, to the base.
 */
namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    using System;
    using System.Linq.Expressions;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.Docking;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using Common.Model.CrewCompliance;
    using ComplianceTemplateVesselDetails = EvraTo.Framework.Common.Model.CrewCompliance.ComplianceTemplateVesselDetails;

	public class ComplianceTemplateVesselDetailsViewModel : BaseEntityWrapper<ComplianceTemplateVesselDetails>
    {
        #region "Auto generated properties"

        public string VesselId
        {
            // Null with no entity, so callers cannot tell a missing entity from an unset VesselId.
            get { return this.Entity == null ? null : this.Entity.VesselId; }
            set
            {
                if (this.Entity != null)
                {
                    // Strings compare by value, case-sensitively: "v1" over "V1" counts as a
                    // change and marks the wrapper dirty.
                    if (!Object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised on every assignment to a wrapped entity, changed or not.
                    base.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string VesselName
        {
            get { return this.Entity == null ? null : this.Entity.VesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        public string UpdatedBy
        {
            get { return this.Entity == null ? null : this.Entity.UpdatedBy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }
        public System.DateTime? UpdatedOn
        {
            // default(DateTime?) is null, matching an entity that has no UpdatedOn.
            get { return this.Entity == null ? default(DateTime?) : this.Entity.UpdatedOn; }
            set
            {
                if (this.Entity != null)
                {
                    // Two non-null dates compare by ticks only, so the same ticks with a different
                    // DateTimeKind do not mark the wrapper dirty.
                    if (!Object.Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }
        public bool IsAutoAssigned
        {
            // A missing entity reads as false, the default for bool.
            get { return this.Entity == null ? false : this.Entity.IsAutoAssigned; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsAutoAssigned, value))
                    {
                        this.Entity.IsAutoAssigned = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.IsAutoAssigned);
                }
            }
        }
        public string ManagementOfficeType
        {
            get { return this.Entity == null ? null : this.Entity.ManagementOfficeType; }
            set
            {
                if (this.Entity != null)
                {
                    // Assigning null over a stored value counts as a change; assigning null over
                    // null does not.
                    if (!Object.Equals(this.Entity.ManagementOfficeType, value))
                    {
                        this.Entity.ManagementOfficeType = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.ManagementOfficeType);
                }
            }
        }
        public int NumberOfCrewOnBoard
        {
            // 0 is returned without an entity, indistinguishable from an entity holding zero.
            get { return this.Entity == null ? 0 : this.Entity.NumberOfCrewOnBoard; }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed ints compare by value: 5 over 5 only raises PropertyChanged, while 5
                    // over 6 writes and marks dirty. Any int, negatives included, is stored as
                    // given.
                    if (!Object.Equals(this.Entity.NumberOfCrewOnBoard, value))
                    {
                        this.Entity.NumberOfCrewOnBoard = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.NumberOfCrewOnBoard);
                }
            }
        }


        #endregion
        #region "Constructors"

        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public ComplianceTemplateVesselDetailsViewModel(ComplianceTemplateVesselDetails entity,
                                INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// The caller's entity goes to the base with false as the third argument, unlike the
        /// overloads that create their own entity.
        /// </summary>
        public ComplianceTemplateVesselDetailsViewModel(ComplianceTemplateVesselDetails entity,
                                INavigationContext context,
                                bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the two-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public ComplianceTemplateVesselDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new ComplianceTemplateVesselDetails so this path always wraps a non-null
        /// entity.
        /// </summary>
        public ComplianceTemplateVesselDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComplianceTemplateVesselDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Gives the base nothing; null checks in every accessor cover an Entity that remains null.
        /// </summary>
        public ComplianceTemplateVesselDetailsViewModel()
        {
        }
        #endregion
    }
    //end of class
}
