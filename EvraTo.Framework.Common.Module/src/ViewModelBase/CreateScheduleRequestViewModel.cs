/*
 * Wraps a CreateScheduleRequest so a view can set the parent invoice, supplier company, schedule
 * id and copy options on it. Properties pass through to the entity, writing and marking dirty only
 * on real changes and notifying whenever an entity exists. CopyType can be set but not read. The
 * context constructor creates a fresh request and then runs OnCreated. OnCreated calls the base
 * hook before the virtual AfterCreated, which gives derived view models a place for set-up.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CreateScheduleRequestViewModel : BaseEntityWrapper<CreateScheduleRequest>
    {
        public string ParentInvoiceId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ParentInvoiceId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ParentInvoiceId, value))
                    {
                        this.Entity.ParentInvoiceId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ParentInvoiceId);
                }
            }
        }


        public string SupplierAccountingCompanyId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.SupplierAccountingCompanyId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierAccountingCompanyId, value))
                    {
                        this.Entity.SupplierAccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SupplierAccountingCompanyId);
                }
            }
        }
        
        /// <summary>
        /// With no getter, the expression form of RaisePropertyChanged cannot reference this
        /// property, so the name is passed as a string. Renaming the property means changing that
        /// literal too.
        /// </summary>
        public ScheduleGroupType CopyType
        {
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CopyType, value))
                    {
                        this.Entity.CopyType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged("CopyType");
                }
            }
        }

        public bool IsGrouped
        {
            get
            {
                return this.Entity == null ? false : this.Entity.IsGrouped;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsGrouped, value))
                    {
                        this.Entity.IsGrouped = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsGrouped);
                }
            }
        }

        public bool IsCopyCustomerReferenceNumber
        {
            get
            {
                return this.Entity == null ? false : this.Entity.IsCopyCustomerReferenceNumber;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCopyCustomerReferenceNumber, value))
                    {
                        this.Entity.IsCopyCustomerReferenceNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsCopyCustomerReferenceNumber);
                }
            }
        }

        public string InvoiceScheduleId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.InvoiceScheduleId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceScheduleId, value))
                    {
                        this.Entity.InvoiceScheduleId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InvoiceScheduleId);
                }
            }
        }

        /// <summary>
        /// A plain public field, not an entity property. Assigning it neither marks the wrapper
        /// dirty nor raises change notification, and it starts false on every instance.
        /// </summary>
        public bool HasInvoiceDetailLineChanged = false;

        /// <summary>
        /// This constructor does not call OnCreated itself.
        /// </summary>
        public CreateScheduleRequestViewModel()
        {
        }

        /// <summary>
        /// Always wraps a new CreateScheduleRequest; no constructor here takes an existing one.
        /// </summary>
        public CreateScheduleRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CreateScheduleRequest(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated is virtual and is called from the constructor. An AfterCreated override in
            // a derived class therefore runs before that class's own constructor body, and must
            // not rely on fields that body sets.
            this.OnCreated();
        }

        protected override void OnCreated()
        {
            // Base set-up runs first, so AfterCreated sees whatever state the base hook leaves
            // behind.
            base.OnCreated();
            AfterCreated();
        }

        /// <summary>
        /// Empty by default; derived view models override it to add creation-time steps.
        /// </summary>
        protected virtual void AfterCreated()
        {
        }
    }
}
