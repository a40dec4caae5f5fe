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
    /// Class provides property change and validation support for object InvoiceStatusTotalSummary.
    /// </summary>
    public class InvoiceStatusTotalSummaryViewModel : BaseEntityWrapper<InvoiceStatusTotalSummary>
    {
        #region Constructors
        /// <summary>
        /// Default constructor accepting entity and navigation arguments
        /// </summary>
        /// <param name="entity">Entity of the type InvoiceStatusTotalSummary</param>
		/// <param name="context">Navigation context for the view model for initializing view interaction service</param>
        public InvoiceStatusTotalSummaryViewModel(InvoiceStatusTotalSummary entity,INavigationContext context) : this(entity, context,true) { }

        /// <summary>
        /// Constructor accepting entity and isStartDirty parameters
        /// </summary>
        /// <param name="entity">Entity of the type InvoiceStatusTotalSummary</param>
		/// <param name="context">Navigation context for the view model for initializing view interaction service</param>
        /// <param name="isStartMarkingDirty">True when changes must be marked, else false</param>
        public InvoiceStatusTotalSummaryViewModel(InvoiceStatusTotalSummary entity,INavigationContext context, bool isStartMarkingDirty) 
		: base(entity, context,false,isStartMarkingDirty, true) { }

        /// <summary>
        /// Default constructor accepting only navigation argument
        /// </summary>
		/// <param name="context">Navigation context for the view model for initializing view interaction service</param>
        public InvoiceStatusTotalSummaryViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Constructor accepting navigation and bool isStartMarkingDirty parameters
        /// </summary>
		/// <param name="context">Navigation context for the view model for initializing view interaction service</param>
        /// <param name="isStartMarkingDirty">True when changes must be marked, else false</param>
        public InvoiceStatusTotalSummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InvoiceStatusTotalSummary(),context,true,isStartMarkingDirty, true) { }

        /// <summary>
        /// The parameterless constructor passes no entity to the base, unlike the others, which
        /// take one or create a new InvoiceStatusTotalSummary. Every count reads 0 while Entity is
        /// null, so an absent summary looks the same as one with no invoices in any status.
        /// </summary>
        public InvoiceStatusTotalSummaryViewModel() { }


        #endregion

        #region Properties
        /// <summary>
        /// Sets and gets the Disputed
        /// </summary>
        public int Disputed
        {
            get
            {
                // Zero is returned with no entity. The setter stores any int as given, negatives
                // included.
                return this.Entity == null ? 0 : this.Entity.Disputed;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // Boxed int equality: writing the same count again leaves the dirty state alone,
                // but the notification below still fires.
                if(!object.Equals(this.Entity.Disputed, value))
                {
                    this.Entity.Disputed = value;
                    this.AddConditionalIsDirty();
                }
                // The lambda must name this property. MVVM Light takes the property name from it,
                // so a mismatch leaves bindings to Disputed stale.
                this.RaisePropertyChanged<int>(() => Disputed);
            }
        }

        /// <summary>
        /// Sets and gets the ProForma
        /// </summary>
        public int ProForma
        {
            get
            {
                return this.Entity == null ? 0 : this.Entity.ProForma;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals(this.Entity.ProForma, value))
                {
                    this.Entity.ProForma = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<int>(() => ProForma);
            }
        }

        /// <summary>
        /// Sets and gets the Red
        /// </summary>
        public int Red
        {
            get
            {
                // Same rule as the other counts: 0 with no entity, and any int accepted on set.
                return this.Entity == null ? 0 : this.Entity.Red;
            }
            set
            {
                if(this.Entity == null)
                    return;

                // A dirty mark is added only when the count actually differs. Re-assigning the
                // same value from a refresh does not mark the summary changed.
                if(!object.Equals(this.Entity.Red, value))
                {
                    this.Entity.Red = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<int>(() => Red);
            }
        }

        /// <summary>
        /// Sets and gets the Amber
        /// </summary>
        public int Amber
        {
            get
            {
                return this.Entity == null ? 0 : this.Entity.Amber;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals(this.Entity.Amber, value))
                {
                    this.Entity.Amber = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<int>(() => Amber);
            }
        }

        /// <summary>
        /// Sets and gets the Green
        /// </summary>
        public int Green
        {
            get
            {
                return this.Entity == null ? 0 : this.Entity.Green;
            }
            set
            {
                if(this.Entity == null)
                    return;

                if(!object.Equals(this.Entity.Green, value))
                {
                    this.Entity.Green = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<int>(() => Green);
            }
        }
        #endregion
    }
}
