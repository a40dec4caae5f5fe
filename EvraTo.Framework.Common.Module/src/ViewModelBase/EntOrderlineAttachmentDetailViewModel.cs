/*
 * Wraps an EntOrderlineAttachmentDetail entity for binding and adds the actions that open the
 * attachment or its order. Stored fields pass straight through to Entity: reads give null or a
 * default with no entity, and writes reach the entity, call AddConditionalIsDirty on a real change
 * and then notify. ViewFileCommand runs ViewFile, which launches a link-type entry that has a web
 * address on a background task and passes everything else to ViewDocument. ViewDocument downloads
 * the cloud copy, tracked by a ProgressIndicator and the base class's busy and cancellation
 * helpers, or else takes FileName as a local path, and then opens the file with Process.Start.
 * NavigateOrderLineCommand opens the order given by OrderNumber and CoyId.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;

using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Language;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using DocumentTypes = EvraTo.DataServices.Shared.Enumerations.Common.DocumentType;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntOrderlineAttachmentDetailViewModel : BaseEntityWrapper<EntOrderlineAttachmentDetail>
    {
        /// <summary>
        /// Backing store for Progress; it is non-null only while a download is being tracked,
        /// between CreateProgess and CleanupProgess.
        /// </summary>
        private ProgressIndicator _progress;

        #region "Property Changed Handlers"

        /// <summary>
        /// Stored properties share one pattern: no write and no notification without an entity,
        /// dirty marking only when object.Equals reports a difference, and a notification after
        /// every write attempt.
        /// </summary>
        public string DatId
        {
            get { return this.Entity == null ? null : this.Entity.DatId; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.DatId, value))
                {
                    this.Entity.DatId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DatId);
            }
        }

        public string DctId
        {
            get { return this.Entity == null ? null : this.Entity.DctId; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.DctId, value))
                {
                    this.Entity.DctId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DctId);
            }
        }

        public string SsmId
        {
            get { return this.Entity == null ? null : this.Entity.SsmId; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.SsmId, value))
                {
                    this.Entity.SsmId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SsmId);
            }
        }

        public string SourceId
        {
            get { return this.Entity == null ? null : this.Entity.SourceId; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.SourceId, value))
                {
                    this.Entity.SourceId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SourceId);
            }
        }

        public string Title
        {
            get { return this.Entity == null ? null : this.Entity.Title; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.Title, value))
                {
                    this.Entity.Title = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Title);
            }
        }

        public string Description
        {
            get { return this.Entity == null ? null : this.Entity.Description; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.Description, value))
                {
                    this.Entity.Description = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Description);
            }
        }

        public string Originator
        {
            get { return this.Entity == null ? null : this.Entity.Originator; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.Originator, value))
                {
                    this.Entity.Originator = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Originator);
            }
        }

        /// <summary>
        /// A bool cannot be null, so a missing entity reads as false, the same as a live attachment
        /// that is not deleted.
        /// </summary>
        public bool IsDeleted
        {
            get { return this.Entity == null ? false : this.Entity.IsDeleted; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.IsDeleted, value))
                {
                    this.Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsDeleted);
            }
        }

        public string EttId
        {
            get { return this.Entity == null ? null : this.Entity.EttId;    }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.EttId, value))
                {
                    this.Entity.EttId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => EttId);
            }
        }

        public string FilePath
        {
            get { return this.Entity == null ? null : this.Entity.FilePath; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.FilePath, value))
                {
                    this.Entity.FilePath = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FilePath);
            }
        }

        /// <summary>
        /// With no entity this reads as default(DateTime), which is DateTime.MinValue, not an empty
        /// value.
        /// </summary>
        public DateTime CreatedOn
        {
            get { return this.Entity == null ? default(DateTime) : this.Entity.CreatedOn;  }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.CreatedOn, value))
                {
                    this.Entity.CreatedOn = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CreatedOn);
            }
        }

        public string ThbId
        {
            get { return this.Entity == null ? null : this.Entity.ThbId; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.ThbId, value))
                {
                    this.Entity.ThbId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ThbId);
            }
        }

        public string CategoryName
        {
            get { return this.Entity == null ? null : this.Entity.CategoryName; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.CategoryName, value))
                {
                    this.Entity.CategoryName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CategoryName);
            }
        }

        public CloudUploadStatus? CloudDocumentStatus
        {
            get { return this.Entity == null ? default(Nullable<CloudUploadStatus>) : this.Entity.CloudDocumentStatus; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.CloudDocumentStatus, value))
                {
                    this.Entity.CloudDocumentStatus = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CloudDocumentStatus);
            }
        }

        /// <summary>
        /// Held as a nullable int rather than the DocumentTypes enum, so it is compared against the
        /// enum's key converted with Convert.ToInt32 wherever the link type is tested.
        /// </summary>
        public Nullable<int> DocumentType
        {
            get { return this.Entity == null ? default(Nullable<int>) : this.Entity.DocumentType; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.DocumentType, value))
                {
                    this.Entity.DocumentType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DocumentType);
            }
        }

        public bool CanRequestDocument
        {
            get { return this.Entity == null ? false : this.Entity.CanRequestDocument; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.CanRequestDocument, value))
                {
                    this.Entity.CanRequestDocument = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CanRequestDocument);
            }
        }

        public string EpiId
        {
            get { return this.Entity == null ? null : this.Entity.EpiId; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.EpiId, value))
                {
                    this.Entity.EpiId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => EpiId);
            }
        }

        public string OrderLineId
        {
            get { return this.Entity == null ? null : this.Entity.OrderLineId; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.OrderLineId, value))
                {
                    this.Entity.OrderLineId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OrderLineId);
            }
        }

        public string PartName
        {
            get { return this.Entity == null ? null : this.Entity.PartName; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.PartName, value))
                {
                    this.Entity.PartName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PartName);
            }
        }

        public string MakerRefNo
        {
            get { return this.Entity == null ? null : this.Entity.MakerRefNo; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.MakerRefNo, value))
                {
                    this.Entity.MakerRefNo = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MakerRefNo);
            }
        }

        public string CoyId
        {
            get { return this.Entity == null ? null : this.Entity.CoyId; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.CoyId, value))
                {
                    this.Entity.CoyId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CoyId);
            }
        }

        public string OrderNumber
        {
            get { return this.Entity == null ? null : this.Entity.OrderNumber; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.OrderNumber, value))
                {
                    this.Entity.OrderNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OrderNumber);
            }
        }

        public string DocumentTypeName
        {
            get { return this.Entity == null ? null : this.Entity.DocumentTypeName; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.DocumentTypeName, value))
                {
                    this.Entity.DocumentTypeName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DocumentTypeName);
            }
        }

        public string FileName
        {
            get { return this.Entity == null ? null : this.Entity.FileName; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.FileName, value))
                {
                    this.Entity.FileName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FileName);
            }
        }

        public string WebAddress
        {
            get { return this.Entity == null ? null : this.Entity.WebAddress; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.WebAddress, value))
                {
                    this.Entity.WebAddress = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => WebAddress);
            }
        }

        public string ComponentId
        {
            get { return this.Entity == null ? null : this.Entity.ComponentId; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.ComponentId, value))
                {
                    this.Entity.ComponentId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ComponentId);
            }
        }

        public string SystemAreaId
        {
            get { return this.Entity == null ? null : this.Entity.SystemAreaId; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.SystemAreaId, value))
                {
                    this.Entity.SystemAreaId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SystemAreaId);
            }
        }

        public string EolId
        {
            get { return this.Entity == null ? null : this.Entity.EolId; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.EolId, value))
                {
                    this.Entity.EolId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => EolId);
            }
        }

        public string EtxId
        {
            get { return this.Entity == null ? null : this.Entity.EtxId; }
            set
            {
                if (this.Entity == null)
                    return;

                if (!object.Equals(this.Entity.EtxId, value))
                {
                    this.Entity.EtxId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => EtxId);
            }
        }

        /// <summary>
        /// Example: CoyId "C1" and OrderNumber "42" give "C1 - 42"; a blank CoyId gives "42"; a
        /// null OrderNumber gives "C1 - ", since concatenating null adds nothing. The value is
        /// computed on each read, and the CoyId and OrderNumber setters raise only their own names.
        /// </summary>
        public string CoyIdWithOrderNumber
        {
            get
            {
                return (string.IsNullOrWhiteSpace(CoyId) ? string.Empty : CoyId + " - ") + OrderNumber;
            }
        }

        public bool IsWebAddressEditable
        {
            get
            {
                // Lifted comparison: a null DocumentType is never equal to the key, so entries
                // with no type are treated as non-links.
                return DocumentType == Convert.ToInt32(EnumsHelper.GetKeyValue(DocumentTypes.Link));
            }
        }

        #endregion

        #region "Commands"

        private RelayCommand _navigateOrderLineCommand;
        public RelayCommand NavigateOrderLineCommand
        {
            // Created on first access and then reused; the can-execute delegate is the same check
            // NavigateOrderLine repeats before navigating.
            get { return _navigateOrderLineCommand ?? (_navigateOrderLineCommand = new RelayCommand(this.NavigateOrderLine, this.CanNavigateOrderLine)); }
        }
        /// <summary>
        /// Opens the order the attachment's line belongs to in the procurement view.
        /// </summary>
        private void NavigateOrderLine()
        {
            // Checked again here, so an execution with a blank order number or company does
            // nothing instead of navigating with incomplete keys.
            if (CanNavigateOrderLine())
            {
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(OrderNumber, CoyId);
            }
        }

        private bool CanNavigateOrderLine()
        {
            return !string.IsNullOrWhiteSpace(OrderNumber) && !string.IsNullOrWhiteSpace(CoyId);
        }

        private RelayCommand _viewFileCommand;
        public RelayCommand ViewFileCommand
        {
            // Lazily created like the navigation command, with CanViewFile deciding whether it can
            // run.
            get { return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(this.ViewFile, this.CanViewFile)); }
        }

        public void ViewFile()
        {
            // A link-type entry with a blank web address falls through to ViewDocument. There
            // IsWebAddressEditable is true, so control reaches ExecuteLink, which does nothing.
            // Such an entry never downloads, even when EttId is set.
            if (DocumentType == Convert.ToInt32(EnumsHelper.GetKeyValue(DocumentTypes.Link))
                && !string.IsNullOrWhiteSpace(WebAddress))
            {
                string weblink = this.WebAddress;
                if (!weblink.StartsWith("http") && !weblink.StartsWith("\\"))
                {
                    weblink = "http://" + weblink;
                }
                // Neither task is awaited, so ViewFile returns at once and any exception inside
                // the task is not seen by the caller.
                _ = StartProcessInBackground(weblink);
            }
            else
            {
                _ = ViewDocument();
            }
        }

        private Task<Process> StartProcessInBackground(string weblink)
        {
            // Process.Start runs on a thread-pool thread, so launching the handler for the link
            // does not block the caller's thread.
            return Task<Process>.Factory.StartNew(() =>
            {
                Process process = null;
                try
                {
                    process = Process.Start(weblink);
                }
                //This catch block will get triggered if there was an error launching the related file or program.
                catch (System.ComponentModel.Win32Exception)
                {
                }
                // Null when the launch failed with a Win32Exception; other exception types fault
                // the returned task instead.
                return process;
            });
        }
        #endregion

        //Command logic methods

        /// <summary>
        /// A file can be viewed when it has a stored copy, a local path or a web address.
        /// </summary>
        public bool CanViewFile()
        {
            // Any one of the three being non-blank is enough; a whitespace-only value counts as
            // absent.
            return !string.IsNullOrWhiteSpace(EttId) || !string.IsNullOrWhiteSpace(FileName) || !string.IsNullOrWhiteSpace(WebAddress);
        }

        public async Task ViewDocument()
        {
            if (this.CanViewFile())
            {
                // Entries of the link type skip both the download and the file lookup and are
                // opened through ExecuteLink.
                if (!IsWebAddressEditable)
                {
                    string documentPath = null;

                    // EttId takes precedence: with both EttId and FileName set, the cloud copy is
                    // downloaded and FileName is ignored.
                    if (!string.IsNullOrWhiteSpace(this.EttId))
                    {
                        // Order matters here. Busy is raised first, the previous cancellation
                        // token is released before a new one is created for this download, and
                        // CreateProgess runs so Progress is non-null when it is passed to the
                        // download.
                        this.AddIsBusy();
                        this.ReleaseCurrentCancelationToken();
                        CancellationToken cancelToken = this.CreateCurrentCancelationToken();
                        CreateProgess();

                        try
                        {
                            // On cancellation documentPath stays null, so nothing is opened and no
                            // alert is shown. Other exceptions leave this method after the finally
                            // block runs.
                            documentPath = await VMService.DataService.DocumentService.DownloadCloudDocument(EttId, DatId,
                                DocumentCategory.Framework_Orderline_Document, Progress, cancelToken);
                        }
                        catch (System.OperationCanceledException)
                        {
                            //do nothing
                        }
                        finally
                        {
                            // Runs on success, cancellation and failure alike. CleanupProgess may
                            // also have run already from ProgressComplete, and its null check
                            // makes the second call harmless.
                            this.CleanupProgess();
                            this.RemoveIsBusy();
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(this.FileName))
                    {
                        documentPath = this.FileName;
                    }

                    // Reached with a blank path only after a cancelled or empty download, or when
                    // neither EttId nor FileName was set, and then nothing happens.
                    if (!string.IsNullOrWhiteSpace(documentPath))
                    {
                        if (File.Exists(documentPath))
                        {
                            // Unlike the link launch, this start runs on the calling thread, and a
                            // Win32Exception from it is not caught here.
                            Process.Start(documentPath);
                        }
                        else
                        {
                            // A FileName that points nowhere and a downloaded path that is missing
                            // both end in this alert.
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Document does not exist.");
                        }
                    }
                }
                else
                {
                    this.ExecuteLink();
                }
            }
        }

        private void CreateProgess()
        {
            // An existing indicator is reused, so the completion handler is attached only once per
            // indicator.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private bool CanExecuteLink()
        {
            // Same test as the link branch of ViewFile; it fails for a link-type entry with a
            // blank address, which is then ignored.
            return DocumentType == Convert.ToInt32(EnumsHelper.GetKeyValue(DocumentTypes.Link))
                && !string.IsNullOrWhiteSpace(WebAddress);
        }

        private void ExecuteLink()
        {
            if (CanExecuteLink())
            {
                string weblink = this.WebAddress;
                if (!weblink.StartsWith("http") && !weblink.StartsWith("\\"))
                {
                    weblink = "http://" + weblink;
                }
                _ = StartProcessInBackground(weblink);

            }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                // Notifies on every assignment, including the reset to null, so a bound progress
                // display appears and disappears with the download.
                RaisePropertyChanged(() => Progress);
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Completion of the download's progress releases the indicator even before the
            // awaiting code reaches its finally block.
            CleanupProgess();
        }

        /// <summary>
        /// Detaches and drops the indicator, so the next download builds a fresh one. Runs on the
        /// UI dispatcher because it can follow an await and Progress is bound to the view.
        /// </summary>
        private void CleanupProgess()
        {
            // Dispatcher.Invoke is synchronous, so the indicator has been detached and cleared by
            // the time this method returns, whichever thread called it.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                if (Progress != null)
                {
                    // Unsubscribing before dropping the reference keeps this view model from
                    // receiving completion events from an indicator it no longer holds.
                    Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                    Progress = null;
                }
            });
        }
    }


}
