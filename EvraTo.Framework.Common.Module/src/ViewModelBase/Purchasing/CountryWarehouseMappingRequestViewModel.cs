/*
 * Wraps a CountryWarehouseMappingRequest so its three string fields, PcwId, CountryId and
 * DefWarehouseId, can be bound and edited. Every property reads from Entity, returning null if
 * Entity is null, and writes back only when Entity exists. A write that changes the stored value
 * calls AddConditionalIsDirty, and every write to an existing entity raises PropertyChanged.
 * Unlike the chase start time wrapper, these constructors make no call to CreateValidationRules.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public class CountryWarehouseMappingRequestViewModel : BaseEntityWrapper<CountryWarehouseMappingRequest>
    {
        public string PcwId
        {
            get { return this.Entity?.PcwId; }
            set
            {
                if (this.Entity != null)
                {
                    // The comparison is by value: setting PcwId from null to "" counts as a change
                    // and calls AddConditionalIsDirty, while setting "" over "" does not.
                    if (!object.Equals(this.Entity.PcwId, value))
                    {
                        this.Entity.PcwId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PcwId);
                }
            }
        }

        public string CountryId
        {
            get { return this.Entity?.CountryId; }
            set
            {
                if (this.Entity != null)
                {
                    // Each property checks and flags on its own, so changing CountryId and
                    // DefWarehouseId calls AddConditionalIsDirty once for each.
                    if (!object.Equals(this.Entity.CountryId, value))
                    {
                        this.Entity.CountryId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CountryId);
                }
            }
        }

        public string DefWarehouseId
        {
            get { return this.Entity?.DefWarehouseId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefWarehouseId, value))
                    {
                        this.Entity.DefWarehouseId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DefWarehouseId);
                }
            }
        }

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public CountryWarehouseMappingRequestViewModel(CountryWarehouseMappingRequest entity, INavigationContext context)
            : this(entity, context, true) { }

        public CountryWarehouseMappingRequestViewModel(CountryWarehouseMappingRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public CountryWarehouseMappingRequestViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// Builds a new empty request for the base to wrap, passing true as the third base argument
        /// where the entity-taking overload passes false.
        /// </summary>
        public CountryWarehouseMappingRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CountryWarehouseMappingRequest(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Calls the base parameterless constructor and sets no entity or context here; the null
        /// checks in every property cover the case where Entity is left null.
        /// </summary>
        public CountryWarehouseMappingRequestViewModel() { }
    }
}
