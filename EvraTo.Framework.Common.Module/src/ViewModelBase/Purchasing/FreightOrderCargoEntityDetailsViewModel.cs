/*
 * Exposes five nullable cargo fields of a freight order entity for binding. Every setter follows
 * the same steps. It does nothing when Entity is null. It writes the value and marks the wrapper
 * dirty only when Object.Equals finds a change. It raises PropertyChanged whenever Entity exists,
 * even if the value did not change.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Purchasing;


namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
public partial class FreightOrderCargoEntityDetailsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Purchasing.FreightOrderCargoEntityDetails>
{
   

    #region Fields
    private PurchaseOrderStatus _orderStatus;
    private PurchaseOrderPriority _orderPriority;
    #endregion

    #region Properties

    public DateTime? OrdOrderDate
    {
        // Returns null when no entity is wrapped.
        get => Entity?.OrdOrderDate;
        set
        {
            if (Entity != null)
            {
                // Two nulls compare equal, so setting null over null leaves the wrapper clean.
                if (!Object.Equals(Entity.OrdOrderDate, value))
                {
                    Entity.OrdOrderDate = value;
                    this.AddConditionalIsDirty();
                }

                // Raised even when the value was unchanged, so bindings re-read the property.
                RaisePropertyChanged(() => OrdOrderDate);

            }
        }
    }
    public decimal? OrdAmountBase
    {
        get => Entity?.OrdAmountBase;
        set
        {
            if (Entity != null)
            {
                // Decimal equality compares numeric value, so writing 5.00 over a stored 5.0 is
                // not a change and does not mark the entity dirty.
                if (!Object.Equals(Entity.OrdAmountBase, value))
                {
                    Entity.OrdAmountBase = value;
                    this.AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OrdAmountBase);

            }
        }
    }
    public decimal? OrdWeight
    {
        get => Entity?.OrdWeight;
        set
        {
            if (Entity != null)
            {
                if (!Object.Equals(Entity.OrdWeight, value))
                {
                    Entity.OrdWeight = value;
                    this.AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OrdWeight);

            }
        }
    }
    /// <summary>
    /// Same pattern for an integer count; a null entity makes the getter return null and the setter
    /// a no-op.
    /// </summary>
    public int? OrdPieces
    {
        get => Entity?.OrdPieces;
        set
        {
            if (Entity != null)
            {
                if (!Object.Equals(Entity.OrdPieces, value))
                {
                    Entity.OrdPieces = value;
                    this.AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OrdPieces);

            }
        }
    }
    public decimal? OrdTotalCbm
    {
        get => Entity?.OrdTotalCbm;
        set
        {
            if (Entity != null)
            {
                if (!Object.Equals(Entity.OrdTotalCbm, value))
                {
                    Entity.OrdTotalCbm = value;
                    this.AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OrdTotalCbm);

            }
        }
    }
    #endregion
  }
}
