/*
 * Exposes seven fields of a RENTEVIAChangeOverDetail as bindable properties that read through to
 * the wrapped Entity held by BaseEntityWrapper and write back into it, so there is no separate
 * copy to keep in sync. Edits are reported through the base's AddConditionalIsDirty and
 * RaisePropertyChanged. The constructors decide whether the entity comes from the caller, is
 * created here, or is not passed at all.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one RENTEVIAChangeOverDetail for binding. Every setter follows the same rule. Without an
    /// entity it does nothing. Otherwise it writes and marks dirty only on a real change, and
    /// raises PropertyChanged either way.
    /// </summary>
    public partial class RENTEVIAChangeOverDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIAChangeOverDetail>
    {
        public string RENTEVIADetailID
        {
            get
            {
                // With no entity the bound control receives null instead of hitting a null
                // reference, so a screen can bind before an entity is attached.
                return Entity != null ? this.Entity.RENTEVIADetailID : null;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals returns true when both sides are null and false when only one
                    // is, so setting null over null is no change while null to a value is one;
                    // strings compare by content, so re-entering the same ID leaves the entity
                    // clean.
                    if (!object.Equals(this.Entity.RENTEVIADetailID, value))
                    {
                        this.Entity.RENTEVIADetailID = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RENTEVIADetailID);
                }
            }
        }
        public bool IsExitChangeOverStageDataExists
        {
            get
            {
                // A missing entity reads as false, so a bound checkbox shows unchecked rather than
                // failing.
                return Entity != null ? this.Entity.IsExitChangeOverStageDataExists : false;
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value, so setting true over true skips
                    // the write and the dirty mark.
                    if (!object.Equals(this.Entity.IsExitChangeOverStageDataExists, value))
                    {
                        this.Entity.IsExitChangeOverStageDataExists = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsExitChangeOverStageDataExists);
                }
            }
        }
        public string AnotherChangeOverRemark
        {
            get
            {
                return Entity != null ? this.Entity.AnotherChangeOverRemark : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.AnotherChangeOverRemark, value))
                    {
                        this.Entity.AnotherChangeOverRemark = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AnotherChangeOverRemark);
                }
            }
        }
        public EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIATankDetail RENTEVIATankDetail
        {
            get
            {
                return Entity != null ? this.Entity.RENTEVIATankDetail : null;
            }
            set
            {
                if (Entity != null)
                {
                    // For this reference type object.Equals returns true for the same instance and
                    // otherwise defers to the tank detail's own Equals, so whether a different but
                    // matching instance replaces the stored one depends on that type.
                    if (!object.Equals(this.Entity.RENTEVIATankDetail, value))
                    {
                        this.Entity.RENTEVIATankDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RENTEVIATankDetail);
                }
            }
        }
        public string VesselId
        {
            get
            {
                return Entity != null ? this.Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Example: with VesselId "A", setting "A" skips the write and dirty mark but
                    // still notifies; setting "B" writes, marks dirty, then notifies.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string RenteviaRegionId
        {
            get
            {
                return Entity != null ? this.Entity.RenteviaRegionId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.RenteviaRegionId, value))
                    {
                        this.Entity.RenteviaRegionId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RenteviaRegionId);
                }
            }
        }
        public string EdlVoyageNo
        {
            get
            {
                return Entity != null ? this.Entity.EdlVoyageNo : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.EdlVoyageNo, value))
                    {
                        this.Entity.EdlVoyageNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EdlVoyageNo);
                }
            }
        }
        /// <summary>
        /// Wraps a caller-supplied entity, with isStartMarkingDirty defaulting to true through the
        /// three-argument overload.
        /// </summary>
        public RENTEVIAChangeOverDetailViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIAChangeOverDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }
        /// <summary>
        /// Passes isStartMarkingDirty straight to the base; the other base arguments are fixed for
        /// every entity-supplied instance.
        /// </summary>
        public RENTEVIAChangeOverDetailViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIAChangeOverDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Chains to the overload below with isStartMarkingDirty true, so the entity is created
        /// there.
        /// </summary>
        public RENTEVIAChangeOverDetailViewModel(INavigationContext context) : this(context, true)
        {
        }
        /// <summary>
        /// Creates and wraps a fresh RENTEVIAChangeOverDetail. Unlike the entity overloads, it passes
        /// true as the third base argument.
        /// </summary>
        public RENTEVIAChangeOverDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIAChangeOverDetail(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Passes no entity or context, leaving all setup to the base's parameterless constructor.
        /// </summary>
        public RENTEVIAChangeOverDetailViewModel()
        {
        }
    }
}
