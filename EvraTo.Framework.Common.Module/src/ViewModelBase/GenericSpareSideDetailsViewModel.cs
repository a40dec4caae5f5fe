/*
 * Exposes the fields of a GenericSpareSideDetails entity as bindable properties that read from and
 * write straight through to the wrapped Entity supplied by BaseEntityWrapper. Every property takes
 * the same path. The getter yields null while no entity is wrapped, and the setter then does
 * nothing at all. Otherwise a value that differs by Object.Equals is written to the entity and
 * AddConditionalIsDirty is called, and a property-changed notification is raised afterwards. The
 * class declares no fields, so the wrapped entity is the only store for these values.
 */
using System.Windows;
using EvraTo.Contracts.Models.Interfaces;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Models;
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Extensions;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PMSLibrary;

namespace EvraTo.Framework.Common.Module.ViewModelBase{
	/// <summary>
	/// Represents a ViewModel for a single GenericSpareSideDetails Instance.
	/// </summary>
	public class GenericSpareSideDetailsViewModel : BaseEntityWrapper<GenericSpareSideDetails>
	{
		public string VivId 
		{ 
			get 
			{ 
				// Reading before an entity is attached yields null rather than throwing, so a
				// binding evaluated before the entity exists sees an empty value.
				return this.Entity!=null ? this.Entity.VivId : null; 
			} 
			set 
			{

				 // A null entity makes the whole setter a no-op: the value is discarded and no
				 // change notification is raised. Object.Equals treats two nulls as equal and
				 // compares strings by content, so assigning an identical string, even a distinct
				 // instance, leaves the entity untouched.
				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.VivId, value))
				 { 
					 this.Entity.VivId=value; 
					 // AddConditionalIsDirty is reached only after a real change has been written,
					 // so re-assigning the current value never calls it.
					 AddConditionalIsDirty(); 
				 } 
					// Notification is raised after the write and outside the inequality check, so
					// listeners re-reading VivId see the new value, and an unchanged assignment
					// still raises the event.
					RaisePropertyChanged(()=>VivId);
				}			
			}
		}

		public string VesselInventoryName 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.VesselInventoryName : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.VesselInventoryName, value))
				 { 
					 this.Entity.VesselInventoryName=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>VesselInventoryName);
				}			
			}
		}

		public string MakerReferenceNumber 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.MakerReferenceNumber : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.MakerReferenceNumber, value))
				 { 
					 this.Entity.MakerReferenceNumber=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>MakerReferenceNumber);
				}			
			}
		}

		public string PlateSheetNumber 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.PlateSheetNumber : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.PlateSheetNumber, value))
				 { 
					 this.Entity.PlateSheetNumber=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>PlateSheetNumber);
				}			
			}
		}

		public string DrawingPosition 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.DrawingPosition : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.DrawingPosition, value))
				 { 
					 this.Entity.DrawingPosition=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>DrawingPosition);
				}			
			}
		}

		public bool? IsCritical 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.IsCritical : null; 
			} 
			set 
			{

				 // For bool? both sides are boxed before comparing; null and false are unequal, so
				 // clearing a false flag to null counts as a change and is written through.
				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.IsCritical, value))
				 { 
					 this.Entity.IsCritical=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>IsCritical);
				}			
			}
		}

		public bool? IsTechnicalCritical 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.IsTechnicalCritical : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.IsTechnicalCritical, value))
				 { 
					 this.Entity.IsTechnicalCritical=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>IsTechnicalCritical);
				}			
			}
		}

		public bool? IsOperationalCritical 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.IsOperationalCritical : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.IsOperationalCritical, value))
				 { 
					 this.Entity.IsOperationalCritical=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>IsOperationalCritical);
				}			
			}
		}

		public string MeasurementUnit 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.MeasurementUnit : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.MeasurementUnit, value))
				 { 
					 this.Entity.MeasurementUnit=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>MeasurementUnit);
				}			
			}
		}

		public decimal? Weight 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.Weight : null; 
			} 
			set 
			{

				 // Decimal equality is by numeric value, so setting 2.50 when the entity holds 2.5
				 // compares equal: the entity keeps 2.5 and AddConditionalIsDirty is not called,
				 // though the notification below still fires.
				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.Weight, value))
				 { 
					 this.Entity.Weight=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>Weight);
				}			
			}
		}

		public string WeightMeasurementUnitId 
		{ 
			get 
			{ 
				// The weight unit is held as separate id and text properties, and each setter
				// touches only its own entity field, so changing WeightMeasurementUnitId leaves
				// WeightMeasurementUnit as it was.
				return this.Entity!=null ? this.Entity.WeightMeasurementUnitId : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.WeightMeasurementUnitId, value))
				 { 
					 this.Entity.WeightMeasurementUnitId=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>WeightMeasurementUnitId);
				}			
			}
		}

		public string WeightMeasurementUnit 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.WeightMeasurementUnit : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.WeightMeasurementUnit, value))
				 { 
					 this.Entity.WeightMeasurementUnit=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>WeightMeasurementUnit);
				}			
			}
		}

		public decimal? Volume 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.Volume : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.Volume, value))
				 { 
					 this.Entity.Volume=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>Volume);
				}			
			}
		}

		public string VolumeMeasuementUnitId 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.VolumeMeasuementUnitId : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.VolumeMeasuementUnitId, value))
				 { 
					 this.Entity.VolumeMeasuementUnitId=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>VolumeMeasuementUnitId);
				}			
			}
		}

		public string VolumeMeasuementUnit 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.VolumeMeasuementUnit : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.VolumeMeasuementUnit, value))
				 { 
					 this.Entity.VolumeMeasuementUnit=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>VolumeMeasuementUnit);
				}			
			}
		}

		public int? ShelfLifeDuration 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.ShelfLifeDuration : null; 
			} 
			set 
			{

				 // For int? a null and 0 compare unequal, so replacing a missing duration with 0
				 // is treated as a change and reaches AddConditionalIsDirty.
				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.ShelfLifeDuration, value))
				 { 
					 this.Entity.ShelfLifeDuration=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>ShelfLifeDuration);
				}			
			}
		}

		public string ShelfLifeDurationUnit 
		{ 
			get 
			{ 
				return this.Entity!=null ? this.Entity.ShelfLifeDurationUnit : null; 
			} 
			set 
			{

				 if(this.Entity!=null){ if(!Object.Equals(this.Entity.ShelfLifeDurationUnit, value))
				 { 
					 this.Entity.ShelfLifeDurationUnit=value; 
					 AddConditionalIsDirty(); 
				 } 
					RaisePropertyChanged(()=>ShelfLifeDurationUnit);
				}			
			}
		}
	}
}
