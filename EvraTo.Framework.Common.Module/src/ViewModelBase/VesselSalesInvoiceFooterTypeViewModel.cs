/*
 * Wraps a VesselSalesInvoiceFooterType so that its footer id and name can be bound and edited.
 * Each setter writes straight to the entity and calls AddConditionalIsDirty only when the value
 * really differs. It raises a change notification on every assignment made while an entity is
 * present. The constructors either take an existing entity or create a new one.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselSalesInvoiceFooterTypeViewModel: BaseEntityWrapper<VesselSalesInvoiceFooterType>
    {
        #region Invoice Footer ID
        public string InvoiceFooterId
        {
            get { return Entity != null ? Entity.InvoiceFooterId : null; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares ordinally, so "F1" and "f1" differ, and null to "" is
                    // also a change.
                    if (!Object.Equals(Entity.InvoiceFooterId, value))
                    {
                        Entity.InvoiceFooterId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceFooterId);
                }
            }
        }
        #endregion

        #region Invoice Footer Name
        public string InvoiceFooterName
        {
            get
            {
                // Null both when no entity is wrapped and when the stored name is null.
                return Entity != null ? Entity.InvoiceFooterName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceFooterName, value))
                    {
                        Entity.InvoiceFooterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceFooterName);
                }
            }
        }
        #endregion

        /// <summary>
        /// Defaults isStartMarkingDirty to true for a supplied entity.
        /// </summary>
        public VesselSalesInvoiceFooterTypeViewModel(VesselSalesInvoiceFooterType entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for a supplied entity, where the new-entity
        /// constructor passes true; the last argument is true in both.
        /// </summary>
        public VesselSalesInvoiceFooterTypeViewModel(VesselSalesInvoiceFooterType entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains with isStartMarkingDirty true to the constructor below, which creates a fresh
        /// entity.
        /// </summary>
        public VesselSalesInvoiceFooterTypeViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new VesselSalesInvoiceFooterType.
        /// </summary>
        public VesselSalesInvoiceFooterTypeViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselSalesInvoiceFooterType(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public VesselSalesInvoiceFooterTypeViewModel()
        {
        }
    }
}
