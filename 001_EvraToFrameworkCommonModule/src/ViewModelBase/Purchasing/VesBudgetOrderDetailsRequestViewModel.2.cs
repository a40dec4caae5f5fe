using System;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Wraps a paged query for a vessel's budget orders. It uses the same setter pattern: nothing
    /// happens without an entity, and the dirty mark is set only on a real change.
    /// </summary>
    public class VesBudgetOrderDetailsRequestViewModel : BaseEntityWrapper<VesBudgetOrderDetailsRequest>
    {
        public string CoyId
        {
            get { return Entity?.CoyId; }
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

        public string VesId
        {
            get { return Entity?.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string AccId
        {
            get { return Entity?.AccId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        public DateTime? FromDate
        {
            get { return Entity?.FromDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs only in Kind
                    // counts as unchanged and is not stored. The same applies to ToDate.
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get { return Entity?.ToDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        public int IsPurchaseOrder
        {
            // A non-nullable int, so this reads 0 when there is no entity.
            get { return Entity?.IsPurchaseOrder ?? default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPurchaseOrder, value))
                    {
                        Entity.IsPurchaseOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPurchaseOrder);
                }
            }
        }

        public int PageNumber
        {
            // Casting a null entity yields null, so the null-conditional still applies and the
            // getter returns 0.
            get { return ((BasePagedRequest)Entity)?.PageNumber ?? default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(((BasePagedRequest)Entity).PageNumber, value))
                    {
                        ((BasePagedRequest)Entity).PageNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PageNumber);
                }
            }
        }

        public int PageSize
        {
            get { return ((BasePagedRequest)Entity)?.PageSize ?? default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(((BasePagedRequest)Entity).PageSize, value))
                    {
                        ((BasePagedRequest)Entity).PageSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PageSize);
                }
            }
        }

        public int TotalRecords
        {
            // The stored count is nullable, and null reads as 0. Because the setter compares
            // against that default, assigning 0 over a stored null counts as no change: the entity
            // keeps null and is not marked dirty.
            get { return ((BasePagedRequest)Entity)?.TotalRecords.GetValueOrDefault() ?? default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(((BasePagedRequest)Entity).TotalRecords.GetValueOrDefault(), value))
                    {
                        ((BasePagedRequest)Entity).TotalRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }
        public VesBudgetOrderDetailsRequestViewModel(VesBudgetOrderDetailsRequest entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// The shorter overloads default isStartMarkingDirty to true. Only the context-only
        /// overloads create a fresh request entity.
        /// </summary>
        public VesBudgetOrderDetailsRequestViewModel(VesBudgetOrderDetailsRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, useHistory: true)
        { }

        public VesBudgetOrderDetailsRequestViewModel(INavigationContext context)
            : this(context, true)
        { }

        public VesBudgetOrderDetailsRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesBudgetOrderDetailsRequest(), context, true, isStartMarkingDirty, useHistory: true) { }

        public VesBudgetOrderDetailsRequestViewModel()
        { }
    }
}
