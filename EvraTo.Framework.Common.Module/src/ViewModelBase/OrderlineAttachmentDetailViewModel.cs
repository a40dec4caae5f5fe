/*
 * Wraps an order-line attachment record for data binding and lets the user open the attachment or
 * jump to related order or spare screens. Each entity-backed property reads through to the wrapped
 * entity and writes back to it, marking the wrapper dirty only when the value changes. Opening an
 * attachment takes one of two routes. When the document type is Link, the web address opens
 * through the shell on a background task. Otherwise the code downloads the cloud copy named by
 * EttId, or uses FileName, checks that the file exists and starts it. During a download a progress
 * indicator is created, handed to the download and cleared again on the UI dispatcher.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Common;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Defines the <see cref="OrderlineAttachmentDetailViewModel" />.
    /// </summary>
    public partial class OrderlineAttachmentDetailViewModel : BaseEntityWrapper<OrderlineAttachmentDetail>
    {
        #region Field(s)
        /// <summary>
        /// Holds the indicator behind Progress. It is null except while a download is running,
        /// because CreateProgess sets it and CleanupProgess drops it.
        /// </summary>
        private Framework.Common.ViewModel.ProgressIndicator _progress;
        /// <summary>
        /// These command fields start null and are filled on the first read of their command
        /// property, so each command is built once per wrapper.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateOrderLineCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _viewFileCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _viewSpareDetailCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Every entity-backed property below follows this pattern. The getter returns null or the
        /// type default when there is no entity. The setter does nothing at all when there is no
        /// entity. When the value differs it writes to the entity and marks the wrapper dirty. It
        /// raises PropertyChanged in every other case, even when the value was unchanged. DatId is
        /// also passed to the cloud download in ViewDocument.
        /// </summary>
        public string DatId
        {
            get
            {
                return (Entity != null) ? Entity.DatId : null;
            }
            set
            {
                // With no entity the assignment is dropped without any change notification, so
                // bound controls keep their old display.
                if (Entity == null) return;

                // The static object.Equals compares strings by value and treats two nulls as
                // equal. Setting null over null, or "A" over "A", therefore leaves the dirty state
                // untouched.
                if (!Equals(Entity.DatId, value))
                {
                    Entity.DatId = value;
                    AddConditionalIsDirty();
                }

                // This is raised outside the if, so a binding that re-sends the same value still
                // gets a notification, but the wrapper is not marked dirty.
                RaisePropertyChanged(() => this.DatId);
            }
        }
        /// <summary>
        /// Supplies the identifier of the spare menu item in ViewSpareDetail and is one of the
        /// three values CanNavigateOrderLine requires.
        /// </summary>
        public string VesId
        {
            get
            {
                return (Entity != null) ? Entity.VesId : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.VesId);
            }
        }
        public string DctId
        {
            get
            {
                return (Entity != null) ? Entity.DctId : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.DctId, value))
                {
                    Entity.DctId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.DctId);
            }
        }
        public string SsmId
        {
            get
            {
                return (Entity != null) ? Entity.SsmId : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.SsmId, value))
                {
                    Entity.SsmId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.SsmId);
            }
        }
        public string SourceId
        {
            get
            {
                return (Entity != null) ? Entity.SourceId : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.SourceId, value))
                {
                    Entity.SourceId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.SourceId);
            }
        }
        public string Title
        {
            get
            {
                return (Entity != null) ? Entity.Title : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.Title, value))
                {
                    Entity.Title = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.Title);
            }
        }
        public string Description
        {
            get
            {
                return (Entity != null) ? Entity.Description : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.Description, value))
                {
                    Entity.Description = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.Description);
            }
        }
        public string Originator
        {
            get
            {
                return (Entity != null) ? Entity.Originator : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.Originator, value))
                {
                    Entity.Originator = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.Originator);
            }
        }
        /// <summary>
        /// Returns false when no entity is wrapped, because that is the bool default.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return (Entity != null) ? Entity.IsDeleted : default(bool);
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.IsDeleted);
            }
        }
        /// <summary>
        /// A non-blank value sends ViewDocument down the cloud-download route, and it is passed as
        /// the document key.
        /// </summary>
        public string EttId
        {
            get
            {
                return (Entity != null) ? Entity.EttId : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.EttId, value))
                {
                    Entity.EttId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.EttId);
            }
        }
        /// <summary>
        /// This value plays no part in opening the attachment. FileName is the value ViewDocument
        /// uses as a local path.
        /// </summary>
        public string FilePath
        {
            get
            {
                return (Entity != null) ? Entity.FilePath : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.FilePath, value))
                {
                    Entity.FilePath = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.FilePath);
            }
        }
        /// <summary>
        /// Returns DateTime.MinValue, the default, when no entity is wrapped.
        /// </summary>
        public DateTime CreatedOn
        {
            get
            {
                return (Entity != null) ? Entity.CreatedOn : default(DateTime);
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CreatedOn, value))
                {
                    Entity.CreatedOn = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.CreatedOn);
            }
        }
        public string ThbId
        {
            get
            {
                return (Entity != null) ? Entity.ThbId : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.ThbId, value))
                {
                    Entity.ThbId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.ThbId);
            }
        }
        public string CategoryName
        {
            get
            {
                return (Entity != null) ? Entity.CategoryName : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CategoryName, value))
                {
                    Entity.CategoryName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.CategoryName);
            }
        }
        /// <summary>
        /// This is a nullable value, so Equals also treats null-to-null as unchanged and
        /// null-to-value as a change.
        /// </summary>
        public CloudUploadStatus? CloudDocumentStatus
        {
            get
            {
                return (Entity != null) ? Entity.CloudDocumentStatus : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CloudDocumentStatus, value))
                {
                    Entity.CloudDocumentStatus = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.CloudDocumentStatus);
            }
        }
        /// <summary>
        /// This is compared against the integer key of DocumentType.Link to choose between opening
        /// a link and opening a file. A null value never matches, so it takes the file route.
        /// </summary>
        public int? DocumentType
        {
            get
            {
                return (Entity != null) ? Entity.DocumentType : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.DocumentType, value))
                {
                    Entity.DocumentType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.DocumentType);
            }
        }
        public bool CanRequestDocument
        {
            get
            {
                return (Entity != null) ? Entity.CanRequestDocument : default(bool);
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CanRequestDocument, value))
                {
                    Entity.CanRequestDocument = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.CanRequestDocument);
            }
        }
        /// <summary>
        /// This inventory id is passed to the spare screen and gates ViewSpareDetailCommand through
        /// CanViewSpareDetail.
        /// </summary>
        public string VivId
        {
            get
            {
                return (Entity != null) ? Entity.VivId : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.VivId, value))
                {
                    Entity.VivId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.VivId);
            }
        }
        public string OrderLineId
        {
            get
            {
                return (Entity != null) ? Entity.OrderLineId : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.OrderLineId, value))
                {
                    Entity.OrderLineId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.OrderLineId);
            }
        }
        public string PartName
        {
            get
            {
                return (Entity != null) ? Entity.PartName : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PartName, value))
                {
                    Entity.PartName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.PartName);
            }
        }
        public string MakerRefNo
        {
            get
            {
                return (Entity != null) ? Entity.MakerRefNo : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.MakerRefNo, value))
                {
                    Entity.MakerRefNo = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.MakerRefNo);
            }
        }
        /// <summary>
        /// Must be non-blank for order-line navigation, and it prefixes CoyIdWithOrderNumber.
        /// </summary>
        public string CoyId
        {
            get
            {
                return (Entity != null) ? Entity.CoyId : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CoyId, value))
                {
                    Entity.CoyId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.CoyId);
            }
        }
        public string OrderNumber
        {
            get
            {
                return (Entity != null) ? Entity.OrderNumber : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.OrderNumber, value))
                {
                    Entity.OrderNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.OrderNumber);
            }
        }
        public string DocumentTypeName
        {
            get
            {
                return (Entity != null) ? Entity.DocumentTypeName : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.DocumentTypeName, value))
                {
                    Entity.DocumentTypeName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.DocumentTypeName);
            }
        }
        /// <summary>
        /// Used as a local file path by ViewDocument, but only when EttId is blank.
        /// </summary>
        public string FileName
        {
            get
            {
                return (Entity != null) ? Entity.FileName : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.FileName, value))
                {
                    Entity.FileName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.FileName);
            }
        }
        /// <summary>
        /// Opened through the shell after NormalizeWebLink when the document type is Link.
        /// </summary>
        public string WebAddress
        {
            get
            {
                return (Entity != null) ? Entity.WebAddress : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.WebAddress, value))
                {
                    Entity.WebAddress = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.WebAddress);
            }
        }
        public string ComponentId
        {
            get
            {
                return (Entity != null) ? Entity.ComponentId : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.ComponentId, value))
                {
                    Entity.ComponentId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.ComponentId);
            }
        }
        public string SystemAreaId
        {
            get
            {
                return (Entity != null) ? Entity.SystemAreaId : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.SystemAreaId, value))
                {
                    Entity.SystemAreaId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.SystemAreaId);
            }
        }
        public string RodId
        {
            get
            {
                return (Entity != null) ? Entity.RodId : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.RodId, value))
                {
                    Entity.RodId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.RodId);
            }
        }
        public string EtxId
        {
            get
            {
                return (Entity != null) ? Entity.EtxId : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.EtxId, value))
                {
                    Entity.EtxId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.EtxId);
            }
        }
        /// <summary>
        /// Picks the download category: a non-blank value requests ShipMaintenance, and a blank one
        /// requests Purchasing.
        /// </summary>
        public string SsnId
        {
            get
            {
                return (Entity != null) ? Entity.SsnId : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.SsnId, value))
                {
                    Entity.SsnId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.SsnId);
            }
        }
        public string SerialNumber
        {
            get
            {
                return (Entity != null) ? Entity.SerialNumber : null;
            }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.SerialNumber, value))
                {
                    Entity.SerialNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.SerialNumber);
            }
        }

        /// <summary>
        /// Joins company id and order number for display. For example, CoyId "C1" and OrderNumber
        /// "1234" give "C1 - 1234". A blank CoyId gives just "1234". With both null the result is
        /// "", because concatenating null adds nothing.
        /// </summary>
        public string CoyIdWithOrderNumber
        {
            get
            {
                return (!string.IsNullOrWhiteSpace(CoyId) ? CoyId + " - " : string.Empty) + OrderNumber;
            }
        }

        /// <summary>
        /// The enum's key goes through EnumsHelper.GetKeyValue and Convert.ToInt32 before it is
        /// compared with the nullable DocumentType. A null DocumentType compares as false.
        /// ViewDocument uses this as its link-versus-file switch.
        /// </summary>
        public bool IsWebAddressEditable
        {
            get
            {
                return DocumentType == Convert.ToInt32(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.DocumentType.Link));
            }
        }

        #region Command(s)

        public GalaSoft.MvvmLight.Command.RelayCommand NavigateOrderLineCommand
        {
            get
            {
                // The command is created on first access with CanNavigateOrderLine as its
                // CanExecute predicate. RelayCommand evaluates that predicate each time the UI
                // queries it.
                return _navigateOrderLineCommand ?? (_navigateOrderLineCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => NavigateOrderLine(), () => CanNavigateOrderLine()));
            }
        }
        public GalaSoft.MvvmLight.Command.RelayCommand ViewFileCommand
        {
            get
            {
                // CanViewFile gates this command, and the command runs ViewFile.
                return _viewFileCommand ?? (_viewFileCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => ViewFile(), () => CanViewFile()));
            }
        }
        public GalaSoft.MvvmLight.Command.RelayCommand ViewSpareDetailCommand
        {
            get
            {
                // CanViewSpareDetail gates this command, so it is enabled only when VivId is
                // non-blank.
                return _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => ViewSpareDetail(), () => CanViewSpareDetail()));
            }
        }

        /// <summary>
        /// View spare item detail
        /// </summary>
        private void ViewSpareDetail()
        {
            // Builds a spare-type menu item keyed by this row's VesId for the spares screen to
            // open.
            UserMenuItem menu = new UserMenuItem
            {
                Identifier = this.VesId,
                UserMenuItemType = UserMenuItemType.SPR
            };

            // Passes the inventory id and component id of this row. The trailing null and true are
            // forwarded as given.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, menu, this.VivId,
                                                                                         this.ComponentId, null, true);
        }

        /// <summary>
        /// Can navigate orderline
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        private bool CanNavigateOrderLine()
        {
            // All three identifiers must be non-blank, because the order-detail screen is opened
            // by vessel, order number and company together.
            return
                !string.IsNullOrWhiteSpace(VesId) &&
                !string.IsNullOrWhiteSpace(OrderNumber) &&
                !string.IsNullOrWhiteSpace(CoyId);
        }

        /// <summary>
        /// Navigate to orderline
        /// </summary>
        private void NavigateOrderLine()
        {
            // Also passes this wrapper's ID from the base class, with ComponentId and
            // SystemAreaId, to the order-detail navigation.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(this.VesId, this.OrderNumber, this.CoyId, this.ID, this.ComponentId, this.SystemAreaId);
        }

        /// <summary>
        /// Open file
        /// </summary>
        public void ViewFile()
        {
            // A Link-type row with a web address opens the link directly. Every other case,
            // including a Link row with a blank address, is handed to ViewDocument.
            if (DocumentType == Convert.ToInt32(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.DocumentType.Link))
                && !string.IsNullOrWhiteSpace(WebAddress))
            {
                string link = NormalizeWebLink(WebAddress);

                // The task is not awaited, so ViewFile returns before the shell launch completes.
                var startBackground = StartProcessInBackground(link);
            }
            else
            {
                // The returned task is not awaited, so ViewFile returns while a download may still
                // be running.
                var viewTask = ViewDocument();
            }
        }

        private static string NormalizeWebLink(string link)
        {
            // Addresses beginning with a backslash, such as network share paths, are passed
            // through without a scheme being added.
            if (link.StartsWith(@"\"))
            {
                return link;
            }

            Uri uri;
            // Only an absolute URI with an http or https scheme is kept as is. Anything else falls
            // through to the prefix below.
            if (Uri.TryCreate(link, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                return link;
            }

            return "http://" + link;
        }

        /// <summary>
        /// Runs Process.Start on a thread-pool task so the UI thread is not held while the shell
        /// launches the target. The task result is the started process, or null.
        /// </summary>
        private Task<Process> StartProcessInBackground(string weblink)
        {
            return Task<Process>.Factory.StartNew(() =>
                {
                    Process process = null;

                    // A Win32Exception, such as no program being able to open the target, is
                    // swallowed and the task yields null. Other exceptions fault the returned task
                    // instead.
                    try { process = Process.Start(weblink); } catch (Win32Exception) { }

                    return process;
                });
        }

        /// <summary>
        /// A file can be viewed when it has a stored copy, a local path or a web address.
        /// </summary>
        public bool CanViewFile()
        {
            return !string.IsNullOrWhiteSpace(EttId) || !string.IsNullOrWhiteSpace(FileName) || !string.IsNullOrWhiteSpace(WebAddress);
        }

        /// <summary>
        /// Open file
        /// </summary>
        public async Task ViewDocument()
        {
            // ViewDocument is public and can be called without going through the command, so it
            // repeats the CanViewFile check.
            if (!CanViewFile()) return;

            // Anything other than a Link type goes to the file route. Link-type rows are handled
            // by ExecuteLink in the else branch.
            if (!IsWebAddressEditable)
            {
                string documentPath = null;

                if (!string.IsNullOrWhiteSpace(EttId))
                {
                    // Marks the view busy. Both the normal end of the method and the error path
                    // below call RemoveIsBusy to balance this.
                    AddIsBusy();

                    // The current cancellation token is released before a new one is created, so
                    // each download runs with its own token.
                    ReleaseCurrentCancelationToken();

                    var cancelToken = CreateCurrentCancelationToken();

                    // The indicator must exist before the download call, because Progress is
                    // passed into it.
                    CreateProgess();

                    try
                    {
                        // The download returns a local path for the cloud document. The category
                        // follows SsnId: ShipMaintenance when it is set, Purchasing otherwise.
                        documentPath = await VMService.DataService.DocumentService.DownloadCloudDocument(EttId, DatId, (!string.IsNullOrWhiteSpace(SsnId) ? DocumentCategory.ShipMaintenance : DocumentCategory.Purchasing), Progress, cancelToken);
                    }
                    catch (OperationCanceledException) { }
                    catch (Exception)
                    {
                        // On any error other than cancellation, the indicator and busy state are
                        // cleared before the exception is rethrown, so the view does not stay
                        // busy.
                        CleanupProgess();
                        RemoveIsBusy();
                        throw;
                    }
                }
                else if (!string.IsNullOrWhiteSpace(FileName))
                {
                    // With no cloud id, the stored FileName is used directly as the path to open.
                    documentPath = FileName;
                }

                // A blank path, for example after a cancelled download, opens nothing and shows no
                // warning.
                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    // The path is checked first, so a missing file produces a warning dialog
                    // instead of a failed launch.
                    if (System.IO.File.Exists(documentPath))
                    {
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Document does not exist.");
                    }
                }

                // This runs on both the download route and the FileName route. CleanupProgess does
                // nothing when no indicator exists.
                CleanupProgess();

                RemoveIsBusy();
            }
            else
            {
                ExecuteLink();
            }
        }

        /// <summary>
        /// Creates an indicator only when none exists, and subscribes to its completion so that it
        /// clears itself when the download reports it is done.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();

                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Applies the same test as the link branch of ViewFile: the type is Link and the web
        /// address is non-blank.
        /// </summary>
        private bool CanExecuteLink()
        {
            return DocumentType == Convert.ToInt32(EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.DocumentType.Link))
                && !string.IsNullOrWhiteSpace(WebAddress);
        }

        /// <summary>
        /// Reached from ViewDocument for Link rows. It opens nothing when the web address is blank.
        /// </summary>
        private void ExecuteLink()
        {
            if (CanExecuteLink())
            {
                string link = NormalizeWebLink(WebAddress);

                var openTask = StartProcessInBackground(link);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Bound by the view. Setting it always raises PropertyChanged, including when it is set to
        /// null during cleanup.
        /// </summary>
        public Framework.Common.ViewModel.ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        /// <summary>
        /// Wraps an existing entity with dirty marking started, and passes false as the base's
        /// third argument.
        /// </summary>
        public OrderlineAttachmentDetailViewModel(OrderlineAttachmentDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Lets the caller choose whether dirty marking starts immediately. Other arguments are
        /// forwarded to the base unchanged.
        /// </summary>
        public OrderlineAttachmentDetailViewModel(OrderlineAttachmentDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates a wrapper around a new empty entity with dirty marking started.
        /// </summary>
        public OrderlineAttachmentDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Differs from the entity overload only in building a new OrderlineAttachmentDetail and
        /// passing true as the base's third argument.
        /// </summary>
        public OrderlineAttachmentDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OrderlineAttachmentDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// The indicator may report completion from a non-UI thread. CleanupProgess marshals the
        /// teardown to the dispatcher.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Detaches and drops the indicator, so the next download builds a fresh one. Runs on the
        /// UI dispatcher because it can follow an await and Progress is bound to the view.
        /// </summary>
        private void CleanupProgess()
        {
            // Invoke is synchronous, so Progress is null by the time CleanupProgess returns. The
            // busy flag is removed only after that point in ViewDocument.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                if (Progress != null)
                {
                    // The handler is detached before the reference is dropped, so a completion
                    // event from the old indicator cannot clear a newer one.
                    Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                    Progress = null;
                }
            });
        }

        /// <summary>
        /// The spare can only be opened when the row has an inventory id.
        /// </summary>
        private bool CanViewSpareDetail()
        {
            return !string.IsNullOrWhiteSpace(this.VivId);
        }
    }
}
