using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Linq.Expressions;
using System.Reflection;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
  /// <summary>
  /// Class VesselInventoryValueDetailViewModel.
  /// </summary>
  /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseEntityWrapper{EvraTo.Contracts.Custom.PlannedMaintenance.VesselInventoryValueDetail}" />
  public class VesselInventoryValueDetailViewModel : BaseEntityWrapper<VesselInventoryValueDetail>
  {
    #region Public properties

    /// <summary>
    /// Gets or sets the vin identifier.
    /// </summary>
    /// <value>The vin identifier.</value>
    public string VinId
    {
      // Reads return null while no entity is wrapped, so the screen shows an empty value rather
      // than failing.
      get { return Entity != null ? @Entity.VinId : default(string); }
      set
      {
        // With no entity wrapped, the assignment is dropped silently and no change notification is
        // raised.
        if (Entity != null)
        {
          // Only a real change marks the record dirty, so setting the same value again leaves it
          // clean.
          if (!object.Equals(@Entity.VinId, value))
          {
            // The entity is updated before the notification below, so listeners that read the
            // property get the new value.
            @Entity.VinId = value;
            AddConditionalIsDirty();
          }
          // Raised even when the value is unchanged, so bound controls refresh after every set
          // while an entity is wrapped.
          RaisePropertyChanged(() => VinId);
        }
      }
    }

    /// <summary>
    /// Gets or sets the viv identifier.
    /// </summary>
    /// <value>The viv identifier.</value>
    public string VivId
    {
      get { return Entity != null ? @Entity.VivId : default(string); }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(@Entity.VivId, value))
          {
            @Entity.VivId = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => VivId);
        }
      }
    }

    /// <summary>
    /// Gets or sets the stock.
    /// </summary>
    /// <value>The stock.</value>
    public int Stock
    {
      // Returns 0 while no entity is wrapped, so a missing record shows as zero stock.
      get { return Entity != null ? @Entity.Stock : default(int); }
      set
      {
        if (Entity != null)
        {
          // object.Equals compares the boxed ints by value, so setting 5 over 5 counts as no
          // change and adds no dirty mark.
          if (!object.Equals(@Entity.Stock, value))
          {
            @Entity.Stock = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => Stock);
        }
      }
    }

    /// <summary>
    /// Gets or sets the adjusted quantity.
    /// </summary>
    /// <value>The adjusted quantity.</value>
    public int AdjustedQuantity
    {
      // Like Stock, this reads 0 without an entity, which cannot be told apart from an adjusted
      // quantity of zero.
      get { return Entity != null ? @Entity.AdjustedQuantity : default(int); }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(@Entity.AdjustedQuantity, value))
          {
            @Entity.AdjustedQuantity = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AdjustedQuantity);
        }
      }
    }

    /// <summary>
    /// Gets or sets the source.
    /// </summary>
    /// <value>The source.</value>
    public string Source
    {
      get { return Entity != null ? @Entity.Source : default(string); }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(@Entity.Source, value))
          {
            @Entity.Source = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => Source);
        }
      }
    }
    #endregion

    #region constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="VesselInventoryValueDetailViewModel"/> class.
    /// </summary>
    /// <param name="entity">The entity.</param>
    /// <param name="context">The context.</param>
    public VesselInventoryValueDetailViewModel(VesselInventoryValueDetail entity, INavigationContext context) : this(entity, context, true)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="VesselInventoryValueDetailViewModel" /> class.
    /// </summary>
    /// <param name="entity">The entity.</param>
    /// <param name="context">The context.</param>
    /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
    public VesselInventoryValueDetailViewModel(VesselInventoryValueDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
    {

    }

    /// <summary>
    /// Initializes a new instance of the <see cref="VesselInventoryValueDetailViewModel"/> class.
    /// </summary>
    /// <param name="context">The context.</param>
    public VesselInventoryValueDetailViewModel(INavigationContext context) : this(context, true)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="VesselInventoryValueDetailViewModel" /> class.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
    public VesselInventoryValueDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselInventoryValueDetail(), context, true, isStartMarkingDirty, true)
    {
    }

    /// <summary>
    /// Passes neither an entity nor a context, so the properties return defaults and ignore sets
    /// for as long as Entity stays null.
    /// </summary>
    public VesselInventoryValueDetailViewModel(){}

    #endregion
  }
}
