/*
 * Exposes a ComplianceTemplateExcludedVesselDetails entity to bindings through properties that
 * read from and write into the Entity held by BaseEntityWrapper. Each setter is a no-op while
 * Entity is null. Otherwise it stores the value and calls AddConditionalIsDirty only if
 * Object.Equals finds a difference, then raises PropertyChanged in either case. With no entity
 * present, string and date properties read as null and the bool reads as false. Constructors wrap
 * a supplied entity or a newly created one and forward isStartMarkingDirty to the base, which
 * becomes true when omitted.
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
    using ComplianceTemplateExcludedVesselDetails = EvraTo.Framework.Common.Model.CrewCompliance.ComplianceTemplateExcludedVesselDetails;

	public class ComplianceTemplateExcludedVesselDetailsViewModel : BaseEntityWrapper<ComplianceTemplateExcludedVesselDetails>
    {
        #region "Auto generated properties"

        public string VesselId
        {
            get { return this.Entity == null ? null : this.Entity.VesselId; }
            set
            {
                if (this.Entity != null)
                {
                    // Equality is by string content, so assigning a different string instance with
                    // the same characters leaves the entity untouched and not dirty.
                    if (!Object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    // The lambda names the property for the notification; unlike a string literal,
                    // the compiler checks it and it follows a rename.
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
        public bool PermanentExclude
        {
            // False stands in for a missing entity because a bool cannot be null.
            get { return this.Entity == null ? false : this.Entity.PermanentExclude; }
            set
            {
                if (this.Entity != null)
                {
                    // Changing false to true writes the entity and calls AddConditionalIsDirty;
                    // assigning false while false is stored only raises PropertyChanged.
                    if (!Object.Equals(this.Entity.PermanentExclude, value))
                    {
                        this.Entity.PermanentExclude = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.PermanentExclude);
                }
            }
        }
        public string Remark
        {
            get { return this.Entity == null ? null : this.Entity.Remark; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Remark, value))
                    {
                        this.Entity.Remark = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.Remark);
                }
            }
        }
        public System.DateTime? TillDate
        {
            // default(DateTime?) is null, so a missing entity and an entity without a TillDate
            // read the same.
            get { return this.Entity == null ? default(DateTime?) : this.Entity.TillDate; }
            set
            {
                if (this.Entity != null)
                {
                    // For two nullable dates, both null means no change and null against a value
                    // means a change. Two values compare by tick count only, so equal ticks with a
                    // different DateTimeKind are treated as unchanged.
                    if (!Object.Equals(this.Entity.TillDate, value))
                    {
                        this.Entity.TillDate = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.TillDate);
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
                        // UpdatedBy is written and marked dirty like any other field; nothing in
                        // this wrapper fills it in automatically.
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }
        public System.DateTime? UpdatedOn
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.UpdatedOn; }
            set
            {
                if (this.Entity != null)
                {
                    // Uses the same nullable comparison as TillDate: re-assigning an identical
                    // timestamp does not call AddConditionalIsDirty.
                    if (!Object.Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }


        #endregion
        #region "Constructors"

        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public ComplianceTemplateExcludedVesselDetailsViewModel(ComplianceTemplateExcludedVesselDetails entity,
                                INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Hands the caller's entity to the base with false as the third argument, as opposed to
        /// true for the overloads that create their own entity.
        /// </summary>
        public ComplianceTemplateExcludedVesselDetailsViewModel(ComplianceTemplateExcludedVesselDetails entity,
                                INavigationContext context,
                                bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the two-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public ComplianceTemplateExcludedVesselDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new ComplianceTemplateExcludedVesselDetails for the base, so a wrapper built
        /// from a context alone still has an entity to write into.
        /// </summary>
        public ComplianceTemplateExcludedVesselDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComplianceTemplateExcludedVesselDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies nothing to the base; each accessor's null check covers the case where Entity
        /// stays null.
        /// </summary>
        public ComplianceTemplateExcludedVesselDetailsViewModel()
        {
        }
        #endregion
    }
    //end of class
}
