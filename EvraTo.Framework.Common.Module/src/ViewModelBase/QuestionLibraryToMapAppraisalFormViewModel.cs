/*
 * Wraps a QuestionLibraryToMapAppraisalForm entity for data binding. Each entity-backed property
 * writes through to the entity, marks the wrapper dirty only when the value really changes, and
 * raises change notification whenever an entity is present. One command loads the question's
 * user-defined answer list from the maintainer service, keyed by QalId, while holding the busy
 * counter and a fresh cancellation token. The other command opens the add/edit appraisal question
 * view for ID and AqlId. Cleanup releases the loaded list and drops both commands before the base
 * cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class QuestionLibraryToMapAppraisalFormViewModel : BaseEntityWrapper<QuestionLibraryToMapAppraisalForm>
    {
        #region Fields

        private Boolean _isSelected;
        /// <summary>
        /// Starts true, so a new wrapper is enabled until IsEnabled is set otherwise.
        /// </summary>
        private Boolean _isEnabled = true;
        /// <summary>
        /// Stays null until GetUserDefinedListValues finishes. After that it always holds a
        /// collection, possibly empty. Cleanup cleans it up and clears it.
        /// </summary>
        private SpecialisedObservableCollection<AppraisalAnswerListLibraryViewModel> _userDefinedListValues;
        private RelayCommand _viewUserDefinedListDetailCommand;
        private RelayCommand _navigateViewQuestionLibraryCommand;
        public Action<QuestionLibraryToMapAppraisalFormViewModel> OnQuestionSelectionChanged;
        #endregion

        #region Constructor

        /// <summary>
        /// Builds a wrapper around a new, empty entity and passes the caller's isStartMarkingDirty
        /// through to the base. The constructor at the end of the class wraps an existing entity
        /// and passes fixed flags instead.
        /// </summary>
        public QuestionLibraryToMapAppraisalFormViewModel(INavigationContext context, bool isStartMarkingDirty)
       : base(new QuestionLibraryToMapAppraisalForm(), context, true, isStartMarkingDirty, true) { }

        #endregion

        #region Commands

        /// <summary>
        /// Created on first access and reused after that. Because Cleanup sets the backing field to
        /// null, a later access creates a new command.
        /// </summary>
        public RelayCommand ViewUserDefinedListDetailCommand => 
            _viewUserDefinedListDetailCommand ?? (_viewUserDefinedListDetailCommand = new RelayCommand(ViewUserDefinedListDetail));

        public RelayCommand NavigateViewQuestionLibraryCommand => 
            _navigateViewQuestionLibraryCommand ?? (_navigateViewQuestionLibraryCommand = new RelayCommand(NavigateViewQuestionLibrary));

        /// <summary>
        /// Shows the values of the question's user-defined list; they are loaded when the callout opens.
        /// </summary>
        private void ViewUserDefinedListDetail()
        {
            // The task is discarded, so the command returns at once. UserDefinedListValues is
            // assigned later, when the load completes.
            _ = GetUserDefinedListValues();
        }

        private async Task GetUserDefinedListValues()
        {
            // AddIsBusy is matched by RemoveIsBusy in the finally block, so the busy count stays
            // balanced on success, on cancellation and when an exception is thrown.
            AddIsBusy();
            // Releases the token left by any earlier load before this load's token is created, so
            // each load runs with its own token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            List<AppraisalAnswerListLibrary> userDefinedListValues = null;
            try
            {
                // A null, empty or whitespace QalId skips the service call. The list then stays
                // null and ends up as an empty collection below.
                if (!String.IsNullOrWhiteSpace(this.QalId))
                {
                    // The call receives this load's token, so cancelling the token can end the
                    // await with OperationCanceledException.
                    userDefinedListValues = await this.VMService.DataService.MaintainerService.GetAnswerTypeByQalId(this.QalId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs before the result is turned into view models, so the busy state clears even
                // when the code below is never reached.
                RemoveIsBusy();
            }

            // Only reached when the call returned or was cancelled. Any other exception leaves the
            // method at the finally block, and UserDefinedListValues keeps its previous value.
            if (userDefinedListValues != null)
            {
                // Wraps each returned entity in its own view model that shares this wrapper's
                // NavigationContext. The result replaces the collection reference in one
                // assignment, which raises a single notification.
                this.UserDefinedListValues = new SpecialisedObservableCollection<AppraisalAnswerListLibraryViewModel>(NavigationContext, userDefinedListValues.Select(x => new AppraisalAnswerListLibraryViewModel(x, NavigationContext)));
            }
            else
            {
                // A skipped or cancelled load gives an empty collection rather than null. For
                // example, a QalId of "   " leaves bindings showing zero items.
                this.UserDefinedListValues = new SpecialisedObservableCollection<AppraisalAnswerListLibraryViewModel>(NavigationContext);
            }
        }

        private void NavigateViewQuestionLibrary()
        {
            // Passes this wrapper's ID together with the question-library key AqlId and a fixed
            // true flag. Nothing on this wrapper changes here.
            this.VMService.ModuleNavigationService.CrewMaintenance.NavigateAddEditAppraisalQuestionView(this.NavigationContext, this.ID, this.AqlId, true);
        }

        #endregion

        #region Properties
        /// <summary>
        /// All entity-backed properties follow this pattern. The getter yields null (or false for
        /// Boolean) when there is no entity. The setter does nothing without an entity. Dirty is
        /// marked only on a real change, but notification is raised anyway. Example: setting AqmId
        /// to "A" when it is already "A" raises PropertyChanged but adds no dirty mark.
        /// </summary>
        public String AqmId
        {
            get => Entity != null ? Entity.AqmId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AqmId, value))
                    {
                        Entity.AqmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AqmId);
                }
            }
        }
        public String AfmId
        {
            get => Entity != null ? Entity.AfmId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AfmId, value))
                    {
                        Entity.AfmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AfmId);
                }
            }
        }
        public String AqlId
        {
            get => Entity != null ? Entity.AqlId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AqlId, value))
                    {
                        Entity.AqlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AqlId);
                }
            }
        }
        public String ReferenceNumber
        {
            get => Entity != null ? Entity.ReferenceNumber : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }
        public String QuestionName
        {
            get => Entity != null ? Entity.QuestionName : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuestionName, value))
                    {
                        Entity.QuestionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuestionName);
                }
            }
        }
        public String AalIdAnswerType
        {
            get => Entity != null ? Entity.AalIdAnswerType : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AalIdAnswerType, value))
                    {
                        Entity.AalIdAnswerType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AalIdAnswerType);
                }
            }
        }
        public String AnswerType
        {
            get => Entity != null ? Entity.AnswerType : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AnswerType, value))
                    {
                        Entity.AnswerType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AnswerType);
                }
            }
        }
        public String Description
        {
            get => Entity != null ? Entity.Description : null;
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
        /// object.Equals boxes the nullable values. Two nulls compare equal, as do 3 and 3, so
        /// neither case marks the wrapper dirty. Changing null to 0 does.
        /// </summary>
        public Int32? SequenceNumber
        {
            get => Entity != null ? Entity.SequenceNumber : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SequenceNumber);
                }
            }
        }
        /// <summary>
        /// Reads as false when there is no entity, so a wrapper without data shows the question as
        /// not required.
        /// </summary>
        public Boolean IsRequired
        {
            get => Entity != null ? Entity.IsRequired : false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRequired, value))
                    {
                        Entity.IsRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRequired);
                }
            }
        }
        public Boolean IsCommentRequired
        {
            get => Entity != null ? Entity.IsCommentRequired : false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCommentRequired, value))
                    {
                        Entity.IsCommentRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCommentRequired);
                }
            }
        }
        public Int32? MappedTemplateCount
        {
            get => Entity != null ? Entity.MappedTemplateCount : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedTemplateCount, value))
                    {
                        Entity.MappedTemplateCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedTemplateCount);
                }
            }
        }
        /// <summary>
        /// Only the entity flag changes here. Nothing in this class removes the wrapper or its
        /// loaded list when the flag is set.
        /// </summary>
        public Boolean IsDeleted
        {
            get => Entity != null ? Entity.IsDeleted : false;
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
        /// GetUserDefinedListValues uses this key to fetch the answer list. Setting it does not
        /// reload an already loaded UserDefinedListValues, so the command has to run again.
        /// </summary>
        public String QalId
        {
            get => Entity != null ? Entity.QalId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QalId, value))
                    {
                        Entity.QalId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QalId);
                }
            }
        }
        public String AnswerName
        {
            get => Entity != null ? Entity.AnswerName : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AnswerName, value))
                    {
                        Entity.AnswerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AnswerName);
                }
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// The owned collection is cleaned up before its field is cleared. The base cleanup runs
        /// last, after this class's own state is released.
        /// </summary>
        public override void Cleanup()
        {
            if (_userDefinedListValues != null)
            {
                _userDefinedListValues.Cleanup();
                _userDefinedListValues = null;
            }
            // Clearing the command fields means a command getter called after Cleanup builds a new
            // command.
            _viewUserDefinedListDetailCommand = null;
            _navigateViewQuestionLibraryCommand = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The setter does not compare with the old value and does not clean up the replaced
        /// collection. It always raises notification.
        /// </summary>
        public SpecialisedObservableCollection<AppraisalAnswerListLibraryViewModel> UserDefinedListValues
        {
            get { return _userDefinedListValues; }
            set
            {
                _userDefinedListValues = value;
                RaisePropertyChanged(() => UserDefinedListValues);
            }
        }

        public Boolean IsEnabled
        {
            get { return _isEnabled; }
            // MvvmLight's Set compares first and raises notification only when the value differs,
            // unlike the entity-backed setters above.
            set { Set(() => IsEnabled, ref _isEnabled, value); }
        }

        /// <summary>
        /// Wraps an entity that already exists. The base flags are fixed at false and true here,
        /// while the first constructor passes true and the caller's isStartMarkingDirty.
        /// </summary>
        public QuestionLibraryToMapAppraisalFormViewModel(QuestionLibraryToMapAppraisalForm entity, INavigationContext context)
            : base(entity, context, false, true, true)
        { }
    }
}
