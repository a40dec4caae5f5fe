using GalaSoft.MvvmLight.Command;
using System;
using System.Reflection;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.ShipsureMaintainers;
using EvraTo.Framework.Common.Module.Service;
using EvraTo.Framework.Common.Module.Views.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Enumerations;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.CriteriaModel.Sales;
using EvraTo.Framework.Common.Model.CriteriaModel.Shared;
using EvraTo.Contracts.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModel.Data.Sales;
using EvraTo.Framework.Common.Module.ViewModel.EntitySales;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchViewModels.DistributorAndCustomer;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchViewModels.Part;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchViewModels.ProjectMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.SearchContainer;
using EvraTo.Framework.Common.Module.ViewModel.ShipsureMaintainer.PartMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase.Commercial;
using EvraTo.Framework.Common.Module.ViewModelBase.EntityPO;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySales;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing.PartMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing.PartMaintainer.Specification;
using EvraTo.Framework.Common.DataServices.CoreAPI;
using EvraTo.Framework.Common.DataServices.MaintainerAPI;
using EvraTo.Framework.Common.Module.Shared.Controls.Message;
using EvraTo.Framework.Common.DataServices.CoreAPI.Model.Sales.SalesOrder;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing.PartMaintainer;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.PartMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.PartMaintainer.SparePartSpecification;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.PartMaintainer.UdlCode;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Commercial;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data.EntityPurpose;
using EvraTo.Framework.Common.Module.ViewModel.Data.Invoicing;
using EvraTo.Framework.Common.Module.ViewModel.Data.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Data.ShipsureMaintainer.PartMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data.ShipsureMaintainer.PartMaintainer.UdlCode;
using EvraTo.Framework.Common.Module.ViewModel.Navigation;
using EvraTo.Framework.Common.Module.ViewModel.PartGroupMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchItems.Aggregator.Model;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchItems;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchItems.Model;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchViewModels.Commercial;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchViewModels.PurchaseOrder;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchViewModels.SearchDataContainer;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing.Equipment;
using EvraTo.Framework.Common.DataServices.CoreAPI.Model.Search;
using EvraTo.Framework.Common.Module.Controls;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Model.Search;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer.PartMaintainer;
using EvraTo.Framework.Common.DataServices.Helpers;
using EvraTo.Framework.Common.Model.Invoicing;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer;
using EvraTo.Framework.Resource.Enumerations.ShipsureMaintainer.PartMaintainer.UdlCode;
using EvraTo.Framework.Common.Module.Shared.Controls.DropDown;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Resource.Enumerations.Accounting;
using EvraTo.Contracts.Shardservices.ShipSure;
using EvraTo.Framework.Common.Model.Purchasing.EntityPurchasing;
using EvraTo.Contracts.Maintainer;
using EvraTo.DataServices.Shared.Enumerations.ShipsureMaintainer.PartMaintainer;
using EvraTo.Framework.Resource.Enumerations.ShipsureMaintainer.PartMaintainer;
using EvraTo.DataServices.Shared.Enumerations.ShipsureMaintainer.PartMaintainer.ShortageHistory;
using EvraTo.Contracts.Custom.Forms;
using EvraTo.Contracts.Custom.Invoicing;
using EvraTo.Framework.Common.Model.FormsAndChecklist;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.SupplierPortalMaintainer;
using EvraTo.Framework.Location;
using EvraTo.Framework.Common.DataServices.CoreAPI.Model.ShipsureMaintainer.PartMaintainer;
using static EvraTo.Framework.Common.Module.ViewModel.PartGroupMaintainer.PartMaintainerDetailViewModel;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.PartMaintainer.ConsumptionTime;
using UsageChangeReason = EvraTo.Framework.Common.Model.ShipsureMaintainer.PartMaintainer.ConsumptionTime.UsageChangeReason;
using UsageChangeStatus = EvraTo.Framework.Common.Model.ShipsureMaintainer.PartMaintainer.ConsumptionTime.UsageChangeStatus;
using Point = EvraTo.Framework.Common.Model.Point;
using EvraTo.DataServices.ShipSure.DAL.BusinessObject.BaseBO;
using EvraTo.Contracts.Custom.Enums;
using EvraTo.Framework.Resource.Enumerations.Planning;
using EvraTo.Framework.Common.Model.FormsAndChecklist.Integrated.Onboard;
using EvraTo.Contracts.Custom.Forms.Integrated.Onboard;
using EvraTo.DataServices.Shared.Enumerations.Equipment;
using EvraTo.DataServices.Shared.Enumerations.Forms;
using EvraTo.Contracts.Custom.Forms.Integrated.Office;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Shared;
using EvraTo.Contracts.Custom.Planning;
using Microsoft.Practices.Prism;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Module.ViewModel.ShipsureMaintainer.PartMaintainer.ValidationHandler;
using EvraTo.Framework.Common.Module.Views.Purchasing;
using System.CodeDom;
using RadWindow = Telerik.Windows.Controls.RadWindow;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer.ValidationHandler;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// To Handle the business logic for Sales Order General Detail.
    /// </summary>
    public partial class SalesOrderGeneralDetailViewModel : BaseEntityWrapper<SalesOrderGeneralDetail>
    {
        #region Properties

        private string _projectDesc;

        /// <summary>
        /// Total amount of the Sales Order.
        /// </summary>
        public decimal? TotalAmount
        {
            // It returns null when there is no entity, so bindings need to handle a missing total.
            get { return Entity?.TotalAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalAmount, value))
                    {
                        Entity.TotalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAmount);
                }
            }
        }

        private bool _isNotesPresent;

        #endregion

        #region Constructors
        /// <summary>
        /// The constructor assumes a non-null entity, because Entity.Note is read directly.
        /// </summary>
        public SalesOrderGeneralDetailViewModel(SalesOrderGeneralDetail entity, INavigationContext context) : base(entity, context)
        {
            // A note made only of whitespace counts as no note.
            IsNotesPresent = string.IsNullOrWhiteSpace(Entity.Note) ? false : true;
        }
        #endregion
    }
}
