/*
 * Wraps one additional detail event mapping entity for the UI. Each business property reads and
 * writes the wrapped Entity, marks the wrapper dirty only on a real change, and raises property
 * change. At construction the answer type string sets one of five control flags: date, numeric,
 * yes/no, text or user defined list. Those flags decide which required-value validations are
 * registered, and maintainer checks on sort number, answer type and name are added for every row.
 * For a user defined list answer, the list library and then the chosen list's values are fetched
 * asynchronously with busy counting and cancellation, and a saved answer is preselected. Changes
 * to EamIsActive reach a parent through IsActiveChanged, and Cleanup releases delegates, commands
 * and loaded list view models before the base cleanup.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class EnvironmentAdditionalDetailEventMappingResponseViewModel : BaseEntityWrapper<EnvironmentAdditionalDetailEventMappingResponse>
	{
		/// <summary>
		/// These five flags say which input control the row shows. OnInitialised sets them once
		/// from EalIdAnswerType, and CreateValidations reads them to decide which value field is
		/// required.
		/// </summary>
		private bool _isNumericControl;
		private bool _isYesNoControl;
		private bool _isDateControl;
		private bool _isTextboxControl;
		private bool _isUserDefineListControl;
		/// <summary>
		/// When true, UpdateIsRequired reports the row as not required even if IsMandatory is set.
		/// </summary>
		private bool _isViewMode;
		private string _radioButtonGroupName;
		/// <summary>
		/// Backs EarValue, which OnInitialised seeds from EarValueBit for yes/no rows. The EarValue
		/// setter does not write back to the entity.
		/// </summary>
		private bool _earValue;
		private bool _isRequired;
		/// <summary>
		/// When true, CreateValidations skips the mandatory-answer checks and enforces the
		/// maintainer checks on sort number, answer type and name instead.
		/// </summary>
		private bool _isUsedByMaintainer;

		/// <summary>
		/// To trigger the IsActive status has changed to pass the changes to the VesselAdditionalDetailCollectionControlViewModel
		/// for further validation
		/// </summary>
		public Action<EnvironmentAdditionalDetailEventMappingResponseViewModel> IsActiveChanged;

		/// <summary>
		/// To trigger the IsSelection status has changed to pass the changes to the VesselAdditionalDetailCollectionControlViewModel
		/// for further validation
		/// </summary>
		public Action<EnvironmentAdditionalDetailEventMappingResponseViewModel> IsSelectionChanged;

		private bool _isSelected;

		private bool _isSelectionEnabled;

		private int _additionalDetailNumber;

		/// <summary>
		/// Values of the user defined list chosen by EllId. GetUserDefinedListValues fills this; it
		/// stays null until a non-blank EllId has been loaded.
		/// </summary>
		private SpecialisedObservableCollection<EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel> _userDefinedListValues;
		private EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel _selectedUserDefinedListValue;
		/// <summary>
		/// Entry of UserDefinedList whose EllId matches this row's EllId; it is set after the
		/// library loads.
		/// </summary>
		private EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel _selectedUserDefinedListItem;
		/// <summary>
		/// Library of user defined lists. It is loaded once, and only kept when the service returns
		/// at least one entry.
		/// </summary>
		private SpecialisedObservableCollection<EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel> _userDefinedList;

		#region Business Entity Properties

		/// <summary>
		/// The business properties below share one pattern. With no Entity the getter returns null,
		/// false or 0 and the setter does nothing. Otherwise the entity is written and marked dirty
		/// only when the value differs, and the change notification is raised even when the value
		/// is equal.
		/// </summary>
		public string SourceId
		{
			get => Entity?.SourceId;
			set
			{
				// A null Entity makes the assignment a silent no-op, so bindings never throw
				// before an entity is attached.
				if (Entity != null)
				{
					if (!Equals(Entity.SourceId, value))
					{
						Entity.SourceId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SourceId);
				}
			}
		}
		public string SourceType
		{
			get => Entity?.SourceType;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.SourceType, value))
					{
						Entity.SourceType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SourceType);
				}
			}
		}
		public string VesselId
		{
			get => Entity?.VesselId;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselId);
				}
			}
		}
		public string EntId
		{
			get => Entity?.EntId;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.EntId, value))
					{
						Entity.EntId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EntId);
				}
			}
		}
		public string EadIdAttribute
		{
			get => Entity?.EadIdAttribute;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.EadIdAttribute, value))
					{
						Entity.EadIdAttribute = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EadIdAttribute);
				}
			}
		}
		public string AttributeName
		{
			get => Entity?.AttributeName;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AttributeName, value))
					{
						Entity.AttributeName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AttributeName);
				}
			}
		}
		public string AttributeDescription
		{
			get => Entity?.AttributeDescription;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.AttributeDescription, value))
					{
						Entity.AttributeDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AttributeDescription);
				}
			}
		}
		public string EamMappingId
		{
			get => Entity?.EamMappingId;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.EamMappingId, value))
					{
						Entity.EamMappingId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EamMappingId);
				}
			}
		}
		public string EalIdAnswerType
		{
			get => Entity?.EalIdAnswerType;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.EalIdAnswerType, value))
					{
						Entity.EalIdAnswerType = value;
						AddConditionalIsDirty();
						// Runs only on a real change. It switches the user defined list flag,
						// starts or clears the list data, and runs after the dirty mark so the new
						// type is already on the entity.
						OnEalIdAnswerTypeChanged();
					}
					RaisePropertyChanged(() => EalIdAnswerType);
				}
			}
		}
		public string AnswerTypeName
		{
			get => Entity?.AnswerTypeName;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.AnswerTypeName, value))
					{
						Entity.AnswerTypeName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AnswerTypeName);
				}
			}
		}
		public bool IsMandatory
		{
			// A missing entity counts as not mandatory, so UpdateIsRequired yields false.
			get => Entity?.IsMandatory ?? false;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.IsMandatory, value))
					{
						Entity.IsMandatory = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsMandatory);
				}
			}
		}
		public string EarId
		{
			get => Entity?.EarId;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.EarId, value))
					{
						Entity.EarId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EarId);
				}
			}
		}
		public decimal? EarValueNumeric
		{
			get => Entity?.EarValueNumeric;
			set
			{

				if (Entity != null)
				{
					// Equals compares the boxed nullable values, so null to null is no change, and
					// null to 0 is a change.
					if (!Equals(Entity.EarValueNumeric, value))
					{
						Entity.EarValueNumeric = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EarValueNumeric);
				}
			}
		}
		public string EarValueText
		{
			get => Entity?.EarValueText;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.EarValueText, value))
					{
						Entity.EarValueText = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EarValueText);
				}
			}
		}
		public DateTime? EarValueDate
		{
			get => Entity?.EarValueDate;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.EarValueDate, value))
					{
						Entity.EarValueDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EarValueDate);
				}
			}
		}
		public bool? EarValueBit
		{
			get => Entity?.EarValueBit;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.EarValueBit, value))
					{
						Entity.EarValueBit = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EarValueBit);
				}
			}
		}
		public bool? EarDeleted
		{
			get => Entity?.EarDeleted;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.EarDeleted, value))
					{
						Entity.EarDeleted = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EarDeleted);
				}
			}
		}
		public int MappedEventCount
		{
			get => Entity?.MappedEventCount ?? 0;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.MappedEventCount, value))
					{
						Entity.MappedEventCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MappedEventCount);
				}
			}
		}
		public bool EamIsActive
		{
			get => Entity?.EamIsActive ?? false;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.EamIsActive, value))
					{
						Entity.EamIsActive = value;
						AddConditionalIsDirty();
						// Calls the parent's handler only when the flag actually changed, so
						// repeated assignment of the same value does not re-trigger parent
						// validation.
						OnEamIsActiveChanged();
					}
					RaisePropertyChanged(() => EamIsActive);
				}
			}
		}
		public bool EadIsActive
		{
			get => Entity?.EadIsActive ?? false;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.EadIsActive, value))
					{
						Entity.EadIsActive = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EadIsActive);
				}
			}
		}

		public int EamSortNo
		{
			get => Entity?.EamSortNo ?? 0;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.EamSortNo, value))
					{
						Entity.EamSortNo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EamSortNo);
				}
			}
		}
		public DateTime? EamCreatedDate
		{
			get => Entity?.EamCreatedDate;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.EamCreatedDate, value))
					{
						Entity.EamCreatedDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EamCreatedDate);
				}
			}
		}
		public string EllId
		{
			get => Entity?.EllId;
			set
			{

				if (Entity != null)
				{
					if (!Equals(Entity.EllId, value))
					{
						Entity.EllId = value;
						AddConditionalIsDirty();
						// Partial hook. If no other part of the class implements it, this call
						// does nothing.
						OnEllIdChanged();
					}
					RaisePropertyChanged(() => EllId);
				}
			}
		}



		#endregion

		/// <summary>
		/// Filled with AttributeName, for example "Fuel Type" gives "Fuel Type is required.".
		/// </summary>
		private string _requiredStringMessage = "{0} is required.";

		public EnvironmentAdditionalDetailEventMappingResponseViewModel(EnvironmentAdditionalDetailEventMappingResponse entity,
			INavigationContext context,
			bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
		{
			OnInitialised();
		}

		/// <summary>
		/// Wraps a freshly created empty entity, so every entity-backed property starts from that
		/// entity's defaults.
		/// </summary>
		public EnvironmentAdditionalDetailEventMappingResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EnvironmentAdditionalDetailEventMappingResponse(), context, true, isStartMarkingDirty)
		{
			OnInitialised();
		}

		/// <summary>
		/// Order matters here. The control flags must be set before CreateValidations reads their
		/// fields, and the yes/no group name and EarValue are set before validation is built.
		/// </summary>
		private void OnInitialised()
		{
			// Each flag is an exact string match against the key value of one response type. An
			// unknown or null answer type leaves all five false, so only the maintainer checks are
			// registered.
			IsDateControl = EalIdAnswerType == AdditionalDetailResponseType.Date.GetKeyValue();
			IsNumericControl = EalIdAnswerType == AdditionalDetailResponseType.Numeric.GetKeyValue();
			IsYesNoControl = EalIdAnswerType == AdditionalDetailResponseType.YesNo.GetKeyValue();
			IsTextboxControl = EalIdAnswerType == AdditionalDetailResponseType.Text.GetKeyValue();
			IsUserDefineListControl = EalIdAnswerType == AdditionalDetailResponseType.UsedDefinedList.GetKeyValue();
			if (IsYesNoControl)
			{
				SetRadioButtonGroupName();
				// A missing EarValueBit shows as false in the radio buttons, but the EarValueBit
				// validation still sees it as unanswered.
				EarValue = EarValueBit ?? false;
			}

			UpdateIsRequired();
			CreateValidations();

			// The load is started and not awaited, so the constructor returns before the list data
			// arrives.
			if (IsUserDefineListControl)
				ViewUserDefinedListDetail();
		}

		private void OnEalIdAnswerTypeChanged()
		{
			// The backing field is set directly and the notification is raised once below. The
			// flag changes without going through the setter.
			if (EalIdAnswerType == AdditionalDetailResponseType.UsedDefinedList.GetKeyValue())
			{
				_isUserDefineListControl = true;
				// Not awaited, so the EalIdAnswerType setter returns while the list and its values
				// are still loading.
				var task = GetUserDefinedListData();
			}
			else
			{
				_isUserDefineListControl = false;
				// Goes through the EllId setter, so a previously chosen list marks the entity
				// dirty and runs OnEllIdChanged.
				EllId = null;
			}
			RaisePropertyChanged(() => IsUserDefineListControl);
		}

		private void OnEamIsActiveChanged()
		{
			if (IsActiveChanged != null)
			{
				IsActiveChanged(this);
			}
		}

		#region Commands

		private RelayCommand _noOfMappedEventsCommand;
		/// <summary>
		/// Created lazily on first use. The command can only run when the row has at least one
		/// mapped event.
		/// </summary>
		public RelayCommand NoOfMappedEventsCommand => _noOfMappedEventsCommand ?? (_noOfMappedEventsCommand = new RelayCommand(OpenMappedEventsDetails, CanOpenMappedEventsDetails));

		private RelayCommand _viewUserDefinedListDetailCommand;
		public RelayCommand ViewUserDefinedListDetailCommand => _viewUserDefinedListDetailCommand ?? (_viewUserDefinedListDetailCommand = new RelayCommand(ViewUserDefinedListDetail));

		#endregion

		/// <summary>
		/// The chained constructor runs OnInitialised while IsViewMode is still false.
		/// UpdateIsRequired is called again here so that view mode turns IsRequired off.
		/// </summary>
		public EnvironmentAdditionalDetailEventMappingResponseViewModel(bool isViewMode, EnvironmentAdditionalDetailEventMappingResponse entity, INavigationContext context, bool isSetStarMarkDirty = true)
			: this(entity, context, isSetStarMarkDirty)
		{
			IsViewMode = isViewMode;
			UpdateIsRequired();
		}

		public void UpdateIsRequired()
		{
			// For example, a mandatory row opened in view mode gives true && false, so it is not
			// flagged as required.
			IsRequired = !IsViewMode && IsMandatory;
		}
		/// <summary>
		/// Called only from OnInitialised. Validations are registered once for the answer type and
		/// IsMandatory value held at construction, and later changes to either do not add or remove
		/// rules.
		/// </summary>
		private void CreateValidations()
		{
			if (IsMandatory)
			{
				// At most one of these blocks applies, because each flag came from a different
				// exact match on the same answer type string.
				if (_isDateControl)
					AddPropertyValidation(() => EarValueDate, () =>
					{
						if (!EarValueDate.HasValue && !IsUsedByMaintainer)
							return string.Format(_requiredStringMessage, AttributeName);
						return string.Empty;
					});
				if (_isNumericControl)
					AddPropertyValidation(() => EarValueNumeric, () =>
					{
						if (!EarValueNumeric.HasValue && !IsUsedByMaintainer)
							return string.Format(_requiredStringMessage, AttributeName);
						return string.Empty;
					});
				if (_isYesNoControl)
					AddPropertyValidation(() => EarValueBit, () =>
					{
						if (!EarValueBit.HasValue && !IsUsedByMaintainer)
							return string.Format(_requiredStringMessage, AttributeName);
						return string.Empty;
					});

				if (_isTextboxControl)
					AddPropertyValidation(() => EarValueText, () =>
					{
						//The IsUsedByMaintainer is used to avoid the validation when doing Master maintainance
						if (string.IsNullOrWhiteSpace(EarValueText) && !IsUsedByMaintainer)
							return string.Format(_requiredStringMessage, AttributeName);
						return string.Empty;
					});

				if (_isUserDefineListControl)
				{
					// The user defined list answer is checked on the selected value, not on EllId.
					// A row with a list chosen but no value picked still fails.
					AddPropertyValidation(() => SelectedUserDefinedListValue, () =>
					{
						if (SelectedUserDefinedListValue == null && !IsUsedByMaintainer)
						{
							return string.Format(_requiredStringMessage, AttributeName);
						}
						return string.Empty;
					});
				}
			}

			//Required Validations
			AddPropertyValidation(() => EamSortNo, () =>
			{
				// Only an exact 0 is reported, and only in maintainer use; in normal answer entry
				// the sort number is never checked.
				if (EamSortNo == 0 && IsUsedByMaintainer)
					return string.Format("Value should be greater than 0.", "Seq No.");

				return null;
			});

			// Both this rule and the AttributeName rule fire only for maintainers, since normal
			// rows take the answer type and name from existing data.
			AddPropertyValidation(() => EalIdAnswerType, () =>
			{
				if (string.IsNullOrWhiteSpace(EalIdAnswerType) && IsUsedByMaintainer)
				{
					return string.Format("{0} cannot be blank", "Answer Type");
				}

				return null;
			});

			AddPropertyValidation(() => AttributeName, () =>
			{
				if (string.IsNullOrWhiteSpace(AttributeName) && IsUsedByMaintainer)
				{
					return string.Format("{0} cannot be blank", "Name");
				}

				return null;
			});
		}

		/// <summary>
		/// Counter shared by all rows, so each yes/no row gets its own radio button group.
		/// </summary>
		private static int _index;

		public void SetRadioButtonGroupName()
		{
			// Post-increment, so the first yes/no row gets "RadioButtonGroup0" and the next
			// "RadioButtonGroup1". Group names stay distinct across all instances for the life of
			// the process.
			RadioButtonGroupName = "RadioButtonGroup" + _index++;
		}

		private void OpenMappedEventsDetails()
		{
			// Passes this row to the dialog, so the dialog works on the same wrapper instance.
			VMService.ModuleNavigationService.MarineMaintenance.NavigateToMappedEventsWithAdditionalDetailsDialog(NavigationContext, this);
		}

		private bool CanOpenMappedEventsDetails()
		{
			// Any non-zero count enables the command, including a negative count.
			return MappedEventCount != 0;
		}

		/// <summary>
		/// Loads the user defined list and its values, so the choices can be shown.
		/// </summary>
		private void ViewUserDefinedListDetail()
		{
			// The command returns at once; the load continues in the background and updates the
			// bound collections when it completes.
			var task = GetUserDefinedListData();
		}

		/// <summary>
		/// The library is awaited before the values. GetUserDefinedListValues then reads EllId
		/// after the library selection has been resolved.
		/// </summary>
		private async Task GetUserDefinedListData()
		{
			//asyn method
			await GetUserDefinedList();
			await GetUserDefinedListValues();
		}

		private async Task GetUserDefinedList()
		{
			// Skips the call once a library has been kept. An empty or cancelled result leaves
			// this null, so the next call fetches again.
			if (UserDefinedList == null)
			{
				// The busy count is raised here and always lowered in the finally block, so
				// cancellation or a thrown service error cannot leave the view stuck busy.
				AddIsBusy();
				var cancelToken = GetCurrentCancellationToken();
				EnvmanAdditionalDetailsAnswerListLibraryRequest request = new EnvmanAdditionalDetailsAnswerListLibraryRequest
				{
					IsDeleted = false
				};
				List<EnvmanAdditionalDetailsAnswerListLibraryResponse> userDefinedList = null;

				try
				{
					if (request != null)
					{
						// Cancellation is swallowed, leaving userDefinedList null, so nothing
						// below is assigned.
						userDefinedList = await VMService.DataService.VesselEnvManService.GetUserDefinedListLibrary(request, cancelToken);
					}
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}

				if (userDefinedList != null && userDefinedList.Any())
				{
					UserDefinedList = new SpecialisedObservableCollection<EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel>(NavigationContext,
					   userDefinedList.Select(x => new EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel(x, NavigationContext)));

					//This section is used when dealing with UsedDefindList selection
					if(!string.IsNullOrWhiteSpace(EllId))
					{
						// Ordinal, case-sensitive match on EllId. No match, or an EllId that is
						// not in the library, leaves the selection null.
						SelectedUserDefinedListItem = UserDefinedList.FirstOrDefault(x => string.Equals(x.EllId, EllId));
					}
					else
					{
						SelectedUserDefinedListItem = null;
					}
				}
			}
		}


		private async Task GetUserDefinedListValues()
		{
			// Loads values only when a list is chosen and none are loaded yet. Because a failed
			// fetch stores an empty collection, values are fetched at most once per instance.
			if (!string.IsNullOrWhiteSpace(EllId) && UserDefinedListValues == null)
			{
				AddIsBusy();
				var cancelToken = GetCurrentCancellationToken();
				List<EnvmanAdditionalDetailsAnswerListLibraryResponse> userDefinedListValues = null;

				try
				{
					userDefinedListValues = await VMService.DataService.VesselEnvManService.GetUserDefinedListValues(EllId, cancelToken);
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}

				if (userDefinedListValues != null)
				{
					UserDefinedListValues = new SpecialisedObservableCollection<EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel>(NavigationContext,
					   userDefinedListValues.Select(x => new EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel(x, NavigationContext)));
				}
				else
				{
					// An empty collection rather than null marks the values as loaded, so
					// GetUserDefinedListValues will not call the service again.
					UserDefinedListValues = new SpecialisedObservableCollection<EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel>(NavigationContext);
				}

				//This is used for pre-selection/editing of selected value
				if (Entity != null && Entity.AnswerList != null && Entity.AnswerList.Any())
				{
					if (UserDefinedListValues != null && UserDefinedListValues.Any())
					{
						// Matches against the EllId of the first saved answer only. The field is
						// set directly and one notification follows, so the setter's notification
						// is not raised twice.
						_selectedUserDefinedListValue = UserDefinedListValues.FirstOrDefault(x => x.EllId == Entity.AnswerList.Select(y => y.EllId).FirstOrDefault());
					}
					// Raised whenever saved answers exist, even when no values loaded and the
					// selection was left as it was.
					RaisePropertyChanged(() => SelectedUserDefinedListValue);
				}
			}
		}
		public override void Cleanup()
		{
			// Dropping the parent's delegates lets the parent and this row be collected
			// independently.
			if (IsActiveChanged != null)
			{
				IsActiveChanged = null;
			}

			if (IsSelectionChanged != null)
			{
				IsSelectionChanged = null;
			}

			if (_noOfMappedEventsCommand != null)
			{
				_noOfMappedEventsCommand = null;
			}

			if (_viewUserDefinedListDetailCommand != null)
			{
				_viewUserDefinedListDetailCommand = null;
			}

			if (_userDefinedListValues != null)
			{
				// Each value view model is cleaned before its collection, then the field is nulled
				// so a later Cleanup call skips it.
				if (_userDefinedListValues.Any())
					_userDefinedListValues.ForEach(x => x.Cleanup());
				_userDefinedListValues.Cleanup();
				_userDefinedListValues = null;
			}


			if (_selectedUserDefinedListValue != null)
			{
				_selectedUserDefinedListValue.Cleanup();
				_selectedUserDefinedListValue = null;
			}

			if (_userDefinedList != null)
			{
				_userDefinedList.Cleanup();
				_userDefinedList = null;
			}

			if (_selectedUserDefinedListItem != null)
			{
				_selectedUserDefinedListItem.Cleanup();
				_selectedUserDefinedListItem = null;
			}

			// Base cleanup runs last, after everything this class owns has been released.
			base.Cleanup();
		}
		partial void OnEllIdChanged();

        public bool IsNumericControl
        {
            get { return _isNumericControl; }
            set
            {
                _isNumericControl = value;
                RaisePropertyChanged(() => IsNumericControl);
            }
        }

        public bool IsYesNoControl
        {
            get { return _isYesNoControl; }
            set
            {
                _isYesNoControl = value;
                RaisePropertyChanged(() => IsYesNoControl);
            }
        }

        public bool IsDateControl
        {
            get { return _isDateControl; }
            set
            {
                _isDateControl = value;
                RaisePropertyChanged(() => IsDateControl);
            }
        }

        public bool IsTextboxControl
        {
            get { return _isTextboxControl; }
            set
            {
                _isTextboxControl = value;
                RaisePropertyChanged(() => IsTextboxControl);
            }
        }

        public bool IsUserDefineListControl
        {
            get { return _isUserDefineListControl; }
            set
            {
                // Used by OnInitialised. OnEalIdAnswerTypeChanged writes the field directly and
                // raises the same notification itself.
                _isUserDefineListControl = value;
                RaisePropertyChanged(() => IsUserDefineListControl);
            }
        }

        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                _isViewMode = value;
                RaisePropertyChanged(() => IsViewMode);
            }
        }

        public string RadioButtonGroupName
        {
            get { return _radioButtonGroupName; }
            set
            {
                _radioButtonGroupName = value;
                RaisePropertyChanged(() => RadioButtonGroupName);
            }
        }

        public bool EarValue
        {
            get { return _earValue; }
            set
            {
                _earValue = value;
                RaisePropertyChanged(() => EarValue);
            }
        }

        public bool IsRequired
        {
            get { return _isRequired; }
            set
            {
                _isRequired = value;
                RaisePropertyChanged(() => IsRequired);
            }
        }

        public bool IsUsedByMaintainer
        {
            get { return _isUsedByMaintainer; }
            set
            {
                _isUsedByMaintainer = value;
                RaisePropertyChanged(() => IsUsedByMaintainer);
            }
        }

        public SpecialisedObservableCollection<EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel> UserDefinedListValues
        {
            get { return _userDefinedListValues; }
            set
            {
                // No clean-up of the previous collection happens here; old values are released
                // only through Cleanup.
                _userDefinedListValues = value;
                RaisePropertyChanged(() => UserDefinedListValues);
            }
        }

        public EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel SelectedUserDefinedListValue
        {
            get { return _selectedUserDefinedListValue; }
            set
            {
                // Setting this raises notification, which lets a binding re-run the required-value
                // validation registered on this property.
                _selectedUserDefinedListValue = value;
                RaisePropertyChanged(() => SelectedUserDefinedListValue);
            }
        }

        public EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel SelectedUserDefinedListItem
        {
            get { return _selectedUserDefinedListItem; }
            set
            {
                _selectedUserDefinedListItem = value;
                RaisePropertyChanged(() => SelectedUserDefinedListItem);
            }
        }

        public SpecialisedObservableCollection<EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel> UserDefinedList
        {
            get { return _userDefinedList; }
            set
            {
                // Assigned by GetUserDefinedList only when the service returned at least one
                // entry.
                _userDefinedList = value;
                RaisePropertyChanged(() => UserDefinedList);
            }
        }
	}
}
