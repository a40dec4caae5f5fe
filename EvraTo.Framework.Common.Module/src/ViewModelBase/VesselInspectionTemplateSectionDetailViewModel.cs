/*
 * Wraps one inspection template section entity and its nested subsections as a tree of view models
 * that edit the agreed standard scale. Each property writes through to the wrapped entity and
 * marks it dirty only when the value really changes. Construction builds child view models from
 * the entity's child list and wires their two callbacks to this instance, so a scale change
 * anywhere in the tree reaches the root's handlers. The owner calls SetSectionDetails to push the
 * allowed range and grade scales down the tree, then SetSectionsReportGrades, because grades are
 * looked up in those scales. Before saving, SetSave writes the children's view models back into
 * the entity's child lists, level by level.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.InspectionComponent;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselInspectionTemplateSectionDetailViewModel : BaseEntityWrapper<VesselInspectionTemplateSectionDetail>
    {
        #region Public Actions : 

        /// <summary>
        /// Invoked after StandardScale changes here or in any descendant, because
        /// AddChildSectionDetail points each child's callback at this instance's
        /// RaiseExternalChanges.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Invoked after StandardScale changes here or in any descendant; children receive it
        /// through the same wiring as ExternalChanges.
        /// </summary>
        public Action UpdateTotalAgreedScale;

        #endregion

        #region Privates : 

        /// <summary>
        /// Description of the grade whose scale value equals StandardScale, or null when none
        /// matches.
        /// </summary>
        string _reportGrade;

        /// <summary>
        /// The same list reference is handed to every descendant by SetSectionDetails, so all of
        /// them share it.
        /// </summary>
        List<InspectionTemplateScaleDetail> _generalScales;

        private decimal? _minimumValue;

        private decimal? _maximumValue;

        /// <summary>
        /// Null when the entity had no child sections at construction.
        /// </summary>
        private SpecialisedObservableCollection<VesselInspectionTemplateSectionDetailViewModel> _childSectionDetail;

        private bool _hasChildRatings;

        /// <summary>
        /// Created lazily on first access to CopyToSubSectionCommand.
        /// </summary>
        private RelayCommand _copyToSubSectionCommand;

        #endregion

        #region Properties : 

        public string AsdId
        {
            get { return Entity == null ? null : Entity.AsdId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AsdId, value))
                    {
                        Entity.AsdId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, as long as an entity is wrapped;
                    // with no entity the setter ignores the value. The other entity-backed setters
                    // follow the same pattern.
                    this.RaisePropertyChanged(() => AsdId);
                }

            }
        }

        public string AsdIdParent
        {
            get { return Entity == null ? null : Entity.AsdIdParent; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AsdIdParent, value))
                    {
                        Entity.AsdIdParent = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AsdIdParent);
                }

            }
        }

        public string SecId
        {
            get { return Entity == null ? null : Entity.SecId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SecId, value))
                    {
                        Entity.SecId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SecId);
                }

            }
        }

        public string SecIdParent
        {
            get { return Entity == null ? null : Entity.SecIdParent; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SecIdParent, value))
                    {
                        Entity.SecIdParent = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SecIdParent);
                }

            }
        }

        public string SectionName
        {
            get { return Entity == null ? null : Entity.SectionName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SectionName, value))
                    {
                        Entity.SectionName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SectionName);
                }

            }
        }

        public decimal? StandardScale
        {
            get { return Entity == null ? null : Entity.StandardScale; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StandardScale, value))
                    {
                        Entity.StandardScale = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, so assigning the same scale again does not
                        // re-validate or fire the callbacks.
                        OnStandardScaleChanged();
                    }
                    this.RaisePropertyChanged(() => StandardScale);
                }

            }
        }

        public string SectionCode
        {
            get { return Entity == null ? null : Entity.SectionCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SectionCode, value))
                    {
                        Entity.SectionCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SectionCode);
                }

            }
        }

        public decimal? SequenceNumber
        {
            get { return Entity == null ? null : Entity.SequenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SequenceNumber);
                }

            }
        }

        public string Remark
        {
            get { return Entity == null ? null : Entity.Remark; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Remark);
                }

            }
        }

        public bool IsDeleted
        {
            get { return Entity != null && Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsDeleted);
                }

            }
        }

        public decimal? MaintainerSectionStandardScale
        {
            get { return Entity == null ? null : Entity.MaintainerSectionStandardScale; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaintainerSectionStandardScale, value))
                    {
                        Entity.MaintainerSectionStandardScale = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MaintainerSectionStandardScale);
                }

            }
        }

        /// <summary>
        /// Compares two nullable decimals: two nulls count as equal and give false, while a null
        /// against a value gives true.
        /// </summary>
        public bool IsAgreedStandartScaleChanged
        {
            get { return StandardScale != MaintainerSectionStandardScale; }
        }

        public RelayCommand CopyToSubSectionCommand
        {
            get
            {
                return _copyToSubSectionCommand ?? (_copyToSubSectionCommand = new RelayCommand(CopyToSubSection, CanCopyToSubSection));
            }
        }

        #endregion

        #region Validation methods : 

        /// <summary>
        /// Validates the whole subtree, children first and then this instance.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;

            if (ChildSectionDetail != null && ChildSectionDetail.Any())
            {
                ChildSectionDetail.ToList().ForEach(section =>
                {
                    // The non-short-circuit & makes every child validate, so each shows its own
                    // errors even after an earlier one has failed.
                    isValid = section.Validate() & isValid;
                });
            }

            return base.Validate() & isValid;
        }

        #endregion

        #region RaiseCommandChanges : 

        protected override void RaiseCommandChanges()
        {
            // Only an existing command is refreshed; raising through the property here would
            // create the command just to notify it.
            if (_copyToSubSectionCommand != null)
            {
                CopyToSubSectionCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion

        #region Privates Methods : 

        /// <summary>
        /// Call after SetSectionDetails, since a grade can only be found once the grade scales are
        /// set.
        /// </summary>
        public void SetSectionsReportGrades()
        {
            SetReportGrade();
            if (_childSectionDetail != null && _childSectionDetail.Any())
            {
                _childSectionDetail.ToList().ForEach(section => section.SetSectionsReportGrades());
            }
        }

        /// <summary>
        /// Scans the scales in order and keeps the first exact match. For example, with a scale of
        /// 3 and scale values 1, 2 and 3, the description of the entry with value 3 is taken; a
        /// scale of 2.5 matches nothing and leaves the grade null.
        /// </summary>
        private void SetReportGrade()
        {
            ReportGrade = null;
            if (this.StandardScale.HasValue && _generalScales != null && _generalScales.Any())
            {
                foreach (var scale in _generalScales)
                {
                    if (this.StandardScale.Value == Convert.ToDecimal(scale.ScaleValue.Value))
                    {
                        ReportGrade = scale.ScaleDescription;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The scale can be copied once it is set and the section has subsections.
        /// </summary>
        private bool CanCopyToSubSection()
        {
            // The command is refreshed from OnStandardScaleChanged, so it becomes available once a
            // scale is entered on a section with children.
            return StandardScale.HasValue && ChildSectionDetail != null && ChildSectionDetail.Any();
        }

        /// <summary>
        /// Takes the agreed standard scale of the parent section.
        /// </summary>
        public void SetAgreedStandardScale(decimal? standardScale)
        {
            // Goes through the StandardScale setter, so a real change runs the full change
            // handling on this section.
            StandardScale = standardScale;
        }

        /// <summary>
        /// Copies only to direct children. Each child runs its own change handling, which also
        /// triggers this section's callbacks through the wiring. Grandchildren keep their values.
        /// </summary>
        private void CopyToSubSection()
        {
            if (ChildSectionDetail != null && ChildSectionDetail.Any())
            {
                _childSectionDetail.ToList().ForEach(section => section.SetAgreedStandardScale(this.StandardScale));
            }
        }

        private void CreateValidations()
        {
            // Registers the scale rule so it is checked whenever this instance validates.
            AddPropertyValidation(() => StandardScale, ValidateStandardScale);
        }

        /// <summary>
        /// Checks run in order and the first failure wins. For example, with a minimum of 1 and a
        /// maximum of 5, a value of 7 gives "between 1 and 5." The range check applies only when
        /// both bounds are set. An empty string means the value is valid.
        /// </summary>
        private string ValidateStandardScale()
        {
            if (!StandardScale.HasValue)
            {
                return "Agreed standard scale cannot be blank.";
            }
            else if (StandardScale.HasValue && StandardScale.Value < 0)
            {
                return "Agreed standard scale should be greater than zero.";
            }
            else if (MinimumValue.HasValue && MaximumValue.HasValue && StandardScale.HasValue && (StandardScale.Value < MinimumValue.Value || StandardScale.Value > MaximumValue.Value))
            {
                return "Agreed standard scale should be between " + MinimumValue.Value.ToString() + " and " + MaximumValue.Value.ToString() + ".";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gives children a target for their callback that reads this instance's current
        /// UpdateTotalAgreedScale when it fires, so it passes on a handler assigned after the
        /// children were built.
        /// </summary>
        private void RaiseUpdateTotalAgreedScale()
        {
            if (UpdateTotalAgreedScale != null)
            {
                UpdateTotalAgreedScale();
            }
        }
        #endregion

        #region Data Update Methods : 

        /// <summary>
        /// Makes the entity's child list match the child view models, then repeats the same step
        /// one level down.
        /// </summary>
        public void SetSave()
        {
            if (Entity != null && Entity.ChildSectionDetail == null)
            {
                // Ensures there is a list to add to when the section had no children at load time.
                Entity.ChildSectionDetail = new List<VesselInspectionTemplateSectionDetail>();
            }

            if (_childSectionDetail != null && _childSectionDetail.Any())
            {
                foreach (var child in _childSectionDetail)
                {
                    if (Entity != null && Entity.ChildSectionDetail != null)
                    {
                        // Children are matched by SecId. Two null SecIds compare equal, so a child
                        // with no id matches the first entry that also has none.
                        if (Entity.ChildSectionDetail.Any(childSection => child.SecId == childSection.SecId))
                        {
                            var existingSection = Entity.ChildSectionDetail.FirstOrDefault(childSection => child.SecId == childSection.SecId);
                            // On a match, only the scale is copied onto the existing entry; a
                            // child with no match is added as its whole entity.
                            existingSection.StandardScale = child.StandardScale;
                        }
                        else
                        {
                            Entity.ChildSectionDetail.Add(child.Entity);
                        }
                    }
                }
                _childSectionDetail.ToList().ForEach(child => child.SetSave());
            }
        }

        /// <summary>
        /// Dirty when this entity or any descendant at any depth is dirty.
        /// </summary>
        public bool IsHierarchyDirty()
        {
            return IsDirty || (_childSectionDetail != null && _childSectionDetail.Any(child => child.IsHierarchyDirty()));
        }

        /// <summary>
        /// Child view models take the same navigation context. The callbacks are assigned by the
        /// object initializer, so they are still null while each child's constructor runs.
        /// </summary>
        private void AddChildSectionDetail()
        {
            if (Entity != null && Entity.ChildSectionDetail != null && Entity.ChildSectionDetail.Any())
            {
                ChildSectionDetail = new SpecialisedObservableCollection<VesselInspectionTemplateSectionDetailViewModel>
                    (NavigationContext, Entity.ChildSectionDetail.Select(section => new VesselInspectionTemplateSectionDetailViewModel(section, NavigationContext)
                    { ExternalChanges = RaiseExternalChanges, UpdateTotalAgreedScale = RaiseUpdateTotalAgreedScale }));
            }
        }

        /// <summary>
        /// Writes the backing fields directly, so MinimumValue and MaximumValue raise no change
        /// notification here; the new range is used the next time the scale is validated. The same
        /// range and list reference then go to every descendant.
        /// </summary>
        public void SetSectionDetails(decimal? minimum, decimal? maximum, List<InspectionTemplateScaleDetail> generalScales)
        {
            _minimumValue = minimum;
            _maximumValue = maximum;
            GeneralScales = generalScales;
            if (_childSectionDetail != null && _childSectionDetail.Any())
            {
                _childSectionDetail.ToList().ForEach(section => section.SetSectionDetails(_minimumValue, _maximumValue, GeneralScales));
            }
        }

        /// <summary>
        /// Forwards to the current handler at call time, so children built earlier still reach a
        /// handler assigned later.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        #endregion

        #region Overrides Methods : 

        /// <summary>
        /// Requires a wrapped entity. Validation rules are registered before the children are
        /// built, and HasChildRatings reflects the entity's child list at construction only.
        /// </summary>
        private void OnInitialised()
        {
            _hasChildRatings = Entity.ChildSectionDetail != null && Entity.ChildSectionDetail.Any();
            RaisePropertyChanged(() => HasChildRatings);
            RaisePropertyChanged(() => IsAgreedStandartScaleChanged);
            CreateValidations();
            AddChildSectionDetail();
        }

        /// <summary>
        /// Order matters here: validation runs before the callbacks, and the report grade is
        /// refreshed before the property and command notifications go out.
        /// </summary>
        private void OnStandardScaleChanged()
        {
            Validate();
            RaiseExternalChanges();
            RaiseUpdateTotalAgreedScale();
            SetReportGrade();
            RaisePropertyChanged(() => IsAgreedStandartScaleChanged);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Detaches the callbacks so this instance no longer holds its owner's handlers.
        /// </summary>
        public override void Cleanup()
        {
            ExternalChanges = null;
            UpdateTotalAgreedScale = null;
            _copyToSubSectionCommand = null;

            if (_childSectionDetail != null)
            {
                _childSectionDetail.Cleanup();
                _childSectionDetail = null;
            }

            if (_generalScales != null)
            {
                // Clearing empties the list for every section that shares this reference through
                // SetSectionDetails, not just for this instance.
                _generalScales.Clear();
                _generalScales = null;
            }
            base.Cleanup();
        }
        #endregion

        public decimal? MinimumValue
        {
            get { return _minimumValue; }
            set
            {
                _minimumValue = value;
                RaisePropertyChanged(() => MinimumValue);
            }
        }

        public decimal? MaximumValue
        {
            get { return _maximumValue; }
            set
            {
                _maximumValue = value;
                RaisePropertyChanged(() => MaximumValue);
            }
        }

        public SpecialisedObservableCollection<VesselInspectionTemplateSectionDetailViewModel> ChildSectionDetail
        {
            get { return _childSectionDetail; }
            set
            {
                _childSectionDetail = value;
                RaisePropertyChanged(() => ChildSectionDetail);
            }
        }

        public bool HasChildRatings
        {
            get { return _hasChildRatings; }
            set
            {
                _hasChildRatings = value;
                RaisePropertyChanged(() => HasChildRatings);
            }
        }

        public List<InspectionTemplateScaleDetail> GeneralScales
        {
            get { return _generalScales; }
            // Stores the given reference as is; the caller's list is not copied.
            set { Set(() => GeneralScales, ref _generalScales, value); }
        }

        public string ReportGrade
        {
            get { return _reportGrade; }
            set { Set(() => ReportGrade, ref _reportGrade, value); }
        }

        /// <summary>
        /// Wraps an existing entity with dirty marking enabled by default.
        /// </summary>
        public VesselInspectionTemplateSectionDetailViewModel(VesselInspectionTemplateSectionDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public VesselInspectionTemplateSectionDetailViewModel(VesselInspectionTemplateSectionDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public VesselInspectionTemplateSectionDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a newly created, empty entity; unlike the existing-entity constructors, it passes
        /// true as the third base argument.
        /// </summary>
        public VesselInspectionTemplateSectionDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselInspectionTemplateSectionDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
