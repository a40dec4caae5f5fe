/*
 * Imports an inspection and its findings from a Word (.docx) or Excel (.xlsx) file the user picks,
 * saves them through the vessel service API, and then opens the saved inspection. Building the
 * object starts the import. ImportInspection shows the file dialog and picks a parser by file
 * extension. The parser fills one shared Inspection object and one findings list, using lookup
 * helpers to resolve the vessel, areas and inspection type. SaveImportedInspection saves the
 * inspection first so the new inspection id can be stamped onto each finding, then saves the
 * findings one by one. Navigation happens only after the inspection itself has saved, and failures
 * end in log entries or user alerts, not exceptions to the caller.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using DocumentFormat.OpenXml.Spreadsheet;
using Microsoft.Win32;
using Telerik.Windows.Documents.Spreadsheet.Expressions.Functions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.AddInspections
{
    /// <summary>
    /// Navigation view model that has no visible state of its own; it exists to run one import and
    /// report back through the done callback.
    /// </summary>
    internal class ImportDocumentInspection : BaseNavigationViewModel
    {
        /// <summary>
        /// Caller's completion callback. NavigateInspection invokes it, and so does the end of
        /// ImportInspection, so after a successful save it runs on both paths.
        /// </summary>
        private Action _doneAction;

        public ImportDocumentInspection(Action doneAction) : base("Import Document Inspection", "Import Document Inspection", new ResourceIcon("InspectionsGeometry"))
        {
            _doneAction = doneAction;
            // The import starts during construction. The returned task is not awaited, so the
            // constructor returns while the dialog, parsing and saving continue.
            ImportInspection();
        }

        /// <summary>
        /// Runs after a successful save. It builds an InspectionDetails menu item for the vessel,
        /// signals completion, shows a success alert and navigates to the saved inspection. Both
        /// parsers throw before returning true if no from-date was obtained, so FromDate has a
        /// value here.
        /// </summary>
        private async Task NavigateInspection(Contracts.DtoClasses.Inspection inspection)
        {
            if (inspection == null)
                return;
            string vesselId = inspection.VesselId;
            string inspectionId = inspection.InspectionId;
            var menuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
            {
                UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.InspectionDetails,
                DisplayText = inspection.VesselName,
                Identifier = inspection.VesselId,
            };
            _doneAction?.Invoke();

            VMService.DialogService.AlertOnUI(MessageType.Information, "Inspection Saved Successfully");
            // The navigation window starts at whichever is earlier: the inspection's from-date or
            // three months ago. It ends now. For example, a from-date one year back starts the
            // window one year back, while a from-date last week starts it three months back.
            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(inspection.FromDate.Value < DateTime.Now.AddMonths(-3) ? inspection.FromDate.Value : DateTime.Now.AddMonths(-3), DateTime.Now, vesselId, inspectionId, InspectionsFilter.All, menuItem, "",""));
            CloseAfterSave();
        }

        /// <summary>
        /// Fetches an inspection type by exact name. A newly constructed CancellationToken can
        /// never be cancelled, so the catch only handles cancellation raised inside the service.
        /// Null means cancelled or not found, and any other exception propagates to the caller.
        /// </summary>
        private async Task<InspectionTypeLookup> CallGetInspectionTypeByName(string name)
        {
            var token = new CancellationToken();
            try
            {
                var inspectionType = await VMService.DataService.VesselServiceCoreAPI.GetInspectionTypeByName(name, token);
                return inspectionType;
            }
            catch (OperationCanceledException) { }

            return null;
        }
        /// <summary>
        /// Resolves a vessel by name through a quick search and takes the first match. An empty
        /// name or no match alerts the user and returns null, which makes both parsers stop and
        /// return false.
        /// </summary>
        private async Task<ManagementVesselDetail> CallGetVesselByName(string name)
        {
            if (string.IsNullOrEmpty(name)) 
            {
                VMService.DialogService.Alert($"Could not open file. Unable to parse Vessel name.");
                return null;
            }
            var token = new CancellationToken();
            var vesselFilter = new ManagementVesselFilter() 
            {
                VesselName = name,
                IsQuickSearch = true,
            };
            try
            {
                var items = await VMService.DataService.VesselServiceCoreAPI.GetManagementVesselLookup(vesselFilter, token);
                if (items != null && items.Any())
                    return items.FirstOrDefault();
                VMService.DialogService.Alert($"Unable to find a vessel matching the name '{name}'. Please ensure the vessel name is spelled correctly.");
                return null;
            }
            catch (OperationCanceledException) { }

            return null;
        }
        /// <summary>
        /// Picks the first risk assessment category for the vessel whose trimmed name starts with
        /// the given prefix. The match is case-sensitive and follows the order the service returns.
        /// </summary>
        private async Task<RiskAssessmentCategoryLite> CallGetRiskAssessmentCategories(string vesselId, string category)
        {
            var token = new CancellationToken();
            try
            {
                var riskAssessmentCategories = await VMService.DataService.VesselServiceCoreAPI.GetRiskAssessmentCategories(vesselId, token);
                if (riskAssessmentCategories != null)
                    return riskAssessmentCategories.Where(x => x.Name.Trim().StartsWith(category)).FirstOrDefault();
            }
            catch (OperationCanceledException) { }

            return null;
        }
        /// <summary>
        /// Requests all inspection system areas for the vessel, with no inspection type filter, and
        /// returns the first whose trimmed name starts with the given text. Because this is a
        /// prefix match, an area key of "3" also matches a name starting with "31" if that entry
        /// comes first.
        /// </summary>
        private async Task<InspectionSystemAreaResponse> CallGetRiskAssessmentArea(string vesselId, string area)
        {
            var token = new CancellationToken();
            try
            {
                var request = new InspectionSystemAreaRequest()
                {
                    InspectionTypeId = null,
                    VesselId = vesselId
                };
                var RiskAssessmentAreas = await VMService.DataService.VesselServiceCoreAPI.GetInspectionSystemAreas(request, token);
                if (RiskAssessmentAreas != null)
                    return RiskAssessmentAreas.Where(x => x.Name.Trim().StartsWith(area)).FirstOrDefault();
            }
            catch (OperationCanceledException) { }

            return null;
        }
        /// <summary>
        /// A blank vessel id returns null without calling the service. Otherwise the service
        /// supplies the vessel-side reference for a new finding of this inspection.
        /// </summary>
        private async Task<string> CallGetVesselReference(string inspectionId, string vesselId)
        {
            if (string.IsNullOrWhiteSpace(vesselId))
                return null;
            var token = new CancellationToken();
            try
            {
                var request = new GetFindingVesselReferenceRequest()
                {
                    InspectionId = inspectionId,
                    VesselId = vesselId
                };
                return await VMService.DataService.VesselServiceCoreAPI.GetFindingVesselReference(request, token);
            }
            catch (OperationCanceledException) { }

            return null;
        }
        /// <summary>
        /// Drives the whole import: choose the file, parse it into the local inspection and
        /// findings, save, then navigate. Cancelling the dialog skips straight to the done
        /// callback.
        /// </summary>
        private async Task ImportInspection()
        {
            try
            {
                OpenFileDialog dialog = new OpenFileDialog();
                // Two filter entries. FilterIndex is 1-based, so the Word entry is selected first.
                dialog.Filter = "Docx files|*.docx|Xslx files|*.xlsx";
                dialog.FilterIndex = 1;

                var inspection = new Contracts.DtoClasses.Inspection();
                var findings = new List<InspectionFindingLite>();
                if (dialog.ShowDialog() == true)
                {
                    bool success = false;
                    using (var stream = dialog.OpenFile())
                    {
                        // The extension test is case-sensitive. A name ending in ".DOCX" matches
                        // neither branch, so success stays false and nothing is saved.
                        if (dialog.FileName.EndsWith("docx"))
                            success = await ExtractWordDocumentInformation(stream, inspection, findings);
                        else if (dialog.FileName.EndsWith("xlsx"))
                            success = await ExtractExcelDocumentInformation(stream, inspection, findings);
                    }
                    // The file stream is already disposed here. Saving works only from the objects
                    // the parser filled.
                    if (success)
                    {
                        var saved = await SaveImportedInspection(inspection, findings);
                        if (saved)
                            await NavigateInspection(inspection);
                    }
                }
            }
            catch (IOException ioex)
            {
                // The IOException handler comes before the general one so that file-access
                // problems get their own message.
                VMService.LoggerService.Error("An error occurred opening the selected file, please ensure the selected file is not open in another application.", ioex.Message, ioex);
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error("An error occurred attempting to import the selected file.", ex.Message, ex);
            }
            // Reached on every path, including a cancelled dialog, a failed parse and a logged
            // exception.
            _doneAction?.Invoke();
        }
        /// <summary>
        /// Parses the Word layout. Header paragraphs give the vessel, dates and port. Body
        /// paragraphs after a numbered start are read in groups of four: number, description, area,
        /// due date. Any exception is logged and turned into false.
        /// </summary>
        private async Task<bool> ExtractWordDocumentInformation(Stream stream, Contracts.DtoClasses.Inspection inspection, List<InspectionFindingLite> findings)
        {
            try
            {
                // Opened read-only.
                using (var doc = WordprocessingDocument.Open(stream, false))
                {
                    // GET THE HEADER INSPECTION INFORMATION
                    var nt = new NameTable();
                    // Binds the "w" prefix to the WordprocessingML main namespace so that the
                    // XPath "//w:p" below can select body paragraphs.
                    var nsManager = new XmlNamespaceManager(nt);
                    nsManager.AddNamespace("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                    XmlDocument xdoc = new XmlDocument(nt);
                    // The body is loaded into a plain XmlDocument for XPath. The header is read
                    // through the SDK object model instead.
                    xdoc.Load(doc.MainDocumentPart.GetStream());

                    // Uses the first header part only. If there is no header part, First throws;
                    // the exception is caught below and the import returns false.
                    var headerParagraphs = doc.MainDocumentPart.HeaderParts.ToList().First().Header.ToList();

                    // VESSEL NAME
                    var vesselNameParagraph = headerParagraphs[3].ToList();
                    // The fourth child element of the header holds the vessel line. The inner text
                    // of its child elements is concatenated into one string.
                    var vesselParagraph = "";
                    foreach (var item in vesselNameParagraph)
                    {
                        vesselParagraph += item.InnerText;
                    }
                    // Strips the "Ship" label, then leading spaces and colons. For example, "Ship:
                    // Nova" becomes ": Nova" and then "Nova".
                    inspection.VesselName = vesselParagraph.Replace("Ship", "").TrimStart(new char[] { ' ', ':' });
                    var vesselDetail = await CallGetVesselByName(inspection.VesselName);
                    if (vesselDetail != null)
                        inspection.VesselId = vesselDetail.VesselId;
                    else
                        return false;

                    // INSPECTION DATE AND VISIT/PORT
                    // DATE
                    var dateAndPortParagraph = headerParagraphs[7].ToList();
                    // The eighth header child holds the date text followed by the port text.
                    var date = string.Empty;
                    var todate = string.Empty;
                    var port = string.Empty;

                    // Once a segment containing "Port" is seen, that segment and every later one
                    // go to the port text. Earlier segments go to the date text.
                    var isPort = false;
                    foreach (var segment in dateAndPortParagraph)
                    {
                        if (segment.InnerText.Contains("Port"))
                            isPort = true;
                        if (isPort)
                            port += segment.InnerText;
                        else
                            date += segment.InnerText;
                    }
                    // Drops a label before a colon. This happens only when the trimmed text splits
                    // into exactly two parts.
                    var splitDate = date.Trim().Split(':');
                    if (splitDate.Length == 2)
                        date = splitDate[1];

                    // The range separator is an en dash ('–'), not a hyphen. A hyphen leaves the
                    // whole text as the from-date.
                    var splitDate2 = date.Split('–');
                    if (splitDate2.Length == 2)
                    {
                        date = splitDate2[0].Trim();
                        todate = splitDate2[1].Trim();
                    }

                    // TryParse uses the current culture. EndDate and NextVisit default to the
                    // from-date, with the next visit one month later, and a parsable to-date
                    // overwrites both.
                    DateTime parsedDate = DateTime.Today;
                    DateTime parsedToDate = DateTime.Today;
                    if (DateTime.TryParse(date, out parsedDate))
                    {
                        inspection.FromDate = parsedDate;
                        inspection.EndDate = parsedDate;
                        inspection.NextVisit = parsedDate.AddMonths(1);
                    }
                    if (DateTime.TryParse(todate, out parsedToDate))
                    {
                        inspection.EndDate = parsedToDate;
                        inspection.NextVisit = parsedToDate.AddMonths(1);
                    }
                    // A failed TryParse sets its out value to MinValue, so an unparsable from-date
                    // throws here, gets logged, and the method returns false.
                    if (parsedDate == DateTime.MinValue)
                    {
                        throw new Exception("Unable to parse inspection date value.");
                    }

                    // PORT
                    var splitPort = port.Trim().TrimEnd('_').Split(':');
                    // The port text has trailing underscores trimmed. Its label is dropped if
                    // exactly one colon splits it, and leading spaces are then removed.
                    if (splitPort.Length == 2)
                        port = splitPort[1];
                    inspection.Where = port.TrimStart(' ');

                    // INSPECTION TYPE
                    inspection.InspectionTypeId = "14";

                    // GET THE BODY FINDING INFORMATION
                    InspectionFindingLite finding = null;
                    // Table-walk state. index is the slot within the current finding (0 number, 1
                    // description, 2 area, 3 due date). startOfTable stays false until the first
                    // numbered paragraph. node counts paragraphs.
                    var index = 0;
                    var startOfTable = false;
                    var node = 0;

                    XmlNodeList paragraphNodes = xdoc.SelectNodes("//w:p", nsManager);
                    foreach (XmlNode paragraphNode in paragraphNodes)
                    {
                        node++;
                        // The first four body paragraphs are always skipped.
                        if (node < 5)
                            continue;

                        var innerText = paragraphNode.InnerText;
                        if (!startOfTable)
                        {
                            int findingNumber = 0;
                            // Keeps only the digits, so "Item 12." becomes "12". Text without
                            // digits, or with more digits than an int can hold, fails the parse
                            // and is skipped.
                            innerText = new string(innerText.Where(c => char.IsDigit(c)).ToArray());
                            startOfTable = int.TryParse(innerText, out findingNumber);
                            if (!startOfTable)
                            {
                                continue;
                            }
                        }
                        // When index reaches 4, the finished finding is added before the current
                        // paragraph is read as the next finding's number.
                        if (index == 4)
                        {
                            findings.Add(finding);
                            index = 0;
                        }
                        // A paragraph in the number slot that has no digits is skipped without
                        // advancing index, so loose paragraphs between findings are passed over.
                        if (index == 0)
                        {
                            int findingNumber = 0;
                            innerText = new string(innerText.Where(c => char.IsDigit(c)).ToArray());
                            var isNumber = int.TryParse(innerText, out findingNumber);
                            if (!isNumber)
                            {
                                continue;
                            }
                            finding = new InspectionFindingLite();
                            // Left-pads the reference to at least three digits: "7" becomes "007",
                            // while "1234" stays unchanged.
                            while (innerText.Length < 3)
                            {
                                innerText = $"0{innerText}";
                            }
                            finding.DateIssued = parsedDate;
                            finding.InspectionReferenceNo = innerText;
                        }
                        // A blank description paragraph still advances index, leaving Description
                        // unset.
                        if (index == 1 && !string.IsNullOrWhiteSpace(innerText))
                        {
                            finding.Description = innerText;
                        }
                        // The area text must parse whole as an integer. If it does not, index is
                        // not advanced, so the next paragraph is tried in the area slot again.
                        if (index == 2 && !string.IsNullOrWhiteSpace(innerText))
                        {
                            int findingSection = 0;
                            var isNumber = int.TryParse(innerText, out findingSection);
                            if (!isNumber)
                            {
                                continue;
                            }
                            // Makes one service call per finding. If no area matches, the finding
                            // keeps no area.
                            var area = await CallGetRiskAssessmentArea(inspection.VesselId, innerText);
                            if (area != null)
                            {
                                finding.RiskAssessmentAreaName = area.Name;
                                finding.RiskAssessmentAreaId = area.NtyId;
                            }
                        }
                        if (index == 3 && !string.IsNullOrWhiteSpace(innerText))
                        {
                            // An unparsable due date also leaves index in place, so the next
                            // paragraph is tried as the due date.
                            DateTime findingDate = DateTime.MinValue;
                            var isDate = DateTime.TryParse(innerText, out findingDate);
                            if (!isDate)
                            {
                                continue;
                            }
                            finding.DateDue = findingDate;
                        }
                        index++;
                    }
                }
                // Returns true even when no findings were read.
                return true;
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error($"Could not open file. {ex.Message}", ex.Message, ex);
            }
            return false;
        }
        /// <summary>
        /// Parses the Excel layout. Fixed cells on the first sheet give the header data, and on
        /// every other sheet each row whose column D says "No" becomes a finding. Exceptions
        /// outside the per-row handler are logged and turned into false.
        /// </summary>
        private async Task<bool> ExtractExcelDocumentInformation(Stream stream, Contracts.DtoClasses.Inspection inspection, List<InspectionFindingLite> findings)
        {
            try
            {
                using (var document = SpreadsheetDocument.Open(stream, false))
                {
                    var wbPart = document.WorkbookPart;
                    // Sheets are in workbook order, and the first one is treated as the general
                    // information sheet.
                    var sheets = document.WorkbookPart.Workbook.Descendants<Sheet>().ToList();

                    // GENERAL INFO SECTION
                    var generalInfoSheet = sheets[0];
                    var gwsPart = (WorksheetPart)(wbPart.GetPartById(generalInfoSheet.Id));
                    // Fixed cells: C9 vessel name, C12 and C13 from and to dates as OLE Automation
                    // serial numbers, C14 place, C17 inspector.
                    inspection.VesselName = GetCellValue(wbPart, gwsPart, "C9");
                    var vesselDetail = await CallGetVesselByName(inspection.VesselName);
                    if (vesselDetail != null)
                        inspection.VesselId = vesselDetail.VesselId;
                    else
                        return false;
                    var fromDateString = GetCellValue(wbPart, gwsPart, "C12");
                    var toDateString = GetCellValue(wbPart, gwsPart, "C13");
                    inspection.FromDate = ConvertCellValuetoDateTime(fromDateString);
                    inspection.EndDate = ConvertCellValuetoDateTime(toDateString);
                    // Only the from-date is required. The to-date is not checked, yet findings
                    // later read EndDate.
                    if (!inspection.FromDate.HasValue || inspection.FromDate.Value == DateTime.MinValue )
                    {
                        throw new Exception("Unable to parse inspection date value.");
                    }
                    inspection.Where = GetCellValue(wbPart, gwsPart, "C14");
                    inspection.InspectorName = GetCellValue(wbPart, gwsPart, "C17");

                    // This path resolves the inspection type by name, while the Word path uses a
                    // fixed id.
                    var inspectiontype = await CallGetInspectionTypeByName("Safety Self Assessment");
                    inspection.InspectionTypeId = inspectiontype.InspectiontypeId;

                    var ratingString = string.Empty;
                    WorksheetPart swsPart = null;
                    // The rating is read only when the workbook has exactly 23 sheets. Cell Q3 on
                    // the sheet at index 21 chooses F17 ("Yes") or F20 on the sheet at index 22.
                    if (sheets.Count == (23))
                    {
                        swsPart = (WorksheetPart)(wbPart.GetPartById(sheets[22].Id));
                        var iceOpsSheet = sheets[21];
                        var iwsPart = (WorksheetPart)(wbPart.GetPartById(iceOpsSheet.Id));
                        var isIceOps = GetCellValue(wbPart, iwsPart, "Q3");
                        if (isIceOps == "Yes")
                            ratingString = GetCellValue(wbPart, swsPart, "F17");
                        else
                            ratingString = GetCellValue(wbPart, swsPart, "F20");
                    }

                    float rating = 0;
                    // A missing or unparsable rating leaves 0.
                    float.TryParse(ratingString, out rating);
                    inspection.Rating = rating;

                    // FINDINGS SECTION
                    sheets.Remove(generalInfoSheet);
                    foreach (var sheet in sheets)
                    {
                        var wsPart = (WorksheetPart)(wbPart.GetPartById(sheet.Id));
                        // Collects every cell whose reference starts with "D", that is, the answer
                        // column.
                        var cells = wsPart.Worksheet.Descendants<Cell>().Where(c => c.CellReference.ToString().StartsWith("D")).ToList();

                        foreach (var cell in cells)
                        {
                            // Any exception while handling a row is swallowed. That row is
                            // skipped, and the remaining cells continue.
                            try
                            {
                                var cellDValue = GetCellValue(wbPart, cell);
                                if (string.IsNullOrWhiteSpace(cellDValue))
                                {
                                    continue;
                                }
                                // Only an exact, case-sensitive "No" in column D makes the row a
                                // finding.
                                if (cellDValue == "No")
                                {
                                    // Drops the one-letter column to get the row number: "D15"
                                    // gives "15", which is used to address A15, B15 and E15.
                                    var row = cell.CellReference.ToString().Substring(1);
                                    var columnA = $"A{row}";
                                    var columnB = $"B{row}";
                                    var columnE = $"E{row}";

                                    // Each lookup scans the whole sheet again.
                                    var cellA = wsPart.Worksheet.Descendants<Cell>().Where(c => c.CellReference == columnA).FirstOrDefault();
                                    var cellB = wsPart.Worksheet.Descendants<Cell>().Where(c => c.CellReference == columnB).FirstOrDefault();
                                    var cellE = wsPart.Worksheet.Descendants<Cell>().Where(c => c.CellReference == columnE).FirstOrDefault();

                                    var cellAValue = GetCellValue(wbPart, cellA);
                                    var cellBValue = GetCellValue(wbPart, cellB);
                                    var cellEValue = GetCellValue(wbPart, cellE);

                                    // Column A (reference) and column B (question text) must both
                                    // be non-blank. Column E (comments) is optional.
                                    if (!string.IsNullOrWhiteSpace(cellAValue) && !string.IsNullOrWhiteSpace(cellBValue))
                                    {
                                        var finding = new InspectionFindingLite();

                                        // The area key comes from the sheet name: skip 8
                                        // characters, take the next 2 and trim. For example,
                                        // "xxxxxxxx4 Deck" gives "4". A name shorter than 10
                                        // characters throws, and the per-row handler skips the
                                        // row.
                                        var splitName = sheet.Name.ToString().Remove(0, 8).Substring(0, 2).Trim();
                                        var area = await CallGetRiskAssessmentArea(inspection.VesselId, splitName);
                                        if (area != null)
                                        {
                                            finding.RiskAssessmentAreaName = area.Name;
                                            finding.RiskAssessmentAreaId = area.NtyId;
                                        }
                                        

                                        // Findings are issued on the inspection end date and fall
                                        // due one month later.
                                        finding.DateIssued = inspection.EndDate;
                                        finding.DateDue = inspection.EndDate.Value.AddMonths(1);

                                        // Cuts each dot-separated part of the reference to at most
                                        // two characters: "1.234.5" becomes "1.23.5".
                                        var splitRef = cellAValue.Split('.');
                                        cellAValue = "";
                                        for(int i = 0; i < splitRef.Length; i++)
                                        {
                                            if (splitRef[i].Length > 2)
                                                splitRef[i] = splitRef[i].Substring(0,2);
                                            cellAValue += splitRef[i];
                                            if (i < splitRef.Length - 1)
                                                cellAValue += ".";
                                        }
                                        
                                        finding.InspectionReferenceNo = cellAValue;
                                        // The description is the question text, then "Answer: No",
                                        // then an optional comments line. Each line ends with a
                                        // newline, including the last.
                                        var sb = new StringBuilder();
                                        sb.AppendLine(cellBValue);
                                        sb.AppendLine($"Answer: No");
                                        
                                        if (!string.IsNullOrWhiteSpace(cellEValue))
                                        {
                                            sb.AppendLine($"Comments: {cellEValue}");
                                        }
                                        finding.Description = sb.ToString();
                                        findings.Add(finding);

                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                            
                            }

                        }
                    }

                }
                return true;
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error($"Could not open file. {ex.Message}", ex.Message, ex);
            }
            return false;
        }
        /// <summary>
        /// Finds a cell by its exact address string, such as "C9", on the given sheet. Missing
        /// arguments or a missing cell give null.
        /// </summary>
        private string GetCellValue(WorkbookPart wbPart, WorksheetPart gwsPart, string cell)
        {
            if (wbPart == null || gwsPart == null || string.IsNullOrEmpty(cell))
                return null;
            Cell theCell = gwsPart.Worksheet.Descendants<Cell>().Where(c => c.CellReference == cell).FirstOrDefault();
            return GetCellValue(wbPart, theCell);
        }
        /// <summary>
        /// Returns the cell's stored text. For shared-string cells that text is an index into the
        /// workbook's shared string table, so it is replaced by the string at that position. A
        /// non-numeric index makes int.Parse throw. Numbers and dates come back as raw stored text.
        /// </summary>
        private string GetCellValue(WorkbookPart wbPart, Cell theCell)
        {
            if (wbPart == null || theCell == null)
                return null;
            string value = theCell.InnerText;
            if (theCell.DataType != null && theCell.DataType.Value == CellValues.SharedString)
            {
                var stringTable = wbPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();
                if (stringTable != null)
                    value = stringTable.SharedStringTable.ElementAt(int.Parse(value)).InnerText;
            }
            return value;
        }
        /// <summary>
        /// Reads the text as an OLE Automation serial date. Text that does not parse, including
        /// null, becomes 0 and so the OLE Automation base date. For example, "44000.5" gives noon
        /// on day 44000.
        /// </summary>
        private DateTime ConvertCellValuetoDateTime(string value)
        {
            double oaDate = 0;
            double.TryParse(value, out oaDate);
            return DateTime.FromOADate(oaDate);
        }
        /// <summary>
        /// Saves the inspection and then each finding. It returns false only when the inspection
        /// save fails, which also cancels navigation. Failed findings only produce a warning count.
        /// </summary>
        private async Task<bool> SaveImportedInspection(Contracts.DtoClasses.Inspection inspection, List<InspectionFindingLite> findings)
        {
            // SAVE THE INSPECTION
            var saved = await CallSaveInspection(inspection);

            var failedSaves = 0;

            if (saved)
            {
                // SAVE THE FINDINGS  
                foreach (var finding in findings)
                {
                    // A finding whose due or issued date falls outside 1753-01-01 to 9999-12-31 is
                    // counted as failed without any service call.
                    if (finding.DateDue < new DateTime(1753, 1, 1) || finding.DateDue > new DateTime(9999, 12, 31))
                    {
                        failedSaves++;
                    }
                    else if (finding.DateIssued < new DateTime(1753, 1, 1) || finding.DateIssued > new DateTime(9999, 12, 31))
                    {
                        failedSaves++;
                    }
                    else
                    {
                        // InspectionId is only set after CallSaveInspection succeeds, which is why
                        // findings are stamped here and not during parsing.
                        finding.InspectionId = inspection.InspectionId;
                        finding.VesselId = inspection.VesselId;
                        // The vessel reference and the category are fetched again for every
                        // finding.
                        finding.VesselReferenceNo = await CallGetVesselReference(inspection.InspectionId, inspection.VesselId);
                        finding.InspectionfindingTypeId = EnumsHelper.GetKeyValue(InspectionFindingType.NonConformity);

                        // Every imported finding is a non-conformity placed in the first category
                        // whose name starts with "Clearance by Ship". If none matches, the
                        // category stays unset.
                        var category = await CallGetRiskAssessmentCategories(inspection.VesselId, "Clearance by Ship");
                        if (category != null)
                            finding.RiskAssessmentCategoryId = category.RmcId;

                        var findingSaved = await CallSaveFinding(finding);

                        if (!findingSaved)
                        { 
                            failedSaves++;
                        }
                    }
                }   
            }
            else
            {
                VMService.DialogService.Alert("An error occurred importing the inspection from the document. The import has been cancelled.");
                return false;
            }
            if (failedSaves > 0)
            {
                // For example, 2 failures among 10 parsed findings shows "2 of 10". The count
                // includes date-range rejections as well as failed saves.
                VMService.DialogService.Alert($"Warning, {failedSaves} of {findings.Count} findings failed to import from the supplied document.");
            }
            return true;
        }
        /// <summary>
        /// Counts a save as successful only when a result came back with RecordsAffected above
        /// zero. It then copies the new InspectionId onto the inspection, which the findings and
        /// navigation depend on.
        /// </summary>
        private async Task<bool> CallSaveInspection(Contracts.DtoClasses.Inspection inspection)
        {
            var token = new CancellationToken();
            try
            {
                var result = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionNew(inspection, token);
                if (result != null && result.RecordsAffected > 0)
                {
                    inspection.InspectionId = result.Result.InspectionId;
                    return true;
                }
            }
            catch (OperationCanceledException) { }

            return false;
        }
        /// <summary>
        /// Same success rule as the inspection save. A cancellation or an empty result counts as a
        /// failed finding.
        /// </summary>
        private async Task<bool> CallSaveFinding(InspectionFindingLite finding)
        {
            var token = new CancellationToken();
            try
            {
                var result = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionFinding(finding, token);
                if (result != null && result.RecordsAffected > 0)
                {
                    return true;
                }
            }
            catch (OperationCanceledException) { }

            return false;
        }

        /// <summary>
        /// Adds no cleanup beyond the base class.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
