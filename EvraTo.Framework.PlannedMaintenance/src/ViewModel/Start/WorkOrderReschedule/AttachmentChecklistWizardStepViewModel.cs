/*
 * Backs one step of the work-order reschedule wizard that handles attachments and opening a
 * component's details. The constructor copies the component, header, vessel and hierarchy data
 * from the parameters and works out two read-only flags from the shared reschedule detail. On
 * first selection it creates the shared attachment collection and refreshes it. Changes to the
 * shared data or to the attachments make it re-evaluate its commands. Validation passes only if
 * the shared detail also validates, and Cleanup unsubscribes from the shared data and releases the
 * view models it holds.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.DataServices.Shared.Enumerations;
using System.Runtime.CompilerServices;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.Common;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule
{
    public class AttachmentChecklistWizardStepViewModel : WizardStepViewModel<RescheduleWorkOrderDetailViewModel>
    {
        private bool _isCommentReadOnly;
        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private bool _isViewMode;

        public bool IsCommentReadOnly => _isCommentReadOnly;

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        public WorkOrderRescheduleHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public bool IsViewMode => _isViewMode;

        private RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        public AttachmentChecklistWizardStepViewModel(INavigationContext context,
            RescheduleWorkOrderDetailViewModel sharedData,
            Action raiseCommandChangesAction,
            RescheduleWorkOrderParameters parameters)
            : base(context,
                "Attachment & Checklist",
                raiseCommandChangesAction,
                sharedData,
                4)
        {
            // With null parameters the four detail properties stay null, so GetSelectedVessel
            // returns null and the component command does nothing.
            if (parameters != null)
            {
                ComponentDetails = parameters.ComponentDetails;
                HeaderDetails = parameters.HeaderDetails;
                VesselHeaderDetail = parameters.VesselHeaderDetail;
                ComponentHierarchy = parameters.ComponentHierarchy;
            }

            // The subscription keeps command state in step with the shared reschedule detail and
            // is removed again in Cleanup.
            if (SharedData != null)
            {
                SharedData.PropertyChanged += SharedData_PropertyChanged;
            }

            // This flag is computed only once, here, and later changes to the shared flags do not
            // update it. For example, IsViewMode false with IsRescheduleRequest true gives an
            // editable comment, while IsViewMode true makes it read-only whatever the request flag
            // is. A null SharedData leaves the comment editable.
            _isCommentReadOnly = SharedData != null &&
                (SharedData.IsViewMode || !SharedData.IsRescheduleRequest);

            RaisePropertyChanged(() => IsCommentReadOnly);

            // View mode needs IsViewMode and also either a reschedule request or an approval. For
            // example, IsViewMode true, IsRescheduleRequest false and IsApprove true gives true.
            // IsViewMode false always gives false.
            _isViewMode = SharedData != null &&
                (SharedData.IsViewMode && (SharedData.IsRescheduleRequest || SharedData.IsApprove));

            RaisePropertyChanged(() => IsViewMode);

            RaiseCommandChanges();
        }

        public AttachmentChecklistWizardStepViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "Attachment & Checklist")
        {
        }

        protected override void OnSelected()
        {
            // The collection lives on the shared data and is built only while it is null, so later
            // selections reuse it and the attachments already loaded.
            if (SharedData != null && SharedData.Attachments == null)
            {
                SharedData.Attachments = new DocumentDetailCollectionViewModel(NavigationContext,
                    new AttachmentParameters()
                    {
                        DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.AtlasSafetyAudit,
                        Category = DocumentCategory.SSMRescheduleApprovalSupportingVesselDocuments,
                        EtxId = "GLAS00000124"
                    });

                // VesselId and SourceId are set before Refresh so that the first load is scoped to
                // this vessel and request.
                if (SharedData.Attachments != null && SharedData.Attachments.Parameters != null)
                {
                    SharedData.Attachments.Parameters.VesselId = _vesselHeaderDetail?.VesselId;
                    SharedData.Attachments.Parameters.SourceId = SharedData.PorRequestId;
                }

                SharedData.Attachments.Refresh();
                // Attachment changes feed back into RaiseCommandChanges, so wizard buttons that
                // depend on attachments update when they change.
                SharedData.Attachments.OnRefreshComplete += OnRefreshComplete;
                SharedData.Attachments.OnDocumentCollectionChanged += RaiseCommandChanges;
            }

            base.OnSelected();
        }

        public override bool Validate()
        {
            // A null SharedData fails validation even if the base step is valid.
            return base.Validate() && (SharedData != null && SharedData.Validate());
        }

        private void SharedData_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        private void OnRefreshComplete()
        {
            // The property-change handler is attached only after a refresh completes, and it is
            // attached again on each later completion.
            if (SharedData.Attachments != null)
            {
                SharedData.Attachments.OnPropertyValuesChanged += RaiseCommandChanges;
            }
        }

        private void NavigateComponentDetail()
        {
            // Navigation needs vessel details. Without them the command silently does nothing, and
            // the component id may still be null.
            if (GetSelectedVessel() != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(
                    ID, null, ComponentDetails?.ComponentId, ID, GetSelectedVessel(), null, true, false, false, null);
            }
        }

        private UserMenuItem GetSelectedVessel()
        {
            // Builds a new vessel-header menu item on each call from the vessel detail's name and
            // id.
            if (_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null)
            {
                return new UserMenuItem()
                {
                    DisplayText = _vesselHeaderDetail.VesselDetail.Name,
                    Identifier = _vesselHeaderDetail.VesselDetail.Id,
                    UserMenuItemType = UserMenuItemType.VesselHeader
                };
            }
            else return null;
        }

        public override void Cleanup()
        {
            if (SharedData !=null) 
            {
                SharedData.PropertyChanged -= SharedData_PropertyChanged;
            }

            if (_componentDetails != null) 
            { 
                _componentDetails.Cleanup(); 
                _componentDetails = null; 
            }
            if (_headerDetails != null) 
            { 
                _headerDetails.Cleanup(); 
                _headerDetails = null; 
            }
            if (_vesselHeaderDetail != null) 
            { 
                _vesselHeaderDetail.Cleanup(); 
                _vesselHeaderDetail = null; 
            }
            if (_componentHierarchy != null)
            {
                if (_componentHierarchy.Any())
                {
                    // Each hierarchy entry is cleaned up before the list is cleared. The list is
                    // the same instance that came from the parameters, so clearing it also empties
                    // it for any other holder.
                    _componentHierarchy.ForEach(x => x.Cleanup());
                }
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            // Dropping the cached command makes the getter create a fresh one if the property is
            // read again after cleanup.
            _navigateComponentDetailCommand = null;

            base.Cleanup();
        }
    }
}
