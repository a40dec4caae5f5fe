/*
 * Exposes the fields of a wrapped PreviousSeaPassageDetails object as nullable view-model
 * properties. Each property reads and writes straight through to the Entity held by the
 * BaseEntityWrapper base. Every getter yields null when no entity is attached, and every setter
 * then does nothing. With an entity present, a setter stores the value and calls
 * AddConditionalIsDirty only when Equals finds it different from the stored one, then raises a
 * change notification in either case. The two grey-water properties add partial hooks that can
 * adjust the incoming value before the comparison and react after a store.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class PreviousSeaPassageDetailsViewModel : BaseEntityWrapper<PreviousSeaPassageDetails>
	{
		#region Properties
		/// <summary>
		/// Each property here is a thin pass-through. No value is cached in the view model, so
		/// reading it after code changes the entity directly shows the entity's current value.
		/// </summary>
		public Nullable<Single> DistanceTravelled
		{
			// Both branches of the conditional give Nullable<Single>, so callers cannot tell a
			// missing entity from an entity whose member holds no value.
			get { return this.Entity == null ? null : Entity.DistanceTravelled; }
			set
			{
				// Without an entity the assignment is dropped completely: nothing is stored,
				// AddConditionalIsDirty is not called and no notification is raised, so a bound
				// view keeps showing null.
				if (this.Entity != null)
				{
					// Nullable<T>.Equals treats two nulls as equal and a null against a value as
					// different, so assigning 12.5 over null, or null over 12.5, both reach the
					// store.
					if (!this.Entity.DistanceTravelled.Equals(value))
					{
						Entity.DistanceTravelled = value;
						// Only a value that differs reaches AddConditionalIsDirty; assigning the
						// value already stored leaves it uncalled.
						AddConditionalIsDirty();
					}
					// This sits outside the inner if, so every assignment made while an entity is
					// attached notifies listeners, even one that stored nothing. A notification
					// therefore does not prove the value changed.
					RaisePropertyChanged(() => this.DistanceTravelled);
				}
			}
		}
		/// <summary>
		/// Single.Equals counts NaN as equal to NaN and 0.0f as equal to -0.0f. Assigning -0.0f
		/// over a stored 0.0f therefore stores nothing and keeps the old sign.
		/// </summary>
		public Nullable<Single> CharterSpeed
		{
			get { return this.Entity == null ? null : Entity.CharterSpeed; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.CharterSpeed.Equals(value))
					{
						Entity.CharterSpeed = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.CharterSpeed);
				}
			}
		}
		/// <summary>
		/// Stored exactly as given. No check ties it to DistanceTravelled or DistanceToGo, so 100
		/// travelled, 50 to go and a total of 300 are all accepted.
		/// </summary>
		public Nullable<Single> TotalDistance
		{
			get { return this.Entity == null ? null : Entity.TotalDistance; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.TotalDistance.Equals(value))
					{
						Entity.TotalDistance = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.TotalDistance);
				}
			}
		}
		/// <summary>
		/// Setting this value does not recompute or notify any other property; each setter touches
		/// only its own entity member.
		/// </summary>
		public Nullable<Single> DistanceToGo
		{
			get { return this.Entity == null ? null : Entity.DistanceToGo; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.DistanceToGo.Equals(value))
					{
						Entity.DistanceToGo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.DistanceToGo);
				}
			}
		}
		/// <summary>
		/// Decimal values compare by numeric value, not by scale. With 1.0 stored, assigning 1.00
		/// counts as equal, so the entity keeps 1.0 and the new scale is never written.
		/// </summary>
		public Nullable<Decimal> ClyLubeOilRob
		{
			get { return this.Entity == null ? null : Entity.ClyLubeOilRob; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.ClyLubeOilRob.Equals(value))
					{
						Entity.ClyLubeOilRob = value;
						AddConditionalIsDirty();
					}
					// The notification names the property through a lambda rather than a string
					// literal, so renaming the property keeps the two in step.
					RaisePropertyChanged(() => this.ClyLubeOilRob);
				}
			}
		}
		/// <summary>
		/// No range check is made, so a negative or very large amount is stored like any other
		/// value.
		/// </summary>
		public Nullable<Decimal> CrankCaseRob
		{
			get { return this.Entity == null ? null : Entity.CrankCaseRob; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.CrankCaseRob.Equals(value))
					{
						Entity.CrankCaseRob = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.CrankCaseRob);
				}
			}
		}
		/// <summary>
		/// Follows the same guard-compare-store-notify order as the other Decimal properties; only
		/// the entity member differs.
		/// </summary>
		public Nullable<Decimal> AuxLubOilRob
		{
			get { return this.Entity == null ? null : Entity.AuxLubOilRob; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.AuxLubOilRob.Equals(value))
					{
						Entity.AuxLubOilRob = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.AuxLubOilRob);
				}
			}
		}
		/// <summary>
		/// The comparison uses the entity's current value, so a change made directly on the entity
		/// since the last read still counts as the baseline.
		/// </summary>
		public Nullable<Decimal> GeneralLubOilRob
		{
			get { return this.Entity == null ? null : Entity.GeneralLubOilRob; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.GeneralLubOilRob.Equals(value))
					{
						Entity.GeneralLubOilRob = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.GeneralLubOilRob);
				}
			}
		}
		/// <summary>
		/// Decimal equality ignores trailing zeros, so only a numeric difference such as 3.5 to 3.6
		/// calls AddConditionalIsDirty.
		/// </summary>
		public Nullable<Decimal> SludgeRob
		{
			get { return this.Entity == null ? null : Entity.SludgeRob; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.SludgeRob.Equals(value))
					{
						Entity.SludgeRob = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.SludgeRob);
				}
			}
		}
		/// <summary>
		/// A null assignment over a stored value is a real change: the value is cleared and
		/// AddConditionalIsDirty is called.
		/// </summary>
		public Nullable<Decimal> SlopRob
		{
			get { return this.Entity == null ? null : Entity.SlopRob; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.SlopRob.Equals(value))
					{
						Entity.SlopRob = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.SlopRob);
				}
			}
		}
		/// <summary>
		/// Nothing here limits how often the setter runs. Typing each character into a bound field
		/// can notify once per assignment.
		/// </summary>
		public Nullable<Decimal> BilgeRob
		{
			get { return this.Entity == null ? null : Entity.BilgeRob; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.BilgeRob.Equals(value))
					{
						Entity.BilgeRob = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.BilgeRob);
				}
			}
		}
		/// <summary>
		/// The stored value and the notified value are always the same, because no hook alters the
		/// value before the store here.
		/// </summary>
		public Nullable<Decimal> SewageRob
		{
			get { return this.Entity == null ? null : Entity.SewageRob; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.SewageRob.Equals(value))
					{
						Entity.SewageRob = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.SewageRob);
				}
			}
		}
		/// <summary>
		/// Decimal, while the neighbouring FwTech is Single. A caller that moves a value between
		/// them needs an explicit conversion.
		/// </summary>
		public Nullable<Decimal> FwRob
		{
			get { return this.Entity == null ? null : Entity.FwRob; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.FwRob.Equals(value))
					{
						Entity.FwRob = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.FwRob);
				}
			}
		}
		/// <summary>
		/// Single keeps about seven significant digits, so a value such as 12345.678 may be held as
		/// a nearby float.
		/// </summary>
		public Nullable<Single> FwTech
		{
			get { return this.Entity == null ? null : Entity.FwTech; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.FwTech.Equals(value))
					{
						Entity.FwTech = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.FwTech);
				}
			}
		}
		/// <summary>
		/// Two floats that print alike but differ in their last bits compare unequal, so such an
		/// assignment is stored and calls AddConditionalIsDirty.
		/// </summary>
		public Nullable<Single> TotalRev
		{
			get { return this.Entity == null ? null : Entity.TotalRev; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.TotalRev.Equals(value))
					{
						Entity.TotalRev = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.TotalRev);
				}
			}
		}
		/// <summary>
		/// DateTime.Equals compares ticks only and ignores Kind. Assigning the same clock time
		/// marked Utc over a Local value counts as equal, so the stored Kind stays as it was.
		/// </summary>
		public Nullable<DateTime> SpaDate
		{
			get { return this.Entity == null ? null : Entity.SpaDate; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.SpaDate.Equals(value))
					{
						Entity.SpaDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.SpaDate);
				}
			}
		}
		/// <summary>
		/// Follows the Single pattern of the other properties, including NaN being equal to NaN.
		/// </summary>
		public Nullable<Single> VesPropellerPitch
		{
			get { return this.Entity == null ? null : Entity.VesPropellerPitch; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.VesPropellerPitch.Equals(value))
					{
						Entity.VesPropellerPitch = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.VesPropellerPitch);
				}
			}
		}
		/// <summary>
		/// Decimal, so the scale rule applies: 1013.0 over a stored 1013 is not written.
		/// </summary>
		public Nullable<Decimal> AtmosphericPressure
		{
			get { return this.Entity == null ? null : Entity.AtmosphericPressure; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.AtmosphericPressure.Equals(value))
					{
						Entity.AtmosphericPressure = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.AtmosphericPressure);
				}
			}
		}
		/// <summary>
		/// The value passes untouched to the entity member of the same name under the same null
		/// guard.
		/// </summary>
		public Nullable<Single> Fo
		{
			get { return this.Entity == null ? null : Entity.Fo; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.Fo.Equals(value))
					{
						Entity.Fo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Fo);
				}
			}
		}
		/// <summary>
		/// Each setter is independent, so setting this property alongside Fo leaves Fo and its
		/// notification untouched.
		/// </summary>
		public Nullable<Single> Lsfo
		{
			get { return this.Entity == null ? null : Entity.Lsfo; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.Lsfo.Equals(value))
					{
						Entity.Lsfo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Lsfo);
				}
			}
		}
		public Nullable<Single> Go
		{
			get { return this.Entity == null ? null : Entity.Go; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.Go.Equals(value))
					{
						Entity.Go = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Go);
				}
			}
		}
		public Nullable<Single> Do
		{
			get { return this.Entity == null ? null : Entity.Do; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.Do.Equals(value))
					{
						Entity.Do = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Do);
				}
			}
		}
		/// <summary>
		/// Nullable&lt;Decimal&gt;, while LngCapacity is Nullable&lt;Single&gt;. Comparing the two
		/// needs a conversion at the caller.
		/// </summary>
		public Nullable<Decimal> Lng
		{
			get { return this.Entity == null ? null : Entity.Lng; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.Lng.Equals(value))
					{
						Entity.Lng = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Lng);
				}
			}
		}
		public Nullable<Decimal> LngCargo
		{
			get { return this.Entity == null ? null : Entity.LngCargo; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.LngCargo.Equals(value))
					{
						Entity.LngCargo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.LngCargo);
				}
			}
		}
		/// <summary>
		/// Capacities are stored without reference to any amount property, so nothing here stops a
		/// stored amount from exceeding a capacity.
		/// </summary>
		public Nullable<Single> FoCapacity
		{
			get { return this.Entity == null ? null : Entity.FoCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.FoCapacity.Equals(value))
					{
						Entity.FoCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.FoCapacity);
				}
			}
		}
		public Nullable<Single> LsfoCapacity
		{
			get { return this.Entity == null ? null : Entity.LsfoCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.LsfoCapacity.Equals(value))
					{
						Entity.LsfoCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.LsfoCapacity);
				}
			}
		}
		public Nullable<Single> GoCapacity
		{
			get { return this.Entity == null ? null : Entity.GoCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.GoCapacity.Equals(value))
					{
						Entity.GoCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.GoCapacity);
				}
			}
		}
		public Nullable<Single> DoCapacity
		{
			get { return this.Entity == null ? null : Entity.DoCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.DoCapacity.Equals(value))
					{
						Entity.DoCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.DoCapacity);
				}
			}
		}
		public Nullable<Single> LngCapacity
		{
			get { return this.Entity == null ? null : Entity.LngCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.LngCapacity.Equals(value))
					{
						Entity.LngCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.LngCapacity);
				}
			}
		}
		public Nullable<Single> LpgPropaneCapacity
		{
			get { return this.Entity == null ? null : Entity.LpgPropaneCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.LpgPropaneCapacity.Equals(value))
					{
						Entity.LpgPropaneCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.LpgPropaneCapacity);
				}
			}
		}
		public Nullable<Single> LpgButaneCapacity
		{
			get { return this.Entity == null ? null : Entity.LpgButaneCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.LpgButaneCapacity.Equals(value))
					{
						Entity.LpgButaneCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.LpgButaneCapacity);
				}
			}
		}
		/// <summary>
		/// Like every setter here, it raises only its own notification. Views showing derived
		/// figures must listen for each source property.
		/// </summary>
		public Nullable<Single> LngCargoCapacity
		{
			get { return this.Entity == null ? null : Entity.LngCargoCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.LngCargoCapacity.Equals(value))
					{
						Entity.LngCargoCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.LngCargoCapacity);
				}
			}
		}
		public Nullable<Single> BilgeCapacity
		{
			get { return this.Entity == null ? null : Entity.BilgeCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.BilgeCapacity.Equals(value))
					{
						Entity.BilgeCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.BilgeCapacity);
				}
			}
		}
		public Nullable<Single> SludgeCapacity
		{
			get { return this.Entity == null ? null : Entity.SludgeCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.SludgeCapacity.Equals(value))
					{
						Entity.SludgeCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.SludgeCapacity);
				}
			}
		}
		public Nullable<Single> SlopCapacity
		{
			get { return this.Entity == null ? null : Entity.SlopCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.SlopCapacity.Equals(value))
					{
						Entity.SlopCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.SlopCapacity);
				}
			}
		}
		public Nullable<Single> SewageCapacity
		{
			get { return this.Entity == null ? null : Entity.SewageCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.SewageCapacity.Equals(value))
					{
						Entity.SewageCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.SewageCapacity);
				}
			}
		}
		/// <summary>
		/// Name casing differs from the neighbouring properties, and bindings must match it
		/// exactly, because the notification carries this name.
		/// </summary>
		public Nullable<Single> FWDomesticCapacity
		{
			get { return this.Entity == null ? null : Entity.FWDomesticCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.FWDomesticCapacity.Equals(value))
					{
						Entity.FWDomesticCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.FWDomesticCapacity);
				}
			}
		}
		public Nullable<Single> FWTechnicalCapacity
		{
			get { return this.Entity == null ? null : Entity.FWTechnicalCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.FWTechnicalCapacity.Equals(value))
					{
						Entity.FWTechnicalCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.FWTechnicalCapacity);
				}
			}
		}
		public Nullable<Single> AuxLuboilCapacity
		{
			get { return this.Entity == null ? null : Entity.AuxLuboilCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.AuxLuboilCapacity.Equals(value))
					{
						Entity.AuxLuboilCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.AuxLuboilCapacity);
				}
			}
		}
		public Nullable<Single> CLOLuboilCapacity
		{
			get { return this.Entity == null ? null : Entity.CLOLuboilCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.CLOLuboilCapacity.Equals(value))
					{
						Entity.CLOLuboilCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.CLOLuboilCapacity);
				}
			}
		}
		public Nullable<Single> CrankLuboilCapacity
		{
			get { return this.Entity == null ? null : Entity.CrankLuboilCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.CrankLuboilCapacity.Equals(value))
					{
						Entity.CrankLuboilCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.CrankLuboilCapacity);
				}
			}
		}
		public Nullable<Single> GeneralLuboilCapacity
		{
			get { return this.Entity == null ? null : Entity.GeneralLuboilCapacity; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.GeneralLuboilCapacity.Equals(value))
					{
						Entity.GeneralLuboilCapacity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.GeneralLuboilCapacity);
				}
			}
		}
		/// <summary>
		/// Decimal, unlike the Single distance properties above, so equality here follows the
		/// scale-insensitive Decimal rule.
		/// </summary>
		public Nullable<Decimal> DistByEngine
		{
			get { return this.Entity == null ? null : Entity.DistByEngine; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.DistByEngine.Equals(value))
					{
						Entity.DistByEngine = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.DistByEngine);
				}
			}
		}
		/// <summary>
		/// The only Double property. Double.Equals also treats NaN as equal to NaN, so a second NaN
		/// assignment stores nothing and skips AddConditionalIsDirty.
		/// </summary>
		public Nullable<Double> VesMinDrft
		{
			get { return this.Entity == null ? null : Entity.VesMinDrft; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.VesMinDrft.Equals(value))
					{
						Entity.VesMinDrft = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.VesMinDrft);
				}
			}
		}
		/// <summary>
		/// Stored independently of MCRRevolution; changing one neither updates nor notifies the
		/// other.
		/// </summary>
		public Nullable<Decimal> MCR
		{
			get { return this.Entity == null ? null : Entity.MCR; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.MCR.Equals(value))
					{
						Entity.MCR = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.MCR);
				}
			}
		}
		public Nullable<Decimal> MCRRevolution
		{
			get { return this.Entity == null ? null : Entity.MCRRevolution; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.MCRRevolution.Equals(value))
					{
						Entity.MCRRevolution = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.MCRRevolution);
				}
			}
		}
		public Nullable<Decimal> NCR
		{
			get { return this.Entity == null ? null : Entity.NCR; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.NCR.Equals(value))
					{
						Entity.NCR = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.NCR);
				}
			}
		}
		public Nullable<Decimal> NCRRevolution
		{
			get { return this.Entity == null ? null : Entity.NCRRevolution; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.NCRRevolution.Equals(value))
					{
						Entity.NCRRevolution = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.NCRRevolution);
				}
			}
		}
		/// <summary>
		/// Null means no value to the entity as well; the getter cannot tell this apart from a
		/// detached wrapper.
		/// </summary>
		public Nullable<Decimal> ElectricalLoad
		{
			get { return this.Entity == null ? null : Entity.ElectricalLoad; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.ElectricalLoad.Equals(value))
					{
						Entity.ElectricalLoad = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ElectricalLoad);
				}
			}
		}
		/// <summary>
		/// Nullable&lt;Single&gt; like the distance properties. No conversion happens between this
		/// value and any date property.
		/// </summary>
		public Nullable<Single> TotalTimeSailedD
		{
			get { return this.Entity == null ? null : Entity.TotalTimeSailedD; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.TotalTimeSailedD.Equals(value))
					{
						Entity.TotalTimeSailedD = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.TotalTimeSailedD);
				}
			}
		}
		public Nullable<Single> FoSulphur
		{
			get { return this.Entity == null ? null : Entity.FoSulphur; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.FoSulphur.Equals(value))
					{
						Entity.FoSulphur = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.FoSulphur);
				}
			}
		}
		public Nullable<Single> GoSulphur
		{
			get { return this.Entity == null ? null : Entity.GoSulphur; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.GoSulphur.Equals(value))
					{
						Entity.GoSulphur = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.GoSulphur);
				}
			}
		}
		public Nullable<Single> DoSulphur
		{
			get { return this.Entity == null ? null : Entity.DoSulphur; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.DoSulphur.Equals(value))
					{
						Entity.DoSulphur = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.DoSulphur);
				}
			}
		}
		public Nullable<Single> LsfoSulphur
		{
			get { return this.Entity == null ? null : Entity.LsfoSulphur; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.LsfoSulphur.Equals(value))
					{
						Entity.LsfoSulphur = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.LsfoSulphur);
				}
			}
		}
		/// <summary>
		/// FwdDraft, AftDraft and MidDraft are stored separately, so setting the first two does not
		/// compute or refresh MidDraft.
		/// </summary>
		public Nullable<Single> FwdDraft
		{
			get { return this.Entity == null ? null : Entity.FwdDraft; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.FwdDraft.Equals(value))
					{
						Entity.FwdDraft = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.FwdDraft);
				}
			}
		}
		public Nullable<Single> AftDraft
		{
			get { return this.Entity == null ? null : Entity.AftDraft; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.AftDraft.Equals(value))
					{
						Entity.AftDraft = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.AftDraft);
				}
			}
		}
		public Nullable<Single> MidDraft
		{
			get { return this.Entity == null ? null : Entity.MidDraft; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.MidDraft.Equals(value))
					{
						Entity.MidDraft = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.MidDraft);
				}
			}
		}
		/// <summary>
		/// The Kind rule from SpaDate applies here too, since equality compares ticks only.
		/// </summary>
		public Nullable<DateTime> EtaDate
		{
			get { return this.Entity == null ? null : Entity.EtaDate; }
			set
			{
				if (this.Entity != null)
				{
					if (!this.Entity.EtaDate.Equals(value))
					{
						Entity.EtaDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.EtaDate);
				}
			}
		}
		public Nullable<Decimal> RobSewageGreyWater
		{
			get { return this.Entity == null ? null : Entity.RobSewageGreyWater; }
			set
			{
				if (this.Entity != null)
				{
					// Runs before the comparison and receives the value by ref, so an
					// implementation can replace it. The replaced value is what gets compared,
					// stored and notified. Without an implementation the raw value is used.
					OnRobSewageGreyWaterChanging(ref value);
					if (!this.Entity.RobSewageGreyWater.Equals(value))
					{
						Entity.RobSewageGreyWater = value;
						AddConditionalIsDirty();
						// Runs after the store and AddConditionalIsDirty but before the
						// notification, so it sees the new entity value. It is skipped when the
						// values are equal.
						OnRobSewageGreyWaterChanged();
					}
					RaisePropertyChanged(() => this.RobSewageGreyWater);
				}
			}
		}
		public Nullable<Single> SewageCapacityGreyWater
		{
			get { return this.Entity == null ? null : Entity.SewageCapacityGreyWater; }
			set
			{
				if (this.Entity != null)
				{
					// If an implementation turns 5 into null while the entity already holds null,
					// nothing is stored and OnSewageCapacityGreyWaterChanged is skipped, but the
					// notification below still fires.
					OnSewageCapacityGreyWaterChanging(ref value);
					if (!this.Entity.SewageCapacityGreyWater.Equals(value))
					{
						Entity.SewageCapacityGreyWater = value;
						AddConditionalIsDirty();
						OnSewageCapacityGreyWaterChanged();
					}
					// This notification follows any Changed hook, so listeners see any further
					// changes that hook made.
					RaisePropertyChanged(() => this.SewageCapacityGreyWater);
				}
			}
		}
		#endregion
		/// <summary>
		/// These partial declarations have no bodies here. A void partial method without an
		/// implementation is legal, and calls to it are dropped together with their argument
		/// evaluation.
		/// </summary>
		partial void OnRobSewageGreyWaterChanging(ref Nullable<Decimal> value);
		partial void OnRobSewageGreyWaterChanged();
		/// <summary>
		/// The ref parameter matches the property type Nullable&lt;Single&gt;, so any
		/// implementation must keep exactly this signature.
		/// </summary>
		partial void OnSewageCapacityGreyWaterChanging(ref Nullable<Single> value);
		partial void OnSewageCapacityGreyWaterChanged();
	}
}
