/*
 * Wraps a CurrentlyOnboardCrewDetail entity for data binding and exposes each of its fields as a
 * property that reads from Entity and writes back to it. Every setter follows one pattern. When
 * Entity is null it does nothing. Otherwise it writes the value, calls AddConditionalIsDirty only
 * if the value differs, and then raises PropertyChanged whether or not anything changed. CrewName
 * is the only property kept outside the entity, and SetCrewName derives it from Surname, FirstName
 * and MiddleName. Cleanup drops the two callback delegates before handing off to the base cleanup.
 */
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CurrentlyOnboardCrewDetailViewModel : BaseEntityWrapper<CurrentlyOnboardCrewDetail>
    {
		/// <summary>
		/// These are public delegate fields, not events, so any holder can replace or invoke them
		/// directly; Cleanup sets both back to null.
		/// </summary>
		public Action OnCheckChanged;
		public Action OnSelect;

		private bool _isChecked = false;

		/// <summary>
		/// With no Entity the getter yields null and the setter is ignored, so a value assigned
		/// before an entity exists is lost rather than stored.
		/// </summary>
		public string CrewId
		{
			get { return Entity?.CrewId; }
			set
			{
				if (Entity != null)
				{
					// Static object.Equals compares string contents and treats two nulls as equal,
					// so assigning the same text again leaves the dirty state untouched while the
					// notification below still fires.
					if (!Equals(Entity.CrewId, value))
					{
						Entity.CrewId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrewId);
				}
			}
		}

		public string CrewIdTemp
		{
			get { return Entity?.CrewIdTemp; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CrewIdTemp, value))
					{
						Entity.CrewIdTemp = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrewIdTemp);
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

		public string WrkId
		{
			get { return Entity?.WrkId; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.WrkId, value))
					{
						Entity.WrkId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => WrkId);
				}
			}
		}

		public string PcnNumber
		{
			get { return Entity?.PcnNumber; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PcnNumber, value))
					{
						Entity.PcnNumber = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => PcnNumber);
				}
			}
		}

		public string FirstName
		{
			get { return Entity?.FirstName; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.FirstName, value))
					{
						Entity.FirstName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FirstName);
				}
			}
		}

		public string MiddleName
		{
			get { return Entity?.MiddleName; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.MiddleName, value))
					{
						Entity.MiddleName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MiddleName);
				}
			}
		}

		public string Surname
		{
			get { return Entity?.Surname; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Surname, value))
					{
						Entity.Surname = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => Surname);
				}
			}
		}

		public string DepartmentName
		{
			get { return Entity?.DepartmentName; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DepartmentName, value))
					{
						Entity.DepartmentName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DepartmentName);
				}
			}
		}

		public string DepartmentShortCode
		{
			get { return Entity?.DepartmentShortCode; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DepartmentShortCode, value))
					{
						Entity.DepartmentShortCode = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DepartmentShortCode);
				}
			}
		}

		public string RankDescription
		{
			get { return Entity?.RankDescription; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.RankDescription, value))
					{
						Entity.RankDescription = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => RankDescription);
				}
			}
		}

		public string RankShortCode
		{
			get { return Entity?.RankShortCode; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.RankShortCode, value))
					{
						Entity.RankShortCode = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => RankShortCode);
				}
			}
		}

		/// <summary>
		/// The nullable dates are boxed and compared with DateTime.Equals, which looks only at
		/// ticks, so two nulls count as equal. A Utc and a Local value with the same ticks also
		/// count as equal, so no dirty mark is added and the entity keeps its old Kind.
		/// </summary>
		public DateTime? StartDate
		{
			get => Entity?.StartDate;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.StartDate, value))
					{
						Entity.StartDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => StartDate);
				}
			}
		}

		public DateTime? EndDate
		{
			get => Entity?.EndDate;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EndDate, value))
					{
						Entity.EndDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => EndDate);
				}
			}
		}

		public string Port
		{
			get { return Entity?.Port; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Port, value))
					{
						Entity.Port = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => Port);
				}
			}
		}

		/// <summary>
		/// Score is a plain int on the wrapper, so with no Entity the getter reports 0 rather than
		/// null. Callers cannot tell a zero score from a missing entity.
		/// </summary>
		public int Score
		{
			get { return Entity?.Score ?? 0; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Score, value))
					{
						Entity.Score = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => Score);
				}
			}
		}

		public int? RankSequenceNumber
		{
			get { return Entity?.RankSequenceNumber; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.RankSequenceNumber, value))
					{
						Entity.RankSequenceNumber = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => RankSequenceNumber);
				}
			}
		}

		public string RnkId
		{
			get { return Entity?.RnkId; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.RnkId, value))
					{
						Entity.RnkId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => RnkId);
				}
			}
		}

		public string DepId
		{
			get { return Entity?.DepId; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DepId, value))
					{
						Entity.DepId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DepId);
				}
			}
		}

		/// <summary>
		/// This uses the same fallback as Score: the getter reports false when there is no entity.
		/// </summary>
		public bool IsUnsyncEmailUseForLogin
		{
			get { return (Entity?.IsUnsyncEmailUseForLogin) ?? false; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsUnsyncEmailUseForLogin, value))
					{
						Entity.IsUnsyncEmailUseForLogin = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsUnsyncEmailUseForLogin);
				}
			}
		}

		public string UnsyncEmailAddress
		{
			get { return Entity?.UnsyncEmailAddress; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.UnsyncEmailAddress, value))
					{
						Entity.UnsyncEmailAddress = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => UnsyncEmailAddress);
				}
			}
		}

		public string SyncSetId
		{
			get { return Entity?.SyncSetId; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.SyncSetId, value))
					{
						Entity.SyncSetId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SyncSetId);
				}
			}
		}

		public string SyncSvlId
		{
			get { return Entity?.SyncSvlId; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.SyncSvlId, value))
					{
						Entity.SyncSvlId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SyncSvlId);
				}
			}
		}
		private bool _isPcnNumberChanged;
		private bool _isNameChanged;
		private bool _isRankChanged;

		private string _crewName;

		private bool _isEnabled;

		/// <summary>
		/// The base receives a new, empty CurrentlyOnboardCrewDetail rather than null, and
		/// isStartMarkingDirty is passed straight through. OnInitialised runs only after the base
		/// constructor has finished.
		/// </summary>
		public CurrentlyOnboardCrewDetailViewModel(INavigationContext context,
		   bool isStartMarkingDirty) : base(new CurrentlyOnboardCrewDetail(), context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		}


		/// <summary>
		/// Builds "Surname, FirstName MiddleName" and skips blank parts along with their
		/// separators. For example, Smith/John/Paul gives "Smith, John Paul", a blank surname with
		/// John/Paul gives "John Paul", and only Surname "Smith" gives "Smith". When all three are
		/// blank the result is Surname as it was, which may be null or whitespace. Each of the
		/// three assignments goes through the CrewName setter, so listeners see three
		/// PropertyChanged notifications per call.
		/// </summary>
		private void SetCrewName()
		{
			CrewName = Surname;
			CrewName = !string.IsNullOrWhiteSpace(CrewName) && !string.IsNullOrWhiteSpace(FirstName)
				? CrewName + ", " + FirstName
				: !string.IsNullOrWhiteSpace(FirstName)
					? FirstName
					: CrewName;
			CrewName = !string.IsNullOrWhiteSpace(CrewName) && !string.IsNullOrWhiteSpace(MiddleName)
				? CrewName + " " + MiddleName
				: !string.IsNullOrWhiteSpace(MiddleName)
					? MiddleName
					: CrewName;

		}

		/// <summary>
		/// The delegates are cleared before base.Cleanup so this object no longer holds references
		/// to subscribers' handlers; the null checks only skip assignments that would change
		/// nothing.
		/// </summary>
		public override void Cleanup()
        {
			if (OnCheckChanged != null)
            {
				OnCheckChanged = null;
            }
			if (OnSelect != null)
			{
				OnSelect = null;
			}
			base.Cleanup();
		}


        /// <summary>
        /// Unlike the entity-backed properties, this value lives in a private field. It is not
        /// compared against the old value and never calls AddConditionalIsDirty, so setting it
        /// notifies listeners but does not mark the wrapper dirty.
        /// </summary>
        public string CrewName
        {
            get { return _crewName; }
            set
            {
                _crewName = value;
                RaisePropertyChanged(() => CrewName);
            }
        }
	}
}
