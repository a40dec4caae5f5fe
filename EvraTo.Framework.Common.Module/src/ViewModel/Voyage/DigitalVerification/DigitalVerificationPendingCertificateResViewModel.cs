/*
 * Wraps a digital-verification pending-certificate record in a bindable view model. Each entity
 * property forwards to the wrapped model, marks it dirty only when a value really changes, and
 * raises change notification. At construction it builds a single-file attachment collection keyed
 * to the record and subscribes to that collection's messenger channel. When an attachment change
 * arrives on that channel, it posts a save request flagging the certificate as uploaded, alerts
 * the user and, on success, calls RefreshAction. A command opens voyage reporting for the record's
 * vessel with digital verification selected, and Cleanup unsubscribes before tearing down the
 * collection and dropping the callback and command.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Model.Marine.VoyageReporting.DigitalVerificationPendingCertificateRes;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial class DigitalVerificationPendingCertificateResViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VoyageReporting.DigitalVerificationPendingCertificateRes>
    {
        #region Constructor
        /// <summary>
        /// Starts from a freshly created, empty entity, so every entity property reads that
        /// entity's defaults until it is filled in. OnCreated runs before OnInitialised, so the
        /// attachment collection and the message subscription are set up after it.
        /// </summary>
        public DigitalVerificationPendingCertificateResViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Marine.VoyageReporting.DigitalVerificationPendingCertificateRes(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Order matters here: the collection must exist before registering, because the messenger
        /// token is built from its ID and reading that ID on a null collection would throw.
        /// </summary>
        private void OnInitialised()
        {
            InitialiseCertificateCollection();
            // Only messages sent with this exact token ("RefreshAttachments" followed by the
            // collection's ID) reach SaveCertificate. Cleanup must unregister with the same
            // string, which is why it reads the ID before discarding the collection.
            Messenger.Default.Register<EntityChangedMessage<DocumentDetailViewModel>>(this, "RefreshAttachments" + _certificateCollection.ID, SaveCertificate);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Callback run after a certificate save succeeds. A null value means nothing extra
        /// happens, and Cleanup sets it back to null.
        /// </summary>
        public System.Action RefreshAction;
        /// <summary>
        /// Attachment list owned by this view model. It is created once in
        /// InitialiseCertificateCollection, then torn down and nulled in Cleanup.
        /// </summary>
        private DocumentDetailCollectionViewModel _certificateCollection;
        public string CmpId;
        private string _userName;
        /// <summary>
        /// Held in this view model rather than in the entity, so setting it raises change
        /// notification through Set but never marks the entity dirty.
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set { Set(() => UserName, ref _userName, value); }
        }

        private string _roleName;
        /// <summary>
        /// Same pattern as UserName: not part of the entity and not dirty-tracked.
        /// </summary>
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


        #endregion
        #region Entity Properties

        /// <summary>
        /// Entity-backed pattern repeated by every property below. The getter returns null when no
        /// entity is wrapped, and the setter ignores writes in that case. OnVesIdChanging may
        /// replace the value by ref before the comparison. Only a value that differs from the
        /// stored one is written, passed through AddConditionalIsDirty and followed by
        /// OnVesIdChanged. The change notification still fires when the value is equal.
        /// </summary>
        public string VesId
        {
            get { return Entity != null ? Entity.vesId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    // object.Equals handles null on either side, so setting null over null counts
                    // as no change and nothing is marked dirty.
                    if (!object.Equals(Entity.vesId, value))
                    {
                        Entity.vesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        /// <summary>
        /// Becomes the SourceId of the attachment parameters and the dvbId of the save request, but
        /// only as read at the moment each of those is built.
        /// </summary>
        public string DvbId
        {
            get { return Entity != null ? Entity.dvbId : null; }
            set
            {
                if (Entity != null)
                {
                    OnDvbIdChanging(ref value);
                    if (!object.Equals(Entity.dvbId, value))
                    {
                        Entity.dvbId = value;
                        AddConditionalIsDirty();
                        OnDvbIdChanged();
                    }
                    RaisePropertyChanged(() => DvbId);
                }
            }
        }
        
        /// <summary>
        /// Nullable dates compare by value through object.Equals, so assigning the same date and
        /// time again leaves the dirty state alone.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity?.fromDate; }
            set
            {
                if (Entity != null)
                {
                    OnFromDateChanging(ref value);
                    if (!object.Equals(Entity.fromDate, value))
                    {
                        Entity.fromDate = value;
                        AddConditionalIsDirty();
                        OnFromDateChanged();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get { return Entity?.toDate; }
            set
            {
                if (Entity != null)
                {
                    OnToDateChanging(ref value);
                    if (!object.Equals(Entity.toDate, value))
                    {
                        Entity.toDate = value;
                        AddConditionalIsDirty();
                        OnToDateChanged();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
        
        public string FromPortId
        {
            get { return Entity != null ? Entity.fromPortId : null; }
            set
            {
                if (Entity != null)
                {
                    OnFromPortIdChanging(ref value);
                    if (!object.Equals(Entity.fromPortId, value))
                    {
                        Entity.fromPortId = value;
                        AddConditionalIsDirty();
                        OnFromPortIdChanged();
                    }
                    RaisePropertyChanged(() => FromPortId);
                }
            }
        }

        public string ToPortId
        {
            get { return Entity != null ? Entity.toPortId : null; }
            set
            {
                if (Entity != null)
                {
                    OnToPortIdChanging(ref value);
                    if (!object.Equals(Entity.toPortId, value))
                    {
                        Entity.toPortId = value;
                        AddConditionalIsDirty();
                        OnToPortIdChanged();
                    }
                    RaisePropertyChanged(() => ToPortId);
                }
            }
        }

        public DateTime? SubmittedOn
        {
            get { return Entity?.submittedOn; }
            set
            {
                if (Entity != null)
                {
                    OnSubmittedOnChanging(ref value);
                    if (!object.Equals(Entity.submittedOn, value))
                    {
                        Entity.submittedOn = value;
                        AddConditionalIsDirty();
                        OnSubmittedOnChanged();
                    }
                    RaisePropertyChanged(() => SubmittedOn);
                }
            }
        }

        public string UsrIdSubmittedBy
        {
            get { return Entity != null ? Entity.usrIdSubmittedBy : null; }
            set
            {
                if (Entity != null)
                {
                    OnUsrIdSubmittedByChanging(ref value);
                    if (!object.Equals(Entity.usrIdSubmittedBy, value))
                    {
                        Entity.usrIdSubmittedBy = value;
                        AddConditionalIsDirty();
                        OnUsrIdSubmittedByChanged();
                    }
                    RaisePropertyChanged(() => UsrIdSubmittedBy);
                }
            }
        }

        public string RoleIdSubmittedBy
        {
            get { return Entity != null ? Entity.roleIdSubmittedBy : null; }
            set
            {
                if (Entity != null)
                {
                    OnRoleIdSubmittedByChanging(ref value);
                    if (!object.Equals(Entity.roleIdSubmittedBy, value))
                    {
                        Entity.roleIdSubmittedBy = value;
                        AddConditionalIsDirty();
                        OnRoleIdSubmittedByChanged();
                    }
                    RaisePropertyChanged(() => RoleIdSubmittedBy);
                }
            }
        }

        /// <summary>
        /// Unlike the reference properties, the getter returns 0 rather than null when no entity is
        /// wrapped. Boxed ints still compare by value in object.Equals, so assigning the same count
        /// is treated as no change.
        /// </summary>
        public int TotalRecordCount
        {
            get { return Entity != null ? Entity.totalRecordCount : 0; }
            set
            {
                if (Entity != null)
                {
                    OnTotalRecordCountChanging(ref value);
                    if (!object.Equals(Entity.totalRecordCount, value))
                    {
                        Entity.totalRecordCount = value;
                        AddConditionalIsDirty();
                        OnTotalRecordCountChanged();
                    }
                    RaisePropertyChanged(() => TotalRecordCount);
                }
            }
        }

        public string FromPortName
        {
            get { return Entity != null ? Entity.fromPortName : null; }
            set
            {
                if (Entity != null)
                {
                    OnFromPortNameChanging(ref value);
                    if (!object.Equals(Entity.fromPortName, value))
                    {
                        Entity.fromPortName = value;
                        AddConditionalIsDirty();
                        OnFromPortNameChanged();
                    }
                    RaisePropertyChanged(() => FromPortName);
                }
            }
        }

        public string FromPortCountryCode
        {
            get { return Entity != null ? Entity.fromPortCountryCode : null; }
            set
            {
                if (Entity != null)
                {
                    OnFromPortCountryCodeChanging(ref value);
                    if (!object.Equals(Entity.fromPortCountryCode, value))
                    {
                        Entity.fromPortCountryCode = value;
                        AddConditionalIsDirty();
                        OnFromPortCountryCodeChanged();
                    }
                    RaisePropertyChanged(() => FromPortCountryCode);
                }
            }
        }

        /// <summary>
        /// Tri-state flag: null, false and true are three distinct values, so going from null to
        /// false counts as a change and marks dirty.
        /// </summary>
        public bool? FromPortAlertAdded
        {
            get { return Entity?.fromPortAlertAdded; }
            set
            {
                if (Entity != null)
                {
                    OnFromPortAlertAddedChanging(ref value);
                    if (!object.Equals(Entity.fromPortAlertAdded, value))
                    {
                        Entity.fromPortAlertAdded = value;
                        AddConditionalIsDirty();
                        OnFromPortAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => FromPortAlertAdded);
                }
            }
        }

        public bool? FromPortServiceMapped
        {
            get { return Entity?.fromPortServiceMapped; }
            set
            {
                if (Entity != null)
                {
                    OnFromPortServiceMappedChanging(ref value);
                    if (!object.Equals(Entity.fromPortServiceMapped, value))
                    {
                        Entity.fromPortServiceMapped = value;
                        AddConditionalIsDirty();
                        OnFromPortServiceMappedChanged();
                    }
                    RaisePropertyChanged(() => FromPortServiceMapped);
                }
            }
        }

        public string ToPortName
        {
            get { return Entity != null ? Entity.toPortName : null; }
            set
            {
                if (Entity != null)
                {
                    OnToPortNameChanging(ref value);
                    if (!object.Equals(Entity.toPortName, value))
                    {
                        Entity.toPortName = value;
                        AddConditionalIsDirty();
                        OnToPortNameChanged();
                    }
                    RaisePropertyChanged(() => ToPortName);
                }
            }
        }

        public string ToPortCountryCode
        {
            get { return Entity != null ? Entity.toPortCountryCode : null; }
            set
            {
                if (Entity != null)
                {
                    OnToPortCountryCodeChanging(ref value);
                    if (!object.Equals(Entity.toPortCountryCode, value))
                    {
                        Entity.toPortCountryCode = value;
                        AddConditionalIsDirty();
                        OnToPortCountryCodeChanged();
                    }
                    RaisePropertyChanged(() => ToPortCountryCode);
                }
            }
        }

        public bool? ToPortAlertAdded
        {
            get { return Entity?.toPortAlertAdded; }
            set
            {
                if (Entity != null)
                {
                    OnToPortAlertAddedChanging(ref value);
                    if (!object.Equals(Entity.toPortAlertAdded, value))
                    {
                        Entity.toPortAlertAdded = value;
                        AddConditionalIsDirty();
                        OnToPortAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => ToPortAlertAdded);
                }
            }
        }

        public bool? ToPortServiceMapped
        {
            get { return Entity?.toPortServiceMapped; }
            set
            {
                if (Entity != null)
                {
                    OnToPortServiceMappedChanging(ref value);
                    if (!object.Equals(Entity.toPortServiceMapped, value))
                    {
                        Entity.toPortServiceMapped = value;
                        AddConditionalIsDirty();
                        OnToPortServiceMappedChanged();
                    }
                    RaisePropertyChanged(() => ToPortServiceMapped);
                }
            }
        }
        
        #endregion

        #region Commands
        /// <summary>
        /// Created lazily on first read and reset to null in Cleanup, so reading the property after
        /// Cleanup builds a fresh command.
        /// </summary>
        private RelayCommand _navigateDigitalVerificationTabCommand;
        public RelayCommand NavigateDigitalVerificationTabCommand
        {
            get { return _navigateDigitalVerificationTabCommand ?? (_navigateDigitalVerificationTabCommand = new RelayCommand(NavigateToDigitalVerificationTab)); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies DvbId and VesId as they are at the moment of the call, not as live bindings. In
        /// the constructor the entity has just been created, so the values are its defaults. A
        /// later call keeps the existing collection, with its ID and messenger token, and only
        /// swaps its parameters.
        /// </summary>
        private void InitialiseCertificateCollection()
        {
            // MaxUploadFileCount of 1 limits the collection to a single certificate file, and the
            // category and sub-module values are fixed for every record.
            var parameters = new AttachmentParameters()
            {
                SourceId = DvbId,
                VesselId = VesId,
                IsFinalSave = true,
                DocumentSubModule = SubModule.DigitalNoonVerificationBatch,
                Category = DocumentCategory.DigitalVerificationBatch,
                EtxId = "GLAS00000223",
                MaxUploadFileCount = 1
            };
            if (_certificateCollection == null)
            {
                _certificateCollection = new DocumentDetailCollectionViewModel(NavigationContext, parameters);
            }
            else
            {
                _certificateCollection.Parameters = parameters;
            }
        }
        /// <summary>
        /// Does nothing when the collection has been cleaned up or exposes no add command;
        /// otherwise runs that command with a null parameter.
        /// </summary>
        public void AddAttachment()
        {
            if (_certificateCollection != null && _certificateCollection.AddAttachmentsCommand != null)
            {
                _certificateCollection.AddAttachmentsCommand.Execute(null);
            }
        }

        /// <summary>
        /// Messenger handler. The message is only checked for null; its content is not read. The
        /// save is started without being awaited, so the handler returns at once, and the discard
        /// makes clear the returned task is not kept.
        /// </summary>
        private void SaveCertificate(EntityChangedMessage<DocumentDetailViewModel> certificate)
        {
            if (certificate != null)
            {                
                _ = SaveCertificateAsync();
            }
        }

        /// <summary>
        /// Sends one request marking the batch identified by DvbId as having its certificate
        /// uploaded, then reports the outcome on the UI.
        /// </summary>
        private async Task SaveCertificateAsync()
        {
            // Paired with RemoveIsBusy in the finally block, so the busy state is released whether
            // the call succeeds, is cancelled or throws.
            AddIsBusy();
            var request = new SaveDigitalNoonVerificationBatchDetailRequest()
            {
                dvbId = DvbId,
                isCertificateUploaded = true
            };
            // Starts false so that a cancelled call falls through to the failure path. For
            // example, if cancellation skips the assignment, response stays false and the user
            // sees "Failed to add certificate."
            var response = false;
            try
            {
                // Releases the previous token before taking a new one, so this call runs with a
                // fresh token.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                // Only OperationCanceledException is caught below. Any other exception leaves the
                // method once the finally block has run, so neither alert is raised.
                response = await VMService.DataService.VVoyageAPI.SaveDigitalNoonVerificationBatchDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response)
            {
                // By this point the busy state has already been removed, so the alert appears
                // after the busy indicator clears.
                VMService.DialogService.AlertOnUI(MessageType.Information, "Certificate added successfully.");
                if (RefreshAction != null)
                {
                    // RefreshAction runs only on success, after the information alert has been
                    // raised.
                    RefreshAction();
                }
            }
            else 
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to add certificate.");
            }
        }
        /// <summary>
        /// Does nothing when VesId is null, empty or whitespace. The vessel preview built here
        /// carries only the Id; no other vessel details are filled in.
        /// </summary>
        private void NavigateToDigitalVerificationTab()
        {
            if (!string.IsNullOrWhiteSpace(VesId))
            {
                VoyageListParameter parameter = new VoyageListParameter()
                {
                    VesselId = VesId,
                    VesselDetail = new VesselPreview() { Id = VesId },
                    IsDigitalVerificationSelected = true
                };
                // Navigation is handed to the voyage reporting navigation service, so this view
                // model never creates the target view itself.
                VMService.ModuleNavigationService.VoyageReporting.NavigateStart(parameter);
            }
        }
        /// <summary>
        /// Unregisters with the same message type, token and handler used in OnInitialised, reading
        /// the collection's ID before the collection is cleaned up and nulled. After this,
        /// AddAttachment does nothing. A second call skips the collection block because the field
        /// is already null, then clears the callback and the command before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_certificateCollection != null)
            {
                Messenger.Default.Unregister<EntityChangedMessage<DocumentDetailViewModel>>(this, "RefreshAttachments" + _certificateCollection.ID, SaveCertificate);
                _certificateCollection.Cleanup();
                _certificateCollection = null;
            }
            RefreshAction = null;
            _navigateDigitalVerificationTabCommand = null;
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Optional hooks called by the entity setters. A Changing hook can adjust the incoming
        /// value by ref before the equality check, and a Changed hook runs only after a real change
        /// has been stored. Any hook with no implementing declaration is removed by the language
        /// together with its calls.
        /// </summary>
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnDvbIdChanging(ref string value);
        partial void OnDvbIdChanged();
        partial void OnFromDateChanging(ref DateTime? value);
        partial void OnFromDateChanged();
        partial void OnToDateChanging(ref DateTime? value);
        partial void OnToDateChanged();
        partial void OnFromPortIdChanging(ref string value);
        partial void OnFromPortIdChanged();
        partial void OnToPortIdChanging(ref string value);
        partial void OnToPortIdChanged();
        partial void OnSubmittedOnChanging(ref DateTime? value);
        partial void OnSubmittedOnChanged();
        partial void OnUsrIdSubmittedByChanging(ref string value);
        partial void OnUsrIdSubmittedByChanged();
        partial void OnRoleIdSubmittedByChanging(ref string value);
        partial void OnRoleIdSubmittedByChanged();
        partial void OnTotalRecordCountChanging(ref int value);
        partial void OnTotalRecordCountChanged();
        partial void OnFromPortNameChanging(ref string value);
        partial void OnFromPortNameChanged();
        partial void OnFromPortCountryCodeChanging(ref string value);
        partial void OnFromPortCountryCodeChanged();
        partial void OnFromPortAlertAddedChanging(ref bool? value);
        partial void OnFromPortAlertAddedChanged();
        partial void OnFromPortServiceMappedChanging(ref bool? value);
        partial void OnFromPortServiceMappedChanged();
        partial void OnToPortNameChanging(ref string value);
        partial void OnToPortNameChanged();
        partial void OnToPortCountryCodeChanging(ref string value);
        partial void OnToPortCountryCodeChanged();
        partial void OnToPortAlertAddedChanging(ref bool? value);
        partial void OnToPortAlertAddedChanged();
        partial void OnToPortServiceMappedChanging(ref bool? value);
        partial void OnToPortServiceMappedChanged();
    }
}
