/*
 * Exposes the string fields of a dashboard sales quote detail row as bindable properties and
 * supplies the constructors for both parts of this partial class, whose other part holds the date
 * and amount fields. Each property reads and writes the wrapped Entity directly, so the wrapper
 * keeps no copy of its own. A setter compares the old and new value, writes and calls
 * AddConditionalIsDirty only on a difference, then raises the notification for that property. The
 * two-argument constructors chain to the three-argument ones with true for isStartMarkingDirty.
 * One of those wraps a supplied entity and the other creates a new one.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    using System;
    using EvraTo.Framework.Common.Model.Finance;
    using Microsoft.Practices.Prism.Commands;
    using System.ComponentModel.DataAnnotations;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;
    using Model;
    using EvraTo.DataServices.Shared;
    using Telerik.Windows.Controls;
    using System.Windows;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using Newtonsoft.Json;

    /// <summary>
    /// Wraps one dashboard sales quote detail row. The properties follow the same rule as the other
    /// wrappers. With no entity, getters return a default and setters do nothing. With an entity,
    /// notification fires on every assignment, but dirty marking happens only when object.Equals
    /// sees a difference.
    /// </summary>
    public partial class DashboardSalesQuoteDetailsResponseViewModel : BaseEntityWrapper<DashboardSalesQuoteDetailsResponse>
    {

        #region Public properties 
        public string CoyId
        {
            // default(string) is null, so reading from a wrapper whose Entity was never set yields
            // null instead of throwing a null reference exception.
            get { return Entity != null ? Entity.CoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on two strings compares their characters ordinally and
                    // case-sensitively, so "C01" over "c01" counts as a change, while an equal
                    // string built elsewhere does not.
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        // The entity is written before AddConditionalIsDirty runs, so the dirty
                        // handling already sees the new value on Entity.
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda names the property for the event, so renaming CoyId keeps the
                    // notification in step without a string literal.
                    RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        /// <summary>
        /// null and "" are not equal to object.Equals, so clearing an OrderNo that was null to an
        /// empty string still marks the wrapper dirty.
        /// </summary>
        public string OrderNo
        {
            get { return Entity != null ? Entity.OrderNo : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrderNo);
                }
            }
        }

        /// <summary>
        /// The value is stored exactly as given, untrimmed. Setting "Quote 1 " over "Quote 1" is
        /// therefore a change and keeps the trailing space.
        /// </summary>
        public string QuotationName
        {
            get { return Entity != null ? Entity.QuotationName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuotationName, value))
                    {
                        Entity.QuotationName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.QuotationName);
                }
            }
        }

        public string CustomerName
        {
            get { return Entity != null ? Entity.CustomerName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerName, value))
                    {
                        Entity.CustomerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CustomerName);
                }
            }
        }

        /// <summary>
        /// Each customer field is set on its own. Changing CustomerName or CustomerCoyId here
        /// leaves CustomerReference and CustomerOrderNo as they were.
        /// </summary>
        public string CustomerReference
        {
            get { return Entity != null ? Entity.CustomerReference : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerReference, value))
                    {
                        Entity.CustomerReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CustomerReference);
                }
            }
        }

        public string CustomerCoyId
        {
            get { return Entity != null ? Entity.CustomerCoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerCoyId, value))
                    {
                        Entity.CustomerCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CustomerCoyId);
                }
            }
        }

        public string CustomerOrderNo
        {
            get { return Entity != null ? Entity.CustomerOrderNo : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerOrderNo, value))
                    {
                        Entity.CustomerOrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CustomerOrderNo);
                }
            }
        }

        /// <summary>
        /// No check against a list of currencies is made, so any string, null included, is accepted
        /// and stored.
        /// </summary>
        public string Currency
        {
            get { return Entity != null ? Entity.Currency : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Currency);
                }
            }
        }

        /// <summary>
        /// The level is held as a string, so "2" and "02" compare as different values and assigning
        /// one over the other marks the wrapper dirty.
        /// </summary>
        public string SalesInvoiceAuthLevel
        {
            get { return Entity != null ? Entity.SalesInvoiceAuthLevel : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SalesInvoiceAuthLevel, value))
                    {
                        Entity.SalesInvoiceAuthLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SalesInvoiceAuthLevel);
                }
            }
        }

        /// <summary>
        /// ProjectCode and ProjectDescription are separate fields. Setting the code does not look
        /// up or change the description.
        /// </summary>
        public string ProjectCode
        {
            get { return Entity != null ? Entity.ProjectCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectCode, value))
                    {
                        Entity.ProjectCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ProjectCode);
                }
            }
        }

        public string ProjectDescription
        {
            get { return Entity != null ? Entity.ProjectDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectDescription, value))
                    {
                        Entity.ProjectDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ProjectDescription);
                }
            }
        }

        #endregion
        #region Constructors
        /// <summary>
        /// This is a shortcut for the next constructor with isStartMarkingDirty set to true.
        /// </summary>
        public DashboardSalesQuoteDetailsResponseViewModel(DashboardSalesQuoteDetailsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// This wraps an entity the caller supplies. The third base argument is false here and true
        /// where the wrapper creates its own entity.
        /// </summary>
        public DashboardSalesQuoteDetailsResponseViewModel(DashboardSalesQuoteDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Chains with true for isStartMarkingDirty to the constructor that passes a new empty
        /// DashboardSalesQuoteDetailsResponse to the base.
        /// </summary>
        public DashboardSalesQuoteDetailsResponseViewModel(INavigationContext context)
            : this(context, true)
        { }
        /// <summary>
        /// This creates a new DashboardSalesQuoteDetailsResponse for the wrapper, passing true as
        /// the third base argument.
        /// </summary>
        public DashboardSalesQuoteDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DashboardSalesQuoteDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// No entity or context is passed to the base, so the properties rely on their null-entity
        /// branches if Entity stays unset.
        /// </summary>
        public DashboardSalesQuoteDetailsResponseViewModel() { }
        #endregion

    }
}
