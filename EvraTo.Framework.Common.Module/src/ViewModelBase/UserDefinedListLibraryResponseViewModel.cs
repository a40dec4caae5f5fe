/*
 * Wraps one user-defined list or list value record as a bindable, validated view model over
 * UserDefinedListLibraryResponse. Every entity-backed property reads through to Entity. On a real
 * change its setter writes the field and calls AddConditionalIsDirty, then raises PropertyChanged.
 * Each constructor ends in OnInitialised, which decides whether the record is a child value,
 * restores the attachment and comment flags from the Param1 JSON, and registers the validation
 * rules. The duplicate checks inside those rules call delegates that the owner attaches.
 * ExecuteSave and ExecuteDelete send the entity to the maintainer service and hand back the
 * outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using System.Windows;
using Newtonsoft.Json;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UserDefinedListLibraryResponseViewModel : BaseEntityWrapper<UserDefinedListLibraryResponse>
    {
        /// <summary>
        /// The name of the IsCaptureRiskRating property, for PropertyChanged listeners.
        /// </summary>
        public const string IS_CAPTURE_RISK_RATING_PROPERTY = nameof(IsCaptureRiskRating);

        /// <summary>
        /// The id of a list that is not saved yet: it has none until the server gives it one on save.
        /// </summary>
        public const string DEFAULT_USER_DEFINED_LIST_ID = null;

        #region Delegates

        /// <summary>
        /// Called with this view model to compare its ListName against its siblings, where true
        /// means a repeat. IsNameRepeated reads it, so it must be attached before validation runs.
        /// </summary>
        public Func<UserDefinedListLibraryResponseViewModel, bool> CheckForDuplicateName;

        /// <summary>
        /// Same contract as CheckForDuplicateName, but for Sequence; IsSequenceRepeated reads it.
        /// </summary>
        public Func<UserDefinedListLibraryResponseViewModel, bool> CheckForDuplicateListSequence;

        /// <summary>
        /// Same contract as CheckForDuplicateName, but for ColorId; IsColorRepeated reads it.
        /// </summary>
        public Func<UserDefinedListLibraryResponseViewModel, bool> CheckForDuplicateColor;

        /// <summary>
        /// Invoked through OnIsCaptureRiskRatingChanged only when IsCaptureRiskRating really
        /// changes, and before PropertyChanged for that property is raised.
        /// </summary>
        public Action OnIsCaptureRiskRating;

        #endregion Delegates

        #region Public Properties

        /// <summary>
        /// Reads null while Entity is null. OnInitialised checks this value to decide whether the
        /// child test runs at all.
        /// </summary>
        public string QalId
        {
            get
            {
                return this.Entity != null ? this.Entity.QalId : null;
            }
            set
            {
                // With no Entity the setter does nothing, not even PropertyChanged. Otherwise the
                // entity is written and marked dirty only when object.Equals sees a difference,
                // while PropertyChanged is raised on every set, repeats included. Every
                // entity-backed setter below follows this pattern.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.QalId, value))
                    {
                        this.Entity.QalId = value; base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.QalId);
                }
            }
        }

        /// <summary>
        /// A non-blank parent id makes OnInitialised treat the record as a child list value;
        /// changing it later does not recompute IsChildListValue.
        /// </summary>
        public string QalIdParent
        {
            get
            {
                return this.Entity != null ? this.Entity.QalIdParent : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.QalIdParent, value))
                    {
                        this.Entity.QalIdParent = value; base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.QalIdParent);
                }
            }
        }

        /// <summary>
        /// Required for every record, and also unique among siblings for child values; see
        /// CreateValidations.
        /// </summary>
        public string ListName
        {
            get
            {
                return this.Entity != null ? this.Entity.ListName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ListName, value))
                    {
                        this.Entity.ListName = value; base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ListName);
                }
            }
        }

        public string Description
        {
            get
            {
                return this.Entity != null ? this.Entity.Description : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value; base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        /// <summary>
        /// object.Equals on int? compares values, so setting 3 over 3 neither rewrites nor dirties;
        /// null over null is likewise no change.
        /// </summary>
        public int? Sequence
        {
            get
            {
                return this.Entity == null ? default(int?) : this.Entity.Sequence;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Sequence, value))
                    {
                        this.Entity.Sequence = value; base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Sequence);
                }
            }
        }

        public bool? IsFindingRequired
        {
            get
            {
                return this.Entity == null ? default(bool?) : this.Entity.IsFindingRequired;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsFindingRequired, value))
                    {
                        this.Entity.IsFindingRequired = value; base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsFindingRequired);
                }
            }
        }

        /// <summary>
        /// Setting ColorId does not update SelectedColor; the two are matched only once, in the
        /// constructor that takes a colour list.
        /// </summary>
        public string ColorId
        {
            get
            {
                return this.Entity != null ? this.Entity.ColorId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ColorId, value))
                    {
                        this.Entity.ColorId = value; base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ColorId);
                }
            }
        }

        public string ColorDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.ColorDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ColorDescription, value))
                    {
                        this.Entity.ColorDescription = value; base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ColorDescription);
                }
            }
        }

        /// <summary>
        /// Reads false while Entity is null, as do the other non-nullable bool properties.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return this.Entity != null ? this.Entity.IsDeleted : default(bool);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value; base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        public bool IsUsedInQuestion
        {
            get
            {
                return this.Entity != null ? this.Entity.IsUsedInQuestion : default(bool);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsUsedInQuestion, value))
                    {
                        this.Entity.IsUsedInQuestion = value; base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsUsedInQuestion);
                }
            }
        }

        public int? TotalQuestionsMapped
        {
            get
            {
                return this.Entity == null ? default(int?) : this.Entity.TotalQuestionsMapped;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotalQuestionsMapped, value))
                    {
                        this.Entity.TotalQuestionsMapped = value; base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TotalQuestionsMapped);
                }
            }
        }

        public bool IsActive
        {
            get
            {
                return this.Entity != null ? this.Entity.IsActive : default(bool);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;

                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        public bool? IsCaptureRiskRating
        {
            get
            {
                return this.Entity == null ? default(bool?) : this.Entity.IsCaptureRiskRating;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCaptureRiskRating, value))
                    {
                        this.Entity.IsCaptureRiskRating = value; base.AddConditionalIsDirty();

                        // Runs the owner's callback between the entity write and PropertyChanged,
                        // so the callback already sees the new value.
                        OnIsCaptureRiskRatingChanged();
                    }

                    this.RaisePropertyChanged(() => this.IsCaptureRiskRating);
                }
            }
        }

        /// <summary>
        /// Required only for child values whose IsParentCaptureRiskRating is true; see
        /// CreateValidations.
        /// </summary>
        public decimal? RiskRating
        {
            get
            {
                return this.Entity == null ? default(decimal?) : this.Entity.RiskRating;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RiskRating, value))
                    {
                        this.Entity.RiskRating = value; base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RiskRating);
                }
            }
        }

        /// <summary>
        /// Holds the JSON that OnInitialised turns into AnswerListAdditionalDetails to seed the
        /// attachment and comment flags; setting it afterwards re-reads nothing.
        /// </summary>
        public string Param1
        {
            get
            {
                return this.Entity != null ? this.Entity.Param1 : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Param1, value))
                    {
                        this.Entity.Param1 = value; base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Param1);
                }
            }
        }

        public string VlkIdSource
        {
            get
            {
                return this.Entity != null ? this.Entity.VlkIdSource : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VlkIdSource, value))
                    {
                        this.Entity.VlkIdSource = value; base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VlkIdSource);
                }
            }
        }

        public bool? IsAttachmentRequired
        {
            get
            {
                return this.Entity == null ? default(bool?) : this.Entity.IsAttachmentRequired;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAttachmentRequired, value))
                    {
                        this.Entity.IsAttachmentRequired = value; base.AddConditionalIsDirty();

                        // Partial hook invoked only on an actual change, before PropertyChanged is
                        // raised.
                        OnIsAttachmentRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsAttachmentRequired);
                }
            }
        }

        public bool? IsCommentRequired
        {
            get
            {
                return this.Entity == null ? default(bool?) : this.Entity.IsCommentRequired;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCommentRequired, value))
                    {
                        this.Entity.IsCommentRequired = value; base.AddConditionalIsDirty();

                        OnIsCommentRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsCommentRequired);
                }
            }
        }

        /// <summary>
        /// Change is judged by object.Equals on the whole object. Edits made to its members in
        /// place do not pass through this setter, so they are not marked dirty here.
        /// </summary>
        public AnswerListAdditionalDetails ListValueAdditionalDetails
        {
            get
            {
                return this.Entity != null ? this.Entity.ListValueAdditionalDetails : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ListValueAdditionalDetails, value))
                    {
                        this.Entity.ListValueAdditionalDetails = value; base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ListValueAdditionalDetails);
                }
            }
        }
        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Starts from an empty entity and passes true as the third base argument, the same value
        /// the qalId constructor gives for an unsaved list.
        /// </summary>
        public UserDefinedListLibraryResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new UserDefinedListLibraryResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // A blank QalId skips the test and leaves IsChildListValue false. For example, QalId
            // "A" with QalIdParent "P" gives true, while QalId "A" with a blank parent gives
            // false.
            if (!string.IsNullOrWhiteSpace(this.QalId))
            {
                this.IsChildListValue = !string.IsNullOrWhiteSpace(this.QalIdParent);
            }

            if(Entity!=null&&Entity.ListValueAdditionalDetails!=null)
            {
                // Assigning the same reference counts as no change, so this only raises
                // PropertyChanged and does not dirty the record.
                ListValueAdditionalDetails = Entity.ListValueAdditionalDetails;
            }

            if (!string.IsNullOrWhiteSpace(Param1))
            {
                // Newtonsoft throws on text that is not valid JSON, so a malformed Param1 makes
                // construction fail. The JSON literal null yields null, which the next check
                // skips.
                AnswerListAdditionalDetails objRes = JsonConvert.DeserializeObject<AnswerListAdditionalDetails>(Param1);
                if(objRes!=null)
                {
                    // Copied through the setters, so a value that differs from the entity's is
                    // written and passes through AddConditionalIsDirty. A null flag in the JSON
                    // overwrites a set one.
                    IsAttachmentRequired = objRes.IsAttachmentRequired;
                    IsCommentRequired = objRes.IsCommentRequired;
                }
            }

            // The rules are lambdas over this instance. They read IsChildListValue,
            // IsParentCaptureRiskRating and the duplicate delegates as those stand when validation
            // runs, not as they are now.
            CreateValidations();
        }

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// The null check lets the view model run with no callback attached.
        /// </summary>
        private void OnIsCaptureRiskRatingChanged()
        {
            if (this.OnIsCaptureRiskRating != null)
            {
                this.OnIsCaptureRiskRating();
            }
        }

        #region Conditions Validation

        /// <summary>
        /// With no checker attached this reports a repeat, so a child value's ListName fails
        /// validation until CheckForDuplicateName is set.
        /// </summary>
        public bool IsNameRepeated
        {
            get
            {
                return (this.CheckForDuplicateName == null || this.CheckForDuplicateName(this));
            }
        }

        /// <summary>
        /// Reports a repeat when no checker is attached, as IsNameRepeated does.
        /// </summary>
        public bool IsSequenceRepeated
        {
            get
            {
                return (this.CheckForDuplicateListSequence == null || this.CheckForDuplicateListSequence(this));
            }
        }

        /// <summary>
        /// Reports a repeat when no checker is attached. Only a child value with a non-blank
        /// ColorId is affected.
        /// </summary>
        public bool IsColorRepeated
        {
            get
            {
                return (this.CheckForDuplicateColor == null || this.CheckForDuplicateColor(this));
            }
        }
        #endregion Conditions Validation

        #region Private Fields

        /// <summary>
        /// Backing field for SelectedColor, cleared in Cleanup.
        /// </summary>
        private Lookup _selectedColor = null;

        #endregion Private Fields

        #endregion Private Methods

        #region Save

        /// <summary>
        /// Copies the current comment and attachment flags into ListValueAdditionalDetails,
        /// creating that object first when it is missing. Assigning the new object goes through the
        /// setter and so can mark the record dirty, while the flag writes on the object itself do
        /// not.
        /// </summary>
        private void SetParam1Value()
        {
            if(ListValueAdditionalDetails==null)
            {
                ListValueAdditionalDetails = new AnswerListAdditionalDetails();
            }

            // Still needed after the assignment above, because with a null Entity the setter
            // stores nothing and the getter keeps returning null.
            if (ListValueAdditionalDetails != null)
            {
                ListValueAdditionalDetails.IsCommentRequired = IsCommentRequired;
                ListValueAdditionalDetails.IsAttachmentRequired = IsAttachmentRequired;
            }
        }

        /// <summary>
        /// Calls SaveUserDefinedList with true as its second argument and returns the service's
        /// response unchanged, null included.
        /// </summary>
        protected override async Task<UpdateResponse<UserDefinedListLibraryResponse>> ExecuteSave(UserDefinedListLibraryResponse entity, CancellationToken token)
        {
            UpdateResponse<UserDefinedListLibraryResponse> result = await this.VMService.DataService.MaintainerService.SaveUserDefinedList(entity, true, token);

            if (result != null && result.Result != null)
            {
                entity = result.Result;
                // Copies the id the server returns onto the wrapped entity, so a new list picks up
                // its assigned QalId. The write goes straight to Entity, so it neither marks dirty
                // nor raises PropertyChanged.
                this.Entity.QalId = result.Result.QalId;
            }
            return result;
        }

        /// <summary>
        /// Deletes by QalId alone. The returned response carries only OperationSuccess and no
        /// Result.
        /// </summary>
        protected override async Task<UpdateResponse<UserDefinedListLibraryResponse>> ExecuteDelete(UserDefinedListLibraryResponse entity, CancellationToken token)
        {
            var result = await this.VMService.DataService.MaintainerService.DeleteUserDefinedList(entity.QalId, token);

            UpdateResponse<UserDefinedListLibraryResponse> response = new UpdateResponse<UserDefinedListLibraryResponse>();

            // When the service returns null, OperationSuccess keeps the default value of the
            // freshly created response.
            if (result != null)
            {
                response.OperationSuccess = result.OperationSuccess;
            }

            return response;
        }

        #region Validations
        /// <summary>
        /// Each rule returns a message, or string.Empty when the property is valid. Only the blank
        /// ListName check applies to every record; all other checks apply only to child list
        /// values.
        /// </summary>
        private void CreateValidations()
        {
            base.AddPropertyValidation(() => this.ColorId, () =>
            {
                if (this.IsChildListValue)
                {
                    // A blank colour is allowed; only a colour that is set gets checked for
                    // repeats.
                    if (!string.IsNullOrWhiteSpace(this.ColorId) && this.IsColorRepeated)
                    {
                        return "Color cannot be repeated.";
                    }
                }
                return string.Empty;
            });

            base.AddPropertyValidation(() => this.ListName, () =>
            {
                if (string.IsNullOrWhiteSpace(this.ListName))
                {
                    return "Value cannot be blank.";
                }
                else if (this.IsChildListValue && this.IsNameRepeated)
                {
                    return "Value cannot be repeated.";
                }
                return string.Empty;
            });

            base.AddPropertyValidation(() => this.Sequence, () =>
            {
                if (this.IsChildListValue)
                {
                    // The blank check comes first, so a child with no Sequence gets "Sequence
                    // number cannot be blank." even when the checker would also report a repeat.
                    if (!this.Sequence.HasValue)
                    {
                        return "Sequence number cannot be blank.";
                    }
                    if (this.IsSequenceRepeated)
                    {
                        return "Sequence cannot be repeated.";
                    }
                }
                return string.Empty;
            });

            base.AddPropertyValidation(() => this.RiskRating, () =>
            {
                // Required only when both flags hold; any value, 0 included, passes.
                if (this.IsChildListValue && this.IsParentCaptureRiskRating)
                {
                    if (!this.RiskRating.HasValue)
                    {
                        return "Risk rating cannot be blank.";
                    }
                }
                return string.Empty;
            });
        }
        #endregion Validations
        #endregion Save

        #region private Properties

        private bool _isChildListValue = false;

        /// <summary>
        /// View state not stored in the entity, so setting it never marks the record dirty.
        /// PropertyChanged fires only on a real change.
        /// </summary>
        public bool IsChildListValue
        {
            get
            {
                return _isChildListValue;
            }
            set
            {
                if (!object.Equals(_isChildListValue, value))
                {
                    _isChildListValue = value;
                    RaisePropertyChanged(() => this.IsChildListValue);
                }
            }
        }

        private bool _isParentCaptureRiskRating = false;

        /// <summary>
        /// Nothing in this class assigns it, so it stays false unless set from outside. While it is
        /// false, the RiskRating rule never fails.
        /// </summary>
        public bool IsParentCaptureRiskRating
        {
            get { return _isParentCaptureRiskRating; }
            set
            {
                if (!object.Equals(this._isParentCaptureRiskRating, value))
                {
                    this._isParentCaptureRiskRating = value;
                    this.RaisePropertyChanged(() => this.IsParentCaptureRiskRating);
                }
            }
        }

        #endregion private Properties

        #region Cleanup
        /// <summary>
        /// Cleanup function that shall remove messenger registrations.
        /// Has to call base.Cleanup().
        /// </summary>
        public override void Cleanup()
        {
            // Drops the colour reference directly, without the PropertyChanged that the
            // SelectedColor setter would raise.
            if (this._selectedColor != null)
            {
                this._selectedColor = null;
            }
            base.Cleanup();
        }

        #endregion Cleanup
        /// <summary>
        /// Partial hooks called from the IsAttachmentRequired and IsCommentRequired setters after a
        /// real change.
        /// </summary>
        partial void OnIsAttachmentRequiredChanged();
        partial void OnIsCommentRequiredChanged();

        /// <summary>
        /// Wraps an existing entity and defaults isStartMarkingDirty to true.
        /// </summary>
        public UserDefinedListLibraryResponseViewModel(UserDefinedListLibraryResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, the opposite of the new-record constructors,
        /// and runs the same OnInitialised as every other constructor.
        /// </summary>
        public UserDefinedListLibraryResponseViewModel(UserDefinedListLibraryResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Empty entity, with isStartMarkingDirty set to true.
        /// </summary>
        public UserDefinedListLibraryResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// A list with the given id whose save outcome goes to saveExecuted; the default id gives a new,
        /// unsaved list.
        /// </summary>
        public UserDefinedListLibraryResponseViewModel(string qalId, INavigationContext context, EventHandler<EvraTo.Framework.Common.Events.EventArgs<bool>> saveExecuted)
            : base(new UserDefinedListLibraryResponse() { QalId = qalId }, context, qalId == DEFAULT_USER_DEFINED_LIST_ID, true, true)
        {
            // When qalId is null the third base argument becomes true and the entity has no QalId,
            // so OnInitialised skips the child test.
            OnInitialised();
            SaveExecuted += saveExecuted;
        }

        /// <summary>
        /// Wraps the given list or list value (a new one when none is given); in edit mode it is a saved
        /// record, otherwise a new one. The colour list resolves the stored colour id to SelectedColor.
        /// </summary>
        public UserDefinedListLibraryResponseViewModel(INavigationContext context, UserDefinedListLibraryResponse entity = null, List<Lookup> ColorList = null, bool isEditMode = false)
            : base(entity ?? new UserDefinedListLibraryResponse(), context, !isEditMode, true, true)
        {
            OnInitialised();
            // Both checks must hold, otherwise SelectedColor stays null. FirstOrDefault takes the
            // first lookup whose Identifier equals ColorId exactly (ordinal, case-sensitive), and
            // gives null when nothing matches.
            if (ColorList != null && !string.IsNullOrWhiteSpace(ColorId))
            {
                SelectedColor = ColorList.FirstOrDefault(x => x.Identifier == ColorId);
            }
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even for the same value, and changes neither
        /// ColorId nor the dirty state.
        /// </summary>
        public Lookup SelectedColor
        {
            get { return _selectedColor; }
            set
            {
                _selectedColor = value;
                RaisePropertyChanged(() => SelectedColor);
            }
        }
    }
}
