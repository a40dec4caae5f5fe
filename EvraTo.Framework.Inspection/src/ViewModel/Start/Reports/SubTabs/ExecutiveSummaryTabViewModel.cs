/*
 * Runs the executive summary tab of an inspection report. It loads the summary text and the cover
 * photograph for the vessel and inspection taken from the tab parameter, and lets the user edit
 * the summary, copy findings into it, and add, view or delete the cover photo. Refresh first reads
 * the ids, then starts GetTabDetails without awaiting it; that chain loads the size limit, the
 * cover, the summary and the allowed extensions in turn. The editor and upload views are opened
 * through navigation and report back through Messenger keys. The constructor registers those keys
 * and Cleanup removes them; their handlers trigger a reload or SaveCoverPhotographAsync. Command
 * availability rests on shared state (button accessibility, vessel management, the parameter's
 * deleted flag and the loaded cover details), so RaiseCommandChanges runs after loads, deletes and
 * accessibility changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Marine.Document;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports.SubTabs
{
    /// <summary>
    /// This class contains properties that a View can data bind to.
    /// </summary>
    public class ExecutiveSummaryTabViewModel : TabItemViewModel<VesselInspectionItemViewModel>
    {
        #region Properties and Command backing field

        /// <summary>
        /// Summary text as shown in the editor; after a load it is either empty or a full HTML
        /// document.
        /// </summary>
        private string _summary;
        /// <summary>
        /// Vessel id copied from the parameter entity by ExtractParameters; the cover, size-limit,
        /// save and findings requests read it.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Inspection id from the parameter entity; when it is empty, the summary load is skipped
        /// and AddNewPhotograph shows no dialog.
        /// </summary>
        private string _inspectionId;
        /// <summary>
        /// Server record of the current cover photo; null means no cover is linked. Delete, view
        /// and the can-execute checks all read it.
        /// </summary>
        private InspectionSectionRatingDocument _coverPhotographDetails;
        private ImageSource _coverPhotograph;
        private string _viewId;
        /// <summary>
        /// Document id received from the picker or upload view, kept here for
        /// SaveCoverPhotographAsync to send.
        /// </summary>
        private string _datId;
        /// <summary>
        /// Stays null until GetAllowedFileExtensions completes, which is the last step of
        /// GetTabDetails; until then the built-in image filter and the global size limit apply.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails = null;
        /// <summary>
        /// Vessel profile upload limit in kilobytes. Null means no profile limit was loaded, and
        /// CanUploadFiles then falls back to per-extension or global limits.
        /// </summary>
        private int? _maxAttachmentSizeAllowed = null;

        /// <summary>
        /// Gets/sets Summary.
        /// </summary>
        public string Summary
        {
            get { return _summary; }
            // Set raises PropertyChanged only when the value differs, so the bound editor updates
            // only on a real change.
            set { Set(() => Summary, ref _summary, value); }
        }

        /// <summary>
        /// Image bound to the view; it is null when no cover is linked or the download was
        /// cancelled.
        /// </summary>
        public ImageSource CoverPhotograph
        {
            get { return _coverPhotograph; }
            set { Set(() => CoverPhotograph, ref _coverPhotograph, value); }
        }

        private bool _isCoverPhotographAdded;
        /// <summary>
        /// Has no setter, so each writer of the backing field must raise PropertyChanged for it by
        /// hand.
        /// </summary>
        public bool IsCoverPhotographAdded
        {
            get
            {
                return _isCoverPhotographAdded;
            }
        }

        private bool _enableAddAttachment = false;
        /// <summary>
        /// Read-only for bindings; SetButtonsAccessibility and Refresh write the field directly and
        /// raise the change themselves.
        /// </summary>
        public bool EnableAddAttachment
        {
            get { return _enableAddAttachment; }
        }

        /// <summary>
        /// Set only by SetButtonsAccessibility. It gates every editing command and is also passed
        /// on to the views opened from this tab.
        /// </summary>
        private bool _areButtonsAccessible = false;
        public bool AreButtonsAccessible
        {
            get { return _areButtonsAccessible; }
            set { Set(() => AreButtonsAccessible, ref _areButtonsAccessible, value); }
        }

        /// <summary>
        /// While false, CanAddPhotograph and CanDeleteCoverPhotograph both return false, so edit,
        /// copy, add and delete stay disabled however the report's accessibility is set.
        /// </summary>
        private bool _isVesselInManagement = false;
        public bool IsVesselInManagement
        {
            get { return _isVesselInManagement; }
            set { Set(() => IsVesselInManagement, ref _isVesselInManagement, value); }
        }

        private RelayCommand _editExecutiveSummaryCommand;
        public RelayCommand EditExecutiveSummaryCommand
        {
            get
            {
                // Editing the summary is guarded by the same rule as adding a photo.
                return _editExecutiveSummaryCommand ?? (_editExecutiveSummaryCommand = new RelayCommand(
                                                                                                       EditExecutiveSummary,
                                                                                                       CanAddPhotograph));
            }
        }

        /// <summary>
        /// Created on first read and reused, so the view and RaiseCommandChanges work with the same
        /// instance.
        /// </summary>
        private RelayCommand _deleteCoverPhotographCommand;
        public RelayCommand DeleteCoverPhotographCommand
        {
            get
            {
                return _deleteCoverPhotographCommand ?? (_deleteCoverPhotographCommand = new RelayCommand(
                                                                                                           DeleteCoverPhotograph,
                                                                                                           CanDeleteCoverPhotograph));
            }
        }

        /// <summary>
        /// Viewing does not use the edit rule, so a read-only report still lets the user open an
        /// existing cover.
        /// </summary>
        private RelayCommand _viewCoverPhotographCommand;
        public RelayCommand ViewCoverPhotographCommand
        {
            get
            {
                return _viewCoverPhotographCommand ?? (_viewCoverPhotographCommand = new RelayCommand(
                                                                                                      ViewCoverPhotograph,
                                                                                                      CanViewCoverPhotograph));
            }
        }

        /// <summary>
        /// Shares CanAddPhotograph with edit, copy and add-from-existing, so all four turn on and
        /// off together.
        /// </summary>
        private RelayCommand _addNewPhotographCommand;
        public RelayCommand AddNewPhotographCommand
        {
            get
            {
                return _addNewPhotographCommand ?? (_addNewPhotographCommand = new RelayCommand(
                                                                                                AddNewPhotograph,
                                                                                                CanAddPhotograph));
            }
        }

        /// <summary>
        /// Opens the picker of existing documents; the chosen one is saved through the
        /// RefreshAttachments message.
        /// </summary>
        private RelayCommand _addPhotographFromExistingCommand;
        public RelayCommand AddPhotographFromExistingCommand
        {
            get
            {
                return _addPhotographFromExistingCommand ?? (_addPhotographFromExistingCommand = new RelayCommand(
                                                                                                                  AddPhotographFromExisting,
                                                                                                                  CanAddPhotograph));
            }
        }

        /// <summary>
        /// Loads finding descriptions and opens the summary editor with them.
        /// </summary>
        private RelayCommand _copyFindingDetailCommand;
        public RelayCommand CopyFindingDetailCommand
        {
            get
            {
                return _copyFindingDetailCommand ?? (_copyFindingDetailCommand = new RelayCommand(
                                                                                                  CopyFindingDetail,
                                                                                                  CanAddPhotograph));
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the ExecutiveSummaryTabViewModel class.
        /// </summary>
        public ExecutiveSummaryTabViewModel(INavigationContext context, EvraTo.Contracts.DtoClasses.Inspection inspectionSummary) :
            base(context, "VIEW EXECUTIVE SUMMARY", false, false)
        {
            // The id is copied here so that Cleanup unregisters with the same key used below.
            this._viewId = this.ID;
            // The key starts with this tab's ID, the same value sent as ParentId when the editor
            // opens, so messages meant for other tabs do not reach this handler.
            Messenger.Default.Register<bool>(this, this.ID + "RefreshExecutiveSummary",
                                             RefreshExecutiveSummary);
            // Listens on the ID-prefixed key as well as on the shared key registered next; both
            // run the same reload.
            Messenger.Default.Register<bool>(this, this.ID + "RefreshCoverPhotograph",
                                             RefreshCoverPhotograph);
            // Also listens on the shared key with no view id, so a refresh sent from any view
            // reloads this tab's photo.
            Messenger.Default.Register<bool>(this, "RefreshCoverPhotograph",
                                             RefreshCoverPhotograph);
            // The picker and upload views send the saved document on this key; it has this tab's
            // id, so only this instance saves it.
            Messenger.Default.Register<EntityChangedMessage<DocumentDetailViewModel>>(this, "RefreshAttachments" + this._viewId, SaveCoverPhotographDetail);
            // Runs before any Refresh. _enableAddAttachment is still false here, so the combined
            // flag stays false until Refresh reads the permission.
            SetButtonsAccessibility(inspectionSummary);
        }

        /// <summary>
        /// Parameterless constructor for the designer; it registers no messages and never calls
        /// Refresh.
        /// </summary>
        public ExecutiveSummaryTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "VIEW EXECUTIVE SUMMARY", false)
        {
            // Outside design mode this constructor leaves every field at its default, with no ids
            // and no listeners.
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
                Summary =
                    "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"><html xmlns=\"http://www.w3.org/1999/xhtml\"><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /><title>Untitled</title><style type=\"text/css\">\r\np { margin-top: 0px;margin-bottom: 0px;line-height: 1.15; } \r\nbody { font-family: 'Segoe UI';font-style: Normal;font-weight: normal;font-size: 13.33px; } \r\n.Normal { telerik-style-type: paragraph;telerik-style-name: Normal;border-collapse: collapse; } \r\n.TableNormal { telerik-style-type: table;telerik-style-name: TableNormal;border-collapse: collapse; } \r\n.NormalWeb { telerik-style-type: paragraph;telerik-style-name: NormalWeb;margin-top: 6.66px;margin-bottom: 6.66px;border-collapse: collapse; } \r\n.p_BD91478D { telerik-style-type: local;margin-top: 0px;text-indent: 0px;text-align: left; } \r\n.s_C70841A4 { telerik-style-type: local;font-family: 'Segoe UI';font-style: Normal;font-weight: normal;font-size: 12px;color: #333333; } </style></head><body><p class=\"NormalWeb p_BD91478D\"><span class=\"s_C70841A4\">The Writer visited the Ship during discharging of condensate in Antwerp which was completed without any difficulties.</span></p><p class=\"NormalWeb p_BD91478D\"><br /></p><p class=\"NormalWeb p_BD91478D\"><span class=\"s_C70841A4\">The Master, Mr John Sample and Chief Engineer, Mr Peter Example, keep very good overall control of Ships Staff.</span></p><p class=\"NormalWeb p_BD91478D\"><br /></p><p class=\"NormalWeb p_BD91478D\"><span class=\"s_C70841A4\">The Ship uplifted 850 MT of VLSFO and 160 MT of ULSMGO at this time.&nbsp; All sampling points are clearly identified, the Chief Engineer was instructed to mark them for easy reference. .&nbsp;</span></p><p class=\"NormalWeb p_BD91478D\"><br /></p><p class=\"NormalWeb p_BD91478D\"><br /></p><p class=\"NormalWeb p_BD91478D\"><span class=\"s_C70841A4\">Overall Condition / Maintenance works is progressed in all departments.</span></p><p class=\"NormalWeb p_BD91478D\"><br /></p><p class=\"NormalWeb p_BD91478D\"><span class=\"s_C70841A4\">Structural Condition / There are no structural defects.</span></p><p class=\"NormalWeb p_BD91478D\"><br /></p><p class=\"NormalWeb p_BD91478D\"><span class=\"s_C70841A4\">Operational Condition / The operational condition is good.&nbsp;&nbsp; &nbsp;</span></p><p class=\"NormalWeb p_BD91478D\"><br /></p><p class=\"NormalWeb p_BD91478D\"><span class=\"s_C70841A4\">Performance / It is monitored and reported to both V Ships UK and Northwind Shipping.</span></p><p class=\"NormalWeb p_BD91478D\"><br /></p><p class=\"NormalWeb p_BD91478D\"><span class=\"s_C70841A4\">Significant Problems / None.</span></p><p class=\"NormalWeb p_BD91478D\"><br /></p><p class=\"NormalWeb p_BD91478D\"><span class=\"s_C70841A4\">Projects &amp; Upgrades / Installation of ballast water treatment plant is in hand by Northwind Shipping direct.&nbsp; The Ship received USCG Extension Letter with regards of installation of BWTP latest by 5th June 2021.&nbsp; 2020 SIP was delivered onboard, IHM maintenance plan is in hand.&nbsp;</span></p><p class=\"NormalWeb p_BD91478D\"><br /></p><p class=\"NormalWeb p_BD91478D\"><br /></p><p class=\"NormalWeb p_BD91478D\"><span class=\"s_C70841A4\">Environmental Management / Testing of the oily water separator 15 PPM alarm, engine room bilge alarms, fire flaps, main engine oil mist detector, emergency fire pump, emergency diesel generator, emergency steering and port side life boat engine was successfully completed at this time.&nbsp; One section of oily water separator discharging pipe was removed, internally inspected and found clean being without any oily traces).&nbsp; The pipe was&nbsp; internally coated using white paint, refitted, flange seals replaced&nbsp; and&nbsp; corresponding numbers recorded.&nbsp;&nbsp;</span></p><p class=\"NormalWeb p_BD91478D\"><br /></p><p class=\"NormalWeb p_BD91478D\"><br /></p><p class=\"NormalWeb p_BD91478D\"><br /></p><p class=\"NormalWeb p_BD91478D\"><span class=\"s_C70841A4\">Concerns &amp; Risks / None.</span></p><p class=\"NormalWeb \"><span>&nbsp;</span></p></body></html>";

            }
        }

        /// <summary>
        /// Called with the selected inspection item; the work uses this.Parameter rather than the
        /// argument.
        /// </summary>
        public override void Refresh(VesselInspectionItemViewModel parameter)
        {
            // The ids must be current before GetTabDetails builds its requests; otherwise the
            // loads would use the previous inspection.
            ExtractParameters();
            // The permission is read again on each refresh and replaces the value that
            // SetButtonsAccessibility combined with accessibility in the constructor, so the
            // refreshed flag no longer includes the report's editable-by rule.
            this._enableAddAttachment = base.VMService.ModuleService.GetSecurityKey("Inspection", "9D8D8D64-872F-457D-8A2A-0A46592760C7").Permission;
            base.RaisePropertyChanged(() => EnableAddAttachment);
            // Runs without waiting; loading goes on in the background and the tab's busy counter
            // shows progress.
            var task = this.GetTabDetails();
        }

        /// <summary>
        /// Decides whether editing is allowed. Example: VstReportEditableBy "V" in the vessel view
        /// gives true, while "O" in the vessel view gives false, and a value such as "X" gives
        /// false in both views.
        /// </summary>
        private void SetButtonsAccessibility(EvraTo.Contracts.DtoClasses.Inspection inspection)
        {
            // Reset first so that the property is always set again, including when the inspection
            // is null.
            this.AreButtonsAccessible = false;
            if (inspection != null &&
                !string.IsNullOrWhiteSpace(inspection.TplId) &&
                !string.IsNullOrWhiteSpace(inspection.IalIdReportStatus))
            {
                 // "V" reports are editable only from the vessel view and "O" reports only outside
                 // it; any other value leaves the buttons off.
                 AreButtonsAccessible = ((inspection.VstReportEditableBy == "V"
                                                          && base.IsVesselView) ||
                                                          (inspection.VstReportEditableBy == "O"
                                                          && !base.IsVesselView));
            }
            else
            {
                // An inspection without a template or report status, or no inspection at all, is
                // treated as freely editable.
                AreButtonsAccessible = true;
            }

            // Add attachment needs both the permission and editable buttons.
            _enableAddAttachment = EnableAddAttachment && AreButtonsAccessible;
            // Raised by hand because EnableAddAttachment has no setter.
            base.RaisePropertyChanged(() => EnableAddAttachment);
            // The accessibility flag feeds the can-execute checks, so the buttons are re-queried
            // right away.
            RaiseCommandChanges();
        }

        /// <summary>
        /// The size limit is loaded first; the allowed extensions come last, so a photo chosen
        /// before loading ends falls back to the default filter and size.
        /// </summary>
        private async Task GetTabDetails()
        {
            // Each step awaits the one before it. An exception other than cancellation ends the
            // chain, and since Refresh does not await the task, the remaining loads do not run.
            await GetMaxAttachmentSize();
            await GetCoverPhotograph();
            await GetExecutiveSummary();
            await GetAllowedFileExtensions();
        }

        private async Task GetMaxAttachmentSize()
        {
            // The size limit is asked for this vessel's profile and the fixed extension id that is
            // also used for the allowed extensions and uploads.
            MaxAttachmentSizeRequest request = new MaxAttachmentSizeRequest()
            {
                VesselId = this._vesselId,
                ExtId = "GLAS00000137",
            };

            // A default token cannot be cancelled, so this call is not stopped when the tab's
            // current token is replaced.
            CancellationToken token = default(CancellationToken);

            try
            {
                if (request != null)
                {
                    // Stored in kilobytes; it may come back null, which keeps the fallback limits
                    // in CanUploadFiles.
                    _maxAttachmentSizeAllowed = await VMService.DataService.SSMarineDocumentAPI.GetMaxAttachmentSizeByVesselProfile(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

        }

        /// <summary>
        /// Fills the extension list that AddNewPhotograph turns into dialog filters and that
        /// CanUploadFiles uses for per-extension size limits.
        /// </summary>
        private async Task GetAllowedFileExtensions()
        {
            // Creates a token without releasing the previous one, unlike the other loaders, so it
            // shares the token created by the summary load before it.
            var token = CreateCurrentCancelationToken();
            string etxId = "GLAS00000137";

            try
            {
                // A cancelled request leaves the previous list, or null, in place.
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension(etxId, null, token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Loads the summary text for the current inspection and shows the tab as busy while it
        /// runs.
        /// </summary>
        private async Task GetExecutiveSummary()
        {
            this.AddIsBusy();
            // Cancels any earlier request from this tab before starting a new one; every loader
            // that does this also cancels the others still running.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            try
            {
                // Without an inspection id no request is made and Summary keeps its previous text.
                if (!string.IsNullOrWhiteSpace(this._inspectionId))
                {
                    this.Summary =
                        await
                        this.VMService.DataService.VesselServiceCoreAPI.GetInspectionReportExecutiveSummary(this._inspectionId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs in finally, so the busy count drops on success, on cancellation and on any
                // other exception.
                this.RemoveIsBusy();
            }

            // A summary not already stored as a full HTML document is wrapped as HTML so the
            // editor can show it; an empty summary is left as is.
            if (!string.IsNullOrWhiteSpace(this.Summary))
            {
                // The check is a prefix test, so HTML stored without a leading DOCTYPE is wrapped
                // again as if it were plain text.
                if (!this.Summary.StartsWith("<!DOCTYPE html"))
                {
                    this.Summary = SharedFunctions.GetJobDescriptionInHtmlFormat(this.Summary);
                }
            }
        }

        /// <summary>
        /// Ids stay at their previous values when no parameter or entity is given.
        /// </summary>
        private void ExtractParameters()
        {
            // Reads the ids the loaders and navigation use; Refresh calls it before each load.
            if (this.Parameter != null && this.Parameter.Entity != null)
            {
                this._vesselId = this.Parameter.Entity.VesselId;
                this._inspectionId = this.Parameter.Entity.InspectionId;
            }
        }

        /// <summary>
        /// Opens the summary editor for this inspection; ParentId carries this tab's ID so the
        /// editor's reply can match the ID-prefixed refresh key.
        /// </summary>
        private void EditExecutiveSummary()
        {
            InspectionNavigationParameter navigationParameter = new InspectionNavigationParameter { InspectionId = this._inspectionId, ParentId = this.ID };
            base.VMService.ModuleNavigationService.Inspection.NavigateUpdateExecutiveSummary(this.NavigationContext, navigationParameter);
        }

        /// <summary>
        /// A false flag means the save did not succeed, and the current text is kept.
        /// </summary>
        private void RefreshExecutiveSummary(bool saveSuccess)
        {
            if (saveSuccess)
            {
                // Not awaited; the reload runs on while the message handler returns.
                var task = this.GetExecutiveSummary();
            }
        }

        /// <summary>
        /// Looks up the cover record and then downloads its image. Both requests share one token,
        /// so cancelling it stops either stage.
        /// </summary>
        private async Task GetCoverPhotograph()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancellationToken = this.CreateCurrentCancelationToken();
            // The attribute id picks the tanker inspection report, the same value
            // SaveCoverPhotographAsync sends as VlkId.
            var request = new InspectionRatingDocumentRequest
                              {
                                  VesselId = this._vesselId,
                                  VstId = this._inspectionId,
                                  InspectionReportAttributeId =
                                      EnumsHelper.GetKeyValue(InspectionReportAttribute.TankerInspectionReport)
                              };
            try
            {
                // Both ids are needed; when either is blank no lookup runs and the earlier details
                // are reused below.
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.VstId))
                {
                    this._coverPhotographDetails = await VMService.DataService.VesselServiceCoreAPI.GetCoverPhotographDetails(request, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // Details are kept from the previous load when the request was skipped or cancelled,
            // so an old photo can remain shown.
            if (this._coverPhotographDetails != null)
            {
                this._isCoverPhotographAdded = true;
                // The category follows the record's DctId: the high-resolution cover category when
                // it matches, otherwise the cover image category. The file type is the enum member
                // whose key value equals the file's extension, for example ".jpg"; when none
                // matches exactly, FirstOrDefault returns the enum's default value.
                var cloudDocumentRequest = new CloudDocumentDownloadRequest
                                               {
                                                   Identifier = this._coverPhotographDetails.EttId,
                                                   DocumentCategory = this._coverPhotographDetails.DctId == EnumsHelper.GetKeyValue(DocumentCategoryType.HighResolutionCoverPhoto) ? DocumentCategory.InspectionEvidenceHighResolutionCoverPhotograph : DocumentCategory.InspectionEvidenceCoverImage,
                                                   DocumentFileType =
                                                       EnumsHelper.GetValues<DocumentFileType>().FirstOrDefault(
                                                           x => EnumsHelper.GetKeyValue(x) == Path.GetExtension(this._coverPhotographDetails.CloudFileName)),
                                               };
                // A second busy count covers the download, kept separate from the lookup above.
                this.AddIsBusy();
                try
                {
                    // On cancellation CoverPhotograph keeps its old image while
                    // _isCoverPhotographAdded is already true.
                    this.CoverPhotograph =
                        await VMService.DataService.DocumentService.GetCloudImageEntityDocument(cloudDocumentRequest, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
            else
            {
                // Clearing both keeps the image and the flag in step when no cover is linked.
                this.CoverPhotograph = null;
                this._isCoverPhotographAdded = false;
            }
            // Add, delete and view depend on the photo state, so command states are refreshed
            // after every load.
            base.RaisePropertyChanged(() => IsCoverPhotographAdded);
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Runs for both the ID-prefixed and the shared refresh key; a false flag is ignored.
        /// </summary>
        private void RefreshCoverPhotograph(bool saveSuccess)
        {
            if (saveSuccess)
            {
                var task = this.GetCoverPhotograph();
            }
        }


        /// <summary>
        /// Makes WPF query CanExecute again on each command; the command getters create any
        /// instance that does not exist yet.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (this.EditExecutiveSummaryCommand != null)
            {
                this.EditExecutiveSummaryCommand.RaiseCanExecuteChanged();
            }
            if (this.CopyFindingDetailCommand != null)
            {
                this.CopyFindingDetailCommand.RaiseCanExecuteChanged();
            }

            if (this.AddNewPhotographCommand != null)
            {
                this.AddNewPhotographCommand.RaiseCanExecuteChanged();
            }

            if (this.AddPhotographFromExistingCommand != null)
            {
                this.AddPhotographFromExistingCommand.RaiseCanExecuteChanged();
            }

            if (this.DeleteCoverPhotographCommand != null)
            {
                this.DeleteCoverPhotographCommand.RaiseCanExecuteChanged();
            }

            if (this.ViewCoverPhotographCommand != null)
            {
                this.ViewCoverPhotographCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Unlike add, delete also needs the record loaded, since DeleteCoverPhotographAsync sends
        /// that record.
        /// </summary>
        private bool CanDeleteCoverPhotograph()
        {
            // Delete needs a loaded photo, an undeleted inspection, editable buttons and a vessel
            // in management.
            return this._isCoverPhotographAdded && _coverPhotographDetails != null && Parameter != null && !Parameter.IsDeleted && this.AreButtonsAccessible && this.IsVesselInManagement;
        }

        /// <summary>
        /// A null parameter or a deleted inspection disables every editing command.
        /// </summary>
        private bool CanAddPhotograph()
        {
            return Parameter != null && !Parameter.IsDeleted && this.AreButtonsAccessible && this.IsVesselInManagement;
        }

        private void DeleteCoverPhotograph()
        {
            // The delete runs only when the user confirms; cancelling the dialog changes nothing.
            VMService.DialogService.Confirm("Are you sure you want to delete cover photograph?", delete =>
                                                                                          {
                                                                                              // The dialog passes back an object, which is turned
                                                                                              // into a bool here.
                                                                                              if (Convert.ToBoolean(delete))
                                                                                              {
                                                                                                  // Started without waiting, so the confirm callback
                                                                                                  // returns while the delete runs.
                                                                                                  var task = DeleteCoverPhotographAsync();
                                                                                              }
                                                                                          });
        }

        /// <summary>
        /// Deletes the cover link on the server, removes the cloud file when this tab uploaded it,
        /// then clears local state.
        /// </summary>
        private async Task DeleteCoverPhotographAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            try
            {
                // With either id missing no request is sent, response stays null, and the error
                // alert below is shown.
                if (_coverPhotographDetails != null &&
                    !string.IsNullOrWhiteSpace(_coverPhotographDetails.VesId) &&
                    !string.IsNullOrWhiteSpace(_coverPhotographDetails.VseId))
                {

                    response = await VMService.DataService.VesselServiceCoreAPI.DeleteCoverPhotograph(_coverPhotographDetails,
                                                                                                      cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled request leaves response null and is reported as a failure.
            if (response != null && response.OperationSuccess)
            {
                // The cloud file is deleted only for a high-resolution cover photo uploaded by the
                // cover-photo submodule; other images linked as cover keep their files.
                if (_coverPhotographDetails != null &&
                    !string.IsNullOrWhiteSpace(_coverPhotographDetails.DctId) &&
                    _coverPhotographDetails.DctId ==
                    EnumsHelper.GetKeyValue(DocumentCategoryType.HighResolutionCoverPhoto) &&
                    _coverPhotographDetails.SsmId == EnumsHelper.GetKeyValue(SubModule.InspectionCoverPhoto))
                {
                    // Awaited before the success alert, so that alert appears only after the cloud
                    // delete has finished.
                    await DeleteCoverPhotographFromCloud();
                }

                VMService.DialogService.AlertOnUI(MessageType.Information, "Cover Photograph deleted successfully.");
                // Local state is cleared only after a successful server delete; on failure the
                // photo stays shown.
                _coverPhotographDetails = null;
                CoverPhotograph = null;
                _isCoverPhotographAdded = false;
                base.RaisePropertyChanged(() => IsCoverPhotographAdded);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Delete Cover Photograph failed.");
            }
            // Runs on both outcomes so delete and view reflect whether a cover remains.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Builds a document view model from the cover record so that its Delete can remove the
        /// stored file.
        /// </summary>
        private async Task DeleteCoverPhotographFromCloud()
        {
            if (_coverPhotographDetails != null)
            {
                // Uses the cover-photo submodule and the high-resolution category, matching how
                // AddNewCoverPhotograph uploads the file.
                var attachmentParameters = new AttachmentParameters
                                                  {
                                                      SourceId = _coverPhotographDetails.SourceId,
                                                      DocumentSubModule = SubModule.InspectionCoverPhoto,
                                                      Category = DocumentCategory.InspectionEvidenceHighResolutionCoverPhotograph,
                                                      GetThumbnailData = false
                                                  };
                // CreatedDate must have a value: reading .Value on an empty nullable throws
                // InvalidOperationException.
                DocumentDetailViewModel coverPhotograph =
                    new DocumentDetailViewModel(new DocumentDetail
                                                        {
                                                            CanRequestDocument = _coverPhotographDetails.CanRequestDocument,
                                                            CategoryName = _coverPhotographDetails.ImageTypeDescription,
                                                            CloudDocumentStatus =
                                                                _coverPhotographDetails.CloudDocumentStatus,
                                                            CloudFileName = _coverPhotographDetails.CloudFileName,
                                                            CreatedOn = _coverPhotographDetails.CreatedDate.Value,
                                                            DatId = _coverPhotographDetails.DatId,
                                                            DctId = _coverPhotographDetails.DctId,
                                                            Description = _coverPhotographDetails.FileDescription,
                                                            DocumentType = _coverPhotographDetails.DocumentType,
                                                            EttId = _coverPhotographDetails.EttId,
                                                            Originator = _coverPhotographDetails.Originator,
                                                            SsmId = _coverPhotographDetails.SsmId,
                                                            ThbId = _coverPhotographDetails.ThbId,
                                                            Title = _coverPhotographDetails.Title,
                                                            VesId = _coverPhotographDetails.VesId,
                                                            WebAddress = _coverPhotographDetails.WebAddress,
                                                        }, NavigationContext, attachmentParameters, ID, true);
                // Returns only after the document view model's delete has completed.
                await coverPhotograph.Delete();
            }
        }

        /// <summary>
        /// Ignores accessibility and the deleted flag, so any loaded cover can be opened.
        /// </summary>
        private bool CanViewCoverPhotograph()
        {
            return IsCoverPhotographAdded && _coverPhotographDetails != null;
        }

        /// <summary>
        /// Wraps the cover record as a document view model and opens it for viewing.
        /// </summary>
        private void ViewCoverPhotograph()
        {
            if (_coverPhotographDetails != null)
            {


                // The category is chosen with the same DctId test that GetCoverPhotograph uses for
                // the download.
                var attachmentParameters = new AttachmentParameters
                                                  {
                                                      SourceId = _coverPhotographDetails.SourceId,
                                                      DocumentSubModule = SubModule.VesselDocument,
                                                      Category = _coverPhotographDetails.DctId == EnumsHelper.GetKeyValue((DocumentCategoryType.HighResolutionCoverPhoto)) ? DocumentCategory.InspectionEvidenceHighResolutionCoverPhotograph : DocumentCategory.InspectionEvidenceCoverImage
                                                  };
                // Field for field the same mapping as in DeleteCoverPhotographFromCloud, with
                // false as the last argument instead of true.
                DocumentDetailViewModel coverPhotograph = new DocumentDetailViewModel(new DocumentDetail
                                                                                    {
                                                                                        CanRequestDocument = _coverPhotographDetails.CanRequestDocument,
                                                                                        CategoryName = _coverPhotographDetails.ImageTypeDescription,
                                                                                        CloudDocumentStatus = _coverPhotographDetails.CloudDocumentStatus,
                                                                                        CloudFileName = _coverPhotographDetails.CloudFileName,
                                                                                        CreatedOn = _coverPhotographDetails.CreatedDate.Value,
                                                                                        DatId = _coverPhotographDetails.DatId,
                                                                                        DctId = _coverPhotographDetails.DctId,
                                                                                        Description = _coverPhotographDetails.FileDescription,
                                                                                        DocumentType = _coverPhotographDetails.DocumentType,
                                                                                        EttId = _coverPhotographDetails.EttId,
                                                                                        Originator = _coverPhotographDetails.Originator,
                                                                                        SsmId = _coverPhotographDetails.SsmId,
                                                                                        ThbId = _coverPhotographDetails.ThbId,
                                                                                        Title = _coverPhotographDetails.Title,
                                                                                        VesId = _coverPhotographDetails.VesId,
                                                                                        WebAddress = _coverPhotographDetails.WebAddress,
                                                                                    }, NavigationContext, attachmentParameters, ID, false);
                // Not awaited; the viewer opens while this method returns.
                var task = coverPhotograph.ViewDocument();
            }
        }

        private void AddPhotographFromExisting()
        {
            // Passes the loaded extension list on, so the picker can work with the same allowed
            // types.
            InspectionNavigationParameter navigationParameter = new InspectionNavigationParameter
            {
                ParentId = this.ID,
                VesselId = this._vesselId,
                InspectionId = this._inspectionId,
                AreAccessible = this._areButtonsAccessible,
                CloudEntityExtensionDetails = _cloudEntityExtensionDetails
            };

            // The chosen existing photo comes back through the RefreshAttachments message, which
            // then saves it as the cover.
            this.VMService.ModuleNavigationService.Inspection.NavigateSelectCoverPhotograph(base.NavigationContext, navigationParameter);

        }

        /// <summary>
        /// Builds dialog filters from the allowed extensions, shows the file dialog, checks the
        /// chosen file and then opens the upload view.
        /// </summary>
        private void AddNewPhotograph()
        {

            // Stays null when no allowed extensions were loaded, so the dialog falls back to the
            // built-in image filter.
            string fileFilters = null;
            // Collects "*" plus each extension, which later forms the combined "All Files"
            // pattern.
            List<string> allowedFilter = null;
            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
            {
                allowedFilter = new List<string>();
                foreach (CloudEntityExtensionDetail item in _cloudEntityExtensionDetails)
                {
                    allowedFilter.Add("*" + item.DetExtension);
                    // Appends one "Name|*ext|" pair per extension; the trailing separator is
                    // removed after the loop.
                    fileFilters = fileFilters + item.DetName + "|" + "*" + item.DetExtension + "|";
                }

                // Each extension adds "Name|*.ext|", so the trailing separator is trimmed before
                // the "All Files" pair is added with its patterns joined by ";", for example
                // "JPEG|*.jpg|PNG|*.png|All Files|*.jpg;*.png".
                fileFilters = fileFilters.Trim(new char[] { '|' });
                if (allowedFilter != null && allowedFilter.Any())
                {
                    fileFilters = fileFilters + "|" + "All Files" + "|" + string.Join(";", allowedFilter);
                }
            }
            // Without an inspection id the dialog is never shown, so nothing can be attached to an
            // unknown inspection.
            if (!string.IsNullOrWhiteSpace(_inspectionId))
            {
                // Built from the same filter string that CanUploadFiles uses later, so the dialog
                // and the check match.
                FileDialogParameters fileDialogParameter = GetDialogParameters(fileFilters);
                VMService.DialogService.OpenFileDialog(fileDialogParameter, (b, result) =>
                {
                    // The result is a nullable bool, so only a true result continues; false or
                    // null means the dialog was cancelled.
                    if (b == true && !String.IsNullOrWhiteSpace(result.FileName))
                    {
                        // The chosen file is checked again against the same filters, because the
                        // dialog's "All Files" entry and typed names can let other files through.
                        List<String> files = CanUploadFiles(new List<string>() { result.FileName }, fileFilters);
                        // CanUploadFiles returns null or an empty list when the file is rejected,
                        // and both are skipped here.
                        if (files != null && files.Any())
                        {
                            // Only one file can be chosen, so the first entry is the selected
                            // file.
                            AddNewCoverPhotograph(_inspectionId, files.FirstOrDefault());
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Builds the single-selection Open dialog settings used both to show the dialog and to
        /// validate the file.
        /// </summary>
        private FileDialogParameters GetDialogParameters(string fileFilters)
        {
            // The built-in filter is used only when the loaded extensions gave no filter text.
            var fileDialogParameter = new FileDialogParameters(true)
            {
                Filter = string.IsNullOrWhiteSpace(fileFilters) ? "JPEG (*.jpg;*.jpeg;*.jpe;*.jfif)|*.jpg;*.jpeg;*.jpe;*.jfif|Portable Network Graphic (*.png)|*.png|Bitmaps (*.bmp)|*.bmp|TIFF files (*.tif;*.tiff)|*.tif;*.tiff|All supported graphics (*.jpg;*.jpeg;*.jpe;*.jfif;*.png;*.gif;*.bmp;*.tif;*.tiff)|*.jpg;*.jpeg;*.jpe;*.jfif;*.png;*.gif;*.bmp;*.tif;*.tiff"
                    : fileFilters,
                Title = "Open",
                Multiselect = false
            };
            // Preselects the filter at index count/2, which in a dialog filter string of
            // name|pattern pairs is the last pair: with three extensions (six parts plus "All
            // Files" pair = eight parts) the index is 4, the "All Files" entry built below. File
            // dialog filter indexes are one-based, so this picks the last entry rather than the
            // one after it.
            fileDialogParameter.FilterIndex = fileDialogParameter.Filter.Split(new char[] { '|' }).Length / 2;
            return fileDialogParameter;
        }

        /// <summary>
        /// Checks each file for in-use state, allowed type and size, and returns the files that
        /// pass.
        /// </summary>
        private List<String> CanUploadFiles(IEnumerable<String> files, string fileFilters)
        {
            // The same dialog settings as the picker, so the extension check uses the same filters
            // the user saw.
            var fileDialogParameter = GetDialogParameters(fileFilters);
            // The full selection is set here, while the loop below sets FileName once per file.
            fileDialogParameter.FileNames = files.ToArray();
            string message = "";
            List<String> selectedFiles = new List<string>();
            // Only one cover photograph is accepted; more than one file rejects the whole
            // selection with null rather than an empty list, so callers must handle both.
            if (files.Count() > 1)
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Error, "You can upload only one cover photograph.");
                return null;
            }
            else
            {

                foreach (var item in files)
                {
                    bool canAdd = true;
                    fileDialogParameter.FileName = item;
                    // The result is text naming the file that is in use; it is empty when the file
                    // is free.
                    var inUseFileName = fileDialogParameter.IsFileinUse();

                    // A non-empty result means the file is open elsewhere; that text is shown as
                    // is and the type and size checks are skipped.
                    if (String.IsNullOrWhiteSpace(inUseFileName))
                    {
                        if (!fileDialogParameter.ValidateSelectedFileForExtension())
                        {
                            message = message + string.Format("File {0} is not a acceptable type!", item) + Environment.NewLine;
                            canAdd = false;
                        }
                        // Size in megabytes, so a 2621440-byte file gives 2.5. A zero-length file
                        // passes the maximum check and is caught by the branch below.
                        double fileSize = (new FileInfo(item).Length / (1024.0 * 1024.0));
                        // The vessel profile limit is held in kilobytes and shown in megabytes, so
                        // 5120 becomes 5.0 MB. When no profile limit was loaded, the global
                        // default is used unless a per-extension limit overrides it just below.
                        double maxAttachmentSizeAllowed = _maxAttachmentSizeAllowed != null ? Math.Round((_maxAttachmentSizeAllowed.Value / 1024.0), 2) : base.VMService.ModuleService.GlobalSettings.DefaultAttachmentMaxSize;
                        // The per-extension limit applies only when the vessel profile gave no
                        // limit; a profile limit always wins. The extension match ignores case, so
                        // ".JPG" on disk matches ".jpg" in the list.
                        if (!_maxAttachmentSizeAllowed.HasValue && _cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(fileDialogParameter.FileName).Extension.ToLower()))
                        {
                            // Same test as the condition above, done again to fetch the matching
                            // entry.
                            var extensionItem = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(fileDialogParameter.FileName).Extension.ToLower());
                            if (extensionItem != null)
                            {
                                // CteMaxUploadSize is in bytes, so 10485760 becomes 10.0 MB,
                                // rounded to two places.
                                var maxFileSize = Math.Round((extensionItem.CteMaxUploadSize / (1024.0 * 1024.0)), 2);
                                maxAttachmentSizeAllowed = maxFileSize;
                            }
                        }
                        // Only one size message is added per file: an oversize file is not also
                        // tested for zero length.
                        if (fileSize > maxAttachmentSizeAllowed)
                        {
                            // The limit is printed as a double, so 2.5 appears as "2.5 MB".
                            message = message + string.Format("File '{0}' is greater than {1} MB!", item, maxAttachmentSizeAllowed) + Environment.NewLine;
                            canAdd = false;
                        }
                        else if (fileSize <= 0)
                        {
                            message = message + string.Format("Sorry! Size of file {0} is 0 bytes.", item) + Environment.NewLine;
                            canAdd = false;
                        }
                    }
                    else
                    {
                        // Unlike the other messages, no line break is added after the in-use text.
                        message += inUseFileName;
                        canAdd = false;
                    }
                    if (canAdd)
                    {
                        selectedFiles.Add(item);
                    }
                }
            }
            // All reasons are gathered and shown in one alert; files that failed are left out of
            // the returned list.
            if (!String.IsNullOrWhiteSpace(message))
            {
                // Trim drops the line break left after the last message.
                VMService.DialogService.AlertOnUI(MessageType.Error, message.Trim());
            }
            // Returns an empty list, not null, when every file was rejected.
            return selectedFiles;
        }

        /// <summary>
        /// Opens the photo view for a new cover upload, giving it the file path, the
        /// high-resolution cover category and the size and extension limits loaded here.
        /// </summary>
        private void AddNewCoverPhotograph(string inspectionId, string fileName)
        {
            var navigationParameter = new InspectionNavigationParameter
                                          {
                                              ParentId = this.ID,
                                              IsViewMode = false,
                                              FileName = Path.GetFileName(fileName),
                                              ImageName = Path.GetFileName(fileName),
                                              IsNewImage = true,
                                              FilePath = fileName,
                                              DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.HighResolutionCoverPhoto),
                                              SubModuleId = EnumsHelper.GetKeyValue(SubModule.InspectionCoverPhoto),
                                              AreAccessible = this.AreButtonsAccessible,
                                              IsCoverImage = true,
                                              AttachmentParameters = new AttachmentParameters
                                                                         {
                                                                             SourceId = inspectionId,
                                                                             VesselId = this._vesselId,
                                                                             IsFinalSave = true,
                                                                             DocumentSubModule = SubModule.InspectionCoverPhoto,
                                                                             Category = DocumentCategory.InspectionEvidenceHighResolutionCoverPhotograph,
                                                                             DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.HighResolutionCoverPhoto),
                                                                             GetThumbnailData = false,
                                                                             EtxId = "GLAS00000137",
                                                                             CloudEntityExtensionDetails = _cloudEntityExtensionDetails,
                                                                             MaxAttachmentSizeInKb = _maxAttachmentSizeAllowed
                                                                         }
                                          };
            // The upload view is expected to save the document and reply on the RefreshAttachments
            // key registered for this tab, which leads to SaveCoverPhotographDetail.
            base.VMService.ModuleNavigationService.Inspection.NavigateViewSectionPhotograph(this.NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Handler for the RefreshAttachments message from the picker and upload views; it turns
        /// the received document into a save request.
        /// </summary>
        private void SaveCoverPhotographDetail(EntityChangedMessage<DocumentDetailViewModel> selectedItem)
        {
            // Only a document that already has a DatId can be linked as the cover photograph.
            if (selectedItem != null && selectedItem.Entity != null && !String.IsNullOrWhiteSpace(selectedItem.Entity.DatId))
            {
                this._datId = selectedItem.Entity.DatId;
                // Not awaited, so the message handler returns while the save runs.
                var task = this.SaveCoverPhotographAsync();
            }
        }

        /// <summary>
        /// Links the chosen document to the inspection as its cover photograph, then reloads the
        /// cover.
        /// </summary>
        private async Task SaveCoverPhotographAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            UpdateResponse<InspectionSectionRatingDocument> result = null;
            try
            {
                // Without a vessel id or document id no request is sent, and the failure alert
                // follows.
                if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(_datId))
                {
                    // The record marks the document as the cover photograph of this inspection's
                    // tanker report, under the cover-photo submodule.
                    var request = new InspectionSectionRatingDocument
                             {
                                 VesId = _vesselId,
                                 VlkId = EnumsHelper.GetKeyValue(InspectionReportAttribute.TankerInspectionReport),
                                 DatId = _datId,
                                 SsmId = EnumsHelper.GetKeyValue(SubModule.InspectionCoverPhoto),
                                 IsCoverPhotograph = true,
                                 VstId = _inspectionId
                             };
                    // A cancelled call leaves result null.
                    result = await VMService.DataService.VesselServiceCoreAPI.SaveCoverPhotograph(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled or skipped save also reports failure, since the result stays null.
            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Cover Photograph saved successfully.");
                // The cover is loaded again so the new image and command states show the save.
                await GetCoverPhotograph();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Save Cover Photograph failed.");
            }
        }

        /// <summary>
        /// Starts the findings load without awaiting it, so the command returns at once.
        /// </summary>
        private void CopyFindingDetail()
        {
            var task = this.CopyFindingDescriptionAsync();
        }

        /// <summary>
        /// Fetches the finding descriptions for the current vessel and inspection and opens the
        /// summary editor with them.
        /// </summary>
        private async Task CopyFindingDescriptionAsync()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            List<InspectionRatingFindingDetail> findingDetails = null;

            try
            {
                // Both ids are required; with either missing no request is made and the "no
                // findings" alert is shown.
                if (!string.IsNullOrWhiteSpace(this._vesselId) && !string.IsNullOrWhiteSpace(this._inspectionId))
                {
                    var request = new GetFindingDescriptionRequest
                                      {
                                          VesselId = this._vesselId,
                                          InspectionId = this._inspectionId
                                      };

                    findingDetails =
                        await
                        this.VMService.DataService.VesselServiceCoreAPI.GetFindingDescription(
                            request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // An empty or failed load shows the alert instead of opening the editor.
            if (findingDetails != null && findingDetails.Any())
            {
                // Uses the same editor as EditExecutiveSummary, but also passes the findings so
                // the editor receives them.
                InspectionNavigationParameter navigationParameter = new InspectionNavigationParameter { InspectionId = this._inspectionId, ParentId = this.ID, FindingDetails = findingDetails };
                base.VMService.ModuleNavigationService.Inspection.NavigateUpdateExecutiveSummary(this.NavigationContext, navigationParameter);
            }
            else
            {
                // Cancellation also leaves the list null and ends here, so it gives the same alert
                // as having no findings.
                base.VMService.DialogService.Alert("There are no findings added to copy.");
            }
        }

        /// <summary>
        /// Each registration from the constructor is removed here with the same key, so the
        /// messenger keeps no handler for a closed tab.
        /// </summary>
        public override void Cleanup()
        {
            // Unregistering needs the same key and handler that the constructor used for each
            // registration.
            Messenger.Default.Unregister<bool>(this, this.ID + "RefreshExecutiveSummary",
                                               this.RefreshExecutiveSummary);
            Messenger.Default.Unregister<bool>(this, this.ID + "RefreshCoverPhotograph",
                                               this.RefreshCoverPhotograph);
            Messenger.Default.Unregister<bool>(this, "RefreshCoverPhotograph",
                                               this.RefreshCoverPhotograph);
            Messenger.Default.Unregister<EntityChangedMessage<DocumentDetailViewModel>>(this, "RefreshAttachments" + _viewId, SaveCoverPhotographDetail);
            // Setting the property to null raises PropertyChanged, so the view drops the image.
            if (CoverPhotograph != null)
            {
                CoverPhotograph = null;
            }
            // The list is cleared before the field is released; any list that was passed to views
            // opened earlier is emptied too.
            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }
            // The commands are dropped here, and reading a command property afterwards creates a
            // new instance.
            this._editExecutiveSummaryCommand = null;
            _deleteCoverPhotographCommand = null;
            _viewCoverPhotographCommand = null;
            _addNewPhotographCommand = null;
            _addPhotographFromExistingCommand = null;
            _copyFindingDetailCommand = null;
            // Base cleanup runs last, once this tab's own listeners and state are gone.
            base.Cleanup();
        }
    }
}
