/*
 * Wraps one InspectionTemplateSubSectionDetail line for binding, validates it according to its
 * IalIdType, and loads the values of a user-defined list on demand. Every constructor ends in
 * OnInitialised, which registers the Description and SequenceNumber validations.
 * ViewUserDefinedListDetailCommand starts GetUserDefinedListValues without awaiting it. That
 * method swaps in a new current cancellation token, fetches values for QalId from the maintainer
 * data service, then replaces UserDefinedListValues with a new collection, empty when nothing was
 * fetched or the load was cancelled. Cleanup releases that collection and the cached command.
 */
using EvraTo.Framework.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using SectionDetailType = EvraTo.DataServices.Shared.Enumerations.Marine.SectionDetailType;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionTemplateSubSectionDetailViewModel : BaseEntityWrapper<InspectionTemplateSubSectionDetail>
    {
        /// <summary>
        /// Null until the first list load completes, and again after Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel> _userDefinedListValues;
        /// <summary>
        /// Created lazily by the property getter and dropped in Cleanup, so a later read builds a
        /// fresh command.
        /// </summary>
        private RelayCommand _viewUserDefinedListDetailCommand;

        #region Properties
        /// <summary>
        /// Every property in this region follows one pattern. With no Entity, the getter yields
        /// null, false or a null decimal and the setter does nothing. Otherwise
        /// AddConditionalIsDirty is called only when the value differs, and PropertyChanged is
        /// raised on each set.
        /// </summary>
        public string SdlId
        {
            get
            {
                return Entity != null ? Entity.SdlId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SdlId, value))
                    {
                        Entity.SdlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SdlId);
                }
            }
        }

        public string SecId
        {
            get
            {
                return Entity != null ? Entity.SecId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SecId, value))
                    {
                        Entity.SecId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SecId);
                }
            }
        }

        public string IalIdType
        {
            get
            {
                return Entity != null ? Entity.IalIdType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IalIdType, value))
                    {
                        Entity.IalIdType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IalIdType);
                }
            }
        }

        /// <summary>
        /// Separate from IalIdType; the validations below look only at IalIdType.
        /// </summary>
        public string Type
        {
            get
            {
                return Entity != null ? Entity.Type : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        public string ReferenceId
        {
            get
            {
                return Entity != null ? Entity.ReferenceId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReferenceId, value))
                    {
                        Entity.ReferenceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReferenceId);
                }
            }
        }

        public string ReferenceDescription
        {
            get
            {
                return Entity != null ? Entity.ReferenceDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReferenceDescription, value))
                    {
                        Entity.ReferenceDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReferenceDescription);
                }
            }
        }

        /// <summary>
        /// Checked in CreateValidations, where blank text is rejected only on Photograph lines.
        /// </summary>
        public string Description
        {
            get
            {
                return Entity != null ? Entity.Description : null;
            }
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

        public string IalIdQuestionType
        {
            get
            {
                return Entity != null ? Entity.IalIdQuestionType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IalIdQuestionType, value))
                    {
                        Entity.IalIdQuestionType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IalIdQuestionType);
                }
            }
        }

        /// <summary>
        /// Nullable, so a line can exist without an order. object.Equals on decimals ignores scale,
        /// so replacing 1.0 with 1.00 does not mark the row dirty.
        /// </summary>
        public decimal? SequenceNumber
        {
            get
            {
                return Entity != null ? Entity.SequenceNumber : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SequenceNumber);
                }
            }
        }

        public bool IsCommentRequired
        {
            get
            {
                return Entity != null ? Entity.IsCommentRequired : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCommentRequired, value))
                    {
                        Entity.IsCommentRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCommentRequired);
                }
            }
        }

        public bool IsRequired
        {
            get
            {
                return Entity != null ? Entity.IsRequired : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRequired, value))
                    {
                        Entity.IsRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRequired);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : false;
            }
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

        public string QuestionTypeDescription
        {
            get
            {
                return Entity != null ? Entity.QuestionTypeDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuestionTypeDescription, value))
                    {
                        Entity.QuestionTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuestionTypeDescription);
                }
            }
        }

        public string QuestionReferenceNumber
        {
            get
            {
                return Entity != null ? Entity.QuestionReferenceNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuestionReferenceNumber, value))
                    {
                        Entity.QuestionReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuestionReferenceNumber);
                }
            }
        }

        /// <summary>
        /// Key passed to GetUserDefinedListValues. A blank QalId skips the service call and leaves
        /// the shown list empty.
        /// </summary>
        public string QalId
        {
            get
            {
                return Entity != null ? Entity.QalId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QalId, value))
                    {
                        Entity.QalId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QalId);
                }
            }
        }
        #endregion

        #region Commands 
        public RelayCommand ViewUserDefinedListDetailCommand
        {
            // The command has no CanExecute, so it runs even when QalId is blank, and the load
            // then yields an empty collection.
            get { return _viewUserDefinedListDetailCommand ?? (_viewUserDefinedListDetailCommand = new RelayCommand(ViewUserDefinedListDetail)); }
        }
        #endregion

        /// <summary>
        /// Shared by all four constructors so every instance gets the same validations.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        private void CreateValidations()
        {
            // An empty string means valid. Whitespace-only text counts as blank: for example, "  "
            // fails on a Photograph line, while any blank description on another type passes.
            AddPropertyValidation(() => Description, () =>
            {
                if (string.IsNullOrWhiteSpace(Description))
                {
                    // Compares the stored type key with the key EnumsHelper returns for the enum
                    // member.
                    if (IalIdType == EnumsHelper.GetKeyValue(SectionDetailType.Photograph))
                    {
                        return "Photograph type description cannot be blank.";
                    }
                }
                return string.Empty;
            });

            AddPropertyValidation(() => SequenceNumber, () =>
            {
                if (!SequenceNumber.HasValue)
                {
                    // Photograph and Document lines need an order; lines of other types may leave
                    // it empty.
                    if (IalIdType == EnumsHelper.GetKeyValue(SectionDetailType.Photograph) || IalIdType == EnumsHelper.GetKeyValue(SectionDetailType.Document))
                    {
                        return "Sequence number cannot be blank.";
                    }
                }
                return string.Empty;
            });
        }

        #region UserDefined List Values
        /// <summary>
        /// Shows the values of the user-defined list; they are loaded when the callout opens.
        /// </summary>
        private void ViewUserDefinedListDetail()
        {
            // The task is discarded, so the command returns at once, and a failure other than
            // cancellation is not observed by this caller.
            _ = GetUserDefinedListValues();
        }

        private async Task GetUserDefinedListValues()
        {
            // Busy is added first and removed in finally, so the indicator clears whether the load
            // succeeds, is cancelled or fails.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // The token is held locally, so the await below uses this call's token even if a later
            // call replaces the current one.
            var cancelToken = CreateCurrentCancelationToken();
            // Stays null when QalId is blank or the load is cancelled, which selects the
            // empty-collection branch below.
            List<UserDefinedListLibraryResponse> userDefinedListValues = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(QalId))
                {
                    userDefinedListValues = await VMService.DataService.MaintainerService.GetUserDefinedListValues(QalId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after the busy flag is removed. Each response is wrapped in its own row view
            // model sharing this row's navigation context.
            if (userDefinedListValues != null)
            {
                UserDefinedListValues = new SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel>(NavigationContext, userDefinedListValues.Select(x => new UserDefinedListLibraryResponseViewModel(x, NavigationContext)));
            }
            else
            {
                UserDefinedListValues = new SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel>(NavigationContext);
            }

        }
        #endregion

        /// <summary>
        /// Cleans the list's rows before dropping it, then clears the cached command so it is
        /// rebuilt if read again. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (UserDefinedListValues != null)
            {
                UserDefinedListValues.Cleanup();
                UserDefinedListValues = null;
            }
            _viewUserDefinedListDetailCommand = null;
            base.Cleanup();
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
        /// For an existing entity, the third base argument is false here, but true in the
        /// constructors that build a new entity.
        /// </summary>
        public InspectionTemplateSubSectionDetailViewModel(InspectionTemplateSubSectionDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a newly created, empty entity with the third base argument true.
        /// </summary>
        public InspectionTemplateSubSectionDetailViewModel(INavigationContext context)
            : base(new InspectionTemplateSubSectionDetail(), context, true, true, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Creates a new section line for a question mapped from the question library.
        /// </summary>
        public InspectionTemplateSubSectionDetailViewModel(QuestionLibraryResponse question, INavigationContext context)
            : base(new InspectionTemplateSubSectionDetail
            {
                Description = question.Description,
                ReferenceId = question.QudId,
                IalIdQuestionType = question.TypeId,
                QuestionTypeDescription = question.TypeDescription,
                QuestionReferenceNumber = question.QuestionReferenceNumber,
                QalId = question.QalId
            }, context, true, true, true)
        {
            // question is dereferenced while the base argument is built, so a null question throws
            // before this body runs. The copied QalId lets the user-defined list load immediately.
            OnInitialised();
        }
        /// <summary>
        /// Same as the first constructor, except the dirty-marking choice is passed through from
        /// the caller instead of fixed to true.
        /// </summary>
        public InspectionTemplateSubSectionDetailViewModel(InspectionTemplateSubSectionDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
