/*
 * Presents one DigitalVerificationUploadedCertificateBatchRes record to the UI and handles the
 * certificate document attached to it. Each entity field is exposed through a property that writes
 * into Entity, marks the wrapper dirty only on a real change and raises a change notification.
 * GetDocumentDetailAsync looks up documents by DvbId and wraps the first one in Certificate, which
 * ViewCertificateCommand then opens while IsViewCertificateAction reports progress. Deleting runs
 * Certificate.Delete; only when its DeleteExecuted event reports success does SaveCertificateAsync
 * record isCertificateUploaded as false, alert the user and call RefreshAction. Cleanup detaches
 * the certificate handler and drops the callbacks and commands.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Models;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Contracts;
using EvraTo.Framework.Resource.Language;
using MessageType = EvraTo.Framework.Common.Model.MessageType;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial class DigitalVerificationUploadedCertificateBatchResViewModel  : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VoyageReporting.DigitalVerificationUploadedCertificateBatchRes>
    {
        #region Public Properties
        /// <summary>
        /// Invoked after SaveCertificateAsync succeeds so the owner can reload what it shows. It is
        /// skipped when null and cleared in Cleanup.
        /// </summary>
        public Action RefreshAction;
        /// <summary>
        /// Receives true just before Certificate.ViewDocument starts and false once it finishes,
        /// fails or is cancelled, so a busy indicator can follow the view operation.
        /// </summary>
        public Action<bool> IsViewCertificateAction;
        public string CmpId;
        /// <summary>
        /// UserName, RoleName, VesselName and TechnicalOffice live on the view model, not in
        /// Entity, so changing them never marks the record dirty. MVVM Light's Set raises
        /// PropertyChanged only when the new value differs from the stored one.
        /// </summary>
        private string _userName;
        public string UserName
        {
            get { return _userName; }
            set { Set(() => UserName, ref _userName, value); }
        }

        private string _roleName;
        public string RoleName
        {
            get { return _roleName; }
            set { Set(() => RoleName, ref _roleName, value); }
        }

        private string _vesselName;
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        private string _technicalOffice;
        public string TechnicalOffice
        {
            get { return _technicalOffice; }
            set { Set(() => TechnicalOffice, ref _technicalOffice, value); }
        }

        /// <summary>
        /// Built by GetDocumentDetailAsync from the first document returned for DvbId, and stays
        /// null when none is found. ViewCertificate, DeleteDocAttachmentAsync and Cleanup all work
        /// through it.
        /// </summary>
        private DocumentDetailViewModel _certificate;
        public DocumentDetailViewModel Certificate
        {
            get { return _certificate; }
            set { Set(() => Certificate, ref _certificate, value); }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// A new, empty entity is passed to the base wrapper together with the navigation context
        /// and isStartMarkingDirty.
        /// </summary>
        public DigitalVerificationUploadedCertificateBatchResViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.VoyageReporting.DigitalVerificationUploadedCertificateBatchRes(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated and OnInitialised run in that order, after the base constructor has stored
            // the entity, so they can read and set the entity-backed properties.
            this.OnCreated();
            this.OnInitialised();
        }
		#endregion

		#region  Properties
	    
		/// <summary>
		/// Every entity-backed property below follows this pattern. With no Entity, the getter
		/// returns null and the setter does nothing. Otherwise the Changing hook may rewrite the
		/// value and the entity field is written. AddConditionalIsDirty and the Changed hook run
		/// only when object.Equals finds a difference, while PropertyChanged is raised either way.
		/// </summary>
		public System.String VesId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.vesId;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnVesIdChanging(ref value);
                    // For example, setting VesId to the value it already holds skips the write,
                    // the dirty mark and OnVesIdChanged, but still raises PropertyChanged for
                    // VesId.
                    if (!object.Equals(this.Entity.vesId, value)) 
                    { 
                        this.Entity.vesId = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnVesIdChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.VesId); 
                }   
            }
        }


		/// <summary>
		/// DvbId keys the certificate lookup in GetDocumentDetailAsync and the batch update in
		/// SaveCertificateAsync. It is also passed as the attachment SourceId.
		/// </summary>
		public System.String DvbId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.dvbId;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnDvbIdChanging(ref value);
                    if (!object.Equals(this.Entity.dvbId, value)) 
                    { 
                        this.Entity.dvbId = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnDvbIdChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.DvbId); 
                }   
            }
        }


		public System.Nullable<System.DateTime> FromDate
        {
            get
            {
                return this.Entity == null ? null : this.Entity.fromDate;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnFromDateChanging(ref value);
                    // Nullable values are boxed for object.Equals, so null against null counts as
                    // equal and no dirty mark is added.
                    if (!object.Equals(this.Entity.fromDate, value)) 
                    { 
                        this.Entity.fromDate = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnFromDateChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.FromDate); 
                }   
            }
        }


		public System.Nullable<System.DateTime> ToDate
        {
            get
            {
                return this.Entity == null ? null : this.Entity.toDate;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnToDateChanging(ref value);
                    if (!object.Equals(this.Entity.toDate, value)) 
                    { 
                        this.Entity.toDate = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnToDateChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.ToDate); 
                }   
            }
        }


		public System.String FromPortId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.fromPortId;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnFromPortIdChanging(ref value);
                    if (!object.Equals(this.Entity.fromPortId, value)) 
                    { 
                        this.Entity.fromPortId = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnFromPortIdChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.FromPortId); 
                }   
            }
        }


		public System.String ToPortId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.toPortId;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnToPortIdChanging(ref value);
                    if (!object.Equals(this.Entity.toPortId, value)) 
                    { 
                        this.Entity.toPortId = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnToPortIdChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.ToPortId); 
                }   
            }
        }


		public System.Nullable<System.DateTime> SubmittedOn
        {
            get
            {
                return this.Entity == null ? null : this.Entity.submittedOn;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnSubmittedOnChanging(ref value);
                    if (!object.Equals(this.Entity.submittedOn, value)) 
                    { 
                        this.Entity.submittedOn = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnSubmittedOnChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.SubmittedOn); 
                }   
            }
        }


		public System.String UsrIdSubmittedBy
        {
            get
            {
                return this.Entity == null ? null : this.Entity.usrIdSubmittedBy;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnUsrIdSubmittedByChanging(ref value);
                    if (!object.Equals(this.Entity.usrIdSubmittedBy, value)) 
                    { 
                        this.Entity.usrIdSubmittedBy = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnUsrIdSubmittedByChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.UsrIdSubmittedBy); 
                }   
            }
        }


		public System.String RoleIdSubmittedBy
        {
            get
            {
                return this.Entity == null ? null : this.Entity.roleIdSubmittedBy;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnRoleIdSubmittedByChanging(ref value);
                    if (!object.Equals(this.Entity.roleIdSubmittedBy, value)) 
                    { 
                        this.Entity.roleIdSubmittedBy = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnRoleIdSubmittedByChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.RoleIdSubmittedBy); 
                }   
            }
        }


		/// <summary>
		/// This is a value-type property, so an absent Entity reads as 0 rather than null.
		/// </summary>
		public System.Int32 TotalRecordCount
        {
            get
            {
                return this.Entity == null ? 0 : this.Entity.totalRecordCount;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnTotalRecordCountChanging(ref value);
                    // A boxed Int32 compares by value, so assigning the same count again does not
                    // mark the record dirty.
                    if (!object.Equals(this.Entity.totalRecordCount, value)) 
                    { 
                        this.Entity.totalRecordCount = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnTotalRecordCountChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.TotalRecordCount); 
                }   
            }
        }


		public System.String FromPortName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.fromPortName;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnFromPortNameChanging(ref value);
                    if (!object.Equals(this.Entity.fromPortName, value)) 
                    { 
                        this.Entity.fromPortName = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnFromPortNameChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.FromPortName); 
                }   
            }
        }


		public System.String FromPortCountryCode
        {
            get
            {
                return this.Entity == null ? null : this.Entity.fromPortCountryCode;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnFromPortCountryCodeChanging(ref value);
                    if (!object.Equals(this.Entity.fromPortCountryCode, value)) 
                    { 
                        this.Entity.fromPortCountryCode = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnFromPortCountryCodeChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.FromPortCountryCode); 
                }   
            }
        }


		/// <summary>
		/// This flag has three states: null, which is also returned when Entity is absent, is
		/// distinct from false. Changing between null and false therefore counts as a change and
		/// marks the record dirty.
		/// </summary>
		public System.Nullable<System.Boolean> FromPortAlertAdded
        {
            get
            {
                return this.Entity == null ? null : this.Entity.fromPortAlertAdded;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnFromPortAlertAddedChanging(ref value);
                    if (!object.Equals(this.Entity.fromPortAlertAdded, value)) 
                    { 
                        this.Entity.fromPortAlertAdded = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnFromPortAlertAddedChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.FromPortAlertAdded); 
                }   
            }
        }


		public System.Nullable<System.Boolean> FromPortServiceMapped
        {
            get
            {
                return this.Entity == null ? null : this.Entity.fromPortServiceMapped;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnFromPortServiceMappedChanging(ref value);
                    if (!object.Equals(this.Entity.fromPortServiceMapped, value)) 
                    { 
                        this.Entity.fromPortServiceMapped = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnFromPortServiceMappedChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.FromPortServiceMapped); 
                }   
            }
        }


		public System.String ToPortName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.toPortName;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnToPortNameChanging(ref value);
                    if (!object.Equals(this.Entity.toPortName, value)) 
                    { 
                        this.Entity.toPortName = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnToPortNameChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.ToPortName); 
                }   
            }
        }


		public System.String ToPortCountryCode
        {
            get
            {
                return this.Entity == null ? null : this.Entity.toPortCountryCode;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnToPortCountryCodeChanging(ref value);
                    if (!object.Equals(this.Entity.toPortCountryCode, value)) 
                    { 
                        this.Entity.toPortCountryCode = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnToPortCountryCodeChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.ToPortCountryCode); 
                }   
            }
        }


		public System.Nullable<System.Boolean> ToPortAlertAdded
        {
            get
            {
                return this.Entity == null ? null : this.Entity.toPortAlertAdded;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnToPortAlertAddedChanging(ref value);
                    if (!object.Equals(this.Entity.toPortAlertAdded, value)) 
                    { 
                        this.Entity.toPortAlertAdded = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnToPortAlertAddedChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.ToPortAlertAdded); 
                }   
            }
        }


		public System.Nullable<System.Boolean> ToPortServiceMapped
        {
            get
            {
                return this.Entity == null ? null : this.Entity.toPortServiceMapped;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnToPortServiceMappedChanging(ref value);
                    if (!object.Equals(this.Entity.toPortServiceMapped, value)) 
                    { 
                        this.Entity.toPortServiceMapped = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnToPortServiceMappedChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.ToPortServiceMapped); 
                }   
            }
        }


		/// <summary>
		/// SaveCertificateAsync sets this flag to false on the server after a certificate delete.
		/// That path sends its request directly and leaves this local value as it was.
		/// </summary>
		public System.Nullable<System.Boolean> IsCertificateUploaded
        {
            get
            {
                return this.Entity == null ? null : this.Entity.isCertificateUploaded;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnisCertificateUploadedChanging(ref value);
                    if (!object.Equals(this.Entity.isCertificateUploaded, value)) 
                    { 
                        this.Entity.isCertificateUploaded = value; 
                        this.AddConditionalIsDirty(); 
                        this.OnisCertificateUploadedChanged(); 
                    } 
                    this.RaisePropertyChanged(() => this.IsCertificateUploaded); 
                }   
            }
        }

        /// <summary>
        /// Commands are created on first read and cached. Cleanup nulls the fields, so a later read
        /// would build a new RelayCommand.
        /// </summary>
        private RelayCommand _navigateDigitalVerificationTabCommand;
        public RelayCommand NavigateDigitalVerificationTabCommand
        {
            get
            {
                return _navigateDigitalVerificationTabCommand ?? (_navigateDigitalVerificationTabCommand = new RelayCommand(NavigateToDigitalVerificationTab));
            }
        }

        /// <summary>
        /// The command has no CanExecute predicate, so it is always enabled. ViewCertificate itself
        /// ignores the call while Certificate is null.
        /// </summary>
        private RelayCommand _viewCertificateCommand;
        public RelayCommand ViewCertificateCommand
        {
            get
            {
                return _viewCertificateCommand ?? (_viewCertificateCommand = new RelayCommand(ViewCertificate));
            }
        }

        #endregion

		#region Private Methods

        /// <summary>
        /// Loads the certificate for this batch. Nothing happens when DvbId is null, empty or
        /// whitespace, and Certificate keeps its previous value whenever the call is cancelled or
        /// returns no documents.
        /// </summary>
        private async Task GetDocumentDetailAsync()
        {
            if (!string.IsNullOrWhiteSpace(this.DvbId))
            {
                List<DocumentDetail> documents = null;
                DocumentDetailRequest request = new DocumentDetailRequest();
                request.SourceId = this.DvbId;
                // SsmId is the key value of the DigitalVerification sub-module from EnumsHelper,
                // matching the DocumentSubModule given to the attachment parameters below.
                request.SsmId = EnumsHelper.GetKeyValue<SubModule>(SubModule.DigitalVerification);
                request.IsVeselView = IsVesselView;

                // AddIsBusy sits outside the try and RemoveIsBusy in finally, so the busy count
                // stays balanced whether the call returns, is cancelled or throws.
                this.AddIsBusy();
                try
                {
                    // The release comes before the Get, so this request uses the token obtained
                    // after the release rather than one held by an earlier call.
                    this.ReleaseCurrentCancelationToken();
                    var token = this.GetCurrentCancellationToken();
                    documents = await VMService.DataService.SSMarineDocumentAPI.GetDocumentDetails(request, token);                    
                }
                catch (OperationCanceledException) { }
                finally
                {                    
                    this.RemoveIsBusy();
                }

                // Only the first document is used. A cancelled call leaves documents null, so this
                // check also covers cancellation. Any other exception has already left the method
                // after RemoveIsBusy.
                if (documents != null && documents.Any())
                {
                    // The document is cloned before wrapping, so the new view model edits its own
                    // DocumentDetail rather than the list item. The attachment parameters tie it
                    // to this batch (SourceId = DvbId) and vessel, with IsFinalSave set, and
                    // this.ID is passed along.
                    Certificate = new DocumentDetailViewModel(GetCloneDocumentDetailsForEdit(documents.FirstOrDefault()),
                                              NavigationContext,
                                              new AttachmentParameters()
                                              {
                                                  SourceId = this.DvbId,
                                                  VesselId = this.VesId,
                                                  DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.DigitalVerification,
                                                  Category = DocumentCategory.CertificateUploadDigitalVerification,
                                                  IsFinalSave = true
                                              }, this.ID, false);
                    Certificate.SetStartMarkDirty();
                }
            }
        }
        /// <summary>
        /// Builds a new DocumentDetail that carries the listed fields of document, so edits made
        /// through Certificate do not write into the object the service returned. Any field not
        /// listed keeps its default on the copy. A null document yields null.
        /// </summary>
        private DocumentDetail GetCloneDocumentDetailsForEdit(DocumentDetail document)
        {
            if (document != null)
            {
                return new DocumentDetail()
                {
                    IsNewDocument = document.IsNewDocument,
                    CloudDocumentStatus = document.CloudDocumentStatus,
                    CloudFileName = document.CloudFileName,
                    CategoryName = document.CategoryName,
                    ThbId = document.ThbId,
                    CreatedOn = document.CreatedOn,
                    FilePath = document.FilePath,
                    UniqueIdentifier = document.UniqueIdentifier,
                    EttId = document.EttId,
                    IsDeleted = document.IsDeleted,
                    RequiredToSync = document.RequiredToSync,
                    Originator = document.Originator,
                    Description = document.Description,
                    Title = document.Title,
                    SourceId = document.SourceId,
                    SsmId = document.SsmId,
                    DctId = document.DctId,
                    VesId = document.VesId,
                    DatId = document.DatId,
                    DocumentType = document.DocumentType,
                    WebAddress = document.WebAddress,
                };
            }
            return null;
        }

        /// <summary>
        /// Deletes the current certificate. The handler must be attached before Delete is awaited,
        /// or the success signal that starts SaveCertificateAsync would be missed. Certificate is
        /// dereferenced without a check, so it must already be set.
        /// </summary>
        private async Task DeleteDocAttachmentAsync()
        {
            Certificate.DeleteExecuted += OnCertificateDeleteExecuted;
            Certificate.IsDeleted = true;

            // Cancellation of Delete is swallowed, and RemoveIsBusy in finally keeps the busy
            // count balanced on every exit.
            this.AddIsBusy();
            try
            {
                await Certificate.Delete();
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Continues the delete flow only on success. Null event args or Data = false leave the
        /// batch record untouched.
        /// </summary>
        private void OnCertificateDeleteExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                // The save task is started and not awaited, so the handler returns at once while
                // the request, the alert and the refresh finish later.
                var task = SaveCertificateAsync();
            }
        }

        /// <summary>
        /// After the document has been deleted, marks the batch on the server as having no uploaded
        /// certificate, then reports the result to the user.
        /// </summary>
        private async Task SaveCertificateAsync()
        {
            // AddIsBusy runs before the request is built and is paired with RemoveIsBusy in
            // finally.
            this.AddIsBusy();

            // Only dvbId and isCertificateUploaded = false are set; every other field keeps the
            // request type's default.
            SaveDigitalNoonVerificationBatchDetailRequest request = new SaveDigitalNoonVerificationBatchDetailRequest()
            {
                dvbId = this.DvbId,
                isCertificateUploaded = false,
            };

            // Starts as false, so a cancelled call ends in the failure alert below, the same as a
            // false reply.
            bool response = false;
            try
            {
                this.ReleaseCurrentCancelationToken();
                var token = this.GetCurrentCancellationToken();
                // Any exception other than cancellation escapes after RemoveIsBusy, so neither
                // alert is shown. Because the event handler does not await this task, the
                // exception does not reach it.
                response = await VMService.DataService.VVoyageAPI.SaveDigitalNoonVerificationBatchDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Certificate deleted successfully.");
                // The refresh runs only after a successful save, and only if an owner supplied
                // RefreshAction.
                if (RefreshAction != null)
                {
                    RefreshAction.Invoke();
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to delete certificate.");
            }
        }

        /// <summary>
        /// Opens voyage reporting for this vessel with the digital verification tab selected. A
        /// blank VesId makes the command do nothing. The VesselPreview carries only the Id.
        /// </summary>
        private void NavigateToDigitalVerificationTab()
        {
            if (!string.IsNullOrWhiteSpace(this.VesId))
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateStart(
                    new VoyageListParameter
                    {
                        VesselId = this.VesId,
                        VesselDetail = new VesselPreview { Id = this.VesId },
                        IsDigitalVerificationSelected = true
                    });
            }
        }

        /// <summary>
        /// A null Certificate makes the command a no-op. Otherwise the view starts without being
        /// awaited, so the command returns immediately.
        /// </summary>
        private void ViewCertificate()
        {
            if (Certificate != null)
            {
                var task = ViewCertificateAsync();
            }
        }

        /// <summary>
        /// Brackets the view with IsViewCertificateAction(true) and IsViewCertificateAction(false).
        /// The false call sits in finally, so the flag is reset after success, cancellation or any
        /// other exception, though other exceptions still end up in the unawaited task.
        /// </summary>
        private async Task ViewCertificateAsync()
        {
            if (IsViewCertificateAction != null)
            {
                IsViewCertificateAction(true);
            }
            try
            {
                await Certificate.ViewDocument();
            }
            catch (OperationCanceledException) { }
            finally
            {
                if (IsViewCertificateAction != null)
                {
                    IsViewCertificateAction(false);
                }
            }
        }
        #endregion

        /// <summary>
        /// Releases what this wrapper holds before base.Cleanup: the certificate is cleaned up and
        /// its handler removed, then the refresh callback and cached commands are dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (_certificate != null)
            {
                _certificate.Cleanup();
                // Detaching the handler stops a later DeleteExecuted from starting
                // SaveCertificateAsync on a wrapper that has already been cleaned up.
                _certificate.DeleteExecuted -= OnCertificateDeleteExecuted;
                _certificate = null;
            }
            RefreshAction = null;

            // With the cached commands nulled, reading either command after Cleanup creates a
            // fresh one.
            _navigateDigitalVerificationTabCommand = null;
            _viewCertificateCommand = null;

            base.Cleanup();
        }

		/// <summary>
		/// These partial hooks are called by the setters above. A Changing hook gets the incoming
		/// value by ref and may replace it before the equality check, while a Changed hook runs
		/// only after the entity field actually changed. When no part of the class implements a
		/// hook, its calls have no effect.
		/// </summary>
		partial void OnVesIdChanging(ref System.String value);
		partial void OnVesIdChanged();
		partial void OnDvbIdChanging(ref System.String value);
		partial void OnDvbIdChanged();
		partial void OnFromDateChanging(ref System.Nullable<System.DateTime> value);
		partial void OnFromDateChanged();
		partial void OnToDateChanging(ref System.Nullable<System.DateTime> value);
		partial void OnToDateChanged();
		partial void OnFromPortIdChanging(ref System.String value);
		partial void OnFromPortIdChanged();
		partial void OnToPortIdChanging(ref System.String value);
		partial void OnToPortIdChanged();
		partial void OnSubmittedOnChanging(ref System.Nullable<System.DateTime> value);
		partial void OnSubmittedOnChanged();
		partial void OnUsrIdSubmittedByChanging(ref System.String value);
		partial void OnUsrIdSubmittedByChanged();
		partial void OnRoleIdSubmittedByChanging(ref System.String value);
		partial void OnRoleIdSubmittedByChanged();
		partial void OnTotalRecordCountChanging(ref System.Int32 value);
		partial void OnTotalRecordCountChanged();
		partial void OnFromPortNameChanging(ref System.String value);
		partial void OnFromPortNameChanged();
		partial void OnFromPortCountryCodeChanging(ref System.String value);
		partial void OnFromPortCountryCodeChanged();
		partial void OnFromPortAlertAddedChanging(ref System.Nullable<System.Boolean> value);
		partial void OnFromPortAlertAddedChanged();
		partial void OnFromPortServiceMappedChanging(ref System.Nullable<System.Boolean> value);
		partial void OnFromPortServiceMappedChanged();
		partial void OnToPortNameChanging(ref System.String value);
		partial void OnToPortNameChanged();
		partial void OnToPortCountryCodeChanging(ref System.String value);
		partial void OnToPortCountryCodeChanged();
		partial void OnToPortAlertAddedChanging(ref System.Nullable<System.Boolean> value);
		partial void OnToPortAlertAddedChanged();
		partial void OnToPortServiceMappedChanging(ref System.Nullable<System.Boolean> value);
		partial void OnToPortServiceMappedChanged();
		partial void OnisCertificateUploadedChanging(ref System.Nullable<System.Boolean> value);
		partial void OnisCertificateUploadedChanged();
	}
}
