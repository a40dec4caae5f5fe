/*
 * Hosts the add-attachments screen. On refresh it fetches the vessel transfer status, then, if the
 * navigation parameter dictionary holds a file list, builds an AttachmentsDataViewModel from it.
 * The status is inserted into that same dictionary under "AttachmentsProfileStatus", the key the
 * data view model's Initialise reads. Cleanup tears down the child before the base class.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Attachments
{
    public class AttachmentsNavigationViewModel : BaseNavigationViewModel
    {
        #region Variables

        private AttachmentsDataViewModel _attachment;

        #endregion Variables

        #region Public Properties

        public AttachmentsDataViewModel Attachment
        {
            get { return _attachment; }
            set { Set(() => Attachment, ref _attachment, value); }
        }

        #endregion Public Properties

        #region .ctor

        public AttachmentsNavigationViewModel()
                : base(
                    "Add Attachments",
                    "Add Attachments",
                    new ResourceIcon("NotesGeometry"))
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion .ctor

        #region Public Methods

        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter builds nothing. A parameter that is not a dictionary also builds
            // nothing, though the status is still fetched.
            if (parameter != null)
            {
                var param = parameter as Dictionary<string, object>;
                // The previous token is released before a new one is created, so each refresh runs
                // with its own token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                int? status = await GetVesselAttachmentProfile(token);
                if (param != null && param.ContainsKey("FilesToUpload") && param["FilesToUpload"] != null)
                {
                    var filesToUpload = param.ContainsKey("FilesToUpload") ? param["FilesToUpload"] as List<string> : null;
                    // Missing count keys default to 0; Convert.ToInt32 also accepts numeric
                    // strings and other numeric types.
                    int maxUploadFileCount = param.ContainsKey("MaxFileUploadCountKey") ? Convert.ToInt32(param["MaxFileUploadCountKey"]) : 0;
                    int uploadFileCount = param.ContainsKey("FileUploadedCountKey") ? Convert.ToInt32(param["FileUploadedCountKey"]) : 0;
                    // This changes the caller's dictionary, and Dictionary.Add throws
                    // ArgumentException if the key is already present. Close is handed to the
                    // child so it can close this screen.
                    param.Add("AttachmentsProfileStatus", status);
                    Attachment = new AttachmentsDataViewModel(NavigationContext, param, filesToUpload, Close, maxUploadFileCount, uploadFileCount);
                }
            }
        }

        /// <summary>
        /// Fetches the transfer status only in vessel view and returns null otherwise. The busy
        /// counter is always lowered in finally, and cancellation yields null.
        /// </summary>
        private async Task<int?> GetVesselAttachmentProfile(CancellationToken token)
        {
            int? status = null;
            if (IsVesselView == true)
            {
               AddIsBusy();
               try
               {
                   status = await VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(token);
               }
               catch (OperationCanceledException) { } //noop
               finally
               {
                   RemoveIsBusy();
               }
            }
            return status;
        }


        #endregion Public Methods

        #region Cleanup

        public override void Cleanup()
        {
            // The child is cleaned up and released before base.Cleanup runs.
            if (Attachment != null)
            {
                Attachment.Cleanup();
                Attachment = null;
            }
            base.Cleanup();
        }
        #endregion Cleanup
    }
}
