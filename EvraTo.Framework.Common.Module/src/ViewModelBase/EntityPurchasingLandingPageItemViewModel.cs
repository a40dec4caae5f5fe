/*
 * Exposes a purchasing landing-page record as bindable properties and turns some of its order
 * counts into three lists of pie-chart slices. Every scalar property follows one pattern: it reads
 * through to the wrapped Entity and returns a default when Entity is null. On write it changes the
 * entity only when the value differs and then marks the wrapper dirty, and it raises change
 * notification whenever Entity exists. OnInitialised copies the stage and status counts into the
 * slice lists once, adding a filler slice when a chart would otherwise total zero. Cleanup empties
 * and drops those lists before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityPurchasingLandingPageItemViewModel : BaseEntityWrapper<EntityPurchasingLandingPageItem>
    {
        /// <summary>
        /// Backing fields for the three slice lists. They stay null until OnInitialised assigns
        /// them and become null again after Cleanup.
        /// </summary>
        List<LandingPagePiechartDetailsViewMopdel> _orderStageCountList;
        List<LandingPagePiechartDetailsViewMopdel> _orderTypeCountList;
        List<LandingPagePiechartDetailsViewMopdel> _orderStatusCountList;

        /// <summary>
        /// When Entity is null the getter returns the enum's default value and the setter discards
        /// the assignment without raising any notification. All other scalar properties below
        /// follow the same rules.
        /// </summary>
        public UserMenuItemType SummaryListType
        {
            get 
            { 
                return Entity != null ? Entity.SummaryListType : default;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed values, so writing back the current value
                    // leaves the entity and its dirty state untouched.
                    if (!object.Equals(Entity.SummaryListType, value))
                    {
                        Entity.SummaryListType = value;
                        // Dirty marking happens only on a real change, so rebinding an unchanged
                        // value does not flag the record as edited.
                        AddConditionalIsDirty();
                    }
                    // This sits outside the equality check, so listeners are notified even when
                    // the value did not change, as long as Entity exists.
                    RaisePropertyChanged(() => SummaryListType);
                }
            }
        }
        public string AccountingCompanyId
        {
            get 
            { 
                // For string properties a null Entity yields null, not an empty string, so bound
                // consumers must handle null.
                return Entity != null ? Entity.AccountingCompanyId : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string Identifier
        {
            get 
            { 
                return Entity != null ? Entity.Identifier : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }
        public string Description
        {
            get 
            { 
                return Entity != null ? Entity.Description : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        /// <summary>
        /// First of the four stage counts that OnInitialised copies into OrderStageCountList.
        /// Changing it later through this setter does not refresh that list.
        /// </summary>
        public int RequisitionStageOrderCount
        {
            get 
            { 
                return Entity != null ? Entity.RequisitionStageOrderCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequisitionStageOrderCount, value))
                    {
                        Entity.RequisitionStageOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequisitionStageOrderCount);
                }
            }
        }
        /// <summary>
        /// Copied into OrderStageCountList as the second stage slice when OnInitialised runs.
        /// </summary>
        public int EnquiryStageOrderCount
        {
            get 
            { 
                return Entity != null ? Entity.EnquiryStageOrderCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EnquiryStageOrderCount, value))
                    {
                        Entity.EnquiryStageOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnquiryStageOrderCount);
                }
            }
        }
        public int AuthEnquiryStageOrderCount
        {
            get 
            { 
                return Entity != null ? Entity.AuthEnquiryStageOrderCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuthEnquiryStageOrderCount, value))
                    {
                        Entity.AuthEnquiryStageOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuthEnquiryStageOrderCount);
                }
            }
        }
        public int PurchaseOrderStageOrderCount
        {
            get 
            { 
                return Entity != null ? Entity.PurchaseOrderStageOrderCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PurchaseOrderStageOrderCount, value))
                    {
                        Entity.PurchaseOrderStageOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchaseOrderStageOrderCount);
                }
            }
        }
        /// <summary>
        /// OnInitialised does not read this count, so it appears in none of the slice lists.
        /// </summary>
        public int AuthorisationPendingCount
        {
            get 
            { 
                return Entity != null ? Entity.AuthorisationPendingCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuthorisationPendingCount, value))
                    {
                        Entity.AuthorisationPendingCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuthorisationPendingCount);
                }
            }
        }
        /// <summary>
        /// Only exposed for binding. None of the chart lists built below include this count.
        /// </summary>
        public int ConfirmedOrderCount
        {
            get 
            { 
                return Entity != null ? Entity.ConfirmedOrderCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConfirmedOrderCount, value))
                    {
                        Entity.ConfirmedOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConfirmedOrderCount);
                }
            }
        }
        public int NonConfirmedOrderCount
        {
            get 
            { 
                return Entity != null ? Entity.NonConfirmedOrderCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NonConfirmedOrderCount, value))
                    {
                        Entity.NonConfirmedOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NonConfirmedOrderCount);
                }
            }
        }
        public int OverDueOrderCount
        {
            get 
            { 
                return Entity != null ? Entity.OverDueOrderCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverDueOrderCount, value))
                    {
                        Entity.OverDueOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverDueOrderCount);
                }
            }
        }
        /// <summary>
        /// First of the three counts OnInitialised copies into OrderStatusCountList, which makes it
        /// part of that list's zero-total check.
        /// </summary>
        public int OpenOrderCount
        {
            get 
            { 
                return Entity != null ? Entity.OpenOrderCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OpenOrderCount, value))
                    {
                        Entity.OpenOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OpenOrderCount);
                }
            }
        }
        public int HoldOrderCount
        {
            get 
            { 
                return Entity != null ? Entity.HoldOrderCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HoldOrderCount, value))
                    {
                        Entity.HoldOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HoldOrderCount);
                }
            }
        }
        public int CancelOrderCount
        {
            get 
            { 
                return Entity != null ? Entity.CancelOrderCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CancelOrderCount, value))
                    {
                        Entity.CancelOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CancelOrderCount);
                }
            }
        }
        /// <summary>
        /// The three priority counts here and below are pass-through values only. None of them feed
        /// a chart list.
        /// </summary>
        public int LocalPriorityOrderCount
        {
            get 
            { 
                return Entity != null ? Entity.LocalPriorityOrderCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocalPriorityOrderCount, value))
                    {
                        Entity.LocalPriorityOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocalPriorityOrderCount);
                }
            }
        }
        public int UrgentPriorityOrderCount
        {
            get 
            { 
                return Entity != null ? Entity.UrgentPriorityOrderCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UrgentPriorityOrderCount, value))
                    {
                        Entity.UrgentPriorityOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UrgentPriorityOrderCount);
                }
            }
        }
        public int NormalPriorityOrderCount
        {
            get 
            { 
                return Entity != null ? Entity.NormalPriorityOrderCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NormalPriorityOrderCount, value))
                    {
                        Entity.NormalPriorityOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NormalPriorityOrderCount);
                }
            }
        }
        public int CloseOrderCount
        {
            get 
            { 
                return Entity != null ? Entity.CloseOrderCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CloseOrderCount, value))
                    {
                        Entity.CloseOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CloseOrderCount);
                }
            }
        }
        /// <summary>
        /// The invoice counts from here to the end of the properties are exposed only for binding
        /// and are not copied into any slice list.
        /// </summary>
        public int InvoiceCount
        {
            get 
            { 
                return Entity != null ? Entity.InvoiceCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceCount, value))
                    {
                        Entity.InvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceCount);
                }
            }
        }
        public int DisputedInvoiceCount
        {
            get 
            { 
                return Entity != null ? Entity.DisputedInvoiceCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DisputedInvoiceCount, value))
                    {
                        Entity.DisputedInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DisputedInvoiceCount);
                }
            }
        }
        /// <summary>
        /// The property name mirrors the entity member of the same spelling, so renaming one
        /// requires renaming the other.
        /// </summary>
        public int UnmactedInvoiceCount
        {
            get 
            { 
                return Entity != null ? Entity.UnmactedInvoiceCount : default; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnmactedInvoiceCount, value))
                    {
                        Entity.UnmactedInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnmactedInvoiceCount);
                }
            }
        }

        private bool _isActionsOpen;
        
        /// <summary>
        /// Reads Entity directly, without the null guard the properties use, so Entity must be set
        /// before this runs or the first Add throws. Each slice's value is copied from the entity
        /// at call time, so the lists are snapshots. Assigning a count property afterwards changes
        /// the entity but not the slices.
        /// </summary>
        private void OnInitialised()
        {
            // Each list is assigned through its property before it is filled, so any
            // PropertyChanged fires while the list is still empty. The Add calls that follow raise
            // nothing, because List<T> does not notify.
            OrderStageCountList = new List<LandingPagePiechartDetailsViewMopdel>();
            OrderTypeCountList = new List<LandingPagePiechartDetailsViewMopdel>();
            OrderStatusCountList = new List<LandingPagePiechartDetailsViewMopdel>();

            // Slices are added in a fixed order with fixed labels. Anything that maps slices by
            // position depends on this order.
            OrderStageCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.RequisitionStageOrderCount, Description = "REQ" });
            OrderStageCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.EnquiryStageOrderCount, Description = "ENQ" });
            OrderStageCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.AuthEnquiryStageOrderCount, Description = "AUTH ENQ" });
            OrderStageCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.PurchaseOrderStageOrderCount, Description = "PO" });

            // A pie with only zero values would have nothing to draw, so a single slice of value 1
            // with no label is appended. For example, counts 0, 0, 0, 0 give five entries where
            // only the filler is non-zero. Counts 3, 0, 2, 0 total 5, so no filler is added.
            if (OrderStageCountList.Select(x => x.ValueData).Sum() == 0)
                OrderStageCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = 1, Description = null });

            if (OrderTypeCountList.Select(x => x.ValueData).Sum() == 0)
                OrderTypeCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = 1, Description = null });

            // The status chart uses only the open, hold and cancel counts. Close counts are not
            // part of it.
            OrderStatusCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.OpenOrderCount, Description = "Open" });
            OrderStatusCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.HoldOrderCount, Description = "Hold" });
            OrderStatusCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.CancelOrderCount, Description = "Cancel" });

            // This applies the same zero-total rule as the stage list. Open 0, Hold 0 and Cancel 0
            // add a fourth, unlabelled slice with value 1, while Open 2, Hold 0 and Cancel 0 leave
            // three slices.
            if (OrderStatusCountList.Select(x => x.ValueData).Sum() == 0)
                OrderStatusCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = 1, Description = null });
        }

        /// <summary>
        /// Each list is cleared and then set to null through its property, which raises a change
        /// notification per list. Bound charts therefore see the lists go away. The null checks
        /// mean a second call, or a call before OnInitialised, skips the lists and only runs the
        /// base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (OrderStageCountList != null)
            {
                OrderStageCountList.Clear();
                OrderStageCountList = null;
            }
            if (OrderTypeCountList != null)
            {
                OrderTypeCountList.Clear();
                OrderTypeCountList = null;
            }
            if (OrderStatusCountList != null)
            {
                OrderStatusCountList.Clear();
                OrderStatusCountList = null;
            }

            // The base cleanup runs last, so the lists are released while this instance is still
            // fully set up for raising notifications.
            base.Cleanup();
        }

        public List<LandingPagePiechartDetailsViewMopdel> OrderStageCountList
        {
            get { return _orderStageCountList; }
            // The setter has no equality check, so assigning even the same list instance or null
            // raises a notification every time. Only replacing the whole list notifies bindings;
            // adding to it does not.
            set
            {
                _orderStageCountList = value;
                RaisePropertyChanged(() => OrderStageCountList);
            }
        }

        public List<LandingPagePiechartDetailsViewMopdel> OrderStatusCountList
        {
            get { return _orderStatusCountList; }
            // This setter follows the same rules as OrderStageCountList: replacing the list
            // notifies, while mutating it in place does not.
            set
            {
                _orderStatusCountList = value;
                RaisePropertyChanged(() => OrderStatusCountList);
            }
        }

        public List<LandingPagePiechartDetailsViewMopdel> OrderTypeCountList
        {
            get { return _orderTypeCountList; }
            // Like the other two list properties, this setter notifies on every assignment,
            // including assigning null during Cleanup.
            set
            {
                _orderTypeCountList = value;
                RaisePropertyChanged(() => OrderTypeCountList);
            }
        }
    }
}
