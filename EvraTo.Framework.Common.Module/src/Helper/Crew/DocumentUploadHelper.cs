/*
 * Validates files chosen for upload and sends them to the cloud document service, optionally
 * recording a crew lineup link. Validation checks each file's in-use state, type, size and a
 * ten-file limit, gathers every failure into one warning alert and returns the files that passed.
 * Upload methods look up the category's allowed-extension detail for the file, pass it to the
 * upload call, and report success as a bool or as the service response. The lineup variants then
 * save a lineup detail and fold its result into the success flag. Canceled service calls are
 * caught and become null or false instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Extensions;
using System.IO;

namespace EvraTo.Framework.Common.Module.Helper.Crew
{
    public static class DocumentUploadHelper
    {
        #region  Document Uploading Helpers

        /// <summary>
        /// 5 × 1024 × 1024 = 5,242,880 bytes; the cap when no category is known, and the messages
        /// print it as the literal 5.
        /// </summary>
        public const double AttachmentMaximumUploadSize = 5 * 1024 * 1024;

        private static EvraTo.Framework.Common.Services.IViewModelService _vmService;

        private static EvraTo.Framework.Common.Services.IViewModelService VMService => _vmService ?? (_vmService = CommonServiceLocator.ServiceLocator.Current.GetInstance<EvraTo.Framework.Common.Services.IViewModelService>());

        /// <summary>
        /// Returns the category's detail whose DetExtension matches the lowercased extension, the
        /// first detail with any extension when none is given, or null when the list is missing,
        /// canceled or has no match.
        /// </summary>
        private static async Task<CloudEntityExtensionDetail> GetAllowedExtension(string etxId, string etxTableName, string fileExtension, CancellationToken token)
        {
            fileExtension = fileExtension?.ToLower();
            List<CloudEntityExtensionDetail> cloudEntityExtensionDetails = null;
            try
            {
                cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension(etxId, etxTableName, token);
            }
            catch(OperationCanceledException)
            {
               
            }
            CloudEntityExtensionDetail extDetail = null;
            if (cloudEntityExtensionDetails != null && !string.IsNullOrWhiteSpace(fileExtension))
            {
                extDetail = cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == fileExtension);
            }
            if (cloudEntityExtensionDetails != null && string.IsNullOrWhiteSpace(fileExtension))
                extDetail = cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null);
            return extDetail;
        }

        public static async Task<ApiCloudDocumentUploadResponse> UpdateDocumentOnCloudInternalAsync(CloudFileRequestNew cloudFile, string fkMatchId, string filePath, string description, CancellationToken token)
        {
            // get the file type
            string extension = null;
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                // FileInfo.Extension includes the leading dot, for example ".pdf", so a match
                // needs DetExtension in the same form.
                extension = new FileInfo(filePath).Extension;
            }
            else if (!string.IsNullOrWhiteSpace(cloudFile.FileName))
            {
                extension = new FileInfo(cloudFile.FileName).Extension;
            }

            // Throws when description is null, so callers must pass a string.
            description = description.Trim();

            // get the extension detail for the given category and filetype
            ApiCloudDocumentUploadResponse response = null;
            try
            {
                // A null detail, when no extension matched, is still passed on to the upload.
                var extDetail = await GetAllowedExtension(cloudFile.EtxId, cloudFile.EtxTableName, extension,  token);
                response = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(cloudFile, fkMatchId, filePath, description, false, extDetail, token);
            }
            catch(OperationCanceledException)
            {
               
            }
            return response;
        }
        public static async Task<bool> UpdateDocumentOnCloudAsync(CloudFileRequestNew cloudFile, string fkMatchId, string filePath, string description, CancellationToken token)
        {
            var response = await UpdateDocumentOnCloudInternalAsync(cloudFile, fkMatchId, filePath, description, token);
            // True only when a response arrived and reports OperationSuccess; a canceled upload
            // gives false.
            return response != null && response.OperationSuccess;
        }

        public static async Task<bool> UpdateDocumentOnCloudForLineupAsync(CloudFileRequestNew cloudFile, CrewCloudDocumentForLineupDetail documentForLineupDetail, CancellationToken token)
        {
            var isSuccessful = true;
            try
            {
                // Sends only the metadata held in cloudFile; no file path is involved.
                isSuccessful = await VMService.DataService.SolmeLixDocumentServiceAPI.UpdateCloudDocumentMetatdata(cloudFile, token);
            }
            catch(OperationCanceledException)
            {
                isSuccessful = false;
            }

            if (documentForLineupDetail != null && !string.IsNullOrWhiteSpace(documentForLineupDetail.AtdId))
            {
                // The save runs whenever AtdId is set, even after a failed metadata update,
                // because the awaited call is the left operand; both must succeed for true.
                // Example: metadata true and save false gives false.
                isSuccessful = await VMService.DataService.CrewingDataserviceAPI.SaveCrewCloudDocumentDetailForLineup(documentForLineupDetail, token) && isSuccessful;
            }

            return isSuccessful;
        }

        public static async Task<ApiCloudDocumentUploadResponse> UploadNewDocumentOnCloudForLineupAsync(CloudFileRequestNew cloudFile, string fkMatchId, string filePath, string description, CrewCloudDocumentForLineupDetail documentForLineupDetail, CancellationToken token)
        {
            ApiCloudDocumentUploadResponse response = null;
            try
            {
               response = await UpdateDocumentOnCloudInternalAsync(cloudFile, fkMatchId, filePath, description, token);
            }
            catch(OperationCanceledException)
            {
               
            }

            // The lineup detail is saved only when the upload returned an Identifier, which
            // becomes its EttId; documentForLineupDetail must then be non-null.
            if (response != null && !string.IsNullOrWhiteSpace(response.Identifier))
            {
                documentForLineupDetail.EttId = response.Identifier;
                // OperationSuccess turns false if the save fails, even after a successful upload.
                response.OperationSuccess = await VMService.DataService.CrewingDataserviceAPI.SaveCrewCloudDocumentDetailForLineup(documentForLineupDetail, token) && response.OperationSuccess;
            }

            return response;
        }

        public static async Task<bool> UploadNewDocumentOnCloudAsync(CloudFileRequestNew cloudFile, string fkMatchId, List<string> filePaths, string description, CancellationToken token)
        {
            var response = new List<bool>();
            List<Task<bool>> tasks = new List<Task<bool>>();

            bool isUploadNew = false;
            foreach (string filePath in filePaths)
            {
                // The first path is sent with the caller's cloudFile as given; each later path is
                // sent with the GetClone result and its EttId set to null.
                if (!isUploadNew)
                {
                    isUploadNew = true;
                }
                else
                {
                    cloudFile = cloudFile.GetClone();
                    cloudFile.EttId = null;
                }
                // Every upload starts here and they run concurrently; description is trimmed per
                // call and must be non-null.
                tasks.Add(UpdateDocumentOnCloudAsync(cloudFile, fkMatchId, filePath, description.Trim(), token));
            }
            if (tasks != null && tasks.Any())
            {
                try
                {
                    // Exceptions are swallowed so that each task's own state can be read below.
                    await Task.WhenAll(tasks);
                }
                catch (OperationCanceledException)
                {

                }
                catch (Exception)
                {

                }
                // A faulted task counts as false. The method returns true if at least one file
                // uploaded: three files with one success give true, and an empty path list gives
                // false.
                tasks.ForEach(t => response.Add(!t.IsFaulted && t.GetAwaiter().GetResult()));
            }
            return response.Any(isTrue => isTrue);
        }
        public static async Task<List<string>> CanUploadFilesAsync(string[] files, string etxId, string etxTableName, CancellationToken token)
        {
            List<CloudEntityExtensionDetail> cloudEntityExtensionDetails = null;

            // A category counts as known when either etxId or etxTableName is non-blank; only then
            // are its allowed extensions fetched.
            var isKnowCategory = !string.IsNullOrWhiteSpace(etxId) || !string.IsNullOrWhiteSpace(etxTableName);
            if (isKnowCategory)
            {
                // fetch the new category allowed extension
                try
                {
                    cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension(etxId, etxTableName, token);
                }
                catch(OperationCanceledException)
                {
                   
                }
            }

            List<string> items = new List<string>();
            string invalidReason = "";
            // More than 10 files rejects the whole batch: no file is checked and null is returned
            // instead of a list.
            if ((files.Length <= 10))
            {
                // One parameters object is reused; its FileName is reset for each file before the
                // checks run.
                var parameters = GetDialogParameters();
                CloudEntityExtensionDetail extDetail = null;

                foreach (string file in files)
                {
                    bool isValid = true;
                    parameters.FileName = file;
                    // A non-blank message from IsFileinUse marks the file invalid and skips the
                    // type and size checks.
                    string fileValidateMessage = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        var fileName = Path.GetFileName(file);
                        // Path.GetExtension keeps the leading dot and gives an empty string for a
                        // name without one.
                        var fileExtension = (Path.GetExtension(file) ?? string.Empty).ToLower();

                        // if known category then check the extention details
                        if (isKnowCategory && cloudEntityExtensionDetails != null && !string.IsNullOrWhiteSpace(fileExtension))
                        {
                            extDetail = cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == fileExtension);
                        }

                        // && binds tighter than ||, so a file fails when a known category has no
                        // matching detail, or whenever the dialog filter check fails.
                        if (isKnowCategory && extDetail == null || parameters.ValidateSelectedFileForExtension() == false)
                        {
                            invalidReason += string.Format("Sorry! File {0} is not an acceptable type.", fileName) + Environment.NewLine;
                            isValid = false;
                        }


                        var size = new FileInfo(file).Length;
                        // The size checks form one chain, so each file gets at most one size
                        // message; with no category the fixed 5 MB cap applies instead.
                        // CteMaxUploadSize is shown in whole megabytes by integer division:
                        // 3,145,728 bytes prints as 3 and 1,500,000 prints as 1.
                        if (isKnowCategory && extDetail != null && size > extDetail.CteMaxUploadSize)
                        {
                            int fileSize = extDetail.CteMaxUploadSize / (1024 * 1024);
                            invalidReason += string.Format("Sorry! Size of file {0} is greater than {1} MB.", fileName, fileSize) + Environment.NewLine;
                            isValid = false;
                        }
                        else if (!isKnowCategory && (extDetail == null) && size > AttachmentMaximumUploadSize)
                        {
                            invalidReason += string.Format("Sorry! Size of file {0} is greater than {1} MB.", fileName, 5) + Environment.NewLine;
                            isValid = false;
                        }
                        else if (size <= 0)
                        {
                            invalidReason += string.Format("Sorry! Size of file {0} is 0 bytes.", fileName) + Environment.NewLine;
                            isValid = false;
                        }
                    }
                    else
                    {
                        // The in-use message is appended as returned, with no line break added.
                        invalidReason += fileValidateMessage;
                        isValid = false;
                    }
                    if (isValid)
                    {
                        items.Add(file);
                    }
                }
            }
            else
            {
                invalidReason += "Sorry! You can upload only up to 10 files at a time." + Environment.NewLine;
                items = null;
            }
            // All reasons appear together in one warning; the files that passed are still returned
            // alongside it.
            if (!string.IsNullOrWhiteSpace(invalidReason))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, invalidReason.Trim());
            }
            return items;
        }

        /// <summary>
        /// The same checks without a category: the dialog filter decides the type and the fixed 5
        /// MB cap the size.
        /// </summary>
        public static List<string> CanUploadFiles(string[] files)
        {
            List<string> items = new List<string>();
            string invalidReason = "";
            if ((files.Length <= 10))
            {

                var parameters = GetDialogParameters();

                foreach (string file in files)
                {
                    bool isValid = true;
                    parameters.FileName = file;
                    string fileValidateMessage = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        var fileName = Path.GetFileName(file);
                        if (parameters.ValidateSelectedFileForExtension() == false)
                        {
                            invalidReason += string.Format("Sorry! File {0} is not an acceptable type.", fileName) + Environment.NewLine;
                            isValid = false;
                        }

                        //Size
                        var size = new FileInfo(file).Length;
                        if (size > AttachmentMaximumUploadSize)
                        {
                            invalidReason += string.Format("Sorry! Size of file {0} is greater than {1} MB.", fileName, 5) + Environment.NewLine;
                            isValid = false;
                        }
                        else if (size <= 0)
                        {
                            invalidReason += string.Format("Sorry! Size of file {0} is 0 bytes.", fileName) + Environment.NewLine;
                            isValid = false;
                        }
                    }
                    else
                    {
                        invalidReason += fileValidateMessage;
                        isValid = false;
                    }
                    if (isValid)
                    {
                        items.Add(file);
                    }
                }
            }
            else
            {
                invalidReason += "Sorry! You can upload only up to 10 files at a time." + Environment.NewLine;
                items = null;
            }
            if (!string.IsNullOrWhiteSpace(invalidReason))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, invalidReason.Trim());
            }
            return items;
        }

        /// <summary>
        /// Builds open-file dialog settings with multiple selection and a filter of twelve single
        /// types plus one combined entry.
        /// </summary>
        public static FileDialogParameters GetDialogParameters()
        {
            var parameters = new FileDialogParameters(false)
            {
                Filter = "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png",
                Title = "Open",
                Multiselect = true
            };

            // The filter has 13 name and pattern pairs, so Split gives 26 parts and 26 / 2 = 13,
            // the position of the final All Files entry when counted from one.
            parameters.FilterIndex = parameters.Filter.Split('|').Length / 2;
            return parameters;
        }

        #endregion
    }
}
