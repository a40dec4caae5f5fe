/*
 * Wraps a QuestionDetailsResponse so a single question can be shown and answered in a bound view:
 * the pass-through properties forward to the entity, mark it dirty and raise change notifications.
 * The constructor that builds a new entity runs OnInitialised, which reads the mandatory flag from
 * the Param1 JSON, seeds the yes/no flags, converts plain text answers and comments to HTML, and
 * sets a control flag for each answer type. It then starts the user defined list load, names the
 * radio group, registers validations and builds the attachment collection. Loading the list fills
 * UserDefinedListValues and picks the entry matching the stored answer; choosing an entry writes
 * it back into the entity's list answers.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.AlertMaintainer;
using EvraTo.Framework.Common.Model.Vessels.SMS;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.AlertMaintainer
{
    public partial class QuestionDetailsResponseViewModel : BaseEntityWrapper<QuestionDetailsResponse>
    {
        #region "Events"
        /// <summary>
        /// Invoked from OnIsAnswerMandatoryChanged after the mandatory flag has been copied into
        /// AdditionalDetail, so an owner can react to the change.
        /// </summary>
        public Action OnChanged;
        public Action RaiseExternalChange;
        #endregion

        #region "Private Fields"
        SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel> _userDefinedList;
        /// <summary>
        /// Backing field of UserDefinedListValues; SetSelectedUserDefinedList reads it directly to
        /// skip matching until a load has assigned a collection.
        /// </summary>
        SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel> _userDefinedListValues;
        decimal? _sequenceNo;
        bool _isViewMode;
        bool _isNumericControl;
        bool _isYesNoControl;
        bool _isDateControl;
        bool _isDropdownControl;
        bool _isTextboxControl;
        /// <summary>
        /// Radio button state for yes/no questions, seeded from BooleanAnswer in OnInitialised;
        /// with no stored answer both flags stay false.
        /// </summary>
        bool _booleanAnswerYes;
        bool _booleanAnswerNo;
        string _radioButtonGroupName;
        bool _isUserDefinedAnswer;
        /// <summary>
        /// Both flags are overwritten on every read of IsCommentRequired and IsAttachmentRequired,
        /// so they only hold the value from the last read.
        /// </summary>
        bool _isCommentRequired;
        bool _isAttachmentRequired;
        /// <summary>
        /// Written directly by SetSelectedUserDefinedList and through the
        /// SelectedUserDefinedListValue setter; the comment and attachment requirements are read
        /// from it.
        /// </summary>
        UserDefinedListLibraryResponseViewModel _selectedUserDefinedListValue;

        /// <summary>
        /// Attachment collection for the question, created once by InitialiseItems and released in
        /// Cleanup.
        /// </summary>
        DocumentDetailCollectionViewModel _items;
        
        #endregion

        #region "relay command Fields"
        /// <summary>
        /// Created lazily by ViewUserDefinedListDetailCommand on first access and reused
        /// afterwards.
        /// </summary>
        RelayCommand _viewUserDefinedListDetailCommand;
        #endregion

        #region "Public Property Methods"
        /// <summary>
        /// Every pass-through property follows one pattern: with no Entity, get returns the type's
        /// default and set does nothing. Otherwise the Changing hook may rewrite the value by ref.
        /// Only a real change writes the entity, marks it dirty and calls the Changed hook, while
        /// the property change notification is raised on every set.
        /// </summary>
        [SpecialisedValidation(nameof(sxt), nameof(sxt), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Maintainer Answer Id")]
        public string MmaId { get { return (Entity != null) ? Entity.MmaId : default(string); } set { if (Entity != null) { this.OnMmaIdChanging(value: ref value); if (!object.Equals(Entity.MmaId, value)) { Entity.MmaId = value; this.AddConditionalIsDirty(); this.OnMmaIdChanged(); } this.RaisePropertyChanged(() => this.MmaId); } } }

        [SpecialisedValidation(nameof(sxu), nameof(sxu), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Assessment Question Id")]
        public string AldId { get { return (Entity != null) ? Entity.AldId : default(string); } set { if (Entity != null) { this.OnAldIdChanging(value: ref value); if (!object.Equals(Entity.AldId, value)) { Entity.AldId = value; this.AddConditionalIsDirty(); this.OnAldIdChanged(); } this.RaisePropertyChanged(() => this.AldId); } } }

        [SpecialisedValidation(nameof(sxv), nameof(sxv), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Question Id")]
        public string QudId { get { return (Entity != null) ? Entity.QudId : default(string); } set { if (Entity != null) { this.OnQudIdChanging(value: ref value); if (!object.Equals(Entity.QudId, value)) { Entity.QudId = value; this.AddConditionalIsDirty(); this.OnQudIdChanged(); } this.RaisePropertyChanged(() => this.QudId); } } }

        [SpecialisedValidation(nameof(sxw), nameof(sxw), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Description")]
        public string Description { get { return (Entity != null) ? Entity.Description : default(string); } set { if (Entity != null) { this.OnDescriptionChanging(value: ref value); if (!object.Equals(Entity.Description, value)) { Entity.Description = value; this.AddConditionalIsDirty(); this.OnDescriptionChanged(); } this.RaisePropertyChanged(() => this.Description); } } }

        [SpecialisedValidation(nameof(sxx), nameof(sxx), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Question Type Id")]
        public string TypeId { get { return (Entity != null) ? Entity.TypeId : default(string); } set { if (Entity != null) { this.OnTypeIdChanging(value: ref value); if (!object.Equals(Entity.TypeId, value)) { Entity.TypeId = value; this.AddConditionalIsDirty(); this.OnTypeIdChanged(); } this.RaisePropertyChanged(() => this.TypeId); } } }

        [SpecialisedValidation(nameof(sxy), nameof(sxy), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Type Description")]
        public string TypeDescription { get { return (Entity != null) ? Entity.TypeDescription : default(string); } set { if (Entity != null) { this.OnTypeDescriptionChanging(value: ref value); if (!object.Equals(Entity.TypeDescription, value)) { Entity.TypeDescription = value; this.AddConditionalIsDirty(); this.OnTypeDescriptionChanged(); } this.RaisePropertyChanged(() => this.TypeDescription); } } }

        [SpecialisedValidation(nameof(sxz), nameof(sxz), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Is Deleted")]
        public bool IsDeleted { get { return (Entity != null) ? Entity.IsDeleted : default(bool); } set { if (Entity != null) { this.OnIsDeletedChanging(value: ref value); if (!object.Equals(Entity.IsDeleted, value)) { Entity.IsDeleted = value; this.AddConditionalIsDirty(); this.OnIsDeletedChanged(); } this.RaisePropertyChanged(() => this.IsDeleted); } } }

        [SpecialisedValidation(nameof(sya), nameof(sya), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "User Defined List Question Id")]
        public string QalId { get { return (Entity != null) ? Entity.QalId : default(string); } set { if (Entity != null) { this.OnQalIdChanging(value: ref value); if (!object.Equals(Entity.QalId, value)) { Entity.QalId = value; this.AddConditionalIsDirty(); this.OnQalIdChanged(); } this.RaisePropertyChanged(() => this.QalId); } } }

        [SpecialisedValidation(nameof(syb), nameof(syb), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Param1")]
        public string Param1 { get { return (Entity != null) ? Entity.Param1 : default(string); } set { if (Entity != null) { this.OnParam1Changing(value: ref value); if (!object.Equals(Entity.Param1, value)) { Entity.Param1 = value; this.AddConditionalIsDirty(); this.OnParam1Changed(); } this.RaisePropertyChanged(() => this.Param1); } } }

        /// <summary>
        /// A real change also runs OnIsAnswerMandatoryChanged, which mirrors the flag into
        /// AdditionalDetail.
        /// </summary>
        [SpecialisedValidation(nameof(syc), nameof(syc), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Is Answer Mandatory")]
        public bool IsAnswerMandatory { get { return (Entity != null) ? Entity.IsAnswerMandatory : default(bool); } set { if (Entity != null) { this.OnIsAnswerMandatoryChanging(value: ref value); if (!object.Equals(Entity.IsAnswerMandatory, value)) { Entity.IsAnswerMandatory = value; this.AddConditionalIsDirty(); this.OnIsAnswerMandatoryChanged(); } this.RaisePropertyChanged(() => this.IsAnswerMandatory); } } }

        [SpecialisedValidation(nameof(syd), nameof(syd), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Additional Detail")]
        public QuestionAdditionalDetail AdditionalDetail { get { return (Entity != null) ? Entity.AdditionalDetail : default(QuestionAdditionalDetail); } set { if (Entity != null) { this.OnAdditionalDetailChanging(value: ref value); if (!object.Equals(Entity.AdditionalDetail, value)) { Entity.AdditionalDetail = value; this.AddConditionalIsDirty(); this.OnAdditionalDetailChanged(); } this.RaisePropertyChanged(() => this.AdditionalDetail); } } }

        [SpecialisedValidation(nameof(sye), nameof(sye), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Maintaner Question Id")]
        public string MqaId { get { return (Entity != null) ? Entity.MqaId : default(string); } set { if (Entity != null) { this.OnMqaIdChanging(value: ref value); if (!object.Equals(Entity.MqaId, value)) { Entity.MqaId = value; this.AddConditionalIsDirty(); this.OnMqaIdChanged(); } this.RaisePropertyChanged(() => this.MqaId); } } }

        [SpecialisedValidation(nameof(syf), nameof(syf), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Vessel Id")]
        public string VesId { get { return (Entity != null) ? Entity.VesId : default(string); } set { if (Entity != null) { this.OnVesIdChanging(value: ref value); if (!object.Equals(Entity.VesId, value)) { Entity.VesId = value; this.AddConditionalIsDirty(); this.OnVesIdChanged(); } this.RaisePropertyChanged(() => this.VesId); } } }

        [SpecialisedValidation(nameof(syg), nameof(syg), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Value List Source")]
        public string VlkIdSource { get { return (Entity != null) ? Entity.VlkIdSource : default(string); } set { if (Entity != null) { this.OnVlkIdSourceChanging(value: ref value); if (!object.Equals(Entity.VlkIdSource, value)) { Entity.VlkIdSource = value; this.AddConditionalIsDirty(); this.OnVlkIdSourceChanged(); } this.RaisePropertyChanged(() => this.VlkIdSource); } } }

        [SpecialisedValidation(nameof(syh), nameof(syh), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Source Id")]
        public string SourceId { get { return (Entity != null) ? Entity.SourceId : default(string); } set { if (Entity != null) { this.OnSourceIdChanging(value: ref value); if (!object.Equals(Entity.SourceId, value)) { Entity.SourceId = value; this.AddConditionalIsDirty(); this.OnSourceIdChanged(); } this.RaisePropertyChanged(() => this.SourceId); } } }

        [SpecialisedValidation(nameof(syi), nameof(syi), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Text Answer")]
        public string TextAnswer { get { return (Entity != null) ? Entity.TextAnswer : default(string); } set { if (Entity != null) { this.OnTextAnswerChanging(value: ref value); if (!object.Equals(Entity.TextAnswer, value)) { Entity.TextAnswer = value; this.AddConditionalIsDirty(); this.OnTextAnswerChanged(); } this.RaisePropertyChanged(() => this.TextAnswer); } } }

        [SpecialisedValidation(nameof(syj), nameof(syj), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Numeric Answer")]
        public decimal? NumericAnswer { get { return (Entity != null) ? Entity.NumericAnswer : default(decimal?); } set { if (Entity != null) { this.OnNumericAnswerChanging(value: ref value); if (!object.Equals(Entity.NumericAnswer, value)) { Entity.NumericAnswer = value; this.AddConditionalIsDirty(); this.OnNumericAnswerChanged(); } this.RaisePropertyChanged(() => this.NumericAnswer); } } }

        /// <summary>
        /// The BooleanAnswerYes and BooleanAnswerNo flags are seeded from this value only in
        /// OnInitialised; setting it later does not update them.
        /// </summary>
        [SpecialisedValidation(nameof(syk), nameof(syk), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Boolean Answer")]
        public bool? BooleanAnswer { get { return (Entity != null) ? Entity.BooleanAnswer : default(bool?); } set { if (Entity != null) { this.OnBooleanAnswerChanging(value: ref value); if (!object.Equals(Entity.BooleanAnswer, value)) { Entity.BooleanAnswer = value; this.AddConditionalIsDirty(); this.OnBooleanAnswerChanged(); } this.RaisePropertyChanged(() => this.BooleanAnswer); } } }

        [SpecialisedValidation(nameof(syl), nameof(syl), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Date Answer")]
        public DateTime? DateAnswer { get { return (Entity != null) ? Entity.DateAnswer : default(DateTime?); } set { if (Entity != null) { this.OnDateAnswerChanging(value: ref value); if (!object.Equals(Entity.DateAnswer, value)) { Entity.DateAnswer = value; this.AddConditionalIsDirty(); this.OnDateAnswerChanged(); } this.RaisePropertyChanged(() => this.DateAnswer); } } }

        [SpecialisedValidation(nameof(sym), nameof(sym), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Comment")]
        public string Comment { get { return (Entity != null) ? Entity.Comment : default(string); } set { if (Entity != null) { this.OnCommentChanging(value: ref value); if (!object.Equals(Entity.Comment, value)) { Entity.Comment = value; this.AddConditionalIsDirty(); this.OnCommentChanged(); } this.RaisePropertyChanged(() => this.Comment); } } }

        [SpecialisedValidation(nameof(syn), nameof(syn), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Param 1")]
        public string MqaParam1 { get { return (Entity != null) ? Entity.MqaParam1 : default(string); } set { if (Entity != null) { this.OnMqaParam1Changing(value: ref value); if (!object.Equals(Entity.MqaParam1, value)) { Entity.MqaParam1 = value; this.AddConditionalIsDirty(); this.OnMqaParam1Changed(); } this.RaisePropertyChanged(() => this.MqaParam1); } } }

        [SpecialisedValidation(nameof(syo), nameof(syo), IsAttribute = false)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Question Reference Number")]
        public string QuestionReferenceNumber { get { return (Entity != null) ? Entity.QuestionReferenceNumber : default(string); } set { if (Entity != null) { this.OnQuestionReferenceNumberChanging(value: ref value); if (!object.Equals(Entity.QuestionReferenceNumber, value)) { Entity.QuestionReferenceNumber = value; this.AddConditionalIsDirty(); this.OnQuestionReferenceNumberChanged(); } this.RaisePropertyChanged(() => this.QuestionReferenceNumber); } } }
        /// <summary>
        /// False when nothing is selected, because a null-propagated comparison with true yields
        /// false; irw uses this to decide whether a comment is needed.
        /// </summary>
        public bool IsCommentRequired { get { _isCommentRequired = _selectedUserDefinedListValue?.IsCommentRequired == true; return _isCommentRequired; } }
        /// <summary>
        /// Same rule as IsCommentRequired, read from the selected list value's attachment flag.
        /// </summary>
        public bool IsAttachmentRequired { get { _isAttachmentRequired = _selectedUserDefinedListValue?.IsAttachmentRequired == true; return _isAttachmentRequired; } }
        #endregion

        #region "Relay Command Methods"
        /// <summary>
        /// Used as command for the button to view user defined list details
        /// </summary>
        public RelayCommand ViewUserDefinedListDetailCommand => _viewUserDefinedListDetailCommand ?? (_viewUserDefinedListDetailCommand = new RelayCommand(ViewUserDefinedListDetail));
        #endregion

        /// <summary>
        /// Initializes a new instance
        /// </summary>
        /// <param name="context">Navigation Context</param>
        /// <param name="isStartMarkingDirty">Indicates whether new instance should be marked as dirty</param>
        public QuestionDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new QuestionDetailsResponse(), context, isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // OnCreated runs before OnInitialised, so anything it puts on the entity is already in
            // place when the answer type and answers are read.
            this.OnCreated();
            // Only this constructor runs OnInitialised; the one taking an existing entity leaves
            // control flags, validations and attachment items unset.
            OnInitialised();
        }
        /// <summary>
        /// Prepares the view state from the entity's current values. The order matters: answers are
        /// read and converted before the control flags are set, and the list load, radio group
        /// name, validations and attachment items come last.
        /// </summary>
        void OnInitialised()
        {
            // Param1 holds AdditionalDetail as JSON; a blank value leaves the mandatory flag as it
            // is, and text that is not valid JSON makes JsonConvert throw out of the constructor.
            if (!string.IsNullOrWhiteSpace(this.Param1))
            {
                var additionalDetail = JsonConvert.DeserializeObject<QuestionAdditionalDetail>(this.Param1);
                if (additionalDetail != null)
                {
                    // Written to the entity directly rather than through IsAnswerMandatory, so
                    // loading the stored flag marks nothing dirty and does not run
                    // OnIsAnswerMandatoryChanged.
                    this.Entity.IsAnswerMandatory = additionalDetail.IsAnswerMandatory;
                }
            }
            // Yes and No are kept as two flags for the two radio buttons; with BooleanAnswer true,
            // Yes becomes true and No false, and a null answer leaves both false.
            if (this.BooleanAnswer.HasValue)
            {
                _booleanAnswerYes = Convert.ToBoolean(this.BooleanAnswer);
                this.RaisePropertyChanged(() => this.BooleanAnswerYes);
                _booleanAnswerNo = !(Convert.ToBoolean(this.BooleanAnswer));
                this.RaisePropertyChanged(() => this.BooleanAnswerNo);
            }
           
            // Plain text is converted once by the shared helper; text already starting with the
            // HTML doctype is left alone, so running this again does not convert it twice.
            if (!string.IsNullOrWhiteSpace(this.TextAnswer) && !(this.TextAnswer.StartsWith("<!DOCTYPE html")))
            {
                // Set on the entity directly, so the conversion does not mark the question dirty.
                this.Entity.TextAnswer = SharedFunctions.GetJobDescriptionInHtmlFormat(this.TextAnswer);
            }
            // Each control flag is true only when TypeId equals that answer type's key; a TypeId
            // matching none of them leaves every flag false and no answer control is shown.
            _isDateControl = this.TypeId == EnumsHelper.GetKeyValue<QuestionAnswerType>(QuestionAnswerType.Date);
            
            this.RaisePropertyChanged(() => this.IsDateControl);

            _isNumericControl = this.TypeId == EnumsHelper.GetKeyValue<QuestionAnswerType>(QuestionAnswerType.Number);

            this.RaisePropertyChanged(() => this.IsNumericControl);

            _isYesNoControl = this.TypeId == EnumsHelper.GetKeyValue<QuestionAnswerType>(QuestionAnswerType.YesNo);
            this.RaisePropertyChanged(() => this.IsYesNoControl);

            _isDropdownControl = this.TypeId == EnumsHelper.GetKeyValue<QuestionAnswerType>(QuestionAnswerType.Dropdown);
            this.RaisePropertyChanged(() => this.IsDropdownControl);

            _isTextboxControl = this.TypeId == EnumsHelper.GetKeyValue<QuestionAnswerType>(QuestionAnswerType.Text);
            this.RaisePropertyChanged(() => this.IsTextboxControl);

            _isUserDefinedAnswer = this.TypeId == EnumsHelper.GetKeyValue<QuestionAnswerType>(QuestionAnswerType.UserDefined);
            this.RaisePropertyChanged(() => this.IsUserDefinedAnswer);

            // Comments get the same one-time HTML conversion as TextAnswer, again bypassing the
            // dirty mark.
            if (!string.IsNullOrWhiteSpace(this.Comment) && !(this.Comment.StartsWith("<!DOCTYPE html")))
            {
                this.Entity.Comment = SharedFunctions.GetJobDescriptionInHtmlFormat(this.Comment);
            }

            // The returned task is not awaited, so the constructor carries on while the list
            // loads; UserDefinedListValues and the selection are filled in when the call
            // completes.
            if (!string.IsNullOrWhiteSpace(this.QalId))
            {
                var userDefinedListValues = GetUserDefinedListValues();
            }

            // Runs after the flags are set; the name is only assigned for yes/no questions.
            SetOfficeRadioButtonGroupName();
            // Validators are registered after the answers are in place, since each rule reads
            // TypeId, IsAnswerMandatory and the current answer.
            CreateValidations();
            InitialiseItems();
        }

        /// <summary>
        /// Called by the IsAnswerMandatory setter only on a real change. A missing AdditionalDetail
        /// is created through its setter, which marks the entity dirty and raises its notification,
        /// before the flag is copied into it.
        /// </summary>
        void OnIsAnswerMandatoryChanged()
        {
            if (this.AdditionalDetail == null)
            {
                this.AdditionalDetail = new QuestionAdditionalDetail();
            }
            if (this.AdditionalDetail != null)
            {
                this.AdditionalDetail.IsAnswerMandatory = this.IsAnswerMandatory;
            }
            // Runs after AdditionalDetail has been updated, so a handler sees the new flag in both
            // places.
            OnChanged?.Invoke();
        }

        /// <summary>
        /// Loads the values of the question's user defined list, so the detail can show them.
        /// </summary>
        private async void ViewUserDefinedListDetail()
        {
            // Each press reloads the list from the service and reapplies the stored selection.
            await GetUserDefinedListValues();
        }

        /// <summary>
        /// Wires the answer checks: the comment a selected list value asks for, and a mandatory
        /// answer for date, numeric, yes/no and user defined list questions.
        /// </summary>
        private void CreateValidations()
        {
            // Each rule returns an empty string when the answer is acceptable and a message
            // otherwise.
            AddPropertyValidation(() => Comment, irw);
            AddPropertyValidation(() => DateAnswer, irx);
            AddPropertyValidation(() => NumericAnswer, iry);
            AddPropertyValidation(() => BooleanAnswer, irz);
            // Checked against the selected view model, so a stored list answer only counts once
            // SetSelectedUserDefinedList has matched it to a loaded entry.
            AddPropertyValidation(() => SelectedUserDefinedListValue, isa);
        }

        /// <summary>
        /// Gets the values of the user defined list of the question
        /// </summary>
        async Task GetUserDefinedListValues()
        {
            // The busy mark is removed in finally, so it is cleared whether the call completes, is
            // cancelled or throws.
            AddIsBusy();
            // The current cancellation token is released before a new one is created for this
            // call.
            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();
            List<UserDefinedListLibraryResponse> userDefinedListValues = null;
            try
            {
                // A blank QalId skips the service call and leaves the result null, which produces
                // an empty collection below.
                if (!string.IsNullOrWhiteSpace(this.QalId))
                {
                    userDefinedListValues = await VMService.DataService.MaintainerService.GetUserDefinedListValues(this.QalId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                /* Do Nothing*/
            }
            finally
            {
                RemoveIsBusy();
            }

            if (userDefinedListValues != null)
            {
                // Every returned entry is wrapped in its own view model sharing this question's
                // navigation context.
                UserDefinedListValues =
                    new SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel>(
                        NavigationContext, userDefinedListValues.Select(x => new UserDefinedListLibraryResponseViewModel(x, NavigationContext)));
            }
            else
            {
                UserDefinedListValues = new SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel>(NavigationContext);
            }

            // Runs after the collection is assigned so the stored answer can be matched against
            // the new entries.
            SetSelectedUserDefinedList();
        }

        /// <summary>
        /// Picks the loaded entry whose QalId equals that of the first stored list answer, whether
        /// or not that answer is flagged deleted. With stored answer "A" and loaded entries "A" and
        /// "B", entry "A" is selected; with no match the selection becomes null.
        /// </summary>
        void SetSelectedUserDefinedList()
        {
            if (this._userDefinedListValues != null && this.Entity != null)
            {
                if (this.Entity.UserDefinedListAnswer != null && this.Entity.UserDefinedListAnswer.Any())
                {
                    // Assigned to the field rather than the property, so restoring the selection
                    // raises no notification, does not rewrite the entity's answers and marks
                    // nothing dirty.
                    _selectedUserDefinedListValue = UserDefinedListValues.FirstOrDefault(x => x.QalId == this.Entity.UserDefinedListAnswer.FirstOrDefault().QalId);
                }
            }
        }


        /// <summary>
        /// Keeps the entity's list answers in step with the selection. The first non-deleted answer
        /// is reused and given the new QalId; if every answer is deleted or the list is empty, one
        /// new answer is added. A null selection leaves the answers as they are.
        /// </summary>
        void OnSelectedUserDefinedListValueChanged()
        {
            if (this.Entity.UserDefinedListAnswer == null)
            {
                // Created on first use so the lookups and the Add below never work on a null list.
                this.Entity.UserDefinedListAnswer = new List<QuestionListAnswerResponse>();
            }

            if (this.SelectedUserDefinedListValue != null)
            {
                QuestionListAnswerResponse answer = null;

                if (this.Entity.UserDefinedListAnswer.Any(x => x.IsDeleted == false))
                {
                    answer = this.Entity.UserDefinedListAnswer.FirstOrDefault(x => x.IsDeleted == false);
                    if (answer != null)
                    {
                        answer.QalId = this.SelectedUserDefinedListValue.QalId;
                    }
                }
                else
                {
                    answer = new QuestionListAnswerResponse()
                    {
                        QalId = this.SelectedUserDefinedListValue.QalId
                    };
                    this.Entity.UserDefinedListAnswer.Add(answer);
                }
            }

            // Runs even when the selection is null or unchanged, since the setter calls this
            // handler on every assignment.
            AddConditionalIsDirty();
        }

        void SetOfficeRadioButtonGroupName()
        {
            // Radio buttons sharing a group name act as one choice, so each yes/no question gets
            // its own name; AldId "X" with Index 2 gives "RadioButtonGroupX2".
            if (this.TypeId == EnumsHelper.GetKeyValue<QuestionAnswerType>(QuestionAnswerType.YesNo))
            {
                this._radioButtonGroupName = "RadioButtonGroup" + this.AldId + Index;
                this.RaisePropertyChanged(() => this.RadioButtonGroupName);
            }
        }

        /// <summary>
        /// The collection is built once, keyed on the entity's MqaId and VesId at that moment;
        /// later calls only refresh it.
        /// </summary>
        private void InitialiseItems()
        {
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters(Entity.MqaId, Entity.VesId))
                {
                    OnPropertyValuesChanged = this.RaiseCommandChanges
                };
            }
            Items.Refresh();
        }

        /// <summary>
        /// The question's MqaId arrives as sourceId, so attachments are stored and looked up under
        /// that id and the vessel.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters(string sourceId, string vesselId)
        {
            return new AttachmentParameters()
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.AlertMaintainer,
                VesselId = vesselId,
                Category = DocumentCategory.AlertMaintainer,
                SourceId = sourceId,
                EtxId = "METX00000004"
            };
        }

        /// <summary>
        /// Attachment items are cleaned and dropped before the base cleanup, so the collection does
        /// not outlive the question.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            base.Cleanup();
        }

		#region "Validation Methods"

		/// <summary>
		/// This rule and every other rule from here through syo return null, so the attribute
		/// checks they back never report an error.
		/// </summary>
		private string sxt()
		{
			string result = null;

			return result;
		}


		private string sxu()
		{
			string result = null;

			return result;
		}


		private string sxv()
		{
			string result = null;

			return result;
		}


		private string sxw()
		{
			string result = null;

			return result;
		}


		private string sxx()
		{
			string result = null;

			return result;
		}


		private string sxy()
		{
			string result = null;

			return result;
		}


		private string sxz()
		{
			string result = null;

			return result;
		}


		private string sya()
		{
			string result = null;

			return result;
		}


		private string syb()
		{
			string result = null;

			return result;
		}


		private string syc()
		{
			string result = null;

			return result;
		}


		private string syd()
		{
			string result = null;

			return result;
		}


		private string sye()
		{
			string result = null;

			return result;
		}


		private string syf()
		{
			string result = null;

			return result;
		}


		private string syg()
		{
			string result = null;

			return result;
		}


		private string syh()
		{
			string result = null;

			return result;
		}


		private string syi()
		{
			string result = null;

			return result;
		}


		private string syj()
		{
			string result = null;

			return result;
		}


		private string syk()
		{
			string result = null;

			return result;
		}


		private string syl()
		{
			string result = null;

			return result;
		}


		private string sym()
		{
			string result = null;

			return result;
		}


		private string syn()
		{
			string result = null;

			return result;
		}


		/// <summary>
		/// Last of the attribute rules; like the others it reports no error.
		/// </summary>
		private string syo()
		{
			string result = null;

			return result;
		}


		/// <summary>
		/// Requires a comment only when the selected list value asks for one; the answer type is
		/// not checked. The shared helper decides whether the HTML comment counts as blank.
		/// </summary>
		private string irw()
		{
			string result = string.Empty;

			if (this.IsCommentRequired == true && EvraTo.Framework.Common.Module.Model.SharedFunctions.CheckHTMLTextBlank(this.Comment))
			{
				result = Messages.CommentBlankMessage;
			}
			return result;
		}


		/// <summary>
		/// Fails only when all three hold: the question is a date question, no date is set and the
		/// answer is mandatory.
		/// </summary>
		private string irx()
		{
			string result = string.Empty;

			if (this.TypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.Date) &&
				!this.DateAnswer.HasValue && this.IsAnswerMandatory)
			{
				result = "Answer cannot be blank.";
			}
			return result;
		}


		/// <summary>
		/// A numeric answer of 0 has a value and passes; only a null answer on a mandatory number
		/// question fails.
		/// </summary>
		private string iry()
		{
			string result = string.Empty;

			if (this.TypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.Number) &&
				!this.NumericAnswer.HasValue && this.IsAnswerMandatory)
			{
				result = "Answer cannot be blank.";
			}
			return result;
		}


		/// <summary>
		/// The Yes and No flags do not write BooleanAnswer here, so this rule passes only once
		/// BooleanAnswer itself holds a value.
		/// </summary>
		private string irz()
		{
			string result = string.Empty;

			if (this.TypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.YesNo) &&
				 !this.BooleanAnswer.HasValue && this.IsAnswerMandatory)
			{
				result = "Answer cannot be blank.";
			}
			return result;
		}


		/// <summary>
		/// Reads the selected view model, so a mandatory list question fails until an entry is
		/// selected or matched from the stored answer.
		/// </summary>
		private string isa()
		{
			string result = string.Empty;

			if (this.TypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.UserDefined) &&
				this.SelectedUserDefinedListValue == null && this.IsAnswerMandatory)
			{
				result = "Answer cannot be blank.";
			}
			return result;
		}
		#endregion
		/// <summary>
		/// Hooks called from the pass-through setters: each Changing hook may replace the incoming
		/// value by ref, and each Changed hook runs only after a real change.
		/// </summary>
		partial void OnMmaIdChanging(ref string value);
		partial void OnMmaIdChanged();
		partial void OnAldIdChanging(ref string value);
		partial void OnAldIdChanged();
		partial void OnQudIdChanging(ref string value);
		partial void OnQudIdChanged();
		partial void OnDescriptionChanging(ref string value);
		partial void OnDescriptionChanged();
		partial void OnTypeIdChanging(ref string value);
		partial void OnTypeIdChanged();
		partial void OnTypeDescriptionChanging(ref string value);
		partial void OnTypeDescriptionChanged();
		partial void OnIsDeletedChanging(ref bool value);
		partial void OnIsDeletedChanged();
		partial void OnQalIdChanging(ref string value);
		partial void OnQalIdChanged();
		partial void OnParam1Changing(ref string value);
		partial void OnParam1Changed();
		/// <summary>
		/// IsAnswerMandatory's after-change step is the ordinary method OnIsAnswerMandatoryChanged
		/// instead of a hook.
		/// </summary>
		partial void OnIsAnswerMandatoryChanging(ref bool value);
		partial void OnAdditionalDetailChanging(ref QuestionAdditionalDetail value);
		partial void OnAdditionalDetailChanged();
		partial void OnMqaIdChanging(ref string value);
		partial void OnMqaIdChanged();
		partial void OnVesIdChanging(ref string value);
		partial void OnVesIdChanged();
		partial void OnVlkIdSourceChanging(ref string value);
		partial void OnVlkIdSourceChanged();
		partial void OnSourceIdChanging(ref string value);
		partial void OnSourceIdChanged();
		partial void OnTextAnswerChanging(ref string value);
		partial void OnTextAnswerChanged();
		partial void OnNumericAnswerChanging(ref decimal? value);
		partial void OnNumericAnswerChanged();
		partial void OnBooleanAnswerChanging(ref bool? value);
		partial void OnBooleanAnswerChanged();
		partial void OnDateAnswerChanging(ref DateTime? value);
		partial void OnDateAnswerChanged();
		partial void OnCommentChanging(ref string value);
		partial void OnCommentChanged();
		partial void OnMqaParam1Changing(ref string value);
		partial void OnMqaParam1Changed();
		partial void OnQuestionReferenceNumberChanging(ref string value);
		partial void OnQuestionReferenceNumberChanged();

        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set
            {
                // Raises the notification on every set, even when the same collection is assigned.
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        /// <summary>
        /// Held only in this view model and never written to the entity, so changing it marks
        /// nothing dirty.
        /// </summary>
        public decimal? SequenceNo
        {
            get { return _sequenceNo; }
            set
            {
                _sequenceNo = value;
                RaisePropertyChanged(() => SequenceNo);
            }
        }

        /// <summary>
        /// Wraps an existing entity without running OnCreated or OnInitialised, so control flags,
        /// the radio group name, validations and attachment items stay at their defaults.
        /// </summary>
        public QuestionDetailsResponseViewModel(QuestionDetailsResponse entity, INavigationContext context)
            : base(entity, context)
        {
        }

		public bool BooleanAnswerNo
		{
			get { return _booleanAnswerNo; }
			// Only the view state changes; BooleanAnswer and the Yes flag are not updated by this
			// setter.
			set
			{
				_booleanAnswerNo = value;
				RaisePropertyChanged(() => BooleanAnswerNo);
			}
		}

		public bool BooleanAnswerYes
		{
			get { return _booleanAnswerYes; }
			set
			{
				_booleanAnswerYes = value;
				RaisePropertyChanged(() => BooleanAnswerYes);
			}
		}

		/// <summary>
		/// Set from TypeId in OnInitialised; the setter exists so bindings can also change it.
		/// </summary>
		public bool IsDateControl
		{
			get { return _isDateControl; }
			set
			{
				_isDateControl = value;
				RaisePropertyChanged(() => IsDateControl);
			}
		}

		public bool IsDropdownControl
		{
			get { return _isDropdownControl; }
			set
			{
				_isDropdownControl = value;
				RaisePropertyChanged(() => IsDropdownControl);
			}
		}

		public bool IsNumericControl
		{
			get { return _isNumericControl; }
			set
			{
				_isNumericControl = value;
				RaisePropertyChanged(() => IsNumericControl);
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

		/// <summary>
		/// True for questions answered from a user defined list, the same type isa checks.
		/// </summary>
		public bool IsUserDefinedAnswer
		{
			get { return _isUserDefinedAnswer; }
			set
			{
				_isUserDefinedAnswer = value;
				RaisePropertyChanged(() => IsUserDefinedAnswer);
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

		/// <summary>
		/// Left null for questions that are not yes/no, since SetOfficeRadioButtonGroupName only
		/// assigns it for that type.
		/// </summary>
		public string RadioButtonGroupName
		{
			get { return _radioButtonGroupName; }
			set
			{
				_radioButtonGroupName = value;
				RaisePropertyChanged(() => RadioButtonGroupName);
			}
		}

		public UserDefinedListLibraryResponseViewModel SelectedUserDefinedListValue
		{
			get { return _selectedUserDefinedListValue; }
			// Has no change check: each assignment raises the notification and rewrites the
			// entity's list answers via OnSelectedUserDefinedListValueChanged.
			set
			{
				_selectedUserDefinedListValue = value;
				RaisePropertyChanged(() => SelectedUserDefinedListValue);
				OnSelectedUserDefinedListValueChanged();
			}
		}

		public SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel> UserDefinedListValues
		{
			get { return _userDefinedListValues; }
			// Replaced as a whole on each load rather than filled in place, so bindings see one
			// change notification per load.
			set
			{
				_userDefinedListValues = value;
				RaisePropertyChanged(() => UserDefinedListValues);
			}
		}
	}
}
