/*
 * A node in a tree of root-cause answers for a defect, built from a flat list of causation lookup
 * rows in which each row names its parent through IdaParent. Setting LookupCode classifies the
 * node into one of five causation sections and sets the matching flag and section name. Operations
 * that span the tree, such as applying saved entities, setting comments, marking dirty and
 * collecting changes to save, recurse through Children. Answer changes travel upward: a node
 * raises ExternalChanges when its bit value changes, and every parent built by AddChildren
 * forwards child events through its own ExternalChanges, so the subscriber on the root sees each
 * change.
 */
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine.Causation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    public class DefectRootCauseViewModel : MarineCausationDetailViewModel
    {
        private string _sectionNameName;
        private string _longDescription;
        private string _lookupCode;
        private bool _isExpanded;
        private SpecialisedObservableCollection<DefectRootCauseViewModel> _children;
        private bool _isSubstandardAct;
        private bool _isSubstandardConditions;
        private bool _isJobFactors;
        private bool _isManagementFailure;
        private bool _isHumanFactors;

        #region Public Properties

        public string SectionName
        {
            get
            {
                return _sectionNameName;
            }
            set
            {
                Set(() => SectionName, ref _sectionNameName, value);
            }
        }

        public string LongDescription
        {
            get
            {
                return _longDescription;
            }
            set
            {
                Set(() => LongDescription, ref _longDescription, value);
            }
        }

        public string LookupCode
        {
            get
            {
                return _lookupCode;
            }
            set
            {
                // The section and flags are recomputed only when Set reports a real change, so
                // assigning the same code again does nothing.
                if (Set(() => LookupCode, ref _lookupCode, value))
                    SetDefectRootCauseDetails();
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                Set(() => IsExpanded, ref _isExpanded, value);
            }
        }

        public SpecialisedObservableCollection<DefectRootCauseViewModel> Children
        {
            get
            {
                return _children;
            }
            set
            {
                Set(() => Children, ref _children, value);
            }
        }

        /// <summary>
        /// True for a leaf: a node whose Children is null, as with nodes built from an entity, or
        /// empty.
        /// </summary>
        public bool IsChild
        {
            get
            {
                return _children == null || !_children.Any();
            }
        }

        public bool IsSubstandardAct
        {
            get
            {
                return _isSubstandardAct;
            }
            set
            {
                Set(() => IsSubstandardAct, ref _isSubstandardAct, value);
            }
        }

        public bool IsSubstandardConditions
        {
            get
            {
                return _isSubstandardConditions;
            }
            set
            {
                Set(() => IsSubstandardConditions, ref _isSubstandardConditions, value);
            }
        }

        public bool IsJobFactors
        {
            get
            {
                return _isJobFactors;
            }
            set
            {
                Set(() => IsJobFactors, ref _isJobFactors, value);
            }
        }

        public bool IsManagementFailure
        {
            get
            {
                return _isManagementFailure;
            }
            set
            {
                Set(() => IsManagementFailure, ref _isManagementFailure, value);
            }
        }

        public bool IsHumanFactors
        {
            get
            {
                return _isHumanFactors;
            }
            set
            {
                Set(() => IsHumanFactors, ref _isHumanFactors, value);
            }
        }

        #endregion

        /// <summary>
        /// A public delegate field, not an event. AddChildren assigns it on each child, and Cleanup
        /// sets it to null.
        /// </summary>
        public Action<DefectRootCauseViewModel> ExternalChanges;

        #region Constructor
        public DefectRootCauseViewModel(INavigationContext context, HazOccStatDetailResponse hazOccStatDetail, bool isStartMarkingDirty)
            : base(context, isStartMarkingDirty)
        {
            // With a null detail no values are copied and Children stays null.
            if (hazOccStatDetail != null)
            {
                IadId = hazOccStatDetail.IadId;
                LongDescription = hazOccStatDetail.LongDescription;
                // Assigning LookupCode runs SetDefectRootCauseDetails through the setter, so the
                // section name and flags are already set when the constructor finishes.
                LookupCode = hazOccStatDetail.LookupCode;
                Children = new SpecialisedObservableCollection<DefectRootCauseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// No Children collection is created here, so this node is always a leaf and the recursive
        /// methods stop at it.
        /// </summary>
        public DefectRootCauseViewModel(INavigationContext context, MarineCausationDetail entity)
            : base(entity, context, false)
        {
        }
        #endregion

        #region Public Methods

        public void SetMarineCausationDetailEntity(MarineCausationDetail entity)
        {
            // A node that matches on IadId copies the entity and does not descend further;
            // otherwise the entity is offered to every child. For example, root "A" with children
            // "B" and "C" and an entity with IadId "C": the root and B do not match, and C copies
            // the fields.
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
            else if(entity!=null && Children != null && Children.Any())
            {
                Children.ForEach(child => child.SetMarineCausationDetailEntity(entity));
            }
        }

        public void AddChildren(List<HazOccStatDetailResponse> items, bool isOthersGroupingEnabled = false)
        {
            // With grouping on, every row that has a blank parent becomes a direct child of this
            // node, whatever this node's IadId is.
            if (isOthersGroupingEnabled && items != null && items.Any(item => (string.IsNullOrWhiteSpace(item.IdaParent))))
            {
                Children.AddRange(
                items.Where(x => (string.IsNullOrWhiteSpace(x.IdaParent))).Select(x => new DefectRootCauseViewModel(NavigationContext, x, false)
                {
                    ExternalChanges = RaiseRootCauseAnswerChanged
                }));
            }
            else if (items != null && items.Any(item => item.IdaParent == IadId))
            {
                // Without grouping, only rows whose IdaParent equals this node's IadId are added,
                // in list order.
                foreach (HazOccStatDetailResponse item in items.Where(item => item.IdaParent == IadId))
                {
                    Children.Add(new DefectRootCauseViewModel(NavigationContext, item, false)
                    {
                        ExternalChanges = RaiseRootCauseAnswerChanged
                    });
                }
            }

            if (Children != null && Children.Any())
            {
                // Each child takes its own children from the same flat list, so any depth is built
                // from one list.
                Children.ToList().ForEach(child =>
                {
                    // Passing false means blank-parent rows are grouped only at the top level. For
                    // rows X (no parent), Y (parent X) and Z (parent Y), the root adds X, X adds
                    // Y, Y adds Z, and Z finds no rows and stops.
                    child.AddChildren(items, false);
                });
            }
        }

        public void SetDefectCauseStartMarkDirty()
        {
            // This node is marked first and then every descendant, so the whole subtree starts
            // dirty tracking together.
            SetStartMarkDirty();
            if (Children != null && Children.Any())
                Children.ForEach(child => child.SetDefectCauseStartMarkDirty());
        }

        public void SetOtherComments(string otherQuestionIadId, string comments)
        {
            // Because Equals is called on otherQuestionIadId, that argument must not be null. A
            // match stops the descent, as in SetMarineCausationDetailEntity.
            if (!string.IsNullOrWhiteSpace(IadId) && otherQuestionIadId.Equals(IadId))
                Comments = comments;
            else if (Children != null && Children.Any())
                Children.ForEach(child => child.SetOtherComments(otherQuestionIadId, comments));
        }

        /// <summary>
        /// Entities are collected in pre-order: this node's entity, if dirty, then each child's
        /// list in turn. A clean node adds nothing but its children are still visited, so a clean
        /// root over dirty children A and A1 gives [A, A1].
        /// </summary>
        public List<MarineCausationDetail> SetSave()
        {
            List<MarineCausationDetail> causationDetails = new List<MarineCausationDetail>();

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

        #region Protected Methods
        protected override void OnBitValueChanged()
        {
            if (ExternalChanges != null)
            {
                // The node passes itself, so the handler receives the node whose bit value
                // changed.
                ExternalChanges(this);
            }
        }
        #endregion

        #region Private Methods
        private void RaiseRootCauseAnswerChanged(DefectRootCauseViewModel child)
        {
            if (ExternalChanges != null)
            {
                // The child is forwarded rather than this node, so the root handler still receives
                // the node that actually changed, however deep it is.
                ExternalChanges(child);
            }
        }
        private void SetDefectRootCauseDetails()
        {
            // A blank code leaves the previous section name and flags unchanged.
            if (!string.IsNullOrWhiteSpace(LookupCode))
            {
                SectionName = SetSectionName();
                // At most one flag is set for a code that matches; a code that matches none of the
                // five clears all flags and gets an empty section name.
                IsSubstandardAct = LookupCode.Equals(DefectCausationLookup.SAPR.GetKeyValue());
                IsSubstandardConditions = LookupCode.Equals(DefectCausationLookup.SATC.GetKeyValue());
                IsJobFactors = LookupCode.Equals(DefectCausationLookup.MIPL.GetKeyValue());
                IsHumanFactors = LookupCode.Equals(DefectCausationLookup.SOFV.GetKeyValue());
                IsManagementFailure = LookupCode.Equals(DefectCausationLookup.MMCI.GetKeyValue());
            }
        }

        private string SetSectionName()
        {
            // Each branch compares the code with one lookup's key and returns that lookup's
            // description; no match returns an empty string.
            if (!string.IsNullOrWhiteSpace(LookupCode) && LookupCode.Equals(DefectCausationLookup.SOFV.GetKeyValue()))
            {
                return DefectCausationLookup.SOFV.GetDescription();
            }
            else if (!string.IsNullOrWhiteSpace(LookupCode) && LookupCode.Equals(DefectCausationLookup.MIPL.GetKeyValue()))
            {
                return DefectCausationLookup.MIPL.GetDescription();
            }
            else if (!string.IsNullOrWhiteSpace(LookupCode) && LookupCode.Equals(DefectCausationLookup.MMCI.GetKeyValue()))
            {
                return DefectCausationLookup.MMCI.GetDescription();
            }
            else if (!string.IsNullOrWhiteSpace(LookupCode) && LookupCode.Equals(DefectCausationLookup.SAPR.GetKeyValue()))
            {
                return DefectCausationLookup.SAPR.GetDescription();
            }
            else if (!string.IsNullOrWhiteSpace(LookupCode) && LookupCode.Equals(DefectCausationLookup.SATC.GetKeyValue()))
            {
                return DefectCausationLookup.SATC.GetDescription();
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion

        public override void Cleanup()
        {
            // The callback is cleared before the children are torn down, so no change
            // notifications reach the subscriber during cleanup.
            ExternalChanges = null;
            if (Children != null)
            {
                Children.Cleanup();
                Children = null;
            }

            base.Cleanup();
        }
    }
}
