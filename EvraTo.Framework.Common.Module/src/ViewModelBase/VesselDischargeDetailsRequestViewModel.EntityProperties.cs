/*
 * Exposes a VesselDischargeDetailsRequest object to data binding through four properties that
 * forward to the wrapped Entity. Every setter ignores the value when no entity is wrapped. When an
 * entity is present, it writes and calls AddConditionalIsDirty only if object.Equals reports a
 * change, and it calls RaisePropertyChanged either way. The two constructors that take an entity
 * pass false as the third base argument, and the two that build a new request pass true. Each
 * short form supplies true for isStartMarkingDirty.
 */
using System;
using System.Linq.Expressions;

using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselDischargeDetailsRequestViewModel :BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.VesselDischargeDetailsRequest>
    {
        


        #region Model
        public System.String VesselId
        {
            // Reads through to the entity and yields null when none is wrapped, so callers see an
            // empty value instead of an exception.
            get { return this.Entity == null ? null : this.Entity.VesselId; }
            set
            {
                if (this.Entity != null)
                {
                    // Comparison is by string value, so assigning an equal but distinct string
                    // instance counts as no change.
                    if (!Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public System.String LogbookTypeId
        {
            get { return this.Entity == null ? null : this.Entity.LogbookTypeId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.LogbookTypeId, value))
                    {
                        this.Entity.LogbookTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LogbookTypeId);
                }
            }
        }

        public System.String AnnexureId
        {
            get { return this.Entity == null ? null : this.Entity.AnnexureId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.AnnexureId, value))
                    {
                        this.Entity.AnnexureId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AnnexureId);
                }
            }
        }

        public System.Boolean AttachmentRequired
        {
            // A missing entity reads as false, which looks the same as an entity whose
            // AttachmentRequired is false.
            get { return this.Entity == null ? default(System.Boolean) :  this.Entity.AttachmentRequired; }
            set
            {
                if (this.Entity != null)
                {
                    // The bool is boxed for object.Equals, which still compares by value: setting
                    // true over true leaves the entity and AddConditionalIsDirty untouched.
                    if (!Equals(this.Entity.AttachmentRequired, value))
                    {
                        this.Entity.AttachmentRequired = value;
                        this.AddConditionalIsDirty();
                    }
                    // Reached whenever an entity exists, whether or not the value changed.
                    this.RaisePropertyChanged(() => this.AttachmentRequired);
                }
            }
        }

        #endregion


        #region Constructors

        public VesselDischargeDetailsRequestViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.VesselDischargeDetailsRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public VesselDischargeDetailsRequestViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.VesselDischargeDetailsRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public VesselDischargeDetailsRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Supplies a new empty request instead of requiring one from the caller, and passes true
        /// as the third base argument.
        /// </summary>
        public VesselDischargeDetailsRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.EnvironmentalManagement.VesselDischargeDetailsRequest(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Passes no entity to the base; while Entity stays null, the getters return null or false
        /// and the setters do nothing.
        /// </summary>
        public VesselDischargeDetailsRequestViewModel() { }


        #endregion
    }
}
