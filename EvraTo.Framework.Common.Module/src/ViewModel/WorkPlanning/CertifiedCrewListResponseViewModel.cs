/*
 * Wraps a CertifiedCrewListResponse entity for data binding, exposing its fields as properties
 * that write through to the entity, conditionally mark it dirty and raise change notifications.
 * Each entity-backed setter runs a Changing hook, compares, stores, dirties and runs a Changed
 * hook before notifying. The display name CrewFullName is built from the last and first names when
 * OnInitialised runs. When the four-argument constructor receives work-planning locations, it
 * turns them into a multi-select LocationList, and LocationSelectionCommand recounts the selected
 * items. Cleanup drops the selection callback, the location list and the stored locations before
 * the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
	public partial class CertifiedCrewListResponseViewModel : BaseEntityWrapper<CertifiedCrewListResponse>
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CertifiedCrewListResponseViewModel"/> class
		/// and specifies the services
		/// </summary>
		/// <param name="context">
		/// Required. Services that manage all NavigationViewModels
		/// </param>
		/// <param name="isStartMarkingDirty">
		/// Required. Specifies if the entity will be marked IsDirty when this instances IsDirty property is set
		/// (this is used in CreateNew scenarios)
		/// </param>
		public CertifiedCrewListResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new CertifiedCrewListResponse(), context, true, isStartMarkingDirty, true)
		{
			// The new-entity constructor passes true as the base's third flag, where the other two
			// constructors pass false, and it is the only one that calls OnCreated before
			// OnInitialised.
			OnCreated();
			// At this point the fresh entity's names are still unset, so CrewFullName stays null
			// and the notification simply reports that.
			OnInitialised();
		}

		/// <summary>
		/// Wraps an existing entity with dirty marking always enabled. It has no location list, so
		/// LocationList stays null and the location command does nothing.
		/// </summary>
		public CertifiedCrewListResponseViewModel(CertifiedCrewListResponse entity, INavigationContext context)
		    : base(entity, context, false, true, true)
		{
		    // The entity is already attached by the base constructor, so the name properties read
		    // real values here.
		    OnInitialised();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CertifiedCrewListResponseViewModel "/> class with an existing entity and specifies if
		/// it is a new instance
		/// and specifies if it is in edit mode and specifies the services
		/// </summary>
		/// <param name="entity">
		/// Required. The entity managed by this instance.
		/// </param>
		/// <param name="context">
		/// Required. Services that manage all NavigationViewModels
		/// </param>
		/// <param name="isStartMarkingDirty">
		/// Required. Specifies if the entity will be marked IsDirty when this instances IsDirty property is set
		/// (this is used in CreateNew scenarios)
		/// </param>
		public CertifiedCrewListResponseViewModel(CertifiedCrewListResponse entity, INavigationContext context, bool isStartMarkingDirty,List<WorkPlanningLocationDetail>WorkPlanningLocations)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			// OnInitialised runs first because it only needs the entity's names, not the
			// locations.
			OnInitialised();
			// The caller's list is stored by reference, not copied. Cleanup later calls Clear on
			// this same list, which empties it for the caller too.
			_workPlanningLocations = WorkPlanningLocations;
			// GetLocations reads the field assigned just above, so these two lines must stay in
			// this order. A null or empty list leaves LocationList null.
			GetLocations();
		}

		/// <summary>
		/// Only the four-argument constructor assigns this field; the other constructors leave it
		/// null.
		/// </summary>
		List<WorkPlanningLocationDetail> _workPlanningLocations;
		#endregion

		#region Properties

		/// <summary>
		/// The RankId Property
		/// </summary>
		public string RankId
		{
			// Reads return the type's default (null for strings) when no entity is wrapped, so
			// bindings never fail on a missing entity.
			get => this.Entity != null ? this.Entity.RankId : default(string);
			set
			{
				// With no entity the setter does nothing at all: no hook, no dirty mark and no
				// notification.
				if(this.Entity != null)
				{
					// The Changing hook takes the value by ref, so an implementation could adjust
					// it before it is compared and stored.
					this.OnRankIdChanging(ref value);
					// Object.Equals treats two nulls as equal, so setting null over null counts as
					// no change.
					if(!global::System.Object.Equals(this.Entity.RankId, value))
					{
						this.Entity.RankId = value;
						// Dirty marking and the Changed hook happen only on a real change. The
						// base decides, from the constructor flags, whether the entity itself is
						// flagged.
						this.AddConditionalIsDirty();
						this.OnRankIdChanged();
					}
					
					// The notification is raised even when the value was unchanged, so bound views
					// refresh whenever a set is attempted on a wrapped entity.
					this.RaisePropertyChanged(() => this.RankId);
				}
			}
		}

		/// <summary>
		/// The Rank Property
		/// </summary>
		public string Rank
		{
			get => this.Entity != null ? this.Entity.Rank : default(string);
			set
			{
				if(this.Entity != null)
				{
					this.OnRankChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.Rank, value))
					{
						this.Entity.Rank = value;
						this.AddConditionalIsDirty();
						this.OnRankChanged();
					}
					
					this.RaisePropertyChanged(() => this.Rank);
				}
			}
		}

		/// <summary>
		/// The RankDescription Property
		/// </summary>
		public string RankDescription
		{
			get => this.Entity != null ? this.Entity.RankDescription : default(string);
			set
			{
				if(this.Entity != null)
				{
					this.OnRankDescriptionChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.RankDescription, value))
					{
						this.Entity.RankDescription = value;
						this.AddConditionalIsDirty();
						this.OnRankDescriptionChanged();
					}
					
					this.RaisePropertyChanged(() => this.RankDescription);
				}
			}
		}

		/// <summary>
		/// The RankShortCode Property
		/// </summary>
		public string RankShortCode
		{
			get => this.Entity != null ? this.Entity.RankShortCode : default(string);
			set
			{
				if(this.Entity != null)
				{
					this.OnRankShortCodeChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.RankShortCode, value))
					{
						this.Entity.RankShortCode = value;
						this.AddConditionalIsDirty();
						this.OnRankShortCodeChanged();
					}
					
					this.RaisePropertyChanged(() => this.RankShortCode);
				}
			}
		}

		/// <summary>
		/// The DepartmentShortName Property
		/// </summary>
		public string DepartmentShortName
		{
			get => this.Entity != null ? this.Entity.DepartmentShortName : default(string);
			set
			{
				if(this.Entity != null)
				{
					this.OnDepartmentShortNameChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.DepartmentShortName, value))
					{
						this.Entity.DepartmentShortName = value;
						this.AddConditionalIsDirty();
						this.OnDepartmentShortNameChanged();
					}
					
					this.RaisePropertyChanged(() => this.DepartmentShortName);
				}
			}
		}

		/// <summary>
		/// The DepartmentName Property
		/// </summary>
		public string DepartmentName
		{
			get => this.Entity != null ? this.Entity.DepartmentName : default(string);
			set
			{
				if(this.Entity != null)
				{
					this.OnDepartmentNameChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.DepartmentName, value))
					{
						this.Entity.DepartmentName = value;
						this.AddConditionalIsDirty();
						this.OnDepartmentNameChanged();
					}
					
					this.RaisePropertyChanged(() => this.DepartmentName);
				}
			}
		}

		/// <summary>
		/// The CrewFirstName Property
		/// </summary>
		public string CrewFirstName
		{
			get => this.Entity != null ? this.Entity.CrewFirstName : default(string);
			set
			{
				if(this.Entity != null)
				{
					this.OnCrewFirstNameChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.CrewFirstName, value))
					{
						// This setter does not recompute CrewFullName; the full name is built only
						// in OnInitialised.
						this.Entity.CrewFirstName = value;
						this.AddConditionalIsDirty();
						this.OnCrewFirstNameChanged();
					}
					
					this.RaisePropertyChanged(() => this.CrewFirstName);
				}
			}
		}

		/// <summary>
		/// The CrewMiddleName Property
		/// </summary>
		public string CrewMiddleName
		{
			get => this.Entity != null ? this.Entity.CrewMiddleName : default(string);
			set
			{
				if(this.Entity != null)
				{
					this.OnCrewMiddleNameChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.CrewMiddleName, value))
					{
						this.Entity.CrewMiddleName = value;
						this.AddConditionalIsDirty();
						this.OnCrewMiddleNameChanged();
					}
					
					this.RaisePropertyChanged(() => this.CrewMiddleName);
				}
			}
		}

		/// <summary>
		/// The CrewLastName Property
		/// </summary>
		public string CrewLastName
		{
			get => this.Entity != null ? this.Entity.CrewLastName : default(string);
			set
			{
				if(this.Entity != null)
				{
					this.OnCrewLastNameChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.CrewLastName, value))
					{
						// As with the first name, this setter does not refresh CrewFullName.
						this.Entity.CrewLastName = value;
						this.AddConditionalIsDirty();
						this.OnCrewLastNameChanged();
					}
					
					this.RaisePropertyChanged(() => this.CrewLastName);
				}
			}
		}

		/// <summary>
		/// The CrewSignOn Property
		/// </summary>
		public Nullable<global::System.DateTime> CrewSignOn
		{
			get => this.Entity != null ? this.Entity.CrewSignOn : default(Nullable<global::System.DateTime>);
			set
			{
				if(this.Entity != null)
				{
					this.OnCrewSignOnChanging(ref value);
					// For nullable dates, Object.Equals compares the boxed values. Two equal
					// dates, or two nulls, count as unchanged.
					if(!global::System.Object.Equals(this.Entity.CrewSignOn, value))
					{
						this.Entity.CrewSignOn = value;
						this.AddConditionalIsDirty();
						this.OnCrewSignOnChanged();
					}
					
					this.RaisePropertyChanged(() => this.CrewSignOn);
				}
			}
		}

		/// <summary>
		/// The CrewDueRelief Property
		/// </summary>
		public Nullable<global::System.DateTime> CrewDueRelief
		{
			get => this.Entity != null ? this.Entity.CrewDueRelief : default(Nullable<global::System.DateTime>);
			set
			{
				if(this.Entity != null)
				{
					this.OnCrewDueReliefChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.CrewDueRelief, value))
					{
						this.Entity.CrewDueRelief = value;
						this.AddConditionalIsDirty();
						this.OnCrewDueReliefChanged();
					}
					
					this.RaisePropertyChanged(() => this.CrewDueRelief);
				}
			}
		}

		/// <summary>
		/// The CrewId Property
		/// </summary>
		public string CrewId
		{
			get => this.Entity != null ? this.Entity.CrewId : default(string);
			set
			{
				if(this.Entity != null)
				{
					this.OnCrewIdChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.CrewId, value))
					{
						this.Entity.CrewId = value;
						this.AddConditionalIsDirty();
						this.OnCrewIdChanged();
					}
					
					this.RaisePropertyChanged(() => this.CrewId);
				}
			}
		}

		/// <summary>
		/// The CrewIdTemp Property
		/// </summary>
		public string CrewIdTemp
		{
			get => this.Entity != null ? this.Entity.CrewIdTemp : default(string);
			set
			{
				if(this.Entity != null)
				{
					this.OnCrewIdTempChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.CrewIdTemp, value))
					{
						this.Entity.CrewIdTemp = value;
						this.AddConditionalIsDirty();
						this.OnCrewIdTempChanged();
					}
					
					this.RaisePropertyChanged(() => this.CrewIdTemp);
				}
			}
		}

		/// <summary>
		/// The MlaId Property
		/// </summary>
		public string MlaId
		{
			get => this.Entity != null ? this.Entity.MlaId : default(string);
			set
			{
				if(this.Entity != null)
				{
					this.OnMlaIdChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.MlaId, value))
					{
						this.Entity.MlaId = value;
						this.AddConditionalIsDirty();
						this.OnMlaIdChanged();
					}
					
					this.RaisePropertyChanged(() => this.MlaId);
				}
			}
		}

		/// <summary>
		/// The CertificateName Property
		/// </summary>
		public string CertificateName
		{
			get => this.Entity != null ? this.Entity.CertificateName : default(string);
			set
			{
				if(this.Entity != null)
				{
					this.OnCertificateNameChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.CertificateName, value))
					{
						this.Entity.CertificateName = value;
						this.AddConditionalIsDirty();
						this.OnCertificateNameChanged();
					}
					
					this.RaisePropertyChanged(() => this.CertificateName);
				}
			}
		}

		/// <summary>
		/// The OtherCertificates Property
		/// </summary>
		public string OtherCertificates
		{
			get => this.Entity != null ? this.Entity.OtherCertificates : default(string);
			set
			{
				if(this.Entity != null)
				{
					this.OnOtherCertificatesChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.OtherCertificates, value))
					{
						this.Entity.OtherCertificates = value;
						this.AddConditionalIsDirty();
						this.OnOtherCertificatesChanged();
					}
					
					this.RaisePropertyChanged(() => this.OtherCertificates);
				}
			}
		}

		/// <summary>
		/// The ExpiryDate Property
		/// </summary>
		public Nullable<global::System.DateTime> ExpiryDate
		{
			get => this.Entity != null ? this.Entity.ExpiryDate : default(Nullable<global::System.DateTime>);
			set
			{
				if(this.Entity != null)
				{
					this.OnExpiryDateChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.ExpiryDate, value))
					{
						this.Entity.ExpiryDate = value;
						this.AddConditionalIsDirty();
						this.OnExpiryDateChanged();
					}
					
					this.RaisePropertyChanged(() => this.ExpiryDate);
				}
			}
		}

		/// <summary>
		/// The CamId Property
		/// </summary>
		public string CamId
		{
			get => this.Entity != null ? this.Entity.CamId : default(string);
			set
			{
				if(this.Entity != null)
				{
					this.OnCamIdChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.CamId, value))
					{
						this.Entity.CamId = value;
						this.AddConditionalIsDirty();
						this.OnCamIdChanged();
					}
					
					this.RaisePropertyChanged(() => this.CamId);
				}
			}
		}

		/// <summary>
		/// Selection state belongs to the view model only. It is never written to the entity and
		/// never marks anything dirty.
		/// </summary>
		private bool _isSelected;

		public bool IsSelected
		{
			get => _isSelected;
			set
			{
				// GalaSoft's Set returns true only when the value actually changed, and it raises
				// PropertyChanged itself. The callback therefore fires once per real change, not
				// on repeated sets of the same value.
				if (Set(() => IsSelected, ref _isSelected, value))
				{
					OnIsSelectedItemChanged?.Invoke();
				}
			}
		}

		/// <summary>
		/// The IsMapped Property
		/// </summary>
		public bool IsMapped
		{
			// Reads as false when no entity is wrapped, matching the default used by the other
			// properties.
			get => this.Entity != null ? this.Entity.IsMapped : false;
			set
			{
				if(this.Entity != null)
				{
					this.OnIsMappedChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.IsMapped, value))
					{
						this.Entity.IsMapped = value;
						this.AddConditionalIsDirty();
						this.OnIsMappedChanged();
					}
					
					this.RaisePropertyChanged(() => this.IsMapped);
				}
			}
		}

		/// <summary>
		/// The LocationIds Property
		/// </summary>
		public string LocationIds
		{
			get => this.Entity != null ? this.Entity.LocationIds : default(string);
			set
			{
				if(this.Entity != null)
				{
					this.OnLocationIdsChanging(ref value);
					if(!global::System.Object.Equals(this.Entity.LocationIds, value))
					{
						this.Entity.LocationIds = value;
						this.AddConditionalIsDirty();
						this.OnLocationIdsChanged();
					}
					
					this.RaisePropertyChanged(() => this.LocationIds);
				}
			}
		}
		/// <summary>
		/// Stays null when both the first and last names are blank or whitespace at initialisation.
		/// </summary>
		string _crewFullName;

		/// <summary>
		/// Read-only for binding. Its value is assigned only inside OnInitialised.
		/// </summary>
		public string CrewFullName
		{
			get { return _crewFullName; }
		}

		/// <summary>
		/// Remains null unless the four-argument constructor received at least one location.
		/// </summary>
		SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<Lookup>>> _locationList;

		public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<Lookup>>> LocationList
		{
			get { return _locationList; }
			set
			{
				Set(() => LocationList, ref _locationList, value);
			}
		}

		/// <summary>
		/// Holds the last count taken by LocationSelection, not a live count. Toggling an item does
		/// not update it until the command runs again.
		/// </summary>
		int _selectedLocationsCount;

		public int SelectedLocationsCount
		{
			get { return _selectedLocationsCount; }
			set
			{
				Set(() => SelectedLocationsCount, ref _selectedLocationsCount, value);
			}
		}

		#endregion

		#region Commands

		RelayCommand _locationSelectionCommand;

		public RelayCommand LocationSelectionCommand
		{
			get
			{
				// The command is created on first access and then reused, so every binding shares
				// one instance.
				return _locationSelectionCommand ?? (_locationSelectionCommand =
						   new RelayCommand(LocationSelection));
			}
		}

		#endregion

		#region methods

		/// <summary>
		/// Public, so it can be called again after the names change to rebuild CrewFullName.
		/// </summary>
		public void OnInitialised()
		{
			// Whitespace-only names count as missing. The middle name is never used.
			if (!string.IsNullOrWhiteSpace(CrewLastName) && !string.IsNullOrWhiteSpace(CrewFirstName))
			{
				// Example: last name "B" and first name "A" give "B, A".
				_crewFullName = CrewLastName + ", " + CrewFirstName;
			}
			else if (!string.IsNullOrWhiteSpace(CrewLastName))
			{
				// With only a last name "B", the full name is just "B", with no trailing comma.
				_crewFullName = CrewLastName;
			}
			else if (!string.IsNullOrWhiteSpace(CrewFirstName))
			{
				// When both names are blank, none of these branches runs and _crewFullName keeps
				// its previous value, which is null on the first call.
				_crewFullName = CrewFirstName;
			}
			// Raised on every call, whether or not the name changed.
			this.RaisePropertyChanged(() => CrewFullName);
		}

		/// <summary>
		/// A public single-delegate field: assigning it replaces any earlier handler rather than
		/// adding to it. It is invoked from the IsSelected setter and set to null in Cleanup.
		/// </summary>
		public Action OnIsSelectedItemChanged;

		void LocationSelection()
		{
			// Without a location list, for example from the two shorter constructors, the command
			// changes nothing.
			if (LocationList != null)
			{
				// Items whose wrapper Entity is null are not counted. The chained assignment
				// stores the same number in SelectedLocationsCount, which raises a notification,
				// and in the list's SelectedItemCount. Example: 3 items with 2 selected sets both
				// to 2.
				LocationList.SelectedItemCount = SelectedLocationsCount = LocationList.Count(x => x.Entity != null && x.Entity.IsSelected);
			}
		}

		private void GetLocations()
		{
			// An empty list is treated the same as null, so LocationList is never created with
			// zero items.
			if (_workPlanningLocations != null && _workPlanningLocations.Any())
			{
				// Each location becomes a Lookup whose Identifier is PigId and whose Description
				// is PigDescription. That Lookup is wrapped for the multi-select dropdown and then
				// wrapped again as an item view model, keeping the source order. Assigning through
				// the property raises a LocationList change.
				LocationList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<Lookup>>>(NavigationContext, _workPlanningLocations.Select(x => new MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<Lookup>>() { Entity = new MultiSelectDropdownWrapper<Lookup>(NavigationContext) { Item = new Lookup() { Identifier = x.PigId, Description = x.PigDescription } } }).ToList());
			}
		}

		#endregion
		#region Cleanup

		public override void Cleanup()
		{
			// Dropping the handler first means the callback can no longer run while the rest of
			// the teardown proceeds.
			if (OnIsSelectedItemChanged != null)
			{
				OnIsSelectedItemChanged = null;
			}
			if (LocationList != null)
			{
				// The collection is cleaned before it is released. Setting it through the property
				// raises one last LocationList notification.
				LocationList.Cleanup();
				LocationList = null;
			}
			if (_workPlanningLocations != null)
			{
				// This empties the list the caller passed to the constructor, because the field
				// holds that same reference.
				_workPlanningLocations.Clear();
				_workPlanningLocations = null;
			}
			// The base cleanup runs last, after this class has released its own references.
			base.Cleanup();
		}

		#endregion
		/// <summary>
		/// These are the partial hooks called by the property setters. Under C# rules, a hook with
		/// no implementing declaration has its calls removed at compile time, so the setters then
		/// only compare, store, dirty and notify.
		/// </summary>
		partial void OnRankIdChanging(ref string value);
		partial void OnRankIdChanged();
		partial void OnRankChanging(ref string value);
		partial void OnRankChanged();
		partial void OnRankDescriptionChanging(ref string value);
		partial void OnRankDescriptionChanged();
		partial void OnRankShortCodeChanging(ref string value);
		partial void OnRankShortCodeChanged();
		partial void OnDepartmentShortNameChanging(ref string value);
		partial void OnDepartmentShortNameChanged();
		partial void OnDepartmentNameChanging(ref string value);
		partial void OnDepartmentNameChanged();
		partial void OnCrewFirstNameChanging(ref string value);
		partial void OnCrewFirstNameChanged();
		partial void OnCrewMiddleNameChanging(ref string value);
		partial void OnCrewMiddleNameChanged();
		partial void OnCrewLastNameChanging(ref string value);
		partial void OnCrewLastNameChanged();
		partial void OnCrewSignOnChanging(ref Nullable<global::System.DateTime> value);
		partial void OnCrewSignOnChanged();
		partial void OnCrewDueReliefChanging(ref Nullable<global::System.DateTime> value);
		partial void OnCrewDueReliefChanged();
		partial void OnCrewIdChanging(ref string value);
		partial void OnCrewIdChanged();
		partial void OnCrewIdTempChanging(ref string value);
		partial void OnCrewIdTempChanged();
		partial void OnMlaIdChanging(ref string value);
		partial void OnMlaIdChanged();
		partial void OnCertificateNameChanging(ref string value);
		partial void OnCertificateNameChanged();
		partial void OnOtherCertificatesChanging(ref string value);
		partial void OnOtherCertificatesChanged();
		partial void OnExpiryDateChanging(ref Nullable<global::System.DateTime> value);
		partial void OnExpiryDateChanged();
		partial void OnCamIdChanging(ref string value);
		partial void OnCamIdChanged();
		partial void OnIsMappedChanging(ref bool value);
		partial void OnIsMappedChanged();
		partial void OnLocationIdsChanging(ref string value);
		partial void OnLocationIdsChanged();
	}
}
