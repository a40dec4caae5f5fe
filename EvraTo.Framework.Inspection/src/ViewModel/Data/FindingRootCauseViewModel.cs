/*
 * Models one node of a tree of finding root causes, built from lookup detail records or from a
 * saved causation entity. Assigning LookupCode derives a section title and one category flag.
 * AddChildren turns a flat list into a tree by matching each item's IdaParent to a node's IadId,
 * and wires each child's ExternalChanges to its parent, so a BitValue change anywhere reaches the
 * root's handler. Saved entities and comments are pushed down the tree by IadId, and SetSave
 * collects dirty entities back up.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Module.ViewModel.Marine.Causation;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class FindingRootCauseViewModel : MarineCausationDetailViewModel
    {
        #region Events

        /// <summary>
        /// Receives the node whose BitValue changed. A child's handler is its parent's
        /// RaiseRootCauseAnswerChanged, which passes the same node on to the parent's own handler.
        /// </summary>
        public Action<FindingRootCauseViewModel> ExternalChanges;

        #endregion

        #region Properties
        private string _sectionNameName;
        public string SectionName
        {
            get => _sectionNameName;
            set => Set(() => SectionName, ref _sectionNameName, value);
        }

        private string _longDescription;
        public string LongDescription
        {
            get => _longDescription;
            set => Set(() => LongDescription, ref _longDescription, value);
        }

        private string _lookupCode;
        public string LookupCode
        {
            get => _lookupCode;
            set
            {
                // Category flags and section name are recomputed only when Set reports a change,
                // so assigning the same code again does nothing.
                if (Set(() => LookupCode, ref _lookupCode, value))
                    SetDefectRootCauseDetails();
            }
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get => _isExpanded;
            set => Set(() => IsExpanded, ref _isExpanded, value);
        }

        private SpecialisedObservableCollection<FindingRootCauseViewModel> _children;
        public SpecialisedObservableCollection<FindingRootCauseViewModel> Children
        {
            get => _children;
            set => Set(() => Children, ref _children, value);
        }

        /// <summary>
        /// True for a leaf: Children is null or empty, as for any node from the entity constructor.
        /// </summary>
        public bool IsChild
        {
            get => _children == null || !_children.Any();
        }

        private bool _isSubstandardAct;
        public bool IsSubstandardAct
        {
            get { return _isSubstandardAct; }
            set { Set(() => IsSubstandardAct, ref _isSubstandardAct, value); }
        }

        private bool _isSubstandardConditions;
        public bool IsSubstandardConditions
        {
            get { return _isSubstandardConditions; }
            set { Set(() => IsSubstandardConditions, ref _isSubstandardConditions, value); }
        }

        private bool _isJobFactors;
        public bool IsJobFactors
        {
            get { return _isJobFactors; }
            set { Set(() => IsJobFactors, ref _isJobFactors, value); }
        }

        private bool _isManagementFailure;
        public bool IsManagementFailure
        {
            get { return _isManagementFailure; }
            set { Set(() => IsManagementFailure, ref _isManagementFailure, value); }
        }

        private bool _isHumanFactors;
        public bool IsHumanFactors
        {
            get { return _isHumanFactors; }
            set { Set(() => IsHumanFactors, ref _isHumanFactors, value); }
        }
        #endregion

        /// <summary>
        /// The selection state the children were last added with.
        /// </summary>
        private bool _isChildrenSelected;

        #region Constructor
        public FindingRootCauseViewModel(INavigationContext context, HazOccStatDetailResponse hazOccStatDetail, bool isStartMarkingDirty)
            : base(context, isStartMarkingDirty)
        {
            // With a null detail nothing is assigned: IadId and LookupCode stay unset, all flags
            // stay false and Children stays null.
            if (hazOccStatDetail != null)
            {
                IadId = hazOccStatDetail.IadId;
                LongDescription = hazOccStatDetail.Description;
                LookupCode = hazOccStatDetail.LookupCode;
                // Created after LookupCode. AddChildren needs it, because it adds to it without a
                // null check.
                Children = new SpecialisedObservableCollection<FindingRootCauseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// A node of the cause tree that does not mark itself dirty, as the tree's own children.
        /// </summary>
        public FindingRootCauseViewModel(INavigationContext context, HazOccStatDetailResponse hazOccStatDetail)
            : this(context, hazOccStatDetail, false)
        {
        }

        /// <summary>
        /// Wraps an existing entity without marking dirty; Children is left null, so recursive
        /// methods stop at this node.
        /// </summary>
        public FindingRootCauseViewModel(INavigationContext context, MarineCausationDetail entity)
            : base(entity, context, false)
        {
        }
        #endregion

        #region Public Methods
        public void SetMarineCausationDetailEntity(MarineCausationDetail entity)
        {
            // A matching node copies the saved values onto its own Entity and stops; otherwise
            // each child is searched. With entity.IadId equal to a grandchild's, root and child
            // fall through and the grandchild takes the values. A null entity is ignored.
            if (entity != null && !string.IsNullOrWhiteSpace(IadId) && IadId.Equals(entity.IadId))
            {
                Entity.Comments = entity.Comments;
                Entity.MdcId = entity.MdcId;
                Entity.SourceId = entity.SourceId;
                Entity.VesId = entity.VesId;
                Entity.VlkIdSourceType = entity.VlkIdSourceType;
                Entity.IsDeleted = entity.IsDeleted;
                BitValue = entity.BitValue;
            }
            else if (entity != null && Children != null && Children.Any())
            {
                Children.ForEach(child => child.SetMarineCausationDetailEntity(entity));
            }
        }

        public void AddChildren(List<HazOccStatDetailResponse> items, bool isOthersGroupingEnabled = false, bool isSelected = false)
        {
            // Stored before the children are built; the recursive calls below pass no flag, so
            // every descendant stores false.
            _isChildrenSelected = isSelected;
            // With grouping on and at least one item lacking a parent, every such item becomes a
            // direct child of this node whatever its IadId; otherwise only items whose IdaParent
            // equals this IadId are taken.
            if (isOthersGroupingEnabled && items != null && items.Any(item => string.IsNullOrWhiteSpace(item.IdaParent)))
            {
                Children.AddRange(items.Where(x => string.IsNullOrWhiteSpace(x.IdaParent)).Select(x => new FindingRootCauseViewModel(NavigationContext, x, false) { ExternalChanges = RaiseRootCauseAnswerChanged }));
            }
            else if (items != null && items.Any(item => item.IdaParent == this.IadId))
            {
                foreach (var it in items.Where(item => item.IdaParent == this.IadId))
                {
                    Children.Add(new FindingRootCauseViewModel(NavigationContext, it, false)
                    { ExternalChanges = RaiseRootCauseAnswerChanged });
                }
            }

            // Nothing is cleared first, so calling this again adds the same children again.
            // Example: items A (no parent) and B (IdaParent = A's IadId) with grouping on give
            // root > A. A's own call takes B, and B's call finds no items and stops.
            if (Children != null && Children.Any())
            {
                // Recursion passes the whole list, from which each child takes its own items, and
                // never re-enables grouping. ToList takes a snapshot, so the collection is not
                // changed while it is being enumerated.
                Children.ToList().ForEach(child =>
                {
                    child.AddChildren(items);
                });
            }
        }

        public void SetDefectCauseStartMarkDirty()
        {
            // Child constructors pass false, so this turns dirty tracking on for the node and then
            // for every descendant, parent before child.
            SetStartMarkDirty();

            if (Children != null && Children.Any())
                Children.ForEach(child => child.SetDefectCauseStartMarkDirty());
        }

        public void SetOtherComments(string otherQuestionIadId, string comments)
        {
            // otherQuestionIadId must not be null whenever IadId is set. A matching node takes the
            // comments and its children are not visited.
            if (!string.IsNullOrWhiteSpace(IadId) && otherQuestionIadId.Equals(IadId))
                Comments = comments;
            else if (Children != null && Children.Any())
                Children.ForEach(child => child.SetOtherComments(otherQuestionIadId, comments));
        }

        /// <summary>
        /// Walks the tree parent first and returns only the entities of dirty nodes. Example: a
        /// clean root with dirty child A, which has dirty child B, gives [A's entity, B's entity];
        /// a fully clean tree gives an empty list.
        /// </summary>
        public List<MarineCausationDetail> SetSave()
        {
            var causationDetails = new List<MarineCausationDetail>();

            if (IsDirty)
            {
                causationDetails.Add(Entity);
            }

            if (Children != null && Children.Any())
            {
                Children.ForEach(x => causationDetails.AddRange(x.SetSave()));
            }
            return causationDetails;
        }
        #endregion

        #region Override Methods
        protected override void OnBitValueChanged()
        {
            // Passes this node up. With handlers wired by AddChildren, a grandchild's change
            // reaches the root's handler, with the grandchild as argument, through two
            // RaiseRootCauseAnswerChanged calls.
            ExternalChanges?.Invoke(this);
        }
        #endregion

        #region Private Methods
        private void RaiseRootCauseAnswerChanged(FindingRootCauseViewModel child)
        {
            ExternalChanges?.Invoke(child);
        }
 
        private void SetDefectRootCauseDetails()
        {
            // A blank code leaves the section name and flags as they were. Each flag tests
            // equality with a single lookup key, so an unknown code clears all five flags and
            // gives an empty section name.
            if (!string.IsNullOrWhiteSpace(LookupCode))
            {
                SectionName = SetSectionName();
                IsSubstandardAct = LookupCode.Equals(Enumerations.FindingCausationLookup.DCSA.GetKeyValue());
                IsSubstandardConditions = LookupCode.Equals(Enumerations.FindingCausationLookup.DCSC.GetKeyValue());
                IsJobFactors = LookupCode.Equals(Enumerations.FindingCausationLookup.RCJF.GetKeyValue());
                IsHumanFactors = LookupCode.Equals(Enumerations.FindingCausationLookup.RCHF.GetKeyValue());
                IsManagementFailure = LookupCode.Equals(Enumerations.FindingCausationLookup.RCCMF.GetKeyValue());
            }
        }

        private string SetSectionName()
        {
            // Checks the five known lookup keys in turn and returns the description of the first
            // one LookupCode equals, or an empty string if none match.
            if (!string.IsNullOrWhiteSpace(LookupCode) && LookupCode.Equals(Enumerations.FindingCausationLookup.RCHF.GetKeyValue()))
            {
                return Enumerations.FindingCausationLookup.RCHF.GetDescription();
            }
            else if (!string.IsNullOrWhiteSpace(LookupCode) && LookupCode.Equals(Enumerations.FindingCausationLookup.RCJF.GetKeyValue()))
            {
                return Enumerations.FindingCausationLookup.RCJF.GetDescription();
            }
            else if (!string.IsNullOrWhiteSpace(LookupCode) && LookupCode.Equals(Enumerations.FindingCausationLookup.RCCMF.GetKeyValue()))
            {
                return Enumerations.FindingCausationLookup.RCCMF.GetDescription();
            }
            else if (!string.IsNullOrWhiteSpace(LookupCode) && LookupCode.Equals(Enumerations.FindingCausationLookup.DCSA.GetKeyValue()))
            {
                return Enumerations.FindingCausationLookup.DCSA.GetDescription();
            }
            else if (!string.IsNullOrWhiteSpace(LookupCode) && LookupCode.Equals(Enumerations.FindingCausationLookup.DCSC.GetKeyValue()))
            {
                return Enumerations.FindingCausationLookup.DCSC.GetDescription();
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // The handler is detached first, so this node no longer forwards changes to its
            // parent.
            ExternalChanges = null;
            if (Children != null)
            {
                Children.Cleanup();
                Children = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
