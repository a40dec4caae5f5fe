/*
 * Exposes a requested-quantity detail record to data binding: each property reads through to the
 * wrapped Entity and writes back into it. Every setter follows the same order. It skips everything
 * when no entity is wrapped, copies the value and calls AddConditionalIsDirty only when the value
 * differs, then raises change notification for that property.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    [ExcludeFromCodeCoverage]
    public class RequestedQuantityDetailViewModel : BaseEntityWrapper<RequestedQuantityDetail>
    {
        public string Source
        {
            get => Entity?.Source;
            set
            {
                // Without an entity the assignment is dropped silently and no notification fires,
                // so a bound control keeps showing the null the getter returns.
                if (Entity != null)
                {
                    // Object.Equals handles nulls on both sides, so setting null over null counts
                    // as no change and leaves dirty state untouched.
                    if (!Equals(Entity.Source, value))
                    {
                        Entity.Source = value;
                        AddConditionalIsDirty();
                    }
                    // Notification fires even when the value was unchanged, so bindings refresh on
                    // every write while dirty tracking moves only on real edits.
                    RaisePropertyChanged(() => Source);
                }
            }
        }

        public int? RequestedQty
        {
            get => Entity?.RequestedQty;
            set
            {
                if (Entity != null)
                {
                    // Both nullable ints are boxed for Equals; 5 against 5 is equal, while 5
                    // against null is not, so clearing the quantity marks the record dirty.
                    if (!Equals(Entity.RequestedQty, value))
                    {
                        Entity.RequestedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedQty);
                }
            }
        }

        public string RequestedBy
        {
            get => Entity?.RequestedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedBy, value))
                    {
                        Entity.RequestedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedBy);
                }
            }
        }

        public string Remark
        {
            get => Entity?.Remark;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        public DateTime? RequestedDate
        {
            get => Entity?.RequestedDate;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so midnight versus noon
                    // on the same day counts as a change, but the same instant with a different
                    // Kind does not.
                    if (!Equals(Entity.RequestedDate, value))
                    {
                        Entity.RequestedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedDate);
                }
            }
        }

        /// <summary>
        /// Both arguments go straight to BaseEntityWrapper; the Entity, dirty and notification
        /// members used above are inherited.
        /// </summary>
        public RequestedQuantityDetailViewModel(RequestedQuantityDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
