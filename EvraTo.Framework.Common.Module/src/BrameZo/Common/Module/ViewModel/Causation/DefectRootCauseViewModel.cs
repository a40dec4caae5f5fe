/*
 * Builds a tree of selectable defect root causes from flat lookup rows and keeps each node's saved
 * causation record in step with it. Rows are linked to parents by parent id, and each node's
 * lookup code sets its section title and category flags. Changes to a node's bit value travel up
 * through each parent's ExternalChanges delegate to the root's handler, carrying the node that
 * changed. Saved records, comments and the start of dirty tracking are pushed down the tree by id,
 * and dirty records are gathered back up for saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine.Causation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace BrameZo.Common.Module.ViewModel.Causation
{
    public class DefectRootCauseViewModel : MarineCausationDetailViewModel
    {
        /// <summary>
        /// Set by the parent to its RaiseRootCauseAnswerChanged when the node is built in
        /// AddChildren, so a change anywhere below reaches the root's handler.
        /// </summary>
        public Action<DefectRootCauseViewModel> ExternalChanges;

        /// <summary>
        /// Backing field for SectionName.
        /// </summary>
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

        public string SectionName
        {
            get { return _sectionNameName; }
            set { Set(() => SectionName, ref _sectionNameName, value); }
        }

        public string LongDescription
        {
            get { return _longDescription; }
            set { Set(() => LongDescription, ref _longDescription, value); }
        }

        public string LookupCode
        {
            get { return _lookupCode; }
            // Section title and category flags are recomputed only when Set reports an actual
            // change, so assigning the same code again does no work.
            set { if (Set(() => LookupCode, ref _lookupCode, value)) SetDefectRootCauseDetails(); }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }

        public SpecialisedObservableCollection<DefectRootCauseViewModel> Children
        {
            get { return _children; }
            set { Set(() => Children, ref _children, value); }
        }

        /// <summary>
        /// True for a leaf: a null collection, as after Cleanup or with the entity constructor,
        /// counts the same as an empty one.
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
            get { return _isSubstandardAct; }
            set { Set(() => IsSubstandardAct, ref _isSubstandardAct, value); }
        }

        public bool IsSubstandardConditions
        {
            get { return _isSubstandardConditions; }
            set { Set(() => IsSubstandardConditions, ref _isSubstandardConditions, value); }
        }

        public bool IsJobFactors
        {
            get { return _isJobFactors; }
            set { Set(() => IsJobFactors, ref _isJobFactors, value); }
        }

        public bool IsManagementFailure
        {
            get { return _isManagementFailure; }
            set { Set(() => IsManagementFailure, ref _isManagementFailure, value); }
        }

        public bool IsHumanFactors
        {
            get { return _isHumanFactors; }
            set { Set(() => IsHumanFactors, ref _isHumanFactors, value); }
        }

        /// <summary>
        /// Only a non-null row gets a Children collection, and setting LookupCode here already
        /// fills SectionName and the category flags.
        /// </summary>
        public DefectRootCauseViewModel(INavigationContext context, HazOccStatDetailResponse hazOccStatDetail,
            bool isStartMarkingDirty) : base(context, isStartMarkingDirty)
        {
            if (hazOccStatDetail != null)
            {
                IadId = hazOccStatDetail.IadId;
                LongDescription = hazOccStatDetail.LongDescription;
                LookupCode = hazOccStatDetail.LookupCode;
                Children = new SpecialisedObservableCollection<DefectRootCauseViewModel>(NavigationContext);
            }
        }


        /// <summary>
        /// Wraps a saved causation record, e.g. for the list of selected causes.
        /// </summary>
        public DefectRootCauseViewModel(INavigationContext context, MarineCausationDetail entity) : base(context, entity)
        {
        }

        /// <summary>
        /// Copies the saved fields onto the node whose IadId equals the entity's, searching
        /// depth-first. A matching node does not pass the entity on to its own children.
        /// </summary>
        public void SetMarineCausationDetailEntity(MarineCausationDetail entity)
        {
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

        /// <summary>
        /// The top call may set isOthersGroupingEnabled, which makes every row with a blank parent
        /// id a direct child; the parent-id match is then skipped at this level. Each child then
        /// recurses with grouping off and takes the rows whose parent id equals its own IadId. For
        /// rows A (blank parent), B (parent A) and C (parent B), the root adds A, A adds B and B
        /// adds C.
        /// </summary>
        public void AddChildren(List<HazOccStatDetailResponse> items, bool isOthersGroupingEnabled = false)
        {
            if (isOthersGroupingEnabled && items != null && items.Any(item => string.IsNullOrWhiteSpace(item.IdaParent)))
            {
                Children.AddRange(items.Where(x => string.IsNullOrWhiteSpace(x.IdaParent)).Select(x =>
                                                new DefectRootCauseViewModel(NavigationContext, x, false)
                                                {
                                                    ExternalChanges = RaiseRootCauseAnswerChanged
                                                }));
            }
            else if (items != null && items.Any(item => item.IdaParent == IadId))
            {
                foreach (var item in items.Where(item => item.IdaParent == IadId))
                {
                    Children.Add(new DefectRootCauseViewModel(NavigationContext, item, false)
                    {
                        ExternalChanges = RaiseRootCauseAnswerChanged
                    });
                }
            }

            if (Children != null && Children.Any())
            {
                // Iterates over a snapshot copy of the children list.
                Children.ToList().ForEach(child =>
                {
                    child.AddChildren(items, isOthersGroupingEnabled: false);
                });
            }
        }

        /// <summary>
        /// Starts dirty tracking on this node, then on every descendant, depth-first.
        /// </summary>
        public void SetDefectCauseStartMarkDirty()
        {
            SetStartMarkDirty();
            if (Children != null && Children.Any()) Children.ForEach(child => child.SetDefectCauseStartMarkDirty());
        }

        /// <summary>
        /// Stops at the first node whose IadId matches; other branches are still searched.
        /// </summary>
        public void SetOtherComments(string otherQuestionIadId, string comments)
        {
            if (!string.IsNullOrWhiteSpace(IadId) && otherQuestionIadId.Equals(IadId))
                Comments = comments;
            else if (Children != null && Children.Any())
                Children.ForEach(child => child.SetOtherComments(otherQuestionIadId, comments));
        }

        /// <summary>
        /// Gathers the entities of dirty nodes in pre-order, with the node first, then each child's
        /// subtree. If the root and its second child's grandchild are dirty, the list is [root,
        /// grandchild].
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


        /// <summary>
        /// Reports this node itself. The parent's RaiseRootCauseAnswerChanged then forwards the
        /// same node unchanged, so the root learns which leaf changed.
        /// </summary>
        protected override void OnBitValueChanged()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges(this);
            }
        }

        private void RaiseRootCauseAnswerChanged(DefectRootCauseViewModel child)
        {
            if (ExternalChanges != null)
            {
                ExternalChanges(child);
            }
        }

        /// <summary>
        /// A blank code leaves the previous section name and flags as they were. Each flag is true
        /// only when the code equals that category's key.
        /// </summary>
        private void SetDefectRootCauseDetails()
        {
            if (!string.IsNullOrWhiteSpace(LookupCode))
            {
                SectionName = SetSectionName();
                IsSubstandardAct = LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFACT));
                IsSubstandardConditions = LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFCON));
                IsJobFactors = LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFJOB));
                IsHumanFactors = LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFHUM));
                IsManagementFailure = LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFMAN));
            }
        }

        /// <summary>
        /// Checks the categories in a fixed order and returns the description of the first key that
        /// matches the code, or an empty string if none does.
        /// </summary>
        private string SetSectionName()
        {
            if (!string.IsNullOrWhiteSpace(LookupCode) &&
                LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFHUM)))
            {
                return EnumsHelper.GetDescription(DefectCausationLookup.DEFHUM);
            }
            else if (!string.IsNullOrWhiteSpace(LookupCode) &&
                     LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFJOB)))
            {
                return EnumsHelper.GetDescription(DefectCausationLookup.DEFJOB);
            }
            else if (!string.IsNullOrWhiteSpace(LookupCode) &&
                     LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFMAN)))
            {
                return EnumsHelper.GetDescription(DefectCausationLookup.DEFMAN);
            }
            else if (!string.IsNullOrWhiteSpace(LookupCode) &&
                     LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFACT)))
            {
                return EnumsHelper.GetDescription(DefectCausationLookup.DEFACT);
            }
            else if (!string.IsNullOrWhiteSpace(LookupCode) &&
                     LookupCode.Equals(EnumsHelper.GetKeyValue(DefectCausationLookup.DEFCON)))
            {
                return EnumsHelper.GetDescription(DefectCausationLookup.DEFCON);
            }
            else
            {
                return string.Empty;
            }
        }

        public override void Cleanup()
        {
            // Detaches the delegate first so that no change notification reaches the parent during
            // teardown.
            ExternalChanges = null;
            if (Children != null)
            {
                Children.Cleanup();
                // Nulling the collection makes IsChild report true and makes the recursive methods
                // skip this node from then on.
                Children = null;
            }

            base.Cleanup();
        }
    }
}
