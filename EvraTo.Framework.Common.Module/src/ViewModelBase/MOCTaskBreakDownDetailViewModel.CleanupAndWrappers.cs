/*
 * Part of MOCTaskBreakDownDetailViewModel, plus three small entity wrappers. The partial class
 * lazily creates and refills its checklist from Entity.TaskDocumentChecklist, copies rank and crew
 * fields from the selected crew, and pushes the vessel e-permit flag down through child details
 * and the permits callout. Cleanup removes messenger registrations keyed by this instance's ID and
 * tears down each child view model. It then unhooks attachment events, drops command references
 * and finally calls the base cleanup. The wrapper classes share one property pattern: getters fall
 * back to a default when Entity is null, and setters only write when an entity exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.View.ManagementOfChange;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.Model.OnboardCrews;
using EvraTo.Framework.Common.Module.ViewModel.ManagementOfChange;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Utility;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using System.ComponentModel.Design;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange;
using Telerik.Windows.Controls.RibbonView;
using EvraTo.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MOCTaskBreakDownDetailViewModel : BaseEntityWrapper<MOCTaskBreakDownDetail>
    {
        #region Methods

        /// <summary>
        /// Creates the checklist collection at most once, only while the backing field is null. The
        /// collection shares this view model's NavigationContext and is given RaiseExternalChanges
        /// as its ExternalChanges callback, so later calls keep the same collection instance.
        /// </summary>
        private void InitialiseCheckList()
        {
            if (_checkList == null)
            {
                CheckList = new CommonMOCCheckListEditableCollection(NavigationContext)
                {
                    ExternalChanges = RaiseExternalChanges
                };
            }
        }

        /// <summary>
        /// Clears the existing collection, then appends the entity checklist rows, so calling this
        /// twice on the same entity does not add every row again.
        /// </summary>
        private void RefreshCheckList()
        {
            // Initialising first guarantees CheckList exists before Clear is called on it.
            InitialiseCheckList();
            CheckList.Clear();

            // Rows are added only for an entity with a non-empty checklist. With a null entity, a
            // null list or zero rows, the collection is left empty by the Clear above.
            if (Entity != null && Entity.TaskDocumentChecklist != null && Entity.TaskDocumentChecklist.Any() && _checkList != null)
            {
                // Each checklist DTO gets its own new row view model, built with the same
                // NavigationContext as the parent.
                CheckList.AddRange(Entity.TaskDocumentChecklist.Select(doc => new MocTaskDocumentChecklistViewModel(doc, NavigationContext)));
            }
        }

        /// <summary>
        /// Copies crew ID, temporary crew ID, rank ID and rank from the selected crew's entity. If
        /// there is no selected crew or it has no entity, nothing is written, so the previous
        /// values stay in place rather than being reset.
        /// </summary>
        public void SetSelectedCrewRankDetail()
        {
            if (_selectedCrew != null && _selectedCrew.Entity != null)
            {
                CrewId = _selectedCrew.Entity.CrewId;
                TempCrewId = _selectedCrew.Entity.CrewTempId;
                RankId = _selectedCrew.Entity.RankId;
                Rank = _selectedCrew.Entity.Rank;
            }
        }

        /// <summary>
        /// The flag is set on this detail first and then on each child. Each child makes the same
        /// call on its own children, so one call reaches the whole subtree below this node.
        /// </summary>
        public void SetIsVesselConfigEPermitChecked(bool isVesselConfigEPermitChecked)
        {
            IsVesselConfigEPermitChecked = isVesselConfigEPermitChecked;
            
            if( _childDetail != null && _childDetail.Any())
            {
                // ToList gives a List so its ForEach can be used to visit each child once.
                _childDetail.ToList().ForEach(child => child.SetIsVesselConfigEPermitChecked(isVesselConfigEPermitChecked));
            }
            // The permits callout may not exist yet, so it only receives the flag when it has
            // already been created.
            if (PermitsCallout != null)
            {
                PermitsCallout.IsVesselConfigEPermitChecked = isVesselConfigEPermitChecked;
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Tears down in a fixed order: messenger registrations, then child view models, then
        /// commands, then attachments and permits, and base.Cleanup runs last. Every owned object
        /// that is cleaned up is also set to null, so this instance no longer holds a reference to
        /// it.
        /// </summary>
        public override void Cleanup()
        {
            // Each unregistration passes the same message type, token and handler pair, so only
            // this instance's subscriptions are removed. The tokens are built from ID, so other
            // detail rows listening on their own IDs are not affected.
            Messenger.Default.Unregister<JsaJobDetailResponseViewModel>(this, $"{ID}LinkJSA", OnJSALinked);
            Messenger.Default.Unregister<List<DefectWorkBasketResponseViewModel>>(this, $"{ID}LinkDefect", OnDefectLinked);
            Messenger.Default.Unregister<List<VesselOrderSearchResponseViewModel>>(this, $"{ID}LinkRequisition", OnRequisitionLinked);
            Messenger.Default.Unregister<List<WorkBasketDetailResponse>>(this, $"{ID}LinkWorkOrders", OnWorkOrderLinked);
            // Unlike the other registrations, permit additions use the bare ID as the token, with
            // no suffix.
            Messenger.Default.Unregister<MOCTaskPermitViewModel>(this, ID, AddPermit);
            Messenger.Default.Unregister<List<VesselEPermitResponse>>(this, $"{ID}LinkEPermit", OnEPermitLinked);
            if (_jsaList != null)
            {
                _jsaList.Cleanup();
                _jsaList = null;
            }
            if (_defectList != null)
            {
                _defectList.Cleanup();
                _defectList = null;
            }
            if (_requisitionList != null)
            {
                _requisitionList.Cleanup();
                _requisitionList = null;
            }
            // The selected defect, JSA and requisition are cleaned up separately from their lists,
            // even if they are also items in those lists.
            if (_selectedDefect != null)
            {
                _selectedDefect.Cleanup();
                _selectedDefect = null;
            }
            if (_selectedJSA != null)
            {
                _selectedJSA.Cleanup();
                _selectedJSA = null;
            }
            if (_selectedRequisition != null)
            {
                _selectedRequisition.Cleanup();
                _selectedRequisition = null;
            }
            if (_checkList != null)
            {
                _checkList.Cleanup();
                _checkList = null;
            }
            // Only the command references are dropped; the commands themselves get no cleanup
            // call.
            _toggleLinksCommand = null;
            _linkCommand = null;
            _unlinkCommand = null;
            _viewCompletedTaskCommand = null;
            _editPermitCommand = null;

            if (_childDetail != null)
            {
                _childDetail.Cleanup();
                _childDetail = null;
            }
            // The three attachment handlers are detached before the attachments object is cleaned
            // up, so it cannot call back into this view model during or after its own teardown.
            if (_attachments != null)
            {
                Attachments.OnRefreshComplete -= OnRefreshComplete;
                Attachments.OnDocumentCollectionChanged -= OnAttachmentsCollectionChanged;
                _attachments.OnPropertyValuesChanged -= RaiseExternalChanges;
                _attachments.Cleanup();
                _attachments = null;
            }

            if (_permitsCallout != null)
            {
                _permitsCallout.Cleanup();
                _permitsCallout = null;
            }

            if (_taskPermits != null)
            {
                _taskPermits.Cleanup();
                _taskPermits = null;
            }

            _openAttachmentsCommand = null;
            _openPermitsCommand = null;

            // Runs after all of this class's own teardown, so the base cleanup is the final step.
            base.Cleanup();
        }

        #endregion

    }

    /// <summary>
    /// Wraps a task breakdown header entity. Each property reads from and writes to the wrapped
    /// Entity, and writes go through the change check described below.
    /// </summary>
    public class MocTaskBreakDownHeaderDetailViewModel : BaseEntityWrapper<MocTaskBreakDownHeaderDetail>
{
    #region Properties

    /// <summary>
    /// Setter pattern shared by every property here: the assignment is ignored when Entity is null.
    /// The dirty mark is added only when the value actually differs, yet PropertyChanged is raised
    /// whenever an entity exists. For example, with "3" stored, setting "3" again raises
    /// PropertyChanged without AddConditionalIsDirty, while setting "4" does both.
    /// </summary>
    public string SequenceNumber
    {
        get
        {
            return Entity == null ? null : Entity.SequenceNumber;
        }
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.SequenceNumber, value))
                {
                    Entity.SequenceNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SequenceNumber);
            }
        }
    }
        public string TaskDescription
        {
            get
            {
                return Entity == null ? null : Entity.TaskDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TaskDescription, value))
                    {
                        Entity.TaskDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskDescription);
                }
            }
        }
        /// <summary>
        /// object.Equals compares the boxed nullable values by value, so two null dates count as
        /// equal and do not mark the entity dirty.
        /// </summary>
        public System.DateTime? EstimateStartDate
        {
            get
            {
                return Entity == null ? default(System.DateTime?) : Entity.EstimateStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EstimateStartDate, value))
                    {
                        Entity.EstimateStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimateStartDate);
                }
            }
        }
        public string CrewFirstName
        {
            get
            {
                return Entity == null ? null : Entity.CrewFirstName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }
        public string CrewSurname
        {
            get
            {
                return Entity == null ? null : Entity.CrewSurname;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewSurname, value))
                    {
                        Entity.CrewSurname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewSurname);
                }
            }
        }
        public string RankShortCode
        {
            get
            {
                return Entity == null ? null : Entity.RankShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }
        public string RankDescription
        {
            get
            {
                return Entity == null ? null : Entity.RankDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
    #endregion

}

    /// <summary>
    /// Wraps an escalation save request with the same guarded get and set pattern used by the
    /// header wrapper.
    /// </summary>
    public class MOCTaskEscalationSaveRequestViewModel : BaseEntityWrapper<MOCTaskEscalationSaveRequest>
{
    #region Properties

    public string ModId
    {
        get
        {
            return Entity == null ? null : Entity.ModId;
        }
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.ModId, value))
                {
                    Entity.ModId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ModId);
            }
        }
    }
        public string VesselId
        {
            get
            {
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// Without an entity the getter reports false. Setting the flag to the value already stored
        /// leaves the dirty state unchanged.
        /// </summary>
        public bool RefetchAfterSave
        {
            get
            {
                return Entity == null ? default(bool) : Entity.RefetchAfterSave;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RefetchAfterSave, value))
                    {
                        Entity.RefetchAfterSave = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RefetchAfterSave);
                }
            }
        }
    #endregion

}

    /// <summary>
    /// Wraps one hierarchy response row. Its identifier, parent identifier and sequence fields are
    /// exposed as change-notifying properties.
    /// </summary>
    public class TaskBreakDownHierarchyResponseViewModel : BaseEntityWrapper<TaskBreakDownHierarchyResponse>
{
    #region Properties

    public string MtdId
    {
        get
        {
            return Entity == null ? null : Entity.MtdId;
        }
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.MtdId, value))
                {
                    Entity.MtdId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MtdId);
            }
        }
    }
        public string SequenceNumber
        {
            get
            {
                return Entity == null ? null : Entity.SequenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SequenceNumber);
                }
            }
        }
        public string TaskName
        {
            get
            {
                return Entity == null ? null : Entity.TaskName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TaskName, value))
                    {
                        Entity.TaskName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskName);
                }
            }
        }
        /// <summary>
        /// The parent identifier is held as a plain string, and it follows the same equality check
        /// and dirty marking as the other properties.
        /// </summary>
        public string MtdIdParent
        {
            get
            {
                return Entity == null ? null : Entity.MtdIdParent;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MtdIdParent, value))
                    {
                        Entity.MtdIdParent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MtdIdParent);
                }
            }
        }
        /// <summary>
        /// Decimal equality is by numeric value. So setting 1.00 when 1.0 is stored counts as
        /// unchanged: the stored value keeps its original scale and no dirty mark is added.
        /// </summary>
        public decimal? OrderSequence
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.OrderSequence;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderSequence, value))
                    {
                        Entity.OrderSequence = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderSequence);
                }
            }
        }
    #endregion

}
}
