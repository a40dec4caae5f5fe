/*
 * Exposes the identifying and descriptive fields of a LandedInventoryItemForODSRequest as bindable
 * properties. Each setter writes to the wrapped Entity, calls AddConditionalIsDirty only when
 * static Equals sees a different value, and raises PropertyChanged whenever an Entity exists. With
 * no Entity, getters return null and setters ignore their input.
 */
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// LandedInventoryItemForODSRequest ViewModel class.
	/// </summary>
	public class LandedInventoryItemForODSRequestViewModel : BaseEntityWrapper<LandedInventoryItemForODSRequest>
	{
		#region Properties

		public string  VesselId
		{
			get
			{
                return Entity == null ? null : Entity.VesselId;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.VesselId, value))
					{
                        Entity.VesselId = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>VesselId);
				}
			}
		}
		
		
		/// <summary>
		/// EnzId is kept as an opaque string. Setting the same characters again skips
		/// AddConditionalIsDirty but still notifies.
		/// </summary>
		public string  EnzId
		{
			get
			{
                return Entity == null ? null : Entity.EnzId;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.EnzId, value))
					{
                        Entity.EnzId = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>EnzId);
				}
			}
		}
		
		
		/// <summary>
		/// Comparison is ordinal, so a change in letter case alone counts as an edit and triggers
		/// AddConditionalIsDirty.
		/// </summary>
		public string  PartName
		{
			get
			{
                return Entity == null ? null : Entity.PartName;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.PartName, value))
					{
                        Entity.PartName = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>PartName);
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
		
		
		/// <summary>
		/// DrawingPosition is free text; nothing here parses or checks its format.
		/// </summary>
		public string  DrawingPosition
		{
			get
			{
                return Entity == null ? null : Entity.DrawingPosition;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.DrawingPosition, value))
					{
                        Entity.DrawingPosition = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>DrawingPosition);
				}
			}
		}
		
		
		/// <summary>
		/// Stored as an identifier string. Assigning null clears it and, if a value was set,
		/// triggers AddConditionalIsDirty.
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
	}
}
