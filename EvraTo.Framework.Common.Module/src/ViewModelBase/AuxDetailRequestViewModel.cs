/*
 * Wraps an AuxDetailRequest so that its fields can be bound. The setters write through to Entity,
 * call AddConditionalIsDirty only on a real change, and notify whenever an entity is present.
 * Unlike the string properties, the value-typed getters fall back to default when there is no
 * entity. A missing entity therefore reads as real data: the default Auxiliary value,
 * DateTime.MinValue for all three dates, and false for IsVessel. Callers that need to tell the two
 * cases apart must check Entity itself.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class AuxDetailRequestViewModel : BaseEntityWrapper<AuxDetailRequest>
    {
        public string CoyId
        {
            get => Entity?.CoyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string AccountId
        {
            get => Entity?.AccountId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }
        public Auxiliary AuxType
        {
            // Auxiliary is a value type here, so with no entity this returns its default value.
            // That looks the same as an entity that really holds it.
            get => Entity?.AuxType ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AuxType, value))
                    {
                        Entity.AuxType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxType);
                }
            }
        }
        public DateTime DateFrom
        {
            // Reads DateTime.MinValue when there is no entity.
            get => Entity?.DateFrom ?? default;
            set
            {
                if (Entity != null)
                {
                    // Nothing keeps DateFrom at or before DateTo. Each bound is set on its own, so
                    // a reversed range is stored as given.
                    if (!Equals(Entity.DateFrom, value))
                    {
                        Entity.DateFrom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateFrom);
                }
            }
        }
        public DateTime DateTo
        {
            get => Entity?.DateTo ?? default;
            set
            {
                if (Entity != null)
                {
                    // Compared by ticks only, so setting the same instant with a different
                    // DateTimeKind is ignored and the stored Kind does not change.
                    if (!Equals(Entity.DateTo, value))
                    {
                        Entity.DateTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateTo);
                }
            }
        }
        public bool IsVessel
        {
            // Reads false when there is no entity, which cannot be told apart from a stored false.
            get => Entity?.IsVessel ?? default;
            set
            {
                if (Entity != null)
                {
                    // Setting false on a field that is already false skips the dirty mark, but the
                    // notification below still fires.
                    if (!Equals(Entity.IsVessel, value))
                    {
                        Entity.IsVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsVessel);
                }
            }
        }
        public DateTime FinancialStartDate
        {
            // Not checked against DateFrom or DateTo here.
            get => Entity?.FinancialStartDate ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FinancialStartDate, value))
                    {
                        Entity.FinancialStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FinancialStartDate);
                }
            }
        }
    }
}
