/*
 * Wraps a work-planning mapping detail request entity for binding: two identifier strings and four
 * nullable flags that read through to the entity and write back to it. Each setter runs its
 * Changing hook and compares with Object.Equals. Only on a real change does it write the entity,
 * mark the wrapper dirty and run the Changed hook, and it raises a property-changed notification
 * whenever an entity is present. Its constructor builds a fresh request entity, so a new instance
 * starts with that entity's defaults.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    /// <summary>
    /// ViewModel for  <see cref="WorkPlanningMappingDetailRequest" /> Entity.
    /// </summary>
    public partial class WorkPlanningMappingDetailRequestViewModel : BaseEntityWrapper<WorkPlanningMappingDetailRequest>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the PpwId
        /// </summary>
        public string PpwId
        {
            // Returns null instead of throwing when no entity is wrapped.
            get { return this.Entity == null ? null : this.Entity.PpwId; }
            set
            {
                if (this.Entity != null)
                {
                    // The hook may rewrite the value by reference before it is compared and
                    // stored.
                    OnPpwIdChanging(ref value);
                    if (!Object.Equals(this.Entity.PpwId, value))
                    {
                        this.Entity.PpwId = value;
                        AddConditionalIsDirty();
                        OnPpwIdChanged();
                    }
                    // Raised even for an unchanged value, so bindings refresh on every assignment.
                    RaisePropertyChanged(() => this.PpwId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselId
        /// </summary>
        public string VesselId
        {
            get { return this.Entity == null ? null : this.Entity.VesselId; }
            set
            {
                if (this.Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!Object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsJsaMapped
        /// </summary>
        public bool? IsJsaMapped
        {
            // A null result can mean either that no entity is wrapped or that the flag itself is
            // unset; the getter does not tell the two apart.
            get { return this.Entity == null ? null : this.Entity.IsJsaMapped; }
            set
            {
                if (this.Entity != null)
                {
                    OnIsJsaMappedChanging(ref value);
                    // True, false and null are three distinct states here. Moving from null to
                    // false is unequal under Object.Equals, so it is stored and marks the wrapper
                    // dirty.
                    if (!Object.Equals(this.Entity.IsJsaMapped, value))
                    {
                        this.Entity.IsJsaMapped = value;
                        AddConditionalIsDirty();
                        OnIsJsaMappedChanged();
                    }
                    RaisePropertyChanged(() => this.IsJsaMapped);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the IsPermitMapped
        /// </summary>
        public bool? IsPermitMapped
        {
            get { return this.Entity == null ? null : this.Entity.IsPermitMapped; }
            set
            {
                if (this.Entity != null)
                {
                    OnIsPermitMappedChanging(ref value);
                    // Assigning the value the flag already holds skips the dirty mark and
                    // OnIsPermitMappedChanged but still raises the notification below.
                    if (!Object.Equals(this.Entity.IsPermitMapped, value))
                    {
                        this.Entity.IsPermitMapped = value;
                        AddConditionalIsDirty();
                        OnIsPermitMappedChanged();
                    }
                    RaisePropertyChanged(() => this.IsPermitMapped);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the IsHseMapped
        /// </summary>
        public bool? IsHseMapped
        {
            get { return this.Entity == null ? null : this.Entity.IsHseMapped; }
            set
            {
                if (this.Entity != null)
                {
                    OnIsHseMappedChanging(ref value);
                    // The flag is independent of the other mapping flags; setting it changes none
                    // of them.
                    if (!Object.Equals(this.Entity.IsHseMapped, value))
                    {
                        this.Entity.IsHseMapped = value;
                        AddConditionalIsDirty();
                        OnIsHseMappedChanged();
                    }
                    RaisePropertyChanged(() => this.IsHseMapped);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the IsMocMapped
        /// </summary>
        public bool? IsMocMapped
        {
            get { return this.Entity == null ? null : this.Entity.IsMocMapped; }
            set
            {
                if (this.Entity != null)
                {
                    OnIsMocMappedChanging(ref value);
                    // Null clears the flag; null over true or false counts as a change.
                    if (!Object.Equals(this.Entity.IsMocMapped, value))
                    {
                        this.Entity.IsMocMapped = value;
                        AddConditionalIsDirty();
                        OnIsMocMappedChanged();
                    }
                    RaisePropertyChanged(() => this.IsMocMapped);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see>
        ///         <cref>WorkPlanningMappingDetailRequestViewModel</cref>
        ///     </see>
        ///     class.
        /// </summary>
        public WorkPlanningMappingDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
            new WorkPlanningMappingDetailRequest(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, and both run after the base constructor has
            // stored the new entity.
            this.OnCreated();
            this.OnInitialised();
        }
        #endregion
        /// <summary>
        /// Hook pairs declared without bodies. Calls to any that are not implemented elsewhere in
        /// the partial class do nothing.
        /// </summary>
        partial void OnPpwIdChanging(ref string value);
        partial void OnPpwIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnIsJsaMappedChanging(ref bool? value);
        partial void OnIsJsaMappedChanged();
        partial void OnIsPermitMappedChanging(ref bool? value);
        partial void OnIsPermitMappedChanged();
        partial void OnIsHseMappedChanging(ref bool? value);
        partial void OnIsHseMappedChanged();
        partial void OnIsMocMappedChanging(ref bool? value);
        partial void OnIsMocMappedChanged();
    }
}
