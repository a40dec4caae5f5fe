/*
 * Wraps one inspection template section entity as a bindable tree node. When an entity is present,
 * the wrapping constructors call OnInitialised, which wraps each child entity as a child view
 * model with this node as parent, so the whole subtree is built while the root is constructed. The
 * same pass sorts the node into one of three kinds from SecId, PgrId, SyaId and
 * IsUserDefinedSubSection. It also derives the mapped component count, the not-applicable flag and
 * the excluded flag. Afterwards the excluded flag changes in two ways:
 * SetExcludeFromInspectionFlag pushes it down the whole subtree, and a real change to
 * IsApplicableForVessel recomputes it for this node alone. Cleanup releases the child collection
 * and the links between nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.InspectionComponent;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesInspectionTemplateSectionViewModel : BaseEntityWrapper<VesInspectionTemplateSection>
    {
        /// <summary>
        /// Child rows built from Entity.ChildSections in OnInitialised; null when the entity had
        /// none.
        /// </summary>
        private SpecialisedObservableCollection<VesInspectionTemplateSectionViewModel> _childSections;
        /// <summary>
        /// Plain view state with no entity field behind it; it defaults to false and changes only
        /// through its property.
        /// </summary>
        private bool _isTopSectionHeader;
        private bool _isSection;
        private bool _isSubSection;
        /// <summary>
        /// These three kind flags are set once in OnInitialised and are not recomputed when SecId,
        /// PgrId, SyaId or IsUserDefinedSubSection change afterwards.
        /// </summary>
        private bool _isHierrachySubSection;
        /// <summary>
        /// Expansion state exists only in the view model, so changing it neither touches the entity
        /// nor marks it dirty.
        /// </summary>
        private bool _isExpanded;
        private List<InspectionComponentMappingViewModel> _mappedComponents;
        /// <summary>
        /// Null, not 0, when the entity listed no mapped components, so bindings can tell "none"
        /// apart from a real count.
        /// </summary>
        private int? _mappedComponentCount;
        /// <summary>
        /// Set only from SubSectionAttributes in OnInitialised.
        /// </summary>
        private bool _isNotApplicableForVessel;

        #region [Excludefrom Inspection]

        /// <summary>
        /// Set Exclude from Inspection flag
        /// </summary>
        public void SetExcludeFromInspectionFlag(bool exclude)
        {
            // Writes the field directly, so the entity and dirty tracking are left untouched; the
            // flag lives only in the view model.
            _isExcludedFromInspection = exclude;

            // Raised on every call, even when the flag already held this value, so each node in
            // the subtree notifies once for each call made at the root.
            RaisePropertyChanged(() => this.IsExcludedFromInspection);

            // Recursion down the tree ends at sections whose ChildSections is null or empty.
            if (ChildSections != null && ChildSections.Any())
            {
                // A copy of the collection is passed, so the loop does not enumerate the live
                // collection while children raise notifications.
                SetChildSectionsExcludeFromInspectionFlag(ChildSections.ToList(), exclude);
            }
        }

        /// <summary>
        /// Set ExcludeFromInspection flag to child sections
        /// </summary>
        private void SetChildSectionsExcludeFromInspectionFlag(List<VesInspectionTemplateSectionViewModel> sections, bool exclude)
        {
            // Each child recurses into its own children, so the flag reaches the whole subtree; a
            // cyclic tree would not terminate.
            foreach (var section in sections)
            {
                // The order is pre-order: each child sets and notifies its own flag before it
                // descends to its children.
                section.SetExcludeFromInspectionFlag(exclude);
            }
        }

        #endregion [Excludefrom Inspection]

        /// <summary>
        /// Written by SetExcludeFromInspectionFlag, OnIsApplicableForVesselChanged, OnInitialised
        /// and its property setter; the last write wins, so a later IsApplicableForVessel change on
        /// one node overrides a value pushed down from its parent.
        /// </summary>
        private bool _isExcludedFromInspection;
        /// <summary>
        /// Back link that the parent sets through ParentSection while building its children in
        /// OnInitialised; it stays null for a root node.
        /// </summary>
        private VesInspectionTemplateSectionViewModel _parentSection;
        private bool _isViewMode;

        /// <summary>
        /// Releases the child collection, the mapped components and the parent link before the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_childSections != null)
            {
                _childSections.Cleanup();
                // The field is cleared directly rather than through ChildSections, so no change
                // notification is raised for the removal.
                _childSections = null;
            }

            if (_mappedComponents != null)
            {
                // The list is emptied before the reference is dropped, so any other holder of the
                // same list instance also sees it empty.
                _mappedComponents.Clear();
                _mappedComponents = null;
            }

            // Only the reference is dropped; the parent itself is not cleaned up from a child.
            if (_parentSection != null)
            {
                // Clearing the field directly bypasses the ParentSection setter, so no
                // notification is raised during cleanup.
                _parentSection = null;
            }

            // The base cleanup runs last, after this type has released its own references.
            base.Cleanup();
        }

        /// <summary>
        /// OnInitialised read this id, together with PgrId, SyaId and IsUserDefinedSubSection, to
        /// classify the section, but setting it later does not reclassify the section.
        /// </summary>
        public string SecId
        {
            get
            {
                return Entity != null ? Entity.SecId : default(string);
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
                    RaisePropertyChanged(() => this.SecId);
                }
            }
        }

        public string TplId
        {
            get
            {
                return Entity != null ? Entity.TplId : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TplId, value))
                    {
                        Entity.TplId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TplId);
                }
            }
        }

        /// <summary>
        /// Stored on the entity independently of ParentSection; changing either one leaves the
        /// other as it was.
        /// </summary>
        public string SecIdParent
        {
            get
            {
                return Entity != null ? Entity.SecIdParent : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SecIdParent, value))
                    {
                        Entity.SecIdParent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SecIdParent);
                }
            }
        }

        public string SectionName
        {
            get
            {
                return Entity != null ? Entity.SectionName : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionName, value))
                    {
                        Entity.SectionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SectionName);
                }
            }
        }

        public string IalIdProfile
        {
            get
            {
                return Entity != null ? Entity.IalIdProfile : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IalIdProfile, value))
                    {
                        Entity.IalIdProfile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IalIdProfile);
                }
            }
        }

        public string ProfileDescription
        {
            get
            {
                return Entity != null ? Entity.ProfileDescription : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProfileDescription, value))
                    {
                        Entity.ProfileDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ProfileDescription);
                }
            }
        }

        public string ProfilePath
        {
            get
            {
                return Entity != null ? Entity.ProfilePath : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProfilePath, value))
                    {
                        Entity.ProfilePath = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ProfilePath);
                }
            }
        }

        public string SectionCode
        {
            get
            {
                return Entity != null ? Entity.SectionCode : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionCode, value))
                    {
                        Entity.SectionCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SectionCode);
                }
            }
        }

        /// <summary>
        /// Nothing here sorts by this number; ChildSections keeps the order of
        /// Entity.ChildSections, because Select preserves source order.
        /// </summary>
        public Decimal? SectionSequenceNumber
        {
            get
            {
                return Entity != null ? Entity.SectionSequenceNumber : default(Decimal?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionSequenceNumber, value))
                    {
                        Entity.SectionSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SectionSequenceNumber);
                }
            }
        }

        public string IalIdConductInspection
        {
            get
            {
                return Entity != null ? Entity.IalIdConductInspection : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IalIdConductInspection, value))
                    {
                        Entity.IalIdConductInspection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IalIdConductInspection);
                }
            }
        }

        public string ConductInspectionDescription
        {
            get
            {
                return Entity != null ? Entity.ConductInspectionDescription : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConductInspectionDescription, value))
                    {
                        Entity.ConductInspectionDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ConductInspectionDescription);
                }
            }
        }

        /// <summary>
        /// Setters here drop the value when Entity is null, mark dirty only on a real change, and
        /// raise notification on every assignment.
        /// </summary>
        public bool IsChaperReferenceRequired
        {
            get
            {
                return Entity != null ? Entity.IsChaperReferenceRequired : default(bool);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsChaperReferenceRequired, value))
                    {
                        Entity.IsChaperReferenceRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsChaperReferenceRequired);
                }
            }
        }

        /// <summary>
        /// A non-blank value at initialisation makes the section a hierarchy sub-section and rules
        /// out IsSection and IsSubSection.
        /// </summary>
        public string PgrId
        {
            get
            {
                return Entity != null ? Entity.PgrId : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PgrId);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : default(bool);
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
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// At initialisation this flag alone separates IsSubSection from IsSection when SecId is
        /// set and PgrId and SyaId are blank.
        /// </summary>
        public bool IsUserDefinedSubSection
        {
            get
            {
                return Entity != null ? Entity.IsUserDefinedSubSection : default(bool);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsUserDefinedSubSection, value))
                    {
                        Entity.IsUserDefinedSubSection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsUserDefinedSubSection);
                }
            }
        }

        /// <summary>
        /// Nullable, so a missing Entity reads as null rather than 0.
        /// </summary>
        public Int32? InspectionInterval
        {
            get
            {
                return Entity != null ? Entity.InspectionInterval : default(Int32?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectionInterval, value))
                    {
                        Entity.InspectionInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InspectionInterval);
                }
            }
        }

        public string SyaId
        {
            get
            {
                return Entity != null ? Entity.SyaId : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SyaId, value))
                    {
                        Entity.SyaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SyaId);
                }
            }
        }

        public Decimal? StandardScale
        {
            get
            {
                return Entity != null ? Entity.StandardScale : default(Decimal?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StandardScale, value))
                    {
                        Entity.StandardScale = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StandardScale);
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, a real change here also recomputes the excluded flag.
        /// </summary>
        public bool? IsApplicableForVessel
        {
            get
            {
                return Entity != null ? Entity.IsApplicableForVessel : default(bool?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsApplicableForVessel, value))
                    {
                        Entity.IsApplicableForVessel = value;
                        AddConditionalIsDirty();
                        // Called after the entity is written because
                        // OnIsApplicableForVesselChanged reads Entity.IsApplicableForVessel, not
                        // the passed value.
                        OnIsApplicableForVesselChanged();
                    }
                    RaisePropertyChanged(() => this.IsApplicableForVessel);
                }
            }
        }

        /// <summary>
        /// Only explicit false excludes the section; null and true both mean included. Children are
        /// not updated here, unlike SetExcludeFromInspectionFlag.
        /// </summary>
        private void OnIsApplicableForVesselChanged()
        {
            // Entity is known to be non-null because the setter is the only caller.
            if (Entity.IsApplicableForVessel == null || 
                Entity.IsApplicableForVessel == true)
            {
                _isExcludedFromInspection = false;
            }
            else
            {
                _isExcludedFromInspection = true;
            }
            // Raised even when the recomputed flag equals the previous value.
            RaisePropertyChanged(() => this.IsExcludedFromInspection);
        }

        public string ItcId
        {
            get
            {
                return Entity != null ? Entity.ItcId : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ItcId, value))
                    {
                        Entity.ItcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ItcId);
                }
            }
        }

        /// <summary>
        /// Every constructor reaches the implementation below exactly once, either directly or
        /// through chaining.
        /// </summary>
        partial void OnInitialised();
        partial void OnInitialised()
        {
            // If a null entity is passed to a wrapping constructor, every derived flag keeps its
            // default and ChildSections stays null.
            if (Entity != null)
            {
                // A non-null but empty list still yields an empty collection rather than null. The
                // object initializer sets ParentSection only after the child's constructor,
                // including its own OnInitialised, has finished, so a child cannot see its parent
                // while it initialises.
                if (Entity.ChildSections != null)
                {
                    // Each child wraps the entity's child and gets this as parent, so the subtree
                    // is built recursively as each child initialises.
                    ChildSections = new SpecialisedObservableCollection<VesInspectionTemplateSectionViewModel>(NavigationContext, Entity.ChildSections.Select(x => new VesInspectionTemplateSectionViewModel(x, NavigationContext,false)
                    {
                        ParentSection = this,
                    }));
                }
                // A plain section has an id, no PgrId or SyaId, and is not user defined;
                // IsSubSection below differs only in requiring it to be user defined.
                this.IsSection = !string.IsNullOrWhiteSpace(Entity.SecId) && string.IsNullOrWhiteSpace(Entity.PgrId) && string.IsNullOrWhiteSpace(Entity.SyaId) && !Entity.IsUserDefinedSubSection;
                // Example: a non-blank SecId, blank PgrId and SyaId, and IsUserDefinedSubSection
                // true give IsSubSection true and IsSection false; with the same values but a
                // non-blank PgrId, both are false and IsHierrachySubSection is true.
                this.IsSubSection = !string.IsNullOrWhiteSpace(Entity.SecId) && string.IsNullOrWhiteSpace(Entity.PgrId) && string.IsNullOrWhiteSpace(Entity.SyaId) && Entity.IsUserDefinedSubSection;
                // Any PgrId or SyaId makes it a hierarchy sub-section, whatever SecId holds, so it
                // is never both this and IsSection.
                this.IsHierrachySubSection = !string.IsNullOrWhiteSpace(Entity.PgrId) || !string.IsNullOrWhiteSpace(Entity.SyaId);
                // With no mapped components the count stays null rather than 0.
                if (Entity.MappedComponents != null && Entity.MappedComponents.Any())
                {
                    // Assigned through the property, so a change notification is raised. The
                    // entity's list itself is not wrapped into _mappedComponents here.
                    this.MappedComponentCount = Entity.MappedComponents.Count;

                }
                // When the attribute list is null or empty, the field keeps its default of false
                // and no notification is raised for it.
                if (Entity.SubSectionAttributes != null && Entity.SubSectionAttributes.Any())
                {
                    // True when any checked attribute has the not-applicable type key; unchecked
                    // attributes are ignored.
                    _isNotApplicableForVessel = Entity.SubSectionAttributes.Any(x => x.IsChecked && x.IalIdType == EnumsHelper.GetKeyValue(InspectionSubSectionAttribute.IsNotApplicableForVessel));
                    // The field was written directly, so the notification is raised here by hand
                    // instead of through the setter.
                    RaisePropertyChanged(() => this.IsNotApplicableForVessel);
                }

                //For Excluded from Inspection
                if (Entity.IsApplicableForVessel == null || Entity.IsApplicableForVessel == true)
                {
                    // This applies the same rule as OnIsApplicableForVesselChanged, and the two
                    // must be kept in step. Example: false gives excluded true, while null and
                    // true both give excluded false.
                    _isExcludedFromInspection = false;
                }
                else
                {
                    _isExcludedFromInspection = true;
                }
                // Unlike SetExcludeFromInspectionFlag, this does not reach the children; each
                // child has already derived its own flag from its own entity while it was being
                // built above.
                RaisePropertyChanged(() => this.IsExcludedFromInspection);
            }
        }

        /// <summary>
        /// Assigning a new collection does not set ParentSection on the new items and does not
        /// clean up the collection it replaces.
        /// </summary>
        public SpecialisedObservableCollection<VesInspectionTemplateSectionViewModel> ChildSections
        {
            get { return _childSections; }
            set
            {
                _childSections = value;
                RaisePropertyChanged(() => ChildSections);
            }
        }

        public bool IsTopSectionHeader
        {
            get { return _isTopSectionHeader; }
            set
            {
                _isTopSectionHeader = value;
                RaisePropertyChanged(() => IsTopSectionHeader);
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        /// <summary>
        /// The kind setters below write only the view model field: they do not touch the entity or
        /// the dirty state, and setting one kind does not clear the others.
        /// </summary>
        public bool IsSection
        {
            get { return _isSection; }
            set
            {
                _isSection = value;
                RaisePropertyChanged(() => IsSection);
            }
        }

        public bool IsSubSection
        {
            get { return _isSubSection; }
            set
            {
                _isSubSection = value;
                RaisePropertyChanged(() => IsSubSection);
            }
        }

        public bool IsHierrachySubSection
        {
            get { return _isHierrachySubSection; }
            set
            {
                _isHierrachySubSection = value;
                RaisePropertyChanged(() => IsHierrachySubSection);
            }
        }

        /// <summary>
        /// Setting the count does not change Entity.MappedComponents; the two can drift apart after
        /// initialisation.
        /// </summary>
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
        /// Setting this flag does not alter the entity's SubSectionAttributes.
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
        /// This setter affects only this node; SetExcludeFromInspectionFlag is the path that also
        /// updates every descendant.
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

        /// <summary>
        /// Setting a parent does not add this node to that parent's ChildSections and does not
        /// update SecIdParent.
        /// </summary>
        public VesInspectionTemplateSectionViewModel ParentSection
        {
            get { return _parentSection; }
            set
            {
                _parentSection = value;
                RaisePropertyChanged(() => ParentSection);
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true, whereas the children built in OnInitialised pass
        /// false.
        /// </summary>
        public VesInspectionTemplateSectionViewModel(VesInspectionTemplateSection entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public VesInspectionTemplateSectionViewModel(VesInspectionTemplateSection entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public VesInspectionTemplateSectionViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a freshly constructed entity and passes true as the third base argument, where the
        /// entity-wrapping constructors pass false; OnInitialised then runs on whatever that new
        /// entity holds.
        /// </summary>
        public VesInspectionTemplateSectionViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesInspectionTemplateSection(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
