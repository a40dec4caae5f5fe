/*
 * Downloads expense images by id from cloud storage into a temp folder, turns each into a PDF,
 * merges them into one named PDF and passes it to the document service, then opens it and shows an
 * alert. DownloadAttachmentsInBackgroud picks one of three paths: one merge when all entries share
 * a crew id, one merge per crew id when merging across crews, or one PDF per entry otherwise. Each
 * path calls GetPdfFile, which runs GetImagePathList (parallel downloads through
 * GetExpenseImageFilePath) and then GetPDFFilePath. Afterwards the temp folder's files are deleted
 * in the background.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Threading;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.CrewMaintenance.ViewModel.Helper;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data
{
  public class DownloadAttachmentsManager
  {
    private static IViewModelService _vmService;
    private static DownloadAttachmentsManager _instance;
    private static IViewModelService VMService
    {
      // Resolved from the service locator on first use and kept in the static field afterwards.
      get => _vmService ?? (_vmService = ServiceLocator.Current.GetInstance<IViewModelService>());
    }

    /// <summary>
    ///  Static DownloadAttachmentsManager Object
    /// </summary>
    public static DownloadAttachmentsManager Instance
    {
      // Created on first access; OnAppExit resets the field to null.
      get => _instance ?? (_instance = new DownloadAttachmentsManager());
    }

    /// <summary>
    /// Static Constructor for initialization of class.
    /// </summary>
    static DownloadAttachmentsManager()
    {
      _instance = null;
      // The Exit subscription is marshalled to the UI thread through the dispatcher helper.
      DispatcherHelper.CheckBeginInvokeOnUI(() =>
      {
        System.Windows.Application.Current.Exit += OnAppExit;
      });
    }

    private DownloadAttachmentsManager()
    {
    }

    /// <summary>
    /// Runs fire-and-forget: the caller gets no task to await, so completion is reported only
    /// through the alerts shown in GetPDFFilePath.
    /// </summary>
    public async void DownloadAttachmentsInBackgroud(bool isMergeFile, List<ExpenseExportAndMergeDetails> imageDetailsList)
    {
      var imageDetails = imageDetailsList.GetClone();
      // A new GUID subfolder per call keeps files from separate calls apart under
      // Temp/CrewExpense.
      var folderPath = Path.Combine(Directories.GetLocalDirectory(), "Temp", "CrewExpense", Guid.NewGuid().ToString());
      // True only for a non-empty list with exactly one distinct CrwId: entries for crews A,A give
      // true; A,B or an empty list give false.
      var isDistinctCrewsSelectd = ((imageDetails != null) && imageDetails.Any()) && imageDetails.Select(x => x.CrwId).Distinct().Count() == 1;
      if(isMergeFile & isDistinctCrewsSelectd)
      {
        // All image ids are flattened into one list so a single merged PDF results; the name parts
        // come from the first entry because fileDetails is null.
        var imgIds = imageDetails.SelectMany(detail => detail.ImageIds).ToList();
       
        try
        {
          await GetPdfFile(folderPath, imgIds, isDistinctCrewsSelectd, isMergeFile, null, imageDetails);
        }
        catch (OperationCanceledException) { }
        finally { }
      }
      else if (isMergeFile && !isDistinctCrewsSelectd)
      {
        // Collects each crew's ids across entries, e.g. (A,[1,2]), (B,[3]), (A,[4]) becomes
        // A:[1,2,4] and B:[3].
        var groupedByCrwId = imageDetails
           .GroupBy(contract => contract.CrwId)
           .ToDictionary(group => group.Key, group => group.SelectMany(contract => contract.ImageIds).ToList());
        
        if(groupedByCrwId != null && groupedByCrwId.Any())
        {
          try
          {
            foreach (var crew in groupedByCrwId)
            {
              // The crew's first entry supplies the file-name parts; a blank key yields null, and
              // GetPDFFilePath then uses the first entry of the whole list.
              var downloadFileDetails = imageDetails.Where(x => !string.IsNullOrWhiteSpace(crew.Key) && x.CrwId == crew.Key).FirstOrDefault();
              await GetPdfFile(folderPath, crew.Value, isDistinctCrewsSelectd, isMergeFile, downloadFileDetails, imageDetails);
            }
          }
          catch (OperationCanceledException) { }
          finally { }
        }
      }
      else
      {
        try
        {
          foreach (var item in imageDetails)
          {
            await GetPdfFile(folderPath, item.ImageIds, isDistinctCrewsSelectd, isMergeFile, item);
          }
        }
        catch (OperationCanceledException) { }
        finally { }
      }

      // Reached after every branch, including when a cancellation was caught.
      CleanUpTempFiles(folderPath);
    }

    private async Task GetPdfFile(string folderPath, List<int> imageIds, bool isDistinctCrewsSelectd, bool isMergeFile, ExpenseExportAndMergeDetails fileDetails = null, List<ExpenseExportAndMergeDetails> imageDetails = null)
    {
      var attachmentPathList = await GetImagePathList(folderPath, imageIds);

      // The count put into the file name is imageIds.Count, the number of ids passed in, even if
      // some were zero or failed to download.
      await GetPDFFilePath(folderPath, imageIds.Count, fileDetails, imageDetails, attachmentPathList, isDistinctCrewsSelectd, isMergeFile);
    }

    /// <summary>
    /// To download image
    /// </summary>
    private async Task<string> GetExpenseImageFilePath(int imageId, string folderPath)
    {
      string path = null;
      CrewExpenseDocumentDownloadResponse thumbnailImage = null;
      try
      {
        // No token is supplied from here, but a cancellation raised by the service is caught and
        // leaves the path null.
        thumbnailImage = await VMService.DataService.CrewExpensesService.DownloadImageFromCloudStorageByExpenseImageId(imageId, System.Threading.CancellationToken.None);
      }
      catch (OperationCanceledException) { }
      
      if (thumbnailImage != null && thumbnailImage.ByteStream != null)
      {
        // Rewinds the stream so the document service reads the image from its first byte.
        thumbnailImage.ByteStream.Seek(0, SeekOrigin.Begin);
        var response = new ShipSureDocumentDownloadResponse()
        {
          ByteStream = thumbnailImage.ByteStream,
          Identifier = thumbnailImage.FileName
        };

        string filePath = null;
        // The server-supplied name is reduced to its last segment and then checked to resolve
        // inside the temp folder before anything is written.
        var localFileName = Path.GetFileName(thumbnailImage.FileName);
        if (IsFileInsideFolder(folderPath, localFileName) && Directories.EnsureDirectoryExists(folderPath, VMService.LoggerService))
        {
          filePath = Path.Combine(folderPath, localFileName);
          try
          {
            // HideDownloadedDocumentOnUI is true for these intermediate images and false for the
            // merged PDF below.
            path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = true, FilePath = filePath });
          }
          catch (OperationCanceledException) { }
          finally { }
        }
      }
      return path;
    }

    private static bool IsFileInsideFolder(string folderPath, string fileName)
    {
      if (string.IsNullOrWhiteSpace(fileName))
      {
        return false;
      }
      // The base gets exactly one trailing separator so that a sibling folder sharing the prefix,
      // such as ...\abcd next to ...\abc, does not pass the check.
      var baseFolder = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
      var fullPath = Path.GetFullPath(Path.Combine(folderPath, fileName));
      return fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
    }

    private async Task<List<string>> GetImagePathList(string folderPath, List<int> imageIds)
    {
      var taskList = new List<Task<string>>();
      if (imageIds != null && imageIds.Any())
      {
        foreach (var item in imageIds)
        {
          // An id of 0 is skipped and produces no download task.
          if (item != 0)
          {
            taskList.Add(GetExpenseImageFilePath(item, folderPath));
          }
        }
      }
      try
      {
        // WhenAll rethrows on failure; non-cancellation exceptions are swallowed so the results of
        // tasks that did complete can still be read, while a cancellation goes up to the caller's
        // catch.
        if (taskList.Any()) await Task.WhenAll(taskList);
      }
      catch (Exception ex) when (!(ex is OperationCanceledException)) { }

      // Only tasks that did not fault or get cancelled are read, but a task whose download was cancelled, failed or
      // was rejected by the folder check still yields a null path, so nulls can reach the PDF
      // conversion below.
      return taskList.Where(x => !x.IsFaulted && !x.IsCanceled).Select(t => t.Result).ToList();
    }

    private async Task GetPDFFilePath(string folderPath, int imageCount, ExpenseExportAndMergeDetails fileDetails, List<ExpenseExportAndMergeDetails> imageDetails, List<string> attachmentPathList, bool isDistinctCrewsSelectd,bool isMergeFile)
    {
      var pdfFilePathist = new List<string>();

      if (attachmentPathList != null && attachmentPathList.Any())
      {
        foreach(var imagePath in attachmentPathList)
        {
          // Images are converted one after another, in the order of the path list, so the merged
          // PDF keeps that order.
          var pdfFilePath = await FileProcessingHelper.GetPdfFileFromImageAsync(imagePath);
          pdfFilePathist.Add(pdfFilePath);
        }
      }
      // The explicit entry wins; otherwise the first entry of the list is used, and with neither
      // no PDF is produced and no alert is shown.
      var imageDetail = fileDetails ?? (imageDetails != null && imageDetails.Any() ? imageDetails.FirstOrDefault() : null);
      if (pdfFilePathist != null && pdfFilePathist.Any() && imageDetail != null)
      {
 
        var fileCount = imageCount.ToString();
        var components = new List<string>();

        if (!string.IsNullOrWhiteSpace(imageDetail.VesselName)) components.Add(imageDetail.VesselName);
        if (!string.IsNullOrWhiteSpace(imageDetail.CrewLastName)) components.Add(imageDetail.CrewLastName);
        if (!string.IsNullOrWhiteSpace(imageDetail.RankShortCode)) components.Add(imageDetail.RankShortCode);
        if (!string.IsNullOrWhiteSpace(imageDetail.CrewPcn)) components.Add(imageDetail.CrewPcn);
        if (!string.IsNullOrWhiteSpace(fileCount)) components.Add(fileCount);

        // Blank parts are skipped, e.g. vessel V1, last name Ln, rank R1, PCN P9 and 3 images give
        // V1_Ln_R1_P9_3.pdf.
        string fileName = string.Join("_", components) + ".pdf";
        // Characters not allowed in file names, such as a slash in a vessel name, become
        // underscores.
        foreach (var invalidChar in Path.GetInvalidFileNameChars()) fileName = fileName.Replace(invalidChar, '_');
        // The merged file is written into the same temp folder, so the later cleanup covers it
        // too.
        string pdfDownloadFolderPath = Path.Combine(folderPath, fileName);
        var filePath = await FileProcessingHelper.GetMergePdfFileAsync(pdfFilePathist, pdfDownloadFolderPath);
        if (!string.IsNullOrWhiteSpace(filePath))
        {
          var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);

          var response = new ShipSureDocumentDownloadResponse()
          {
            ByteStream = fileStream,
            Identifier = fileName
          };
          var path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });

          if (!string.IsNullOrWhiteSpace(path))
          {
            // Opens the saved file through the shell with its associated application.
            Process.Start(path);
          }

          // The grouped message is shown only for a merge spanning several crews, once per crew
          // file.
          if (!isDistinctCrewsSelectd & isMergeFile)
          {
            VMService.DialogService.AlertOnUI(MessageType.INFORMATION, "Documents downloaded successfully, Documents are grouped by crew.");
          }
          else
          {
            VMService.DialogService.AlertOnUI(MessageType.INFORMATION, "Document downloaded successfully.");
          }
        }
        else
        {
          // Shown when merging returned no path.
          VMService.DialogService.AlertOnUI(MessageType.ERROR, "Failed to download document.");
        }
      }
    }

    /// <summary>
    /// Method to clean the temp folders.
    /// </summary>
    private void CleanUpTempFiles(string folderPath)
    {
      // Runs on the thread pool without being awaited; only files at the folder's top level are
      // removed, the folder remains, and any error such as a missing folder is ignored.
      Task.Run(() =>
      {
        try
        {
          var files = Directory.GetFiles(folderPath);
          foreach (var item in files)
          {
            System.IO.File.Delete(item);
          }
        }
        catch
        {
        }
      });
    }

    /// <summary>
    /// This method is called when application exits
    /// </summary>
    private static void OnAppExit(object sender, ExitEventArgs e)
    {
      // Clearing the field means a later access to Instance would create a new object.
      if (_instance != null)
      {
        _instance = null;
      }
    }
  }
}
