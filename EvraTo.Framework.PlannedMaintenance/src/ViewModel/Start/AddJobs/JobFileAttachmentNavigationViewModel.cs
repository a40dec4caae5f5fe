/*
 * Hosts the Add Attachments page. When refreshed with a parameter dictionary that holds the file
 * names to upload, it fetches the transfer-to-office status in vessel view and records it in that
 * same dictionary. It then builds a JobsDocumentDataViewModel from the files, the upload limit and
 * the current count, giving it Close as a callback; Cleanup disposes of that child.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Documents;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public class JobFileAttachmentNavigationViewModel : BaseNavigationViewModel
    {
        JobsDocumentDataViewModel _attachment;

        public JobsDocumentDataViewModel Attachment
        {
            get => _attachment;
            set => Set(() => Attachment, ref _attachment, value);
        }

        public JobFileAttachmentNavigationViewModel()
            : base("Add Attachments", "Add Attachments", new ResourceIcon("NotesGeometry"))
        {
            if (IsInDesignMode)
            {

            }
        }

        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // Only a Dictionary<string, object> with a non-null FilesToUpload entry does
                // anything; any other parameter leaves Attachment unchanged.
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                if (param != null && param["FilesToUpload"] != null)
                {
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    int? status = await GetVesselAttachmentProfile(token);

                    // The counts are unboxed as int, with a null entry meaning 0, and
                    // FilesToUpload must hold a List<string>.
                    int maxFileUploadCount = (int)(param["MaxFileUploadCountKey"] ?? 0);
                    int fileUploadedCount = (int)(param["FileUploadedCountKey"] ?? 0);
                    List<string> filesToUpload = (List<string>)param["FilesToUpload"];

                    // The status is added to the caller's dictionary, which is then passed on to
                    // the new view model.
                    param.Add("AttachmentsProfileStatus", status);

                    Attachment = new JobsDocumentDataViewModel(NavigationContext, param,
                                                                            filesToUpload,
                                                                            Close,
                                                                           maxFileUploadCount,
                                                                           fileUploadedCount);
                }
            }
        }

        async Task<int?> GetVesselAttachmentProfile(System.Threading.CancellationToken token)
        {
            int? status = null;

            // Same lookup as in the list view model: it runs only in vessel view, cancellation
            // yields null, and the busy counter is released in finally.
            if (IsVesselView)
            {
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

        public override void Cleanup()
        {
            if (Attachment != null)
            {
                // The child view model is cleaned up and released before the base cleanup runs.
                Attachment.Cleanup();
                Attachment = null;
            }
            base.Cleanup();
        }
    }
}
