/*
 * Wraps the general identity and classification data of a vessel planning record for binding,
 * mostly as strings, with EEDI as a nullable decimal. Every wrapped property follows one pattern.
 * It ignores writes while Entity is null and lets the Changing hook adjust the value. It stores
 * the value and marks the wrapper dirty only on a real change, fires the Changed hook, then raises
 * PropertyChanged. It also offers a display copy of CurrentClassNotation cut to 45 characters plus
 * "...", which OnInitialised derives during construction. All three constructors call
 * OnInitialised, and only the dirty-marking one calls OnCreated first.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModel.Seemp
{
	public partial class SeempPlanningVesselGeneralDetailsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselGeneralDetails>
	{
		#region Private variables.
		/// <summary>
		/// Backing field of the display-only truncated notation; it stays null until OnInitialised
		/// finds a non-blank notation.
		/// </summary>
		private string _currentClassNotationTruncated;
		#endregion


		#region Wrapped properties.
		/// <summary>
		/// A null entity reads as null and ignores writes. object.Equals on strings is ordinal and
		/// case-sensitive, so changing "abc" to "ABC" counts as a change and marks the wrapper
		/// dirty. Writing the same text again only raises PropertyChanged.
		/// </summary>
		public  System.String VesselId
		{
			get { return Entity == null ? default(  System.String ) : Entity.VesselId; }

			set
			{
				if (Entity != null)
				{
					OnVesselIdChanging(ref value);
					if (!object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
						OnVesselIdChanged();
					}	
					RaisePropertyChanged(() => VesselId);
				}
			}
		}

		public  System.String VesselName
		{
			get { return Entity == null ? default(  System.String ) : Entity.VesselName; }

			set
			{
				if (Entity != null)
				{
					OnVesselNameChanging(ref value);
					if (!object.Equals(Entity.VesselName, value))
					{
						Entity.VesselName = value;
						AddConditionalIsDirty();
						OnVesselNameChanged();
					}	
					RaisePropertyChanged(() => VesselName);
				}
			}
		}

		public  System.String VesselType
		{
			get { return Entity == null ? default(  System.String ) : Entity.VesselType; }

			set
			{
				if (Entity != null)
				{
					OnVesselTypeChanging(ref value);
					if (!object.Equals(Entity.VesselType, value))
					{
						Entity.VesselType = value;
						AddConditionalIsDirty();
						OnVesselTypeChanged();
					}	
					RaisePropertyChanged(() => VesselType);
				}
			}
		}

		public  System.String IMONumber
		{
			get { return Entity == null ? default(  System.String ) : Entity.IMONumber; }

			set
			{
				if (Entity != null)
				{
					OnIMONumberChanging(ref value);
					if (!object.Equals(Entity.IMONumber, value))
					{
						Entity.IMONumber = value;
						AddConditionalIsDirty();
						OnIMONumberChanged();
					}	
					RaisePropertyChanged(() => IMONumber);
				}
			}
		}

		public  System.String OfficialNumber
		{
			get { return Entity == null ? default(  System.String ) : Entity.OfficialNumber; }

			set
			{
				if (Entity != null)
				{
					OnOfficialNumberChanging(ref value);
					if (!object.Equals(Entity.OfficialNumber, value))
					{
						Entity.OfficialNumber = value;
						AddConditionalIsDirty();
						OnOfficialNumberChanged();
					}	
					RaisePropertyChanged(() => OfficialNumber);
				}
			}
		}

		public  System.String CallSign
		{
			get { return Entity == null ? default(  System.String ) : Entity.CallSign; }

			set
			{
				if (Entity != null)
				{
					OnCallSignChanging(ref value);
					if (!object.Equals(Entity.CallSign, value))
					{
						Entity.CallSign = value;
						AddConditionalIsDirty();
						OnCallSignChanged();
					}	
					RaisePropertyChanged(() => CallSign);
				}
			}
		}

		public  System.String Flag
		{
			get { return Entity == null ? default(  System.String ) : Entity.Flag; }

			set
			{
				if (Entity != null)
				{
					OnFlagChanging(ref value);
					if (!object.Equals(Entity.Flag, value))
					{
						Entity.Flag = value;
						AddConditionalIsDirty();
						OnFlagChanged();
					}	
					RaisePropertyChanged(() => Flag);
				}
			}
		}

		public  System.String PortOfRegistry
		{
			get { return Entity == null ? default(  System.String ) : Entity.PortOfRegistry; }

			set
			{
				if (Entity != null)
				{
					OnPortOfRegistryChanging(ref value);
					if (!object.Equals(Entity.PortOfRegistry, value))
					{
						Entity.PortOfRegistry = value;
						AddConditionalIsDirty();
						OnPortOfRegistryChanged();
					}	
					RaisePropertyChanged(() => PortOfRegistry);
				}
			}
		}

		public  System.String YearBuilt
		{
			get { return Entity == null ? default(  System.String ) : Entity.YearBuilt; }

			set
			{
				if (Entity != null)
				{
					OnYearBuiltChanging(ref value);
					if (!object.Equals(Entity.YearBuilt, value))
					{
						Entity.YearBuilt = value;
						AddConditionalIsDirty();
						OnYearBuiltChanged();
					}	
					RaisePropertyChanged(() => YearBuilt);
				}
			}
		}

		public  System.String YearBuiltAt
		{
			get { return Entity == null ? default(  System.String ) : Entity.YearBuiltAt; }

			set
			{
				if (Entity != null)
				{
					OnYearBuiltAtChanging(ref value);
					if (!object.Equals(Entity.YearBuiltAt, value))
					{
						Entity.YearBuiltAt = value;
						AddConditionalIsDirty();
						OnYearBuiltAtChanged();
					}	
					RaisePropertyChanged(() => YearBuiltAt);
				}
			}
		}

		public  System.String CurrentClassSociety
		{
			get { return Entity == null ? default(  System.String ) : Entity.CurrentClassSociety; }

			set
			{
				if (Entity != null)
				{
					OnCurrentClassSocietyChanging(ref value);
					if (!object.Equals(Entity.CurrentClassSociety, value))
					{
						Entity.CurrentClassSociety = value;
						AddConditionalIsDirty();
						OnCurrentClassSocietyChanged();
					}	
					RaisePropertyChanged(() => CurrentClassSociety);
				}
			}
		}

		public  System.String CurrentClassNumber
		{
			get { return Entity == null ? default(  System.String ) : Entity.CurrentClassNumber; }

			set
			{
				if (Entity != null)
				{
					OnCurrentClassNumberChanging(ref value);
					if (!object.Equals(Entity.CurrentClassNumber, value))
					{
						Entity.CurrentClassNumber = value;
						AddConditionalIsDirty();
						OnCurrentClassNumberChanged();
					}	
					RaisePropertyChanged(() => CurrentClassNumber);
				}
			}
		}

		/// <summary>
		/// Only OnInitialised derives the truncated copy, and it runs from the constructors. A
		/// notation changed through this setter is therefore not re-truncated by the setter's own
		/// code.
		/// </summary>
		public  System.String CurrentClassNotation
		{
			get { return Entity == null ? default(  System.String ) : Entity.CurrentClassNotation; }

			set
			{
				if (Entity != null)
				{
					OnCurrentClassNotationChanging(ref value);
					if (!object.Equals(Entity.CurrentClassNotation, value))
					{
						Entity.CurrentClassNotation = value;
						AddConditionalIsDirty();
						OnCurrentClassNotationChanged();
					}	
					RaisePropertyChanged(() => CurrentClassNotation);
				}
			}
		}

		/// <summary>
		/// The only non-string wrapped value. It is compared by numeric value, so 3.10 and 3.1 are
		/// equal and do not mark the wrapper dirty.
		/// </summary>
		public  System.Decimal? EEDI
		{
			get { return Entity == null ? default(  System.Decimal? ) : Entity.EEDI; }

			set
			{
				if (Entity != null)
				{
					OnEEDIChanging(ref value);
					if (!object.Equals(Entity.EEDI, value))
					{
						Entity.EEDI = value;
						AddConditionalIsDirty();
						OnEEDIChanged();
					}	
					RaisePropertyChanged(() => EEDI);
				}
			}
		}

		public  System.String IceClass
		{
			get { return Entity == null ? default(  System.String ) : Entity.IceClass; }

			set
			{
				if (Entity != null)
				{
					OnIceClassChanging(ref value);
					if (!object.Equals(Entity.IceClass, value))
					{
						Entity.IceClass = value;
						AddConditionalIsDirty();
						OnIceClassChanged();
					}	
					RaisePropertyChanged(() => IceClass);
				}
			}
		}
		#endregion
		
		
		#region View Only properties.
		/// <summary>
		/// Held in the wrapper rather than the entity, so setting it does not call
		/// AddConditionalIsDirty.
		/// </summary>
		public string CurrentClassNotationTruncated
		{
			get { return this._currentClassNotationTruncated; }

			set { Set(() => CurrentClassNotationTruncated, ref _currentClassNotationTruncated, value); }
		}
		#endregion


		#region Constructors
		/// <summary>
		/// Runs OnCreated before OnInitialised, so anything OnCreated sets on the entity is visible
		/// when the truncated notation is derived.
		/// </summary>
		public SeempPlanningVesselGeneralDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselGeneralDetails(), context, true, isStartMarkingDirty, true)
		{
            OnCreated();
			OnInitialised();
		}
		#endregion


		#region Initialization
		/// <summary>
		/// The truncated copy is refreshed only when CurrentClassNotation holds a non-blank
		/// value.
		/// </summary>
		private void OnInitialised()
		{
			// Reads through the property, not the entity, so a null Entity reads as a null
			// notation and skips truncation instead of failing. The blank check also keeps
			// StringTruncate from receiving null. A 50-character notation becomes its first 45
			// characters plus "...", 48 in all; a 45-character notation is kept whole.
			if (!string.IsNullOrWhiteSpace(CurrentClassNotation))
			{
				_currentClassNotationTruncated = StringTruncate(CurrentClassNotation, 45);
				// The field is written directly, so the notification is raised here by hand, even
				// when the truncated text equals the previous one.
				RaisePropertyChanged(() => CurrentClassNotationTruncated);
			}
		}
		#endregion


		/// <summary>
		/// Length and Substring count UTF-16 chars. A string of at most maxChar chars is returned
		/// unchanged; a longer one yields maxChar chars plus three periods, up to maxChar + 3 in
		/// all. s must not be null, and a negative maxChar makes Substring throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public string StringTruncate(string s, int maxChar)
		{
			return s.Length <= maxChar ? s : s.Substring(0, maxChar) + "...";
		}
		/// <summary>
		/// Changing hooks get the value by ref and run before the comparison; Changed hooks run
		/// only after a real change. Calls to any hook without an implementation are removed by the
		/// compiler.
		/// </summary>
		partial void OnVesselIdChanging(ref System.String value);
		partial void OnVesselIdChanged();
		partial void OnVesselNameChanging(ref System.String value);
		partial void OnVesselNameChanged();
		partial void OnVesselTypeChanging(ref System.String value);
		partial void OnVesselTypeChanged();
		partial void OnIMONumberChanging(ref System.String value);
		partial void OnIMONumberChanged();
		partial void OnOfficialNumberChanging(ref System.String value);
		partial void OnOfficialNumberChanged();
		partial void OnCallSignChanging(ref System.String value);
		partial void OnCallSignChanged();
		partial void OnFlagChanging(ref System.String value);
		partial void OnFlagChanged();
		partial void OnPortOfRegistryChanging(ref System.String value);
		partial void OnPortOfRegistryChanged();
		partial void OnYearBuiltChanging(ref System.String value);
		partial void OnYearBuiltChanged();
		partial void OnYearBuiltAtChanging(ref System.String value);
		partial void OnYearBuiltAtChanged();
		partial void OnCurrentClassSocietyChanging(ref System.String value);
		partial void OnCurrentClassSocietyChanged();
		partial void OnCurrentClassNumberChanging(ref System.String value);
		partial void OnCurrentClassNumberChanged();
		partial void OnCurrentClassNotationChanging(ref System.String value);
		partial void OnCurrentClassNotationChanged();
		partial void OnEEDIChanging(ref System.Decimal? value);
		partial void OnEEDIChanged();
		partial void OnIceClassChanging(ref System.String value);
		partial void OnIceClassChanged();

		/// <summary>
		/// Used by the parent wrapper for an existing general-details entity. It passes only entity
		/// and context to the base, then derives the truncated notation from the stored value.
		/// </summary>
		public SeempPlanningVesselGeneralDetailsViewModel(EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselGeneralDetails entity, INavigationContext context)
			: base(entity, context)
		{
			OnInitialised();
		}

		/// <summary>
		/// Used by the parent when the general details are missing; it wraps a new entity.
		/// OnInitialised still runs, but it changes nothing unless that new entity already has a
		/// non-blank notation.
		/// </summary>
		public SeempPlanningVesselGeneralDetailsViewModel(INavigationContext context)
			: base(new EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselGeneralDetails(), context, true)
		{
			OnInitialised();
		}
	}
}
