/*
 * Extends the comparator detail row view model with values a grid binds to: absolute
 * order-versus-invoice differences, a wrapped warning list, a selection flag and several KPI
 * colours. The constructor computes the two differences once from the passed entity and wraps each
 * raw warning. The colour and text getters are then derived on every read, from those values and
 * from base-class members such as ComparatorWarningType, InvoiceTaxAmount, FreightLimit,
 * ComparatorStatusEnum and PatIdPriority. Because the differences are stored, later changes to the
 * entity do not update them. Cleanup empties and drops the warning list before calling the base
 * cleanup.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Models;
using System;
using System.Linq.Expressions;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    public class EntityInvoiceComparatorDetailsViewModel : EntityInvoiceComparatorDetailViewModel
    {
        private List<EntityComparatorWarningDetailsWithKPI> _warningList;
        private decimal _goodsServiceAmountDifference;
        private decimal _deliveryAmountDifference;
        private bool _selected;

        public List<EntityComparatorWarningDetailsWithKPI> WarningList
        {
            get => _warningList;
            set => Set(() => WarningList, ref _warningList, value);
        }
        /// <summary>
        /// Joins company id and order number with " - ", so "AC1" and "PO9" give "AC1 - PO9"; null
        /// when there is no entity.
        /// </summary>
        public string AccountingCompanyIdOrderNumber => Entity == null ? null
                : Entity.AccountingCompanyId + " - " + Entity.OrderNumber;
        public decimal GoodsServiceAmountDifference { get => _goodsServiceAmountDifference; set => Set(() => GoodsServiceAmountDifference, ref _goodsServiceAmountDifference, value); }
        public decimal DeliveryAmountDifference { get => _deliveryAmountDifference; set => Set(() => DeliveryAmountDifference, ref _deliveryAmountDifference, value); }

        /// <summary>
        /// High maps to Red, Medium to Yellow, and any other priority to Green.
        /// </summary>
        public KPI ComparatorWarningTypeColor
        {
            get
            {
                if (ComparatorWarningType == EntityComparatorWarningPriority.High)
                    return KPI.Red;
                else if (ComparatorWarningType == EntityComparatorWarningPriority.Medium)
                    return KPI.Yellow;
                else
                    return KPI.Green;
            }
        }
        public KPI GoodsServiceAmountDifferenceColor
        {
            get
            {
                // Any nonzero difference is flagged with no tolerance, so a difference of 0.01 is
                // already Red.
                return GoodsServiceAmountDifference != 0 ? KPI.Red : KPI.Undefined;
            }
        }
        public KPI InvoiceTaxAmountColor
        {
            get
            {
                // Nonzero invoice tax of either sign is flagged Red.
                return InvoiceTaxAmount != 0 ? KPI.Red : KPI.Undefined;
            }
        }

        public KPI DeliveryAmountDifferenceColor
        {
            get
            {
                // The comparison is strict: with FreightLimit 50, a difference of exactly 50 stays
                // Undefined while 50.01 is Red.
                return (DeliveryAmountDifference > FreightLimit) ? KPI.Red : KPI.Undefined;
            }
        }

        public KPI ComparatorStatusColor
        {
            get
            {
                // CreditNote, Match and Memo share Yellow, RecordNotFound alone is Green, and
                // every other status is Undefined.
                if (ComparatorStatusEnum == EntityInvoiceComparatorStatus.CreditNote
                   || ComparatorStatusEnum == EntityInvoiceComparatorStatus.Match
                   || ComparatorStatusEnum == EntityInvoiceComparatorStatus.Memo)
                    return KPI.Yellow;
                else if (ComparatorStatusEnum == EntityInvoiceComparatorStatus.RecordNotFound)
                    return KPI.Green;
                else
                    return KPI.Undefined;
            }
        }

        /// <summary>
        /// Counts the wrapped list built in the constructor, which starts empty, so an entity
        /// without warnings gives 0.
        /// </summary>
        public int ComparatorWarningCount => WarningList.Count;

        public KPI OrderPriorityColor
        {
            get
            {
                // SLP and ENG both give Green and CRIT gives Red; a null priority or any other
                // value falls through to None, not Undefined.
                if (PatIdPriority != null)
                {
                    if (PatIdPriority == EnumsHelper.GetKeyValue(EntityPurchaseOrderPriority.SLP))
                    {
                        return KPI.Green;
                    }
                    else if (PatIdPriority == EnumsHelper.GetKeyValue(EntityPurchaseOrderPriority.ENG))
                    {
                        return KPI.Green;
                    }
                    else if (PatIdPriority == EnumsHelper.GetKeyValue(EntityPurchaseOrderPriority.CRIT))
                    {
                        return KPI.Red;
                    }
                }
                return KPI.None;
            }
        }

        public bool Selected { get => _selected; set => Set(() => Selected, ref _selected, value); }

        /// <summary>
        /// Both texts are computed on each read from the current ComparatorStatusEnum.
        /// </summary>
        public string ComparatorStatusEnumShortCode => EnumValueConverter.GetEnumShortCode(ComparatorStatusEnum).ShortCode;
        public string ComparatorStatusEnumDescription => EnumsHelper.GetDescription(ComparatorStatusEnum);

        public EntityInvoiceComparatorDetailsViewModel(EntityInvoiceComparatorDetail entity, INavigationContext context) : base(entity, context)
        {
            // Starts with an empty list so WarningList is non-null even when the entity or its
            // warnings are missing.
            WarningList = new List<EntityComparatorWarningDetailsWithKPI>();
            if (Entity != null)
            {
                if (Entity.WarningList != null && Entity.WarningList.Any())
                {
                    WarningList = new List<EntityComparatorWarningDetailsWithKPI>(Entity.WarningList.Select(warning => new EntityComparatorWarningDetailsWithKPI(warning)));
                }
                // Missing amounts count as zero and the sign is dropped: order 120 against invoice
                // 100 gives 20, as does 100 against 120, and order null against invoice 50 gives
                // 50.
                GoodsServiceAmountDifference = Math.Abs((entity.OrderGoodsServiceAmount.GetValueOrDefault() - entity.InvoiceGoodsServiceAmount.GetValueOrDefault()));
                DeliveryAmountDifference = Math.Abs((entity.OrderDeliveryAmount.GetValueOrDefault() - entity.InvoiceDeliveryAmount.GetValueOrDefault()));
            }
        }

        public override void Cleanup()
        {
            if (_warningList != null)
            {
                // Clearing before releasing means any other holder of the same list reference also
                // sees it empty.
                _warningList.Clear();
                _warningList = null;
            }

            base.Cleanup();
        }
    }


}
