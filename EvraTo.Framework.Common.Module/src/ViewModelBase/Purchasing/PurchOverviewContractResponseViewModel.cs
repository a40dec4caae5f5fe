/*
 * Wraps a contract overview response so a view can bind and edit its start and end dates, its
 * contract value and its rolling-PO and authorisation flags. Each property reads through to the
 * entity and returns null when none is wrapped. It writes back only when an entity exists. A write
 * that changes the stored value marks the wrapper dirty, while the change notification is raised
 * for any write made while an entity is present.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public class PurchOverviewContractResponseViewModel : BaseEntityWrapper<PurchOverviewContractResponse>
    {
        public DateTime? StartDate
        {
            // Null-conditional access gives null both when no entity is wrapped and when the
            // entity holds no start date, so a caller cannot tell these two cases apart.
            get => Entity?.StartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get => Entity?.EndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public int? ContractValue
        {
            get => Entity?.ContractValue;
            set
            {
                if (Entity != null)
                {
                    // For nullable ints, object.Equals treats two nulls as equal but null against
                    // 0 as different, so clearing a value of 0 to null does mark the wrapper
                    // dirty.
                    if (!Equals(Entity.ContractValue, value))
                    {
                        Entity.ContractValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractValue);
                }
            }
        }

        public bool? RollingPORequired
        {
            get => Entity?.RollingPORequired;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RollingPORequired, value))
                    {
                        Entity.RollingPORequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RollingPORequired);
                }
            }
        }

        public bool? IsAuthorised
        {
            get => Entity?.IsAuthorised;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAuthorised, value))
                    {
                        Entity.IsAuthorised = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAuthorised);
                }
            }
        }
    }
}
