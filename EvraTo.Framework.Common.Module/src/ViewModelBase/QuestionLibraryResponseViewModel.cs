/*
 * Wraps one question-library entry for binding, validation, save and delete, and keeps its
 * answer-type data in step. When the answer type is the user-defined-list type, it loads the
 * available lists into UserDefinedList and the chosen list's values into UserDefinedListValues.
 * Construction runs OnInitialised, which derives the remark and answer-type flags, may start
 * loading list data, and registers the validations. Later edits flow through the setters: a TypeId
 * change loads list data or clears QalId, and a non-blank QalId change reloads the values. Both
 * loaders use the wrapper's busy state and its current cancellation token, and Cleanup releases
 * the loaded collections, the callback and the commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This class wraps the QuestionLibraryResponse contracts entity and provides a data-bindable and property-validatable "Wrapper" layer for use inside the Views/UI of the application.
    ///</summary> 
    public partial class QuestionLibraryResponseViewModel : BaseEntityWrapper<QuestionLibraryResponse>
    {
        /// <summary>
        /// Callback invoked by RaiseOnSelectionChange when it is set. Cleanup sets it to null so
        /// the wrapper no longer references the handler.
        /// </summary>
        public Action OnSelected;

        /// <summary>
        /// Only the four-argument constructor assigns this, and every other constructor leaves it
        /// false. In those cases OnInitialised never starts loading list data, even for a
        /// user-defined-list question.
        /// </summary>
        private bool _getUserDefinedListData;

        #region Constructor
        /// <summary>
        /// Wraps an existing entity and, through the three-argument form, starts dirty marking.
        /// </summary>
        public QuestionLibraryResponseViewModel(QuestionLibraryResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument because the entity comes from the caller.
        /// OnInitialised runs after the base constructor, so Entity is already set when Remarks and
        /// TypeId are read.
        /// </summary>
        public QuestionLibraryResponseViewModel(QuestionLibraryResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public QuestionLibraryResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new empty QuestionLibraryResponse. With no TypeId yet, OnInitialised only sets
        /// the remark flag and registers the validations.
        /// </summary>
        public QuestionLibraryResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new QuestionLibraryResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #region QuestionLibraryResponseViewModel
        /// <summary>
        /// This is the only constructor that can load list data during construction.
        /// _getUserDefinedListData must be assigned before OnInitialised, which reads it. The
        /// context comes first here, unlike in the other constructors.
        /// </summary>
        public QuestionLibraryResponseViewModel(INavigationContext navigationContext, QuestionLibraryResponse entity,
            bool getUserDefinedListData, bool isStartMakingDirty)
            : base(entity, navigationContext, false, isStartMakingDirty, true)
        {
            _getUserDefinedListData = getUserDefinedListData;
            OnInitialised();
        }
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Get or Set Question Unique Id. 
        /// </summary>
        public string QudId
        {
            get { return (Entity != null ? Entity.QudId : default(string)); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QudId, value))
                    {
                        Entity.QudId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QudId);
                }
            }
        }

        /// <summary>
        /// Get or Set Question Description. 
        /// </summary>
        public string Description
        {
            get { return (Entity != null ? Entity.Description : default(string)); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// Get or Set Question Type Id. 
        /// </summary>
        public string TypeId
        {
            get { return (Entity != null ? Entity.TypeId : default(string)); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TypeId, value))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();
                        // Runs only after a real change, so setting the same TypeId again neither
                        // reloads list data nor clears QalId.
                        OnTypeIdChanged();
                    }
                    RaisePropertyChanged(() => TypeId);
                }
            }
        }

        /// <summary>
        /// Get or Set TypeDescription.
        /// </summary>
        public string TypeDescription
        {
            get { return (Entity != null ? Entity.TypeDescription : default(string)); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TypeDescription, value))
                    {
                        Entity.TypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TypeDescription);
                }
            }
        }

        /// <summary>
        /// Get or Set IsDeleted. 
        /// </summary>
        public bool IsDeleted
        {
            get { return (Entity != null ? Entity.IsDeleted : default(bool)); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets the NumberOfTemplatesMapped.
        /// </summary>
        public int? NumberOfTemplatesMapped
        {
            get { return (Entity == null) ? default(int?) : Entity.NumberOfTemplatesMapped; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NumberOfTemplatesMapped, value))
                    {
                        Entity.NumberOfTemplatesMapped = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfTemplatesMapped);
                }
            }
        }

        /// <summary>
        /// Get or Set Remarks.
        /// </summary>
        public string Remarks
        {
            get { return (Entity != null ? Entity.Remarks : default(string)); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        /// <summary>
        /// Get or Set Question Reference Number. 
        /// </summary>
        public string QuestionReferenceNumber
        {
            get { return (Entity != null ? Entity.QuestionReferenceNumber : default(string)); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuestionReferenceNumber, value))
                    {
                        Entity.QuestionReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuestionReferenceNumber);
                }
            }
        }

        /// <summary>
        /// Get or Set QalId. 
        /// </summary>
        public string QalId
        {
            get { return (Entity != null ? Entity.QalId : default(string)); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QalId, value))
                    {
                        Entity.QalId = value;
                        AddConditionalIsDirty();
                        // Runs only after a real change.
                        OnQalIdChanged();
                    }
                    RaisePropertyChanged(() => QalId);
                }
            }
        }

        /// <summary>
        /// Get or Set VlkIdSource. 
        /// </summary>
        public string VlkIdSource
        {
            get { return (Entity != null ? Entity.VlkIdSource : default(string)); }
            set
            {
                if (Entity != null)
                {
                    // Lets another part of this partial class replace the incoming value through
                    // the ref parameter before it is compared and stored.
                    OnVlkIdSourceChanging(ref value);
                    if (!object.Equals(Entity.VlkIdSource, value))
                    {
                        Entity.VlkIdSource = value;
                        AddConditionalIsDirty();
                        // The setter itself starts no reload. GetUserDefinedList reads VlkIdSource
                        // only at the moment it fetches.
                        OnVlkIdSourceChanged();
                    }
                    RaisePropertyChanged(() => VlkIdSource);
                }
            }
        }

        #region member data

        private bool _isSelected;
        /// <summary>
        /// Backs SelectedUserDefinedListItem. GetUserDefinedList points it at the loaded list entry
        /// whose QalId matches.
        /// </summary>
        private UserDefinedListLibraryResponseViewModel _selectedUserDefinedListItem;
        private SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel> _userDefinedList;
        /// <summary>
        /// Replaced by a new collection on every run of GetUserDefinedListValues and never updated
        /// in place.
        /// </summary>
        private SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel> _userDefinedListValues;
        /// <summary>
        /// Computed from Remarks only in OnInitialised, so later Remarks edits do not recompute it.
        /// </summary>
        private bool _hasQuestionRemark;
        /// <summary>
        /// Set by OnInitialised and OnTypeIdChanged, and read by the QalId validation rule.
        /// </summary>
        private bool _isUserDefinedAnswerType;
        /// <summary>
        /// Starts true. IsEnabled is a plain UI flag that neither touches the entity nor the dirty
        /// state.
        /// </summary>
        private bool _isEnabled = true;

        #endregion

        /// <summary>
        /// Assigns the flag fields directly instead of through their setters, and raises the
        /// notifications itself. The blank check before the TypeId comparison keeps a null or empty
        /// TypeId from matching the UserDefinedList key value.
        /// </summary>
        private void OnInitialised()
        {
            _hasQuestionRemark = !SharedFunctions.CheckHTMLTextBlank(Remarks);
            RaisePropertyChanged(() => HasQuestionRemark);
            if (!string.IsNullOrWhiteSpace(TypeId) && TypeId == QuestionAnswerType.UserDefinedList.GetKeyValue())
            {
                _isUserDefinedAnswerType = true;
                RaisePropertyChanged(() => IsUserDefinedAnswerType);
                if (_getUserDefinedListData)
                {
                    // The task is not awaited, so construction returns before the lists arrive.
                    // The collection properties notify when they are assigned later.
                    var task = GetUserDefinedListData();
                }
            }
            // The QalId rule reads _isUserDefinedAnswerType each time it runs, so it also follows
            // later TypeId changes.
            CreateValidations();
        }

        /// <summary>
        /// Keeps the answer-type flag and the list data in step with a changed TypeId. Unlike
        /// OnInitialised, it loads list data regardless of _getUserDefinedListData.
        /// </summary>
        private void OnTypeIdChanged()
        {
            if (TypeId == QuestionAnswerType.UserDefinedList.GetKeyValue())
            {
                _isUserDefinedAnswerType = true;
                // Fire-and-forget. It loads the lists (only if not loaded yet) and then the values
                // for the current QalId.
                var task = GetUserDefinedListData();
            }
            else
            {
                _isUserDefinedAnswerType = false;
                // Goes through the QalId setter, so a previously chosen list is cleared and the
                // wrapper is marked dirty. OnQalIdChanged then does nothing because the value is
                // blank. Example: switching away from the user-defined-list type with QalId L1
                // sets QalId to null and flags dirty.
                QalId = null;
            }

            RaisePropertyChanged(() => IsUserDefinedAnswerType);
        }

        /// <summary>
        /// Shows the values of the question's user-defined list; they are loaded when the callout opens.
        /// </summary>
        private void ViewUserDefinedListDetail()
        {
            // Fetches again on every command run instead of reusing loaded values. A blank QalId
            // yields an empty UserDefinedListValues.
            _ = GetUserDefinedListValues();
        }

        /// <summary>
        /// Only a non-blank QalId triggers a reload. Setting null or whitespace leaves the
        /// previously loaded values in UserDefinedListValues.
        /// </summary>
        private void OnQalIdChanged()
        {
            if (!string.IsNullOrWhiteSpace(QalId))
            {
                var task = GetUserDefinedListValues();
            }
        }

        private RelayCommand _viewUserDefinedListDetailCommand;
        public RelayCommand ViewUserDefinedListDetailCommand
        {
            get
            {
                // Created lazily on first read and reused afterwards. Cleanup nulls the field, so
                // a later read builds a new command.
                return _viewUserDefinedListDetailCommand ?? (_viewUserDefinedListDetailCommand =
                    new RelayCommand(() => ViewUserDefinedListDetail()));
            }
        }

        /// <summary>
        /// Saves through the maintainer service and returns the service response unchanged. Only
        /// QudId is copied back into the wrapped Entity, so a newly created question receives its
        /// id; other values from the saved result are not pushed into Entity.
        /// </summary>
        protected override async Task<UpdateResponse<QuestionLibraryResponse>> ExecuteSave(
            QuestionLibraryResponse entity,
            System.Threading.CancellationToken token)
        {
            var result = await VMService.DataService.MaintainerService.SaveQuestionLibrary(entity, true, token);

            //Rehydrate entity after Save
            if (result != null && result.Result != null)
            {
                //Refresh Entity with Saved result.
                entity = result.Result;
                // Written straight to Entity, bypassing the QudId setter. This neither marks the
                // wrapper dirty nor raises a change notification.
                Entity.QudId = result.Result.QudId;
            }

            return result;
        }

        protected override async Task<UpdateResponse<QuestionLibraryResponse>> ExecuteDelete(
            QuestionLibraryResponse entity, System.Threading.CancellationToken token)
        {
            // The delete call sends only the QudId of the passed entity.
            var result = await VMService.DataService.MaintainerService.DeleteQuestion(entity.QudId, token);
            // A fresh response is returned instead of the service result, carrying only
            // OperationSuccess. When the service returns null, OperationSuccess keeps its default
            // value.
            var response = new UpdateResponse<QuestionLibraryResponse>();
            if (result != null)
            {
                response.OperationSuccess = result.OperationSuccess;
            }

            return response;
        }

        /// <summary>
        /// Calls OnSelected only when a handler is attached; otherwise it does nothing.
        /// </summary>
        private void RaiseOnSelectionChange()
        {
            if (OnSelected != null)
            {
                OnSelected();
            }
        }

        /// <summary>
        /// Each rule returns an error message, or string.Empty when the value passes. Description
        /// and TypeId are always required. QalId is required only while the answer type is the
        /// user-defined-list type, so a blank QalId is valid for any other TypeId.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => Description, () =>
            {
                if (string.IsNullOrWhiteSpace(Description))
                {
                    return "Question description cannot be blank.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => TypeId, () =>
            {
                if (string.IsNullOrWhiteSpace(TypeId))
                {
                    return "Answer type cannot be blank.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => QalId, () =>
            {
                if (_isUserDefinedAnswerType && string.IsNullOrWhiteSpace(QalId))
                {
                    return "Select user defined list.";
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// Fetches the lists for VlkIdSource, inactive ones included since GetActiveList is false.
        /// It runs only while UserDefinedList is null, so a successful load happens once per
        /// wrapper. If the call is cancelled or returns no items, UserDefinedList stays null and
        /// the next call tries again.
        /// </summary>
        private async Task GetUserDefinedList()
        {
            if (UserDefinedList == null)
            {
                AddIsBusy();
                // Releases the current token before creating a new one, so this load and
                // GetUserDefinedListValues each run under the wrapper's latest current token.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                var request = new UserDefinedListLibraryRequest() { GetActiveList = false, VlkIdSource = VlkIdSource };

                List<UserDefinedListLibraryResponse> userDefinedList = null;
                try
                {
                    if (request != null)
                    {
                        userDefinedList =
                            await VMService.DataService.MaintainerService.GetUserDefinedListLibrary(
                                request, cancelToken);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // In finally so the busy state is undone even on cancellation or failure.
                    // Exceptions other than cancellation still propagate after it runs.
                    RemoveIsBusy();
                }

                if (userDefinedList != null && userDefinedList.Any())
                {
                    UserDefinedList = new SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel>(
                        NavigationContext,
                        userDefinedList.Select(
                            x => new UserDefinedListLibraryResponseViewModel(x, NavigationContext)));
                    // Restores the selection for an already chosen list. string.Equals is an
                    // ordinal, case-sensitive match, and no match yields null.
                    if (!string.IsNullOrWhiteSpace(QalId))
                    {
                        SelectedUserDefinedListItem =
                            UserDefinedList.FirstOrDefault(x => string.Equals(x.QalId, QalId));
                    }
                    else
                    {
                        SelectedUserDefinedListItem = null;
                    }
                }
            }
        }

        /// <summary>
        /// Always ends by assigning a new collection: the fetched values, or an empty collection
        /// when QalId is blank, the call is cancelled or the service returns null. Even with a
        /// blank QalId, it still toggles the busy state and replaces the current token before
        /// skipping the service call.
        /// </summary>
        private async Task GetUserDefinedListValues()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            List<UserDefinedListLibraryResponse> userDefinedListValues = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(QalId))
                {
                    userDefinedListValues =
                        await VMService.DataService.MaintainerService.GetUserDefinedListValues(
                            QalId, cancelToken);
                }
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
                UserDefinedListValues =
                    new SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel>(
                        NavigationContext,
                        userDefinedListValues.Select(
                            x => new UserDefinedListLibraryResponseViewModel(x, NavigationContext)));
            }
            else
            {
                UserDefinedListValues =
                    new SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Awaits the list load before starting the values load, so the two never overlap on the
        /// busy state or the current token.
        /// </summary>
        private async Task GetUserDefinedListData()
        {
            await GetUserDefinedList();
            await GetUserDefinedListValues();
        }

        private RelayCommand _viewQuestionCommand;

        public RelayCommand ViewQuestionCommand
        {
            get
            {
                // Created lazily on first read, like ViewUserDefinedListDetailCommand, and reset
                // to null by Cleanup.
                return _viewQuestionCommand ?? (_viewQuestionCommand =
                    new RelayCommand(ViewQuestion));
            }
        }

        /// <summary>
        /// Opens the question read-only, with ParentId taken from the base ID. A VlkIdSource equal
        /// to the Rules source key goes to the alert maintainer question view. Any other or blank
        /// source goes to the standard question view.
        /// </summary>
        private void ViewQuestion()
        {
            InspectionMaintainerNavigationParameter navigationParameter = new InspectionMaintainerNavigationParameter
            {
                ParentId = ID,
                QuestionId = QudId,
                IsViewMode = true,
                VlkIdSource = VlkIdSource
            };
            if (!string.IsNullOrWhiteSpace(VlkIdSource) && VlkIdSource == QuestionnaireLibrarySourceType.Rules.GetKeyValue())
            {
                VMService.ModuleNavigationService.Common.NavigateAddEditAlertMaintainerQuestionView(NavigationContext, navigationParameter);
            }
            else
            {
                VMService.ModuleNavigationService.Common.NavigateAddEditQuestionView(NavigationContext, navigationParameter);
            }
        }

        /// <summary>
        /// Cleans up each loaded collection and the selected item before dropping them, then clears
        /// the callback and both commands. The base Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_userDefinedList != null)
            {
                _userDefinedList.Cleanup();
                _userDefinedList = null;
            }
            if (_userDefinedListValues != null)
            {
                _userDefinedListValues.Cleanup();
                _userDefinedListValues = null;
            }
            if (_selectedUserDefinedListItem != null)
            {
                _selectedUserDefinedListItem.Cleanup();
                _selectedUserDefinedListItem = null;
            }
            OnSelected = null;
            _viewUserDefinedListDetailCommand = null;
            _viewQuestionCommand = null;

            base.Cleanup();
        }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
                RaisePropertyChanged(() => IsEnabled);
            }
        }

        #endregion


        partial void OnVlkIdSourceChanging(ref string value);
        /// <summary>
        /// Called only after VlkIdSource actually changed and was stored, and before its change
        /// notification.
        /// </summary>
        partial void OnVlkIdSourceChanged();

        /// <summary>
        /// Setting this only notifies. Choosing an item here does not change QalId and does not
        /// mark the wrapper dirty.
        /// </summary>
        public UserDefinedListLibraryResponseViewModel SelectedUserDefinedListItem
        {
            get { return _selectedUserDefinedListItem; }
            set
            {
                _selectedUserDefinedListItem = value;
                RaisePropertyChanged(() => SelectedUserDefinedListItem);
            }
        }

        /// <summary>
        /// Stays null until GetUserDefinedList receives a non-empty result, and that null state is
        /// what lets the next load retry.
        /// </summary>
        public SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel> UserDefinedList
        {
            get { return _userDefinedList; }
            set
            {
                _userDefinedList = value;
                RaisePropertyChanged(() => UserDefinedList);
            }
        }

        public SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel> UserDefinedListValues
        {
            get { return _userDefinedListValues; }
            set
            {
                _userDefinedListValues = value;
                RaisePropertyChanged(() => UserDefinedListValues);
            }
        }

        /// <summary>
        /// Setting it only notifies; it does not write Remarks.
        /// </summary>
        public bool HasQuestionRemark
        {
            get { return _hasQuestionRemark; }
            set
            {
                _hasQuestionRemark = value;
                RaisePropertyChanged(() => HasQuestionRemark);
            }
        }

        /// <summary>
        /// Setting it directly changes the QalId rule's outcome, but it starts no load and leaves
        /// TypeId unchanged.
        /// </summary>
        public bool IsUserDefinedAnswerType
        {
            get { return _isUserDefinedAnswerType; }
            set
            {
                _isUserDefinedAnswerType = value;
                RaisePropertyChanged(() => IsUserDefinedAnswerType);
            }
        }
    }
}
