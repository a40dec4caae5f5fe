/*
 * Wraps an InspectionTypeMappedQuestionResponse entity so a view can bind to it. Each property
 * reads from the wrapped entity and writes back only when one exists, marking the wrapper dirty
 * only on a real change and then raising a change notification. A relay command starts an
 * asynchronous fetch, through the maintainer service, of the list values identified by QalId. The
 * fetch replaces UserDefinedListValues with a new collection of wrapped items, or with an empty
 * collection when nothing was fetched. Cleanup releases that collection and the command before the
 * base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Maintainer;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionTypeMappedQuestionResponseViewModel : BaseEntityWrapper<InspectionTypeMappedQuestionResponse>
    {
        /// <summary>
        /// Backing field for UserDefinedListValues; it stays null until the first fetch completes,
        /// and Cleanup sets it back to null.
        /// </summary>
        private SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel> _userDefinedListValues;
        public string IqmId
        {
            // The null-conditional read returns null when no entity is wrapped, rather than
            // throwing.
            get { return Entity?.IqmId; }
            set
            {
                // With no entity the assignment is dropped entirely and no notification is raised.
                if (Entity != null)
                {
                    // Dirty marking depends on an actual change: setting "A" when the entity
                    // already holds "A" leaves the dirty state alone.
                    if (!Object.Equals(Entity.IqmId, value))
                    {
                        Entity.IqmId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification fires even when the value was unchanged, as long as an
                    // entity exists.
                    this.RaisePropertyChanged(() => this.IqmId);
                }
            }
        }

        public string VrpId
        {
            get { return Entity?.VrpId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VrpId, value))
                    {
                        Entity.VrpId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VrpId);
                }
            }
        }

        public string QudId
        {
            get { return Entity?.QudId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.QudId, value))
                    {
                        Entity.QudId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.QudId);
                }
            }
        }

        public string IalIdAnswerType
        {
            get { return Entity?.IalIdAnswerType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IalIdAnswerType, value))
                    {
                        Entity.IalIdAnswerType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IalIdAnswerType);
                }
            }
        }

        public string AnswerType
        {
            get { return Entity?.AnswerType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AnswerType, value))
                    {
                        Entity.AnswerType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AnswerType);
                }
            }
        }

        public string QuestionDescription
        {
            get { return Entity?.QuestionDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.QuestionDescription, value))
                    {
                        Entity.QuestionDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.QuestionDescription);
                }
            }
        }

        public string QuestionReferenceNumber
        {
            get { return Entity?.QuestionReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.QuestionReferenceNumber, value))
                    {
                        Entity.QuestionReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.QuestionReferenceNumber);
                }
            }
        }

        public int? Sequence
        {
            // A missing entity and an unset sequence both read as null here.
            get { return Entity?.Sequence; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares the boxed nullable values, so null against null
                    // counts as equal and does not mark the wrapper dirty.
                    if (!Object.Equals(Entity.Sequence, value))
                    {
                        Entity.Sequence = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Sequence);
                }
            }
        }

        public bool IsRequired
        {
            // The bool flags fall back to false when no entity is wrapped, so a missing entity
            // reads as not required.
            get { return Entity?.IsRequired ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsRequired, value))
                    {
                        Entity.IsRequired = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsRequired);
                }
            }
        }

        public bool IsCommentRequired
        {
            get { return Entity?.IsCommentRequired ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCommentRequired, value))
                    {
                        Entity.IsCommentRequired = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsCommentRequired);
                }
            }
        }

        public bool IsDeleted
        {
            get { return Entity?.IsDeleted ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Identifies the list whose values GetUserDefinedListValuesAsync fetches; a null or
        /// whitespace value means no fetch is made.
        /// </summary>
        public string QalId
        {
            get { return Entity?.QalId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.QalId, value))
                    {
                        Entity.QalId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.QalId);
                }
            }
        }


        /// <summary>
        /// Always starts from a new, empty entity, so every property holds its default until set;
        /// isStartMarkingDirty is passed through to the base constructor.
        /// </summary>
        public InspectionTypeMappedQuestionResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionTypeMappedQuestionResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised runs only after the base constructor has set up the wrapped entity.
            this.OnInitialised();
        }

        private RelayCommand _viewUserDefinedListDetailCommand;
        /// <summary>
        /// The command is created lazily on first access and cached; after Cleanup clears it, the
        /// next access builds a new one.
        /// </summary>
        public RelayCommand ViewUserDefinedListDetailCommand => _viewUserDefinedListDetailCommand ?? (_viewUserDefinedListDetailCommand = new RelayCommand(ViewUserDefinedListDetail));

        private void CreateValidations()
        {
            // A null result means the rule passes. Sequence = 0 is valid, while a null Sequence
            // yields the blank-sequence message.
            AddPropertyValidation(() => this.Sequence, () => !(this.Sequence.HasValue) ? "Sequence number cannot be blank." : null);
        }

        /// <summary>
        /// Shows the values of the question's user-defined list; they are loaded when the callout opens.
        /// </summary>
        private void ViewUserDefinedListDetail()
        {
            // The task is discarded, so the command returns at once and the list fills in later; a
            // failure other than cancellation is not observed here.
            _ = GetUserDefinedListValuesAsync();
        }

        private async Task GetUserDefinedListValuesAsync()
        {
            // Marks the view model busy; the finally block below balances this with RemoveIsBusy.
            this.AddIsBusy();
            // The current token is released before a new one is created, so each fetch runs with
            // its own token.
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            List<UserDefinedListLibraryResponse> userDefinedListValues = null;
            try
            {
                // A blank QalId skips the service call, so the list stays null and an empty
                // collection is shown.
                if (!string.IsNullOrWhiteSpace(this.QalId))
                {
                    userDefinedListValues = await this.VMService.DataService.MaintainerService.GetUserDefinedListValues(this.QalId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs on success, cancellation or error, so the busy state is always cleared. Any
                // other exception still propagates after this, and the collection is then not
                // replaced.
                this.RemoveIsBusy();
            }

            // Each response is wrapped in its own view model sharing this navigation context. A
            // null result, from a blank id or a cancelled fetch, gives an empty collection rather
            // than null.
            if (userDefinedListValues != null)
            {
                this.UserDefinedListValues = new SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel>(this.NavigationContext, userDefinedListValues.Select(x => new UserDefinedListLibraryResponseViewModel(x, this.NavigationContext)));
            }
            else
            {
                this.UserDefinedListValues = new SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel>(this.NavigationContext);
            }

        }

        public override void Cleanup()
        {
            // The collection's own Cleanup runs before the reference is dropped.
            if (this._userDefinedListValues != null)
            {
                this._userDefinedListValues.Cleanup();
                this._userDefinedListValues = null;
            }
            // Clearing the cached command means a later access to ViewUserDefinedListDetailCommand
            // creates a fresh one.
            this._viewUserDefinedListDetailCommand = null;
            base.Cleanup();

        }

        public SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel> UserDefinedListValues
        {
            get { return _userDefinedListValues; }
            set
            {
                // The reference is replaced as given and a notification is always raised, even
                // when the same instance is assigned again.
                _userDefinedListValues = value;
                RaisePropertyChanged(() => UserDefinedListValues);
            }
        }
    }
}
