/*
 * Presents a FailureEventDetail for editing: identifiers, an at-sea flag, a start date, and a
 * start position kept as separate degree, minute and direction parts, plus location and reference
 * text. Each property forwards to the wrapped Entity. A setter writes and calls
 * AddConditionalIsDirty only when static Equals finds the new value different, and raises
 * PropertyChanged whenever an Entity is present. Without an Entity, getters return null, false or
 * default(DateTime), and setters drop the value. The single constructor passes the entity,
 * navigation context and isNew straight to the base.
 */
using System;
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
	/// FailureEventDetail ViewModel class.
	/// </summary>
	public class FailureEventDetailViewModel : BaseEntityWrapper<FailureEventDetail>
	{
		#region Properties

		/// <summary>
		/// EnhId is held as an opaque string. Equality is ordinal, so only an exact character match
		/// avoids triggering AddConditionalIsDirty.
		/// </summary>
		public string  EnhId
		{
			get
			{
                return Entity == null ? null : Entity.EnhId;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.EnhId, value))
					{
                        Entity.EnhId = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>EnhId);
				}
			}
		}
		
		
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
		/// This is a value-type property, so with no Entity the getter reports false, which cannot
		/// be told apart from a real false.
		/// </summary>
		public bool  IsDischargeAtSea
		{
			get
			{
                return Entity == null ?  false : Entity.IsDischargeAtSea;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.IsDischargeAtSea, value))
					{
                        Entity.IsDischargeAtSea = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>IsDischargeAtSea);
				}
			}
		}
		
		
		/// <summary>
		/// This property is non-nullable, so a missing Entity reads as DateTime.MinValue. Boxed
		/// DateTime equality ignores Kind, so a Local value with the same ticks as a stored Utc
		/// value is not treated as a change.
		/// </summary>
		public DateTime  StartDate
		{
			get
			{
                return Entity == null ?  default(DateTime) : Entity.StartDate;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.StartDate, value))
					{
                        Entity.StartDate = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>StartDate);
				}
			}
		}
		
		
		/// <summary>
		/// Degrees and minutes are stored as independent values, and this property makes no range
		/// or sign check. For example, 95 passes straight through to the Entity.
		/// </summary>
		public decimal?  StartLatitudeDeg
		{
			get
			{
                return Entity == null ? null : Entity.StartLatitudeDeg;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.StartLatitudeDeg, value))
					{
                        Entity.StartLatitudeDeg = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>StartLatitudeDeg);
				}
			}
		}
		
		
		/// <summary>
		/// Decimal equality is numeric, so entering 30.0 over a stored 30 leaves the stored value
		/// untouched and skips AddConditionalIsDirty.
		/// </summary>
		public decimal?  StartLatitudeMin
		{
			get
			{
                return Entity == null ? null : Entity.StartLatitudeMin;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.StartLatitudeMin, value))
					{
                        Entity.StartLatitudeMin = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>StartLatitudeMin);
				}
			}
		}
		
		
		/// <summary>
		/// The direction is a free string kept apart from the numeric parts. Nothing here checks it
		/// against them.
		/// </summary>
		public string  StartLatDirection
		{
			get
			{
                return Entity == null ? null : Entity.StartLatDirection;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.StartLatDirection, value))
					{
                        Entity.StartLatDirection = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>StartLatDirection);
				}
			}
		}
		
		
		/// <summary>
		/// Uses the same degree, minute and direction split as the start latitude, again with no
		/// range check in this wrapper.
		/// </summary>
		public decimal?  StartLongitudeDeg
		{
			get
			{
                return Entity == null ? null : Entity.StartLongitudeDeg;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.StartLongitudeDeg, value))
					{
                        Entity.StartLongitudeDeg = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>StartLongitudeDeg);
				}
			}
		}
		
		
		public decimal?  StartLongitudeMin
		{
			get
			{
                return Entity == null ? null : Entity.StartLongitudeMin;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.StartLongitudeMin, value))
					{
                        Entity.StartLongitudeMin = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>StartLongitudeMin);
				}
			}
		}
		
		
		public string  StartLongDirection
		{
			get
			{
                return Entity == null ? null : Entity.StartLongDirection;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.StartLongDirection, value))
					{
                        Entity.StartLongDirection = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>StartLongDirection);
				}
			}
		}
		
		
		/// <summary>
		/// A change between null and an empty string counts as different and triggers
		/// AddConditionalIsDirty.
		/// </summary>
		public string  Remarks
		{
			get
			{
                return Entity == null ? null : Entity.Remarks;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.Remarks, value))
					{
                        Entity.Remarks = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>Remarks);
				}
			}
		}
		
		
		/// <summary>
		/// Port and berth names are plain strings set independently. Nothing here links them to
		/// IsDischargeAtSea.
		/// </summary>
		public string  PortName
		{
			get
			{
                return Entity == null ? null : Entity.PortName;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.PortName, value))
					{
                        Entity.PortName = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>PortName);
				}
			}
		}
		
		
		public string  BerthName
		{
			get
			{
                return Entity == null ? null : Entity.BerthName;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.BerthName, value))
					{
                        Entity.BerthName = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>BerthName);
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
		
		
		/// <summary>
		/// DwoId is held as an opaque string and compared ordinally, like the other identifiers.
		/// </summary>
		public string  DwoId
		{
			get
			{
                return Entity == null ? null : Entity.DwoId;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.DwoId, value))
					{
                        Entity.DwoId = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>DwoId);
				}
			}
		}
		
		
		public string  DefectNumber
		{
			get
			{
                return Entity == null ? null : Entity.DefectNumber;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.DefectNumber, value))
					{
                        Entity.DefectNumber = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>DefectNumber);
				}
			}
		}
		
		
		#endregion

	    /// <summary>
	    /// The entity, context and isNew go unchanged to the three-argument base constructor.
	    /// </summary>
	    public FailureEventDetailViewModel(FailureEventDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
	        : base(entity, context, isNew)
	    {
	    }
	}
}
