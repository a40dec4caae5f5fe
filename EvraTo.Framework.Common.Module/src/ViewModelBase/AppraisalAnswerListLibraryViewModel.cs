/*
 * Wraps one answer-list entry entity for editing. Each property forwards to the wrapped entity,
 * marks the wrapper dirty only when the value really changes, and raises a change notification.
 * Validation rules for name, sequence and colour are registered at construction. For entries
 * flagged as child list values, these rules consult duplicate-check delegates that the owning code
 * assigns. Saving and deleting go through the maintainer data service, and the saved identifier is
 * copied back onto the entity. A navigation command opens the mapped-question view when the entry
 * is used by at least one question.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AppraisalAnswerListLibraryViewModel : BaseEntityWrapper<AppraisalAnswerListLibrary>
    {
        /// <summary>
        /// Convenience overload that starts dirty tracking by delegating to the three-argument
        /// constructor.
        /// </summary>
        public AppraisalAnswerListLibraryViewModel(AppraisalAnswerListLibrary entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity and passes false as the base's third flag, unlike the
        /// new-entity constructor, which passes true.
        /// </summary>
        public AppraisalAnswerListLibraryViewModel(AppraisalAnswerListLibrary entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #region Public  Members
    
        /// <summary>
        /// The owning code assigns these delegates to report whether another entry already uses the
        /// same name, sequence or colour; this class only reads them through the IsXRepeated
        /// properties.
        /// </summary>
        public Func<AppraisalAnswerListLibraryViewModel, bool> CheckForDuplicateName;
        public Func<AppraisalAnswerListLibraryViewModel, bool> CheckForDuplicateListSequence;
        public Func<AppraisalAnswerListLibraryViewModel, bool> CheckForDuplicateColor;
        #endregion

        #region Private Members
        private bool _isChildListValue;
        private Lookup _selectedColor;
        private RelayCommand _navigateMappedQuestionCommand;
        #endregion

        #region Public  Properties
        /// <summary>
        /// A missing delegate counts as a repeat. So a child entry whose owner never assigned
        /// CheckForDuplicateName fails the name rule with "Value cannot be repeated."
        /// </summary>
        public bool IsNameRepeated
        {
            get { return CheckForDuplicateName == null || CheckForDuplicateName(this); }
        }

        /// <summary>
        /// As with IsNameRepeated, the sequence is treated as repeated when no delegate is
        /// assigned.
        /// </summary>
        public bool IsSequenceRepeated
        {
            get { return CheckForDuplicateListSequence == null || CheckForDuplicateListSequence(this); }
        }

        public bool IsColorRepeated
        {
            get { return CheckForDuplicateColor == null || CheckForDuplicateColor(this); }
        }

        public RelayCommand NavigateMappedQuestionCommand
        {
            // The command is created lazily on first read and reused after that, so every binding
            // gets the same instance.
            get { return _navigateMappedQuestionCommand ?? (_navigateMappedQuestionCommand = new RelayCommand(NavigateMappedQuestion)); }
        }
        #endregion

        #region Override Members 
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<AppraisalAnswerListLibrary>> ExecuteSave(AppraisalAnswerListLibrary entity, CancellationToken token)
        {
            // The returned copy's QalId is written onto the wrapped Entity, so later deletes and
            // navigation use the stored identifier.
            var result = await VMService.DataService.MaintainerService.SaveAppraisalAnswerListLibrary(entity, true, token);
            // A null response or a null Result leaves Entity untouched and is handed back to the
            // caller as is.
            if (result != null && result.Result != null)
            {
                entity = result.Result;
                // This writes to Entity directly rather than through the QalId property, so no
                // dirty marking or change notification happens here.
                Entity.QalId = result.Result.QalId;
            }
            return result;
        }
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<AppraisalAnswerListLibrary>> ExecuteDelete(AppraisalAnswerListLibrary entity, CancellationToken token)
        {
            // Only QalId is sent to the service; the rest of the entity plays no part in the
            // delete.
            var result = await VMService.DataService.MaintainerService.DeleteAppraisalAnswerDetail(entity.QalId, token);
            // A fresh response is built and only OperationSuccess is copied into it; its Result is
            // not filled.
            var response = new UpdateResponse<AppraisalAnswerListLibrary>();

            // If the service returns null, OperationSuccess keeps the default value of a new
            // response.
            if (result != null)
            {
               
                response.OperationSuccess = result.OperationSuccess;
            }

            return response;

        }

        #endregion

        #region Private Members
        /// <summary>
        /// Create Validations
        /// </summary>
        private void CreateValidations()
        {
            // Colour is checked only for child list values and only when it is not blank, so a
            // blank colour is always accepted.
            AddPropertyValidation<string>(() => ScaleColor, () =>
            {
                if (IsChildListValue)
                {
                    if (!string.IsNullOrWhiteSpace(ScaleColor) && IsColorRepeated)
                    {
                        return "Color cannot be repeated.";
                    }
                }
                return string.Empty;
            });

            // A blank name fails for every entry, but the repeat check applies only to child list
            // values.
            AddPropertyValidation<string>(() => Name, () =>
            {
                if (string.IsNullOrWhiteSpace(Name))
                {
                    return "Value cannot be blank.";
                }
                else if (IsChildListValue && IsNameRepeated)
                {
                    return "Value cannot be repeated.";
                }
                return string.Empty;
            });
            // For child list values the sequence is required and must be unique; other entries
            // accept any value, including null.
            AddPropertyValidation<int?>(() => SequenceNumber, () =>
            {
                if (IsChildListValue)
                {
                    if (!SequenceNumber.HasValue)
                    {
                        return "Sequence number cannot be blank.";
                    }
                    if (IsSequenceRepeated)
                    {
                        return "Sequence cannot be repeated.";
                    }
                }

                return string.Empty;
            });
        }
        private void NavigateMappedQuestion()
        {
            // MappedQuestionCount is nullable, and a null count compares as not greater than zero,
            // so nothing happens. For example, with a count of 3 the view opens, while with null
            // or 0 it does not.
            if (MappedQuestionCount > 0)
            {
            // Hands the answer's identifier and name to the mapped-question view through the start
            // parameter.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToMappedQuestionToAnswerView(NavigationContext, new CrewMaintenanceStartParameter { AnswerId = QalId, AnswerName = Name });
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Every property in this region follows one pattern. With no Entity, the getter returns
        /// the type default and the setter does nothing. Otherwise the entity is updated and dirty
        /// is marked only on a real change, while the notification is raised on every set, even an
        /// unchanged one.
        /// </summary>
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
                    }
                    RaisePropertyChanged(() => QalId);
                }
            }
        }

        public string QalIdParent
        {
            get { return Entity != null ? Entity.QalIdParent : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QalIdParent, value))
                    {
                        Entity.QalIdParent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => QalIdParent);
                }
            }
        }

        public string Name
        {
            get { return Entity != null ? Entity.Name : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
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

        public int? SequenceNumber
        {
            get { return Entity != null ? Entity.SequenceNumber : default(int?); }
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

        public string ScaleColor
        {
            get { return Entity != null ? Entity.ScaleColor : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ScaleColor, value))
                    {
                        Entity.ScaleColor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScaleColor);
                }
            }
        }

        public bool IsActive
        {
            get { return Entity != null ? Entity.IsActive : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public bool IsAllowMultipleSelection
        {
            get { return Entity != null ? Entity.IsAllowMultipleSelection : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAllowMultipleSelection, value))
                    {
                        Entity.IsAllowMultipleSelection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAllowMultipleSelection);
                }
            }
        }

        public int? MappedQuestionCount
        {
            get { return Entity != null ? Entity.MappedQuestionCount : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MappedQuestionCount, value))
                    {
                        Entity.MappedQuestionCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedQuestionCount);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a blank entity to wrap; here the base receives true as its third flag, unlike
        /// the wrapping constructors.
        /// </summary>
        public AppraisalAnswerListLibraryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AppraisalAnswerListLibrary(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        #region Private Funtion 
        private void OnInitialised()
        {
            // A new entry without a QalId keeps IsChildListValue false until the owner sets it. A
            // stored entry is a child value exactly when its QalIdParent is not blank.
            if (!string.IsNullOrWhiteSpace(QalId))
            {
                IsChildListValue = !string.IsNullOrWhiteSpace(QalIdParent);
            }
            // The validation closures read IsChildListValue and the duplicate delegates each time
            // they run, so they pick up values assigned after construction.
            CreateValidations();
        }
        #endregion


        /// <summary>
        /// This flag is not stored on the entity and does not mark the wrapper dirty; it only
        /// switches on the child-only validation rules.
        /// </summary>
        public bool IsChildListValue
        {
            get { return _isChildListValue; }
            set
            {
                _isChildListValue = value;
                RaisePropertyChanged(() => IsChildListValue);
            }
        }

        /// <summary>
        /// Creates a new blank entry with dirty tracking started.
        /// </summary>
        public AppraisalAnswerListLibraryViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// The chosen colour; its identifier is the scale colour.
        /// </summary>
        public Lookup SelectedColor
        {
            get { return _selectedColor; }
            set
            {
                // Set returns true only when the value changed, so re-selecting the same colour
                // does not touch ScaleColor.
                if (Set(() => SelectedColor, ref _selectedColor, value))
                {
                    // Clearing the selection sets ScaleColor to null. The ScaleColor setter marks
                    // the entry dirty only if the identifier differs from the stored colour.
                    ScaleColor = value?.Identifier;
                }
            }
        }
    }
}
