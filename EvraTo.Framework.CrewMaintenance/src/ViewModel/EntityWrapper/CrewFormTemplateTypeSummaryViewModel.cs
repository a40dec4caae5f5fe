/*
 * Wraps a CrewFormTemplateTypeSummary entity so each of its fields can be bound and edited through
 * a property backed by the Entity in BaseEntityWrapper. Setters ignore assignments while Entity is
 * null. Otherwise they store the value and call AddConditionalIsDirty only when Object.Equals sees
 * a difference, then raise PropertyChanged in every case. Reads without an entity fall back to
 * null for strings, false for IsActive and default(DateTime) for UpdatedOn. The constructors wrap
 * a given entity or a newly created one, and pass isStartMarkingDirty through to the base, true
 * unless specified.
 */
namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    using System;
    using System.Linq.Expressions;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.Docking;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using Common.Model.Crew;
    using CrewFormTemplateTypeSummary = EvraTo.Framework.Common.Model.Crew.CrewFormTemplateTypeSummary;

	public class CrewFormTemplateTypeSummaryViewModel : BaseEntityWrapper<CrewFormTemplateTypeSummary>
    {
        #region "Auto generated properties"

        public string FttId
        {
            // Yields null rather than throwing when no entity is wrapped.
            get { return this.Entity == null ? null : this.Entity.FttId; }
            set
            {
                if (this.Entity != null)
                {
                    // The comparison is by string content and case-sensitive, so "ab" over "ab"
                    // neither writes nor marks dirty.
                    if (!Object.Equals(this.Entity.FttId, value))
                    {
                        this.Entity.FttId = value;
                        // Runs after the store, so AddConditionalIsDirty sees the entity already
                        // holding the new FttId.
                        this.AddConditionalIsDirty();
                    }
                    // Notifies even when nothing changed; only the dirty marking depends on the
                    // comparison.
                    base.RaisePropertyChanged(() => this.FttId);
                }
            }
        }
        public string Description
        {
            get { return this.Entity == null ? null : this.Entity.Description; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.Description);
                }
            }
        }
        public string ShortCode
        {
            get { return this.Entity == null ? null : this.Entity.ShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ShortCode, value))
                    {
                        this.Entity.ShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.ShortCode);
                }
            }
        }
        public string SPName
        {
            // SPName is passed through unchanged; no trimming or validation happens in this
            // wrapper.
            get { return this.Entity == null ? null : this.Entity.SPName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SPName, value))
                    {
                        this.Entity.SPName = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.SPName);
                }
            }
        }
        public string ScannedGroupDesc
        {
            get { return this.Entity == null ? null : this.Entity.ScannedGroupDesc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ScannedGroupDesc, value))
                    {
                        this.Entity.ScannedGroupDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.ScannedGroupDesc);
                }
            }
        }
        public bool IsActive
        {
            // False doubles as the value for a missing entity, since a bool cannot be null.
            get { return this.Entity == null ? false : this.Entity.IsActive; }
            set
            {
                if (this.Entity != null)
                {
                    // Only a real flip between true and false reaches AddConditionalIsDirty.
                    if (!Object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => this.IsActive);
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
        public System.DateTime UpdatedOn
        {
            // UpdatedOn is a non-nullable DateTime, so a missing entity reads as DateTime.MinValue
            // rather than null; callers testing for "no date" must compare against that value.
            get { return this.Entity == null ? default(DateTime) : this.Entity.UpdatedOn; }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality uses ticks only, so a value differing from the stored one
                    // only in DateTimeKind is treated as unchanged.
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
        public CrewFormTemplateTypeSummaryViewModel(CrewFormTemplateTypeSummary entity,
                                INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Wraps the caller's entity with false as the third base argument; the self-creating
        /// overloads pass true there.
        /// </summary>
        public CrewFormTemplateTypeSummaryViewModel(CrewFormTemplateTypeSummary entity,
                                INavigationContext context,
                                bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the two-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public CrewFormTemplateTypeSummaryViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Constructs a new CrewFormTemplateTypeSummary so this path always wraps a non-null
        /// entity.
        /// </summary>
        public CrewFormTemplateTypeSummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewFormTemplateTypeSummary(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes nothing to the base; each accessor's null check handles an Entity that stays
        /// null.
        /// </summary>
        public CrewFormTemplateTypeSummaryViewModel()
        {
        }
        #endregion
    }
    //end of class
}
