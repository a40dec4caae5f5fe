/*
 * Wraps one storage serial number record for binding, with each data property reading and writing
 * straight through to Entity. The full constructor runs OnInitialised, which creates or updates an
 * attachment collection keyed by SsnId and VesId, subscribes to its change event, asks it to
 * refresh, and then derives StatusColor from StatusId. When the collection reports a change, the
 * handler copies its Count into AttachmentCount, which goes through the same dirty check as a user
 * edit. ViewAttachmentsCommand, enabled only for a non-blank SsnId, opens a dialog and hands it
 * the live collection plus a fresh parameter set. Cleanup unsubscribes and releases the collection
 * before running the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OrderLineSerialNumberDetailResponseViewModel : BaseEntityWrapper<OrderLineSerialNumberDetailResponse>
    {
        /// <summary>
        /// This constructor skips OnInitialised, so Attachments stays null, no change handler is
        /// attached and StatusColor keeps its default value. A dialog opened from such an instance
        /// receives a null collection.
        /// </summary>
        public OrderLineSerialNumberDetailResponseViewModel()
        {
        }

        /// <summary>
        /// Only isStartMarkingDirty comes from the caller; the other two base flags are fixed here.
        /// OnInitialised runs after the base constructor has taken the entity and context, because
        /// attachment setup reads SsnId, VesId and NavigationContext. With a null entity both ids
        /// read as null and the collection is still created with them.
        /// </summary>
        public OrderLineSerialNumberDetailResponseViewModel(OrderLineSerialNumberDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs once per construction; nothing else in this class calls it again, so later id
            // or status changes are not pushed into the attachments or the colour.
            OnInitialised();
        }

      
        #region DataMembers

        /// <summary>
        /// The handler, ViewAttachments and Cleanup read and write this field directly, so those
        /// accesses bypass the Attachments property and raise no notification. Clearing it in
        /// Cleanup in particular does not tell bindings.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;
        /// <summary>
        /// Holds the default KPI value until SetStatusColor finds a matching status, so an unknown
        /// status shows that default rather than any of the four listed colours.
        /// </summary>
        private KPI _statusColor;

        #endregion

        #region Properties

        /// <summary>
        /// SsnId doubles as the attachment SourceId and as the test in CanViewAttachments. Its
        /// setter raises no CanExecuteChanged on ViewAttachmentsCommand and does not update
        /// Attachments.Parameters.
        /// </summary>
        public string SsnId
        {
            get
            {
                return Entity == null ? null : Entity.SsnId;
            }
            set
            {
                // Like every property here, a write with no Entity is ignored. A real change marks
                // the wrapper dirty, and notification fires on every accepted write.
                if (Entity != null)
                {
                    // object.Equals compares strings by value, so assigning an equal string held
                    // in a different instance does not mark the wrapper dirty, though
                    // PropertyChanged still fires.
                    if (!object.Equals(Entity.SsnId, value))
                    {
                        Entity.SsnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SsnId);
                }
            }
        }

        /// <summary>
        /// VesId is copied into the attachment VesselId only when InitialiseAttachments runs, so
        /// changing it after construction leaves the collection on the old vessel id.
        /// </summary>
        public string VesId
        {
            get
            {
                return Entity == null ? null : Entity.VesId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string VivId
        {
            get
            {
                return Entity == null ? null : Entity.VivId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        public string SerialNumber
        {
            get
            {
                return Entity == null ? null : Entity.SerialNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }

        public string SerialNumberDescription
        {
            get
            {
                return Entity == null ? null : Entity.SerialNumberDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SerialNumberDescription, value))
                    {
                        Entity.SerialNumberDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumberDescription);
                }
            }
        }

        public string MlaIdSource
        {
            get
            {
                return Entity == null ? null : Entity.MlaIdSource;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdSource, value))
                    {
                        Entity.MlaIdSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdSource);
                }
            }
        }

        public string SourceDescription
        {
            get
            {
                return Entity == null ? null : Entity.SourceDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceDescription, value))
                    {
                        Entity.SourceDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceDescription);
                }
            }
        }

        public string PilIdLocation
        {
            get
            {
                return Entity == null ? null : Entity.PilIdLocation;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PilIdLocation, value))
                    {
                        Entity.PilIdLocation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PilIdLocation);
                }
            }
        }

        public string LocationId
        {
            get
            {
                return Entity == null ? null : Entity.LocationId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationId);
                }
            }
        }

        public string LocationDescription
        {
            get
            {
                return Entity == null ? null : Entity.LocationDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocationDescription, value))
                    {
                        Entity.LocationDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationDescription);
                }
            }
        }

        public string ConditionId
        {
            get
            {
                return Entity == null ? null : Entity.ConditionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConditionId, value))
                    {
                        Entity.ConditionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConditionId);
                }
            }
        }

        public string Condition
        {
            get
            {
                return Entity == null ? null : Entity.Condition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Condition, value))
                    {
                        Entity.Condition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Condition);
                }
            }
        }

        public bool IsRented
        {
            get
            {
                // With no Entity this reads false, the same as a record that is really not rented;
                // the other bool properties here behave alike.
                return Entity == null ? false : Entity.IsRented;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRented, value))
                    {
                        Entity.IsRented = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRented);
                }
            }
        }

        /// <summary>
        /// Changing StatusId through this setter does not call SetStatusColor, so StatusColor keeps
        /// the colour worked out at construction until something assigns it again.
        /// </summary>
        public string StatusId
        {
            get
            {
                return Entity == null ? null : Entity.StatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string StatusDescription
        {
            get
            {
                return Entity == null ? null : Entity.StatusDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        public bool IsCertificateReceived
        {
            get
            {
                return Entity == null ? false : Entity.IsCertificateReceived;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCertificateReceived, value))
                    {
                        Entity.IsCertificateReceived = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCertificateReceived);
                }
            }
        }

        public bool IsCertificateUploaded
        {
            get
            {
                return Entity == null ? false : Entity.IsCertificateUploaded;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCertificateUploaded, value))
                    {
                        Entity.IsCertificateUploaded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCertificateUploaded);
                }
            }
        }

        public Nullable<decimal> Volume
        {
            get
            {
                // With no Entity this is null, the same as an unset volume.
                return Entity == null ? null : Entity.Volume;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so clearing an already empty volume
                    // marks nothing dirty. Decimals compare by numeric value, so writing 1.00 over
                    // a stored 1.0 counts as no change.
                    if (!object.Equals(Entity.Volume, value))
                    {
                        Entity.Volume = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Volume);
                }
            }
        }

        public string Manufacturer
        {
            get
            {
                return Entity == null ? null : Entity.Manufacturer;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Manufacturer, value))
                    {
                        Entity.Manufacturer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Manufacturer);
                }
            }
        }

        public string Remarks
        {
            get
            {
                return Entity == null ? null : Entity.Remarks;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        public int AttachmentCount
        {
            get
            {
                // This count comes from Entity and is not recomputed from the attachment
                // collection, so it can differ from what Refresh loads.
                return Entity == null ? default(int) : Entity.AttachmentCount;
            }
            // OnDocumentCollectionChanged writes here as well as the UI. For example, a stored
            // count of 2 and a collection that now holds 3 documents give a real change, so
            // AddConditionalIsDirty runs; a loaded count equal to the stored one marks nothing.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                return Entity == null ? false : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// With no Entity this reads as Guid.Empty.
        /// </summary>
        public Guid RowIdentifier
        {
            get
            {
                return Entity == null ? default(Guid) : Entity.RowIdentifier;
            }
            set
            {
                if (Entity != null)
                {
                    // Guid is a value type and object.Equals compares the boxed values, so writing
                    // the same identifier back is not treated as a change.
                    if (!object.Equals(Entity.RowIdentifier, value))
                    {
                        Entity.RowIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RowIdentifier);
                }
            }
        }

        public string UnitId
        {
            get
            {
                return Entity == null ? null : Entity.UnitId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitId, value))
                    {
                        Entity.UnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitId);
                }
            }
        }

        public string UnitDescription
        {
            get
            {
                return Entity == null ? null : Entity.UnitDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitDescription, value))
                    {
                        Entity.UnitDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitDescription);
                }
            }
        }

        public string CompanyId
        {
            get
            {
                return Entity == null ? null : Entity.CompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        public string RentedFromCompany
        {
            get
            {
                return Entity == null ? null : Entity.RentedFromCompany;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RentedFromCompany, value))
                    {
                        Entity.RentedFromCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RentedFromCompany);
                }
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Backing field for the lazily built command; it is never reset, so the same command
        /// instance lives as long as this view model.
        /// </summary>
        private RelayCommand _viewAttachmentsCommand;
        public RelayCommand ViewAttachmentsCommand
        {
            get
            {
                // The command is created on first access and reused after that. CanViewAttachments
                // decides whether it is enabled.
                return _viewAttachmentsCommand ?? (_viewAttachmentsCommand = new RelayCommand(ViewAttachments, CanViewAttachments));
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// The two steps share no data: attachments are set up first, then the colour is derived
        /// from the already loaded StatusId.
        /// </summary>
        private void OnInitialised()
        {
            InitialiseAttachments();
            SetStatusColor();
        }

        /// <summary>
        /// The collection is created only once, but the vessel and source ids are copied in again
        /// on every call. This keeps a reused collection pointing at the current SsnId and VesId
        /// before Refresh loads documents.
        /// </summary>
        private void InitialiseAttachments()
        {
            // After this block Attachments cannot be null, because it either already existed or
            // was just assigned; the lines below rely on that. Assigning through the property also
            // raises PropertyChanged for Attachments.
            if (Attachments == null)
            {
                // These parameters are the persistent ones for this row. IsFinalSave is true and
                // the link button is hidden, unlike the dialog parameters built in
                // GetAttachmentParameters.
                Attachments = new DocumentDetailCollectionViewModel( NavigationContext, new AttachmentParameters
                {
                    IsFinalSave = true,
                    DocumentSubModule = SubModule.StorageSerialNo,
                    Category = DocumentCategory.StorageSerialNumber,
                    IsLinkButtonVisible = false,
                    
                    SourceId = this.SsnId,
                    VesselId = this.VesId,
                    EtxId = "GLAS00000151"
                });
            }
            // This also runs right after creation, when the ids already match. It matters on later
            // calls, after SsnId or VesId may have changed.
            if (Attachments != null && Attachments.Parameters != null)
            {
               
                Attachments.Parameters.VesselId = this.VesId;
                Attachments.Parameters.SourceId = this.SsnId;

            }

            // The handler must be attached before Refresh so the change from that load is seen.
            // Cleanup detaches this same handler.
            Attachments.OnDocumentCollectionChanged += OnDocumentCollectionChanged;
            // Refresh is called only after the ids have been copied and the handler attached, so
            // whatever the collection loads is for the current SsnId and VesId and any change
            // event it raises updates AttachmentCount.
            Attachments.Refresh();
        }

        /// <summary>
        /// At most one branch runs, and each assigns through the StatusColor property so bindings
        /// are notified. For example, a StatusId equal to the Used key sets Red, while a null
        /// StatusId fails all four comparisons and assigns nothing.
        /// </summary>
        private void SetStatusColor()
        {
            // Statuses are matched by comparing StatusId with each status key string. A null or
            // unrecognised StatusId matches none of them and leaves StatusColor as it was.
            if (StatusId == SpareSerialNoStatus.Available.GetKeyValue())
                StatusColor = KPI.Green;
            else if (StatusId == SpareSerialNoStatus.Used.GetKeyValue())
                StatusColor = KPI.Red;
            else if (StatusId == SpareSerialNoStatus.Reserved.GetKeyValue())
                StatusColor = KPI.Amber;
            else if (StatusId == SpareSerialNoStatus.Scrapped.GetKeyValue())
                StatusColor = KPI.SeaGreen;
        }

        /// <summary>
        /// Attachments belong to a saved serial number.
        /// </summary>
        private bool CanViewAttachments()
        {
            // A SsnId that is null, empty or only spaces disables the command. With no Entity,
            // SsnId reads null, so the command is disabled then as well.
            return !string.IsNullOrWhiteSpace(SsnId);
        }

        /// <summary>
        /// Keeps the shown attachment count in step with the loaded documents.
        /// </summary>
        private void OnDocumentCollectionChanged()
        {
            // Reads the field, not the property. After Cleanup has cleared it, an event that still
            // arrives does nothing here.
            if (_attachments != null)
            {
                // The count goes through the AttachmentCount setter, so it reaches Entity and is
                // subject to the same dirty check and notification as any other edit.
                AttachmentCount = _attachments.Count;
            }
        }

        /// <summary>
        /// The dialog gets the live _attachments field, which is null until InitialiseAttachments
        /// has run. It also gets a fresh parameter set with IsFinalSave false.
        /// </summary>
        private void ViewAttachments()
        {
            // The keys are matched as exact strings by whoever reads this dictionary, so renaming
            // one breaks the hand-off.
            var parameters = new Dictionary<string, object>
            {
                {"ParentId", this.ID},
                {"SourceId", this.SsnId},
                {"AttachmentParameters", GetAttachmentParameters()},
                {"Attachments", this._attachments}
            };

            // Navigation uses the same NavigationContext the attachment collection was built with,
            // so the dialog works in this view model's context.
            this.VMService.ModuleNavigationService.Common.NavigateViewAttachmentsDialog(this.NavigationContext, parameters);
        }

        /// <summary>
        /// A new instance is built on every call, so the dialog's changes to these parameters never
        /// reach the persistent collection's parameters. IsLinkButtonVisible is left at its default
        /// here.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters()
        {
            // SubModule, Category and the EtxId literal match the values set in
            // InitialiseAttachments, so the dialog and the row's own collection use the same
            // values for these. SsnId and VesId are read at call time, so the dialog gets the
            // current ids even if the persistent collection still holds older ones.
            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.StorageSerialNo,
                Category = DocumentCategory.StorageSerialNumber,
                
                SourceId = this.SsnId,
                VesselId = this.VesId,
                EtxId = "GLAS00000151"
            };
        }

        /// <summary>
        /// Order matters here. The handler is detached first, then the collection is cleaned up,
        /// then the field is cleared. Detaching drops the collection's reference back to this view
        /// model, and clearing the field makes a second Cleanup skip this block.
        /// </summary>
        public override void Cleanup()
        {
            if (this._attachments != null)
            {
                this._attachments.OnDocumentCollectionChanged -= this.OnDocumentCollectionChanged;
                this._attachments.Cleanup();
                this._attachments = null;
            }
            // Base cleanup runs last, after the attachment collection this class owns has been
            // released.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Assigning a collection through this setter does not attach OnDocumentCollectionChanged;
        /// only InitialiseAttachments subscribes, and only to the collection it holds at that
        /// moment.
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set
            {
                _attachments = value;
                RaisePropertyChanged(() => Attachments);
            }
        }

        /// <summary>
        /// The setter is public, so an outside write replaces the colour from SetStatusColor.
        /// PropertyChanged is raised on every assignment, even when the value is unchanged.
        /// </summary>
        public KPI StatusColor
        {
            get { return _statusColor; }
            set
            {
                _statusColor = value;
                RaisePropertyChanged(() => StatusColor);
            }
        }
    }
}
