/*
 * Wraps an InventoryDetailRequest so a view can bind to its string ids, part details and bool
 * flags. Every property delegates to the entity: reads fall back to null or false when no entity
 * is wrapped, and writes are ignored in that case. A write that changes the stored value asks the
 * base class to mark the wrapper dirty, and every write made while an entity exists raises
 * PropertyChanged. The constructors either wrap a given entity or create a new one, with
 * isStartMarkingDirty defaulting to true.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InventoryDetailRequestViewModel : BaseEntityWrapper<InventoryDetailRequest>
    {

		public string PltId
		{
			get { return (null != Entity ? Entity.PltId : default(string)); }
			set
			{
				if (null != Entity)
				{
					// Strings are compared by value, so replacing "A" with a different string
					// instance holding "A" is not a change: the wrapper stays clean, but the
					// notification below still fires.
					if (!object.Equals(Entity.PltId, value))
					{
						Entity.PltId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => PltId);
				}
			}
		}
		public string PtrId
		{
			get { return (null != Entity ? Entity.PtrId : default(string)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.PtrId, value))
					{
						Entity.PtrId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => PtrId);
				}
			}
		}
		public string VesId
		{
			get { return (null != Entity ? Entity.VesId : default(string)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.VesId, value))
					{
						Entity.VesId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VesId);
				}
			}
		}
		public string PartName
		{
			get { return (null != Entity ? Entity.PartName : default(string)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.PartName, value))
					{
						Entity.PartName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => PartName);
				}
			}
		}
		public string MakersReference
		{
			get { return (null != Entity ? Entity.MakersReference : default(string)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.MakersReference, value))
					{
						Entity.MakersReference = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => MakersReference);
				}
			}
		}
		public string DrawingPosition
		{
			get { return (null != Entity ? Entity.DrawingPosition : default(string)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.DrawingPosition, value))
					{
						Entity.DrawingPosition = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DrawingPosition);
				}
			}
		}
		public string PlateSheetNumber
		{
			get { return (null != Entity ? Entity.PlateSheetNumber : default(string)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.PlateSheetNumber, value))
					{
						Entity.PlateSheetNumber = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => PlateSheetNumber);
				}
			}
		}
		public string ParentPtrId
		{
			get { return (null != Entity ? Entity.ParentPtrId : default(string)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.ParentPtrId, value))
					{
						Entity.ParentPtrId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ParentPtrId);
				}
			}
		}
		public bool ShowZeroStockInventory
		{
			// A missing entity reads as false, the same as a flag that is really off, so callers
			// cannot tell the two apart from this property.
			get { return (null != Entity ? Entity.ShowZeroStockInventory : default(bool)); }
			set
			{
				if (null != Entity)
				{
					// Both bools are boxed and compared by value, so toggling true to false marks
					// the wrapper dirty, while assigning false to a false flag only raises
					// PropertyChanged.
					if (!object.Equals(Entity.ShowZeroStockInventory, value))
					{
						Entity.ShowZeroStockInventory = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ShowZeroStockInventory);
				}
			}
		}
		public bool FromAddPartToLocation
		{
			get { return (null != Entity ? Entity.FromAddPartToLocation : default(bool)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.FromAddPartToLocation, value))
					{
						Entity.FromAddPartToLocation = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => FromAddPartToLocation);
				}
			}
		}
		public bool IsCritical
		{
			get { return (null != Entity ? Entity.IsCritical : default(bool)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.IsCritical, value))
					{
						Entity.IsCritical = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsCritical);
				}
			}
		}




        #region Constructors

        /// <summary>
        /// The two-argument form turns dirty marking on by delegating with isStartMarkingDirty set
        /// to true.
        /// </summary>
        public InventoryDetailRequestViewModel(InventoryDetailRequest entity, INavigationContext context)
            : this(entity, context, true)
		{ }

		/// <summary>
		/// Passes false as the third base argument, the opposite of the constructors that create
		/// their own entity.
		/// </summary>
		public InventoryDetailRequestViewModel(InventoryDetailRequest entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{ }

		public InventoryDetailRequestViewModel(INavigationContext context)
			: this(context, true)
		{ }

		/// <summary>
		/// Supplies a new InventoryDetailRequest, so setters take effect straight away instead of
		/// being dropped for a null entity.
		/// </summary>
		public InventoryDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new InventoryDetailRequest(), context, true, isStartMarkingDirty, true)
		{ }

        /// <summary>
        /// Leaves construction to the base default constructor; nothing here assigns an entity.
        /// </summary>
        public InventoryDetailRequestViewModel() { }

        #endregion
    }
}
