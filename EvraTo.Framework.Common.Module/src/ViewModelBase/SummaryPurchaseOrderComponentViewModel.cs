/*
 * Exposes the fields of a purchase-order component summary entity as bindable properties for a
 * view. Each property reads through to the wrapped Entity. On set, it writes the entity, calls
 * AddConditionalIsDirty only when the value differs, and raises a change notification. With no
 * Entity, reads give null or false and writes are silently dropped.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class SummaryPurchaseOrderComponentViewModel : BaseEntityWrapper<SummaryPurchaseOrderComponent>
	{
		#region Fields

		private string _ptrId;
		private string _ptrDetails;

		#endregion

		#region Properties

		/// <summary>
		/// Reads and writes go straight to Entity, so the view model keeps no value of its own;
		/// every property below follows this same shape.
		/// </summary>
		public string ComponentId
		{
			get
			{
				return Entity != null ? Entity.ComponentId : null;
			}
			set
			{
				if (Entity != null)
				{
					// Object.Equals on strings compares ordinally and is case-sensitive, so
					// changing "abc" to "ABC" writes and marks dirty, and replacing a stored null
					// with an empty string also counts as a change.
					if (!Object.Equals(Entity.ComponentId, value))
					{
						Entity.ComponentId = value;
						AddConditionalIsDirty();
					}
					// Raised even when the value was equal, so bound controls refresh after any
					// assignment while an Entity exists.
					RaisePropertyChanged<string>(() => ComponentId);
				}
			}
		}

		public string ComponentName
		{
			get
			{
				return Entity != null ? Entity.ComponentName : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ComponentName, value))
					{
						Entity.ComponentName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => ComponentName);
				}
			}
		}

		public string Maker
		{
			get
			{
				return Entity != null ? Entity.Maker : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.Maker, value))
					{
						Entity.Maker = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => Maker);
				}
			}
		}

		public string Serial
		{
			get
			{
				return Entity != null ? Entity.Serial : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.Serial, value))
					{
						Entity.Serial = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => Serial);
				}
			}
		}

		public string Type
		{
			get
			{
				return Entity != null ? Entity.Type : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.Type, value))
					{
						Entity.Type = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => Type);
				}
			}
		}

		public string Designer
		{
			get
			{
				return Entity != null ? Entity.Designer : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.Designer, value))
					{
						Entity.Designer = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => Designer);
				}
			}
		}

		public bool CriticalComponent
		{
			get
			{
				// The && short-circuit makes a missing Entity read as false, which a view cannot
				// tell apart from a stored false.
				return Entity != null && Entity.CriticalComponent;
			}
			set
			{
				if (Entity != null)
				{
					// Both bools are boxed for Object.Equals, which compares them by value, so
					// setting true over a stored true skips the write and the dirty call.
					if (!Object.Equals(Entity.CriticalComponent, value))
					{
						Entity.CriticalComponent = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<bool>(() => CriticalComponent);
				}
			}
		}

		public string EquipCategoryName
		{
			get
			{
				return Entity != null ? Entity.EquipCategoryName : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.EquipCategoryName, value))
					{
						Entity.EquipCategoryName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => EquipCategoryName);
				}
			}
		}

		public bool IsMarketPlace
		{
			get
			{
				return Entity != null && Entity.IsMarketPlace;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.IsMarketPlace, value))
					{
						Entity.IsMarketPlace = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<bool>(() => IsMarketPlace);
				}
			}
		}

		#endregion

	}
}
