/*
 * Adds three things to the pending-order wrapper: an expected date that writes through to the
 * wrapped response, a display state derived from the status id, and a command that opens the
 * order's own screen. SalesOrderStatus reads StatusId from the other part of the class, and
 * ViewOrder reads CoyId and OrderNumber from it, so with no entity they all see nulls. The command
 * field is shared with that part, where the HasSalesRights setter and Cleanup also use it.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Model.Accounts;
using Telerik.Windows.Data;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using System.Collections.Generic;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class PendingSalesOrderResponseViewModel : BaseEntityWrapper<PendingSalesOrderResponse>
    {
        #region Constructor

        #endregion

        #region abstract Implementations

        #endregion

        #region Public Property
        /// <summary>
        /// Starts false, so no sales rights are assumed until set.
        /// </summary>
        private bool _hasSalesRights = false;
        
        /// <summary>
        /// A nullable date, so null is a valid stored value; object.Equals treats two nulls or two
        /// equal dates as no change.
        /// </summary>
        public DateTime? ExpectedDate
        {
            get
            {
                // The null-conditional read returns null when no entity is wrapped, which cannot
                // be told apart from an order that has no expected date.
                return Entity?.ExpectedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpectedDate, value))
                    {
                        Entity.ExpectedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedDate);
                } 
            }
        }

        /// <summary>
        /// Same status mapping as the product view, except that Rejected is not flagged as Error
        /// here and falls through to Normal.
        /// </summary>
        public KPI SalesOrderStatus
        {
            get
            {
                // Each branch compares StatusId against the key string of an
                // EntitySalesOrderStatus value; a status id that matches none of them reaches the
                // final return.
                if (StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.PartiallyDelivered))
                {
                    return KPI.Error;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Approved) || StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Sent) || StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Won))
                {
                    return KPI.Normal;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Draft) || StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.AwaitingApproval))
                {
                    return KPI.InProcess;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Closed))
                {
                    // Closed is the only status that maps to GrayedText.
                    return KPI.GrayedText;
                }
                return KPI.Normal;
            }
        }
        #endregion

        #region Private/internal field
        /// <summary>
        /// Null until ViewOrderCommand is first read, and null again after Cleanup; the
        /// HasSalesRights setter checks it before raising CanExecuteChanged.
        /// </summary>
        RelayCommand _viewOrderCommand;
        #endregion

        #region Command
        public RelayCommand ViewOrderCommand
        {
            get
            {
                // Created on first read and reused, so every binding shares one command instance.
                return _viewOrderCommand ??
                (_viewOrderCommand = new RelayCommand(ViewOrder));
            }
        }

        #endregion

        #region Method
        /// <summary>
        /// Opens the sales-order screen for this row, keyed by accounting company id and order
        /// number; the key names must match what the target screen reads.
        /// </summary>
        private void ViewOrder()
        {
            Dictionary<string, object> navigateParam = new Dictionary<string, object>();
            // Dictionary.Add throws on a repeated key, but the two keys here differ, and
            // nameof(OrderNumber) yields the literal "OrderNumber". With no entity, both values
            // are null.
            navigateParam.Add("AccountingCompanyId", CoyId);
            navigateParam.Add(nameof(OrderNumber), OrderNumber);
            // The target screen locates the order only by these two values; ExpectedDate and
            // status are not passed.
            VMService.ModuleNavigationService.SalesInvoicing.EntitySalesOrderNavItemView(navigateParam);
            
        }

        #endregion
    }
}
