/*
 * Carries the state of one finding dialog: the finding, its inspection and vessel context, flags
 * that shape the dialog, and the loaded detail, corrective-action and linked-item collections.
 * FindingsDialogViewModel takes an instance as the parameter of RefreshAsync. It then hands that
 * same object to the constructors of its details, actions and links tabs, so all three work on one
 * shared reference. The constructor with arguments fills the values the dialog reads when it
 * opens. The parameterless one leaves every property at its default.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;
using LinkedDefectWorkOrderDetailViewModel = EvraTo.Framework.Common.Module.ViewModelBase.LinkedDefectWorkOrderDetailViewModel;
using LinkedOrderRequisitionDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Findings
{
    /// <summary>
    /// Derives from BaseViewModel so the seven backing-field properties below can go through its
    /// Set helper. The auto-properties raise no change notification when they are assigned.
    /// </summary>
    public class FindingsDialogParameters : BaseViewModel
    {
        private InspectionFindingDetail _detail;
        private InspectionFindingActionDetailCollection _marineCorrectiveActionDetails;
        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> _linkedRequisition;
        private SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> _linkedWorkOrderList;
        private SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel> _linkedDrills;
        private SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel> _linkedTechnicalCircular;
        private SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> _linkedDefects;


        /// <summary>
        /// The finding the dialog opens on. FindingsDialogViewModel reads its DefId: a non-blank
        /// value marks an existing finding, which gets an Edit or View title and a plain Save
        /// button.
        /// </summary>
        public InspectionFindingLite Finding { get; set; }
        /// <summary>
        /// Read into the dialog's IsInViewMode on each refresh. For a finding without a DefId, true
        /// also hides Save and Continue.
        /// </summary>
        public bool IsInViewMode { get; set; }

        public Action CloseAction { get; set; }
        public bool IsCausesSectionVisible { get; set; }
        public string InspectionType { get; set; } 
        public string InspectionTypeId { get; set; }
        public List<string> Refs { get; set; }
        public bool IsRootAndDirectCauseMandatory { get; set; }
        public string VtyId { get; set; }

        public Action OnSaveAction { get; set; }
        public string InspectionId { get; set; }
        public string VesselId { get; set; }
        public string VesselName { get; set; }
        public DateTime DateIssued { get; set; }
        public string DefId { get; set; }
        public string VisId { get; set; }

        /// <summary>
        /// Unlike the auto-properties above, this property and the collection properties below are
        /// assigned through Set, so replacing a whole object or collection can notify bound views.
        /// Items added to or removed from a collection are not handled by these setters.
        /// </summary>
        public InspectionFindingDetail Detail
        {
            get { return _detail; }
            set { Set(() => Detail, ref _detail, value); }
        }

        public InspectionFindingActionDetailCollection MarineCorrectiveActionDetails
        {
            get { return _marineCorrectiveActionDetails; }
            set { Set(() => MarineCorrectiveActionDetails, ref _marineCorrectiveActionDetails, value); }
        }

        public SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> LinkedRequisition
        {
            get { return _linkedRequisition; }
            set { Set(() => LinkedRequisition, ref _linkedRequisition, value); }
        }

        public SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> LinkedWorkOrder
        {
            get { return _linkedWorkOrderList; }
            set { Set(() => LinkedWorkOrder, ref _linkedWorkOrderList, value); }
        }

        public SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel> LinkedDrills
        {
            get { return _linkedDrills; }
            set { Set(() => LinkedDrills, ref _linkedDrills, value); }
        }

        public SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel> LinkedTechnicalCircular
        {
            get { return _linkedTechnicalCircular; }
            set { Set(() => LinkedTechnicalCircular, ref _linkedTechnicalCircular, value); }
        }

        public SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> LinkedDefects
        {
            get { return _linkedDefects; }
            set { Set(() => LinkedDefects, ref _linkedDefects, value); }
        }
        
        /// <summary>
        /// This property is used in Edit flow which will a single action.
        /// This property is used to link actions tab with the main details. This needs to be in sync with <see cref="MarineCorrectiveActionDetails"/>
        /// </summary>
        public InspectionFindingActionDetailViewModel MarineCorrectiveAction { get; set; }

        public string DamageFormLabel { get; set; }

        public bool IsCorrectiveActionsTabSelected { get; set; }
        public bool IsLinksTabSelected { get; set; }
        /// <summary>
        /// This is used for deciding Close Action visible and hidden
        /// </summary>
        public bool IsCloseFindingVisible { get; set; }
        /// <summary>
        /// This is used for deciding FindingReopened and hidden
        /// </summary>
        public bool IsFindingReopened { get; set; }

        /// <summary>
        /// Fills the values the dialog reads when it opens. isInViewMode defaults to false, so
        /// callers that omit it get an editable dialog. refs is stored as given, not copied, so the
        /// caller's list and Refs are the same object.
        /// </summary>
        public FindingsDialogParameters(InspectionFindingLite finding, 
            bool isCausesSectionVisible,
            string inspectionType,
            List<string> refs,
            string inspectionTypeId,
            bool isRootAndDirectCauseMandatory,
            bool isInViewMode = false)
        {
            Finding = finding;
            IsCausesSectionVisible = isCausesSectionVisible;
            InspectionTypeId = inspectionTypeId;
            InspectionType = inspectionType;
            Refs = refs;
            IsRootAndDirectCauseMandatory = isRootAndDirectCauseMandatory;
            IsInViewMode = isInViewMode;
        }

        /// <summary>
        /// Leaves Finding null, every flag false and DateIssued at DateTime.MinValue. Finding must
        /// be set before the dialog refreshes with this object, because RefreshAsync reads
        /// Finding.DefId.
        /// </summary>
        public FindingsDialogParameters()
        {
            
        }
    }
}
