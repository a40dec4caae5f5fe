/*
 * Wraps a sea-passage charter detail entity for data binding. Each entity-backed property reads
 * straight from the wrapped record and writes back to it, calling AddConditionalIsDirty only when
 * the stored value actually changes and raising PropertyChanged on each accepted assignment. Two
 * values live only in the view model, DistanceToGo and OfficeVoyage, and OnInitialised fills both
 * from the entity fields as they stand at that moment. The entity therefore has to be attached
 * before OnInitialised runs, or both results come out null. TotalDistanceWrap is a computed,
 * read-only view of TotalDistance.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	using System;
	using System.Linq.Expressions;
	using EvraTo.Contracts.Custom.VoyageReporting;
	using EvraTo.Framework.Common.ViewModel;

    public partial class SeaPassageCharterDetailViewModel : BaseEntityWrapper<SeaPassageCharterDetail>
	{
        #region Normals
		#region EstimatedDistance
		/// <summary>
		/// Each property below follows the same pattern: reads pass through to the wrapped entity
		/// and give null when no entity is attached; writes are ignored without an entity.
		/// </summary>
		public float? EstimatedDistance
		{
			get { return Entity?.EstimatedDistance; }
			set
			{
				// With no entity the setter returns without raising PropertyChanged, so nothing
				// tells the view that the assignment was dropped. Every entity-backed setter in
				// this class behaves the same way.
				if (Entity != null)
				{
					// Object.Equals on the boxed nullable values compares by value, so assigning
					// the value already held does not flag unsaved changes.
					if (!Equals(Entity.EstimatedDistance, value))
					{
						// Boxed float equality treats NaN as equal to NaN. Assigning NaN over a
						// stored NaN therefore counts as no change and does not mark the record
						// dirty, although NaN == NaN is false for plain floats.
						Entity.EstimatedDistance = value;
						// Dirty marking happens only on a real change, while the change
						// notification below is raised on every assignment so bindings re-read the
						// value even when it is unchanged.
						AddConditionalIsDirty();
					}
					// The lambda form names the property through an expression rather than a
					// string literal, so renaming the property keeps the notification name in step
					// at compile time.
					RaisePropertyChanged(() => EstimatedDistance);
				}
			}
		}
		#endregion
		#region TotalDistance

		public float? TotalDistance
		{
			get { return Entity?.TotalDistance; }
			set
			{
				if (Entity != null)
				{
					// Null compared with null counts as equal, so clearing an already empty
					// distance marks nothing dirty. Writing 0 over null is a change, because a
					// boxed 0f is not equal to null, so the record becomes dirty.
					if (!Equals(Entity.TotalDistance, value))
					{
						Entity.TotalDistance = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TotalDistance);
				}
			}
		}
		#endregion

		#region TotalRevolution

		public float? TotalRevolution
		{
			get { return Entity?.TotalRevolution; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.TotalRevolution, value))
					{
						// The value is stored exactly as given. Nothing here checks its range or
						// sign, so a negative or zero revolution count passes straight through to
						// the entity.
						Entity.TotalRevolution = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TotalRevolution);
				}
			}
		}
		#endregion
		#region EstimatedLoadedFoPerDay
		/// <summary>
		/// The loaded and ballast estimates are separate entity fields. Setting one never touches
		/// its counterpart, so a consumer that wants both must set each one itself.
		/// </summary>
		public float? EstimatedLoadedFoPerDay
		{
			get { return Entity?.EstimatedLoadedFoPerDay; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EstimatedLoadedFoPerDay, value))
					{
						Entity.EstimatedLoadedFoPerDay = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EstimatedLoadedFoPerDay);
				}
			}
		}
		#endregion
		#region EstimatedBallastFoPerDay
		public float? EstimatedBallastFoPerDay
		{
			get { return Entity?.EstimatedBallastFoPerDay; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EstimatedBallastFoPerDay, value))
					{
						Entity.EstimatedBallastFoPerDay = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EstimatedBallastFoPerDay);
				}
			}
		}
		#endregion
		#region EstimatedLoadedLsFoPerDay
		/// <summary>
		/// The low-sulphur rate is stored apart from the plain fuel-oil rate. Nothing in this class
		/// adds or compares the two, so any total has to be worked out by the caller.
		/// </summary>
		public float? EstimatedLoadedLsFoPerDay
		{
			get { return Entity?.EstimatedLoadedLsFoPerDay; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EstimatedLoadedLsFoPerDay, value))
					{
						Entity.EstimatedLoadedLsFoPerDay = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EstimatedLoadedLsFoPerDay);
				}
			}
		}
		#endregion
		#region EstimatedBallastLsFoPerDay
		public float? EstimatedBallastLsFoPerDay
		{
			get { return Entity?.EstimatedBallastLsFoPerDay; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EstimatedBallastLsFoPerDay, value))
					{
						Entity.EstimatedBallastLsFoPerDay = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EstimatedBallastLsFoPerDay);
				}
			}
		}
		#endregion
		#region EstimatedLoadedGoPerDay
		/// <summary>
		/// Like the fuel-oil pairs, each gas-oil and diesel-oil rate below is its own field with no
		/// derived relationship between the loaded and ballast values.
		/// </summary>
		public float? EstimatedLoadedGoPerDay
		{
			get { return Entity?.EstimatedLoadedGoPerDay; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EstimatedLoadedGoPerDay, value))
					{
						Entity.EstimatedLoadedGoPerDay = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EstimatedLoadedGoPerDay);
				}
			}
		}
		#endregion
		#region EstimatedBallastGoPerDay
		public float? EstimatedBallastGoPerDay
		{
			get { return Entity?.EstimatedBallastGoPerDay; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EstimatedBallastGoPerDay, value))
					{
						Entity.EstimatedBallastGoPerDay = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EstimatedBallastGoPerDay);
				}
			}
		}
		#endregion
		#region EstimatedLoadedDoPerDay
		public float? EstimatedLoadedDoPerDay
		{
			get { return Entity?.EstimatedLoadedDoPerDay; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EstimatedLoadedDoPerDay, value))
					{
						Entity.EstimatedLoadedDoPerDay = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EstimatedLoadedDoPerDay);
				}
			}
		}
		#endregion
		#region EstimatedBallastDoPerDay
		public float? EstimatedBallastDoPerDay
		{
			get { return Entity?.EstimatedBallastDoPerDay; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EstimatedBallastDoPerDay, value))
					{
						Entity.EstimatedBallastDoPerDay = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EstimatedBallastDoPerDay);
				}
			}
		}
		#endregion
		#region EstimatedLoadedLngPerDay
		/// <summary>
		/// The LNG rate and the LNG cargo rate are distinct fields. Changing
		/// EstimatedLoadedLngPerDay leaves EstimatedLoadedLngCargoPerDay untouched, and the ballast
		/// pair further down is handled the same way.
		/// </summary>
		public float? EstimatedLoadedLngPerDay
		{
			get { return Entity?.EstimatedLoadedLngPerDay; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EstimatedLoadedLngPerDay, value))
					{
						Entity.EstimatedLoadedLngPerDay = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EstimatedLoadedLngPerDay);
				}
			}
		}
		#endregion
		#region EstimatedLoadedLngCargoPerDay
		public float? EstimatedLoadedLngCargoPerDay
		{
			get { return Entity?.EstimatedLoadedLngCargoPerDay; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EstimatedLoadedLngCargoPerDay, value))
					{
						Entity.EstimatedLoadedLngCargoPerDay = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EstimatedLoadedLngCargoPerDay);
				}
			}
		}
		#endregion
		#region EstimatedBallastLngPerDay
		public float? EstimatedBallastLngPerDay
		{
			get { return Entity?.EstimatedBallastLngPerDay; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EstimatedBallastLngPerDay, value))
					{
						Entity.EstimatedBallastLngPerDay = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EstimatedBallastLngPerDay);
				}
			}
		}
		#endregion
		#region EstimatedBallastLngCargoPerDay
		public float? EstimatedBallastLngCargoPerDay
		{
			get { return Entity?.EstimatedBallastLngCargoPerDay; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EstimatedBallastLngCargoPerDay, value))
					{
						Entity.EstimatedBallastLngCargoPerDay = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EstimatedBallastLngCargoPerDay);
				}
			}
		}
		#endregion

        #region ActualFoPerDay
        /// <summary>
        /// The actual per-day figures are kept independently of the estimated ones. No property
        /// here derives one from the other or checks them against each other.
        /// </summary>
        public float? ActualFoPerDay
        {
            get { return Entity?.ActualFoPerDay; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualFoPerDay, value))
                    {
                        Entity.ActualFoPerDay = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualFoPerDay);
                }
            }
        }
        #endregion

        #region ActualLsFoPerDay
        public float? ActualLsFoPerDay
        {
            get { return Entity?.ActualLsFoPerDay; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualLsFoPerDay, value))
                    {
                        Entity.ActualLsFoPerDay = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualLsFoPerDay);
                }
            }
        }
        #endregion

        #region ActualGoPerDay
        public float? ActualGoPerDay
        {
            get { return Entity?.ActualGoPerDay; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualGoPerDay, value))
                    {
                        Entity.ActualGoPerDay = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualGoPerDay);
                }
            }
        }
        #endregion
        #region ActualDoPerDay
        public float? ActualDoPerDay
        {
            get { return Entity?.ActualDoPerDay; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualDoPerDay, value))
                    {
                        Entity.ActualDoPerDay = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualDoPerDay);
                }
            }
        }
        #endregion
        #region ActualLngPerDay
        public float? ActualLngPerDay
        {
            get { return Entity?.ActualLngPerDay; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualLngPerDay, value))
                    {
                        Entity.ActualLngPerDay = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualLngPerDay);
                }
            }
        }
        #endregion
        #region DepartureForeDraft

        /// <summary>
        /// Departure drafts are stored apart from the plain ForeDraft, AftDraft, MidDraft and
        /// MeanDraft fields. Setting a departure value does not copy it into the current-draft
        /// fields, and the reverse does not happen either.
        /// </summary>
        public float? DepartureForeDraft
        {
            get { return Entity?.DepartureForeDraft; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartureForeDraft, value))
                    {
                        Entity.DepartureForeDraft = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartureForeDraft);
                }
            }
        }
        #endregion
        #region DepartureAftDraft

        public float? DepartureAftDraft
        {
            get { return Entity?.DepartureAftDraft; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartureAftDraft, value))
                    {
                        Entity.DepartureAftDraft = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartureAftDraft);
                }
            }
        }
        #endregion
        #region DepartureMidDraft

        public float? DepartureMidDraft
        {
            get { return Entity?.DepartureMidDraft; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartureMidDraft, value))
                    {
                        Entity.DepartureMidDraft = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartureMidDraft);
                }
            }
        }
        #endregion
        #region DepartureMeanDraft

        /// <summary>
        /// The departure mean draft is stored as entered rather than computed from fore, aft and
        /// mid. For example, setting fore 8.0 and aft 9.0 leaves DepartureMeanDraft at whatever it
        /// held before.
        /// </summary>
        public float? DepartureMeanDraft
        {
            get { return Entity?.DepartureMeanDraft; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartureMeanDraft, value))
                    {
                        Entity.DepartureMeanDraft = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartureMeanDraft);
                }
            }
        }
        #endregion
        #region ForeDraft

        public float? ForeDraft
        {
            get { return Entity?.ForeDraft; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ForeDraft, value))
                    {
                        Entity.ForeDraft = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ForeDraft);
                }
            }
        }
        #endregion
        #region AftDraft

        public float? AftDraft
        {
            get { return Entity?.AftDraft; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AftDraft, value))
                    {
                        Entity.AftDraft = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AftDraft);
                }
            }
        }
        #endregion
        #region MidDraft

        public float? MidDraft
        {
            get { return Entity?.MidDraft; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MidDraft, value))
                    {
                        Entity.MidDraft = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MidDraft);
                }
            }
        }
        #endregion
        #region MeanDraft

        /// <summary>
        /// MeanDraft is likewise an independent field. Changing ForeDraft, AftDraft or MidDraft
        /// raises no notification for it and does not recalculate it.
        /// </summary>
        public float? MeanDraft
        {
            get { return Entity?.MeanDraft; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeanDraft, value))
                    {
                        Entity.MeanDraft = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeanDraft);
                }
            }
        }
        #endregion
		#region EstimatedBallastSpeed

		/// <summary>
		/// The ballast and loaded speed estimates sit beside ActualSpeed as three unrelated fields.
		/// None of them is computed from distance or time anywhere in this class.
		/// </summary>
		public float? EstimatedBallastSpeed
		{
			get { return Entity?.EstimatedBallastSpeed; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EstimatedBallastSpeed, value))
					{
						Entity.EstimatedBallastSpeed = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EstimatedBallastSpeed);
				}
			}
		}
		#endregion
		#region EstimatedLoadedSpeed
		public float? EstimatedLoadedSpeed
		{
			get { return Entity?.EstimatedLoadedSpeed; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EstimatedLoadedSpeed, value))
					{
						Entity.EstimatedLoadedSpeed = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EstimatedLoadedSpeed);
				}
			}
		}
		#endregion
		#region ActualSpeed
		public float? ActualSpeed
		{
			get { return Entity?.ActualSpeed; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ActualSpeed, value))
					{
						Entity.ActualSpeed = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ActualSpeed);
				}
			}
		}
		#endregion
		#region Rpm

		/// <summary>
		/// Rpm and the engine powers are decimal, unlike the float distances and fuel figures; a
		/// value of one type cannot be assigned to the other without an explicit conversion.
		/// </summary>
		public decimal? Rpm
		{
			get { return Entity?.Rpm; }
			set
			{
				if (Entity != null)
				{
					// Decimal equality compares by value and ignores scale. Assigning 1.00 over a
					// stored 1.0 counts as unchanged, so the entity keeps 1.0 and the record is
					// not marked dirty, even though the notification still fires.
					if (!Equals(Entity.Rpm, value))
					{
						Entity.Rpm = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Rpm);
				}
			}
		}
		#endregion
		#region MainEnginePower

		public decimal? MainEnginePower
		{
			get { return Entity?.MainEnginePower; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.MainEnginePower, value))
					{
						// The main and diesel engine powers are stored independently. Neither
						// setter updates Rpm, and Rpm does not update them.
						Entity.MainEnginePower = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MainEnginePower);
				}
			}
		}
		#endregion
		#region DieselEnginePower

		public decimal? DieselEnginePower
		{
			get { return Entity?.DieselEnginePower; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DieselEnginePower, value))
					{
						Entity.DieselEnginePower = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DieselEnginePower);
				}
			}
		}
		#endregion
        #region LastReportedEvent

        /// <summary>
        /// LastReportedEvent and LastReportedEventDate are separate entity fields and are set
        /// independently; neither setter updates the other.
        /// </summary>
        public DateTime? LastReportedEvent
        {
            get { return Entity?.LastReportedEvent; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind. Assigning the same
                    // instant as Utc over a stored Local value counts as unchanged, so the entity
                    // keeps the old Kind.
                    if (!Equals(Entity.LastReportedEvent, value))
                    {
                        Entity.LastReportedEvent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastReportedEvent);
                }
            }
        }
        #endregion

        #region LastReportedEventDate

        public DateTime? LastReportedEventDate
        {
            get { return Entity?.LastReportedEventDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastReportedEventDate, value))
                    {
                        Entity.LastReportedEventDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastReportedEventDate);
                }
            }
        }
        #endregion
        #region ActualLngCargoPerDay
        public float? ActualLngCargoPerDay
        {
            get { return Entity?.ActualLngCargoPerDay; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualLngCargoPerDay, value))
                    {
                        // The actual LNG cargo rate is separate from ActualLngPerDay. Setting one
                        // does not change the other.
                        Entity.ActualLngCargoPerDay = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualLngCargoPerDay);
                }
            }
        }
        #endregion
        #region Add Prop
        /// <summary>
        /// Backing field for DistanceToGo; it lives only in the view model and is never written to
        /// the entity.
        /// </summary>
        private float? _distanceToGo;
        /// <summary>
        /// Backing field for OfficeVoyage, built once in OnInitialised from the charter parts.
        /// </summary>
        private string _officeVoyage;

        /// <summary>
        /// Derives the ad hoc values from the entity's current fields; they are not recomputed when
        /// EstimatedDistance, TotalDistance or the Cht parts change later through their setters.
        /// </summary>
        private void OnInitialised()
        {
            // Lifted float? subtraction: if either EstimatedDistance or TotalDistance is null the
            // result is null, which the DistanceToGo getter then shows as 0. For example 1200
            // estimated and 450 sailed gives 750; no check stops a negative result when
            // TotalDistance exceeds EstimatedDistance.
            DistanceToGo = EstimatedDistance - TotalDistance;
            // The company code starts the reference and is taken as it stands, even when null or
            // blank, so the result can begin with "/" when the later parts are present.
            OfficeVoyage = ChtCompanyCode;
            // Each further part is appended with a "/" separator only when it has visible text, so
            // blank parts leave no empty segment. For example company "AB", vessel "V1", blank
            // type, number "7", voyage "3" gives "AB/V1/7/3".
            if (!string.IsNullOrWhiteSpace(ChtVessel))
            {
                // Each append goes back through the OfficeVoyage setter, and so does the first
                // assignment, so building the value raises PropertyChanged once for the company
                // code plus once for each non-blank part, up to five times in all.
                OfficeVoyage = OfficeVoyage + "/" + ChtVessel;
            }
            if (!string.IsNullOrWhiteSpace(ChtType))
            {
                // IsNullOrWhiteSpace only decides whether a part is appended; the text itself is
                // not trimmed. A vessel of " V1 " is added with its spaces, for example "AB/ V1 ".
                OfficeVoyage = OfficeVoyage + "/" + ChtType;
            }
            if (!string.IsNullOrWhiteSpace(ChtNum))
            {
                // The segment order is fixed as company, vessel, type, number, voyage. Reordering
                // these blocks changes every reference this method produces.
                OfficeVoyage = OfficeVoyage + "/" + ChtNum;
            }
            if (!string.IsNullOrWhiteSpace(ChtVoyage))
            {
                // When the entity is missing, every Cht getter returns null and no block appends
                // anything, so OfficeVoyage ends up null.
                OfficeVoyage = OfficeVoyage + "/" + ChtVoyage;
            }
        }
        #endregion


        /// <summary>
        /// AdHoc Properties
        /// </summary>
        #region DistanceToGo
        public float? DistanceToGo
        {
            get
            {
                // A null backing value is shown as 0 so bindings never display an empty distance;
                // the field itself still holds null, so Set compares against null, not 0.
                return _distanceToGo.HasValue ? _distanceToGo : 0;
            }
            // Set raises PropertyChanged only when the value actually differs; this field is not
            // part of the entity and does not mark the record dirty.
            set { Set(() => DistanceToGo, ref _distanceToGo, value); }
        }
        #endregion
        #region TotalDistanceWrap

        public float? TotalDistanceWrap
        {
            get
            {
                // Read-only display copy of TotalDistance with null shown as 0. It raises no
                // change notification of its own, so a binding to it is not refreshed when
                // TotalDistance is set.
                return TotalDistance.HasValue ? TotalDistance : 0 ;
            }
        }
        #endregion
        #endregion


        public string OfficeVoyage
        {
            // OfficeVoyage is only the stored result of OnInitialised or of the last outside
            // assignment. It is never rebuilt from the Cht properties when they are read or
            // written.
            get { return _officeVoyage; }
            set
            {
                // The setter has no equality check, so it notifies even when the value is
                // unchanged. It also neither writes to the entity nor marks the record dirty, so
                // an edit made here is not persisted through the entity.
                _officeVoyage = value;
                RaisePropertyChanged(() => OfficeVoyage);
            }
        }

        public string ChtNum
        {
            // The explicit null test returns the same result as the null-conditional form used by
            // the numeric getters, because default(string) is null.
            get { return Entity == null ? default(string) : Entity.ChtNum; }
            set
            {
                if (Entity != null)
                {
                    // String equality here is ordinal and case-sensitive. Replacing "ab" with "AB"
                    // therefore marks the record dirty, and so does replacing null with an empty
                    // string, since null and "" are not equal.
                    if (!Equals(Entity.ChtNum, value))
                    {
                        Entity.ChtNum = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChtNum);
                }
            }
        }

        public string ChtType
        {
            get { return Entity == null ? default(string) : Entity.ChtType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChtType, value))
                    {
                        Entity.ChtType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChtType);
                }
            }
        }

        public string ChtVessel
        {
            // ChtVessel is the second segment of OfficeVoyage, but changing it here does not touch
            // the stored OfficeVoyage value.
            get { return Entity == null ? default(string) : Entity.ChtVessel; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChtVessel, value))
                    {
                        Entity.ChtVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChtVessel);
                }
            }
        }

        public string ChtVoyage
        {
            get { return Entity == null ? default(string) : Entity.ChtVoyage; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChtVoyage, value))
                    {
                        Entity.ChtVoyage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChtVoyage);
                }
            }
        }

        public string ChtCompanyCode
        {
            // ChtCompanyCode supplies the first segment of OfficeVoyage. Like the other Cht
            // setters, this one raises only its own notification, so the stored OfficeVoyage keeps
            // its old value.
            get { return Entity == null ? default(string) : Entity.ChtCompanyCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChtCompanyCode, value))
                    {
                        Entity.ChtCompanyCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChtCompanyCode);
                }
            }
        }
    }
}
