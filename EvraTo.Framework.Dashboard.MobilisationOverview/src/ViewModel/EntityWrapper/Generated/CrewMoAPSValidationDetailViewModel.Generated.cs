/*
 * Wraps a crew APS validation detail entity for binding. Its entity-backed properties read from
 * and write to the wrapped entity. When a constructor with a navigation context runs,
 * OnInitialised derives three view-only values from the entity's fields: a "Last, First" name, a
 * contract length joined with its unit, and the comma-separated error description split into a
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.EntityWrapper.Generated {

	/// <summary>
	/// The derived properties are set once, in OnInitialised. Later changes to CrewFirstName,
	/// CrewLastName, LOCLength, LOCUnit or ErrorDescription do not recompute them.
	/// </summary>
	public class CrewMoAPSValidationDetailViewModel : BaseEntityWrapper<CrewMoAPSValidationDetail> {

		#region User Interface Fields
		/// <summary>
		/// These values are held only in the view model and never written back to the entity.
		/// </summary>
		private string _crewFullName;
		private string _contractLengthMerge;
		private List<string> _errorDescriptionList;
		#endregion User Interface Fields

		#region User Interface Properties

		/// <summary>
		/// Crew Id field [for binding]
		/// </summary>
		public string CrewId
		{
			// With no entity, the getter returns the type default and the setter returns early.
			// Dirty marking runs only when the value changes, but PropertyChanged is raised on
			// every set.
			get { return Entity == null ? default(string) : Entity.CrewId; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.CrewId, value))
				{
					Entity.CrewId = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => CrewId);
			}
		}

		/// <summary>
		/// SetId field [for binding]
		/// </summary>
		public string SetId
		{
			get { return Entity == null ? default(string) : Entity.SetId; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.SetId, value))
				{
					Entity.SetId = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => SetId);
			}
		}

		/// <summary>
		/// CrewFirstName field [for binding]
		/// </summary>
		public string CrewFirstName
		{
			get { return Entity == null ? default(string) : Entity.CrewFirstName; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.CrewFirstName, value))
				{
					Entity.CrewFirstName = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => CrewFirstName);
			}
		}

		/// <summary>
		/// CrewLastName field [for binding]
		/// </summary>
		public string CrewLastName
		{
			get { return Entity == null ? default(string) : Entity.CrewLastName; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.CrewLastName, value))
				{
					Entity.CrewLastName = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => CrewLastName);
			}
		}

		/// <summary>
		/// CrewPcn field [for binding]
		/// </summary>
		public string CrewPcn
		{
			get { return Entity == null ? default(string) : Entity.CrewPcn; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.CrewPcn, value))
				{
					Entity.CrewPcn = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => CrewPcn);
			}
		}

		/// <summary>
		/// ErrorCount field [for binding]
		/// </summary>
		public int ErrorCount
		{
			get { return Entity == null ? default(int) : Entity.ErrorCount; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.ErrorCount, value))
				{
					Entity.ErrorCount = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => ErrorCount);
			}
		}

		/// <summary>
		/// ErrorDescription field [for binding]
		/// </summary>
		public string ErrorDescription
		{
			get { return Entity == null ? default(string) : Entity.ErrorDescription; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.ErrorDescription, value))
				{
					Entity.ErrorDescription = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => ErrorDescription);
			}
		}

		/// <summary>
		/// VesselName field [for binding]
		/// </summary>
		public string VesselName
		{
			get { return Entity == null ? default(string) : Entity.VesselName; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.VesselName, value))
				{
					Entity.VesselName = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => VesselName);
			}
		}

		/// <summary>
		/// RankDesc field [for binding]
		/// </summary>
		public string RankDesc
		{
			get { return Entity == null ? default(string) : Entity.RankDesc; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.RankDesc, value))
				{
					Entity.RankDesc = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => RankDesc);
			}
		}

		/// <summary>
		/// SrvStartDate field [for binding]
		/// </summary>
		public DateTime SrvStartDate
		{
			// DateTime values are compared by value, so setting the same date does not mark the
			// entity dirty.
			get { return Entity == null ? default(DateTime) : Entity.SrvStartDate; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.SrvStartDate, value))
				{
					Entity.SrvStartDate = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => SrvStartDate);
			}
		}

		/// <summary>
		/// SrvEndDate field [for binding]
		/// </summary>
		public DateTime SrvEndDate
		{
			get { return Entity == null ? default(DateTime) : Entity.SrvEndDate; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.SrvEndDate, value))
				{
					Entity.SrvEndDate = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => SrvEndDate);
			}
		}

		/// <summary>
		/// LOCLength field [for binding]
		/// </summary>
		public int LOCLength
		{
			// With no entity this reads 0, which OnInitialised turns into the contract text "0".
			get { return Entity == null ? default(int) : Entity.LOCLength; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.LOCLength, value))
				{
					Entity.LOCLength = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => LOCLength);
			}
		}

		/// <summary>
		/// LOCUnit field [for binding]
		/// </summary>
		public string LOCUnit
		{
			get { return Entity == null ? default(string) : Entity.LOCUnit; }
			set
			{
				if (ReferenceEquals(Entity, null)) return;

				if (!Equals(Entity.LOCUnit, value))
				{
					Entity.LOCUnit = value;
					this.AddConditionalIsDirty();
				}

				RaisePropertyChanged(() => LOCUnit);
			}
		}


		/// <summary>
		/// Crew Name
		/// </summary>
		public string CrewFullName
		{
			get
			{
				return _crewFullName;
			}
			set { Set(() => CrewFullName, ref _crewFullName, value); }
		}

		/// <summary>
		/// Contract length with its unit
		/// </summary>
		public string ContractLengthMerge
		{
			get
			{
				return _contractLengthMerge;
			}
			set { Set(() => ContractLengthMerge, ref _contractLengthMerge, value); }
		}

		/// <summary>
		/// Error descriptions split into single entries
		/// </summary>
		public List<string> ErrorDescriptionList
		{
			get
			{
				return _errorDescriptionList;
			}
			set { Set(() => ErrorDescriptionList, ref _errorDescriptionList, value); }
		}


		#endregion User Interface Properties

		#region Constructors

		/// <summary>
		/// The constructor method
		/// </summary>
		public CrewMoAPSValidationDetailViewModel(CrewMoAPSValidationDetail entity, INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// The constructor method
		/// </summary>
		public CrewMoAPSValidationDetailViewModel(CrewMoAPSValidationDetail entity, INavigationContext context,
			bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
			// Wraps the given entity. The third base argument is false here, whereas the
			// constructor that creates a new entity passes true.
			OnInitialised();
		}

		/// <summary>
		/// The constructor method
		/// </summary>
		public CrewMoAPSValidationDetailViewModel(INavigationContext context) : this(context, true)
		{
		}

		/// <summary>
		/// The constructor method
		/// </summary>
		public CrewMoAPSValidationDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewMoAPSValidationDetail(),
			context, true,
			isStartMarkingDirty, true)
		{
			// The new entity is empty, so OnInitialised yields an empty name, "0" for the contract
			// length and a null error list.
			OnInitialised();
		}

		/// <summary>
		/// The empty for design time support.
		/// </summary>
		public CrewMoAPSValidationDetailViewModel() : base()
		{	
		}

		/// <summary>
		/// Must run after the entity is in place, because every value it computes is read through
		/// the entity-backed getters.
		/// </summary>
		private void OnInitialised()
		{
			// For example, "Smith" and "Ann" give "Smith, Ann". A blank last name gives an empty
			// string even when a first name is present.
			CrewFullName = string.IsNullOrWhiteSpace(CrewLastName) ? string.Empty : CrewLastName + ", " + CrewFirstName;
			// For example, LOCLength 6 with LOCUnit "Months" gives "6 Months", and 6 with a null
			// unit gives "6 ". A length of 0 or below gives "0" and drops the unit.
			ContractLengthMerge = LOCLength > 0 ? LOCLength.ToString() + " " + LOCUnit : "0";
			// For example, "A , B,C" gives ["A", "B", "C"]. Empty parts are kept, so "A,,B" gives
			// ["A", "", "B"]. A blank description gives null, not an empty list. ErrorCount is
			// read from the entity and is not derived from this list.
			ErrorDescriptionList = string.IsNullOrWhiteSpace(ErrorDescription) ? null :
				ErrorDescription.Split(',').Select(x => x.Trim()).ToList();
		}
		#endregion Constructors
	}
}
