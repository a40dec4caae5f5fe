/*
 * Wraps one crew team hierarchy entity as a bindable view model. From the entity's ChildDetail
 * list it builds two views of the same children: a flat collection of child view models and a
 * collection of tree nodes. The build is recursive, because each child view model's constructor
 * runs the same initialisation on its own entity, so constructing the root creates the whole
 * subtree. Scalar properties write straight through to the entity, mark it dirty only on a real
 * change and notify the view. SetSelectionEnable is then called on the root to walk ChildDetail
 * and set IsSelectionEnable for every team.
 */
#region Namespace
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.DataServices;
using EvraTo.Framework.Common.Module.ViewModelBase.OnboardCrewing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Services;
#endregion
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselCrewTeamHierarchyResponseViewModel : BaseEntityWrapper<VesselCrewTeamHierarchyResponse>,
        IDragData
    {
        public String CthId
        {
            // Without an entity the getter returns null, and the setter below does nothing and
            // raises no notification.
            get { return Entity != null ? Entity.CthId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CthId, value))
                    {
                        Entity.CthId = value;
                        AddConditionalIsDirty ();
                    }
                    // The notification is raised even when the value was unchanged and nothing was
                    // marked dirty.
                    RaisePropertyChanged(() => CthId);
                }
            }
        }

        public String ParentCthId
        {
            get { return Entity != null ? Entity.ParentCthId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentCthId, value))
                    {
                        Entity.ParentCthId = value;
                        AddConditionalIsDirty ();
                    }
                    RaisePropertyChanged(() => ParentCthId);
                }
            }
        }
        public String TeamName
        {
            get { return Entity != null ? Entity.TeamName : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TeamName, value))
                    {
                        Entity.TeamName = value;
                        AddConditionalIsDirty ();
                    }
                    RaisePropertyChanged(() => TeamName);
                }
            }
        }
        public Int32 TeamSeqNo
        {
            get { return Entity != null ? Entity.TeamSeqNo : default; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares them by value, so assigning the
                    // same number again leaves the dirty state alone.
                    if (!object.Equals(Entity.TeamSeqNo, value))
                    {
                        Entity.TeamSeqNo = value;
                        AddConditionalIsDirty ();
                    }
                    RaisePropertyChanged(() => TeamSeqNo);
                }
            }
        }
        SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel> _childDetail;

        SpecialisedObservableCollection<ITreeNode<VesselCrewTeamHierarchyResponseViewModel>> _childDetails;
        private Boolean _isTopTeam;
        private Boolean _isCrewTeam;
        private Boolean _isSubTeam;
        private Boolean _isHierrachySubTeam;
        private Boolean _isExpanded;
        private VesselCrewTeamHierarchyResponseViewModel _parentTeam;

        /// <summary>
        /// Both collections stay null when the entity or its ChildDetail is null. Otherwise each
        /// collection gets its own child view model instances built from the same entity items. An
        /// edit through one writes to the shared child entity, but only the edited instance raises
        /// a change notification.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity != null)
            {
                if (Entity.ChildDetail != null)
                {
                    // The TeamName initialiser assigns the value the child already reads from its
                    // entity, so it raises a notification but does not mark the child dirty.
                    ChildDetail = new SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel>(NavigationContext,
                        Entity.ChildDetail.Select(x => new VesselCrewTeamHierarchyResponseViewModel(x, NavigationContext) { TeamName = x.TeamName }));
                    // Each child node gets a fresh parent node wrapping this view model, so
                    // siblings do not share one parent node instance.
                    ChildDetails = new SpecialisedObservableCollection<ITreeNode<VesselCrewTeamHierarchyResponseViewModel>>(NavigationContext,
                        Entity.ChildDetail.Select(x => new VesselCrewTeamHierarchyTreeViewNode(new VesselCrewTeamHierarchyResponseViewModel(x, NavigationContext) { TeamName = x.TeamName })
                        { ParentNode = new VesselCrewTeamHierarchyTreeViewNode(this) }));
                }
            }
        }
        /// <summary>
        /// Sets the flag for this team and, through ChildDetail only, for every descendant; the
        /// separate view models held inside ChildDetails are not updated.
        /// </summary>
        public void SetSelectionEnable(List<TeamResponsibilityDetailsResponse> _crewAppraiseeList, Boolean isParentEnable)
        {
            // Once a team has an appraiser, approver or sign-off entry for its own CthId, this
            // flag stays true for every team beneath it.
            isParentEnable = isParentEnable || (_crewAppraiseeList != null && _crewAppraiseeList.Any(a => (a.IsAppraiser || a.IsApprover || a.IsSignOff) && a.CthId == this.CthId));
            // Simplified, selection is enabled in any of these cases: outside the vessel office
            // user view, when the parent chain is enabled, when this team is "Unassigned" and any
            // entry holds one of the three roles, or when any entry names this CthId. Example: in
            // the office view, team "T2" under a parent with no role entry, with only an entry for
            // "T5", gets false.
            IsSelectionEnable = (IsVesselOfficeUserView == false
                || (isParentEnable == false
                && (CthId == "Unassigned" && _crewAppraiseeList != null && _crewAppraiseeList.Any(a => a.IsAppraiser || a.IsApprover || a.IsSignOff)) == false) == false
                || (_crewAppraiseeList != null && _crewAppraiseeList.Any(a => a.CthId == this.CthId)));
            if (this.ChildDetail != null && this.ChildDetail.Any())
            {
                // ToList is needed to call List.ForEach; children receive the flag already updated
                // for this team, not the caller's original value.
                this.ChildDetail.ToList().ForEach(x => x.SetSelectionEnable(_crewAppraiseeList, isParentEnable));
            }

        }

        private bool _isSelectionEnable;

        /// <summary>
        /// Whether the team can be picked in the hierarchy; worked out by SetSelectionEnable.
        /// </summary>
        public bool IsSelectionEnable
        {
            get { return _isSelectionEnable; }
            set { Set(() => IsSelectionEnable, ref _isSelectionEnable, value); }
        }

        /// <summary>
        /// Whether the team's node is expanded in the hierarchy tree.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }

        public SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel> ChildDetail
        {
            get { return _childDetail; }
            set { Set(() => ChildDetail, ref _childDetail, value); }
        }

        public SpecialisedObservableCollection<ITreeNode<VesselCrewTeamHierarchyResponseViewModel>> ChildDetails
        {
            get { return _childDetails; }
            set { Set(() => ChildDetails, ref _childDetails, value); }
        }

        public VesselCrewTeamHierarchyResponseViewModel(VesselCrewTeamHierarchyResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// OnInitialised runs after the base constructor, so Entity is already set before the
        /// children are built from it.
        /// </summary>
        public VesselCrewTeamHierarchyResponseViewModel(VesselCrewTeamHierarchyResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public VesselCrewTeamHierarchyResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Starts from a new, empty response entity instead of a supplied one; the third base
        /// argument is true here and false in the entity-taking constructor.
        /// </summary>
        public VesselCrewTeamHierarchyResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselCrewTeamHierarchyResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
