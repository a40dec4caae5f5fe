/*
 * Converts, splits, merges, trims and counts pages of PDF and image files on disk with Spire.Pdf
 * and System.Drawing. Each public method runs its work through Task.Run, so the caller's thread is
 * not blocked, and returns the paths it wrote. Output names come from the FilePath extensions:
 * when a target already exists, a "(n)" counter is inserted, and multi-page outputs then add a
 * page number. GetConvertedFileAsync picks copy, PDF-to-image or image-to-image by the source
 * extension and the requested type, and writes its results to the Windows default Downloads
 * folder. GetDefaultFolderPath gives the preferred storage folder and falls back to a local one.
 */
using Spire.Pdf.Graphics;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using Color = System.Drawing.Color;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Helper
{
    public static class FileProcessingHelper
    {
        /// <summary>
        /// Resolved through the service locator on each access. Only GetMergePdfFileAsync uses it,
        /// to get a logger for the folder check.
        /// </summary>
        private static Common.Services.IViewModelService VMService => CommonServiceLocator.ServiceLocator.Current.GetInstance<Common.Services.IViewModelService>();
        private static string _directory;

        private static string RemoveTrailing(string value, string suffix)
        {
            // Ordinal, and only at the end. Example: RemoveTrailing("doc(1)_01", "_01") gives
            // "doc(1)". Null passes through unchanged.
            return value != null && value.EndsWith(suffix, StringComparison.Ordinal) ? value.Substring(0, value.Length - suffix.Length) : value;
        }

        /// <summary>
        /// Renders every page of a PDF to one image each. If the path, file, folder name or folder
        /// is missing or blank, it returns an empty list.
        /// </summary>
        private static List<string> GetConvertedImagesFromPdfFileInternal(string pdfFilePath, string saveFolderPath, bool isSaveAsJpeg)
        {
            //http://www.e-iceblue.com/KnowledgeBase/Spire.PDF/Topic/Convert-PDF-to-Image.html
            List<string> result = new List<string>();
            if (!string.IsNullOrWhiteSpace(pdfFilePath) && System.IO.File.Exists(pdfFilePath) && !string.IsNullOrWhiteSpace(saveFolderPath) && System.IO.Directory.Exists(saveFolderPath))
            {
                Spire.Pdf.PdfDocument document = new Spire.Pdf.PdfDocument(pdfFilePath);
                string imageFormat = isSaveAsJpeg ? "{0}_{1}.jpeg" : "{0}_{1}.png";
                string imageExtension = isSaveAsJpeg ? ".jpeg" : ".png";
                string prefix = "_" + "01";
                string primaryfileName = pdfFilePath.AsFilePath().GetFileNameWithoutExtension() + prefix + imageExtension;
                string savepathForPrimaryCheck = Path.Combine(saveFolderPath, primaryfileName);
                // Naming trace for "Manual.pdf" as PNG: if "Manual_01.png" is free, the base is
                // "Manual" and the pages become Manual_01.png, Manual_02.png and so on. If it is
                // taken, the base becomes "Manual(1)". Only the first page's name is checked for a
                // clash.
                string availablePathWithoutExtension = RemoveTrailing(savepathForPrimaryCheck.AsFilePath().GetAvailableFilePath(prefix).GetFileNameWithoutExtension(), prefix);
                for (int i = 0; i < document.Pages.Count; i++)
                {
                    // Spire pages are indexed from zero. The file names use i + 1.
                    Image bmp = document.SaveAsImage(i);
                    // The "0#" format pads to two digits: page 1 gives "01", page 12 gives "12",
                    // page 100 gives "100".
                    string path = Path.Combine(saveFolderPath, string.Format(imageFormat, availablePathWithoutExtension, (i + 1).ToString("0#")));
                    try
                    {
                        // Page files beyond the first may already exist, so each one is removed
                        // before saving. A failed delete is ignored.
                        File.Delete(path);
                    } catch { }
                    ImageFormat format = isSaveAsJpeg ? ImageFormat.Jpeg : ImageFormat.Png;
                    bmp.Save(path, format);
                    // Each page image is released before the next page is rendered.
                    bmp.Dispose();
                    result.Add(path);
                }
            }
            return result;
        }

        private static async Task<List<string>> GetConvertedImagesFromPdfFileInternalAsync(string pdfFilePath, string saveFolderPath, bool isSaveAsJpeg)
        {
            return await Task.Run(() => { return GetConvertedImagesFromPdfFileInternal(pdfFilePath, saveFolderPath, isSaveAsJpeg); });
        }


        public static async Task<List<string>> GetConvertedImagesFromPdfFileAsync(string pdfFilePath, string saveFolderPath)
        {
            // This overload always writes PNG.
            return await GetConvertedImagesFromPdfFileInternalAsync(pdfFilePath, saveFolderPath, false);
        }

        public static async Task<List<string>> GetConvertedImagesFromPdfFileAsync(string pdfFilePath, string saveFolderPath, bool isSaveAsJpeg)
        {
            return await GetConvertedImagesFromPdfFileInternalAsync(pdfFilePath, saveFolderPath, isSaveAsJpeg);
        }

        /// <summary>
        /// Chooses the conversion from the source extension and convertedType. Same type means a
        /// copy. PDF to an image type renders every page. Image to another image type converts one
        /// file. Any other pair, or an unknown source extension, returns an empty list. Only Jpeg
        /// gives JPEG output: BMP or PNG targets are written as PNG.
        /// </summary>
        public static async Task<List<string>> GetConvertedFileAsync(string filePath, DocumentFileType convertedType)
        {
            return await Task.Run(() =>
            {
                List<string> convertedFiles = new List<string>();
                if (!string.IsNullOrWhiteSpace(filePath) && File.Exists(filePath))
                {
                    var originalFileType = filePath.AsFilePath().GetFileExtension().GetFileTypeEnum();
                    if (originalFileType.HasValue)
                    {
                        if (convertedType == originalFileType.Value) //same file type
                        {
                            // Returns a single copy in Downloads, renamed with "(n)" if needed.
                            convertedFiles.Add(CopySelectedDocumentToDownloadDir(filePath));
                        }
                        else if (convertedType != originalFileType.Value && originalFileType.Value.IsPdf() && convertedType.IsImage()) //pdf2img
                        {
                            string saveFolder = EvraTo.Framework.Common.Services.Default.Directories.GetWindowsDefaultDownloadsDirectory();
                            // If the Downloads folder does not exist, the internal method returns
                            // an empty list and nothing is added.
                            var convertedFilesResult = GetConvertedImagesFromPdfFileInternal(filePath, saveFolder, convertedType == DocumentFileType.Jpeg);
                            // All or nothing: the pages are returned only if every reported file
                            // exists.
                            if (convertedFilesResult != null && convertedFilesResult.Any() && convertedFilesResult.All(file => !string.IsNullOrWhiteSpace(file) && File.Exists(file)))
                            {
                                convertedFiles.AddRange(convertedFilesResult);
                            }
                        }
                        else if (convertedType != originalFileType.Value && originalFileType.Value.IsImage() && convertedType.IsImage()) //img2img
                        {
                            string file = GetConvertedImageFile(filePath, convertedType == DocumentFileType.Jpeg);
                            if (!string.IsNullOrWhiteSpace(file) && File.Exists(file))
                            {
                                convertedFiles.Add(file);
                            }
                        }
                    }
                }
                return convertedFiles;
            });
        }

        /// <summary>
        /// Writes a converted copy of an image into Downloads under the source name with ".jpeg" or
        /// ".png". Example: "photo.bmp" becomes "photo.png", or "photo(1).png" if that is taken. It
        /// returns null if the source is missing.
        /// </summary>
        private static string GetConvertedImageFile(string filePath, bool isSaveAsJpeg)
        {
            string savepath = null;
            if (!string.IsNullOrWhiteSpace(filePath) && File.Exists(filePath))
            {
                var imageExtension = isSaveAsJpeg ? ".jpeg" : ".png";
                FilePath savepathForPrimaryCheck = Path.Combine(EvraTo.Framework.Common.Services.Default.Directories.GetWindowsDefaultDownloadsDirectory(), filePath.AsFilePath().GetFileNameWithoutExtension() + imageExtension);
                savepath = savepathForPrimaryCheck.GetAvailableFilePath();
                if (!string.IsNullOrWhiteSpace(savepath))
                {
                    var format = isSaveAsJpeg ? ImageFormat.Jpeg : ImageFormat.Png;
                    // Image.FromFile keeps the source file locked while the image is alive.
                    // Working on a clone lets the original be disposed before saving.
                    Image originalBmp = Image.FromFile(filePath);
                    Image bmp = (Image)originalBmp.Clone();
                    originalBmp.Dispose();
                    bmp.Save(savepath, format);
                    bmp.Dispose();
                }
            }
            return savepath;
        }

        private static string CopySelectedDocumentToDownloadDir(string filePath)
        {
            string savepath = null;
            if (!string.IsNullOrWhiteSpace(filePath) && File.Exists(filePath))
            {
                // The full file name is kept, extension included, and GetAvailableFilePath makes
                // it unique. File.Copy therefore targets a name that did not exist when it was
                // checked.
                savepath = Path.Combine(EvraTo.Framework.Common.Services.Default.Directories.GetWindowsDefaultDownloadsDirectory(), filePath.AsFilePath().GetFileName());
                savepath = savepath.AsFilePath().GetAvailableFilePath();
                if (!string.IsNullOrWhiteSpace(savepath))
                {
                    File.Copy(filePath, savepath);
                }
            }
            return savepath;
        }

        /// <summary>
        /// Returns 0 for a blank or missing path, the same value a PDF with no pages would give.
        /// </summary>
        public static async Task<int> GetPdfPagesCountAsync(string pdfFilePath)
        {
            return await Task.Run(() =>
            {
                int count = 0;
                if (!string.IsNullOrWhiteSpace(pdfFilePath) && File.Exists(pdfFilePath))
                {
                    Spire.Pdf.PdfDocument document = new Spire.Pdf.PdfDocument();
                    document.LoadFromFile(pdfFilePath);
                    count = document.Pages.Count;
                    document.Close();
                }
                return count;
            });
        }


        /// <summary>
        /// Splits a PDF into one file per page and returns the page paths. Invalid input gives an
        /// empty list.
        /// </summary>
        public static async Task<List<string>> GetSplitPdfFilesAsync(string pdfFilePath, string saveFolderPath)
        {
            return await Task.Run(() =>
            {
                List<string> result = new List<string>();
                if (!string.IsNullOrWhiteSpace(pdfFilePath) && File.Exists(pdfFilePath) && !string.IsNullOrWhiteSpace(saveFolderPath) && System.IO.Directory.Exists(saveFolderPath))
                {
                    Spire.Pdf.PdfDocument document = new Spire.Pdf.PdfDocument(pdfFilePath);

                    string pdfExtension = ".pdf";
                    string postfixOriginal = "_1"; // Make sure, primafilepath always start from 1 ( it's mandatory since the original file name must also be available ).
                    string primaryfileName = pdfFilePath.AsFilePath().GetFileNameWithoutExtension() + postfixOriginal + pdfExtension;
                    string savepathForPrimaryCheck = Path.Combine(saveFolderPath, primaryfileName);
                    // Naming trace for "Report.pdf": if "Report_1.pdf" is free, the pattern is
                    // "Report_{0}.pdf", giving Report_1.pdf, Report_2.pdf and so on, with no zero
                    // padding. If it is taken, the pattern is "Report(1)_{0}.pdf".
                    string availablePathWithoutExtension = RemoveTrailing(savepathForPrimaryCheck.AsFilePath().GetAvailableFilePath(postfixOriginal).GetFileNameWithoutExtension(), postfixOriginal);
                    savepathForPrimaryCheck = Path.Combine(saveFolderPath, availablePathWithoutExtension);
                    string savePathFormat = savepathForPrimaryCheck + "_{0}.pdf";

                    for (int i = 1; i <= document.Pages.Count; i++)
                    {
                        // The list is built in advance from the same pattern and the same
                        // numbering from 1 that document.Split receives. The returned paths
                        // therefore have to match what Split writes.
                        savepathForPrimaryCheck = string.Format(savePathFormat, i);
                        if (!string.IsNullOrWhiteSpace(savepathForPrimaryCheck) && System.IO.File.Exists(savepathForPrimaryCheck))
                        {
                            try
                            {
                                // Page files left from an earlier split are removed first. A
                                // failed delete is ignored.
                                System.IO.File.Delete(savepathForPrimaryCheck);
                            } catch { }
                        }
                        result.Add(savepathForPrimaryCheck);
                    }

                    document.Split(savePathFormat, 1);
                    document.Close();
                }
                return result;
            });
        }

        /// <summary>
        /// Performs a proper merging of PDFs.
        /// <para/>
        /// Uses Spire.PDF - more info on the code can be found here: https://www.e-iceblue.com/Knowledgebase/Spire.PDF/Csharp/Merge_and_Split_PDF/how-to-merge-multiple-pdf-into-one-pdf-in-csharp-and-vbnet.html
        /// </summary>
        public static async Task<string> GetMergePdfFileAsync(List<string> pdfFilesPath, string saveFilePath)
        {
            return await Task.Run(() =>
            {
                // If any input file is missing or the list is empty, nothing is written, but
                // saveFilePath is still returned as given.
                if (pdfFilesPath != null && pdfFilesPath.Any() && pdfFilesPath.All(file => System.IO.File.Exists(file)) && !string.IsNullOrWhiteSpace(saveFilePath))
                {
                    var dir = saveFilePath.AsFilePath().GetFolderPath();
                    // Null is returned only when the target folder cannot be created or confirmed.
                    if (EvraTo.Framework.Common.Services.Default.Directories.EnsureDirectoryExists(dir, VMService.LoggerService))
                    {
                        var doc = Spire.Pdf.PdfDocument.MergeFiles(pdfFilesPath.ToArray());
                        doc.Save(saveFilePath, Spire.Pdf.FileFormat.PDF);
                        doc.Close();
                    }
                    else
                    {
                        saveFilePath = null;
                    }
                }
                return saveFilePath;
            });
        }

        /// <summary>
        /// Places an image on a single PDF page next to the image, with the same name and a unique
        /// "(n)" if needed. It returns null if the image file is missing.
        /// </summary>
        public static async Task<string> GetPdfFileFromImageAsync(string imageFilePath)
        {
            if (string.IsNullOrWhiteSpace(imageFilePath) || !File.Exists(imageFilePath))
            {
                return await Task.FromResult<string>(null);
            }
            return await Task.Run(() =>
                {
                    string pdfFilePath = Path.Combine(imageFilePath.AsFilePath().GetFolderPath(), imageFilePath.AsFilePath().GetFileNameWithoutExtension() + DocumentFileType.PDf.GetCachedKey()).AsFilePath().GetAvailableFilePath();
                    if (!string.IsNullOrWhiteSpace(pdfFilePath) && File.Exists(pdfFilePath))
                    {
                        try
                        {
                            File.Delete(pdfFilePath);
                        } catch { }
                    }

                    Spire.Pdf.PdfDocument document = new Spire.Pdf.PdfDocument();
                    Spire.Pdf.PdfSection page = document.Sections.Add();
                    PdfMargins margin = new PdfMargins(0);
                    // Zero margins on both the section and the page let the image start at the
                    // page corner and use the whole client area.
                    page.PageSettings.Margins = margin;    // Force to set page margin to 0
                    Spire.Pdf.PdfPageBase section = document.Pages.Add();
                    section.Section.PageSettings.Margins = margin; // Force to set page margin to 0

                    PdfImage image = PdfImage.FromFile(imageFilePath);

                    //How we resize image to fit page.
                    float xRatio = image.PhysicalDimension.Width / section.Canvas.ClientSize.Width;
                    float yRatio = image.PhysicalDimension.Height / section.Canvas.ClientSize.Height;
                    // The larger ratio makes the image fit inside the page with its aspect kept.
                    // Example on a 600×800 area: a 1200×800 image gives ratios 2 and 1, so it is
                    // drawn at 600×400. A 300×200 image gives 0.5, so it is scaled up to 600×400.
                    float ratio = Math.Max(xRatio, yRatio);

                    //Image new size
                    float newWidth = image.PhysicalDimension.Width / ratio;
                    float newHeight = image.PhysicalDimension.Height / ratio;
                    // The image is drawn at the top-left corner, not centred.
                    section.Canvas.DrawImage(image, 0, 0, newWidth, newHeight);
                    document.SaveToFile(pdfFilePath);
                    document.Close();
                    return pdfFilePath;
                });
        }

        /// <summary>
        /// Writes a copy of a PDF without the pages whose one-based numbers are listed. The
        /// remaining pages keep their order. Example: 5 pages with pageNumbers [2, 4] gives pages
        /// 1, 3 and 5. Numbers outside the page range are ignored, and an empty list keeps every
        /// page.
        /// </summary>
        public static async Task<string> GetRemovePagesPDFFileAsync(List<int> pageNumbers, string targePdfFilePath, string saveFilePath)
        {
            return await Task.Run(() =>
            {
                // File.Exists returns false for a null path. When this guard fails, no file is
                // written, but saveFilePath is still returned.
                if (pageNumbers != null && File.Exists(targePdfFilePath) && !string.IsNullOrWhiteSpace(saveFilePath))
                {
                    if (!System.IO.Directory.Exists(saveFilePath.AsFilePath().GetFolderPath()))
                    {
                        System.IO.Directory.CreateDirectory(saveFilePath.AsFilePath().GetFolderPath());
                    }

                    Spire.Pdf.PdfDocument outputPdfDoc = new Spire.Pdf.PdfDocument();
                    Spire.Pdf.PdfDocument inputPdfDoc = new Spire.Pdf.PdfDocument();
                    inputPdfDoc.LoadFromFile(targePdfFilePath);

                    // Pages to keep are gathered first and then inserted in order, so the order of
                    // numbers in pageNumbers does not matter.
                    var missingPages = new List<Spire.Pdf.PdfPageBase>();
                    if (inputPdfDoc != null && inputPdfDoc.Pages != null)
                    {
                        for (int i = 1; i <= inputPdfDoc.Pages.Count; i++)
                        {
                            if (!pageNumbers.Contains(i))
                            {
                                missingPages.Add(inputPdfDoc.Pages[i - 1]);
                            }
                        }

                        foreach (var page in missingPages)
                        {
                            //insert the page at the end of the document
                            outputPdfDoc.InsertPage(inputPdfDoc, page);
                        }
                    }

                    //save file
                    if (!string.IsNullOrWhiteSpace(saveFilePath) && File.Exists(saveFilePath))
                    {
                        try
                        {
                            // An existing target is removed before saving. A failed delete is
                            // ignored.
                            File.Delete(saveFilePath);
                        } catch { }
                    }
                    outputPdfDoc.SaveToFile(saveFilePath);
                    inputPdfDoc.Close();
                    outputPdfDoc.Close();
                }
                return saveFilePath;
            });
        }

        /// <summary>
        /// Prefers Downloads\SubFolderName, then falls back to the local directory under
        /// ShipsureFolderName\SubFolderName. It returns null when neither folder can be created or
        /// confirmed.
        /// </summary>
        public static string GetDefaultFolderPath(DocStoreConfig config, ILoggerService loggerService)
        {
            string downLoadFolderPath = Path.Combine(Directories.GetWindowsDefaultDownloadsDirectory(), config.SubFolderName);
            string defaultDir = Path.Combine(Directories.GetLocalDirectory(), config.ShipsureFolderName, config.SubFolderName);
            return Directories.EnsureDirectoryExists(downLoadFolderPath, loggerService) ? downLoadFolderPath : Directories.EnsureDirectoryExists(defaultDir, loggerService) ? defaultDir : null;
        }

    }
}
