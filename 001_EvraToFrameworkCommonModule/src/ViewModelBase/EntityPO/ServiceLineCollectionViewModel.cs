using System;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.Controls.ValidationHandler.Contracts;
using EvraTo.Framework.Common.DataServices.CoreAPI;
using EvraTo.Framework.Common.ViewModel;
using System.Windows;
using EvraTo.Framework.Common.DataServices.CoreAPI.Model.Sales;
using EvraTo.Framework.Common.DataServices.CoreAPI.Model.Sales.SalesOrder;
using EvraTo.Framework.Common.DataServices.Helpers;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CriteriaModel.Invoicing;
using EvraTo.Framework.Common.Model.CriteriaModel.Planning;
using EvraTo.Framework.Common.Model.CriteriaModel.Production.ProductionAccount;
using EvraTo.Framework.Common.Model.CriteriaModel.Purchasing;
using EvraTo.Framework.Common.Model.CriteriaModel.Purchasing.InvoiceComparator;
using EvraTo.Framework.Common.Model.CriteriaModel.Purchasing.Requisition;
using EvraTo.Framework.Common.Model.CriteriaModel.Purpose;
using EvraTo.Framework.Common.Model.CriteriaModel.Search;
using EvraTo.Framework.Common.Model.CriteriaModel.Shared;
using EvraTo.Framework.Common.Model.CriteriaModel.ShipsureMaintainer.LookupTypeMaintainer;
using EvraTo.Framework.Common.Model.Invoicing;
using EvraTo.Framework.Common.Model.Planning;
using EvraTo.Framework.Common.Model.Production.ProductionAccount;
using EvraTo.Framework.Common.Model.PurchaseNews;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing.PartMaintainer;
using EvraTo.Framework.Common.Model.Shared;
using EvraTo.Framework.Common.Model.SystemConfigMaintainer;
using EvraTo.Framework.Common.Module.Extensions;
using EvraTo.Framework.Common.Module.ReportModule.Models;
using EvraTo.Framework.Common.Module.Service;
using EvraTo.Framework.Common.Module.Utility;
using EvraTo.Framework.Common.Module.Views.EntityPO;
using EvraTo.Framework.Common.Module.ViewModel.EntityPurchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts;
using EvraTo.Contracts.Common.Sales;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.Custom.Invoicing;
using EvraTo.Contracts.Custom.Planning;
using EvraTo.Contracts.Custom.Production;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntityPO
{
    /// <summary>
    /// Represents a service line collection ViewModel.
    /// </summary>
    public partial class ServiceLineCollectionViewModel : BaseEditableCollection<EntityPartSearchResponseViewModel>
    {
        #region Attributes

        /// <summary>
        /// The callback is optional. When it is null, updates to items cause no action.
        /// </summary>
        private Action _onUnitCostItemChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Updates the item.
        /// </summary>
        /// <param name="item">The item.</param>
        protected override void UpdateItem(EntityPartSearchResponseViewModel item)
        {
            // Any item update, whatever its kind, triggers the callback so the owner can recompute
            // its totals.
            if (_onUnitCostItemChanged != null)
            {
                _onUnitCostItemChanged();
            }
        }

        #endregion
    }
}
