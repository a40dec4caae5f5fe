using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps a CharterDetailLookup for binding. Besides the entity fields it exposes
	/// AppendedCharterNumber, a display string built once when the view model is constructed.
	/// </summary>
	public class CharterDetailLookupViewModel : Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.VoyageReporting.CharterDetailLookup>	{
		/// <summary>
		/// Written only through AppendedCharterNumber. It stays null when the parameterless
		/// constructor is used.
		/// </summary>
		private string _apppendedCharterNumber;
		
		/// <summary>
		/// Every setter here follows the same rules. With no Entity the value is dropped and no
		/// notification fires. An equal value leaves the dirty state alone but still raises
		/// PropertyChanged.
		/// </summary>
		public string CharterId
		{
			get { return Entity?.CharterId; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.CharterId, value))
                    {
						Entity.CharterId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CharterId);
				}
			}
		}
		
		public string CoyId
		{
			get { return Entity?.CoyId; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.CoyId, value))
                    {
						Entity.CoyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CoyId);
				}
			}
		}
		
		public string VesId
		{
			get { return Entity?.VesId; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.VesId, value))
                    {
						Entity.VesId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesId);
				}
			}
		}
		
		public string CharterNumber
		{
			get { return Entity?.CharterNumber; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.CharterNumber, value))
                    {
						Entity.CharterNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CharterNumber);
				}
			}
		}
		
		public string CharterName
		{
			get { return Entity?.CharterName; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.CharterName, value))
                    {
						Entity.CharterName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CharterName);
				}
			}
		}
		
		public string CharterType
		{
			get { return Entity?.CharterType; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.CharterType, value))
                    {
						Entity.CharterType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CharterType);
				}
			}
		}
		
		/// <summary>
		/// Nullable: a null voyage is left out of AppendedCharterNumber entirely, rather than shown
		/// as 0.
		/// </summary>
		public int? CharterVoyage
		{
			get { return Entity?.CharterVoyage; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.CharterVoyage, value))
                    {
						Entity.CharterVoyage = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CharterVoyage);
				}
			}
		}
		
		public DateTime? CharterStartDate
		{
			get { return Entity?.CharterStartDate; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.CharterStartDate, value))
                    {
						Entity.CharterStartDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CharterStartDate);
				}
			}
		}
		
		public DateTime? CharterEndDate
		{
			get { return Entity?.CharterEndDate; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.CharterEndDate, value))
                    {
						Entity.CharterEndDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CharterEndDate);
				}
			}
		}
		
		public string StartPort
		{
			get { return Entity?.StartPort; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.StartPort, value))
                    {
						Entity.StartPort = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StartPort);
				}
			}
		}
		
		public string EndPort
		{
			get { return Entity?.EndPort; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.EndPort, value))
                    {
						Entity.EndPort = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EndPort);
				}
			}
		}
		
		public DateTime? CpDate
		{
			get { return Entity?.CpDate; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.CpDate, value))
                    {
						Entity.CpDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CpDate);
				}
			}
		}
		
		public int? CrewCount
		{
			get { return Entity?.CrewCount; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.CrewCount, value))
                    {
						Entity.CrewCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrewCount);
				}
			}
		}
		
		public int? PassengerCount
		{
			get { return Entity?.PassengerCount; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.PassengerCount, value))
                    {
						Entity.PassengerCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PassengerCount);
				}
			}
		}
		
		public int? SuperNumaries
		{
			get { return Entity?.SuperNumaries; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.SuperNumaries, value))
                    {
						Entity.SuperNumaries = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SuperNumaries);
				}
			}
		}
		
		public decimal? TotalDistance
		{
			get { return Entity?.TotalDistance; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.TotalDistance, value))
                    {
						Entity.TotalDistance = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TotalDistance);
				}
			}
		}
		
		public string CharterVessel
		{
			get { return Entity?.CharterVessel; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.CharterVessel, value))
                    {
						Entity.CharterVessel = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CharterVessel);
				}
			}
		}
		
		public string StartPortName
		{
			get { return Entity?.StartPortName; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.StartPortName, value))
                    {
						Entity.StartPortName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StartPortName);
				}
			}
		}
		
		public string EndPortName
		{
			get { return Entity?.EndPortName; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.EndPortName, value))
                    {
						Entity.EndPortName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EndPortName);
				}
			}
		}
		
		public string VesselName
		{
			get { return Entity?.VesselName; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.VesselName, value))
                    {
						Entity.VesselName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselName);
				}
			}
		}

		/// <summary>
		/// When this holds non-blank text it replaces the whole composed charter number. Changing
		/// it later does not rebuild AppendedCharterNumber.
		/// </summary>
		public string CharterRefNumber
		{
			get { return Entity?.CharterRefNumber; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CharterRefNumber, value))
                    {
						Entity.CharterRefNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CharterRefNumber);
				}
			}
		}

		public int? ProjectCrewCount
		{
			get { return Entity?.ProjectCrewCount; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ProjectCrewCount, value))
					{
						Entity.ProjectCrewCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ProjectCrewCount);
				}
			}
		}

		/// <summary>
		/// Shorthand for the overload below with isStartMarkingDirty set to true.
		/// </summary>
		public CharterDetailLookupViewModel(Contracts.Custom.VoyageReporting.CharterDetailLookup entity, EvraTo.Framework.Common.Services.INavigationContext context)
			: this(entity, context, true) { }

		/// <summary>
		/// Wraps an existing entity. AppendedCharterNumber is computed here, after the base
		/// constructor has attached the entity.
		/// </summary>
		public CharterDetailLookupViewModel(Contracts.Custom.VoyageReporting.CharterDetailLookup entity, EvraTo.Framework.Common.Services.INavigationContext context
			, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty,true)
		{
			OnInitialised();
		}
		public CharterDetailLookupViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
			: this(context, true) { }
		/// <summary>
		/// Starts from a new, empty CharterDetailLookup. It differs from the entity overload only
		/// in that entity and in passing true instead of false as the third base argument.
		/// </summary>
		public CharterDetailLookupViewModel(EvraTo.Framework.Common.Services.INavigationContext context
			, bool isStartMarkingDirty)
			: base(new Contracts.Custom.VoyageReporting.CharterDetailLookup(), context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		}
		/// <summary>
		/// OnInitialised is not called here, so AppendedCharterNumber stays null until it is
		/// assigned.
		/// </summary>
		public CharterDetailLookupViewModel() { }

		/// <summary>
		/// Runs once per construction. Later edits to CoyId, CharterVessel, CharterType,
		/// CharterNumber, CharterVoyage or CharterRefNumber do not refresh AppendedCharterNumber.
		/// </summary>
		private void OnInitialised()
        {
			// Whitespace-only counts as absent, so such a reference falls through to the composed
			// form.
			if (!string.IsNullOrWhiteSpace(CharterRefNumber))
			{
				AppendedCharterNumber = CharterRefNumber;
			}
			else
            {
				// Blank parts are skipped along with their slash. CoyId "C1", CharterVessel "V2",
				// blank CharterType, CharterNumber "7" and voyage 3 give "C1/V2/7/3". CoyId is
				// added unchecked: null contributes nothing, so the result then starts with "/".
				AppendedCharterNumber =(CoyId + (!string.IsNullOrWhiteSpace(CharterVessel) ? "/" + CharterVessel : "") + (!string.IsNullOrWhiteSpace(CharterType) ? "/" + CharterType : "")
					+ (!string.IsNullOrWhiteSpace(CharterNumber) ? "/" + CharterNumber : "") + (CharterVoyage.HasValue ? "/" + CharterVoyage.ToString() : ""));
			}				
        }
		/// <summary>
		/// Not stored on the entity and never marks the record dirty. MVVM Light's Set raises
		/// PropertyChanged only when the value actually differs.
		/// </summary>
		public string AppendedCharterNumber
		{
			get
			{
				return _apppendedCharterNumber;
			}
			set
			{
				
				Set(() => AppendedCharterNumber, ref _apppendedCharterNumber, value);
			}
		}
	}
}
