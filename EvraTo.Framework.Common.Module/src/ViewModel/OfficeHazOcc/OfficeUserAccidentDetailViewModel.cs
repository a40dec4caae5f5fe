/*
 * Wraps an OfficeUserAccidentDetail entity so a form can edit it. Each entity property reads
 * through to the wrapped entity; a write that changes the value updates the entity, calls
 * AddConditionalIsDirty, runs the partial hooks and raises PropertyChanged. Both data constructors
 * call OnInitialised, which registers the validation rules and then loads the nationality, marital
 * status and injury lookups in parallel. After a lookup loads, the entry whose Identifier matches
 * the stored code is selected by writing its backing field, so the entity is not rewritten. Later
 * user selections go through the Selected setters, which copy the chosen Identifier back onto the
 * entity, and saving passes the entity to VesselHazoccService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;

using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
	/// <summary>
	/// Class which wraps the OfficeUserAccidentDetail as a view model.
	/// </summary>
	public partial class OfficeUserAccidentDetailViewModel : BaseEntityWrapper<OfficeUserAccidentDetail>
	{
		/// <summary>
		/// While true, changes to SelectedRole skip OnSelectedRoleChanged, so a selection made
		/// during loading does not overwrite RoleId and RoleDescription; it starts false.
		/// </summary>
		private bool _isInitialLoad = false;
		/// <summary>
		/// Options for SelectedRole, filled by GetRoleList with every role rather than only vessel
		/// roles.
		/// </summary>
		private List<EvraTo.Framework.Common.Model.SharedAPI.RoleDetails> _roleList;
		private EvraTo.Framework.Common.Model.SharedAPI.RoleDetails _selectedRole;
		private List<MarineLookup> _userNationality;
		private MarineLookup _selectedUserNationality;
		private List<Lookup> _genderList;
		private Lookup _selectedGender;
		private List<MarineLookup> _maritalStatusLookup;
		private MarineLookup _selectedMaritalStatus;
		private List<OfficeHazOccAttributeLookupResponse> _injuryTypeLookup;
		private OfficeHazOccAttributeLookupResponse _selectedInjuryType;
		/// <summary>
		/// Nullable date the form binds for the reported date; only a non-null value is copied into
		/// ReportedDate.
		/// </summary>
		private DateTime? _nullReportDate;
		private List<OfficeHazOccAttributeLookupResponse> _bodyAreasLookup;
		private OfficeHazOccAttributeLookupResponse _selectedBodyAreas;
		/// <summary>
		/// When true, the NullReportDate validation rule requires a value; otherwise that rule
		/// always passes.
		/// </summary>
		private bool _isCrewIllness;
		private string _newCrewId;
		/// <summary>
		/// Returned by GetSuccessCreateMessage after a new entity is saved; it has a setter, so the
		/// text can be replaced before saving.
		/// </summary>
		public string CreatedMessage
		{
			get
			{
				return _createdMessage;
			}
			set { this.Set<string>(() => this.CreatedMessage, ref this._createdMessage, value); }
		}

		/// <summary>
		/// Returned by GetSuccessSaveMessage after an existing entity is saved.
		/// </summary>
		public string SavedMessage
		{
			get
			{
				return _savedMessage;
			}
			set { this.Set<string>(() => this.SavedMessage, ref this._savedMessage, value); }
		}

		/// <summary>
		/// Default texts for the two success messages; they are used until a caller assigns new
		/// ones.
		/// </summary>
		private string _createdMessage = "User passenger details created successfully.";
		private string _savedMessage = "User passenger details saved successfully.";

		/// <summary>
		/// Gets or sets the RoleList.
		/// </summary>
		public List<EvraTo.Framework.Common.Model.SharedAPI.RoleDetails> RoleList
		{
			get
			{
				return _roleList;
			}
			set { this.Set<List<EvraTo.Framework.Common.Model.SharedAPI.RoleDetails>>(() => this.RoleList, ref this._roleList, value); }
		}

		/// <summary>
		/// Gets or sets the SelectedRole.
		/// </summary>
		public EvraTo.Framework.Common.Model.SharedAPI.RoleDetails SelectedRole
		{
			get
			{
				return _selectedRole;
			}
			set
			{
				// Set reports whether the stored value changed, so reselecting the same role does
				// nothing; a real change copies the role onto the entity unless _isInitialLoad is
				// true.
				if (this.Set<EvraTo.Framework.Common.Model.SharedAPI.RoleDetails>(() => this.SelectedRole, ref this._selectedRole, value))
				{
					if (!_isInitialLoad)
					{
						OnSelectedRoleChanged();
					}
				}
			}
		}



		/// <summary>
		/// Gets or sets the UserNationality.
		/// </summary>
		public List<MarineLookup> UserNationality
		{
			get
			{
				return _userNationality;
			}
			set { this.Set<List<MarineLookup>>(() => this.UserNationality, ref this._userNationality, value); }
		}

		/// <summary>
		/// Gets or sets the SelectedUserNationality.
		/// </summary>
		public MarineLookup SelectedUserNationality
		{
			get
			{
				return _selectedUserNationality;
			}
			set
			{
				// Only a real change reaches OnSelectedUserNationalityChanged, which writes the
				// Identifier into Nationality; GetCrewNationality writes the backing field to
				// avoid this path.
				if (this.Set<MarineLookup>(() => this.SelectedUserNationality, ref this._selectedUserNationality, value))
				{
					OnSelectedUserNationalityChanged();
				}
			}
		}


		/// <summary>
		/// Gets or sets the GenderList.
		/// </summary>
		public List<Lookup> GenderList
		{
			get
			{
				return _genderList;
			}
			set { this.Set<List<Lookup>>(() => this.GenderList, ref this._genderList, value); }
		}

		/// <summary>
		/// Gets or sets the SelectedGender.
		/// </summary>
		public Lookup SelectedGender
		{
			get
			{
				return _selectedGender;
			}
			set
			{
				// A changed gender selection writes its Identifier into Gender and marks the
				// entity dirty through that property.
				if (this.Set<Lookup>(() => this.SelectedGender, ref this._selectedGender, value))
				{
					OnSelectedGenderChanged();
				}
			}
		}


		/// <summary>
		/// Gets or sets the MaritalStatusLookup.
		/// </summary>
		public List<MarineLookup> MaritalStatusLookup
		{
			get
			{
				return _maritalStatusLookup;
			}
			set { this.Set<List<MarineLookup>>(() => this.MaritalStatusLookup, ref this._maritalStatusLookup, value); }
		}

		/// <summary>
		/// Gets or sets the SelectedMaritalStatus.
		/// </summary>
		public MarineLookup SelectedMaritalStatus
		{
			get
			{
				return _selectedMaritalStatus;
			}
			set
			{
				// A changed marital status selection copies its Identifier into MaritalStatus.
				if (this.Set<MarineLookup>(() => this.SelectedMaritalStatus, ref this._selectedMaritalStatus, value))
				{
					OnSelectedMaritalStatusChanged();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the InjuryTypeLookup.
		/// </summary>
		public List<OfficeHazOccAttributeLookupResponse> InjuryTypeLookup
		{
			get
			{
				return _injuryTypeLookup;
			}
			set { this.Set<List<OfficeHazOccAttributeLookupResponse>>(() => this.InjuryTypeLookup, ref this._injuryTypeLookup, value); }
		}

		/// <summary>
		/// Gets or sets the SelectedInjuryType.
		/// </summary>
		public OfficeHazOccAttributeLookupResponse SelectedInjuryType
		{
			get
			{
				return _selectedInjuryType;
			}
			set
			{
				// A changed injury type selection copies its Identifier into InjuryTypeId; the
				// Nature of Injury validation rule checks this property.
				if (this.Set<OfficeHazOccAttributeLookupResponse>(() => this.SelectedInjuryType, ref this._selectedInjuryType, value))
				{
					OnSelectedInjuryTypeChanged();
				}
			}
		}

		/// <summary>
		/// Kept apart from ReportedDate so the form can hold an empty value; it is validated only
		/// while IsCrewIllness is true.
		/// </summary>
		public DateTime? NullReportDate
		{
			get
			{
				return _nullReportDate;
			}
			set
			{
				// A non-null change is copied into ReportedDate; setting null leaves ReportedDate
				// as it was.
				if (this.Set<DateTime?>(() => this.NullReportDate, ref this._nullReportDate, value))
				{
					OnNullReportDateChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the BodyAreasLookup.
		/// </summary>
		public List<OfficeHazOccAttributeLookupResponse> BodyAreasLookup
		{
			get
			{
				return _bodyAreasLookup;
			}
			set { this.Set<List<OfficeHazOccAttributeLookupResponse>>(() => this.BodyAreasLookup, ref this._bodyAreasLookup, value); }
		}

		/// <summary>
		/// Gets or sets the SelectedBodyAreas.
		/// </summary>
		public OfficeHazOccAttributeLookupResponse SelectedBodyAreas
		{
			get
			{
				return _selectedBodyAreas;
			}
			set
			{
				// A changed body area selection copies its Identifier into BodyAreaAffected; the
				// body area validation rule checks this property.
				if (this.Set<OfficeHazOccAttributeLookupResponse>(() => this.SelectedBodyAreas, ref this._selectedBodyAreas, value))
				{
					OnSelectedBodyAreaChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the IsCrewIllness.
		/// </summary>
		public bool IsCrewIllness
		{
			get
			{
				return _isCrewIllness;
			}
			set { this.Set<bool>(() => this.IsCrewIllness, ref this._isCrewIllness, value); }
		}
		/// <summary>
		/// Gets or sets the NewCrewId.
		/// </summary>
		public string NewCrewId
		{
			get
			{
				return _newCrewId;
			}
			set { this.Set<string>(() => this.NewCrewId, ref this._newCrewId, value); RaisePropertyChanged(() => NewCrewId); }
		}
		
		#region Entity Properties

		///<summary>
		/// Gets or sets the entities VesselId value.
		///</summary>
		public string VesselId
		{
			get
			{		
				// With no wrapped entity, reads return the type default and writes are ignored.
				return Entity == null ? default(string) : Entity.VesselId;
			}
			set
			{
				if(Entity != null)
				{
					// The Changing hook takes value by ref, so it can adjust the value before it
					// is compared and stored.
					OnVesselIdChanging(ref value);
					// object.Equals handles null on either side; an equal value skips the write,
					// the dirty mark and the Changed hook.
					if(!object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
						OnVesselIdChanged();
					}
					// PropertyChanged is raised on every write while an entity is wrapped, even
					// when the value was equal.
					RaisePropertyChanged(() => this.VesselId);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities ImrId value.
		///</summary>
		public string ImrId
		{
			get
			{		
				return Entity == null ? default(string) : Entity.ImrId;
			}
			set
			{
				if(Entity != null)
				{
					OnImrIdChanging(ref value);
					if(!object.Equals(Entity.ImrId, value))
					{
						Entity.ImrId = value;
						AddConditionalIsDirty();
						OnImrIdChanged();
					}
					RaisePropertyChanged(() => this.ImrId);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities IdaId value.
		///</summary>
		public string IdaId
		{
			get
			{		
				return Entity == null ? default(string) : Entity.IdaId;
			}
			set
			{
				if(Entity != null)
				{
					OnIdaIdChanging(ref value);
					if(!object.Equals(Entity.IdaId, value))
					{
						Entity.IdaId = value;
						AddConditionalIsDirty();
						OnIdaIdChanged();
					}
					RaisePropertyChanged(() => this.IdaId);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities MedicalManagerId value.
		///</summary>
		public string MedicalManagerId
		{
			get
			{		
				return Entity == null ? default(string) : Entity.MedicalManagerId;
			}
			set
			{
				if(Entity != null)
				{
					OnMedicalManagerIdChanging(ref value);
					if(!object.Equals(Entity.MedicalManagerId, value))
					{
						Entity.MedicalManagerId = value;
						AddConditionalIsDirty();
						OnMedicalManagerIdChanged();
					}
					RaisePropertyChanged(() => this.MedicalManagerId);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities UserFirstName value.
		///</summary>
		public string UserFirstName
		{
			get
			{		
				return Entity == null ? default(string) : Entity.UserFirstName;
			}
			set
			{
				if(Entity != null)
				{
					OnUserFirstNameChanging(ref value);
					if(!object.Equals(Entity.UserFirstName, value))
					{
						Entity.UserFirstName = value;
						AddConditionalIsDirty();
						OnUserFirstNameChanged();
					}
					RaisePropertyChanged(() => this.UserFirstName);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities UserLastName value.
		///</summary>
		public string UserLastName
		{
			get
			{		
				return Entity == null ? default(string) : Entity.UserLastName;
			}
			set
			{
				if(Entity != null)
				{
					OnUserLastNameChanging(ref value);
					if(!object.Equals(Entity.UserLastName, value))
					{
						Entity.UserLastName = value;
						AddConditionalIsDirty();
						OnUserLastNameChanged();
					}
					RaisePropertyChanged(() => this.UserLastName);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities RoleId value.
		///</summary>
		public string RoleId
		{
			get
			{		
				// Written by OnSelectedRoleChanged from SelectedRole.RoleIdentifier, or cleared
				// when the role selection is cleared.
				return Entity == null ? default(string) : Entity.RoleId;
			}
			set
			{
				if(Entity != null)
				{
					OnRoleIdChanging(ref value);
					if(!object.Equals(Entity.RoleId, value))
					{
						Entity.RoleId = value;
						AddConditionalIsDirty();
						OnRoleIdChanged();
					}
					RaisePropertyChanged(() => this.RoleId);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities RoleDescription value.
		///</summary>
		public string RoleDescription
		{
			get
			{		
				// Holds SelectedRole.RoleName, set together with RoleId.
				return Entity == null ? default(string) : Entity.RoleDescription;
			}
			set
			{
				if(Entity != null)
				{
					OnRoleDescriptionChanging(ref value);
					if(!object.Equals(Entity.RoleDescription, value))
					{
						Entity.RoleDescription = value;
						AddConditionalIsDirty();
						OnRoleDescriptionChanged();
					}
					RaisePropertyChanged(() => this.RoleDescription);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities DateOfBirth value.
		///</summary>
		public System.DateTime? DateOfBirth
		{
			get
			{		
				// Checked by the Date of birth rule in CreateValidations; null fails it.
				return Entity == null ? default(System.DateTime?) : Entity.DateOfBirth;
			}
			set
			{
				if(Entity != null)
				{
					OnDateOfBirthChanging(ref value);
					if(!object.Equals(Entity.DateOfBirth, value))
					{
						Entity.DateOfBirth = value;
						AddConditionalIsDirty();
						OnDateOfBirthChanged();
					}
					RaisePropertyChanged(() => this.DateOfBirth);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities Nationality value.
		///</summary>
		public string Nationality
		{
			get
			{		
				// Holds the Identifier of the selected nationality; GetCrewNationality uses it to
				// preselect a lookup entry.
				return Entity == null ? default(string) : Entity.Nationality;
			}
			set
			{
				if(Entity != null)
				{
					OnNationalityChanging(ref value);
					if(!object.Equals(Entity.Nationality, value))
					{
						Entity.Nationality = value;
						AddConditionalIsDirty();
						OnNationalityChanged();
					}
					RaisePropertyChanged(() => this.Nationality);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities MaritalStatus value.
		///</summary>
		public string MaritalStatus
		{
			get
			{		
				// Holds the Identifier of the selected marital status; GetMaritalStatusData
				// matches it against the loaded list.
				return Entity == null ? default(string) : Entity.MaritalStatus;
			}
			set
			{
				if(Entity != null)
				{
					OnMaritalStatusChanging(ref value);
					if(!object.Equals(Entity.MaritalStatus, value))
					{
						Entity.MaritalStatus = value;
						AddConditionalIsDirty();
						OnMaritalStatusChanged();
					}
					RaisePropertyChanged(() => this.MaritalStatus);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities Gender value.
		///</summary>
		public string Gender
		{
			get
			{		
				// Holds the one-letter gender code from GenderList, such as "M" or "F".
				return Entity == null ? default(string) : Entity.Gender;
			}
			set
			{
				if(Entity != null)
				{
					OnGenderChanging(ref value);
					if(!object.Equals(Entity.Gender, value))
					{
						Entity.Gender = value;
						AddConditionalIsDirty();
						OnGenderChanged();
					}
					RaisePropertyChanged(() => this.Gender);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities Address value.
		///</summary>
		public string Address
		{
			get
			{		
				return Entity == null ? default(string) : Entity.Address;
			}
			set
			{
				if(Entity != null)
				{
					OnAddressChanging(ref value);
					if(!object.Equals(Entity.Address, value))
					{
						Entity.Address = value;
						AddConditionalIsDirty();
						OnAddressChanged();
					}
					RaisePropertyChanged(() => this.Address);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities InjuryTypeId value.
		///</summary>
		public string InjuryTypeId
		{
			get
			{		
				// Holds the Identifier of the selected injury type entry; SetInjuryLookups matches
				// it to preselect SelectedInjuryType.
				return Entity == null ? default(string) : Entity.InjuryTypeId;
			}
			set
			{
				if(Entity != null)
				{
					OnInjuryTypeIdChanging(ref value);
					if(!object.Equals(Entity.InjuryTypeId, value))
					{
						Entity.InjuryTypeId = value;
						AddConditionalIsDirty();
						OnInjuryTypeIdChanged();
					}
					RaisePropertyChanged(() => this.InjuryTypeId);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities BodyAreaAffected value.
		///</summary>
		public string BodyAreaAffected
		{
			get
			{		
				// Holds the Identifier of the selected body area entry; SetInjuryLookups matches
				// it to preselect SelectedBodyAreas.
				return Entity == null ? default(string) : Entity.BodyAreaAffected;
			}
			set
			{
				if(Entity != null)
				{
					OnBodyAreaAffectedChanging(ref value);
					if(!object.Equals(Entity.BodyAreaAffected, value))
					{
						Entity.BodyAreaAffected = value;
						AddConditionalIsDirty();
						OnBodyAreaAffectedChanged();
					}
					RaisePropertyChanged(() => this.BodyAreaAffected);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities CompressionBoardCode value.
		///</summary>
		public string CompressionBoardCode
		{
			get
			{		
				return Entity == null ? default(string) : Entity.CompressionBoardCode;
			}
			set
			{
				if(Entity != null)
				{
					OnCompressionBoardCodeChanging(ref value);
					if(!object.Equals(Entity.CompressionBoardCode, value))
					{
						Entity.CompressionBoardCode = value;
						AddConditionalIsDirty();
						OnCompressionBoardCodeChanged();
					}
					RaisePropertyChanged(() => this.CompressionBoardCode);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities EngagementDate value.
		///</summary>
		public System.DateTime? EngagementDate
		{
			get
			{		
				return Entity == null ? default(System.DateTime?) : Entity.EngagementDate;
			}
			set
			{
				if(Entity != null)
				{
					OnEngagementDateChanging(ref value);
					if(!object.Equals(Entity.EngagementDate, value))
					{
						Entity.EngagementDate = value;
						AddConditionalIsDirty();
						OnEngagementDateChanged();
					}
					RaisePropertyChanged(() => this.EngagementDate);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities ReportedDate value.
		///</summary>
		public System.DateTime? ReportedDate
		{
			get
			{		
				// Receives NullReportDate whenever that date is set to a value.
				return Entity == null ? default(System.DateTime?) : Entity.ReportedDate;
			}
			set
			{
				if(Entity != null)
				{
					OnReportedDateChanging(ref value);
					if(!object.Equals(Entity.ReportedDate, value))
					{
						Entity.ReportedDate = value;
						AddConditionalIsDirty();
						OnReportedDateChanged();
					}
					RaisePropertyChanged(() => this.ReportedDate);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities OccurenceDate value.
		///</summary>
		public System.DateTime? OccurenceDate
		{
			get
			{		
				return Entity == null ? default(System.DateTime?) : Entity.OccurenceDate;
			}
			set
			{
				if(Entity != null)
				{
					OnOccurenceDateChanging(ref value);
					if(!object.Equals(Entity.OccurenceDate, value))
					{
						Entity.OccurenceDate = value;
						AddConditionalIsDirty();
						OnOccurenceDateChanged();
					}
					RaisePropertyChanged(() => this.OccurenceDate);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities ClassificationId value.
		///</summary>
		public string ClassificationId
		{
			get
			{		
				return Entity == null ? default(string) : Entity.ClassificationId;
			}
			set
			{
				if(Entity != null)
				{
					OnClassificationIdChanging(ref value);
					if(!object.Equals(Entity.ClassificationId, value))
					{
						Entity.ClassificationId = value;
						AddConditionalIsDirty();
						OnClassificationIdChanged();
					}
					RaisePropertyChanged(() => this.ClassificationId);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities ParentReportId value.
		///</summary>
		public string ParentReportId
		{
			get
			{		
				return Entity == null ? default(string) : Entity.ParentReportId;
			}
			set
			{
				if(Entity != null)
				{
					OnParentReportIdChanging(ref value);
					if(!object.Equals(Entity.ParentReportId, value))
					{
						Entity.ParentReportId = value;
						AddConditionalIsDirty();
						OnParentReportIdChanged();
					}
					RaisePropertyChanged(() => this.ParentReportId);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities IdpId value.
		///</summary>
		public string IdpId
		{
			get
			{		
				return Entity == null ? default(string) : Entity.IdpId;
			}
			set
			{
				if(Entity != null)
				{
					OnIdpIdChanging(ref value);
					if(!object.Equals(Entity.IdpId, value))
					{
						Entity.IdpId = value;
						AddConditionalIsDirty();
						OnIdpIdChanged();
					}
					RaisePropertyChanged(() => this.IdpId);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities UserId value.
		///</summary>
		public string UserId
		{
			get
			{		
				return Entity == null ? default(string) : Entity.UserId;
			}
			set
			{
				if(Entity != null)
				{
					OnUserIdChanging(ref value);
					if(!object.Equals(Entity.UserId, value))
					{
						Entity.UserId = value;
						AddConditionalIsDirty();
						OnUserIdChanged();
					}
					RaisePropertyChanged(() => this.UserId);
				}
			}
		}		

		///<summary>
		/// Gets or sets the entities NotInOfficeUserList value.
		///</summary>
		public bool NotInOfficeUserList
		{
			get
			{		
				// A bool entity field, so it reads false when no entity is wrapped.
				return Entity == null ? default(bool) : Entity.NotInOfficeUserList;
			}
			set
			{
				if(Entity != null)
				{
					OnNotInOfficeUserListChanging(ref value);
					if(!object.Equals(Entity.NotInOfficeUserList, value))
					{
						Entity.NotInOfficeUserList = value;
						AddConditionalIsDirty();
						OnNotInOfficeUserListChanged();
					}
					RaisePropertyChanged(() => this.NotInOfficeUserList);
				}
			}
		}

		#endregion
		
		#region Ctor

        /// <summary>
        /// Initializes a new instance of the OfficeUserAccidentDetailViewModel class.
        /// Used to create a view model instance for an existing OfficeUserAccidentDetail instance.
        /// </summary>
        /// <param name="entity">The associated OfficeUserAccidentDetail instance.</param>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Allows/Prevents the entity from being tracked.</param>
		public OfficeUserAccidentDetailViewModel(OfficeUserAccidentDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
		{
            // Unlike the creation constructor, OnCreated is not called, and base receives false
            // where that constructor passes true.
            this.OnInitialised();
		}

        /// <summary>
        /// Initializes a new instance of the OfficeUserAccidentDetailViewModel class.
        /// Used to create a view model instance which does not yet have an associated OfficeUserAccidentDetail entity
        /// instance. This occurs when creating a view model instance to create a new entity.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Allows/Prevents the entity from being tracked.</param>
		public OfficeUserAccidentDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OfficeUserAccidentDetail(), context, true, isStartMarkingDirty, true)
		{
            // OnCreated runs on the freshly created entity before the shared initialisation in
            // OnInitialised.
            this.OnCreated();
            this.OnInitialised();
		}

        /// <summary>
        /// Intializes a new instance of a design-time view model instance.
        /// </summary>
		public OfficeUserAccidentDetailViewModel()
		{
		}

		#endregion

		#region ExecuteSave

		protected async override Task<UpdateResponse<OfficeUserAccidentDetail>> ExecuteSave(OfficeUserAccidentDetail entity, CancellationToken token)
        {
            // Passes the entity and the token to SaveOfficeUserAccidentDetail and returns its
            // response unchanged to the base save flow.
            return await VMService.DataService.VesselHazoccService.SaveOfficeUserAccidentDetail(entity, token);
		}

		protected override string GetSuccessCreateMessage(OfficeUserAccidentDetail entity)
		{
			// The message does not depend on the saved entity; it is whatever CreatedMessage holds
			// at that moment.
			return CreatedMessage;
		}

		protected override string GetSuccessSaveMessage(OfficeUserAccidentDetail entity)
		{
			return SavedMessage;
		}

		#endregion
		#region Data Loading methods
		/// <summary>
		/// AddIsBusy and RemoveIsBusy are paired through finally, so the busy count is restored
		/// even if the call throws. A cancellation is swallowed and leaves RoleList as it was,
		/// while any other exception propagates after RemoveIsBusy.
		/// </summary>
		private async Task GetRoleList(CancellationToken token)
		{
			AddIsBusy();
			try
			{
				// A null RoleName and LoadOnlyVesselRoles set to false request the full role list.
				RoleList = await VMService.DataService.SSSharedAPI.GetAllRoleList(new Framework.Common.Model.SharedAPI.GetRoleListRequest { RoleName = null, LoadOnlyVesselRoles = false }, token);
			}
			catch (OperationCanceledException)
			{

			}
			finally
			{
				RemoveIsBusy();
			}
		}

		/// <summary>
		/// Copies the role's identifier and name onto the entity through its setters, so both are
		/// marked dirty; clearing the selection sets both to null.
		/// </summary>
		private void OnSelectedRoleChanged()
		{

			if (SelectedRole != null)
			{
				this.RoleId = SelectedRole.RoleIdentifier;
				this.RoleDescription = SelectedRole.RoleName;
			}
			else
			{
				this.RoleId = null;
				this.RoleDescription = null;
			}
		}

		/// <summary>
		/// Builds the fixed two-entry gender list only once, then preselects the entry matching
		/// Gender. For example, Gender "F" selects the Female entry. Blank or unknown codes leave
		/// the selection unchanged.
		/// </summary>
		private void  GetGenderList()
		{
			if (GenderList == null)
			{
				GenderList = new List<Lookup>()
				{
					new Lookup(){ Description = "Male" , Identifier = "M"},
					new Lookup(){ Description = "Female", Identifier = "F"}
				};
			}
			if (!string.IsNullOrWhiteSpace(this.Gender) && GenderList.Any(gender => gender.Identifier == this.Gender))
			{
				// Writes the backing field so OnSelectedGenderChanged does not run and Gender is
				// not rewritten; RaisePropertyChanged then updates the binding.
				_selectedGender = GenderList.FirstOrDefault(gender => gender.Identifier == this.Gender);
				RaisePropertyChanged(() => this.SelectedGender);
			}
		}

		/// <summary>
		/// Releases any earlier cancellation token and creates a fresh one shared by all three
		/// loaders. Each loader swallows its own OperationCanceledException, so only other failures
		/// reach the awaiting caller.
		/// </summary>
		private async Task StartAsync()
		{
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();

			// The three loads run concurrently; WhenAll completes after all of them finish and
			// rethrows a failure from any of them.
			await Task.WhenAll(
				GetCrewNationality(token),
				GetMaritalStatusData(token),
				GetInjuryLookups(token)
				);
		}

		/// <summary>
		/// Fetches both injury lookups with one request and splits the result afterwards.
		/// SetInjuryLookups runs after the busy count is restored. After a cancellation stats stays
		/// null, so only the existing lists are matched again.
		/// </summary>
		private async Task GetInjuryLookups(CancellationToken token)
		{
			this.AddIsBusy();
			List<OfficeHazOccAttributeLookupResponse> stats = null;
			// Each lookup code is turned into its key string by EnumsHelper.GetKeyValue;
			// SetInjuryLookups filters with the same conversion, so both places must use the same
			// codes.
			List<string> hazOccCode = new List<string>() { EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.OfficeHazOccLookupCodes.OTpInj), EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.OfficeHazOccLookupCodes.OBDAR) };
			try
			{
				stats = await VMService.DataService.VesselHazoccService.GetOfficeHazOccAttributeLookup(new OfficeHazOccAttributeLookupRequest() { LookupCodes = hazOccCode }, token);
			}
			catch (OperationCanceledException)
			{

			}
			finally
			{
				this.RemoveIsBusy();
			}
			SetInjuryLookups(stats);
		}
		private void SetInjuryLookups(List<OfficeHazOccAttributeLookupResponse> stats)
		{
			// A null or empty response leaves both lists as they were rather than clearing them.
			if (stats != null && stats.Any())
			{
				// Rows are split by LookupCode; a row carrying neither requested code ends up in
				// neither list.
				InjuryTypeLookup = stats.Where(stat => stat.LookupCode == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.OfficeHazOccLookupCodes.OTpInj)).ToList();
				BodyAreasLookup = stats.Where(stat => stat.LookupCode == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.OfficeHazOccLookupCodes.OBDAR)).ToList();
			}

			// The match compares Identifier with InjuryTypeId by string equality, so a null
			// InjuryTypeId matches only an entry whose Identifier is null. The backing field is
			// set so the entity is not rewritten.
			if (_injuryTypeLookup != null && _injuryTypeLookup.Any(injury => injury.Identifier == this.InjuryTypeId))
			{
				_selectedInjuryType = _injuryTypeLookup.FirstOrDefault(injury => injury.Identifier == this.InjuryTypeId);
				RaisePropertyChanged(() => this.SelectedInjuryType);
			}

			if (_bodyAreasLookup != null && _bodyAreasLookup.Any(area => area.Identifier == this.BodyAreaAffected))
			{
				// Selected the same way as the injury type, by Identifier equal to
				// BodyAreaAffected, without calling OnSelectedBodyAreaChanged.
				_selectedBodyAreas = _bodyAreasLookup.FirstOrDefault(area => area.Identifier == this.BodyAreaAffected);
				RaisePropertyChanged(() => this.SelectedBodyAreas);
			}
		}

		/// <summary>
		/// Loads the nationality list, then preselects the entry whose Identifier equals
		/// Nationality. After a cancellation the list keeps its earlier value, which may be null,
		/// and the match is skipped when it is.
		/// </summary>
		private async Task GetCrewNationality(CancellationToken token)
		{
			AddIsBusy();
			try

			{
				UserNationality = await VMService.DataService.CrewOnboardAPI.GetNationalities(token);
			}
			catch (OperationCanceledException)
			{

			}
			finally
			{
				RemoveIsBusy();
			}
			if (UserNationality != null && UserNationality.Any(x => x.Identifier == this.Nationality))
			{
				// Setting _selectedUserNationality directly keeps OnSelectedUserNationalityChanged
				// from writing Nationality back and marking the entity dirty during loading.
				_selectedUserNationality = UserNationality.FirstOrDefault(x => x.Identifier == this.Nationality);
				RaisePropertyChanged(() => this.SelectedUserNationality);
			}
		}

		/// <summary>
		/// Loads the marital status list, then preselects the entry matching MaritalStatus in the
		/// same way as GetCrewNationality.
		/// </summary>
		private async Task GetMaritalStatusData(CancellationToken token)
		{
			AddIsBusy();
			try
			{
				MaritalStatusLookup = await VMService.DataService.CrewOnboardAPI.GetCrewMartialStatus(token);
			}
			catch (OperationCanceledException)
			{

			}
			finally
			{
				RemoveIsBusy();
			}
			if (_maritalStatusLookup != null && _maritalStatusLookup.Any(status => status.Identifier == this.MaritalStatus))
			{
				_selectedMaritalStatus = _maritalStatusLookup.FirstOrDefault(status => status.Identifier == this.MaritalStatus);
				RaisePropertyChanged(() => this.SelectedMaritalStatus);
			}
		}
		#endregion

		#region OnSelectedChanged handling

		private void OnSelectedUserNationalityChanged()
		{
			// A null selection clears Nationality. RaiseCommandChanges lets commands re-check
			// their availability, since the entity has changed.
			Nationality = _selectedUserNationality?.Identifier;
			RaiseCommandChanges();
		}

		private void OnSelectedGenderChanged()
		{
			// Writes the code through the Gender property, so the entity is marked dirty and its
			// hooks run.
			Gender = _selectedGender?.Identifier;
			RaiseCommandChanges();
		}

		private void OnSelectedMaritalStatusChanged()
		{
			// A null selection clears MaritalStatus on the entity.
			MaritalStatus = _selectedMaritalStatus?.Identifier;
			RaiseCommandChanges();
		}

		private void OnSelectedInjuryTypeChanged()
		{
			// Clearing the selection sets InjuryTypeId to null, and the Nature of Injury rule then
			// fails.
			InjuryTypeId = _selectedInjuryType?.Identifier;
			RaiseCommandChanges();
		}

		private void OnSelectedBodyAreaChanged()
		{
			// Clearing the selection sets BodyAreaAffected to null, and the body area rule then
			// fails.
			BodyAreaAffected = _selectedBodyAreas?.Identifier;
			RaiseCommandChanges();
		}

		#endregion

		#region Validations
		/// <summary>
		/// Each rule returns an empty string when valid and a message otherwise. Injury type and
		/// body area are checked through their Selected properties, not the stored codes. For
		/// example, an InjuryTypeId absent from the loaded list leaves SelectedInjuryType null, so
		/// the rule reports "Nature of Injury cannot be blank."
		/// </summary>
		private void CreateValidations()
		{
			this.AddPropertyValidation(() => this.DateOfBirth, () =>
			{
				if (!this.DateOfBirth.HasValue) { return "Date of birth cannot be blank."; }
				return String.Empty;
			});
			this.AddPropertyValidation(() => this.UserFirstName, () =>
			{
				if (string.IsNullOrWhiteSpace(this.UserFirstName)) { return "First name cannot be blank."; }
				return String.Empty;
			});
			this.AddPropertyValidation(() => this.UserLastName, () =>
			{
				if (string.IsNullOrWhiteSpace(this.UserLastName)) { return "Last name cannot be blank."; }
				return String.Empty;
			});
			this.AddPropertyValidation(() => this.SelectedBodyAreas, () =>
			{
				if (this.SelectedBodyAreas == null) { return "Body area affected cannot be blank."; }
				return String.Empty;
			});
			this.AddPropertyValidation(() => this.SelectedInjuryType, () =>
			{
				if (this.SelectedInjuryType == null) { return "Nature of Injury cannot be blank."; }
				return String.Empty;
			});
			this.AddPropertyValidation(() => this.NullReportDate, () =>
			{
				// Reads _isCrewIllness directly. With it true and NullReportDate null the message
				// is returned; with it false the rule passes whatever the date.
				return this._isCrewIllness && !this.NullReportDate.HasValue ? "Reported date cannnot be blank." : String.Empty;
			});
		}

		#endregion

		#region Method Handling

		private void OnNullReportDateChanged()
		{
			if (_nullReportDate.HasValue)
			{
				// Only a value is copied, so clearing NullReportDate later does not clear
				// ReportedDate.
				this.ReportedDate = new DateTime?(_nullReportDate.Value);
			}
		}

		/// <summary>
		/// Declared async void because the constructors cannot await it. The constructor returns at
		/// the first await while the lookups finish later, and the catch keeps a failed load from
		/// escaping as an unhandled exception.
		/// </summary>
		private async void OnInitialised()
		{
			ReleaseCurrentCancelationToken();
			CancellationToken token = this.CreateCurrentCancelationToken();

			// Validation rules are registered before the lookups start, so they exist as soon as
			// the constructor returns.
			CreateValidations();
			try
			{
				await StartAsync();
			}
			catch (Exception)
			{
				// A failed lookup load leaves its list unset; the form stays open without it.
			}
		}

		#endregion

		#region Cleanup
		/// <summary>
		/// Empties and drops each lookup list, then clears the selection fields before base.Cleanup
		/// runs.
		/// </summary>
		public override void Cleanup()
		{
			if (this._roleList != null)
			{
				// Clear empties the list object itself, so any view still bound to it also sees an
				// empty list.
				this._roleList.Clear();
				this._roleList = null;
			}
			if (this._userNationality != null)
			{
				this._userNationality.Clear();
				this._userNationality = null;
			}
			if (this._genderList != null)
			{
				this._genderList.Clear();
				this._genderList = null;
			}
			if (this._injuryTypeLookup != null)
			{
				this._injuryTypeLookup.Clear();
				this._injuryTypeLookup = null;
			}
			if (this._bodyAreasLookup != null)
			{
				this._bodyAreasLookup.Clear();
				this._bodyAreasLookup = null;
			}
			if (this._maritalStatusLookup != null)
			{
				this._maritalStatusLookup.Clear();
				this._maritalStatusLookup = null;
			}


			// Writing the fields rather than the properties keeps the On*Changed handlers from
			// running, so the codes stored on the entity stay as they are.
			this._selectedUserNationality = null;
			this._selectedGender = null;
			this._selectedBodyAreas = null;
			this._selectedInjuryType = null;
			this._selectedMaritalStatus = null;
			base.Cleanup();
		}
		#endregion
		/// <summary>
		/// Change hooks called by the entity property setters. Each Changing hook may alter the
		/// value by ref before comparison, and each Changed hook runs only after a real change.
		/// Without an implementing declaration these hooks do nothing.
		/// </summary>
		partial void OnVesselIdChanging(ref string value);
		partial void OnVesselIdChanged();
		partial void OnImrIdChanging(ref string value);
		partial void OnImrIdChanged();
		partial void OnIdaIdChanging(ref string value);
		partial void OnIdaIdChanged();
		partial void OnMedicalManagerIdChanging(ref string value);
		partial void OnMedicalManagerIdChanged();
		partial void OnUserFirstNameChanging(ref string value);
		partial void OnUserFirstNameChanged();
		partial void OnUserLastNameChanging(ref string value);
		partial void OnUserLastNameChanged();
		partial void OnRoleIdChanging(ref string value);
		partial void OnRoleIdChanged();
		partial void OnRoleDescriptionChanging(ref string value);
		partial void OnRoleDescriptionChanged();
		partial void OnDateOfBirthChanging(ref System.DateTime? value);
		partial void OnDateOfBirthChanged();
		partial void OnNationalityChanging(ref string value);
		partial void OnNationalityChanged();
		partial void OnMaritalStatusChanging(ref string value);
		partial void OnMaritalStatusChanged();
		partial void OnGenderChanging(ref string value);
		partial void OnGenderChanged();
		partial void OnAddressChanging(ref string value);
		partial void OnAddressChanged();
		partial void OnInjuryTypeIdChanging(ref string value);
		partial void OnInjuryTypeIdChanged();
		partial void OnBodyAreaAffectedChanging(ref string value);
		partial void OnBodyAreaAffectedChanged();
		partial void OnCompressionBoardCodeChanging(ref string value);
		partial void OnCompressionBoardCodeChanged();
		partial void OnEngagementDateChanging(ref System.DateTime? value);
		partial void OnEngagementDateChanged();
		partial void OnReportedDateChanging(ref System.DateTime? value);
		partial void OnReportedDateChanged();
		partial void OnOccurenceDateChanging(ref System.DateTime? value);
		partial void OnOccurenceDateChanged();
		partial void OnClassificationIdChanging(ref string value);
		partial void OnClassificationIdChanged();
		partial void OnParentReportIdChanging(ref string value);
		partial void OnParentReportIdChanged();
		partial void OnIdpIdChanging(ref string value);
		partial void OnIdpIdChanged();
		partial void OnUserIdChanging(ref string value);
		partial void OnUserIdChanged();
		partial void OnNotInOfficeUserListChanging(ref bool value);
		partial void OnNotInOfficeUserListChanged();
	}
}
