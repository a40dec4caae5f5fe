/*
 * Wraps the document routes. Searches, deletes, image fetches and the QR-code upload hand straight
 * to the inherited Get or PostAsJSon. Downloads follow one path: Download posts and awaits a
 * JObject, Write decodes its ByteStream into a memory stream, and ProcessDocumentDownload picks
 * the file path, writes the file, completes any progress indicator and opens the file unless told
 * to hide it; the local path is the result. Uploads read the whole local file into memory, post
 * the bytes and complete the progress indicator only after the post returns.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ReportMaintainer;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using Newtonsoft.Json.Linq;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the DocumentAPI web API at the address in appSettings["DocumentService"]. A download route answers the
    /// document as JSON (its Identifier, Mimetypestring and ByteStream, the bytes in Base64), which is written to a
    /// local file whose path is returned; an upload sends the file's bytes.
    /// </summary>
    public class DocumentService : WebApiService, IDocumentService
    {
        /// <summary>
        /// The address is read from the DocumentService app setting when the object is built; the
        /// token and logger go to the base class with requiresToken set.
        /// </summary>
        public DocumentService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["DocumentService"], requiresToken: true, token, logger)
        {
        }

        public Task<List<CloudDocumentSearchResponse>> CloudDocumentSearch(object value, List<string> items, List<DocumentCategory> items2, CancellationToken cancellationToken)
        {
            // Unlike the Get calls, this route is formatted here with string.Format. value fills
            // the query placeholder, while both lists travel in an anonymous body whose members
            // are named items and items2.
            return this.PostAsJSon<List<CloudDocumentSearchResponse>, object>(string.Format("api/v1/DocumentAPI/CloudDocumentSearch?value={0}", QueryString.Value(value)), new { items, items2 }, cancellationToken);
        }

        public Task<CloudDocumentDeleteResponse> DeleteCloudEntityDocument(CloudDocumentDeleteRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CloudDocumentDeleteResponse, CloudDocumentDeleteRequest>("api/v1/DocumentAPI/DeleteCloudEntityDocument", request, cancellationToken);
        }

        /// <summary>
        /// No body and no queue request are passed, so Download substitutes one that hides the
        /// file: it lands in the downloads folder and isn't opened.
        /// </summary>
        public Task<string> DownloadCloudDocument(string ettId, string datId, DocumentCategory category, ProgressIndicator progress, CancellationToken cancellationToken)
        {
            return this.Download(string.Format("api/v1/DocumentAPI/DownloadCloudDocument?ettId={0}&datId={1}&category={2}", QueryString.Value(ettId), QueryString.Value(datId), QueryString.Value(category)), null, progress, null, cancellationToken);
        }

        public async Task<object> DownloadDocumentsFromCloud(DocumentDownloadParameters documentDownloadParameters)
        {
            // The route answers the documents, each as a download route answers one; they are written into the chosen folder.
            var answer = await this.PostAsJSon<List<JObject>, DocumentDownloadParameters>("api/v1/DocumentAPI/DownloadDocumentsFromCloud", documentDownloadParameters, CancellationToken.None);
            // Collects one entry per answered document, in answer order; an entry is null when
            // that document had no bytes.
            var paths = new List<string>();
            // A null answer is treated as empty, so the method then returns an empty list, not
            // null.
            foreach (var document in answer ?? new List<JObject>())
            {
                // Documents are written one after another into SelectedPath, or the downloads
                // folder if that is blank, with no progress indicator. They stay unopened unless
                // the caller's QueueRequest exists and sets HideDownloadedDocumentOnUI to false.
                paths.Add(await Write(document, null, new CustomQueueRequest { FolderPath = documentDownloadParameters.SelectedPath, HideDownloadedDocumentOnUI = documentDownloadParameters.QueueRequest?.HideDownloadedDocumentOnUI ?? true }));
            }

            // The list is returned as object; the post used CancellationToken.None, so this call
            // can't be cancelled.
            return paths;
        }

        public Task<string> DownloadMOCCloudDocument(string ettId, string datId, DocumentCategory documentCategory, ProgressIndicator progressIndicator, CancellationToken cancellationToken, CustomQueueRequest request)
        {
            // The caller's queue request is passed through as it is. When it is null, Download
            // hides the file; otherwise its FolderPath, FilePath and HideDownloadedDocumentOnUI
            // decide where the file goes and whether it opens.
            return this.Download(string.Format("api/v1/DocumentAPI/DownloadMOCCloudDocument?ettId={0}&datId={1}&documentCategory={2}", QueryString.Value(ettId), QueryString.Value(datId), QueryString.Value(documentCategory)), null, progressIndicator, request, cancellationToken);
        }

        public Task<CloudFile> GetCloudDocumentData(CloudDocumentDownloadRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CloudFile, CloudDocumentDownloadRequest>("api/v1/DocumentAPI/GetCloudDocumentData", request, cancellationToken);
        }

        public Task<string> GetCloudDocumentDownloadedPath(CloudDocumentDownloadRequest downloadRequest, ProgressIndicator progressIndicator, CustomQueueRequest customQueue, CancellationToken cancellationToken)
        {
            // Here the request is the post body instead of query values, and the caller's queue
            // request decides the path and whether the file opens.
            return this.Download("api/v1/DocumentAPI/GetCloudDocumentDownloadedPath", downloadRequest, progressIndicator, customQueue, cancellationToken);
        }

        public Task<string> GetCloudEntityDocument(CloudDocumentDownloadRequest request, ProgressIndicator progress, CancellationToken cancellationToken)
        {
            // Posts the request as the body with no queue request, so the file goes hidden to the
            // downloads folder.
            return this.Download("api/v1/DocumentAPI/GetCloudEntityDocument", request, progress, null, cancellationToken);
        }

        public Task<BitmapSource> GetCloudImageEntityDocument(CloudDocumentDownloadRequest request, CancellationToken cancellationToken)
        {
            // The answer is read straight into a BitmapSource by PostAsJSon; no file is written.
            return this.PostAsJSon<BitmapSource, CloudDocumentDownloadRequest>("api/v1/DocumentAPI/GetCloudImageEntityDocument", request, cancellationToken);
        }

        public Task<string> GetCompanyDocument(string ettId, string value, ProgressIndicator progress, CancellationToken cancellationToken)
        {
            return this.Download(string.Format("api/v1/DocumentAPI/GetCompanyDocument?ettId={0}&value={1}", QueryString.Value(ettId), QueryString.Value(value)), null, progress, null, cancellationToken);
        }

        public Task<string> GetDefectWorkOrderDocument(string value, string dwdId, ProgressIndicator progress, CancellationToken cancellationToken)
        {
            return this.Download(string.Format("api/v1/DocumentAPI/GetDefectWorkOrderDocument?value={0}&dwdId={1}", QueryString.Value(value), QueryString.Value(dwdId)), null, progress, null, cancellationToken);
        }

        public Task<ImageSource> GetRenteviaEquipmentImage(string renteViaEquipmentDetailID, CancellationToken cancellationToken)
        {
            return this.Get<ImageSource>("api/v1/DocumentAPI/GetRenteviaEquipmentImage?renteViaEquipmentDetailID={0}", cancellationToken, QueryString.Value(renteViaEquipmentDetailID));
        }

        public Task<ImageSource> GetSparePartImage(object vivId, CancellationToken cancellationToken)
        {
            return this.Get<ImageSource>("api/v1/DocumentAPI/GetSparePartImage?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<string> GetTechnicalDocument(object documentIdentifier, ProgressIndicator progress, CancellationToken cancellationToken)
        {
            // documentIdentifier is typed object and fills the only query placeholder; the file is
            // written hidden, like the other downloads without a queue request.
            return this.Download(string.Format("api/v1/DocumentAPI/GetTechnicalDocument?documentIdentifier={0}", QueryString.Value(documentIdentifier)), null, progress, null, cancellationToken);
        }

        public async Task<string> ProcessDocumentDownload(ShipSureDocumentDownloadResponse response, ProgressIndicator progressIndicator, CustomQueueRequest request)
        {
            // The file goes where the caller names it, else under the document's name into the folder it names, else the downloads folder.
            var folder = !string.IsNullOrWhiteSpace(request?.FolderPath) ? request.FolderPath : Directories.GetWindowsDefaultDownloadsDirectory();
            // FilePath wins outright. Otherwise the document's Identifier is joined to the folder,
            // so FolderPath "C:\Docs" and Identifier "a.pdf" give "C:\Docs\a.pdf". A null
            // Identifier makes Path.Combine throw.
            var path = !string.IsNullOrWhiteSpace(request?.FilePath) ? request.FilePath : Path.Combine(folder, response.Identifier);
            // Creates any missing folders on the way so File.Create can't fail for want of them;
            // an existing folder is left as it is.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var file = File.Create(path))
            {
                // Copies from the stream's current position; the stream is left open and stays the
                // caller's to dispose.
                await response.ByteStream.CopyToAsync(file);
            }

            // The indicator completes only once the file is closed, so a failed write leaves it
            // running.
            progressIndicator?.Complete();
            // A null request counts as not hiding, so the file is opened.
            if (request == null || !request.HideDownloadedDocumentOnUI)
            {
                Process.Start(path);
            }

            // The written path is returned whether or not the file was opened.
            return path;
        }

        public async Task<bool> UploadCompanyMaintainerLogo(string companyId, string logoFilePath, object value, ProgressIndicator progressBar, CancellationToken cancellationToken)
        {
            // File.ReadAllBytes loads the whole logo into memory before anything is sent, so a
            // missing file throws before any request is made.
            var uploaded = await this.PostAsJSon<bool, byte[]>(string.Format("api/v1/DocumentAPI/UploadCompanyMaintainerLogo?companyId={0}&value={1}", QueryString.Value(companyId), QueryString.Value(value)), File.ReadAllBytes(logoFilePath), cancellationToken);
            // Reached only when the post returns; if the post throws, the progress bar is never
            // completed.
            progressBar?.Complete();
            return uploaded;
        }

        public Task<bool> UploadQrCodes(List<QrCodeUploadRequest> qrCodes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<QrCodeUploadRequest>>("api/v1/DocumentAPI/UploadQrCodes", qrCodes, cancellationToken);
        }

        public async Task<bool> UploadRenteviaEquipmentImage(object rENTEVIAEquipmentDetailID, object filePath, object value, ProgressIndicator progressBar, CancellationToken cancellationToken)
        {
            // filePath must hold a string, because the cast throws for any other type; the file is
            // read whole before posting.
            var uploaded = await this.PostAsJSon<bool, byte[]>(string.Format("api/v1/DocumentAPI/UploadRenteviaEquipmentImage?rENTEVIAEquipmentDetailID={0}&value={1}", QueryString.Value(rENTEVIAEquipmentDetailID), QueryString.Value(value)), File.ReadAllBytes((string)filePath), cancellationToken);
            progressBar?.Complete();
            return uploaded;
        }

        public async Task<ShipsureReportUploadResponse> UploadReportFile(string reportId, string filePath, ProgressIndicator progressIndicator, CancellationToken cancellationToken)
        {
            // Only the file-name part of filePath is sent, so "C:\Reports\x.rpt" gives fileName
            // "x.rpt"; the bytes go in the body.
            var response = await this.PostAsJSon<ShipsureReportUploadResponse, byte[]>(string.Format("api/v1/DocumentAPI/UploadReportFile?reportId={0}&fileName={1}", QueryString.Value(reportId), QueryString.Value(Path.GetFileName(filePath))), File.ReadAllBytes(filePath), cancellationToken);
            progressIndicator?.Complete();
            return response;
        }

        /// <summary>
        /// Posts <paramref name="body"/> to a download route and writes the document it answers as
        /// <see cref="ProcessDocumentDownload"/> does; without a queue request the file isn't opened (the caller opens it).
        /// </summary>
        private async Task<string> Download(string targetUri, object body, ProgressIndicator progress, CustomQueueRequest request, CancellationToken cancellationToken)
        {
            // The post is awaited before Write starts. A null queue request becomes one that hides
            // the file and, having no FolderPath, sends it to the downloads folder.
            return await Write(await this.PostAsJSon<JObject, object>(targetUri, body, cancellationToken), progress, request ?? new CustomQueueRequest { HideDownloadedDocumentOnUI = true });
        }

        /// <summary>
        /// Writes a document a route answered (null when it has no bytes) as <see cref="ProcessDocumentDownload"/> does.
        /// </summary>
        private async Task<string> Write(JObject answer, ProgressIndicator progress, CustomQueueRequest request)
        {
            // ToObject<byte[]> decodes the Base64 text; a null answer, a missing ByteStream or a
            // JSON null all leave bytes null.
            var bytes = answer?["ByteStream"]?.ToObject<byte[]>();
            if (bytes == null)
            {
                // Returns before any file or progress work, so the progress indicator is not
                // completed.
                return null;
            }

            // A missing Identifier or Mimetypestring casts to null. The MemoryStream wraps the
            // decoded array at position 0, so the whole document is copied.
            var response = new ShipSureDocumentDownloadResponse { Identifier = (string)answer["Identifier"], Mimetypestring = (string)answer["Mimetypestring"], ByteStream = new MemoryStream(bytes) };
            return await ProcessDocumentDownload(response, progress, request);
        }
    }
}
