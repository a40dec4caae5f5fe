/*
 * Wraps one appraisal question entity for editing and links it to a user-defined answer list.
 * Properties forward to the entity and mark it dirty only on a real change; changing QalId reloads
 * that list's values. When constructed with the load flag, it fetches the available answer lists
 * once, selects the one matching QalId, then fetches the current list's values and wraps each as
 * an answer-list view model. Both loads use the base's busy and current cancellation token calls.
 * Saving forces the user-defined answer type before calling the maintainer service, and deleting
 * goes by AqlId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AppraisalQuestionLibraryViewModel : BaseEntityWrapper<AppraisalQuestionLibrary>
    {
        #region Public  Members

        public Action OnSelected;

        #endregion

        #region Private Members
        /// <summary>
        /// Only the four-argument constructor sets this flag; the other constructors leave it
        /// false, so they never start loading list data.
        /// </summary>
        private bool _getUserDefinedListData;
        private bool _isSelected;
        private bool _hasQuestionRemark;
        private Lookup _selectedUserDefinedListItem;
        private SpecialisedObservableCollection<Lookup> _userDefinedList;
        private SpecialisedObservableCollection<AppraisalAnswerListLibraryViewModel> _userDefinedListValues;

        private RelayCommand _viewUserDefinedListDetailCommand;

        #endregion

        #region Public Properties
        public RelayCommand ViewUserDefinedListDetailCommand
        {
            // The command is created lazily on first read and reused after that.
            get { return _viewUserDefinedListDetailCommand ?? (_viewUserDefinedListDetailCommand = new RelayCommand(ViewUserDefinedListDetail)); }
        }

        #endregion

        #region Private Fields

        private bool _isEnabled = true;

        /// <summary>
        /// Starts true, which makes the list-selection validation rule active.
        /// </summary>
        private bool _isUserDefinedAnswerType = true;
        #endregion


        #region Constructor

        public AppraisalQuestionLibraryViewModel(INavigationContext navigationContext, AppraisalQuestionLibrary entity, bool getUserDefinedListData, bool isStartMakingDirty)
            : base(entity, navigationContext, false, isStartMakingDirty, true)
        {
            // The flag must be stored before OnInitialised runs, because OnInitialised reads it to
            // decide whether to start loading.
            _getUserDefinedListData = getUserDefinedListData;
            OnInitialised();
        }
        #endregion

        #region Override Functions

        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<AppraisalQuestionLibrary>> ExecuteSave(AppraisalQuestionLibrary entity, CancellationToken token)
        {
            // Every save overwrites the answer type on the entity passed in with the user-defined
            // type's description and key, whatever it held before.
            entity.AnswerType = EnumsHelper.GetDescription(QuestionAnswerType.UserDefined); ;
            entity.AnswerTypeId = EnumsHelper.GetKeyValue(QuestionAnswerType.UserDefined); ;

            var result = await VMService.DataService.MaintainerService.SaveAppraisalQuestionLibrary(entity, true, token);
            if (result != null && result.Result != null)
            {
                entity = result.Result;
                // The returned AqlId is written straight onto Entity, bypassing the property
                // setter, so there is no dirty marking or notification.
                Entity.AqlId = result.Result.AqlId;
            }
            return result;
        }
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<AppraisalQuestionLibrary>> ExecuteDelete(AppraisalQuestionLibrary entity, CancellationToken token)
        {
            // Deletes by AqlId and returns a new response carrying only the service's
            // OperationSuccess; a null service result leaves that at the new response's default.
            var result = await VMService.DataService.MaintainerService.DeleteAppraisalQuestionDetail(entity.AqlId, token);
            var response = new UpdateResponse<AppraisalQuestionLibrary>();

            if (result != null)
            {
                response.OperationSuccess = result.OperationSuccess;
            }

            return response;

        }
        #endregion

        #region Private Functions
        private void RaiseOnSelectionChange()
        {
            if (OnSelected != null)
            {
                OnSelected();
            }
        }

        /// <summary>
        /// Create Validations
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation<string>(() => QuestionName, () =>
            {
                if (string.IsNullOrWhiteSpace(QuestionName))
                {
                    return "Question cannot be blank.";
                }
                return string.Empty;
            });

            // The rule reads the selection each time it runs, so it passes once GetUserDefinedList
            // finds a match or the user picks a list.
            AddPropertyValidation<Lookup>(() => SelectedUserDefinedListItem, () =>
            {
                if (_isUserDefinedAnswerType && SelectedUserDefinedListItem == null)
                {
                    return "Select user defined list.";
                }

                return string.Empty;
            });
        }

        private async Task GetUserDefinedList()
        {
            // Acts as a one-time cache: once a non-empty list is loaded, later calls make no
            // service call. An empty or cancelled load leaves the list null, so the next call
            // tries again.
            if (UserDefinedList == null)
            {
                AddIsBusy();
                // GetUserDefinedListValues makes the same release-then-create pair of calls, so
                // both loads work with one current token.
                ReleaseCurrentCancelationToken();

                var cancelToken = CreateCurrentCancelationToken();

                List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> userDefinedList = null;

                try
                {
                    // Only cancellation is caught; any other exception propagates after the
                    // finally block removes the busy marker.
                    userDefinedList = await VMService.DataService.MaintainerService.GetAnswerLibrary(cancelToken);
                }
                catch (OperationCanceledException)
                {}
                finally
                {   
                    RemoveIsBusy();
                }
                if (userDefinedList != null && userDefinedList.Any())
                {
                    // Copies each service lookup into a new Lookup with the same Identifier and
                    // Description.
                    UserDefinedList = new SpecialisedObservableCollection<Lookup>(NavigationContext, userDefinedList.Select(x => new Lookup { Identifier = x.Identifier, Description = x.Description }));
                    if (!string.IsNullOrWhiteSpace(QalId))
                    {
                        // Matching uses exact, case-sensitive string equality, so a QalId of "A1"
                        // matches "A1" but not "a1". If nothing matches, the selection becomes
                        // null and the list rule fails.
                        SelectedUserDefinedListItem = UserDefinedList.FirstOrDefault(x => string.Equals(x.Identifier, QalId));
                    }
                    else
                    {
                        SelectedUserDefinedListItem = null;
                    }

                }
            }



        }
        /// <summary>
        /// Shows the values of the question's user-defined list; they are loaded when the callout
        /// opens.
        /// </summary>
        private void ViewUserDefinedListDetail()
        {
            // The discarded task is not awaited, so the command returns before the values arrive,
            // and exceptions from the load are not observed here.
            _ = GetUserDefinedListValues();
        }

        private async Task GetUserDefinedListValues()
        {

            AddIsBusy();
            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();

            List<AppraisalAnswerListLibrary> userDefinedListValues = null;

            try
            {
                // A blank QalId skips the service call, leaving the values null.
                if (!string.IsNullOrWhiteSpace(QalId))
                {
                    userDefinedListValues = await VMService.DataService.MaintainerService.GetAnswerTypeByQalId(QalId, cancelToken);
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Both cancellation and a blank QalId end with an empty collection, which replaces any
            // values shown before.
            if (userDefinedListValues != null)
            {
                // Each answer is wrapped with the two-argument constructor, which starts dirty
                // tracking and derives IsChildListValue from its parent identifier; no
                // duplicate-check delegates are assigned here.
                UserDefinedListValues = new SpecialisedObservableCollection<AppraisalAnswerListLibraryViewModel>(NavigationContext, userDefinedListValues.Select(x => new AppraisalAnswerListLibraryViewModel(x, NavigationContext)));
            }
            else
            {
                UserDefinedListValues = new SpecialisedObservableCollection<AppraisalAnswerListLibraryViewModel>(NavigationContext);
            }
        }

        private async Task GetUserDefinedListData()
        {
            // The loads are awaited in order, so the list and its selection are set before the
            // values load begins.
            await GetUserDefinedList();
            await GetUserDefinedListValues();
        }

        #endregion
        #region Properties
        /// <summary>
        /// Every property in this region follows one pattern. With no Entity, the getter returns
        /// the type default and the setter does nothing. Otherwise dirty is marked only on a real
        /// change, and the notification is raised on every set.
        /// </summary>
        public string AqlId
        {
            get { return Entity != null ? Entity.AqlId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AqlId, value))
                    {
                        Entity.AqlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AqlId);
                }
            }
        }

        public string ReferenceNumber
        {
            get { return Entity != null ? Entity.ReferenceNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }

        public string QuestionName
        {
            get { return Entity != null ? Entity.QuestionName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuestionName, value))
                    {
                        Entity.QuestionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuestionName);
                }
            }
        }

        public string AnswerTypeId
        {
            get { return Entity != null ? Entity.AnswerTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AnswerTypeId, value))
                    {
                        Entity.AnswerTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AnswerTypeId);
                }
            }
        }

        public string AnswerType
        {
            get { return Entity != null ? Entity.AnswerType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AnswerType, value))
                    {
                        Entity.AnswerType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AnswerType);
                }
            }
        }

        public string QalId
        {
            get { return Entity != null ? Entity.QalId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QalId, value))
                    {
                        Entity.QalId = value;
                        AddConditionalIsDirty();
                        // On a real change the values are reloaded for the new list before the
                        // notification is raised. Clearing QalId leaves the previous values in
                        // place, because OnQalIdChanged ignores a blank id.
                        OnQalIdChanged();
                    }

                    RaisePropertyChanged(() => QalId);

                }
            }
        }

        public string MappedAnswer
        {
            get { return Entity != null ? Entity.MappedAnswer : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MappedAnswer, value))
                    {
                        Entity.MappedAnswer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedAnswer);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        #endregion

        #region Contructor
        /// <summary>
        /// Leaves _getUserDefinedListData false, so no list data is loaded.
        /// </summary>
        public AppraisalQuestionLibraryViewModel(AppraisalQuestionLibrary entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a new blank entity; the base receives true as its third flag here, unlike the
        /// wrapping constructors.
        /// </summary>
        public AppraisalQuestionLibraryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AppraisalQuestionLibrary(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        #region Private Funtion
        private void OnInitialised()
        {
            // The flag is true when Description holds non-blank HTML text, as judged by
            // SharedFunctions.CheckHTMLTextBlank. The field is set directly, so the notification
            // is raised by hand.
            _hasQuestionRemark = !SharedFunctions.CheckHTMLTextBlank(Description);
            RaisePropertyChanged(() => HasQuestionRemark);
            if (_getUserDefinedListData)
            {
                // The load is not awaited, so construction finishes while it continues. Only the
                // part before its first await, including AddIsBusy, runs during construction.
                var task = GetUserDefinedListData();
            }
            // The rules read properties when they are evaluated, so they see whatever selection
            // the still-running load sets later.
            CreateValidations();

        }

        private void OnQalIdChanged()
        {
            if (!string.IsNullOrWhiteSpace(QalId))
            {
                // Started without awaiting; a blank QalId causes no reload.
                var task = GetUserDefinedListValues();
            }
        }
        #endregion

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
        /// This setter only stores the item; choosing one does not change QalId or the entity.
        /// </summary>
        public Lookup SelectedUserDefinedListItem
        {
            get { return _selectedUserDefinedListItem; }
            set
            {
                _selectedUserDefinedListItem = value;
                RaisePropertyChanged(() => SelectedUserDefinedListItem);
            }
        }

        public SpecialisedObservableCollection<Lookup> UserDefinedList
        {
            get { return _userDefinedList; }
            set
            {
                _userDefinedList = value;
                RaisePropertyChanged(() => UserDefinedList);
            }
        }

        public SpecialisedObservableCollection<AppraisalAnswerListLibraryViewModel> UserDefinedListValues
        {
            get { return _userDefinedListValues; }
            set
            {
                _userDefinedListValues = value;
                RaisePropertyChanged(() => UserDefinedListValues);
            }
        }

        /// <summary>
        /// Starts dirty tracking and, like the three-argument constructor, loads no list data.
        /// </summary>
        public AppraisalQuestionLibraryViewModel(AppraisalQuestionLibrary entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
    }
}
