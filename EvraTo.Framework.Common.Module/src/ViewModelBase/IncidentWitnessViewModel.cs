/*
 * Wraps an IncidentWitness record for editing a witness or injured-party statement. Properties
 * write through to the entity, track dirtiness and notify bindings, and the save and delete
 * overrides route to VesselHazoccService. Rank and nationality pick lists are fetched
 * asynchronously, the ranks only when a vessel ID was supplied. Once loaded, the lists are matched
 * against the entity's stored Rank and Nationality identifiers to preselect items. The three
 * constructors that take a context register validation rules, in which CrewNotFound switches
 * between requiring a picked crew ID and requiring typed names. Cleanup releases the lists before
 * the base wrapper tears down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class IncidentWitnessViewModel : BaseEntityWrapper<IncidentWitness>
	{
		#region Constructor

		/// <summary>
		/// Builds a statement over a new, empty witness entry, outside any navigation context
		/// (design-time data).
		/// </summary>
		public IncidentWitnessViewModel()
			: base(new IncidentWitness(), null, true, false)
		{
		}

		/// <summary>
		/// Wraps an existing entity. The third base argument is false here, as in every constructor
		/// that receives an entity, and true wherever a fresh IncidentWitness is created. _vesselId
		/// stays null, so GetCrewRanks skips its fetch.
		/// </summary>
		public IncidentWitnessViewModel(IncidentWitness entity, INavigationContext context, bool isStartMarkingDirty = true)
			: base(entity, context, false, isStartMarkingDirty)
		{
			OnInitialised();
		}

		/// <summary>
		/// Starts a blank statement tied to a vessel, whose ID later drives the crew-rank lookup.
		/// </summary>
		public IncidentWitnessViewModel(INavigationContext context, string vesselId, bool isStartMarkingDirty = true)
			: base(new IncidentWitness(), context, true, isStartMarkingDirty)
		{
			_vesselId = vesselId;
			OnInitialised();
		}

		public IncidentWitnessViewModel(IncidentWitness entity, string vesselId, INavigationContext context, bool isStartMarkingDirty = true)
			: base(entity, context, false, isStartMarkingDirty)
		{
			_vesselId = vesselId;
			OnInitialised();
		}

		#endregion

		/// <summary>
		/// A null or whitespace value makes GetCrewRanks skip the remote call and leave CrewRanks
		/// unset.
		/// </summary>
		private string _vesselId;
		private List<Lookup> _crewRanks;
		private List<MarineLookup> _crewNationality;
		private Lookup _selectedCrewRank;
		/// <summary>
		/// Free-text rank, filled from RankName in GetCrewRanks when the stored Rank matches no
		/// loaded lookup.
		/// </summary>
		private string _crewRank;
		private MarineLookup _selectedCrewNationality;
		private string _reportTitle;
		private string _witnessStatement;
		/// <summary>
		/// Chooses which validation rules in InitialiseValidation can report an error.
		/// </summary>
		private bool _crewNotFound;
		private string _newCrewId;

		#region Properties
		/// <summary>
		/// Each entity-backed property below shares one pattern. The getter returns the type
		/// default when no entity is wrapped, and in that case the setter ignores the write.
		/// Otherwise the setter marks dirty only when Object.Equals reports a change, and it
		/// notifies even for an unchanged value.
		/// </summary>
		public String AccidentLocation
		{
			get { return this.Entity != null ? this.Entity.AccidentLocation : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.AccidentLocation, value))
					{
						this.Entity.AccidentLocation = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccidentLocation);
				}
			}
		}
		public String Address
		{
			get { return this.Entity != null ? this.Entity.Address : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Address, value))
					{
						this.Entity.Address = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Address);
				}
			}
		}
		public String BookNo
		{
			get { return this.Entity != null ? this.Entity.BookNo : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.BookNo, value))
					{
						this.Entity.BookNo = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => BookNo);
				}
			}
		}
		public String CrewNo
		{
			get { return this.Entity != null ? this.Entity.CrewNo : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.CrewNo, value))
					{
						this.Entity.CrewNo = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrewNo);
				}
			}
		}
		public String CrwId
		{
			get { return this.Entity != null ? this.Entity.CrwId : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.CrwId, value))
					{
						this.Entity.CrwId = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrwId);
				}
			}
		}
		public DateTime? Date
		{
			get { return this.Entity != null ? this.Entity.Date : default(DateTime?); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Date, value))
					{
						this.Entity.Date = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Date);
				}
			}
		}
		public String Forename
		{
			get { return this.Entity != null ? this.Entity.Forename : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Forename, value))
					{
						this.Entity.Forename = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Forename);
				}
			}
		}
		public String IcwCrwIdTp
		{
			get { return this.Entity != null ? this.Entity.IcwCrwIdTp : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.IcwCrwIdTp, value))
					{
						this.Entity.IcwCrwIdTp = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IcwCrwIdTp);
				}
			}
		}
		public Boolean? IcwDeleted
		{
			get { return this.Entity != null ? this.Entity.IcwDeleted : default(Boolean?); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.IcwDeleted, value))
					{
						this.Entity.IcwDeleted = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IcwDeleted);
				}
			}
		}
		public String IcwId
		{
			get { return this.Entity != null ? this.Entity.IcwId : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.IcwId, value))
					{
						this.Entity.IcwId = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IcwId);
				}
			}
		}
		public String ImrId
		{
			get { return this.Entity != null ? this.Entity.ImrId : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.ImrId, value))
					{
						this.Entity.ImrId = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ImrId);
				}
			}
		}
		/// <summary>
		/// Only true selects the injured-party wording in the message overrides; both null and
		/// false give the witness wording.
		/// </summary>
		public Boolean? InjPersonStatement
		{
			get { return this.Entity != null ? this.Entity.InjPersonStatement : default(Boolean?); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.InjPersonStatement, value))
					{
						this.Entity.InjPersonStatement = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InjPersonStatement);
				}
			}
		}
		public String InvComments
		{
			get { return this.Entity != null ? this.Entity.InvComments : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.InvComments, value))
					{
						this.Entity.InvComments = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InvComments);
				}
			}
		}
		public String Name
		{
			get { return this.Entity != null ? this.Entity.Name : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Name, value))
					{
						this.Entity.Name = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Name);
				}
			}
		}
		/// <summary>
		/// Identifier used to preselect SelectedCrewNationality once nationalities load; a value
		/// with no match leaves the selection null.
		/// </summary>
		public String Nationality
		{
			get { return this.Entity != null ? this.Entity.Nationality : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Nationality, value))
					{
						this.Entity.Nationality = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Nationality);
				}
			}
		}
		public String Occupation
		{
			get { return this.Entity != null ? this.Entity.Occupation : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Occupation, value))
					{
						this.Entity.Occupation = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Occupation);
				}
			}
		}
		public String OccurrenceDetails
		{
			get { return this.Entity != null ? this.Entity.OccurrenceDetails : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.OccurrenceDetails, value))
					{
						this.Entity.OccurrenceDetails = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OccurrenceDetails);
				}
			}
		}
		public String PassportNo
		{
			get { return this.Entity != null ? this.Entity.PassportNo : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.PassportNo, value))
					{
						this.Entity.PassportNo = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PassportNo);
				}
			}
		}
		/// <summary>
		/// Holds a rank identifier. It is matched against Lookup.Identifier when ranks load and is
		/// rewritten by OnSelectedRankChanged.
		/// </summary>
		public String Rank
		{
			get { return this.Entity != null ? this.Entity.Rank : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Rank, value))
					{
						this.Entity.Rank = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Rank);
				}
			}
		}
		public String RankDescription
		{
			get { return this.Entity != null ? this.Entity.RankDescription : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.RankDescription, value))
					{
						this.Entity.RankDescription = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RankDescription);
				}
			}
		}
		/// <summary>
		/// Fallback text copied into CrewRank when Rank has no match in the loaded rank list.
		/// </summary>
		public String RankName
		{
			get { return this.Entity != null ? this.Entity.RankName : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.RankName, value))
					{
						this.Entity.RankName = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RankName);
				}
			}
		}
		public String Statement
		{
			get { return this.Entity != null ? this.Entity.Statement : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Statement, value))
					{
						this.Entity.Statement = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Statement);
				}
			}
		}
		public String Surname
		{
			get { return this.Entity != null ? this.Entity.Surname : default(String); }
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Surname, value))
					{
						this.Entity.Surname = value; 
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Surname);
				}
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// The same SaveIncidentWitness call serves both creating and updating, and its response
		/// goes back to the base wrapper unchanged.
		/// </summary>
		protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<IncidentWitness>> ExecuteSave(IncidentWitness entity, CancellationToken token)
		{
			return await VMService.DataService.VesselHazoccService.SaveIncidentWitness(entity, token);
		}
		/// <summary>
		/// Reads InjPersonStatement from the wrapped Entity, not from the entity parameter, so the
		/// wording follows the view model's current flag.
		/// </summary>
		protected override string GetSuccessSaveMessage(IncidentWitness entity)
		{
			return InjPersonStatement == true ? "Injured Party Statement updated successfully." : "Witness Statement updated successfully.";
		}
		protected override string GetSuccessCreateMessage(IncidentWitness entity)
		{
			return InjPersonStatement == true ? "Injured Party Statement saved successfully." : "Witness Statement saved successfully.";
		}
		/// <summary>
		/// Soft delete: the row is flagged IcwDeleted and saved through the same call as an edit
		/// rather than removed. The flag is set on the passed entity before the call, so it stays
		/// set even if the save fails or is cancelled.
		/// </summary>
		protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<IncidentWitness>> ExecuteDelete(IncidentWitness entity, CancellationToken token)
		{
			entity.IcwDeleted = true;
			return await VMService.DataService.VesselHazoccService.SaveIncidentWitness(entity, token);
		}

		protected override string GetConfirmDeleteMessage(IncidentWitness entity)
		{
			return InjPersonStatement == true ? "Are you sure you want to delete this Statement?" : "Are you sure you want to delete this Witness Statement?";
		}

		protected override string GetSuccessDeleteMessage(IncidentWitness entity)
		{
			return InjPersonStatement == true ? "Injured Party Statement deleted successfully." : "Witness Statement deleted successfully.";
		}

		/// <summary>
		/// Runs both lookups concurrently and completes when both finish. If either throws
		/// something other than a cancellation, WhenAll rethrows it after both tasks end.
		/// </summary>
		private async Task StartAsync()
		{
			await Task.WhenAll(GetCrewRanks(), GetCrewNationality());
		}

		private async Task GetCrewRanks()
		{
			// AddIsBusy is paired with RemoveIsBusy in finally, so the busy state is released on
			// success, on cancellation and on any other exception. Only OperationCanceledException
			// is swallowed; any other exception propagates after the finally block runs.
			AddIsBusy();
			try
			{
				if (!String.IsNullOrWhiteSpace(_vesselId))
				{
					CrewRanks = await VMService.DataService.VesselServiceCoreAPI.GetVesselCrewRanksForHazOcc(_vesselId, GetCurrentCancellationToken());
				}
			}
			catch (OperationCanceledException)
			{
				// DO NOTHING
			}
			finally
			{
				RemoveIsBusy();
			}

			// Matching runs even after a skipped or cancelled fetch; with CrewRanks still null it
			// falls to the RankName branch. Example: Rank "R1" with a loaded lookup whose
			// Identifier is "R1" selects that lookup, while Rank "R9" with no match and RankName
			// "Cook" sets CrewRank to "Cook".
			if (CrewRanks != null && CrewRanks.Any(x => x.Identifier == Rank))
			{
				_selectedCrewRank = CrewRanks.FirstOrDefault(x => x.Identifier == Rank);
				RaisePropertyChanged(() => SelectedCrewRank);
			}
			else if (!String.IsNullOrWhiteSpace(RankName))
			{
				CrewRank = RankName;
			}
		}

		private async Task GetCrewNationality()
		{
			AddIsBusy();
			try
			{
				// Unlike the rank lookup, this fetch does not depend on a vessel ID and runs in
				// every case.
				CrewNationality = await VMService.DataService.CrewOnboardAPI.GetNationalities(GetCurrentCancellationToken());
			}
			catch (OperationCanceledException)
			{
				// DO NOTHING
			}
			finally
			{
				RemoveIsBusy();
			}

			// FirstOrDefault leaves SelectedCrewNationality null when no item's Identifier equals
			// Nationality.
			if (CrewNationality != null)
				SelectedCrewNationality = CrewNationality.FirstOrDefault(x => x.Identifier == Nationality);
		}
		/// <summary>
		/// Pushes the chosen lookup back into the entity's Rank, or clears Rank when nothing is
		/// selected. It then points _selectedCrewRank at the matching instance in CrewRanks, so the
		/// selection refers to a list item. It expects CrewRanks to be loaded whenever a rank is
		/// selected. RaiseCommandChanges lets command availability follow the new rank.
		/// </summary>
		private void OnSelectedRankChanged()
		{
			if (SelectedCrewRank != null)
				Rank = CrewRanks.FirstOrDefault(x => x.Identifier == _selectedCrewRank.Identifier).Identifier;
			else Rank = null;
			if (CrewRanks != null && !String.IsNullOrWhiteSpace(Rank) && CrewRanks.Any(x => x.Identifier == Rank))
			{
				_selectedCrewRank = CrewRanks.FirstOrDefault(x => x.Identifier == Rank);
				RaisePropertyChanged(() => SelectedCrewRank);
			}
			RaiseCommandChanges();
		}

		private void OnInitialised()
		{
			InitialiseValidation();
		}

		/// <summary>
		/// Each rule returns a message to display, or String.Empty when the value passes. The name
		/// rules and the NewCrewId rule are mutually exclusive. With CrewNotFound true, Surname and
		/// Forename are required and NewCrewId is not; with it false, only NewCrewId is required.
		/// Date is required in both modes.
		/// </summary>
		private void InitialiseValidation()
		{
			AddPropertyValidation(() => Date, () =>
			{
				if (!Date.HasValue) { return Messages.DateBlankMessage; }
				return String.Empty;
			});
			AddPropertyValidation(() => Surname, () =>
			{
				if (String.IsNullOrWhiteSpace(Surname) && CrewNotFound) { return "Last name cannot be blank."; }
				return String.Empty;
			});
			AddPropertyValidation(() => Forename, () =>
			{
				if (String.IsNullOrWhiteSpace(Forename) && CrewNotFound) { return "First name cannot be blank."; }
				return String.Empty;
			});
			AddPropertyValidation(() => NewCrewId, () =>
			{
				if (String.IsNullOrWhiteSpace(NewCrewId) && !CrewNotFound) { return "Crew name cannot be blank."; }
				return String.Empty;
			});
		}
		/// <summary>
		/// Empties and drops both lookup lists and clears the selections before calling
		/// base.Cleanup. Clear empties the list object itself, so any other holder of the same
		/// reference, such as a bound control, also sees it empty.
		/// </summary>
		public override void Cleanup()
		{
			if (_crewRanks != null)
			{
				_crewRanks.Clear();
				_crewRanks = null;
			}
			if (_crewNationality != null)
			{
				_crewNationality.Clear();
				_crewNationality = null;
			}
			_selectedCrewRank = null;
			_selectedCrewNationality = null;
			base.Cleanup();
		}

		#endregion


        /// <summary>
        /// The setters from here on only store and notify, with no dirty marking, because these
        /// values live on the view model and not on the entity.
        /// </summary>
        public List<Lookup> CrewRanks
        {
            get { return _crewRanks; }
            set
            {
                _crewRanks = value;
                RaisePropertyChanged(() => CrewRanks);
            }
        }

        public List<MarineLookup> CrewNationality
        {
            get { return _crewNationality; }
            set
            {
                _crewNationality = value;
                RaisePropertyChanged(() => CrewNationality);
            }
        }

        public Lookup SelectedCrewRank
        {
            get { return _selectedCrewRank; }
            set
            {
                _selectedCrewRank = value;
                RaisePropertyChanged(() => SelectedCrewRank);
            }
        }

        public string CrewRank
        {
            get { return _crewRank; }
            set
            {
                _crewRank = value;
                RaisePropertyChanged(() => CrewRank);
            }
        }

        public MarineLookup SelectedCrewNationality
        {
            get { return _selectedCrewNationality; }
            set
            {
                _selectedCrewNationality = value;
                RaisePropertyChanged(() => SelectedCrewNationality);
            }
        }

        /// <summary>
        /// Toggling this flag flips whether the name rules or the crew ID rule in
        /// InitialiseValidation can report an error.
        /// </summary>
        public bool CrewNotFound
        {
            get { return _crewNotFound; }
            set
            {
                _crewNotFound = value;
                RaisePropertyChanged(() => CrewNotFound);
            }
        }

        /// <summary>
        /// Crew ID held on the view model, separate from the entity's CrwId; it is required only
        /// while CrewNotFound is false.
        /// </summary>
        public string NewCrewId
        {
            get { return _newCrewId; }
            set
            {
                _newCrewId = value;
                RaisePropertyChanged(() => NewCrewId);
            }
        }
	}
}
