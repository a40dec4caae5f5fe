/*
 * Wraps one VesselEngineDetailResponse record so a screen can bind to its fields, turning each
 * property write into a record update, a dirty mark and a change notice. A written value goes from
 * the binding into a setter, through an optional partial Changing hook that may rewrite it, into
 * the record only when it differs, and back out to the screen through RaisePropertyChanged. The
 * properties keep no copy of their own; each reads and writes the wrapped record directly, and
 * getters return null while no record is attached. One constructor path wraps an existing record,
 * and the other creates a new one and runs OnCreated before OnInitialised.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance
{
	public partial class VesselEngineDetailResponseViewModel : BaseEntityWrapper<VesselEngineDetailResponse>
	{
		/// <summary>
		/// Delegates to the next constructor with isStartMarkingDirty set to true; choosing that
		/// flag is all this overload adds.
		/// </summary>
		public VesselEngineDetailResponseViewModel(VesselEngineDetailResponse entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Used for a record that already exists, so isNew goes to the base as false and validation
		/// on property change as true, matching the parameter names the creating constructor spells
		/// out. Only OnInitialised runs here, so setup placed in OnCreated never runs for a wrapped
		/// existing record.
		/// </summary>
		public VesselEngineDetailResponseViewModel(VesselEngineDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			// The hook runs after the base constructor has returned, so an implementation can
			// already read and write the properties below.
			OnInitialised();
		}

		/// <summary>
		/// Wraps a new VesselEngineDetailResponse; with isUpdateConditionalIsDirty true, each
		/// setter's AddConditionalIsDirty call takes part in dirty tracking, and
		/// isStartMarkingDirty is passed through to decide whether changes count from the start.
		/// </summary>
		public VesselEngineDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new VesselEngineDetailResponse(), context, isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			// OnCreated runs first, so an OnInitialised implementation sees any defaults that
			// OnCreated wrote into the new record.
			OnCreated();
			OnInitialised();
		}

		/// <summary>
		/// Every property in this class follows one pattern: read null when no entity is attached,
		/// let the Changing hook adjust the value, store and mark dirty only on a real change, then
		/// always raise the change notice.
		/// </summary>
		public string VesselParticularId
		{
			get
			{
				// A stored null and a missing record both read as null, so a binding cannot tell
				// the two apart.
				return base.Entity == null ? null : base.Entity.VesselParticularId;
			}
			set
			{
				// With no record attached the write is dropped entirely: nothing is stored,
				// neither hook runs and no change notice is raised.
				if (base.Entity != null)
				{
					// The hook runs on every write while a record is attached, before the
					// comparison, so it also runs when the incoming value equals the stored one.
					OnVesselParticularIdChanging(ref value);
					// The static object.Equals copes with null on either side without throwing;
					// writing an empty string over a stored null compares unequal, so it stores
					// the empty string and marks the record dirty.
					if (!object.Equals(base.Entity.VesselParticularId, value))
					{
						// The value is stored before the dirty mark and the Changed hook, so the
						// hook reads the new value through the property.
						base.Entity.VesselParticularId = value;
						base.AddConditionalIsDirty();
						OnVesselParticularIdChanged();
					}
					RaisePropertyChanged(() => VesselParticularId);
				}
			}
		}
		public string VesselParticularName
		{
			get
			{
				return base.Entity == null ? null : base.Entity.VesselParticularName;
			}
			set
			{
				if (base.Entity != null)
				{
					OnVesselParticularNameChanging(ref value);
					if (!object.Equals(base.Entity.VesselParticularName, value))
					{
						base.Entity.VesselParticularName = value;
						base.AddConditionalIsDirty();
						OnVesselParticularNameChanged();
					}
					// Because the notice goes out even when nothing was stored, a screen re-reads
					// the getter; if the stored name is "X" and a Changing hook turns an input of
					// "x" into "X", nothing is stored or marked dirty, yet the screen shows "X".
					RaisePropertyChanged(() => VesselParticularName);
				}
			}
		}
		public string Location
		{
			get
			{
				return base.Entity == null ? null : base.Entity.Location;
			}
			set
			{
				if (base.Entity != null)
				{
					OnLocationChanging(ref value);
					if (!object.Equals(base.Entity.Location, value))
					{
						base.Entity.Location = value;
						base.AddConditionalIsDirty();
						// If a Changed hook writes Location again, the setter runs again inside
						// this one, so the inner write raises its notice and this outer call then
						// raises a second notice for the same property.
						OnLocationChanged();
					}
					RaisePropertyChanged(() => Location);
				}
			}
		}
		/// <summary>
		/// Inside this class the simple name Type means this string property, so code in any part
		/// of the class that needs System.Type must name it in full.
		/// </summary>
		public string Type
		{
			get
			{
				return base.Entity == null ? null : base.Entity.Type;
			}
			set
			{
				if (base.Entity != null)
				{
					OnTypeChanging(ref value);
					if (!object.Equals(base.Entity.Type, value))
					{
						base.Entity.Type = value;
						base.AddConditionalIsDirty();
						OnTypeChanged();
					}
					RaisePropertyChanged(() => Type);
				}
			}
		}
		public string Maker
		{
			get
			{
				return base.Entity == null ? null : base.Entity.Maker;
			}
			set
			{
				if (base.Entity != null)
				{
					// The Changing hook cannot cancel a write outright; the nearest it can get is
					// setting the value back to what the record already holds, which makes the
					// comparison find no change.
					OnMakerChanging(ref value);
					if (!object.Equals(base.Entity.Maker, value))
					{
						base.Entity.Maker = value;
						base.AddConditionalIsDirty();
						OnMakerChanged();
					}
					RaisePropertyChanged(() => Maker);
				}
			}
		}
		/// <summary>
		/// Counts and sizes such as this one are kept as text, so the screen accepts any string and
		/// no numeric range is enforced here; "6" and "06" count as different values and both mark
		/// the record dirty.
		/// </summary>
		public string NumberOfCylinders
		{
			get
			{
				return base.Entity == null ? null : base.Entity.NumberOfCylinders;
			}
			set
			{
				if (base.Entity != null)
				{
					OnNumberOfCylindersChanging(ref value);
					if (!object.Equals(base.Entity.NumberOfCylinders, value))
					{
						base.Entity.NumberOfCylinders = value;
						base.AddConditionalIsDirty();
						OnNumberOfCylindersChanged();
					}
					RaisePropertyChanged(() => NumberOfCylinders);
				}
			}
		}
		public string StrokeLength
		{
			get
			{
				return base.Entity == null ? null : base.Entity.StrokeLength;
			}
			set
			{
				if (base.Entity != null)
				{
					OnStrokeLengthChanging(ref value);
					if (!object.Equals(base.Entity.StrokeLength, value))
					{
						base.Entity.StrokeLength = value;
						base.AddConditionalIsDirty();
						OnStrokeLengthChanged();
					}
					RaisePropertyChanged(() => StrokeLength);
				}
			}
		}
		/// <summary>
		/// MCR and its revolutions, like NCR below, are free text; comparison is ordinal string
		/// equality, so a change in letter case or spacing alone marks the record dirty.
		/// </summary>
		public string MCR
		{
			get
			{
				return base.Entity == null ? null : base.Entity.MCR;
			}
			set
			{
				if (base.Entity != null)
				{
					OnMCRChanging(ref value);
					if (!object.Equals(base.Entity.MCR, value))
					{
						base.Entity.MCR = value;
						base.AddConditionalIsDirty();
						OnMCRChanged();
					}
					RaisePropertyChanged(() => MCR);
				}
			}
		}
		public string MCRevolutionsPerMin
		{
			get
			{
				return base.Entity == null ? null : base.Entity.MCRevolutionsPerMin;
			}
			set
			{
				if (base.Entity != null)
				{
					OnMCRevolutionsPerMinChanging(ref value);
					if (!object.Equals(base.Entity.MCRevolutionsPerMin, value))
					{
						base.Entity.MCRevolutionsPerMin = value;
						base.AddConditionalIsDirty();
						OnMCRevolutionsPerMinChanged();
					}
					RaisePropertyChanged(() => MCRevolutionsPerMin);
				}
			}
		}
		public string NCR
		{
			get
			{
				return base.Entity == null ? null : base.Entity.NCR;
			}
			set
			{
				if (base.Entity != null)
				{
					OnNCRChanging(ref value);
					if (!object.Equals(base.Entity.NCR, value))
					{
						base.Entity.NCR = value;
						base.AddConditionalIsDirty();
						OnNCRChanged();
					}
					RaisePropertyChanged(() => NCR);
				}
			}
		}
		public string NCRRevolutionsPerMin
		{
			get
			{
				return base.Entity == null ? null : base.Entity.NCRRevolutionsPerMin;
			}
			set
			{
				if (base.Entity != null)
				{
					OnNCRRevolutionsPerMinChanging(ref value);
					if (!object.Equals(base.Entity.NCRRevolutionsPerMin, value))
					{
						base.Entity.NCRRevolutionsPerMin = value;
						base.AddConditionalIsDirty();
						OnNCRRevolutionsPerMinChanged();
					}
					RaisePropertyChanged(() => NCRRevolutionsPerMin);
				}
			}
		}
		public string NumberOfTurbochargers
		{
			get
			{
				return base.Entity == null ? null : base.Entity.NumberOfTurbochargers;
			}
			set
			{
				if (base.Entity != null)
				{
					OnNumberOfTurbochargersChanging(ref value);
					// A count kept as text is compared as text, so null and an empty string are
					// two different values here and switching between them marks the record dirty.
					if (!object.Equals(base.Entity.NumberOfTurbochargers, value))
					{
						base.Entity.NumberOfTurbochargers = value;
						base.AddConditionalIsDirty();
						OnNumberOfTurbochargersChanged();
					}
					RaisePropertyChanged(() => NumberOfTurbochargers);
				}
			}
		}
		public string NumberOfAirCoolers
		{
			get
			{
				return base.Entity == null ? null : base.Entity.NumberOfAirCoolers;
			}
			set
			{
				if (base.Entity != null)
				{
					OnNumberOfAirCoolersChanging(ref value);
					if (!object.Equals(base.Entity.NumberOfAirCoolers, value))
					{
						base.Entity.NumberOfAirCoolers = value;
						base.AddConditionalIsDirty();
						OnNumberOfAirCoolersChanged();
					}
					RaisePropertyChanged(() => NumberOfAirCoolers);
				}
			}
		}
		public string ParticularSpecificId
		{
			get
			{
				return base.Entity == null ? null : base.Entity.ParticularSpecificId;
			}
			set
			{
				if (base.Entity != null)
				{
					OnParticularSpecificIdChanging(ref value);
					if (!object.Equals(base.Entity.ParticularSpecificId, value))
					{
						base.Entity.ParticularSpecificId = value;
						base.AddConditionalIsDirty();
						OnParticularSpecificIdChanged();
					}
					RaisePropertyChanged(() => ParticularSpecificId);
				}
			}
		}
		public string ParticularSpecificValue
		{
			get
			{
				return base.Entity == null ? null : base.Entity.ParticularSpecificValue;
			}
			set
			{
				if (base.Entity != null)
				{
					OnParticularSpecificValueChanging(ref value);
					// Comparison uses the whole string, so a value that differs from the stored
					// one only by a trailing space still counts as a change.
					if (!object.Equals(base.Entity.ParticularSpecificValue, value))
					{
						base.Entity.ParticularSpecificValue = value;
						base.AddConditionalIsDirty();
						OnParticularSpecificValueChanged();
					}
					RaisePropertyChanged(() => ParticularSpecificValue);
				}
			}
		}
		public string ParticularSerialNumber
		{
			get
			{
				return base.Entity == null ? null : base.Entity.ParticularSerialNumber;
			}
			set
			{
				if (base.Entity != null)
				{
					OnParticularSerialNumberChanging(ref value);
					if (!object.Equals(base.Entity.ParticularSerialNumber, value))
					{
						base.Entity.ParticularSerialNumber = value;
						base.AddConditionalIsDirty();
						OnParticularSerialNumberChanged();
					}
					RaisePropertyChanged(() => ParticularSerialNumber);
				}
			}
		}
		/// <summary>
		/// A nullable DateTime is compared with its Kind ignored, since DateTime equality uses
		/// ticks only, so switching a date between local and UTC with the same ticks is no change.
		/// </summary>
		public DateTime? ParticularServiceDate
		{
			get
			{
				return base.Entity == null ? null : base.Entity.ParticularServiceDate;
			}
			set
			{
				if (base.Entity != null)
				{
					OnParticularServiceDateChanging(ref value);
					// Clearing the date, from a value to null, compares unequal and marks the
					// record dirty; null written over null does not.
					if (!object.Equals(base.Entity.ParticularServiceDate, value))
					{
						base.Entity.ParticularServiceDate = value;
						base.AddConditionalIsDirty();
						OnParticularServiceDateChanged();
					}
					RaisePropertyChanged(() => ParticularServiceDate);
				}
			}
		}
		
		public string Bore
		{
			get
			{
				return base.Entity == null ? null : base.Entity.Bore;
			}
			set
			{
				if (base.Entity != null)
				{
					OnBoreChanging(ref value);
					if (!object.Equals(base.Entity.Bore, value))
					{
						base.Entity.Bore = value;
						base.AddConditionalIsDirty();
						OnBoreChanged();
					}
					RaisePropertyChanged(() => Bore);
				}
			}
		}
		/// <summary>
		/// This is the one decimal field in the class; 2.5 and 2.50 are equal as decimals, so
		/// retyping a trailing zero does not mark the record dirty.
		/// </summary>
		public decimal? VesselPropellerPitch
		{
			get
			{
				return base.Entity == null ? null : base.Entity.VesselPropellerPitch;
			}
			set
			{
				if (base.Entity != null)
				{
					OnVesselPropellerPitchChanging(ref value);
					// Each nullable decimal is boxed for the comparison, and a null one boxes to
					// null, so blanking a stored pitch of 0 compares unequal and marks the record
					// dirty.
					if (!object.Equals(base.Entity.VesselPropellerPitch, value))
					{
						base.Entity.VesselPropellerPitch = value;
						base.AddConditionalIsDirty();
						OnVesselPropellerPitchChanged();
					}
					RaisePropertyChanged(() => VesselPropellerPitch);
				}
			}
		}
		public string GeneratorRPM
		{
			get
			{
				return base.Entity == null ? null : base.Entity.GeneratorRPM;
			}
			set
			{
				if (base.Entity != null)
				{
					OnGeneratorRPMChanging(ref value);
					// As text, "1500" and "1500.0" are different values and writing one over the
					// other marks the record dirty, unlike a decimal field where the two compare
					// equal.
					if (!object.Equals(base.Entity.GeneratorRPM, value))
					{
						base.Entity.GeneratorRPM = value;
						base.AddConditionalIsDirty();
						OnGeneratorRPMChanged();
					}
					RaisePropertyChanged(() => GeneratorRPM);
				}
			}
		}
		public string GeneratorVoltage
		{
			get
			{
				return base.Entity == null ? null : base.Entity.GeneratorVoltage;
			}
			set
			{
				if (base.Entity != null)
				{
					OnGeneratorVoltageChanging(ref value);
					if (!object.Equals(base.Entity.GeneratorVoltage, value))
					{
						base.Entity.GeneratorVoltage = value;
						base.AddConditionalIsDirty();
						OnGeneratorVoltageChanged();
					}
					RaisePropertyChanged(() => GeneratorVoltage);
				}
			}
		}
		public string GeneratorFrequency
		{
			get
			{
				return base.Entity == null ? null : base.Entity.GeneratorFrequency;
			}
			set
			{
				if (base.Entity != null)
				{
					OnGeneratorFrequencyChanging(ref value);
					if (!object.Equals(base.Entity.GeneratorFrequency, value))
					{
						base.Entity.GeneratorFrequency = value;
						base.AddConditionalIsDirty();
						OnGeneratorFrequencyChanged();
					}
					RaisePropertyChanged(() => GeneratorFrequency);
				}
			}
		}
		public string GeneratorRatedPowerOfAlternator
		{
			get
			{
				return base.Entity == null ? null : base.Entity.GeneratorRatedPowerOfAlternator;
			}
			set
			{
				if (base.Entity != null)
				{
					OnGeneratorRatedPowerOfAlternatorChanging(ref value);
					// Of the four generator fields, none checks or changes another, so each can be
					// saved with any mix of filled and empty siblings.
					if (!object.Equals(base.Entity.GeneratorRatedPowerOfAlternator, value))
					{
						base.Entity.GeneratorRatedPowerOfAlternator = value;
						base.AddConditionalIsDirty();
						OnGeneratorRatedPowerOfAlternatorChanged();
					}
					RaisePropertyChanged(() => GeneratorRatedPowerOfAlternator);
				}
			}
		}
		/// <summary>
		/// No Changed hook or setter here updates another property, so editing one field never
		/// refreshes a dependent field on the screen unless a partial hook does.
		/// </summary>
		public string ComponentRunTimeId
		{
			get
			{
				return base.Entity == null ? null : base.Entity.ComponentRunTimeId;
			}
			set
			{
				if (base.Entity != null)
				{
					OnComponentRunTimeIdChanging(ref value);
					if (!object.Equals(base.Entity.ComponentRunTimeId, value))
					{
						base.Entity.ComponentRunTimeId = value;
						base.AddConditionalIsDirty();
						OnComponentRunTimeIdChanged();
					}
					RaisePropertyChanged(() => ComponentRunTimeId);
				}
			}
		}
		/// <summary>
		/// These declarations have no body here; for any hook that no part of the class implements,
		/// the compiler drops both the declaration and each call to it, including evaluation of the
		/// call's arguments.
		/// </summary>
		partial void OnVesselParticularIdChanging(ref string value);
		partial void OnVesselParticularIdChanged();
		partial void OnVesselParticularNameChanging(ref string value);
		partial void OnVesselParticularNameChanged();
		partial void OnLocationChanging(ref string value);
		partial void OnLocationChanged();
		partial void OnTypeChanging(ref string value);
		partial void OnTypeChanged();
		partial void OnMakerChanging(ref string value);
		partial void OnMakerChanged();
		partial void OnNumberOfCylindersChanging(ref string value);
		partial void OnNumberOfCylindersChanged();
		partial void OnStrokeLengthChanging(ref string value);
		partial void OnStrokeLengthChanged();
		partial void OnMCRChanging(ref string value);
		partial void OnMCRChanged();
		partial void OnMCRevolutionsPerMinChanging(ref string value);
		partial void OnMCRevolutionsPerMinChanged();
		partial void OnNCRChanging(ref string value);
		partial void OnNCRChanged();
		partial void OnNCRRevolutionsPerMinChanging(ref string value);
		partial void OnNCRRevolutionsPerMinChanged();
		partial void OnNumberOfTurbochargersChanging(ref string value);
		partial void OnNumberOfTurbochargersChanged();
		partial void OnNumberOfAirCoolersChanging(ref string value);
		partial void OnNumberOfAirCoolersChanged();
		partial void OnParticularSpecificIdChanging(ref string value);
		partial void OnParticularSpecificIdChanged();
		partial void OnParticularSpecificValueChanging(ref string value);
		partial void OnParticularSpecificValueChanged();
		partial void OnParticularSerialNumberChanging(ref string value);
		partial void OnParticularSerialNumberChanged();
		/// <summary>
		/// The date hook takes its value by ref, so whatever value it leaves, including null, is
		/// what gets compared and stored.
		/// </summary>
		partial void OnParticularServiceDateChanging(ref DateTime? value);
		partial void OnParticularServiceDateChanged();
		partial void OnBoreChanging(ref string value);
		partial void OnBoreChanged();
		partial void OnVesselPropellerPitchChanging(ref decimal? value);
		partial void OnVesselPropellerPitchChanged();
		partial void OnGeneratorRPMChanging(ref string value);
		partial void OnGeneratorRPMChanged();
		partial void OnGeneratorVoltageChanging(ref string value);
		partial void OnGeneratorVoltageChanged();
		partial void OnGeneratorFrequencyChanging(ref string value);
		partial void OnGeneratorFrequencyChanged();
		partial void OnGeneratorRatedPowerOfAlternatorChanging(ref string value);
		partial void OnGeneratorRatedPowerOfAlternatorChanged();
		/// <summary>
		/// Like every Changed hook, this one runs only after a real change has been stored and
		/// marked dirty, never on a write that matched the stored value.
		/// </summary>
		partial void OnComponentRunTimeIdChanging(ref string value);
		partial void OnComponentRunTimeIdChanged();
	}
}
