/*
 * Loads a PDF form template, fills its fields from the XML stored with an eform history record,
 * and lets the user edit, zoom, print, download and save it. A field is matched to XML elements by
 * the last dot-separated segment of its full name, with spaces turned into underscores and a "[n]"
 * suffix read as the occurrence index. SerialiseFormData turns the fields back into XML wrapped in
 * an XFA package, and it also returns the key-field and Report_Date values. A copy of that XML
 * with control characters stripped is kept as a baseline after loading and after each save. Close
 * and Cleanup compare the current text with that baseline to decide whether to ask before
 * discarding or to keep the view dirty.
 */
using GalaSoft.MvvmLight.Command;
using Patagames.Pdf.Enums;
using Patagames.Pdf.Net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.IO;
using System.Net;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using EvraTo.Framework.Common.DataServices;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Eforms
{
    public class EformAddEditViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// From the "EformsFolder" app setting. A value starting with "http" is treated as a URL
        /// prefix with the file name appended directly; any other value is treated as a folder path
        /// joined with a backslash.
        /// </summary>
        private readonly string _eformsFolder;
        private EformTemplate _eformTemplate;
        private EformHistory _eformHistory;
        private string _userName;
        /// <summary>
        /// Header suffixes gathered from fields whose names start with "Page"; duplicates are
        /// skipped and entries are only ever added.
        /// </summary>
        private readonly List<string> _headerFields;
        /// <summary>
        /// Baseline form XML with control characters removed, stored in the same form ReadFormText
        /// returns so the two can be compared directly.
        /// </summary>
        private string _uneditedData;

        /// <summary>
        /// A handler is added from the "ReloadEformsHandler" parameter on each Refresh and raised
        /// from Cleanup only when there are no unsaved changes.
        /// </summary>
        public event EventHandler ReloadEforms;

        private ProgressIndicator _progress;
        public ProgressIndicator Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }

        private PdfDocument _pdfDocument;
        public PdfDocument PDFDocument
        {
            get
            {
                return _pdfDocument;
            }
            set
            {
                Set(() => PDFDocument, ref _pdfDocument, value);
            }
        }

        private bool _pdfDocumentEnabled;
        public bool PDFDocumentEnabled
        {
            get { return _pdfDocumentEnabled; }
            set { Set(() => PDFDocumentEnabled, ref _pdfDocumentEnabled, value); }
        }

        private double _zoomLevel;
        public double ZoomLevel
        {
            get { return _zoomLevel; }
            set { Set(() => ZoomLevel, ref _zoomLevel, value); }
        }

        private string _currentPageChangedVal;
        public string CurrentPageChangedVal
        {
            get { return _currentPageChangedVal; }

            // Each page change copies the first value of every header field to its repeats, which
            // needs PDFDocument to be loaded.
            set
            {
                Set(() => CurrentPageChangedVal, ref _currentPageChangedVal, value);
                UpdateHeaders();
            }
        }

        private RelayCommand _zoomInCommand;
        public RelayCommand ZoomInCommand
        {
            get
            {
                return _zoomInCommand ?? (_zoomInCommand = new RelayCommand(ZoomIn, CanZoomIn));
            }
        }

        private RelayCommand _zoomOutCommand;
        public RelayCommand ZoomOutCommand
        {
            get
            {
                return _zoomOutCommand ?? (_zoomOutCommand = new RelayCommand(ZoomOut, CanZoomOut));
            }
        }

        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save));
            }
        }

        private RelayCommand _downloadCommand;
        public RelayCommand DownloadCommand
        {
            get
            {
                return _downloadCommand ?? (_downloadCommand = new RelayCommand(Download));
            }
        }

        /// <summary>
        /// Bound as a visibility string: "Visible" only when the form is editable, otherwise
        /// "Collapsed".
        /// </summary>
        private string _saveMode;
        public string SaveMode
        {
            get { return _saveMode; }
            set { Set(() => SaveMode, ref _saveMode, value); }
        }

        /// <summary>
        /// Removed from the form name when building the print file name; for example
        /// "Daily/Report.xft" becomes "DailyReportxft".
        /// </summary>
        private readonly char[] BAD_CHARS = { '?', '!', '@', '#', '$', '%', '*', '.', '\"', '/', '\\', '[', ']', ':', ';', '|', ',' };

        public EformAddEditViewModel() : base("Eform", "Add/Edit Eform", new ResourceIcon("DocumentGeometry"))
        {
            PropertyChanged += ViewModel_PropertyChanged;

            /* NB - DO NOT REMOVE THIS LINE. Telerik PDF viewer will throw a "could not find type" error if you try to run this application 
             * without explicitly initialising it here. More recent versions (2020.1.114+) fix this and means App.xaml is all you need to
             * initialise the application, but unfortunately, we haven't upgraded to the latest version yet, hence this hack.
             */
            PdfCommon.Initialize("YOUR_PDFIUM_LICENSE_KEY", null, null);
            _eformsFolder = ConfigurationManager.AppSettings["EformsFolder"];
            _headerFields = new List<string>();
            SaveMode = "Collapsed";
        }

        /// <summary>
        /// Any property change, such as ZoomLevel or PDFDocument, re-evaluates every command's
        /// CanExecute, so the zoom limits and Print availability stay current.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ZoomInCommand.RaiseCanExecuteChanged();
            ZoomOutCommand.RaiseCanExecuteChanged();
            PrintCommand.RaiseCanExecuteChanged();
            SaveCommand.RaiseCanExecuteChanged();
            DownloadCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// ZoomLevel is reset even when the parameters are null. A missing key or wrong type
        /// throws. PopulatePdfDocument is async void and is not awaited, so Refresh returns before
        /// the document and its data have loaded.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ZoomLevel = 1.0;
            Dictionary<string, object> parameters = (Dictionary<string, object>)parameter;
            if (parameters == null) return;
            _userName = (string)parameters["UserName"];
            var vesselId = (string)parameters["VesselId"];
            var vesselName = (string)parameters["VesselName"];
            _eformTemplate = parameters["EformTemplate"] as EformTemplate;
            _eformHistory = (EformHistory)parameters["EformHistory"];
            PDFDocumentEnabled = !(bool)parameters["IsInViewMode"];
            ReloadEforms += (EventHandler)parameters["ReloadEformsHandler"];
            if (_eformHistory == null)
            {
                CreateEformHistory(vesselId);
            }
            SaveMode = PDFDocumentEnabled ? "Visible" : "Collapsed";
            PopulatePdfDocument(vesselName);
        }

        /// <summary>
        /// The new record has no EformHistoryId; Save takes the id from the service response the
        /// first time it succeeds.
        /// </summary>
        private void CreateEformHistory(string vesselId)
        {
            _eformHistory = new EformHistory
            {
                EformTemplateId = _eformTemplate.EformTemplateId,
                VesId = vesselId
            };
        }

        /// <summary>
        /// Copies the stream into memory in 16 KB chunks until Read returns 0, because
        /// PdfDocument.Load is given a byte array on this path.
        /// </summary>
        private static byte[] ReadFully(Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The template comes from one of three sources: the template's own bytes, a URL, or a
        /// folder path, where ".xft" in the form name is replaced with ".pdf". Any load failure
        /// shows an alert and returns before field data is applied. After loading, the stored XML
        /// is fetched and each field is given the value of a matching element. Vessel_Name falls
        /// back to the vessel name passed in, and "Page" header names are collected.
        /// </summary>
        private async void PopulatePdfDocument(string vesselName)
        {
            try
            {
                if (_eformTemplate.TemplateByteStream != null)
                {
                    PDFDocument = PdfDocument.Load(_eformTemplate.TemplateByteStream, new PdfForms());
                }
                else
                {
                    var eformName = _eformTemplate.FormName.Replace(".xft", ".pdf");
                    if (_eformsFolder.StartsWith("http"))
                    {
                        var request = WebRequest.Create(_eformsFolder + eformName);
                        var response = request.GetResponse();
                        var eformTemplateStream = response.GetResponseStream();
                        byte[] byteArray = ReadFully(eformTemplateStream);
                        PDFDocument = PdfDocument.Load(byteArray, new PdfForms());
                    }
                    else
                    {
                        // The current validation callback is saved so the finally block can
                        // restore it, which keeps the override limited to this one load. The
                        // override accepts a certificate only with no errors or with chain errors
                        // alone.
                        bool apiSecurityBypass = Convert.ToBoolean(EndPoints.GetAppSetting("APISecurityBypass"));
                        var certificateValidation = ServicePointManager.ServerCertificateValidationCallback;
                        //add this to avoid a certification error when using an self-assigned certificate; it holds for this load only
                        if (apiSecurityBypass)
                        {
                            ServicePointManager.ServerCertificateValidationCallback = delegate (object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) 
                            { return sslPolicyErrors == SslPolicyErrors.None || sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors; };
                        }

                        try
                        {
                            PDFDocument = PdfDocument.Load(_eformsFolder + "\\" + eformName, new PdfForms());
                        }
                        finally
                        {
                            ServicePointManager.ServerCertificateValidationCallback = certificateValidation;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Error when loading PDF document: {ex.Message}");
                return;
            }

            var cancellationToken = new System.Threading.CancellationToken();
            var formData = await base.VMService.DataService.VesselServiceCoreAPI.GetEformHistoryFormData(_eformHistory.EformHistoryId, cancellationToken);
            // The returned text is written through a StreamWriter so XDocument can load it. An
            // empty result leaves an empty document, so no element matches and the template's own
            // values remain.
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(formData);
            writer.Flush();
            stream.Position = 0;

            var xDocument = new XDocument();
            if (stream.Length > 0)
            {
                xDocument = XDocument.Load(stream);
            }

            foreach (var field in PDFDocument.FormFill.InterForm.Fields)
            {
                var fieldComponents = field.FullName.Split('.');
                var fieldName = fieldComponents[fieldComponents.Length - 1].Replace(' ', '_');
                var fieldIndex = 0;

                // Example: the full name "form1.Page1.Crew_Name[2]" gives fieldIndex 2 and
                // fieldName "Crew_Name", so the third element named Crew_Name supplies the value.
                // IndexOf > 0 means a segment that begins with '[' is not treated as indexed.
                if (fieldComponents[fieldComponents.Length - 1].IndexOf('[') > 0)
                {
                    fieldIndex = int.Parse(fieldName.Substring(fieldName.IndexOf('[') + 1, fieldName.IndexOf(']') - fieldName.IndexOf('[') - 1));
                    fieldName = fieldName.Substring(0, fieldComponents[fieldComponents.Length - 1].IndexOf('['));
                }

                var index = 0;
                foreach (XElement element in xDocument.Descendants())
                {
                    if (fieldName != element.Name) continue;

                    if (index == fieldIndex)
                    {
                        field.Value = element.Value;
                        break;
                    }

                    index++;
                }

                if (fieldName.Equals("Vessel_Name") && string.IsNullOrWhiteSpace(field.Value))
                {
                    field.Value = vesselName;
                }

                if (fieldName.StartsWith("Page"))
                {
                    // For "Page2_Report_No" the header suffix is "Report_No", everything after the
                    // first underscore.
                    var headerField = fieldName.Substring(fieldName.IndexOf('_') + 1);
                    if (!_headerFields.Contains(headerField))
                    {
                        _headerFields.Add(headerField);
                    }
                }
            }

            // Taken after filling, so opening and closing an untouched form finds no changes.
            _uneditedData = SerialiseFormData()[2];
            _uneditedData = new string(_uneditedData.Where(c => !Char.IsControl(c)).ToArray());
        }

        /// <summary>
        /// Focus is taken off any field first, then each header suffix selects every field whose
        /// full name contains it, as a substring. The first of those supplies the value copied to
        /// all the others.
        /// </summary>
        private void UpdateHeaders()
        {
            PDFDocument.FormFill.ForceToKillFocus();

            foreach (var headerField in _headerFields)
            {
                var fields = PDFDocument.FormFill.InterForm.Fields.Where(x => x.FullName.Contains(headerField)).ToList();
                if (!fields.Any()) continue;

                var fieldValue = fields.First().Value;
                foreach (var field in fields)
                {
                    field.Value = fieldValue;
                }
            }
        }

        /// <summary>
        /// ZoomLevel starts at 1.0 and moves in 0.1 steps, so zooming is bounded to roughly 0.5 to
        /// 2.5, with floating-point drift on the exact endpoints.
        /// </summary>
        private bool CanZoomIn()
        {
            return ZoomLevel < 2.5;
        }

        private void ZoomIn()
        {
            ZoomLevel += 0.1;
        }

        private bool CanZoomOut()
        {
            return ZoomLevel > 0.5;
        }

        private void ZoomOut()
        {
            UpdateHeaders();
            ZoomLevel -= 0.1;
        }

        private bool CanPrint()
        {
            return PDFDocument != null;
        }

        private void Print()
        {
            UpdateHeaders();

            PrintAsync();
        }

        /// <summary>
        /// The file name is the form name with BAD_CHARS removed, plus a timestamp using a 12-hour
        /// "hh", plus ".pdf". The document is saved to memory, rewound and handed to the document
        /// service, which is told not to hide the file so it opens for printing.
        /// </summary>
        private async void PrintAsync()
        {
            string filenameForDownload = string.Concat(_eformTemplate.FormName.Split(BAD_CHARS, StringSplitOptions.RemoveEmptyEntries));
            filenameForDownload = filenameForDownload + DateTime.Now.ToString("yyyyMMdd_hhmmss") + ".pdf";

            MemoryStream stream = new MemoryStream();
            PDFDocument.Save(stream, SaveFlags.NoIncremental, 0);
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            var documentResult = new ShipSureDocumentDownloadResponse()
            {
                ByteStream = stream,
                Identifier = filenameForDownload
            };

            AddIsBusy();
            await base.VMService.DataService.DocumentService.ProcessDocumentDownload(documentResult, new ProgressIndicator(), new CustomQueueRequest()
            {
                HideDownloadedDocumentOnUI = false // open file as it is printing
            });
            RemoveIsBusy();
        }

        /// <summary>
        /// The suggested file name is the form name without "/" followed by the record's KeyName.
        /// Nothing is written when the dialog is cancelled.
        /// </summary>
        private void Download()
        {
            UpdateHeaders();

            var dialog = new System.Windows.Forms.SaveFileDialog()
            {
                FileName = _eformTemplate.FormName.Replace("/", "") + _eformHistory.KeyName,
                Filter = $"{string.Empty} PDF Files|*{".pdf"}"
            };

            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                PDFDocument.Save(dialog.FileName, SaveFlags.NoIncremental, 0);
            }
            else
            {
                dialog.FileName = string.Empty;
            }
        }

        /// <summary>
        /// Headers are synced before serialising, so repeated header fields are stored with one
        /// value. DateCompleted comes from the Report_Date field when DateTime.TryParse accepts it,
        /// and otherwise from the current time, for example when the field is empty. The record's
        /// existing id is kept; only a new record takes the id from the response.
        /// </summary>
        private async void Save()
        {
            UpdateHeaders();
            var formData = SerialiseFormData();
            _eformHistory.KeyName = formData[0];
            _eformHistory.FormData = formData[2];

            _eformHistory.UpdatedBy = _userName;
            _eformHistory.UpdatedOn = DateTime.Now;
            _eformHistory.DateCompleted = DateTime.TryParse(formData[1], out DateTime reportDate) ? reportDate : DateTime.Now;

            AddIsBusy();
            try
            {
                /* NB - the responsibility for releasing the cancelation token belongs to the
                 * calling method but since we always expect the cancellation token to be present here
                 * rather than passing it as a parameter or letting it be null, we explicitly call
                 * ReleaseCurrentCancelationToken before initialising it.
                 */
                ReleaseCurrentCancelationToken();
                var cancellationToken = CreateCurrentCancelationToken();
                var response = await VMService.DataService.VesselServiceCoreAPI.CreateUpdateEform(_eformHistory, cancellationToken);
                if (response != null && response.OperationSuccess)
                {
                    _eformHistory.EformHistoryId = _eformHistory.EformHistoryId == null ? response.Result.EformHistoryId : _eformHistory.EformHistoryId;
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Eform successfully saved");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot save Eform");
                }
            }
            catch (OperationCanceledException) { }
            
            // update the uneditedData variable to match the latest saved version (TRI-16434)
            _uneditedData = SerialiseFormData()[2];
            // This baseline refresh runs whether the save succeeded, was refused or was cancelled.
            _uneditedData = new string(_uneditedData.Where(c => !Char.IsControl(c)).ToArray());

            RemoveIsBusy();
        }

		/// <summary>
		/// Empty form text, as when no document is loaded, or text equal to the baseline closes at
		/// once. Otherwise the user is asked, and "Yes" copies the current text into the baseline
		/// before closing so that Cleanup sees no changes.
		/// </summary>
		public override void Close()
        {
            var formData = ReadFormText();
            if (string.IsNullOrWhiteSpace(formData) || formData.Equals(_uneditedData))
            {
                LocalClose();
            }
            else
            {
                var confirmParams = new DialogParameters
                {
                    Content = "Do you want to abandon your unsaved changes?",
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Closed = value =>
                    {
                        if (object.Equals(value, true))
                        {
                            _uneditedData = formData;
                            LocalClose();
                        }
                    }
                };
                VMService.DialogService.Confirm(confirmParams);
            }
        }

        private void LocalClose()
        {
            ClearIsDirty();
            base.Close();
        }

        /// <summary>
        /// With unsaved changes the view is only marked dirty and nothing is released. Otherwise
        /// ReloadEforms is raised, the history and PDF document are released and the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
           var formData = ReadFormText();

            ClearIsDirty();

            if (!string.IsNullOrWhiteSpace(formData) && !formData.Equals(_uneditedData)) 
            {
                AddIsDirty();
            }
            else
            {
                if (ReloadEforms != null)
                {
                    ReloadEforms(this, null);

                    if (ReloadEforms != null)
                        ReloadEforms -= ReloadEforms;
                }

                _eformHistory = null;
                SaveMode = "Collapsed";
                if (_pdfDocument != null)
                {
                    _pdfDocument.Dispose();
                }
                
                base.Cleanup();
            }
        }

        /// <summary>
        /// Returns an empty string when there is no document or form fill; Close and Cleanup treat
        /// that as no changes.
        /// </summary>
        private string ReadFormText()
        {
            if (PDFDocument == null || PDFDocument.FormFill == null) return String.Empty;

            PDFDocument.FormFill.ForceToKillFocus();

            var formData = SerialiseFormData()[2];
            formData = new string(formData.Where(c => !Char.IsControl(c)).ToArray());

            return formData;
        }

        /// <summary>
        /// Returns three entries: [0] is the value of the template's KeyField, [1] is Report_Date,
        /// and [2] is the XML. The "[n]" suffix is dropped, so repeated fields become repeated
        /// elements in field order, which PopulatePdfDocument maps back by occurrence. When several
        /// fields match KeyField or Report_Date, the last one wins.
        /// </summary>
        private List<string> SerialiseFormData()
        {
            var keyName = string.Empty;
            var reportDate = string.Empty;
            var formData = new List<XElement>();

            foreach (Patagames.Pdf.Net.PdfField field in PDFDocument.FormFill.InterForm.Fields)
            {
                var fieldComponents = field.FullName.Split('.');
                var fieldName = fieldComponents[fieldComponents.Length - 1].Replace(' ', '_');

                if (fieldComponents[fieldComponents.Length - 1].IndexOf('[') > 0)
                {
                    fieldName = fieldName.Substring(0, fieldComponents[fieldComponents.Length - 1].IndexOf('['));
                }

                formData.Add(new XElement(fieldName, field.Value));

                if (fieldName.Equals(_eformTemplate.KeyField))
                {
                    keyName = field.Value;
                }

                if (fieldName.Equals("Report_Date"))
                {
                    reportDate = field.Value;
                }
            }

            XElement root = new XElement("ROOT", formData);
            StringWriter sw = new StringWriter();
            XmlTextWriter xw = new XmlTextWriter(sw);
            root.WriteTo(xw);
            var rootString = sw.ToString();

            // The generated <ROOT> and </ROOT> tags are replaced by fixed XFA package opening and
            // closing markup, so the stored data is wrapped in that package.
            rootString = rootString.Replace("<ROOT>", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
                "  <?xfa generator=\"FF99V250_01\"?>" +
                "  <jfxpf:XPF xmlns:jfxpf=\"http://www.xfa.com/schema/xml-package\">" +
                "  <jfxpf:Package>" +
                "  <jfxpf:Resource Location=\"default.xml\">" +
                "  <jfxpf:Content ContentType=\"text/xml\" Location=\"default.xml\">" +
                "  <xfa:Data xmlns:xfa=\"http://www.xfa.com/schema/xfa-data\">" +
                "  <xfa:DataGroup>" +
                "  <?jetform ^Dat ^page Page1?>");
            rootString = rootString.Replace("</ROOT>", "</xfa:DataGroup>" +
                "  </xfa:Data>" +
                "  </jfxpf:Content>" +
                "  </jfxpf:Resource>" +
                "  </jfxpf:Package>" +
                "  </jfxpf:XPF>");

            return new List<string>() { keyName, reportDate, rootString };
        }    
    }
}
