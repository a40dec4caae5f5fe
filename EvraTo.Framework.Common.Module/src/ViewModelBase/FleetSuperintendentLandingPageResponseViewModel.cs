using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Per-company invoice counts for the superintendent start page; the entity fields are exposed
    /// through change-notifying properties.
    /// </summary>
    public class FleetSuperintendentLandingPageResponseViewModel : BaseEntityWrapper<FleetSuperintendentLandingPageResponse> 
	    
    {
        /// <summary>
        /// Not read or set by any member in this class.
        /// </summary>
        private string _title;

        #region Model Contracts - Properties
        
		/// <summary>
        ///  Sets and gets the AccountingCompanyId property.  
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return Entity?.AccountingCompanyId;
            }
            set
            {
                // With no entity the value is ignored and no change is raised.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

		/// <summary>
        ///  Sets and gets the Identifier property.  
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Identifier
        {
            get
            {
                return Entity?.Identifier;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }

		/// <summary>
        ///  Sets and gets the TotalNonPurchaseInvoices property.  
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public int TotalNonPurchaseInvoices
        {
            get
            {
                // Reads zero with no entity, so a missing row shows the same as a company with no
                // invoices.
                return Entity?.TotalNonPurchaseInvoices ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalNonPurchaseInvoices, value))
                    {
                        Entity.TotalNonPurchaseInvoices = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalNonPurchaseInvoices);
                }
            }
        }

		/// <summary>
        ///  Sets and gets the TotalPurchaseInvoices property.  
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public int TotalPurchaseInvoices
        {
            get
            {
                // Zero with no entity; writes made before an entity exists are lost rather than
                // stored for later.
                return Entity?.TotalPurchaseInvoices ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalPurchaseInvoices, value))
                    {
                        Entity.TotalPurchaseInvoices = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalPurchaseInvoices);
                }
            }
        }

        #endregion
    }
}
