/*
 * Shows the attachments tab for one work-history record. The constructor stores the vessel and
 * history identifiers, and Refresh uses them to build a document collection view model limited to
 * the work-history category of that record. The collection is created on the first Refresh and is
 * refreshed on every call, including the first. Whether a document may be added is decided by a
 * permission lookup on a module security key. Cleanup releases the collection and the command
 * before base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    class AttachmentsTabViewModel : TabItemViewModel
    {
        #region Properties

        /// <summary>
        /// History record identifier; Refresh passes it as the attachment SourceId and the
        /// constructor also assigns it to Parameter.
        /// </summary>
        private string _workOrderHistoryId;
        /// <summary>
        /// Vessel identifier, passed as VesselId in every attachment query this tab builds.
        /// </summary>
        private string _vesselId;
        private object _parameter;
        private DocumentDetailCollectionViewModel _attachments;
        private bool _isThumbnailView;
        private RelayCommand _sendToOfficeCommand;

        public DocumentDetailCollectionViewModel Attachments
        {
            get => _attachments;
            set
            {
                Set(() => Attachments, ref _attachments, value);
            }
        }

        public bool IsThumbnailView
        {
            get
            {
                return _isThumbnailView;
            }
            set
            {
                Set(() => IsThumbnailView, ref _isThumbnailView, value);
            }
        }

        /// <summary>
        /// The command is created on the first get and cached in the backing field, so Cleanup must
        /// null that field to drop it.
        /// </summary>
        public RelayCommand SendToOfficeCommand => _sendToOfficeCommand ?? (_sendToOfficeCommand = new RelayCommand(SendToOffice, CanSendToOffice));

        #endregion

        #region Constructors        
        public AttachmentsTabViewModel(INavigationContext context, bool changeTabOnDirty, string vesselId, string workOrderHistoryId)
                : base(context, "ATTACHMENTS", changeTabOnDirty, false)
        {
            _vesselId = vesselId;
            _workOrderHistoryId = workOrderHistoryId;
            Parameter = _workOrderHistoryId;
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and only fills Attachments
        /// with an empty collection when IsInDesignMode is true.
        /// </summary>
        public AttachmentsTabViewModel()
        : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "ATTACHMENTS", false)
        {
            if (IsInDesignMode)
            {
                Attachments = new DocumentDetailCollectionViewModel();
            }
        }
        /// <summary>
        /// Refreshes the view model
        /// </summary>
        /// <param name="parameter">changeset parameter</param>
        public override void Refresh(object parameter)
        {
            _parameter = parameter;

            AttachmentParameters attachmentParameters = new AttachmentParameters
            {
                VesselId = _vesselId,
                SourceId = _workOrderHistoryId,
                DocumentSubModule = SubModule.WorkOrderUser,
                Category = DocumentCategory.WorkHistory,
                IsFinalSave=true,
                CanAddFunc = CanAddDocument,
                EtxId = "GLAS00000086",
            };

            // The collection is built only once, so attachmentParameters created on later
            // refreshes are not used; Attachments.Refresh then reloads with the parameters
            // captured on the first call.
            if (Attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, attachmentParameters);
            }
            Attachments.Refresh();
        }
        #endregion

        #region Commands
        private bool CanSendToOffice()
        {
            return true;
        }

        private void SendToOffice()
        {
            return;
        }

        /// <summary>
        /// Supplied as CanAddFunc; the parameter is ignored and the answer is the Permission flag
        /// of a PlannedMaintenance security key.
        /// </summary>
        private bool CanAddDocument(object parameter)
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "F93EA5DA-F878-468D-B722-1BFE426DE7F5").Permission;
        }


        #endregion

        #region UI Methods
        public override void Cleanup()
        {
            if (Attachments != null)
            {
                // The child collection is cleaned up before the reference is dropped, and
                // base.Cleanup runs last.
                Attachments.Cleanup();
                Attachments = null;
            }
            if (_sendToOfficeCommand != null)
            {
                _sendToOfficeCommand = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
