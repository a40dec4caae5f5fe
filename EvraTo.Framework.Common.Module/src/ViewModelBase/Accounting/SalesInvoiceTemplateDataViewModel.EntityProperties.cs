/*
 * Wraps a SalesInvoiceTemplateData entity so a view can bind to its template id, template name and
 * deleted flag, and adds a status colour derived from the deleted flag. Each setter writes through
 * to the wrapped entity, calls AddConditionalIsDirty only on a real change, and then raises a
 * change notification. The constructors that take a navigation context pass the entity to the base
 * wrapper and then add validation rules through OnInitialised.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class SalesInvoiceTemplateDataViewModel : BaseEntityWrapper<SalesInvoiceTemplateData>
    {
        public string VTD_ID
        {
            // With no wrapped entity the getter yields null instead of throwing, and the setter
            // below ignores the value.
            get => Entity?.VTD_ID;
            set
            {
                if (Entity != null)
                {
                    // Equals compares the strings by value, so assigning the same text again
                    // neither writes nor calls AddConditionalIsDirty.
                    if (!Equals(Entity.VTD_ID, value))
                    {
                        Entity.VTD_ID = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised whenever an entity exists, even when the value
                    // was unchanged.
                    RaisePropertyChanged(() => VTD_ID);
                }
            }
        }
        public string VtdTemplateName
        {
            get => Entity?.VtdTemplateName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VtdTemplateName, value))
                    {
                        Entity.VtdTemplateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VtdTemplateName);
                }
            }
        }
        public bool IsDeleted
        {
            // Reads false when there is no entity.
            get => Entity != null && Entity.IsDeleted;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public KPI StatusColor
        {
            get
            {
                // Computed on every read: a deleted template shows Red, and any other template,
                // including one with no entity, shows Green.
                if (IsDeleted)
                    return KPI.Red;

                return KPI.Green;
            }
        }
        #region Constructor

        public SalesInvoiceTemplateDataViewModel(SalesInvoiceTemplateData entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        public SalesInvoiceTemplateDataViewModel(SalesInvoiceTemplateData entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Validation rules are added only after the base constructor has received the entity
            // and context.
            OnInitialised();
        }

        public SalesInvoiceTemplateDataViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Starts from a fresh, empty SalesInvoiceTemplateData; the third base argument is true
        /// here but false when an existing entity is passed.
        /// </summary>
        public SalesInvoiceTemplateDataViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SalesInvoiceTemplateData(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// OnInitialised is not run, so AddValidationRules is not called from this constructor.
        /// </summary>
        public SalesInvoiceTemplateDataViewModel()
        {

        }

        #endregion Constructor

        private void OnInitialised()
        {
            AddValidationRules();
        }
    }
}
