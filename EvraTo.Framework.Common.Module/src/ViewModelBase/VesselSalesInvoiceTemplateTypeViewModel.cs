/*
 * Wraps a VesselSalesInvoiceTemplateType so that its template id and description can be bound and
 * edited. Reads and writes go straight to the entity, so the entity holds all state. A setter
 * calls AddConditionalIsDirty only when Object.Equals finds the new value different. It raises a
 * change notification for every assignment while an entity is present, and ignores assignments
 * when none is. Constructors wrap a supplied entity or a newly created one.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselSalesInvoiceTemplateTypeViewModel : BaseEntityWrapper<VesselSalesInvoiceTemplateType>
    {
        #region Invoice Header Template ID
        public string InvoiceTemplateID
        {
            get { return Entity != null ? Entity.InvoiceTemplateID : null; }
            set
            {
                if (Entity != null)
                {
                    // Case and whitespace count: "T1" versus "t1" or "T1 " each counts as a change
                    // that is written to the entity.
                    if (!Object.Equals(Entity.InvoiceTemplateID, value))
                    {
                        Entity.InvoiceTemplateID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceTemplateID);
                }
            }
        }
        #endregion

        #region InvoiceHeader Template Description
        public string InvoiceTemplateDescription
        {
            get
            {
                // Returns null if no entity is wrapped, the same as for a stored null description.
                return Entity != null ? Entity.InvoiceTemplateDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceTemplateDescription, value))
                    {
                        Entity.InvoiceTemplateDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceTemplateDescription);
                }
            }
        }
        #endregion

        /// <summary>
        /// Uses true for isStartMarkingDirty when only an entity and context are given.
        /// </summary>
        public VesselSalesInvoiceTemplateTypeViewModel(VesselSalesInvoiceTemplateType entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Third base argument is false here because the entity comes from the caller; the
        /// new-entity constructor passes true.
        /// </summary>
        public VesselSalesInvoiceTemplateTypeViewModel(VesselSalesInvoiceTemplateType entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Delegates with isStartMarkingDirty true to the constructor that builds a new
        /// VesselSalesInvoiceTemplateType.
        /// </summary>
        public VesselSalesInvoiceTemplateTypeViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new VesselSalesInvoiceTemplateType.
        /// </summary>
        public VesselSalesInvoiceTemplateTypeViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselSalesInvoiceTemplateType(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public VesselSalesInvoiceTemplateTypeViewModel()
        {
        }
    }
}
