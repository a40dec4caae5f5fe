/*
 * Exposes the wrapped record's VesselId and GrdType strings as bindable properties and chains four
 * constructors into the base wrapper. With no Entity, the getters return null and the setters do
 * nothing, not even raise a notification. The overloads without isStartMarkingDirty pass true for
 * it.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one RenteviaTankCapacityDetail. Edits pass through to it, are flagged dirty only on a real
    /// change, and always notify the screen.
    /// </summary>
    public partial class RenteviaTankCapacityDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RenteviaTankCapacityDetail>
    {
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
                    // object.Equals compares strings by value and treats null and null as equal,
                    // so assigning "A" over "A", or null over null, leaves the dirty state
                    // untouched.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    // This sits outside the change check, so bindings refresh even after a
                    // same-value assignment.
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string GrdType
        {
            get
            {
                return Entity != null ? this.Entity.GrdType : null;
            }
            set
            {
                if (Entity != null)
                {
                    // GrdType uses the same value comparison as VesselId, so it also stays clean
                    // on an identical assignment.
                    if (!object.Equals(this.Entity.GrdType, value))
                    {
                        this.Entity.GrdType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GrdType);
                }
            }
        }
        /// <summary>
        /// This wraps the given entity and forwards to the three-argument overload, which passes
        /// false as the third base argument.
        /// </summary>
        public RenteviaTankCapacityDetailViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RenteviaTankCapacityDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }
        public RenteviaTankCapacityDetailViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RenteviaTankCapacityDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public RenteviaTankCapacityDetailViewModel(INavigationContext context) : this(context, true)
        {
        }
        /// <summary>
        /// Creates and wraps a new RenteviaTankCapacityDetail, passing true as the third base argument,
        /// unlike the entity overloads.
        /// </summary>
        public RenteviaTankCapacityDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RenteviaTankCapacityDetail(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// No entity or context is passed to the base here, so until an Entity is present the
        /// properties read null and ignore writes.
        /// </summary>
        public RenteviaTankCapacityDetailViewModel()
        {
        }
    }
}
