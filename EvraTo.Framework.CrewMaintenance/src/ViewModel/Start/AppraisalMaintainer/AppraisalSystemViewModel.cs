/*
 * Drives an appraisal form editor. RefreshAsync turns a navigation parameter into a form id and
 * edit, view and map flags, then sets the title and page URL. It loads three lookup dropdowns in
 * parallel and then either loads the form by id or resets every editing collection for a new form.
 * Messenger registrations in the constructor let other screens push appraisal loads, section and
 * subsection edits and mapped questions into this model. Commands are created on first use, and
 * their enabled state is re-evaluated in RaiseCommandChanges. Saving a form marked as default
 * first asks the server whether a default form already exists.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using Unity;

using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

using Telerik.Windows.Controls;

using EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer;
using EvraTo.Contracts.Custom.Maintainer;


#endregion

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    public partial class AppraisalSystemViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Set by CheckDefaultFormExistsAsync; if that call is cancelled the assignment is skipped
        /// and the value from the previous check remains.
        /// </summary>
        private bool _isDefaultExists;
        private List<ScaleGenericColumn> _columnList;
        /// <summary>
        /// Null or whitespace means a new form: it selects the "Add" title and the cleanup path in
        /// RefreshAsync, and Cancel reloads using this value.
        /// </summary>
        private string _formId;
        /// <summary>
        /// Taken from the "CanMapClient" navigation flag; only updated when a dictionary parameter
        /// carries that key.
        /// </summary>
        private bool _canMap;
        /// <summary>
        /// Built from the FilledBy lookup with LongDescription blanked; left unchanged when the
        /// lookup returns nothing or is cancelled.
        /// </summary>
        private List<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<Lookup>>> _filledByList;
        private bool _canSkipCloseAfterSave;
        private List<MenuItem> _contextMenu;
        private string _scale;
        private SectionsQuestionsCollectionViewModel _sectionsQuestionsList;
        private IDragDropHandler _sectionsQuestionsTreeDragDropManager;
        private AppraiserCommentsEditableCollection _appraiserCommentsList;
        private AppraisalMaintainerFormDetailsResponseViewModel _formDetails;
        private SpecialisedObservableCollection<Lookup> _categoryList;
        private SpecialisedObservableCollection<Lookup> _commentTypeList;
        private bool _canEditView;
        private bool _canEditQuestion;
        private SpecialisedObservableCollection<QuestionLibraryToMapAppraisalFormsResponseViewModel> _questionDetailList;
        private int _mappedQuestionCount;
        private RelayCommand _cancelCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _submitCommand;
        private RelayCommand _formPreviewCommand;
        private RelayCommand _addSectionCommand;
        private RelayCommand _editCommand;
        private RelayCommand _addSubSectionCommand;
        private RelayCommand _deleteCommand;
        private RelayCommand _mapQuestionsCommand;
        private RelayCommand _unMapQuestionsCommand;

        #endregion
        #region Properties

        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }

        public string Scale
        {
            get { return _scale; }
            set { Set(() => Scale, ref _scale, value); }
        }

        public SectionsQuestionsCollectionViewModel SectionsQuestionsList
        {
            get { return _sectionsQuestionsList; }
            set { Set(() => SectionsQuestionsList, ref _sectionsQuestionsList, value); }
        }

        public IDragDropHandler SectionsQuestionsTreeDragDropManager
        {
            get { return _sectionsQuestionsTreeDragDropManager; }
            set { Set(ref _sectionsQuestionsTreeDragDropManager, value); }
        }

        public AppraiserCommentsEditableCollection AppraiserCommentsList
        {
            get { return _appraiserCommentsList; }
            set { Set(() => AppraiserCommentsList, ref _appraiserCommentsList, value); }
        }

        public int AppraiserCommentsListCount
        {
            get
            {
                // Counts only comments not flagged deleted, with a null IsDeleted counted as not
                // deleted, and gives 0 for a null list. For example, three entries flagged true,
                // false and null give 2.
                return AppraiserCommentsList?.Count(x => !x.Entity.IsDeleted.GetValueOrDefault()) ?? 0;
            }
        }

        public AppraisalMaintainerFormDetailsResponseViewModel FormDetails
        {
            get { return _formDetails; }
            set { Set(() => FormDetails, ref _formDetails, value); }
        }

        public SpecialisedObservableCollection<Lookup> CategoryList
        {
            get { return _categoryList; }
            set { Set(() => CategoryList, ref _categoryList, value); }
        }

        public SpecialisedObservableCollection<Lookup> CommentTypeList
        {
            get { return _commentTypeList; }
            set { Set(() => CommentTypeList, ref _commentTypeList, value); }
        }

        public bool CanEditView
        {
            get { return _canEditView; }
            set { Set(() => CanEditView, ref _canEditView, value); }
        }

        public bool CanEditQuestion
        {
            get { return _canEditQuestion; }
            set { Set(() => CanEditQuestion, ref _canEditQuestion, value); }
        }

        public SpecialisedObservableCollection<QuestionLibraryToMapAppraisalFormsResponseViewModel> QuestionDetailList
        {
            get { return _questionDetailList; }
            set { Set(() => QuestionDetailList, ref _questionDetailList, value); }
        }

        public int MappedQuestionCount
        {
            get { return _mappedQuestionCount; }
            set { Set(() => MappedQuestionCount, ref _mappedQuestionCount, value); }
        }

        public RelayCommand CancelCommand
        {
           
            // No can-execute predicate, so Cancel is always enabled.
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel)); }
        }

        public RelayCommand SaveCommand
        {
            // Enabled only while the navigation context reports unsaved changes;
            // RaiseCommandChanges re-evaluates it.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveExecution, CanSave)); }
        }

        public RelayCommand SubmitCommand
        {
            get { return _submitCommand ?? (_submitCommand = new RelayCommand(SubmitForm ,CanSubmitForm)); }
        }

        public RelayCommand FormPreviewCommand
        {
            get { return _formPreviewCommand ?? (_formPreviewCommand = new RelayCommand(FormPreview)); }
        }

        public RelayCommand AddSectionCommand
        {
            get { return _addSectionCommand ?? (_addSectionCommand = new RelayCommand(AddSection)); }
        }

        public RelayCommand EditCommand
        {
            get { return _editCommand ?? (_editCommand = new RelayCommand(Edit, CanEdit)); }
        }

        public RelayCommand AddSubSectionCommand
        {
            get { return _addSubSectionCommand ?? (_addSubSectionCommand = new RelayCommand(AddSubSection, CanAddSubSection)); }
        }

        public RelayCommand DeleteCommand
        {
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete)); }
        }

        public RelayCommand MapQuestionsCommand
        {
            get { return _mapQuestionsCommand ?? (_mapQuestionsCommand = new RelayCommand(MapQuestions, CanMapQuestions)); }
        }

        public RelayCommand UnMapQuestionsCommand
        {
            get { return _unMapQuestionsCommand ?? (_unMapQuestionsCommand = new RelayCommand(UnMapQuestions, CanUnMapQuestions)); }
        }

        #endregion
        #region Constructors

        public AppraisalSystemViewModel()
            : base("Appraisal System", "Appraisal System", new ResourceIcon("PerformanceGeometry"))
        {
            // Each registration is keyed by a string token, so only messages sent with that token
            // reach these handlers.
            Messenger.Default.Register<string>(this, "GetAppraisal", GetAppraisal);
            Messenger.Default.Register<object>(this, "ClosedAppraisalSystem", OnClosedAppraisalSystem);
            Messenger.Default.Register<string>(this, "GetOrSaveAutoAppraisal", OnGetOrSaveAutoAppraisal);
            Messenger.Default.Register<SharedData<AppraisalItemSectionsResponse>>(this, "AddEditSection", SectionChanged);
            Messenger.Default.Register<AppraisalItemQuestionsResponseViewModel>(this, "AddEditSubSection", SubSectionChanged);
            // The token here is this instance's ID, so mapped-question results are delivered only
            // to the screen that asked for them.
            Messenger.Default.Register<List<QuestionLibraryToMapAppraisalForm>>(this, ID, SetMappedQuestionDetail);

            // The registrations above run before this check, so they also happen in the designer.
            if (IsInDesignMode)
            {
                LoadDummyData();
                return;
            }
        }

        #endregion
        #region Override Methods

        public async override Task RefreshAsync(object parameter)
        {
            // A string parameter is handed to ContextDataHelper with paramType, which names the
            // three boolean flags paired with the values shown. If no dictionary comes back, the
            // raw string stays as the parameter.
            if (parameter != null && parameter is string)
            {
                var paramType = new Dictionary<string, object>
                {
                    { "IsViewAppraisal", false },
                    { "CanEditQuestion", true },
                    { "CanMapClient", false }
                };

                var appraisalNavParam = ContextDataHelper.GetAllSourceParameters(paramType, parameter as string) as Dictionary<string, object>;

                if (appraisalNavParam != null)
                {
                    parameter = appraisalNavParam;
                }
            }

            // Dirty state is cleared before loading, so CanSave reports false until the user edits
            // again.
            ClearAllIsDirty();
            // A parameter that is not a dictionary, such as the string Cancel passes when parsing
            // fails, skips this block. _formId, the flags and the URL then keep their previous
            // values.
            if (parameter is Dictionary<string, object>)
            {
                var parameters = parameter as Dictionary<string, object>;
                if (parameters.ContainsKey("FormId"))
                {
                    // The "as" cast yields null for a non-string value, which sends the refresh
                    // down the new-form path.
                    _formId = parameters["FormId"] as string;
                }

                if (parameters.ContainsKey("IsViewAppraisal"))
                {
                    // These unboxing casts throw when the stored value is null or not a bool.
                    CanEditView = !(bool)parameters["IsViewAppraisal"];
                }

                if (parameters.ContainsKey("CanMapClient"))
                {
                    _canMap = (bool)parameters["CanMapClient"];
                }

                if (parameters.ContainsKey("CanEditQuestion"))
                {
                    CanEditQuestion = (bool)parameters["CanEditQuestion"];
                }

                // The page URL is recorded only when a dictionary parameter was supplied; the
                // dictionary itself becomes the navigation Param.
                SetURL(new PageSourceParameters
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(parameter, null, null, true),
                    NavigationDetails = new PageSourceNavigationDetails()
                    {
                        ModuleName = "CrewMaintenance",
                        ViewName = "AppraisalSystemView",
                        Param = parameter,
                    }
                });
            }
            // For example, an empty id gives "Add Appraisal System". An id with both CanEditView
            // and CanEditQuestion false gives "View Appraisal System", and an id with either flag
            // true gives "Edit Appraisal System".
            Title = (string.IsNullOrWhiteSpace(_formId) ? "Add" : ((CanEditView || CanEditQuestion) ? "Edit" : "View")) + " Appraisal System";

            // Lookups are awaited before the form is loaded or reset, so the dropdown sources are
            // filled first.
            await GetDropDowns();
            if (!string.IsNullOrWhiteSpace(_formId))
            {
                GetAppraisal(_formId);
            }
            else
            {
                // New-form path: every editing collection and the drag-drop manager are reset so
                // nothing from a previously opened form remains.
                NavigatetoAddForm();
                CleanUpFormDetails();
                CleanUpSectionsQuestionsTreeDragDropManager();
                CleanupSeactionsQuestionsList();
                CleanUpAppraiserCommentsList();
                CleanupQuestionLibraryList();
            }
            // Called after the load or reset so buttons reflect the new state.
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            // Commands are created on first access, so only those already created are refreshed;
            // the null checks avoid creating them here.
            if (_deleteCommand != null)
                _deleteCommand.RaiseCanExecuteChanged();
            if (_editCommand != null)
                _editCommand.RaiseCanExecuteChanged();
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();
            if (_addSubSectionCommand != null)
                _addSubSectionCommand.RaiseCanExecuteChanged();
            if (_submitCommand != null)
                _submitCommand.RaiseCanExecuteChanged();

            // The section and question tree keeps its own commands, which are refreshed alongside
            // these.
            if (_sectionsQuestionsList != null)
                _sectionsQuestionsList.RefreshCommandCanExecute();

            // The count depends on per-item deleted flags as well as on collection membership, so
            // it is re-raised here in addition to the collection-changed handler.
            RaisePropertyChanged(() => AppraiserCommentsListCount);

            base.RaiseCommandChanges();
        }

        protected override void Initialise()
        {
            // Menu items reuse EditCommand and DeleteCommand, so their enabled state follows
            // CanEdit and CanDelete.
            ContextMenu = new List<MenuItem>();
            ContextMenu.Add(new MenuItem { Label = "Edit", Command = EditCommand, Icon = new ResourceIcon("EditGeometry") });
            ContextMenu.Add(new MenuItem { Label = "Delete", Command = DeleteCommand, Icon = new ResourceIcon("DeleteGeometry") });
        }

        #endregion
        #region Private Methods 

        /// <summary>
        /// Reached only from SaveExecution after FormDetails was checked for null and IsDefault. It
        /// asks the service whether a default form already exists for FormDetails.AfmId, then
        /// alerts or continues to CheckMapClientExists(true).
        /// </summary>
        private async Task CheckDefaultFormExistsAsync(CancellationToken token)
        {
            // The busy indicator is paired with RemoveIsBusy in finally so it is released on
            // success, cancellation or other exceptions.
            AddIsBusy();
            try
            {
                _isDefaultExists = await VMService.DataService.VesselOnboardCrewService.CheckDefaultAppraisalFormExist(FormDetails.AfmId, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // After cancellation this branch uses the value left by the previous check.
            if (_isDefaultExists)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Default appraisal form already exists.");
            }
            else
            {
                await CheckMapClientExists(true);
            }
        }

        /// <summary>
        /// Keeps the bound deleted-aware count current when comments are added or removed.
        /// </summary>
        private void OnAppraiserCommentsListCollectionChanged(object sender, NotifyCollectionChangedEventArgs eventOccurred)
        {
            RaisePropertyChanged(() => AppraiserCommentsListCount);
        }

        private async Task GetDropDowns()
        {
            // The previous token is released before a new one is created. The three lookups then
            // share the new token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var task1 = FilledByDropDown(token);
            var task2 = CategoryDropDown(token);
            var task3 = CommentTypeDropDown(token);

            // Each loader swallows OperationCanceledException, so a cancelled token completes
            // WhenAll without faulting.
            await Task.WhenAll(task1, task2, task3);
        }
        #region Load DropDowns

        /// <summary>
        /// Same pattern in all three loaders: busy counter around the service call, cancellation
        /// ignored, and the bound list replaced only when the result is non-empty.
        /// </summary>
        private async Task CommentTypeDropDown(CancellationToken token)
        {
            List<Lookup> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselOnboardCrewService.GetAppraisalAttributeLookup(AppraisalAttributeLookupCode.CommentType, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null or empty result keeps the existing CommentTypeList rather than clearing it.
            if (result != null && result.Any())
            {
                CommentTypeList = new SpecialisedObservableCollection<Lookup>(result);
            }
        }

        private async Task CategoryDropDown(CancellationToken token)
        {
            List<Lookup> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselOnboardCrewService.GetAppraisalAttributeLookup(AppraisalAttributeLookupCode.Category, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                CategoryList = new SpecialisedObservableCollection<Lookup>(result);
            }
        }

        private async Task FilledByDropDown(CancellationToken token)
        {
            List<Lookup> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselOnboardCrewService.GetAppraisalAttributeLookup(AppraisalAttributeLookupCode.FilledBy, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // Clears LongDescription on the returned lookup objects themselves before they are
                // wrapped for the multi-select dropdown.
                result.ForEach(x => x.LongDescription = null);

                _filledByList = result.Select(x => new MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<Lookup>>() { Entity = new MultiSelectDropdownWrapper<Lookup> { Item = x } }).ToList();
            }
        }
        #endregion

        /// <summary>
        /// Discards edits by clearing dirty flags and reloading with the current id. The refresh
        /// task is not awaited, so Cancel returns before reloading finishes.
        /// </summary>
        private void Cancel()
        {
            ClearAllIsDirty();
            var task = RefreshAsync(_formId);
        }

        /// <summary>
        /// Clears both this view model's dirty state and the navigation context's, since CanSave
        /// reads the context's flag.
        /// </summary>
        private void ClearAllIsDirty()
        {
            ClearIsDirty();
            NavigationContext?.ClearIsDirty();
        }

        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// A null IsDefault counts as false. For a default form this method returns after starting
        /// the async check, and Save is not called here on that path.
        /// </summary>
        private void SaveExecution()
        {
            if (FormDetails != null && FormDetails.IsDefault.GetValueOrDefault())
            {
                var task = CheckDefaultFormExistsAsync(GetCurrentCancellationToken());
                return;
            }
            Save();
        }

        #endregion
    }
}
