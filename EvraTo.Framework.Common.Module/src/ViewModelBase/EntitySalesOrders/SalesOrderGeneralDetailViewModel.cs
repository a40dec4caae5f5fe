/*
 * Wraps a sales order general detail entity, exposes its total amount with dirty tracking, and
 * works out once, at construction, whether the entity carries a note. The total amount setter
 * follows the write-through pattern: it marks the entity dirty only when the value changes and
 * raises notification on every assignment while an entity is wrapped.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Reflection;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Enumerations;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase.EntityPO;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer;
using EvraTo.Framework.Resource.Enumerations.ShipsureMaintainer.PartMaintainer.UdlCode;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Resource.Enumerations.Accounting;
using EvraTo.Framework.Resource.Enumerations.ShipsureMaintainer.PartMaintainer;
using EvraTo.Contracts.Custom.Forms;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Resource.Enumerations.Planning;
using EvraTo.Framework.Common.Model.Vessel;
using Microsoft.Practices.Prism;
using GalaSoft.MvvmLight.CommandWpf;
using System.CodeDom;
using RadWindow = Telerik.Windows.Controls.RadWindow;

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
            // Returns null when no entity is wrapped.
            get { return Entity?.TotalAmount; }
            set
            {
                // Assignments are dropped when there is no entity.
                if (Entity != null)
                {
                    // Two nulls, or two equal decimals, count as no change and leave the dirty
                    // state alone.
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
        /// Unlike the property setters, this constructor reads Entity without a null check, so it
        /// expects an entity to be wrapped.
        /// </summary>
        public SalesOrderGeneralDetailViewModel(SalesOrderGeneralDetail entity, INavigationContext context) : base(entity, context)
        {
            // A null, empty or whitespace-only note counts as no note. This runs only here, so
            // editing the note later does not update the flag from this line.
            IsNotesPresent = string.IsNullOrWhiteSpace(Entity.Note) ? false : true;
        }
        #endregion
    }
}
