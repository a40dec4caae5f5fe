/*
 * Navigation entry titled "Add Attachments" that prepares the upload screen. When it is refreshed
 * with a dictionary that holds files to upload, it fetches the vessel's transfer-to-office status
 * and creates an AttachmentsDataViewModel for those files. The status is added to the same
 * dictionary under AttachmentsProfileStatus, which AttachmentsDataViewModel.Initialise reads.
 * Cleanup cleans up that child before the base cleanup.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Attachments
{
    /// <summary>
    /// ViewModel for a Attachments Ribbon
   /// </summary>
   [System.Obsolete]
   public class AttachmentsNavigationViewModel : BaseNavigationViewModel
    {
        #region Constructor
        /// <summary>
        /// Constructor for AttachmentsNavigationViewModel
        /// </summary>
        public AttachmentsNavigationViewModel()
            : base("Add Attachments", "Add Attachments", new ResourceIcon("NotesGeometry"))
        {
            if (IsInDesignMode)
                return;
        }

        /// <summary>
        /// Nothing happens unless the parameter is a dictionary with a non-null FilesToUpload
        /// entry. After that, the keys MaxFileUploadCountKey, FileUploadedCountKey,
        /// DocumentCategory and VesselId must all be present with matching types, or the indexer or
        /// the cast throws.
        /// </summary>
        public override async System.Threading.Tasks.Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                var param = parameter as Dictionary<string, object>;
                if (param != null && param["FilesToUpload"] != null)
                {
                    var filesToUpload = (List<string>)param["FilesToUpload"];
                    var maxUploadFileCount = (int)param["MaxFileUploadCountKey"];
                    var uploadedFileCount = (int)param["FileUploadedCountKey"];
                    var category = (DataServices.Shared.Enumerations.Document.DocumentCategory)param["DocumentCategory"];
                    var vesselId = (string)param["VesselId"];

                    // The current cancellation token is replaced with a new one before the status
                    // request, and the request uses that new token.
                    ReleaseCurrentCancelationToken();
                    System.Threading.CancellationToken token = CreateCurrentCancelationToken();

                    Nullable<int> profileStatus = await GetVesselAttachmentProfile(token);
                    // Dictionary.Add throws if AttachmentsProfileStatus is already present in the
                    // dictionary, so each refresh needs a dictionary without that key.
                    param.Add("AttachmentsProfileStatus", profileStatus);
                    // Close is passed as the close action, so the child screen can close this
                    // navigation entry.
                    Attachment = new AttachmentsDataViewModel(NavigationContext,
                                                              param,
                                                              filesToUpload,
                                                              new Action(Close),
                                                              maxUploadFileCount,
                                                              uploadedFileCount);
                }
            }
        }

        /// <summary>
        /// The status is requested only in the vessel view; a cancelled request leaves it null, and
        /// the busy marker is removed in every case.
        /// </summary>
        private async Task<Nullable<int>> GetVesselAttachmentProfile(System.Threading.CancellationToken token)
        {
            Nullable<int> status = null;
            if (IsVesselView)
            {
                AddIsBusy();
                try
                {
                    status = await VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return status;
        }
        #endregion
        #region Properties
        private AttachmentsDataViewModel _attachment;
        /// <summary>
        /// The Attachment 
        /// </summary>
        public AttachmentsDataViewModel Attachment
        {
            get
            {
                return _attachment;
            }
            set
            {
                Set(() => Attachment, ref _attachment, value);
            }
        }

        #endregion

        #region OverrideMethods
        /// <summary>
        /// The child is cleaned up and cleared before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (Attachment != null)
            {
                Attachment.Cleanup();
                Attachment = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
