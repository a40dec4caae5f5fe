namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Namespace
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Unity;
    using System;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Resource;
    using System.ComponentModel;
    using System.Windows;
    using Telerik.Windows.Controls;
    #endregion
    /// <summary>
    /// Class provides property change and validation support for object LedgerAuditLog.
    /// </summary>
    public partial class LedgerAuditLogViewModel : BaseEntityWrapper<LedgerAuditLog>
    {
        #region Constructors
        /// <summary>
        /// Default constructor accepting entity and navigation arguments
        /// </summary>
        /// <param name="entity">Entity of the type LedgerAuditLog</param>
		/// <param name="context">Navigation context for the view model for initializing view interaction service</param>
        public LedgerAuditLogViewModel(LedgerAuditLog entity,INavigationContext context) : this(entity, context,true) { }

        /// <summary>
        /// Constructor accepting entity and isStartDirty parameters
        /// </summary>
        /// <param name="entity">Entity of the type LedgerAuditLog</param>
		/// <param name="context">Navigation context for the view model for initializing view interaction service</param>
        /// <param name="isStartMarkingDirty">True when changes must be marked, else false</param>
        public LedgerAuditLogViewModel(LedgerAuditLog entity,INavigationContext context, bool isStartMarkingDirty) 
		: base(entity, context,false,isStartMarkingDirty, true) { }

        /// <summary>
        /// Default constructor accepting only navigation argument
        /// </summary>
		/// <param name="context">Navigation context for the view model for initializing view interaction service</param>
        public LedgerAuditLogViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Constructor accepting navigation and bool isStartMarkingDirty parameters
        /// </summary>
		/// <param name="context">Navigation context for the view model for initializing view interaction service</param>
        /// <param name="isStartMarkingDirty">True when changes must be marked, else false</param>
        public LedgerAuditLogViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LedgerAuditLog(),context,true,isStartMarkingDirty, true) { }

        /// <summary>
        /// The parameterless constructor passes no entity to the base. The other constructors take
        /// a LedgerAuditLog from the caller or create a new one. While Entity is null, getters
        /// return defaults and setters return before storing or notifying.
        /// </summary>
        public LedgerAuditLogViewModel() { }


        #endregion

        #region Properties
        /// <summary>
        /// Sets and gets the AccountingCompanyId
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                // With no entity the getter yields null instead of throwing, so a grid row bound
                // before its entity is attached shows empty cells.
                return this.Entity == null ? null : this.Entity.AccountingCompanyId;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // String comparison is ordinal and case-sensitive. Only a real difference reaches
                // AddConditionalIsDirty, but the notification below fires either way.
                if(!object.Equals(this.Entity.AccountingCompanyId, value))
                {
                    this.Entity.AccountingCompanyId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => AccountingCompanyId);
            }
        }

        /// <summary>
        /// Sets and gets the VoucherNumber
        /// </summary>
        public string VoucherNumber
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VoucherNumber;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals(this.Entity.VoucherNumber, value))
                {
                    this.Entity.VoucherNumber = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => VoucherNumber);
            }
        }

        /// <summary>
        /// Sets and gets the Description
        /// </summary>
        public string Description
        {
            get
            {
                return this.Entity == null ? null : this.Entity.Description;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals(this.Entity.Description, value))
                {
                    this.Entity.Description = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => Description);
            }
        }

        /// <summary>
        /// Sets and gets the EventDescription
        /// </summary>
        public string EventDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.EventDescription;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals(this.Entity.EventDescription, value))
                {
                    this.Entity.EventDescription = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => EventDescription);
            }
        }

        /// <summary>
        /// Sets and gets the UpdatedBy
        /// </summary>
        public string UpdatedBy
        {
            get
            {
                return this.Entity == null ? null : this.Entity.UpdatedBy;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals(this.Entity.UpdatedBy, value))
                {
                    this.Entity.UpdatedBy = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => UpdatedBy);
            }
        }

        /// <summary>
        /// Sets and gets the RoleDecription
        /// </summary>
        public string RoleDecription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.RoleDecription;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals(this.Entity.RoleDecription, value))
                {
                    this.Entity.RoleDecription = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => RoleDecription);
            }
        }
        #endregion
    }
}
