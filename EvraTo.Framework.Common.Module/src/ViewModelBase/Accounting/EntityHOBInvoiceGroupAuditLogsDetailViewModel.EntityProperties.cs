namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Linq.Expressions;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Accounts;
    using EvraTo.Framework.Common.Services;

    /// <summary>
    /// Screen wrapper for an invoice group audit log entry. Its fields and setter rules match the
    /// billing audit wrapper, and it adds two read-only formatted date strings.
    /// </summary>
    public partial class EntityHOBInvoiceGroupAuditLogsDetailViewModel : BaseEntityWrapper<EntityHOBInvoiceGroupAuditLogsDetail>
    {

        public string Event
        {
            get
            {
                return this.Entity != null ? this.Entity.Event : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Event, value))
                    {
                        this.Entity.Event = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Event);
                }
            }
        }

        /// <summary>
        /// Inside this class, the simple name Action refers to this property and hides the
        /// System.Action delegate type.
        /// </summary>
        public string Action
        {
            get
            {
                return this.Entity != null ? this.Entity.Action : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Action, value))
                    {
                        this.Entity.Action = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Action);
                }
            }
        }

        public string UpdatedByName
        {
            get
            {
                return this.Entity != null ? this.Entity.UpdatedByName : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedByName, value))
                    {
                        this.Entity.UpdatedByName = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatedByName);
                }
            }
        }

        public string UserRole
        {
            get
            {
                return this.Entity != null ? this.Entity.UserRole : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UserRole, value))
                    {
                        this.Entity.UserRole = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UserRole);
                }
            }
        }

        /// <summary>
        /// Design time instance.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        public EntityHOBInvoiceGroupAuditLogsDetailViewModel(EntityHOBInvoiceGroupAuditLogsDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Design time instance.
        /// Allow to enable the entity marks as dirty in design time. For use in design time only.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public EntityHOBInvoiceGroupAuditLogsDetailViewModel(EntityHOBInvoiceGroupAuditLogsDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Runtime instance.
        /// </summary>
        /// <param name="context"></param>
        public EntityHOBInvoiceGroupAuditLogsDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Runtime instance.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty">Allow to enable the entity marks as dirty in design time. For use in design time only.</param>
        public EntityHOBInvoiceGroupAuditLogsDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntityHOBInvoiceGroupAuditLogsDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Constructor to enable MVVM view designer support.
        /// </summary>
        public EntityHOBInvoiceGroupAuditLogsDetailViewModel()
        {
            /* NOTE: For view designer support only, never called by application at runtime. */
        }
    }
}
