/*
 * Static helpers for a WPF desktop client that keep no state of their own. They cover rate and
 * size formatting, picking an Excel file and importing it into a Telerik workbook, bitmap
 * conversions, loops that gather every page from a paged service, vessel filter-tree nodes gated
 * by control permissions, a per-user registry value, file and folder helpers, and building a
 * document-generation request. The methods are independent except for a few chains:
 * ImportExcelFile calls ValidateOpenFileDialog; both tree-node builders fetch permissions through
 * GetPermissions and make nodes through GetFilterItem; GenerateDocumentOnExternalLocation maps its
 * report through ReportDetailsMapping.
 */
using Microsoft.Win32;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using ControlPermission = EvraTo.DataServices.Shared.Contracts.Common.ControlPermission;
using Colors = System.Windows.Media.Colors;
using Convert = System.Convert;
using Rectangle = System.Drawing.Rectangle;

namespace EvraTo.Framework.Common.Module.Model
{
    /// <summary>
    /// Extension and utility methods used across modules; services are reached through
    /// ServiceLocator.Current, so callers need the locator configured before using the
    /// service-backed methods.
    /// </summary>
    public static class SharedFunctions
    {
        /// <summary>
        /// Returns the currency rate in standard formatt.
        /// </summary>
        /// <returns>The curr rate in standard formatt.</returns>
        /// <param name="rate">Rate.</param>
        public static string GetCurrencyRateInStandardFormat(decimal rate)
        {
            // A negative rate never enters the branch below, so it returns this empty string.
            string currencyRate = string.Empty;
            //if amount is zero or positive
            if (rate >= 0)
            {
                // A rate without a fractional part (e.g. 5) has no '.', so its text is returned as
                // ToString produced it.
                currencyRate = rate.ToString();
                if (currencyRate.Contains("."))
                {
                    string[] rateArray = currencyRate.Split('.');

                    var valueBeforeDecimal = rateArray[0];
                    var valueAfterDecimal = rateArray[1];

                    var rateToSet = new decimal(0);
                    // Below 1 the six digits are all counted after the point; otherwise digits on
                    // both sides of the point are counted together.
                    if (valueBeforeDecimal.Equals("0"))
                    {
                        if (valueAfterDecimal.Length >= 6)
                        {
                            // decimal.Round rounds midpoints to the even digit by default:
                            // 0.1234567 becomes 0.123457, while 0.1234565 becomes 0.123456.
                            rateToSet = decimal.Round(rate, 6);
                            currencyRate = rateToSet.ToString();
                        }
                        else
                        {
                            // Pads with zeros to six fractional digits, e.g. "0.5" gets five zeros
                            // and becomes "0.500000".
                            for (int i = 0; i < (6 - valueAfterDecimal.Length); i++)
                            {
                                currencyRate = currencyRate + "0";
                            }
                        }
                    }
                    else
                    {
                        // With exactly six digits in total (e.g. 123.456) neither branch runs and
                        // the text is kept.
                        if (valueAfterDecimal.Length + valueBeforeDecimal.Length > 6)
                        {
                            if (valueBeforeDecimal.Length >= 6)
                            {
                                // Six or more whole digits leave no room for decimals, e.g.
                                // 1234567.8 rounds to 1234568.
                                rateToSet = decimal.Round(rate);
                            }
                            else
                            {
                                // Keeps as many decimals as the whole part leaves room for, e.g.
                                // 1234.5678 has 4 whole digits, so it rounds to 2 places and gives
                                // 1234.57.
                                rateToSet = decimal.Round(rate, (6 - valueBeforeDecimal.Length));
                            }
                            currencyRate = rateToSet.ToString();
                        }
                        else if (valueAfterDecimal.Length + valueBeforeDecimal.Length < 6)
                        {
                            // Pads the total digit count up to six, e.g. "12.5" has 3 digits and
                            // gets three zeros, giving "12.5000".
                            for (int i = 0; i < (6 - (valueAfterDecimal.Length + valueBeforeDecimal.Length)); i++)
                            {
                                currencyRate = currencyRate + "0";
                            }
                        }
                    }
                }
            }

            return currencyRate;
        }

        /// <summary>
        /// Returns the size of the change from oldRate to newRate as a percentage, ignoring
        /// direction; either rate being zero or negative gives 0.
        /// </summary>
        public static decimal GetVariancePercentage(decimal newRate, decimal oldRate)
        {
            decimal variance = 0.0m;

            if (newRate > 0 && oldRate > 0)
            {
                // Example: new 110 and old 100 give (10 / 100) * 100 = 10; new 90 gives -10, which
                // is flipped to 10 below.
                variance = System.Convert.ToDecimal((newRate - oldRate) / oldRate * 100);
                if (variance < 0)
                {
                    variance *= -1;
                }
            }
            return variance;
        }

        /// <summary>
        /// Validates opens the file dialog.
        /// </summary>
        /// <returns>The open file dialog.</returns>
        public static string ValidateOpenFileDialog()
        {
            // Shows a modal picker for a single .xlsx file; the return value is the chosen path, a
            // validation message, or null, and callers distinguish these by checking for the Excel
            // extension suffix.
            var dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.Title = "Select Excel file to upload";
            dialog.Filter = "Excel Worksheets|*.xlsx;";

            dialog.ShowDialog();
            if (dialog.FileName != null)
            {
                string fileFilterExcelWorksheet = CommonModuleConstants.ExcelFilesExtensions;
                string fileExtensionExcelWorksheet = Path.GetExtension(dialog.FileName);

                //Validation should check the filter is excel sheets. Hence the condition inside if
                if (fileFilterExcelWorksheet.Equals("*" + fileExtensionExcelWorksheet))
                {
                    long length = new System.IO.FileInfo(dialog.FileName).Length;
                    // 10 * 1024 * 1024 = 10,485,760 bytes is the size limit that is checked.
                    if (length > (10 * 1024 * 1024))
                    {
                        return "Maximum excel size allowed is 50 KB";
                    }
                    else if (length == 0)
                    {
                        return "Excel file size has to be greater than zero byte";
                    }
                    else if (System.IO.Path.GetFileName(dialog.FileName).Length > 50)
                    {
                        return "Maximum excel file name length (with file extension) allowed is 30";
                    }
                    else if (!File.Exists(dialog.FileName))
                    {
                        return "Invalid file selected";
                    }
                }
                else
                {
                    return null;
                }
            }

            // Reached when every check passes.
            return dialog.FileName;
        }
        /// <summary>
        /// Returns the parsed workbook, or null with errorsInImport holding the validation message
        /// or exception text; a rejected extension leaves both null.
        /// </summary>
        public static Telerik.Windows.Documents.Spreadsheet.Model.Workbook ImportExcelFile(out string errorsInImport)
        {
            Workbook importedExcelWorkbook = null;
            errorsInImport = null;
            try
            {
                var uploadedExcel = SharedFunctions.ValidateOpenFileDialog();

                // Validation messages do not end with the extension, so this check keeps them from
                // being opened as files; Substring(1) drops the leading character of the constant
                // to get the bare suffix to match.
                if (!string.IsNullOrWhiteSpace(uploadedExcel) && uploadedExcel.EndsWith(CommonModuleConstants.ExcelFilesExtensions.Substring(1)))
                {
                    // The stream is closed once XlsxFormatProvider has read it, so the returned
                    // workbook does not depend on the file staying open.
                    using (var stream = System.IO.File.OpenRead(uploadedExcel))
                    {
                        XlsxFormatProvider provider = new XlsxFormatProvider();
                        importedExcelWorkbook = provider.Import(stream);
                    }
                }
                else
                {
                    errorsInImport = uploadedExcel;
                }
            }
            catch (IOException ex)
            {
                errorsInImport = ex.Message;
            }
            catch (Exception ex)
            {
                errorsInImport = ex.Message;
            }

            return importedExcelWorkbook;
        }

        /// <summary>
        /// Copies a GDI+ bitmap into a WPF BitmapSource; the input bitmap is disposed by the using
        /// block, so the caller must not use it afterwards.
        /// </summary>
        public static BitmapSource ConvertBitmapToBitmapSource(System.Drawing.Bitmap imageBitmap)
        {
            using (imageBitmap)
            {
                // Locking as Format24bppRgb makes GDI+ hand out pixels converted to 24-bit, stored
                // in blue-green-red byte order, which matches PixelFormats.Bgr24 below.
                var bitmapdata = imageBitmap.LockBits(new Rectangle(0, 0, imageBitmap.Width, imageBitmap.Height),
                System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                // The buffer length is stride times height because each row may be padded to
                // stride bytes; Create reads from Scan0 while the bits are still locked.
                var b = System.Windows.Media.Imaging.BitmapSource.Create(
                bitmapdata.Width, bitmapdata.Height, imageBitmap.HorizontalResolution, imageBitmap.VerticalResolution,
                System.Windows.Media.PixelFormats.Bgr24, null, bitmapdata.Scan0, bitmapdata.Stride * bitmapdata.Height, bitmapdata.Stride);

                // Unlocking must happen before the using block disposes the bitmap.
                imageBitmap.UnlockBits(bitmapdata);
                return b;
            }
        }

        /// <summary>
        /// Turns plain text line breaks into HTML: '\n' becomes "&lt;br&gt;" first, then any '\r'
        /// becomes "&amp;nbsp;", so "a\r\nb" ends up as "a&amp;nbsp;&lt;br&gt;b". Null or blank
        /// input is returned unchanged.
        /// </summary>
        public static string GetJobDescriptionInHtmlFormat(this string description)
        {
            if (!string.IsNullOrWhiteSpace(description))
            {
                description = description.Replace("\n", "<br>");
                description = description.Replace("\r", "&nbsp;");
            }
            return description;
        }
        /// <summary>
        /// Writes a bold, centred, 16-point title into a merged block from cell (0,0) to
        /// (mergeEndRowIndex, mergeEndColumnIndex); e.g. (1, 5) merges rows 0–1 across columns 0–5.
        /// The same worksheet is returned so calls can be chained.
        /// </summary>
        public static Worksheet SetReportTitle(Worksheet worksheet, string title, int mergeEndRowIndex, int mergeEndColumnIndex)
        {
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(mergeEndRowIndex, mergeEndColumnIndex)].Merge();
            // Formatting is applied to the top-left cell, which holds the content of the merged
            // region.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(title);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            IFill fill = new PatternFill(PatternType.None, Colors.White, Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fill);
            return worksheet;
        }

        /// <summary>
        /// Converts a size in bytes to the given unit, whose key is its size in bytes; e.g. 1048576
        /// bytes is 1 MB.
        /// </summary>
        /// <param name="sizeInBytes">The size in bytes.</param>
        /// <param name="memoryUnit">The unit to convert to.</param>
        /// <returns>The size in that unit.</returns>
        public static double ConvertFileSizeFromBytes(double sizeInBytes, EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.MemoryUnitInBytes memoryUnit)
        {
            return sizeInBytes / Convert.ToDouble(EnumsHelper.GetKeyValue(memoryUnit));
        }

        /// <summary>
        /// Calculates the vessel age.
        /// </summary>
        /// <returns>The vessel age.</returns>
        /// <param name="vesselBuiltDate">Vessel built date.</param>
        public static int CalculateVesselAge(DateTime? vesselBuiltDate)
        {
            // Whole days since the build date divided by 365.2425, the average Gregorian year,
            // then floored: about 3,852 days gives 10.55, so the age is 10. A null date gives 0;
            // the reference is local DateTime.Now.
            return vesselBuiltDate != null
                ? Convert.ToInt32(Math.Floor(Convert.ToDouble((DateTime.Now - Convert.ToDateTime(vesselBuiltDate)).Days / 365.2425))) : 0;
        }

        /// <summary>
        /// Keeps requesting pages, starting at page 1 with pageRecord items, and concatenates their
        /// results until the page after the one returned exceeds TotalPages; a null func gives an
        /// empty list, and exceptions from func propagate.
        /// </summary>
        public static async Task<List<TResponse>> GetTotalItemsByPagedServiceAsync<TResponse>(int pageRecord,
         Func<PagedRequest, Task<PagedResponse<List<TResponse>>>> func)
        {
            var pagedRequest = new PagedRequest { PageNumber = 1, PageSize = pageRecord };
            List<TResponse> result = new List<TResponse>();
            if (func != null)
            {
                PagedResponse<List<TResponse>> pagedResponse;
                do
                {
                    pagedResponse = await func(pagedRequest);

                    // A null response ends the loop and returns the items gathered from earlier
                    // pages.
                    if (pagedResponse == null) { break; }

                    if (pagedResponse != null && pagedResponse.Result != null && pagedResponse.Result.Any())
                    {
                        result.AddRange(pagedResponse.Result);
                    }

                    // The next page number comes from the response, not from the request, and the
                    // pre-increment also changes the response's own PageNumber. Example: with
                    // TotalPages 3, pages 1, 2 and 3 are requested, then 4 > 3 stops the loop;
                    // TotalPages 0 still costs one call.
                    pagedRequest.PageNumber = ++pagedResponse.PageNumber;
                    // The page size is taken from the server's answer, so later requests follow
                    // any size the server chose.
                    pagedRequest.PageSize = pagedResponse.PageSize;
                    pagedRequest.TotalRecords = pagedResponse.TotalRecords;
                }
                while (pagedRequest.PageNumber <= pagedResponse.TotalPages);
            }

            return result;
        }

        /// <summary>
        /// Same paging loop as GetTotalItemsByPagedServiceAsync, but it reuses the caller's request
        /// object so its filter fields go with every call. The request is modified in place:
        /// PageNumber is reset to 1 here, and on return it holds the number after the last page
        /// fetched.
        /// </summary>
        public static async Task<List<TResponse>> GetTotalItemsFromPagedAPIAsync<TRequest, TResponse>(TRequest pagedRequest,
        Func<TRequest, Task<PagedResponse<List<TResponse>>>> pagedService) where TRequest : BasePagedRequest
        {
            pagedRequest.PageNumber = 1;
            List<TResponse> result = new List<TResponse>();
            if (pagedService != null)
            {
                PagedResponse<List<TResponse>> pagedResponse;
                do
                {
                    pagedResponse = await pagedService(pagedRequest);

                    if (pagedResponse == null) { break; }

                    if (pagedResponse != null && pagedResponse.Result != null && pagedResponse.Result.Any())
                    {
                        result.AddRange(pagedResponse.Result);
                    }

                    pagedRequest.PageNumber = ++pagedResponse.PageNumber;
                    pagedRequest.PageSize = pagedResponse.PageSize;
                    pagedRequest.TotalRecords = pagedResponse.TotalRecords;
                }
                while (pagedRequest.PageNumber <= pagedResponse.TotalPages);
            }

            return result;
        }

        /// <summary>
        /// Pages through a service that reports HasMoreResults instead of a page count; the loop
        /// stops as soon as HasMoreResults is false or null.
        /// </summary>
        public static async Task<List<TResponse>> GetTotalItemsFromPagedNodeJSAPIAsync<TRequest, TResponse>(TRequest pagedRequest,
        Func<TRequest, Task<BaseNodeJsApiPagedResponse<TResponse>>> pagedService) where TRequest : BaseNodeJsApiPagedRequest
        {
            pagedRequest.PageNumber = 1;
            List<TResponse> result = new List<TResponse>();
            if (pagedService != null)
            {
                BaseNodeJsApiPagedResponse<TResponse> pagedResponse;
                do
                {
                    pagedResponse = await pagedService(pagedRequest);

                    if (pagedResponse == null) { break; }

                    if (pagedResponse != null && pagedResponse.Result != null && pagedResponse.Result.Any())
                    {
                        result.AddRange(pagedResponse.Result);
                    }

                    // Advances the caller's request by one page per call; a page number set to
                    // null by the service stays null.
                    pagedRequest.PageNumber = ((pagedRequest.PageNumber != null) ? pagedRequest.PageNumber + 1 : null);
                }
                while (pagedResponse.HasMoreResults == true);
            }

            return result;
        }

        /// <summary>
        /// Chart Numbering Converter.
        /// </summary>
        /// <param name="amount">num.</param>
        public static void CurrencyNumberingConverter(decimal amount, out string currencyFormat, out long numberDevider)
        {
            // The initial values are always overwritten by one of the two branches.
            currencyFormat = "";
            numberDevider = 1;
            // Amounts from 100,000 up are shown in millions, everything below (including
            // negatives) in thousands; e.g. 250,000 gives "M" and divider 1,000,000 (0.25M), while
            // 50,000 gives "K" and 1,000 (50K).
            if (amount >= 100000)
            {
                currencyFormat = "M";
                numberDevider = 1000000;
            }
            else
            {
                currencyFormat = "K";
                numberDevider = 1000;
            }
        }

        /// <summary>
        /// HTML text blank check.
        /// </summary>
        /// <param name="htmlText">HTML text.</param>
        /// <returns></returns>
        public static bool CheckHTMLTextBlank(this string htmlText)
        {
            // Counts as blank when the HTML renders no visible text, e.g. "<p><br></p>"; null or
            // whitespace input is blank without parsing.
            if (string.IsNullOrWhiteSpace(htmlText))
            {
                return true;
            }
            else
            {
                ITextBasedDocumentFormatProvider textProvider = new Telerik.Windows.Documents.FormatProviders.Txt.TxtFormatProvider();
                var htmlProvider = new HtmlFormatProvider();
                // Imports the HTML into a Telerik document and exports it as plain text, which
                // strips the markup before the whitespace check.
                var documentSource = textProvider.Export(htmlProvider.Import(htmlText));
                return string.IsNullOrWhiteSpace(documentSource);
            }
        }

        /// <summary>
        /// Loads the control permissions registered under the name "Vessel"; a cancellation gives
        /// null, and any other failure propagates to the caller.
        /// </summary>
        private static async Task<List<ControlPermission>> GetPermissions()
        {
            List<ControlPermission> permissions = null;

            // A default token can never be cancelled.
            CancellationToken token = default(CancellationToken);
            try
            {
                permissions = await ServiceLocator.Current.GetInstance<IDataService>().SSSharedAPI.GetControlPermissionsByName("Vessel", token);
            }
            catch (OperationCanceledException) { }

            return permissions;
        }

        /// <summary>
        /// Appends up to five management nodes to the vessel tree, in a fixed order, each only when
        /// the user holds a granted permission for that control id; it does nothing when nodes is
        /// null or no permissions come back.
        /// </summary>
        public static async Task GetAdditionalVesselTreeNode(INavigationContext context, VesselFilters nodes)
        {
            if (nodes == null) { return; }
            List<ControlPermission> permissions = await GetPermissions();

            if (permissions == null || !permissions.Any()) { return; }

            // The id's text is upper-cased so it matches these upper-case constants whatever
            // letter case ToString produces; a matching entry with Permission false does not add
            // the node.
            if (permissions.Any(x => x.ControlId.ToString().ToUpper() == "06FD701B-BC14-440B-9119-D749B0ED965C" && x.Permission))
            {
                nodes.Add(GetFilterItem(context, "Entering Management", UserMenuItemType.EnteringManagement));
            }
            if (permissions.Any(x => x.ControlId.ToString().ToUpper() == "BB8BBDDE-E174-4795-8989-9A7C6F0ABF6C" && x.Permission))
            {
                nodes.Add(GetFilterItem(context, "Responsible Entering Management", UserMenuItemType.ResponsibleEnteringManagement));
            }

            if (permissions.Any(x => x.ControlId.ToString().ToUpper() == "7E8DC9CA-8E59-4E3A-A377-BD34E9160203" && x.Permission))
            {
                nodes.Add(GetFilterItem(context, "Leaving Management", UserMenuItemType.LeavingManagement));
            }
            if (permissions.Any(x => x.ControlId.ToString().ToUpper() == "EFE36B40-67BC-4B44-A76C-A7D19B398F96" && x.Permission))
            {
                nodes.Add(GetFilterItem(context, "Left Management", UserMenuItemType.LeftManagement));
            }
            if (permissions.Any(x => x.ControlId.ToString().ToUpper() == "29417C9F-2031-4C67-AE76-ACA7F5D856A0" && x.Permission))
            {
                nodes.Add(GetFilterItem(context, "Responsible Left Management", UserMenuItemType.ResponsibleLeftManagement));
            }
        }

        /// <summary>
        /// Inserts a Technical Office node directly after the first Office node and leaves the
        /// Office node in place; e.g. Office at index 2 puts the new node at index 3. If there is
        /// no Office node, the tree is unchanged.
        /// </summary>
        public static void ReplaceOfficeNodeAddTechnicalOfficeNode(INavigationContext context, VesselFilters nodes)
        {
            if (nodes == null) { return; }
            var Office = (from t1 in nodes where t1.Entity.UserMenuItemType == UserMenuItemType.Office select t1).FirstOrDefault();

            if (Office != null)
            {
                var OfficeIndex = nodes.IndexOf(Office);
                // The node is marked as having children so the tree shows it as expandable; its
                // text is the enum's description.
                var today = new UserMenuItem { DisplayText = EnumsHelper.GetDescription(UserMenuItemType.TechnicalOffice), HasChildren = true, Identifier = null, UserMenuItemType = UserMenuItemType.TechnicalOffice };
                nodes.Insert(OfficeIndex + 1, new VesselFilterItem(context, null, today, false));
            }
        }

        /// <summary>
        /// Same permission gating as GetAdditionalVesselTreeNode, for up to three grouping nodes
        /// added in a fixed order.
        /// </summary>
        public static async Task GetSentinelTreeNode(INavigationContext context, VesselFilters nodes)
        {
            if (nodes == null) { return; }

            List<ControlPermission> permissions = await GetPermissions();

            if (permissions == null || !permissions.Any()) { return; }

            if (permissions.Any(x => x.ControlId.ToString().ToUpper() == "A8A02B56-83B2-4BDE-B46D-3EE77F04C0C2" && x.Permission))
            {
                nodes.Add(GetFilterItem(context, "Technical Superintendent", UserMenuItemType.TechnicalSuperintendentGrp));
            }
            if (permissions.Any(x => x.ControlId.ToString().ToUpper() == "FB6C679E-3023-497C-9573-201657F44311" && x.Permission))
            {
                nodes.Add(GetFilterItem(context, "Dimensions", UserMenuItemType.DimensionsGrp));
            }
            if (permissions.Any(x => x.ControlId.ToString().ToUpper() == "98AAB92F-19C5-4FF1-98AB-A23EEFEE24B6" && x.Permission))
            {
                nodes.Add(GetFilterItem(context, "Vessel Types", UserMenuItemType.VesselTypesGrp));

            }

        }

        /// <summary>
        /// Builds a top-level node with no identifier, marked as having children, used by both
        /// permission-based node builders.
        /// </summary>
        private static VesselFilterItem GetFilterItem(INavigationContext context, string displayText, UserMenuItemType userMenuItemType)
        {
            return new VesselFilterItem(context, null, new UserMenuItem { DisplayText = displayText, HasChildren = true, Identifier = null, UserMenuItemType = userMenuItemType }, false);
        }

        /// <summary>
        /// Maps a menu item type to a short code; several pairs share a code (e.g. both Technical
        /// Superintendent types give "TS"), and any unlisted type gives an empty string.
        /// </summary>
        public static string GetSelectedUserMenuType(this UserMenuItemType type)
        {
            switch (type)
            {
                case UserMenuItemType.MasterVesselWhoShouldAdvise:
                case UserMenuItemType.MasterVesselWhoCurrentlyAdvises:
                    return "C";
                case UserMenuItemType.OfficeVesselShouldAdvise:
                case UserMenuItemType.OfficeVesselCurrentlyShouldAdvise:
                    return "O";
                case UserMenuItemType.Office:
                case UserMenuItemType.OwnVesselsCallWhoCurrentlyAdvises:
                    return "F";
                case UserMenuItemType.OfflineVessels:
                    return "U";
                case UserMenuItemType.OnlineVessels:
                    return "R";
                case UserMenuItemType.LeavingManagement:
                    return "L";
                case UserMenuItemType.EnteringManagement:
                    return "EM";
                case UserMenuItemType.ResponsibleEnteringManagement:
                    return "RE";
                case UserMenuItemType.LeftManagement:
                    return "LM";
                case UserMenuItemType.ResponsibleLeftManagement:
                    return "RL";
                case UserMenuItemType.TechnicalSuperintendentGrp:
                case UserMenuItemType.TechnicalSuperintendent:
                    return "TS";
                case UserMenuItemType.TechnicalOffice:
                case UserMenuItemType.InTechnicalOffice:
                    return "TO";
                case UserMenuItemType.Master:
                    return "M";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Sets the chart detail account lookup filter.
        /// </summary>
        /// <param name="orderType">Order type.</param>
        /// <param name="AccountLookupControl">Account lookup control.</param>
        public static void SetChartDetailAccountLookupFilter(string orderType, ChartDetailAccountLookupControlViewModel AccountLookupControl)
        {
            // Does nothing when the order type is blank or the control or its filter is missing.
            if (!string.IsNullOrWhiteSpace(orderType) && AccountLookupControl != null && AccountLookupControl.Filter != null)
            {
                // Each matching branch sets all three flags, so the result does not depend on
                // earlier filter values; an order type matching none of the four keys leaves the
                // flags as they were.
                if (orderType == EnumsHelper.GetKeyValue(EntityPurchaseOrderType.FixedAssets))
                {
                    AccountLookupControl.Filter.IsIncludeFixedAssetOnly = true; AccountLookupControl.Filter.IsPOAccountsOnly = false; AccountLookupControl.Filter.IsValidForStock = false;
                }
                if (orderType == EnumsHelper.GetKeyValue(EntityPurchaseOrderType.General))
                {
                    // General and AppStock produce the same flags; null for
                    // IsIncludeFixedAssetOnly is a third state beside true and false.
                    AccountLookupControl.Filter.IsPOAccountsOnly = true; AccountLookupControl.Filter.IsIncludeFixedAssetOnly = null; AccountLookupControl.Filter.IsValidForStock = false;
                }
                if (orderType == EnumsHelper.GetKeyValue(EntityPurchaseOrderType.Stock))
                {
                    AccountLookupControl.Filter.IsPOAccountsOnly = false; AccountLookupControl.Filter.IsIncludeFixedAssetOnly = false; AccountLookupControl.Filter.IsValidForStock = true;
                }
                if (orderType == EnumsHelper.GetKeyValue(EntityPurchaseOrderType.AppStock))
                {
                    AccountLookupControl.Filter.IsPOAccountsOnly = true; AccountLookupControl.Filter.IsIncludeFixedAssetOnly = null; AccountLookupControl.Filter.IsValidForStock = false;
                }
            }
        }

        /// <summary>
        /// Returns true only when the file existed and was deleted; a blank path, a missing file or
        /// any exception during deletion gives false.
        /// </summary>
        public static bool DeleteFileByPath(string filePath)
        {
            bool isDeleted = false;
            try
            {
                if (!string.IsNullOrWhiteSpace(filePath) && File.Exists(filePath))
                {
                    File.Delete(filePath);
                    isDeleted = true;
                }
            }
            catch (Exception)
            {
                isDeleted = false;
            }

            return isDeleted;
        }

        /// <summary>
        /// Reads the PcInventoryId value from a subkey under HKEY_CURRENT_USER\SOFTWARE; a missing
        /// subkey gives null.
        /// </summary>
        public static string GetInventoryIdFromRegistry()
        {
            string inventoryId = null;
            RegistryKey shipsureKey = null;
            try
            {
                shipsureKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Shipsure");
                if (shipsureKey != null)
                {
                    if (shipsureKey.ValueCount > 0)
                    {
                        // If the subkey has other values but not this one, GetValue returns null
                        // and Convert.ToString turns it into an empty string, not null.
                        inventoryId = Convert.ToString(shipsureKey.GetValue("PcInventoryId")); //Reading Value
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The key is closed in every case, including when the read fails.
                if (shipsureKey != null)
                {
                    shipsureKey.Close();
                }
            }
            return inventoryId;
        }

        /// <summary>
        /// Writes the id only when the subkey does not exist yet; if the subkey already exists,
        /// nothing is written, even when its value is missing or different.
        /// </summary>
        public static void WritePCInventoryIdIntoRegistry(string pciId)
        {

            RegistryKey shipsureKey = null;
            try
            {
                // Opened without write access, which is enough for the existence check.
                shipsureKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Shipsure");//Check shipsure key in registry
                if (shipsureKey == null)
                {
                    // CreateSubKey returns a writable key, which SetValue needs.
                    shipsureKey = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Shipsure"); //Create shipsure key
                    shipsureKey.SetValue("PcInventoryId", pciId);//Crate Parameter pcInvId and inserts into registry
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (shipsureKey != null)
                {
                    shipsureKey.Close();
                }
            }
        }

        /// <summary>
        /// Removes the whole subkey that holds the inventory id, so a later write will create it
        /// again.
        /// </summary>
        public static void DeletePCInventoryRegistry()
        {
            try
            {
                // Passing true opens SOFTWARE writable, which DeleteSubKey requires.
                RegistryKey softwareKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\", true);//reading software key in registry

                if (softwareKey != null)
                {
                    // With throwOnMissingSubKey true, a missing subkey throws and the exception
                    // reaches the caller; DeleteSubKey also fails when the subkey has child
                    // subkeys.
                    softwareKey.DeleteSubKey("Shipsure", true);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Turns a PDF merge exception into a user message: the invalid-password text (matched
        /// ignoring case) gives the password-protected message, any other message gives the generic
        /// failure, and a null exception or blank message gives an empty string.
        /// </summary>
        public static string GetSpirePdfMergeExceptionMessage(Exception exception)
        {
            if (exception != null && !string.IsNullOrWhiteSpace(exception.Message))
            {
                if (exception.Message.ToLower().Equals("cannot open an encrypted document. The password is invalid.".ToLower()))
                {
                    return "Cannot open an encrypted document. The document is password protected.";
                }
                else
                {
                    return "Failed to merge file(s).";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        /// <returns>The property name.</returns>
        /// <param name="propertyExpression">Property expression.</param>
        /// <typeparam name="T"></typeparam>
        public static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException("propertyExpression");
            }

            var member = propertyExpression.Body as MemberExpression;

            if (member == null)
            {
                throw new ArgumentException("Invalid argument", "propertyExpression");
            }

            var propertyInfo = member.Member as PropertyInfo;

            if (propertyInfo == null)
            {
                throw new ArgumentException("Argument is not a property", "propertyExpression");
            }

            return propertyInfo.Name;
        }

        /// <summary>
        /// Decodes an image from a stream and always disposes that stream, so ownership passes to
        /// this method; a null or unreadable stream gives null.
        /// </summary>
        public static BitmapImage GetImage(Stream result)
        {
            BitmapImage img = null;
            try
            {
                if (result != null && result.CanRead)
                {
                    // The stream is copied in 16 KB chunks into memory, which gives the decoder a
                    // complete stream it can seek in.
                    byte[] buffer = new byte[16 * 1024];
                    using (MemoryStream ms = new MemoryStream())
                    {
                        int read;
                        while ((read = result.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            ms.Write(buffer, 0, read);
                        }

                        img = new BitmapImage();
                        ms.Seek(0, SeekOrigin.Begin);
                        img.BeginInit();
                        // OnLoad makes EndInit read all pixel data right away, so the image stays
                        // valid after the MemoryStream is disposed at the end of the using block.
                        img.CacheOption = BitmapCacheOption.OnLoad;
                        img.StreamSource = ms;
                        img.EndInit();
                    }
                }
            }
            catch (Exception) { }
            finally
            {
                try
                {
                    if (result != null) // disposing stream object
                    {
                        result.Dispose();
                    }
                }
                catch { }
            }

            return img;
        }

        /// <summary>
        /// Builds a document request in up to three steps (optional report export, optional vessel
        /// details, then the record fields) and sends it to the document service; a null request or
        /// any exception gives a null response.
        /// </summary>
        public static async Task<ExternalDocumentImplementationResponse> GenerateDocumentOnExternalLocation(
            ExternalDocumentImplementationRequest downloadRequest, CancellationToken token)
        {
            var docRequest = new DownloadExternalDocumentImplementationRequest();
            ExternalDocumentImplementationResponse response = null;
            IDataService vmService = ServiceLocator.Current.GetInstance<IDataService>();
            if (downloadRequest != null)
            {
                try
                {
                    if (downloadRequest.ReportRequest != null)
                    {
                        var reportDetails = ReportDetailsMapping(downloadRequest.ReportRequest);
                        // The exported report is attached only when the reporting service returns
                        // one; otherwise the request goes on without report details.
                        EvraTo.Contracts.Custom.Document.VesselReport reportdetails = await vmService.VesselReporting.ExportVesselReport(reportDetails, token);
                        if (reportdetails != null)
                        {
                            docRequest.ReportDetails = reportdetails;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(downloadRequest.VesselId))
                    {
                        var detailRequest = new ExternalDocumentImplementationDetail();
                        detailRequest.VesselId = downloadRequest.VesselId;
                        // The attribute type is sent as its enum key, or null when none was given.
                        detailRequest.AttributeType = downloadRequest.AttributeType != null ? EnumsHelper.GetKeyValue(downloadRequest.AttributeType.Value) : null;

                        var detailResponse = await vmService.VesselEnvManService.GetExternalDocumentImplementationDetail(detailRequest, token);
                        if (detailResponse != null)
                        {
                            // Vessel name, owner password and attribute path come from the
                            // service, not from the caller's request.
                            docRequest.VesselId = detailResponse.VesselId;
                            docRequest.VesselName = detailResponse.VesselName;
                            docRequest.OwnerPassword = detailResponse.OwnerPassword;
                            docRequest.AttributePath = detailResponse.AttributePath;
                        }
                    }
                    if (docRequest != null)
                    {
                        // These fields are always copied, so the document service is called even
                        // when neither earlier step added anything.
                        docRequest.EtxId = downloadRequest.EtxId;
                        docRequest.RecordDate = downloadRequest.RecordDate;
                        docRequest.BookmarkName = downloadRequest.BookmarkName;
                        response = await vmService.SolmeLixDocumentServiceAPI.GenerateDocumentOnExternalLocation(docRequest, token);
                    }
                }
                catch (Exception) { }
            }

            return response;
        }

        /// <summary>
        /// Copies a report and its parameters into the vessel reporting contract types; request
        /// must not be null.
        /// </summary>
        private static VesselReportDetails ReportDetailsMapping(ReportLight request)
        {
            VesselReportDetails response = new VesselReportDetails()
            {
                ReportFormat = request.ReportFormat,
                Contextual = request.Contextual,
                Description = request.Description,
                DisplayProfile = request.DisplayProfile,
                Filename = request.Filename,
                FriendlyId = request.FriendlyId,
                Name = request.Name,
                ReportGroupId = request.ReportGroupId,
                RetId = request.RetId,
                RptId = request.RptId,
                Spname = request.Spname
            };

            // When the source has no parameters, ReportParameters is not assigned here and keeps
            // the value VesselReportDetails gives it.
            if (request.ReportParameters != null && request.ReportParameters.Any())
            {
                response.ReportParameters = new List<VesselReportParameter>();
                foreach (var item in request.ReportParameters)
                {
                    VesselReportParameter reportRequest = new VesselReportParameter()
                    {
                        IsParameterOfBaseType = item.IsParameterOfBaseType,
                        ValueToSet = item.ValueToSet,
                        ControlName = item.ControlName,
                        DefaultValue = item.DefaultValue,
                        DisplaySequence = item.DisplaySequence,
                        Hidden = item.Hidden,
                        IsNullable = item.IsNullable,
                        JsonParameters = item.JsonParameters,
                        NcvId = item.NcvId,
                        ParameterName = item.ParameterName,
                        RrpId = item.RrpId,
                        RrtId = item.RrtId,
                        Title = item.Title,
                        InputControlType = new VesselInputControlType() { IctId = item.InputControlType?.IctId, IctDescription = item.InputControlType?.IctDescription },
                        NavigationContextVariable = new VesselNavigationContextVariable
                        { NcvId = item.NavigationContextVariable?.NcvId, Description = item.NavigationContextVariable?.Description, VariableName = item.NavigationContextVariable?.VariableName },
                        ValueSetMode = new VesselValueSetMode() { PvmId = item.ValueSetMode?.PvmId, Description = item.ValueSetMode?.Description },
                        RptDependentParameters = new List<VesselRptDependentParameter>()
                    };

                    if (item.RptDependentParameters != null && item.RptDependentParameters.Any())
                    {
                        foreach (var dependentParam in item.RptDependentParameters)
                        {
                            reportRequest.RptDependentParameters.Add(new VesselRptDependentParameter()
                            {
                                DependentOnId = dependentParam.DependentOnId,
                                DependentOnProperty = dependentParam.DependentOnProperty,
                                DpdId = dependentParam.DpdId,
                                ParameterId = dependentParam.ParameterId,
                                IsDeleted = dependentParam.IsDeleted
                            });
                        }
                    }

                    response.ReportParameters.Add(reportRequest);
                }
            }

            return response;
        }

        public static bool CustomConvertStringToBool(string input)
        {
            // Only "1" and "true" count as true, ignoring surrounding spaces and letter case; e.g.
            // " TRUE " gives true, while "yes" or null gives false.
            if (string.IsNullOrWhiteSpace(input))
                return false;

            input = input.Trim().ToLower(); // Normalize input (remove spaces and convert to lowercase)
            return input == "1" || input == "true";
        }

        public static string RemoveInvalidCharacters(string fileName)
        {
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                // Builds a character class from every character the OS forbids in file names,
                // escaped for the regex; path separators are included, so "a:b?.txt" becomes
                // "ab.txt" and "dir\\file" becomes "dirfile".
                Regex r = new Regex(string.Format("[{0}]", Regex.Escape(new string(Path.GetInvalidFileNameChars()))),
                    RegexOptions.Compiled);
                fileName = r.Replace(fileName, "");
            }

            return fileName;
        }

        /// <summary>
        /// Returns the earliest non-null value; null when the array is null, empty or all nulls.
        /// </summary>
        public static DateTime? MinDate(params DateTime?[] dates)
        {
            if (dates == null || !dates.Any() || dates.All(d => d == null))
            {
                return null;
            }

            var validDates = dates.Where(d => d.HasValue).Select(d => d.Value);
            return validDates != null && validDates.Any() ? validDates.Min() : null;
        }

        /// <summary>
        /// Returns the latest non-null value; null when the array is null, empty or all nulls.
        /// </summary>
        public static DateTime? MaxDate(params DateTime?[] dates)
        {
            if (dates == null || !dates.Any() || dates.All(d => d == null))
            {
                return null;
            }

            var validDates = dates.Where(d => d.HasValue).Select(d => d.Value);
            return validDates != null && validDates.Any() ? validDates.Max() : null;
        }


        /// <summary>
        /// Reads a JSON text (such as a navigation parameter) into an object of the given type.
        /// </summary>
        public static T ConvertJsonToObject<T>(string json)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// Despite its name, it serializes nothing: for an ExpandoObject it returns the ToString of
        /// its first member's value, and for any other object, or an empty expando, it returns
        /// null.
        /// </summary>
        public static string ConvertToJson(this object source)
        {
            if (source != null && source is ExpandoObject)
            {
                ExpandoObject expandoObject = (ExpandoObject)source;
                if (expandoObject != null && expandoObject.Any())
                {
                    return expandoObject.FirstOrDefault().Value.ToString();
                }
            }

            return null;
        }

        /// <summary>
        /// Adds or bumps a "(n)" counter before the extension until the name is free: if "a.txt"
        /// exists, it tries "a(1).txt", then replaces "(1).txt" with "(2).txt", and so on. A name
        /// that does not exist is returned unchanged, and a name with no extension gets the counter
        /// at its end.
        /// </summary>
        public static string GetNextFileName(string fileName)
        {
            var ext = Path.GetExtension(fileName);
            var cnt = 0;

            while (File.Exists(fileName))
            {
                fileName = cnt == 0
                     ? fileName.Insert(fileName.Length - ext.Length, $"({++cnt})")
                     : fileName.Replace($"({cnt}){ext}", $"({++cnt}){ext}");
            }

            return fileName;
        }

        /// <summary>
        /// Returns the folder for the user's preferences, created when missing; null when no storage
        /// folder is configured.
        /// </summary>
        public static string GetCrewingUserPreferences()
        {
            string path = null;
            string savedRecordsFolderName = System.Configuration.ConfigurationManager.AppSettings.Get("StorageFolderName");
            if (!string.IsNullOrWhiteSpace(savedRecordsFolderName))
            {
                // The folder is <user profile>\<StorageFolderName>\UserPreferences;
                // CreateDirectory also creates any missing parent folders.
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), savedRecordsFolderName, "UserPreferences");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            return path;
        }

        /// <summary>
        /// Returns the folder for the operational working lists the user created, created when missing;
        /// null when no storage folder is configured.
        /// </summary>
        public static string GetOperationalWorkingListDirectoryPath()
        {
            string operationalWorkingListDirectoryPath = null;
            string savedRecordsFolderName = System.Configuration.ConfigurationManager.AppSettings.Get("StorageFolderName");
            if (!string.IsNullOrWhiteSpace(savedRecordsFolderName))
            {
                // A subfolder of the same UserPreferences folder that GetCrewingUserPreferences
                // returns.
                operationalWorkingListDirectoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), savedRecordsFolderName, "UserPreferences", "OperationalWorkingList");
                if (!Directory.Exists(operationalWorkingListDirectoryPath))
                {
                    Directory.CreateDirectory(operationalWorkingListDirectoryPath);
                }
            }
            return operationalWorkingListDirectoryPath;
        }

        /// <summary>
        /// The size in megabytes, e.g. "1.5 MB"; an empty string for zero.
        /// </summary>
        public static string GetFileSizeInBytes(this int size)
        {
            string fileSize = string.Empty;
            if (size != 0)
            {
                // Divides by 1,048,576 and rounds to two decimals: 1,572,864 bytes gives 1.5,
                // while a size under about 5 KB rounds to zero megabytes.
                fileSize = Math.Round((decimal)size / (1024 * 1024), 2) + " MB";
            }

            return fileSize;
        }

        public static List<string> GetImageExtensionList()
        {
            // A new list is built on every call, so callers may change it without affecting
            // others; entries are lower-case with a leading dot.
            return new List<string>() { ".jpg", ".jpeg", ".bmp", ".gif", ".png" };
        }

        /// <summary>
        /// The extensions a document can be viewed with here: the images and PDF.
        /// </summary>
        public static List<string> GetAllowedDocumentExtensionToViewList()
        {
            // The image extensions plus ".pdf", written out separately rather than built from
            // GetImageExtensionList.
            return new List<string>() { ".jpg", ".jpeg", ".bmp", ".gif", ".png", ".pdf" };
        }
    }
}
