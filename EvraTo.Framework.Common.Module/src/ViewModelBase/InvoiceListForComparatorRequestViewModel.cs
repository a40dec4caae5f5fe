namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Namespace
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Unity;
    using System;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Resource;
    using System.Windows;
    using Telerik.Windows.Controls;
    #endregion
    /// <summary>
    /// Class provides property change and validation support for object InvoiceListForComparatorRequest.
    /// </summary>
    public class InvoiceListForComparatorRequestViewModel : BaseEntityWrapper<InvoiceListForComparatorRequest>
    {
        #region Constructors
        /// <summary>
        /// Default constructor accepting entity and navigation arguments
        /// </summary>
        /// <param name="entity">Entity of the type InvoiceListForComparatorRequest</param>
		/// <param name="context">Navigation context for the view model for initializing view interaction service</param>
        public InvoiceListForComparatorRequestViewModel(InvoiceListForComparatorRequest entity,INavigationContext context) : this(entity, context,true) { }

        /// <summary>
        /// Constructor accepting entity and isStartDirty parameters
        /// </summary>
        /// <param name="entity">Entity of the type InvoiceListForComparatorRequest</param>
		/// <param name="context">Navigation context for the view model for initializing view interaction service</param>
        /// <param name="isStartMarkingDirty">True when changes must be marked, else false</param>
        public InvoiceListForComparatorRequestViewModel(InvoiceListForComparatorRequest entity,INavigationContext context, bool isStartMarkingDirty) 
		: base(entity, context,false,isStartMarkingDirty, true) { }

        /// <summary>
        /// Default constructor accepting only navigation argument
        /// </summary>
		/// <param name="context">Navigation context for the view model for initializing view interaction service</param>
        public InvoiceListForComparatorRequestViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Constructor accepting navigation and bool isStartMarkingDirty parameters
        /// </summary>
		/// <param name="context">Navigation context for the view model for initializing view interaction service</param>
        /// <param name="isStartMarkingDirty">True when changes must be marked, else false</param>
        public InvoiceListForComparatorRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InvoiceListForComparatorRequest(),context,true,isStartMarkingDirty, true) { }

        /// <summary>
        /// The parameterless constructor passes no entity to the base. The other constructors
        /// either take the caller's request or create a new InvoiceListForComparatorRequest. While
        /// Entity is null, getters return defaults and setters are ignored without notification.
        /// </summary>
        public InvoiceListForComparatorRequestViewModel() { }


        #endregion

        #region Properties
        /// <summary>
        /// Sets and gets the VesselIdentifier
        /// </summary>
        public string VesselIdentifier
        {
            get
            {
                // With no entity the identifier reads as null, so a request built from this view
                // model carries no vessel filter until an entity exists.
                return this.Entity == null ? null : this.Entity.VesselIdentifier;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // String comparison is ordinal and case-sensitive, so a change of case alone is
                // stored and marks the request dirty.
                if(!object.Equals(this.Entity.VesselIdentifier, value))
                {
                    this.Entity.VesselIdentifier = value;
                    this.AddConditionalIsDirty();
                }
                // The notification is raised even when the value is unchanged. Only the dirty mark
                // depends on a real change.
                this.RaisePropertyChanged<string>(() => VesselIdentifier);
            }
        }

        /// <summary>
        /// Sets and gets the AccountingCompanyId
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.AccountingCompanyId;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals(this.Entity.AccountingCompanyId, value))
                {
                    this.Entity.AccountingCompanyId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => AccountingCompanyId);
            }
        }

        /// <summary>
        /// Sets and gets the IsFetchAgedInvoices
        /// </summary>
        public bool IsFetchAgedInvoices
        {
            get
            {
                // IsFetchAgedInvoices is non-nullable, so with no entity it reads false, the same
                // as an explicit false.
                return this.Entity == null ? false : this.Entity.IsFetchAgedInvoices;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // Setting false on a request that already holds false adds no dirty mark but still
                // notifies.
                if(!object.Equals(this.Entity.IsFetchAgedInvoices, value))
                {
                    this.Entity.IsFetchAgedInvoices = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<bool>(() => IsFetchAgedInvoices);
            }
        }

        /// <summary>
        /// Sets and gets the OrdOrderNumber
        /// </summary>
        public string OrdOrderNumber
        {
            get
            {
                return this.Entity == null ? null : this.Entity.OrdOrderNumber;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals(this.Entity.OrdOrderNumber, value))
                {
                    this.Entity.OrdOrderNumber = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => OrdOrderNumber);
            }
        }
        #endregion
    }
}
