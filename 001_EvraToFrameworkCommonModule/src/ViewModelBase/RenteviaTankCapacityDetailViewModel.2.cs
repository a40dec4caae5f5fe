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
    public class RenteviaTankCapacityDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RenteviaTankCapacityDetail>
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
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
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
                    if (!object.Equals(this.Entity.GrdType, value))
                    {
                        this.Entity.GrdType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GrdType);
                }
            }
        }
        public decimal Capacity
        {
            get
            {
                // Reads 0 when no entity is attached, which looks the same as a stored capacity of
                // zero.
                return Entity != null ? this.Entity.Capacity : default(decimal);
            }
            set
            {
                if (Entity != null)
                {
                    // decimal equality ignores scale, so 500.00 set over a stored 500.0 counts as
                    // no change. The entity keeps 500.0 and stays clean.
                    if (!object.Equals(this.Entity.Capacity, value))
                    {
                        // There is no range check, so zero or negative capacities are stored as
                        // given.
                        this.Entity.Capacity = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Capacity);
                }
            }
        }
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
        public RenteviaTankCapacityDetailViewModel()
        {
        }
    }
}
