/*
 * Wraps one inspection template section entity as a view model whose properties read and write the
 * entity, add a dirty mark only on a real change, and raise change notifications. Construction
 * builds a tree from the entity's child sections. Each child gets the same view mode and a
 * ParentSection link, and forwards its ExternalChange callback up to this node. Initialisation
 * also classifies the node as a section, sub-section or hierarchy sub-section, and builds the
 * image, system area and question lists. It then starts an asynchronous lookup of attribute rows,
 * whose search tag depends on that classification. Later edits to the conduct-inspection value or
 * to the not-applicable attribute are pushed down to child sections, and Cleanup releases the
 * lists and detaches the callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Services;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.InspectionMaintainer;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System.Threading;
using EvraTo.Contracts.Custom.InspectionComponent;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using InspectionSubSectionAttribute = EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionSubSectionAttribute;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.Model.Enums;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionTemplateSectionDetailViewModel : BaseEntityWrapper<InspectionTemplateSectionDetail>
    {
        /// <summary>
        /// Callback the owner sets to hear about edits anywhere below this node. OnInitialised sets
        /// each child's callback to this node's RaiseExternalChange, so a change in a leaf climbs
        /// parent by parent to the root's handler. Cleanup sets it to null.
        /// </summary>
        public Action ExternalChange;
        /// <summary>
        /// Child view models built from Entity.ChildSections; it stays null when the entity has no
        /// child list.
        /// </summary>
        private SpecialisedObservableCollection<InspectionTemplateSectionDetailViewModel> _childSections;
        private Boolean _isTopSectionHeader;
        private Boolean _isSection;
        private Boolean _isSubSection;
        private Boolean _isHierrachySubSection;
        private Boolean _isExpanded;
        private ImageDetailListCollectionViewModel _imageDetailList;
        private MappedSystemAreaListCollectionViewModel _mappedSystemAreaList;
        private QuestionDetailListCollectionViewModel _questionDetailList;
        /// <summary>
        /// Path for PgrId filled by GetPmsHierarchyPathAsync, sorted by descending Index; null when
        /// the lookup returned nothing or was cancelled.
        /// </summary>
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        /// <summary>
        /// Attribute rows loaded by GetSectionAttributes; it may still be null right after
        /// construction, and once that method has run it is a collection, possibly empty.
        /// </summary>
        private SpecialisedObservableCollection<InspectionTemplateSectionAttributeViewModel> _additionalAttributes;
        private List<InspectionComponentMappingViewModel> _mappedComponents;
        /// <summary>
        /// Null unless the entity has at least one mapped component, in which case it holds their
        /// count.
        /// </summary>
        private int? _mappedComponentCount;
        private bool _isNotApplicableForVessel;
        private bool _isExcludedFromInspection;
        private bool _isConductInspectionEnabled;
        private InspectionTemplateSectionDetailViewModel _parentSection;
        /// <summary>
        /// Handed to child sections and attribute rows. Only the four-argument constructor sets it,
        /// and it does so before initialisation runs.
        /// </summary>
        private bool _isViewMode;

        #region Model Properties
        public String SecId
        {
            get { return this.Entity != null ? this.Entity.SecId : null; }
            // Each entity-backed setter follows the same pattern. With no entity nothing happens.
            // The dirty mark is added only when object.Equals finds the value different, which
            // handles null on either side. PropertyChanged is raised even when the value was
            // unchanged.
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SecId, value))
                    {
                        this.Entity.SecId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SecId);
                }
            }
        }

        public String TplId
        {
            get { return this.Entity != null ? this.Entity.TplId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TplId, value))
                    {
                        this.Entity.TplId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TplId);
                }
            }
        }

        public String SecIdParent
        {
            get { return this.Entity != null ? this.Entity.SecIdParent : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SecIdParent, value))
                    {
                        this.Entity.SecIdParent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SecIdParent);
                }
            }
        }

        public String SectionName
        {
            get { return this.Entity != null ? this.Entity.SectionName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SectionName, value))
                    {
                        this.Entity.SectionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionName);
                }
            }
        }

        public String IalIdProfile
        {
            get { return this.Entity != null ? this.Entity.IalIdProfile : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IalIdProfile, value))
                    {
                        this.Entity.IalIdProfile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IalIdProfile);
                }
            }
        }

        public String ProfileDescription
        {
            get { return this.Entity != null ? this.Entity.ProfileDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProfileDescription, value))
                    {
                        this.Entity.ProfileDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProfileDescription);
                }
            }
        }

        public String ProfilePath
        {
            get { return this.Entity != null ? this.Entity.ProfilePath : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProfilePath, value))
                    {
                        this.Entity.ProfilePath = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProfilePath);
                }
            }
        }

        public String SectionCode
        {
            get { return this.Entity != null ? this.Entity.SectionCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SectionCode, value))
                    {
                        this.Entity.SectionCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionCode);
                }
            }
        }

        public Decimal? SectionSequenceNumber
        {
            get { return this.Entity != null ? this.Entity.SectionSequenceNumber : default(Decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SectionSequenceNumber, value))
                    {
                        this.Entity.SectionSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionSequenceNumber);
                }
            }
        }

        public String IalIdConductInspection
        {
            get { return this.Entity != null ? this.Entity.IalIdConductInspection : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IalIdConductInspection, value))
                    {
                        this.Entity.IalIdConductInspection = value;
                        AddConditionalIsDirty();
                        // Runs only on an actual change. It copies the new value into children
                        // whose own value is blank. Because that copy goes through each child's
                        // setter, it continues down through every blank descendant.
                        OnIalIdConductInspectionChanged();
                    }
                    RaisePropertyChanged(() => IalIdConductInspection);
                }
            }
        }

        public String ConductInspectionDescription
        {
            get { return this.Entity != null ? this.Entity.ConductInspectionDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ConductInspectionDescription, value))
                    {
                        this.Entity.ConductInspectionDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConductInspectionDescription);
                }
            }
        }

        public Boolean IsChaperReferenceRequired
        {
            get { return this.Entity != null ? this.Entity.IsChaperReferenceRequired : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsChaperReferenceRequired, value))
                    {
                        this.Entity.IsChaperReferenceRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsChaperReferenceRequired);
                }
            }
        }

        /// <summary>
        /// A non-blank PgrId enables PmsHierarchyCommand, and at initialisation it marks the node
        /// as a hierarchy sub-section; setting it later does not recompute IsHierrachySubSection.
        /// </summary>
        public String PgrId
        {
            get { return this.Entity != null ? this.Entity.PgrId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PgrId, value))
                    {
                        this.Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public Boolean IsDeleted
        {
            get { return this.Entity != null ? this.Entity.IsDeleted : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// At initialisation, together with a non-blank SecId and blank PgrId and SyaId, this flag
        /// picks IsSubSection when true and IsSection when false.
        /// </summary>
        public Boolean IsUserDefinedSubSection
        {
            get { return this.Entity != null ? this.Entity.IsUserDefinedSubSection : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsUserDefinedSubSection, value))
                    {
                        this.Entity.IsUserDefinedSubSection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsUserDefinedSubSection);
                }
            }
        }

        public Int32? InspectionInterval
        {
            get { return this.Entity != null ? this.Entity.InspectionInterval : default(Int32?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InspectionInterval, value))
                    {
                        this.Entity.InspectionInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionInterval);
                }
            }
        }

        /// <summary>
        /// A non-blank SyaId counts like a non-blank PgrId when OnInitialised classifies the node
        /// as a hierarchy sub-section.
        /// </summary>
        public String SyaId
        {
            get { return this.Entity != null ? this.Entity.SyaId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SyaId, value))
                    {
                        this.Entity.SyaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyaId);
                }
            }
        }

        public Decimal? StandardScale
        {
            get { return this.Entity != null ? this.Entity.StandardScale : default(Decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StandardScale, value))
                    {
                        this.Entity.StandardScale = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StandardScale);
                }
            }
        }

        /// <summary>
        /// Read once in OnInitialised to derive IsExcludedFromInspection, with null counting as
        /// applicable; setting it here leaves that derived flag as it is.
        /// </summary>
        public Boolean? IsApplicableForVessel
        {
            get { return this.Entity != null ? this.Entity.IsApplicableForVessel : default(Boolean?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsApplicableForVessel, value))
                    {
                        this.Entity.IsApplicableForVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsApplicableForVessel);
                }
            }
        }

        public String ItcId
        {
            get { return this.Entity != null ? this.Entity.ItcId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ItcId, value))
                    {
                        this.Entity.ItcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ItcId);
                }
            }
        }

        public String SectionDescription
        {
            get { return this.Entity != null ? this.Entity.SectionDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SectionDescription, value))
                    {
                        this.Entity.SectionDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionDescription);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps a fresh empty entity and runs the same initialisation as the other constructors;
        /// _isViewMode keeps its default false, so children and attribute rows are built editable.
        /// </summary>
        public InspectionTemplateSectionDetailViewModel(INavigationContext context, Boolean isStartMarkingDirty) :
            base(new InspectionTemplateSectionDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a new empty entity that marks itself dirty from the start.
        /// </summary>
        public InspectionTemplateSectionDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps an existing section for editing (not in view mode), marking it dirty from the start.
        /// </summary>
        public InspectionTemplateSectionDetailViewModel(InspectionTemplateSectionDetail entity, INavigationContext context) : this(context, entity, false, true)
        {
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Builds everything derived from the wrapped entity. The classification flags must be set
        /// before GetSectionAttributes runs, because that method picks its search tag from
        /// IsSection.
        /// </summary>
        private void OnInitialised()
        {
            if (this.Entity != null)
            {
                if (this.Entity.ChildSections != null)
                {
                    // Each child gets this node's view mode and does not start dirty; its
                    // ExternalChange forwards to this node and its ParentSection points back here.
                    // The child's constructor runs OnInitialised itself, so the whole subtree is
                    // built recursively in one pass.
                    this.ChildSections = new SpecialisedObservableCollection<InspectionTemplateSectionDetailViewModel>(base.NavigationContext,
                                            this.Entity.ChildSections.Select(x => new InspectionTemplateSectionDetailViewModel(base.NavigationContext, x, _isViewMode, false)
                                            { ExternalChange = RaiseExternalChange, ParentSection = this }));
                }

                // Example: SecId "S1" with blank PgrId and SyaId gives IsSection when
                // IsUserDefinedSubSection is false and IsSubSection when it is true. A non-blank
                // PgrId or SyaId gives IsHierrachySubSection and neither of the others. A blank
                // SecId with blank PgrId and SyaId leaves all three false.
                this.IsSection = (!String.IsNullOrWhiteSpace(this.Entity.SecId) && String.IsNullOrWhiteSpace(this.Entity.PgrId) && String.IsNullOrWhiteSpace(this.Entity.SyaId) && !this.Entity.IsUserDefinedSubSection);
                this.IsSubSection = (!String.IsNullOrWhiteSpace(this.Entity.SecId) && String.IsNullOrWhiteSpace(this.Entity.PgrId) && String.IsNullOrWhiteSpace(this.Entity.SyaId) && this.Entity.IsUserDefinedSubSection);
                this.IsHierrachySubSection = (!String.IsNullOrWhiteSpace(this.Entity.PgrId) || !String.IsNullOrWhiteSpace(this.Entity.SyaId));

                // Each detail list is created only when the entity carries items, so an entity
                // with none leaves the property null rather than empty. The count is copied from
                // the entity once, here, and the list's ExternalChange is forwarded up through
                // this node.
                if (this.Entity.ImageDetail != null && this.Entity.ImageDetail.Any())
                {
                    this.ImageDetailList = new ImageDetailListCollectionViewModel(base.NavigationContext);
                    this.ImageDetailList.AddRange(this.Entity.ImageDetail.Select(imageDetail => new InspectionTemplateSubSectionDetailViewModel(imageDetail, base.NavigationContext)));
                    this.ImageDetailList.ImageDetailCount = this.Entity.ImageDetail.Count;
                    this.ImageDetailList.ExternalChange += RaiseExternalChange;
                }

                if (this.Entity.MappedSystemAreaDetail != null && this.Entity.MappedSystemAreaDetail.Any())
                {
                    this.MappedSystemAreaList = new MappedSystemAreaListCollectionViewModel(base.NavigationContext);
                    this.MappedSystemAreaList.AddRange(this.Entity.MappedSystemAreaDetail.Select(mappedSystemAreaDetail => new InspectionTemplateSubSectionDetailViewModel(mappedSystemAreaDetail, base.NavigationContext)));
                    this.MappedSystemAreaList.MappedSystemAreaCount = this.Entity.MappedSystemAreaDetail.Count;
                    this.MappedSystemAreaList.ExternalChange += RaiseExternalChange;
                }

                if (this.Entity.QuestionDetail != null && this.Entity.QuestionDetail.Any())
                {
                    this.QuestionDetailList = new QuestionDetailListCollectionViewModel(base.NavigationContext);
                    // Same pattern as the image list, built from the entity's question rows.
                    this.QuestionDetailList.AddRange(this.Entity.QuestionDetail.Select(imageDetail => new InspectionTemplateSubSectionDetailViewModel(imageDetail, base.NavigationContext)));
                    this.QuestionDetailList.QuestionCount = this.Entity.QuestionDetail.Count;
                    this.QuestionDetailList.ExternalChange += RaiseExternalChange;
                }

                if (this.Entity.MappedComponents != null && this.Entity.MappedComponents.Any())
                {
                    // Left null when the entity has no mapped components, so a count of zero is
                    // never stored here.
                    this.MappedComponentCount = this.Entity.MappedComponents.Count;
                }

                if (this.Entity.SubSectionAttributes != null && this.Entity.SubSectionAttributes.Any())
                {
                    // True when any checked attribute carries the not-applicable key. The backing
                    // field is written directly, so the change is raised by hand. An entity
                    // without attributes leaves the flag false.
                    this._isNotApplicableForVessel = this.Entity.SubSectionAttributes.Any(x => x.IsChecked &&
                                                                                        x.IalIdType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(InspectionSubSectionAttribute.NOTAPPLICABLEFORVESSEL));
                    this.RaisePropertyChanged(() => IsNotApplicableForVessel);
                }

                // Null counts as applicable: null or true gives false, and only an explicit false
                // marks the section as excluded.
                if (!(this.Entity.IsApplicableForVessel ?? true))
                {
                    this._isExcludedFromInspection = true;
                }
                else
                {
                    this._isExcludedFromInspection = false;
                }
                this.RaisePropertyChanged(() => IsExcludedFromInspection);
            }

            // The returned task is not awaited, so the constructor can return before the attribute
            // lookup finishes, while AdditionalAttributes is still null.
            var sectionAttributesTask = GetSectionAttributes();
            CreateValidations();
        }

        private void CreateValidations()
        {
            // The rule returns a message for a blank or whitespace-only name and an empty string
            // otherwise.
            AddPropertyValidation(() => SectionName, () =>
            {
                return string.IsNullOrWhiteSpace(this.SectionName)
                ? "Section name cannot be blank."
                : string.Empty;
            });
        }

        private void OnIalIdConductInspectionChanged()
        {
            // With no children there is nothing to pass the value on to.
            if (this.ChildSections != null && this.ChildSections.Any())
            {
                SetChildSectionsGradingScaleFlag(this.ChildSections.ToList(), this.IalIdConductInspection);
            }
        }
        #endregion

        #region Commands And Methods
        private RelayCommand _pmsHierarchyCommand;
        /// <summary>
        /// Created on first access and cached. Executing it starts the hierarchy lookup without
        /// waiting, and the view sees the result through the SystemAreaHierarchyList change
        /// notification. Whether it can run follows CanGetPmsHierarchyPath.
        /// </summary>
        public RelayCommand PmsHierarchyCommand
        {
            get
            {
                return _pmsHierarchyCommand ?? (_pmsHierarchyCommand = new RelayCommand(() =>
                {
                    var pmsHierarchyTask = GetPmsHierarchyPathAsync();
                }, () => CanGetPmsHierarchyPath()));
            }
        }

        public InspectionTemplateSectionDetailViewModel(INavigationContext navigationContext, InspectionTemplateSectionDetail entity, bool isViewMode, bool isStartMakingDirty)
            : base(entity, navigationContext, false, isStartMakingDirty, true)
        {
            // Must be assigned before OnInitialised, which hands it to every child and, through
            // GetSectionAttributes, to the attribute rows.
            _isViewMode = isViewMode;
            OnInitialised();
        }

        /// <summary>
        /// Serves both as each child's ExternalChange and as the handler on the three detail lists,
        /// so events from anywhere in the subtree reach this node's own ExternalChange.
        /// </summary>
        private void RaiseExternalChange()
        {
            if (ExternalChange != null)
            {
                this.ExternalChange();
            }
        }

        private bool CanGetPmsHierarchyPath()
        {
            return !String.IsNullOrWhiteSpace(this.PgrId);
        }

        /// <summary>
        /// Busy state is added before the call and removed in finally, so it stays balanced when
        /// the call throws or is cancelled.
        /// </summary>
        private async Task GetPmsHierarchyPathAsync()
        {
            base.AddIsBusy();
            // The token comes from the base's release-and-create pair of calls, the same pair
            // GetSectionAttributes uses.
            base.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = base.CreateCurrentCancelationToken();
            List<SystemAreaHierarchyResponse> areaPathList = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(this.PgrId))
                {
                    areaPathList = await base.VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(this.PgrId, cancelToken);

                }
            }
            catch (OperationCanceledException) { }
            finally { base.RemoveIsBusy(); }
            // A cancelled call leaves areaPathList null, so the list is cleared just as for an
            // empty result. Example: rows with Index 1, 3, 2 are stored as 3, 2, 1.
            if (areaPathList != null && areaPathList.Any())
            {
                this.SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                this.SystemAreaHierarchyList = null;
            }
        }

        /// <summary>
        /// Writes the backing field and raises the change, with the same effect as setting
        /// IsConductInspectionEnabled.
        /// </summary>
        public void SetConductInspectionEnabilityFlag(bool isConductInspectionEnable)
        {
            this._isConductInspectionEnabled = isConductInspectionEnable;
            this.RaisePropertyChanged(() => IsConductInspectionEnabled);
        }

        /// <summary>
        /// Fills only children that have no value. A child holding its own value keeps it, and its
        /// descendants are not visited. Example: parent set to "G"; a blank child A becomes "G" and
        /// passes "G" on to its own blank children, while a child B holding another value is
        /// skipped.
        /// </summary>
        private void SetChildSectionsGradingScaleFlag(List<InspectionTemplateSectionDetailViewModel> sections, string defaultGradingScaleFlag)
        {
            foreach (var item in sections)
            {
                if (String.IsNullOrWhiteSpace(item.IalIdConductInspection))
                {
                    item.IalIdConductInspection = defaultGradingScaleFlag;
                }
            }
        }

        /// <summary>
        /// Loads the attribute choices for this node and marks each one as checked or not from the
        /// attributes already saved on the entity.
        /// </summary>
        private async Task GetSectionAttributes()
        {
            base.AddIsBusy();
            base.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = base.CreateCurrentCancelationToken();
            List<InspectionMaintainerAttributeDetail> attributes = null;
            // The search tag is the section code when IsSection is true and the sub-section code
            // otherwise, so hierarchy nodes and user-defined sub-sections share one tag.
            var request = new InspectionMaintainerAttributeRequest() { LookupCode = InspectionMaintainerAttribute.INSPECTIONS, SearchTag = IsSection ? EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(InspectionAttributeSearchParam.SECIDNONECODE) : EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(InspectionAttributeSearchParam.SUBSECIDNONECODE) };
            try
            {
                attributes = await base.VMService.DataService.MaintainerService.GetInspectionMaintainerAttributeBySearchParam(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally { base.RemoveIsBusy(); }
            if (attributes != null && attributes.Any())
            {
                if (this.AdditionalAttributes == null)
                {
                    this.AdditionalAttributes = new SpecialisedObservableCollection<InspectionTemplateSectionAttributeViewModel>(base.NavigationContext);
                }
                // Rows are built only while the collection is still empty, so a repeated call
                // keeps the existing rows and their checked state.
                if (!this.AdditionalAttributes.Any())
                {
                    attributes.ForEach(attribute =>
                    {
                        // A row starts checked when the entity already holds a checked attribute
                        // with the same IalId. Rows do not start dirty and follow this node's view
                        // mode.
                        this.AdditionalAttributes.Add(new InspectionTemplateSectionAttributeViewModel(new InspectionTemplateSectionAttribute()
                        {
                            SectionAttribute = attribute.AttributeName,
                            IalIdType = attribute.IalId,
                            IsChecked = this.Entity.SubSectionAttributes != null && this.Entity.SubSectionAttributes.Any(x => x.IalIdType == attribute.IalId && x.IsChecked)
                        }, base.NavigationContext, false, _isViewMode));
                    });
                }
            }
            else
            {
                // A cancelled or empty lookup replaces the collection with an empty one, so after
                // this method AdditionalAttributes is not null.
                this.AdditionalAttributes = new SpecialisedObservableCollection<InspectionTemplateSectionAttributeViewModel>(base.NavigationContext);
            }

            // Each row, new or already present, gets SetStartMarkDirty and the change handler
            // here, after its initial checked state has been set.
            foreach (InspectionTemplateSectionAttributeViewModel attr in AdditionalAttributes)
            {
                attr.SetStartMarkDirty();
                attr.PropertyChanged += Attr_PropertyChanged;
            }
        }

        /// <summary>
        /// Runs for every property change on any attribute row, not only IsChecked. Only the
        /// not-applicable attribute is pushed to the direct children, but every change of any
        /// attribute is reported through ExternalChange.
        /// </summary>
        private void Attr_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender is InspectionTemplateSectionAttributeViewModel attribute)
            {
                if (attribute.IalIdType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(InspectionSubSectionAttribute.NOTAPPLICABLEFORVESSEL))
                {
                    if (this.ChildSections != null && this.ChildSections.Any())
                    {
                        this.SetChildSectionsAttribute(this.ChildSections.ToList(), attribute.IalIdType, attribute.IsChecked);
                    }
                }
            }
            if (ExternalChange != null)
            {
                this.ExternalChange();
            }
        }

        /// <summary>
        /// Works on direct children only. Each child that has a row with the same IalIdType gets
        /// the checked state copied, and the row is disabled while checked, so a parent marked not
        /// applicable locks that choice in its children; unchecking enables it again. Children
        /// whose rows are null or empty are skipped.
        /// </summary>
        private void SetChildSectionsAttribute(List<InspectionTemplateSectionDetailViewModel> sections, string attributeId,bool isChecked)
        {
            if (sections != null && sections.Any())
            {
                foreach (InspectionTemplateSectionDetailViewModel section in sections)
                {
                    if (section != null)
                    {
                        if(section.AdditionalAttributes != null && section.AdditionalAttributes.Any())
                        {
                            InspectionTemplateSectionAttributeViewModel templateAttr =  section.AdditionalAttributes.FirstOrDefault(x => x.IalIdType == attributeId);
                            if(templateAttr != null)
                            {
                                templateAttr.IsChecked = isChecked;
                                templateAttr.SetIsEnabled(!isChecked);
                            }
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Releases the three detail lists and the cached hierarchy and component lists, drops
        /// ExternalChange so the parent stops receiving changes, and discards the cached command
        /// before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (this._imageDetailList != null)
            {
                this._imageDetailList.Cleanup();
                this._imageDetailList = null;
            }
            if (this._mappedSystemAreaList != null)
            {
                this._mappedSystemAreaList.Cleanup();
                this._mappedSystemAreaList = null;
            }
            if (this._questionDetailList != null)
            {
                this._questionDetailList.Cleanup();
                this._questionDetailList = null;
            }
            if (this._systemAreaHierarchyList != null)
            {
                this._systemAreaHierarchyList.Clear();
                this._systemAreaHierarchyList = null;
            }
            if (this._mappedComponents != null)
            {
                this._mappedComponents.Clear();
                this._mappedComponents = null;
            }
            
            this.ExternalChange = null;
            this._pmsHierarchyCommand = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// This setter and the other view-model-only setters below raise a change on every set
        /// without comparing values, and they add no dirty mark.
        /// </summary>
        public SpecialisedObservableCollection<InspectionTemplateSectionDetailViewModel> ChildSections
        {
            get { return _childSections; }
            set
            {
                _childSections = value;
                RaisePropertyChanged(() => ChildSections);
            }
        }

        public Boolean IsSection
        {
            get { return _isSection; }
            set
            {
                _isSection = value;
                RaisePropertyChanged(() => IsSection);
            }
        }

        public Boolean IsSubSection
        {
            get { return _isSubSection; }
            set
            {
                _isSubSection = value;
                RaisePropertyChanged(() => IsSubSection);
            }
        }

        public Boolean IsHierrachySubSection
        {
            get { return _isHierrachySubSection; }
            set
            {
                _isHierrachySubSection = value;
                RaisePropertyChanged(() => IsHierrachySubSection);
            }
        }

        public ImageDetailListCollectionViewModel ImageDetailList
        {
            get { return _imageDetailList; }
            set
            {
                _imageDetailList = value;
                RaisePropertyChanged(() => ImageDetailList);
            }
        }

        public MappedSystemAreaListCollectionViewModel MappedSystemAreaList
        {
            get { return _mappedSystemAreaList; }
            set
            {
                _mappedSystemAreaList = value;
                RaisePropertyChanged(() => MappedSystemAreaList);
            }
        }

        public QuestionDetailListCollectionViewModel QuestionDetailList
        {
            get { return _questionDetailList; }
            set
            {
                _questionDetailList = value;
                RaisePropertyChanged(() => QuestionDetailList);
            }
        }

        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set
            {
                _systemAreaHierarchyList = value;
                RaisePropertyChanged(() => SystemAreaHierarchyList);
            }
        }

        public SpecialisedObservableCollection<InspectionTemplateSectionAttributeViewModel> AdditionalAttributes
        {
            get { return _additionalAttributes; }
            set
            {
                _additionalAttributes = value;
                RaisePropertyChanged(() => AdditionalAttributes);
            }
        }

        public int? MappedComponentCount
        {
            get { return _mappedComponentCount; }
            set
            {
                _mappedComponentCount = value;
                RaisePropertyChanged(() => MappedComponentCount);
            }
        }

        /// <summary>
        /// Derived at initialisation from the entity's attributes; setting it changes neither the
        /// attribute rows nor the entity.
        /// </summary>
        public bool IsNotApplicableForVessel
        {
            get { return _isNotApplicableForVessel; }
            set
            {
                _isNotApplicableForVessel = value;
                RaisePropertyChanged(() => IsNotApplicableForVessel);
            }
        }

        /// <summary>
        /// Derived at initialisation from IsApplicableForVessel; setting it does not write back to
        /// the entity.
        /// </summary>
        public bool IsExcludedFromInspection
        {
            get { return _isExcludedFromInspection; }
            set
            {
                _isExcludedFromInspection = value;
                RaisePropertyChanged(() => IsExcludedFromInspection);
            }
        }

        public bool IsConductInspectionEnabled
        {
            get { return _isConductInspectionEnabled; }
            set
            {
                _isConductInspectionEnabled = value;
                RaisePropertyChanged(() => IsConductInspectionEnabled);
            }
        }

        /// <summary>
        /// Set by the parent while it builds its children; null for a node built directly by its
        /// owner.
        /// </summary>
        public InspectionTemplateSectionDetailViewModel ParentSection
        {
            get { return _parentSection; }
            set
            {
                _parentSection = value;
                RaisePropertyChanged(() => ParentSection);
            }
        }
    }
}
