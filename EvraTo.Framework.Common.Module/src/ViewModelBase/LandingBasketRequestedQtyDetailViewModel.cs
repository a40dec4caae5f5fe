/*
 * Wraps a LandingBasketRequestedQtyDetail entity so its date, source, quantity, requester and
 * remarks fields can be bound and edited, each property reading from and writing straight into the
 * wrapped Entity. Every setter follows one pattern: ignore the write when Entity is null, store
 * the value and call AddConditionalIsDirty only when it differs, then raise the change
 * notification. The four constructors reduce to two base calls, one wrapping a supplied entity and
 * one wrapping a newly created one.
 */
using System;
using EvraTo.Contracts.Custom.LandingBasket;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;



namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no values of its own; the wrapped Entity from BaseEntityWrapper stores them, so
    /// changes made to that entity elsewhere show up here on the next read.
    /// </summary>
    public class LandingBasketRequestedQtyDetailViewModel : BaseEntityWrapper<LandingBasketRequestedQtyDetail>
    {
        public DateTime? RequestedDate
        {
            // Reads as null, not an exception, while no entity is wrapped.
            get { return Entity?.RequestedDate; }
            set
            {
                // With no entity the assigned value is dropped and no notification is raised, so
                // input written before an entity exists is lost.
                if (Entity != null)
                {
                    // Static Equals compares by value and treats null against null as equal, so
                    // assigning null twice calls AddConditionalIsDirty at most once.
                    if (!Equals(Entity.RequestedDate, value))
                    {
                        Entity.RequestedDate = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even for an unchanged value, as long as an entity exists; only the
                    // dirty call is skipped.
                    RaisePropertyChanged(() => RequestedDate);
                }
            }
        }
		public string MlaIdSource
        {
            get { return Entity?.MlaIdSource; }
            set
            {
                if (Entity != null)
                {
                    // String comparison is ordinal and case-sensitive, so changing "abc" to "ABC"
                    // counts as a change, while assigning the same text again does not.
                    if (!Equals(Entity.MlaIdSource, value))
                    {
                        Entity.MlaIdSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdSource);
                }
            }
        }
		public string SourceDescription
        {
            get { return Entity?.SourceDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceDescription, value))
                    {
                        Entity.SourceDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceDescription);
                }
            }
        }
		public string MlaIdUISource
        {
            get { return Entity?.MlaIdUISource; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIdUISource, value))
                    {
                        Entity.MlaIdUISource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdUISource);
                }
            }
        }
		public string UISourceDescription
        {
            get { return Entity?.UISourceDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UISourceDescription, value))
                    {
                        Entity.UISourceDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UISourceDescription);
                }
            }
        }
		public int? RequestedQuantity
        {
            get { return Entity?.RequestedQuantity; }
            set
            {
                if (Entity != null)
                {
                    // For the nullable int, 5 against 5 is equal and skips the dirty call, while 5
                    // against null differs and calls it.
                    if (!Equals(Entity.RequestedQuantity, value))
                    {
                        Entity.RequestedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedQuantity);
                }
            }
        }
		public string RequestedBy
        {
            get { return Entity?.RequestedBy; }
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
		public string Remarks
        {
            get { return Entity?.Remarks; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public LandingBasketRequestedQtyDetailViewModel(LandingBasketRequestedQtyDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, whereas the context-only path below passes true
        /// together with a fresh entity; the last argument is true in both.
        /// </summary>
        public LandingBasketRequestedQtyDetailViewModel(LandingBasketRequestedQtyDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public LandingBasketRequestedQtyDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a newly created LandingBasketRequestedQtyDetail, so instances built this way start
        /// with a non-null Entity.
        /// </summary>
        public LandingBasketRequestedQtyDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LandingBasketRequestedQtyDetail(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
