/*
 * Wraps an EquipmentContainingODSDetailResponse so its component, maker, substance and mapping
 * fields can be bound and edited. Every property reads from and writes to the wrapped Entity. A
 * setter stores the value and calls AddConditionalIsDirty only when static Equals reports a
 * difference, then raises PropertyChanged even for an unchanged value. With no Entity, getters
 * return the type's empty value and setters do nothing. The constructors either wrap a supplied
 * entity or create a fresh one, and say whether to start marking dirty, which defaults to true.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// EquipmentContainingODSDetailResponse ViewModel class.
	/// </summary>
	public class EquipmentContainingODSDetailResponseViewModel : BaseEntityWrapper<EquipmentContainingODSDetailResponse>
	{
		#region Properties

		/// <summary>
		/// Every property below follows this write-through pattern. A null Entity makes the getter
		/// return null and the setter a silent no-op.
		/// </summary>
		public string  ComponentId
		{
			get
			{
                return Entity == null ? null : Entity.ComponentId;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.ComponentId, value))
					{
                        Entity.ComponentId = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>ComponentId);
				}
			}
		}
		
		
		public string  ComponentName
		{
			get
			{
                return Entity == null ? null : Entity.ComponentName;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.ComponentName, value))
					{
                        Entity.ComponentName = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>ComponentName);
				}
			}
		}
		
		
		public string  Maker
		{
			get
			{
                return Entity == null ? null : Entity.Maker;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.Maker, value))
					{
                        Entity.Maker = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>Maker);
				}
			}
		}
		
		
		public string  Model
		{
			get
			{
                return Entity == null ? null : Entity.Model;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.Model, value))
					{
                        Entity.Model = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>Model);
				}
			}
		}
		
		
		public string  SerialNumber
		{
			get
			{
                return Entity == null ? null : Entity.SerialNumber;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.SerialNumber, value))
					{
                        Entity.SerialNumber = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>SerialNumber);
				}
			}
		}
		
		
		public string  Position
		{
			get
			{
                return Entity == null ? null : Entity.Position;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.Position, value))
					{
                        Entity.Position = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>Position);
				}
			}
		}
		
		
		/// <summary>
		/// Equals on a boxed DateTime compares ticks only. A value that differs solely in
		/// DateTimeKind is therefore not stored and skips AddConditionalIsDirty, but still
		/// notifies.
		/// </summary>
		public DateTime?  DateOfInstallation
		{
			get
			{
                return Entity == null ? null : Entity.DateOfInstallation;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.DateOfInstallation, value))
					{
                        Entity.DateOfInstallation = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>DateOfInstallation);
				}
			}
		}
		
		
		public string  Type
		{
			get
			{
                return Entity == null ? null : Entity.Type;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.Type, value))
					{
                        Entity.Type = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>Type);
				}
			}
		}
		
		
		public string  SubstanceName
		{
			get
			{
                return Entity == null ? null : Entity.SubstanceName;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.SubstanceName, value))
					{
                        Entity.SubstanceName = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>SubstanceName);
				}
			}
		}
		
		
		/// <summary>
		/// Boxed decimal equality is numeric. Replacing 2.5 with 2.50 leaves the stored 2.5 in
		/// place and skips AddConditionalIsDirty, yet still raises PropertyChanged.
		/// </summary>
		public decimal?  Mass
		{
			get
			{
                return Entity == null ? null : Entity.Mass;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.Mass, value))
					{
                        Entity.Mass = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>Mass);
				}
			}
		}
		
		
		/// <summary>
		/// This property is non-nullable, so the getter falls back to 0 rather than null when there
		/// is no Entity.
		/// </summary>
		public int  MappedWOCount
		{
			get
			{
                return Entity == null ?  0 : Entity.MappedWOCount;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.MappedWOCount, value))
					{
                        Entity.MappedWOCount = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>MappedWOCount);
				}
			}
		}
		
		
		/// <summary>
		/// Held as an identifier string; no lookup against gas types happens here.
		/// </summary>
		public string  OdsGasTypeId
		{
			get
			{
                return Entity == null ? null : Entity.OdsGasTypeId;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.OdsGasTypeId, value))
					{
                        Entity.OdsGasTypeId = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>OdsGasTypeId);
				}
			}
		}
		
		
		#endregion

	    /// <summary>
	    /// Wraps an existing entity, with dirty marking started by default.
	    /// </summary>
	    public EquipmentContainingODSDetailResponseViewModel(EquipmentContainingODSDetailResponse entity, INavigationContext context)
	        : this(entity, context, true)
	    {
	    }

	    /// <summary>
	    /// The third base argument is false here, where the entity is supplied. The context-only
	    /// constructors pass true along with a newly created entity. The trailing arguments forward
	    /// isStartMarkingDirty and a fixed true.
	    /// </summary>
	    public EquipmentContainingODSDetailResponseViewModel(EquipmentContainingODSDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
	        : base(entity, context, false, isStartMarkingDirty, true)
	    {
	    }

	    /// <summary>
	    /// Builds the wrapper around a new EquipmentContainingODSDetailResponse, with dirty marking
	    /// on.
	    /// </summary>
	    public EquipmentContainingODSDetailResponseViewModel(INavigationContext context)
	        : this(context, true)
	    {
	    }

	    /// <summary>
	    /// A new EquipmentContainingODSDetailResponse is constructed inline and handed to the base
	    /// with true as the third argument.
	    /// </summary>
	    public EquipmentContainingODSDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
	        : base(new EquipmentContainingODSDetailResponse(), context, true, isStartMarkingDirty, true)
	    {
	    }
	}
}
