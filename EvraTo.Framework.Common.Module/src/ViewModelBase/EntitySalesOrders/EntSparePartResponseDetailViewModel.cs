/*
 * Wraps a spare part response entity for binding. Each property reads from the wrapped Entity and
 * writes back to it. A write calls AddConditionalIsDirty only when the value really changes, but
 * raises change notification on every set while an entity is present. NetAmount is worked out on
 * each read from unit price, discount percent and quantity rather than stored. AddValidationRules
 * registers checks on quantity and Text, and the account selection handler resets the auxiliary
 * detail before it updates AccId.
 */
using System;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class EntSparePartResponseDetailViewModel : BaseEntityWrapper<EntSparePartResponse>, IDragData
    {
        #region Constructor

        #endregion

        #region abstract Implementations

        #endregion

        #region Public Property
        /// <summary>
        /// When Entity is null the getter yields null and the setter does nothing, raising no
        /// notification. object.Equals compares the boxed nullable values, so null against null
        /// counts as equal and leaves the dirty state alone; the same pattern repeats in the
        /// properties below.
        /// </summary>
        public int? RemainingOnBoard
        {
            get
            {
                return Entity?.RemainingOnBoard;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RemainingOnBoard, value))
                    {
                        Entity.RemainingOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemainingOnBoard);
                } 
            }
        }

        public int? OrderLineNumber
        {
            get
            {
                return Entity?.OrderLineNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderLineNumber, value))
                    {
                        Entity.OrderLineNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderLineNumber);
                } 
            }
        }

        public int? QuantityEnquired
        {
            get
            {
                return Entity?.QuantityEnquired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuantityEnquired, value))
                    {
                        Entity.QuantityEnquired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuantityEnquired);
                } 
            }
        }

        public decimal? UnitPrice
        {
            get
            {
                return Entity?.UnitPrice;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitPrice, value))
                    {
                        Entity.UnitPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitPrice);
                } 
            }
        }

        public decimal? DiscountPercent
        {
            get
            {
                return Entity?.DiscountPercent;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DiscountPercent, value))
                    {
                        Entity.DiscountPercent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DiscountPercent);
                } 
            }
        }

        public decimal? TotalCost
        {
            get
            {
                return Entity?.TotalCost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalCost, value))
                    {
                        Entity.TotalCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCost);
                } 
            }
        }

        public decimal? LastPurchaseCost
        {
            get
            {
                return Entity?.LastPurchaseCost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastPurchaseCost, value))
                    {
                        Entity.LastPurchaseCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastPurchaseCost);
                } 
            }
        }

        public decimal? LastSalesCost
        {
            get
            {
                return Entity?.LastSalesCost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastSalesCost, value))
                    {
                        Entity.LastSalesCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastSalesCost);
                } 
            }
        }

        /// <summary>
        /// Computed on every read with missing values taken as 0, so it is never null and is 0
        /// without an entity. DiscountPercent is a percentage: UnitPrice 20, DiscountPercent 10 and
        /// QuantityEnquired 3 give (20 - 20*10/100) * 3 = 54. The setters in this file raise change
        /// notification only under their own names, not for NetAmount.
        /// </summary>
        public decimal? NetAmount
        {
            get
            {
                return ((UnitPrice ?? 0) - (UnitPrice ?? 0) * (DiscountPercent ?? 0) / 100) * (QuantityEnquired ?? 0);
            }
        }

        /// <summary>
        /// Unlike the other getters, this one returns 0 rather than null when there is no entity,
        /// so a binding never sees a blank allocation in that case.
        /// </summary>
        public int? AllocatedQuantity
        {
            get
            {
                return Entity != null ? Entity.AllocatedQuantity : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllocatedQuantity, value))
                    {
                        Entity.AllocatedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllocatedQuantity);
                } 
            }
        }


        #endregion

        #region Private/internal field
        private bool _validateAccId;
        private GeneralLedgerVoucherAccount _accountEntity;
        private string _coyId;
        #endregion

        #region Command

        #endregion

        #region Method

        /// <summary>
        /// Replaces AuxiliaryDetail with a fresh instance before touching AccId, so the auxiliary
        /// detail from the previous account is discarded on every selection, including when the
        /// selection is cleared. A null selection sets AccId to null; otherwise the selected
        /// account's AccountId is copied.
        /// </summary>
        private async void AccountingCompanySelectionChanged(ChartAccountDetailResponseViewModel selectedAccount)
        {
            AuxiliaryDetail = new AuxiliaryDetail();
            if (selectedAccount != null)
            {
                AccId = selectedAccount.AccountId;
            }
            else
            {
                AccId = null;
            }
        }

        /// <summary>
        /// Each rule returns an error message, or null when the value is valid. The quantity rule
        /// tests for a missing value before the range, so null reports blank while 0 or -2 reports
        /// that it must be greater than 0. Text fails when it is null, empty or only whitespace.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(ObservableObject.GetPropertyName(() => QuantityEnquired), () =>
            {
                if (!QuantityEnquired.HasValue)
                {
                    return "Quantity cannot be blank.";
                }
                else if (QuantityEnquired <= 0)
                {
                    return "Quantity should be greater than 0.";
                }
                return null;
            });
            AddPropertyValidation(() => Text, () => String.IsNullOrWhiteSpace(Text) ? "Text cannot be blank" : null);
        }

        #endregion
    }
}
