/*
 * Wraps one current inspection rating for editing, with entity fields as bindable pass-through
 * properties and derived flags that decide which rating sections show and which fields are
 * required. Every constructor runs OnInitialised. It works out the display flags from the entity's
 * section attribute ids and conduct type, converts plain-text details to HTML, sets the
 * required-field flags and registers validation rules that read those flags lazily. Changing
 * CouldNotInspect clears both grades and recomputes the required flags. The four-argument
 * constructor listens on a messenger token built from the same prefix and ID that comment
 * navigation passes, and UpdateRemarks writes each received string into Detail.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Interface;
using GalaSoft.MvvmLight.Command;
using static EvraTo.Framework.Common.Module.Model.Enums;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using InspectionSubSectionAttribute = EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionSubSectionAttribute;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Module.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionRatingPresentDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<InspectionRatingPresentDetail>
    {
        #region Private Fields

        /// <summary>
        /// Set by the four-argument constructor or the VesselId setter, and passed on when the
        /// comment view is opened.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Inspection type name handed to the comment view. No property exposes it.
        /// </summary>
        private string _inspectionTypeName;
        /// <summary>
        /// True when any of the entity's section attribute ids equals the PerformanceIndex key. It
        /// stays false when the id list is null or empty.
        /// </summary>
        private bool _isPerformanceIndexApplicable;
        /// <summary>
        /// OnInitialised and OnCouldNotInspectChanged keep this equal to
        /// _isPerformanceIndexApplicable &amp;&amp; !CouldNotInspect.
        /// </summary>
        private bool _showPerformanceIndex;
        private InspectionTemplateScaleDetail _selectedGeneralGrade;
        private InspectionTemplateScaleDetail _selectedPerformanceGrade;
        /// <summary>
        /// The validation rules read these three flags each time they run, and
        /// SetRequiredFieldsFlag recomputes all three together.
        /// </summary>
        private bool _isCommentRequired;
        private bool _isGeneralRatingRequired;
        private bool _isPerformanceRatingRequired;
        /// <summary>
        /// Written only by SetViewMode and the IsViewMode setter. NavigateUpdateCommentView inverts
        /// it into AreAccessible.
        /// </summary>
        private bool _isViewMode;
        private bool _showGradingScale;
        private bool _showRatingDetails;

        #endregion

        #region Commands

        private RelayCommand _updateCommentCommand;
        /// <summary>
        /// Created on first access and cached. Cleanup clears the cache, so a later access builds a
        /// new instance.
        /// </summary>
        public RelayCommand UpdateCommentCommand { get { return _updateCommentCommand ?? (_updateCommentCommand = new RelayCommand(NavigateUpdateCommentView, CanNavigateUpdateCommentView)); } }

        #endregion

        #region Constructor
        /// <summary>
        /// Wraps a loaded InspectionRatingPresentDetail.
        /// </summary>
        public InspectionRatingPresentDetailViewModel(InspectionRatingPresentDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            // Runs after the base constructor, so Entity is available when the flags are derived.
            OnInitialised();
        }


        public InspectionRatingPresentDetailViewModel(INavigationContext navigationContext, InspectionRatingPresentDetail entity, string vesselId, string inspectionTypeName) : this(entity, navigationContext)
        {
            // The token is the literal prefix followed by ID, matching the CommentSource and
            // ParentId sent by NavigateUpdateCommentView. Only this constructor registers, so
            // wrappers built the other two ways receive no comment updates.
            Messenger.Default.Register<string>(this, $"ChildRatingComment{ID}", UpdateRemarks);
            // Assigned after the chained constructor has already run OnInitialised, which does not
            // use the vessel id or the type name.
            _vesselId = vesselId;
            _inspectionTypeName = inspectionTypeName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// All entity properties follow one pattern. A null Entity reads as null or false and
        /// ignores writes, and a changed value updates the entity and marks dirty. Notification is
        /// raised even when the value was unchanged.
        /// </summary>
        public string RatingId { get { return this.Entity?.RatingId; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.RatingId, value)) { this.Entity.RatingId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => RatingId); } } }
        public string GeneralGrade { get { return this.Entity?.GeneralGrade; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.GeneralGrade, value)) { this.Entity.GeneralGrade = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => GeneralGrade); } } }
        public int? GeneralValue { get { return this.Entity?.GeneralValue; } set { if (this.Entity != null) { if (!(this.Entity.GeneralValue).Equals(value)) { this.Entity.GeneralValue = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => GeneralValue); } } }
        public string OperationalGrade { get { return this.Entity?.OperationalGrade; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.OperationalGrade, value)) { this.Entity.OperationalGrade = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => OperationalGrade); } } }
        public int? OperationalValue { get { return this.Entity?.OperationalValue; } set { if (this.Entity != null) { if (!(this.Entity.OperationalValue).Equals(value)) { this.Entity.OperationalValue = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => OperationalValue); } } }
        public string Detail { get { return this.Entity?.Detail; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.Detail, value)) { this.Entity.Detail = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => Detail); } } }
        /// <summary>
        /// OnCouldNotInspectChanged runs only on a real change, and before this property's own
        /// notification. So the grade ids are already cleared when listeners see CouldNotInspect
        /// change.
        /// </summary>
        public bool CouldNotInspect { get { return (this.Entity != null) ? this.Entity.CouldNotInspect : false; } set { if (this.Entity != null) { if (!(this.Entity.CouldNotInspect).Equals(value)) { this.Entity.CouldNotInspect = value; this.AddConditionalIsDirty(); OnCouldNotInspectChanged(); } RaisePropertyChanged(() => CouldNotInspect); } } }
        public int? AttachmentCount { get { return this.Entity?.AttachmentCount; } set { if (this.Entity != null) { if (!(this.Entity.AttachmentCount).Equals(value)) { this.Entity.AttachmentCount = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => AttachmentCount); } } }
        public string GeneralGradeId { get { return this.Entity?.GeneralGradeId; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.GeneralGradeId, value)) { this.Entity.GeneralGradeId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => GeneralGradeId); } } }
        public string PerformanceGradeId { get { return this.Entity?.PerformanceGradeId; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.PerformanceGradeId, value)) { this.Entity.PerformanceGradeId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => PerformanceGradeId); } } }
        public string TemplateId { get { return this.Entity?.TemplateId; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.TemplateId, value)) { this.Entity.TemplateId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => TemplateId); } } }
        public decimal? AgreedStandardScale { get { return this.Entity?.AgreedStandardScale; } set { if (this.Entity != null) { if (!(this.Entity.AgreedStandardScale).Equals(value)) { this.Entity.AgreedStandardScale = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => AgreedStandardScale); } } }
        /// <summary>
        /// The required and display flags that depend on this value are computed at initialisation
        /// and on CouldNotInspect changes, not by this setter.
        /// </summary>
        public string IalIdConductInspection { get { return this.Entity?.IalIdConductInspection; } set { if (this.Entity != null) { if (!object.Equals(this.Entity.IalIdConductInspection, value)) { this.Entity.IalIdConductInspection = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => IalIdConductInspection); } } }

        #endregion

        #region Private Methods

        /// <summary>
        /// Receives the messenger's comment strings. It writes Entity.Detail directly instead of
        /// going through the Detail setter, so the wrapper is marked dirty even when the text is
        /// unchanged.
        /// </summary>
        private void UpdateRemarks(string comment)
        {
            this.Entity.Detail = comment;
            this.AddConditionalIsDirty();
            RaisePropertyChanged(() => Detail);
        }


        /// <summary>
        /// Sets the flags of required fields to true for specific permission or not blank or some other conditions.
        /// </summary>
        private void SetRequiredFieldsFlag()
        {
            // For example, CouldNotInspect true makes the comment required and neither rating
            // required. CouldNotInspect false, with the conduct id equal to the ByDesktop key and
            // no PerformanceIndex attribute, makes only the general rating required.
            _isCommentRequired = CouldNotInspect;
            RaisePropertyChanged(() => IsCommentRequired);

            // A null or whitespace conduct id never requires the general rating.
            _isGeneralRatingRequired = !CouldNotInspect && !string.IsNullOrWhiteSpace(this.IalIdConductInspection) && this.IalIdConductInspection == EnumsHelper.GetKeyValue(InspectionConductType.ByDesktop);
            RaisePropertyChanged(() => IsGeneralRatingRequired);

            _isPerformanceRatingRequired = !CouldNotInspect && _isPerformanceIndexApplicable;
            RaisePropertyChanged(() => IsPerformanceRatingRequired);
        }

        /// <summary>
        /// Creates the validations table for the fields.
        /// </summary>
        private void CreateValidations()
        {
            // Each rule is a lambda run on demand, and an empty string means the field is valid.
            // Flags changed later by SetRequiredFieldsFlag take effect the next time the rule
            // runs.
            this.AddPropertyValidation(() => GeneralGradeId, () =>
            {
                if (_isGeneralRatingRequired && string.IsNullOrWhiteSpace(GeneralGradeId))
                {
                    return "General rating cannot be blank.";
                }
                return string.Empty;
            });

            this.AddPropertyValidation(() => PerformanceGradeId, () =>
            {
                if (_isPerformanceRatingRequired && string.IsNullOrWhiteSpace(PerformanceGradeId))
                {
                    return "Performance rating cannot be blank.";
                }
                return string.Empty;
            });

            this.AddPropertyValidation(() => Detail, () =>
            {
                // Detail holds HTML, so CheckHTMLTextBlank judges whether it is blank instead of a
                // plain string test.
                if (_isCommentRequired && SharedFunctions.CheckHTMLTextBlank(Detail))
                {
                    return "Details cannot be blank.";
                }
                return string.Empty;
            });
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when [on could not inspect changed].
        /// </summary>
        private void OnCouldNotInspectChanged()
        {
            // Clearing goes through the property setters, so each id that actually changes marks
            // the wrapper dirty. Unchecking CouldNotInspect restores nothing.
            if (this.CouldNotInspect)
            {
                this.GeneralGradeId = null;
                this.SelectedGeneralGrade = null;
                this.PerformanceGradeId = null;
                this.SelectedPerformanceGrade = null;
            }
            // Recomputed on both transitions, so the performance section hides while
            // CouldNotInspect is set and returns once it is cleared, when it applies.
            _showPerformanceIndex = _isPerformanceIndexApplicable && !this.CouldNotInspect;
            RaisePropertyChanged(() => ShowPerformanceIndex);
            // Must come after the clearing, because the required flags depend on the new
            // CouldNotInspect value.
            SetRequiredFieldsFlag();
        }

        private void OnInitialised()
        {
            if (this.Entity != null)
            {
                // With a null or empty id list, both performance flags keep their false defaults.
                if (this.Entity.ApplicableSectionAttributeIds != null && this.Entity.ApplicableSectionAttributeIds.Any())
                {
                    _isPerformanceIndexApplicable = this.Entity.ApplicableSectionAttributeIds.Any(x => !string.IsNullOrWhiteSpace(x) && x == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(InspectionSubSectionAttribute.PerformanceIndex));
                    RaisePropertyChanged(() => IsPerformanceIndexApplicable);

                    _showPerformanceIndex = _isPerformanceIndexApplicable && !this.CouldNotInspect;
                    RaisePropertyChanged(() => ShowPerformanceIndex);
                }

                // The grading scale shows for any conduct id with text other than the Unknown key.
                // ShowRatingDetails is then true if either section shows.
                _showGradingScale = !string.IsNullOrWhiteSpace(this.IalIdConductInspection) && this.IalIdConductInspection != EnumsHelper.GetKeyValue(InspectionConductType.Unknown);
                RaisePropertyChanged(() => ShowGradingScale);

                _showRatingDetails = _showGradingScale || _showPerformanceIndex;
                RaisePropertyChanged(() => ShowRatingDetails);

                // So that we can resolve the backward compatibility between old data saved as plain text and rich text editor's HTML.
                if (!string.IsNullOrWhiteSpace(this.Detail) && !this.Detail.StartsWith("<!DOCTYPE html"))
                {
                    // Writes the entity field directly, bypassing the setter, so converting old
                    // text on load does not mark the wrapper dirty. Text that already starts with
                    // the DOCTYPE marker is left unchanged.
                    this.Entity.Detail = SharedFunctions.GetJobDescriptionInHtmlFormat(this.Detail);
                }
            }
            // Runs even when Entity is null, in which case CouldNotInspect reads false. The flags
            // are set before the rules are registered, so the first validation sees them.
            this.SetRequiredFieldsFlag();
            this.CreateValidations();
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // The getter creates the command on demand. Whenever commands are refreshed, this
            // re-evaluates whether the comment button is enabled.
            if (UpdateCommentCommand != null)
            {
                UpdateCommentCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The comment editor opens for a known rating; in view mode it opens read-only.
        /// </summary>
        private bool CanNavigateUpdateCommentView()
        {
            // A new entity from the single-argument constructor has no RatingId, so the command
            // stays disabled until one is assigned.
            return !string.IsNullOrWhiteSpace(RatingId);
        }

        /// <summary>
        /// Navigates the update comment view.
        /// </summary>
        private void NavigateUpdateCommentView()
        {
            // VesselId and InspectionType are set only by the four-argument constructor or the
            // VesselId setter, and are otherwise null. AreAccessible is false in view mode.
            var parameter = new InspectionNavigationParameter
            {
                VesselId = this._vesselId,
                RatingId = this.RatingId,
                ParentId = this.ID,
                Comment = this.Detail,
                InspectionType = this._inspectionTypeName,
                CommentSource = "ChildRatingComment",
                IsFinalSave = false,
                AreAccessible = !_isViewMode
            };
            VMService.ModuleNavigationService.Inspection.NavigateUpdateSectionRatingCommentView(NavigationContext, parameter);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the view mode.
        /// </summary>
        /// <param name="isViewMode">if set to <c>true</c> [is view mode].</param>
        public void SetViewMode(bool isViewMode)
        {
            // Unlike the IsViewMode setter, this also refreshes commands, so the comment button's
            // enabled state is re-evaluated after a mode switch.
            _isViewMode = isViewMode;
            RaisePropertyChanged(() => IsViewMode);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Clean up the resources
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same token string as the registration, so this instance stops receiving
            // comment updates.
            Messenger.Default.Unregister<string>(this, $"ChildRatingComment{ID}", UpdateRemarks);
            if (_selectedGeneralGrade != null)
            {
                _selectedGeneralGrade = null;
            }
            if (_selectedPerformanceGrade != null)
            {
                _selectedPerformanceGrade = null;
            }
            // Drops the cached command, so a later access to UpdateCommentCommand creates a new
            // one.
            _updateCommentCommand = null;
            base.Cleanup();
        }

        #endregion

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                // A new value here is what the next comment navigation sends as VesselId.
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public bool IsPerformanceIndexApplicable
        {
            get { return _isPerformanceIndexApplicable; }
            set
            {
                _isPerformanceIndexApplicable = value;
                RaisePropertyChanged(() => IsPerformanceIndexApplicable);
            }
        }

        public bool ShowPerformanceIndex
        {
            get { return _showPerformanceIndex; }
            set
            {
                _showPerformanceIndex = value;
                RaisePropertyChanged(() => ShowPerformanceIndex);
            }
        }

        /// <summary>
        /// The selected scale entries are view state only. Setting them neither marks the wrapper
        /// dirty nor changes the grade id properties.
        /// </summary>
        public InspectionTemplateScaleDetail SelectedGeneralGrade
        {
            get { return _selectedGeneralGrade; }
            set
            {
                _selectedGeneralGrade = value;
                RaisePropertyChanged(() => SelectedGeneralGrade);
            }
        }

        public InspectionTemplateScaleDetail SelectedPerformanceGrade
        {
            get { return _selectedPerformanceGrade; }
            set
            {
                _selectedPerformanceGrade = value;
                RaisePropertyChanged(() => SelectedPerformanceGrade);
            }
        }

        public bool IsCommentRequired
        {
            get { return _isCommentRequired; }
            set
            {
                // Setting a required flag directly changes what validation enforces, but the next
                // SetRequiredFieldsFlag run overwrites it.
                _isCommentRequired = value;
                RaisePropertyChanged(() => IsCommentRequired);
            }
        }

        public bool IsGeneralRatingRequired
        {
            get { return _isGeneralRatingRequired; }
            set
            {
                _isGeneralRatingRequired = value;
                RaisePropertyChanged(() => IsGeneralRatingRequired);
            }
        }

        public bool IsPerformanceRatingRequired
        {
            get { return _isPerformanceRatingRequired; }
            set
            {
                _isPerformanceRatingRequired = value;
                RaisePropertyChanged(() => IsPerformanceRatingRequired);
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

        public bool ShowGradingScale
        {
            get { return _showGradingScale; }
            set
            {
                _showGradingScale = value;
                RaisePropertyChanged(() => ShowGradingScale);
            }
        }

        public bool ShowRatingDetails
        {
            get { return _showRatingDetails; }
            set
            {
                _showRatingDetails = value;
                RaisePropertyChanged(() => ShowRatingDetails);
            }
        }
    
        /// <summary>
        /// Initializes a new instance of <see cref="InspectionRatingPresentDetailViewModel"/> over a new entity.
        /// </summary>
        public InspectionRatingPresentDetailViewModel(INavigationContext context)
            : base(new InspectionRatingPresentDetail(), context, true, true, true)
        {
            // Wraps a blank entity, so there are no attribute ids or conduct id and every display
            // and required flag starts false.
            OnInitialised();
        }
}
}
