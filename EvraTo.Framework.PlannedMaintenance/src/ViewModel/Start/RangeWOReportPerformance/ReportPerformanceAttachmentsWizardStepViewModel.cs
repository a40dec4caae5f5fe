/*
 * Runs the attachments-and-checklist step of a wizard that reports performance on a range of work
 * orders, and shares one detail view model with the other steps. The constructor copies component,
 * header, vessel and hierarchy data from optional parameters. It subscribes to the shared data and
 * derives two read-only flags from its view, reschedule and approve state. On first selection the
 * step creates the shared attachment collection, points it at the vessel and request, refreshes
 * it, and wires its events so the wizard's commands are re-evaluated. Cleanup drops the copied
 * view models and the shared-data subscription.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RangeWOReportPerformance
{
    public class ReportPerformanceAttachmentsWizardStepViewModel : WizardStepViewModel<ReportPerformanceRangeWODetailViewModel>
    {
        #region private data members

        /// <summary>
        /// Set once in the constructor. Later changes to the shared data's flags do not update it.
        /// </summary>
        private bool _isCommentReadOnly;
        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        /// <summary>
        /// Like the comment flag, this is fixed at construction and raised once there.
        /// </summary>
        private bool _isViewMode;
        private RelayCommand _navigateComponentDetailCommand;

        #endregion 
        
        #region public properties
        public bool IsCommentReadOnly => _isCommentReadOnly;
        
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get
            {
                return _componentDetails;
            }
            set
            {
                Set(() => ComponentDetails, ref _componentDetails, value);
            }
        }
        public WorkOrderRescheduleHeaderDetailViewModel HeaderDetails
        {
            get
            {
                return _headerDetails;
            }
            set
            {
                Set(() => HeaderDetails, ref _headerDetails, value);
            }
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get
            {
                return _componentHierarchy;
            }
            set
            {
                Set(() => ComponentHierarchy, ref _componentHierarchy, value);
            }
        }
        public bool IsViewMode => _isViewMode;

        /// <summary>
        /// Built on first access and cached. Cleanup nulls the field, so a later access would
        /// create a new command.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand => _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
        #endregion

        #region constructor
        /// <summary>
        /// A null parameters object leaves the four detail properties null. In that case
        /// GetSelectedVessel returns null and component navigation does nothing.
        /// </summary>
        public ReportPerformanceAttachmentsWizardStepViewModel(INavigationContext context, ReportPerformanceRangeWODetailViewModel sharedData,
              Action raiseCommandChangesAction, RescheduleWorkOrderParameters parameters) : base(context, "Attachment & Checklist", raiseCommandChangesAction, sharedData, 4)
        {
            if (parameters != null)
            {
                ComponentDetails = parameters.ComponentDetails;
                HeaderDetails = parameters.HeaderDetails;
                VesselHeaderDetail = parameters.VesselHeaderDetail;
                ComponentHierarchy = parameters.ComponentHierarchy;
            }

            if (SharedData != null)
                SharedData.PropertyChanged += SharedData_PropertyChanged;
            // Examples: not view mode with a reschedule request gives false, so comments are
            // editable. Not view mode without a reschedule request gives true. Null shared data
            // gives false.
            _isCommentReadOnly = SharedData != null && (SharedData.IsViewMode || !SharedData.IsRescheduleRequest);
            RaisePropertyChanged(() => IsCommentReadOnly);

            // Example: view mode with IsApprove true and IsRescheduleRequest false gives true.
            // Whenever view mode is false the result is false.
            _isViewMode = (SharedData != null && SharedData.IsViewMode && (SharedData.IsRescheduleRequest || SharedData.IsApprove));
            RaisePropertyChanged(() => IsViewMode);
            // Lets the wizard re-check command availability now that both flags are set.
            RaiseCommandChanges();
        }

        #endregion

        /// <summary>
        /// Design-time constructor with no command callback and no shared data. Because SharedData
        /// is null, OnSelected skips setup and Validate returns false.
        /// </summary>
        public ReportPerformanceAttachmentsWizardStepViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Attachment & Checklist", null, null, 4)
        {
        }

        protected override void OnSelected()
        {
            // The collection is created only while Attachments is null. Selecting the step again
            // reuses it and attaches no further handlers here.
            if (SharedData != null && SharedData.Attachments == null)
            {
                SharedData.Attachments = new DocumentDetailCollectionViewModel(
                 NavigationContext,
                 new AttachmentParameters
                 {
                     DocumentSubModule = SubModule.PlannedMaintenance_Attachments,
                     EtxId = "GLAS00000179",
                     Category = DocumentCategory.PlannedMaintenance_RangeReportPerformance
                 });

                // VesselId becomes null when no vessel header was supplied. SourceId ties the
                // attachments to the shared request.
                if (SharedData.Attachments != null && SharedData.Attachments.Parameters != null)
                {
                    SharedData.Attachments.Parameters.VesselId = _vesselHeaderDetail?.VesselId;
                    SharedData.Attachments.Parameters.SourceId = SharedData.PorRequestId;
                }

                // Refresh is called before the handlers below are attached. The refresh-complete
                // handler later adds the property-value handler.
                SharedData.Attachments.Refresh();
                SharedData.Attachments.OnRefreshComplete += OnRefreshComplete;
                SharedData.Attachments.OnDocumentCollectionChanged += RaiseCommandChanges;
            }

            base.OnSelected();
        }

        /// <summary>
        /// Short-circuits to false when the base check fails or there is no shared data. Otherwise
        /// the shared data's own validation decides, so this step's result depends on state shared
        /// with other steps.
        /// </summary>
        public override bool Validate()
        {
            return base.Validate() && SharedData != null && SharedData.Validate();
        }

        /// <summary>
        /// Any property change on the shared data, whatever its name, triggers a command re-check.
        /// </summary>
        private void SharedData_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Property-value changes on the attachments are only watched once a refresh has completed.
        /// </summary>
        private void OnRefreshComplete()
        {
            if (SharedData.Attachments != null)
                SharedData.Attachments.OnPropertyValuesChanged += RaiseCommandChanges;
        }
        
        /// <summary>
        /// GetSelectedVessel builds a new menu item on each call and is called twice here. The
        /// editor opens in view mode for the current component, with this step's ID passed in two
        /// positions.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (GetSelectedVessel() != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null,
                    ComponentDetails?.ComponentId, ID, GetSelectedVessel(), null, isViewMode: true);
            }
        }

        /// <summary>
        /// Returns null when the vessel header or its detail is missing, and that null suppresses
        /// navigation.
        /// </summary>
        private UserMenuItem GetSelectedVessel()
        {
            if (_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null)
            {
                return new UserMenuItem()
                {
                    DisplayText = _vesselHeaderDetail.VesselDetail.Name,
                    Identifier = _vesselHeaderDetail.VesselDetail.Id,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
            }

            return null;
        }
        /// <summary>
        /// Child view models are cleaned and their fields nulled directly, bypassing the setters,
        /// so no property-change notifications are raised. The shared-data handler is removed
        /// first, and base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (SharedData != null)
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

            // Each hierarchy item is cleaned before the list is cleared and released.
            if (_componentHierarchy != null)
            {
                if (_componentHierarchy.Any())
                {
                    _componentHierarchy.ForEach(x => x.Cleanup());
                }
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            _navigateComponentDetailCommand = null;
            base.Cleanup();
        }
    }
}
