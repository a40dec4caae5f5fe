/*
 * Edits the title and comment of one existing attachment without changing it directly.
 * RefreshAsync takes the attachment, asks for the transfer-to-office status when shown on a
 * vessel, and copies the title and comment into a new SupportingDocumentViewModel exposed as
 * OrderAttachment. Every property change on that copy re-evaluates SaveCommand, which is enabled
 * only while the copy is dirty. Save validates the copy, sends it under "UpdateDocument" through
 * the default Messenger and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class SupportingDocumentsEditViewModel : BaseNavigationViewModel
    {
        #region Contract Attachment

        /// <summary>
        /// The attachment passed to RefreshAsync; only its Title and Comment are read, and edits go
        /// to the copy in OrderAttachment.
        /// </summary>
        private SupportingDocumentViewModel _vesselOrderAttachment;

        private SupportingDocumentViewModel _orderAttachment;
        public SupportingDocumentViewModel OrderAttachment
        {
            get { return _orderAttachment; }
            set { Set(() => OrderAttachment, ref _orderAttachment, value); }
        }

        #endregion

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand =
                    new RelayCommand(Save, CanSave));
            }
        }

        public SupportingDocumentsEditViewModel() : base("Edit Attachment", "Edit Attachment", null)
        {
            // Design-time sample data only.
            if (IsInDesignMode)
            {
                var designAttachment = new SupportingDocumentViewModel(
                    EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),
                    new TechnicalDocumentEntityDetail()
                    {
                        Title = "Main Generator",
                        Comment = "Main Generator Test"
                    },
                    ID,
                    ID);

                designAttachment.DocumentTitle = "Main Generator";

                OrderAttachment = designAttachment;
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type leaves this null and skips building the copy.
            _vesselOrderAttachment = parameter as SupportingDocumentViewModel;

            if (_vesselOrderAttachment != null)
            {
                // Releasing the previous token first gives this refresh its own token for the
                // status query.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                var attachmentStatus = await GetVesselAttachmentProfile(token);

                // The copy is built only once, so a later refresh with another attachment keeps
                // the first copy.
                if (OrderAttachment == null)
                {
                    OrderAttachment = new SupportingDocumentViewModel(NavigationContext, new TechnicalDocumentEntityDetail()
                    {
                        Title = _vesselOrderAttachment.Title,
                        Comment = _vesselOrderAttachment.Comment
                    }, ID, ID, attachmentStatus);

                    // Attach to register any changes
                    OrderAttachment.PropertyChanged += OrderAttachment_PropertyChanged;
                }
            }

            RaiseCommandChanges();
        }

        private async Task<int?> GetVesselAttachmentProfile(CancellationToken token)
        {
            int? status = null;
            // Only vessel views query the status; elsewhere null is returned and passed to the
            // copy.
            if (IsVesselView)
            {
                // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
                // restored after success, cancellation or any other exception.
                AddIsBusy();
                try
                {
                    status = await VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(token);

                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return status;
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            // Lets the base class refresh its own commands after SaveCommand.
            base.RaiseCommandChanges();
        }

        private void OrderAttachment_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            // Any property change on the copy, such as a title edit, re-evaluates CanSave.
            RaiseCommandChanges();
        }

        private bool CanSave()
        {
            return OrderAttachment != null && OrderAttachment.IsDirty;
        }

        private void Save()
        {
            // If validation fails, nothing is sent and the dialog stays open.
            if (OrderAttachment.Validate())
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(
                    new EntityChangedMessage<SupportingDocumentViewModel>(OrderAttachment, ChangeTypes.Modified, NavigationContext != null ? NavigationContext.ID : string.Empty),
                    "UpdateDocument");

                CloseAfterSave();
            }
        }

        public override void Cleanup()
        {
            // Both the edited copy and the passed-in attachment are cleaned up here.
            if (OrderAttachment != null)
            {
                OrderAttachment.Cleanup();
                OrderAttachment = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (_vesselOrderAttachment != null)
            {
                _vesselOrderAttachment.Cleanup();
                _vesselOrderAttachment = null;
            }

            base.Cleanup();
        }
    }
}
