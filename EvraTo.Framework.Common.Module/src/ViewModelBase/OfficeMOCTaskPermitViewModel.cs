/*
 * Wraps an office management-of-change task permit entity so a view can edit it, track dirty
 * state, validate the permit's validity window and manage its attachments. Each entity-backed
 * property writes through to the entity, marks the wrapper dirty and calls a partial hook only
 * when the value really changes. The validity range is edited as four separate date and time
 * parts, which are seeded from the entity at construction and checked against the request date,
 * against each other and against an optional task window. The attachment collection is built once
 * at construction, and its change events refresh HasAttachments and fire the ExternalChanges
 * callback. Cleanup detaches those handlers and drops the callback, collection and command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using OfficeMOCTaskPermit = EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeMOCTaskPermit;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OfficeMOCTaskPermitViewModel : BaseEntityWrapper<OfficeMOCTaskPermit>
    {
        /// <summary>
        /// Callback the owner can set to hear about attachment changes; it is invoked null-safely
        /// and cleared in Cleanup.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Bounds of the owning task's time window; the range checks in the validators apply only
        /// when both have a value.
        /// </summary>
        private DateTime? _taskStartDateTime;
        private DateTime? _taskEndDateTime;
        /// <summary>
        /// Split parts of the validity range; each holds a full DateTime copied from the entity,
        /// and the validators read only .Date from the date parts and only .TimeOfDay from the time
        /// parts.
        /// </summary>
        private DateTime? _validateFromDateOnly;
        private DateTime? _validateFromTimeOnly;
        private DateTime? _validateToDateOnly;
        private DateTime? _validateToTimeOnly;

        private DocumentDetailCollectionViewModel _documentItems;
        /// <summary>
        /// Backing flag for IsPermitValidityDateRequired, set from PermitNumber in
        /// CheckIfPermitValidityDateRequired.
        /// </summary>
        private bool _isPermitValidityDateRequired;

        #region Properties

        public string MtpId
        {
            get => Entity?.MtpId;
            // Every entity-backed setter follows this pattern: it does nothing without an entity,
            // marks dirty and runs the hook only when the new value differs, and raises the change
            // notification even when the value is equal.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MtpId, value))
                    {
                        Entity.MtpId = value;
                        AddConditionalIsDirty();
                        OnMtpIdChanged();
                    }

                    RaisePropertyChanged(() => MtpId);
                }
            }
        }

        public string VesId
        {
            get => Entity?.VesId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string MtdId
        {
            get => Entity?.MtdId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MtdId, value))
                    {
                        Entity.MtdId = value;
                        AddConditionalIsDirty();
                        OnMtdIdChanged();
                    }

                    RaisePropertyChanged(() => MtdId);
                }
            }
        }

        public string MoaId
        {
            get => Entity?.MoaId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MoaId, value))
                    {
                        Entity.MoaId = value;
                        AddConditionalIsDirty();
                        OnMoaIdChanged();
                    }

                    RaisePropertyChanged(() => MoaId);
                }
            }
        }

        public string PermitType
        {
            get => Entity?.PermitType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PermitType, value))
                    {
                        Entity.PermitType = value;
                        AddConditionalIsDirty();
                        OnPermitTypeChanged();
                    }

                    RaisePropertyChanged(() => PermitType);
                }
            }
        }

        public string PermitNumber
        {
            get => Entity?.PermitNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PermitNumber, value))
                    {
                        Entity.PermitNumber = value;
                        AddConditionalIsDirty();
                        OnPermitNumberChanged();
                    }

                    RaisePropertyChanged(() => PermitNumber);
                }
            }
        }

        public string PermitDescription
        {
            get => Entity?.PermitDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PermitDescription, value))
                    {
                        Entity.PermitDescription = value;
                        AddConditionalIsDirty();
                        OnPermitDescriptionChanged();
                    }

                    RaisePropertyChanged(() => PermitDescription);
                }
            }
        }

        public DateTime RequestDate
        {
            // Without an entity this returns DateTime.MinValue, so the validators' comparisons
            // against RequestDate then compare against that minimum.
            get => Entity?.RequestDate ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestDate, value))
                    {
                        Entity.RequestDate = value;
                        AddConditionalIsDirty();
                        OnRequestDateChanged();
                    }

                    RaisePropertyChanged(() => RequestDate);
                }
            }
        }

        public DateTime? ValidFromDate
        {
            get => Entity?.ValidFromDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ValidFromDate, value))
                    {
                        Entity.ValidFromDate = value;
                        AddConditionalIsDirty();
                        OnValidFromDateChanged();
                    }

                    RaisePropertyChanged(() => ValidFromDate);
                }
            }
        }

        public DateTime? ValidToDate
        {
            get => Entity?.ValidToDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ValidToDate, value))
                    {
                        Entity.ValidToDate = value;
                        AddConditionalIsDirty();
                        OnValidToDateChanged();
                    }

                    RaisePropertyChanged(() => ValidToDate);
                }
            }
        }

        public bool IsDeleted
        {
            get => Entity?.IsDeleted ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public Guid? RowIdentifier
        {
            get => Entity?.RowIdentifier;
            // Unlike the earlier properties, this setter and the two after it call no partial
            // hook.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RowIdentifier, value))
                    {
                        Entity.RowIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RowIdentifier);
                }
            }
        }

        public int AttachmentCount
        {
            get => Entity?.AttachmentCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        public string JjdId
        {
            get => Entity?.JjdId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JjdId, value))
                    {
                        Entity.JjdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JjdId);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Chains to the main constructor with isStartMarkingDirty set to true.
        /// </summary>
        public OfficeMOCTaskPermitViewModel(OfficeMOCTaskPermit entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public OfficeMOCTaskPermitViewModel(OfficeMOCTaskPermit entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the entity, since every step reads entity
            // values.
            OnInitialised();
        }

        #endregion

        #region Initialisation

        /// <summary>
        /// Order matters: the split date and time fields are seeded before the validators that read
        /// them are registered, and the document collection is built from the current MtpId. A new
        /// entity, one with a blank MtpId, also gets a fresh row GUID here.
        /// </summary>
        private void OnInitialised()
        {
            _validateFromDateOnly = ValidFromDate;
            // The time part starts as the same full value as the date part; only its time of day
            // is used.
            _validateFromTimeOnly = ValidFromDate;
            _validateToDateOnly = ValidToDate;
            _validateToTimeOnly = ValidToDate;

            RaisePropertyChanged(() => ValidateFromDateOnly);
            RaisePropertyChanged(() => ValidateFromTimeOnly);
            RaisePropertyChanged(() => ValidateToDateOnly);
            RaisePropertyChanged(() => ValidateToTimeOnly);

            CheckIfPermitValidityDateRequired();
            CreateValidations();
            InitialiseDocumentItems();
            InitialiseRowGuid();
        }

        #endregion

        #region Has Attachments

        /// <summary>
        /// With no collection, Count returns null and null &gt; 0 is false, so the result falls
        /// back to the stored AttachmentCount. For example, two items that are both deleted and an
        /// AttachmentCount of 0 give false.
        /// </summary>
        public bool HasAttachments => DocumentItems?.Count(item => !item.IsDeleted) > 0 || AttachmentCount > 0;

        private GalaSoft.MvvmLight.Command.RelayCommand _openAttachmentsCommand;
        /// <summary>
        /// 'OpenAttachments' command.
        /// </summary>
        public RelayCommand OpenAttachmentsCommand
        {
            // The command is created lazily and can run only while the attachment collection
            // exists.
            get { return _openAttachmentsCommand ?? (_openAttachmentsCommand = new RelayCommand(OpenAttachments, CanOpenAttachments)); }
        }

        /// <summary>
        /// Public so callers can refresh the attachment indicator after changing AttachmentCount or
        /// the collection from outside.
        /// </summary>
        public void RaiseHasAttachmentsProperty()
        {
            RaisePropertyChanged(() => HasAttachments);
        }

        /// <summary>
        /// A permit copied from a JSA carries the JSA job id.
        /// </summary>
        public bool IsFromJSA => !string.IsNullOrWhiteSpace(JjdId);

        private bool CanOpenAttachments()
        {
            return _documentItems != null;
        }

        /// <summary>
        /// An attachment added, removed or edited changes what HasAttachments shows and is an
        /// external change for the task that holds the permit.
        /// </summary>
        private void DocumentPropertiesChanged()
        {
            RaiseHasAttachmentsProperty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Hands the dialog this view model's own collection instance together with a freshly built
        /// parameter set, with MtpId as the source.
        /// </summary>
        private void OpenAttachments()
        {
            var prms = new Dictionary<string, object>
            {
                {"ParentId", ID},                
                {"SourceId", MtpId},
                {"AttachmentParameters", GetAttachmentParameters(MtpId)},
                {"Attachments", _documentItems}
            };
            VMService.ModuleNavigationService.Common.NavigateViewAttachmentsDialog(NavigationContext, prms);
        }

        #endregion

        #region On Value Changed

        /// <summary>
        /// Builds ValidFromDate from whichever parts are present; with both present, the time of
        /// day is added to the date part. For example, a date part at midnight plus a time part of
        /// 14:30 gives that day at 14:30. When neither part is set, ValidFromDate is left
        /// unchanged.
        /// </summary>
        private void SetValidateFromDate()
        {
            if (ValidateFromDateOnly.HasValue && !ValidateFromTimeOnly.HasValue)
            {
                ValidFromDate = ValidateFromDateOnly.Value;
            }
            else if (!ValidateFromDateOnly.HasValue && ValidateFromTimeOnly.HasValue)
            {
                ValidFromDate = ValidateFromTimeOnly.Value;
            }
            else if (ValidateFromTimeOnly.HasValue && ValidateFromDateOnly.HasValue)
            {
                ValidFromDate = ValidateFromDateOnly.Value + ValidateFromTimeOnly.Value.TimeOfDay;
            }
        }

        /// <summary>
        /// Same combining rules as SetValidateFromDate, applied to ValidToDate.
        /// </summary>
        private void SetValidateToDate()
        {
            if (ValidateToDateOnly.HasValue && !ValidateToTimeOnly.HasValue)
            {
                ValidToDate = ValidateToDateOnly.Value;
            }
            else if (!ValidateToDateOnly.HasValue && ValidateToTimeOnly.HasValue)
            {
                ValidToDate = ValidateToTimeOnly.Value;
            }
            else if (ValidateToTimeOnly.HasValue && ValidateToDateOnly.HasValue)
            {
                ValidToDate = ValidateToDateOnly.Value + ValidateToTimeOnly.Value.TimeOfDay;
            }
        }

        /// <summary>
        /// Goes through the property setters, so each change marks the wrapper dirty and runs its
        /// hook, then keeps the collection's SourceId in step with the new MtpId.
        /// </summary>
        public void SetAttachmentsParameters(string vesselId, string mtpId)
        {
            MtpId = mtpId;
            VesId = vesselId;
            if (_documentItems != null && _documentItems.Parameters != null)
            {
                _documentItems.Parameters.SourceId = MtpId;
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// Each rule returns an empty string when the value is valid and a message otherwise;
        /// RequestDate is registered with a rule that always passes. The rules are attached to the
        /// split date and time properties, not to ValidFromDate or ValidToDate.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => PermitNumber, () => string.IsNullOrWhiteSpace(PermitNumber) ? "Permit No. cannot be blank." : string.Empty);
            AddPropertyValidation(() => MoaId, () => string.IsNullOrWhiteSpace(MoaId) ? "Type cannot be blank." : string.Empty);
            AddPropertyValidation(() => RequestDate, () => string.Empty);
            AddPropertyValidation(() => ValidateFromDateOnly, ValidateFromDate);
            AddPropertyValidation(() => ValidateFromTimeOnly, ValidateFromTime);
            AddPropertyValidation(() => ValidateToDateOnly, ValidateToDate);
            AddPropertyValidation(() => ValidateToTimeOnly, ValidateToTime);
        }

        /// <summary>
        /// The first failing check wins. The date is required once its time part is set or a permit
        /// number is entered; for example, with permit number "P1" and no to-date, the blank
        /// message is returned.
        /// </summary>
        private string ValidateToDate()
        {
            if ((_validateToTimeOnly.HasValue || !string.IsNullOrWhiteSpace(PermitNumber)) && !_validateToDateOnly.HasValue)
            {
                return "Validitity to date cannot be blank.";
            }

            if (!_validateToDateOnly.HasValue)
            {
                return string.Empty;
            }

            // Compares calendar days only, so a to-date on the request day passes here whatever
            // its time.
            if (_validateToDateOnly.Value.Date < RequestDate.Date)
            {
                return "Validity to date cannot be less than permit req date.";
            }

            // Uses the combined entity value ValidToDate, not the split parts, for the task-window
            // check.
            if (_taskStartDateTime.HasValue && _taskEndDateTime.HasValue
                && (ValidToDate > _taskEndDateTime.Value || ValidToDate < _taskStartDateTime.Value))
            {
                return $"Validity to date should be between task start and end date: {_taskStartDateTime:dd MMM yyyy HH:mm:ss} and {_taskEndDateTime:dd MMM yyyy HH:mm:ss}.";
            }
            return string.Empty;
        }

        /// <summary>
        /// Mirrors ValidateToDate for the time part; the same-day check applies only when the
        /// to-date falls on the request day.
        /// </summary>
        private string ValidateToTime()
        {
            if ((_validateToDateOnly.HasValue || !string.IsNullOrWhiteSpace(PermitNumber)) && !_validateToTimeOnly.HasValue)
            {
                return "Validitity to time cannot be blank.";
            }
            
            if (!_validateToTimeOnly.HasValue)
            {
                return string.Empty;
            }

            // Example: request at 10:00 and a to-date on that same day at 09:30 fails; the same
            // time on the next day passes.
            if (_validateToDateOnly.HasValue && _validateToDateOnly.Value.Date == RequestDate.Date
                    && _validateToTimeOnly.Value.TimeOfDay < RequestDate.TimeOfDay)
            {
                return "Validity to time cannot be less than permit req time.";
            }

            if (_taskStartDateTime.HasValue && _taskEndDateTime.HasValue
                && (ValidToDate > _taskEndDateTime.Value || ValidToDate < _taskStartDateTime.Value))
            {
                return $"Validity to date should be between task start and end date: {_taskStartDateTime:dd MMM yyyy HH:mm:ss} and {_taskEndDateTime:dd MMM yyyy HH:mm:ss}.";
            }
            return string.Empty;
        }

        /// <summary>
        /// Like ValidateToDate, but also rejects a from-date on a later day than the to-date; that
        /// comparison ignores time of day.
        /// </summary>
        private string ValidateFromDate()
        {
            if ((_validateFromTimeOnly.HasValue || !string.IsNullOrWhiteSpace(PermitNumber)) && !_validateFromDateOnly.HasValue)
            {
                return "Validitity from date cannot be blank.";
            }

            if (!_validateFromDateOnly.HasValue)
            {
                return string.Empty;
            }

            if (_validateFromDateOnly.Value.Date < RequestDate.Date)
            {
                return "Validity from date cannot be less than permit req date.";
            }

            if (_validateToDateOnly.HasValue && _validateToDateOnly.Value.Date < _validateFromDateOnly.Value.Date)
            {
                return "Validity from date cannot be after validity to date.";
            }

            if (_taskStartDateTime.HasValue && _taskEndDateTime.HasValue
                && (ValidFromDate > _taskEndDateTime.Value || ValidFromDate < _taskStartDateTime.Value))
            {
                return $"Validity from date should be between task start and end date: {_taskStartDateTime:dd MMM yyyy HH:mm:ss} and {_taskEndDateTime:dd MMM yyyy HH:mm:ss}.";
            }
            return string.Empty;
        }

        /// <summary>
        /// Checks, in order: required, not before the request time on the request day, not after
        /// the to-time when both dates fall on one day, and inside the task window.
        /// </summary>
        private string ValidateFromTime()
        {
            if ((_validateFromDateOnly.HasValue || !string.IsNullOrWhiteSpace(PermitNumber)) && !ValidateFromTimeOnly.HasValue)
            {
                return "Validitity from time cannot be blank.";
            }

            if (!ValidateFromTimeOnly.HasValue)
            {
                return string.Empty;
            }

            if (_validateFromDateOnly.HasValue && _validateFromDateOnly.Value.Date == RequestDate.Date 
                            && _validateFromTimeOnly.Value.TimeOfDay < RequestDate.TimeOfDay)
            {
                return "Validity from time cannot be less than permit req time.";
            }

            // Example: from and to on the same day, from at 16:00 and to at 15:00, gives the
            // error; if the to-date is a later day, the times are not compared.
            if (_validateToDateOnly.HasValue && _validateFromDateOnly.HasValue
                                             && _validateToDateOnly.Value.Date == _validateFromDateOnly.Value.Date
                                             && _validateToTimeOnly.HasValue
                                             && _validateToTimeOnly.Value.TimeOfDay < _validateFromTimeOnly.Value.TimeOfDay)
            {
                return "Validity from time cannot be greater than validity to time.";
            }
            
            if (_taskStartDateTime.HasValue && _taskEndDateTime.HasValue
                && (ValidFromDate > _taskEndDateTime.Value || ValidFromDate < _taskStartDateTime.Value))
            {
                return $"Validity from date should be between task start and end date: {_taskStartDateTime:dd MMM yyyy HH:mm:ss} and {_taskEndDateTime:dd MMM yyyy HH:mm:ss}.";
            }

            return string.Empty;
        }

        #endregion

        #region Document Items

        private void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }

        /// <summary>
        /// The collection is built at most once; both its events feed the same handler, and Refresh
        /// runs only after they are attached. Cleanup detaches both handlers.
        /// </summary>
        private void InitialiseDocumentItems()
        {
            if (_documentItems == null)
            {
                DocumentItems = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters(MtpId));
                
                DocumentItems.OnPropertyValuesChanged += DocumentPropertiesChanged;
                DocumentItems.OnDocumentCollectionChanged += DocumentPropertiesChanged;
                DocumentItems.Refresh();
            }
        }

        /// <summary>
        /// A new parameter object is built on every call. Only SourceId varies, and the category
        /// values are fixed for permit requests.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters(string permitId)
        {
            return new AttachmentParameters()
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.OfficeManagementOfChange,
                Category = DocumentCategory.PermitRequest,
                DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.OfficeManagementOfChange),
                SourceId = permitId,
                IsLinkButtonVisible = false,
                EtxId = "GLAS00000142"
            };
        }

        /// <summary>
        /// Writes the entity field directly instead of going through the RowIdentifier setter, so
        /// assigning the GUID neither marks dirty nor raises a notification.
        /// </summary>
        private void InitialiseRowGuid()
        {
            if (Entity != null)
            {
                if (string.IsNullOrWhiteSpace(MtpId))
                {
                    Entity.RowIdentifier = Guid.NewGuid();
                }
            }
        }
        
        /// <summary>
        /// Updates only the collection's parameters; unlike SetAttachmentsParameters, it leaves
        /// MtpId unchanged.
        /// </summary>
        public void SetSourceId(string permitId)
        {
            if (_documentItems != null && _documentItems.Parameters != null)
            {
                _documentItems.Parameters.SourceId = permitId;
            }
        }

        /// <summary>
        /// The busy marker is always removed in finally; cancellation is swallowed, while any other
        /// exception still propagates after the marker is removed.
        /// </summary>
        public async Task UploadAttachments(string permitId)
        {
            AddIsBusy();
            try
            {
                if (_documentItems != null)
                {
                    await _documentItems.UploadAttachments(VesId, permitId, DocumentCategory.PermitRequest);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Is Permit Validity Date Required
        
        /// <summary>
        /// Derived from PermitNumber whenever this runs; the validators test PermitNumber directly
        /// rather than reading this flag.
        /// </summary>
        private void CheckIfPermitValidityDateRequired()
        {
            _isPermitValidityDateRequired = !string.IsNullOrWhiteSpace(PermitNumber);
            RaisePropertyChanged(() => IsPermitValidityDateRequired);
        }

        #endregion

        #region Dirty

        /// <summary>
        /// True when the entity wrapper, the collection itself or any single document in it is
        /// dirty; without a collection, only the wrapper's own state counts.
        /// </summary>
        public bool IsPermitDirty()
        {
            return IsDirty || (_documentItems != null
                               && (_documentItems.IsDirty || _documentItems.Any(document => document.IsDirty)));
        }
        #endregion

        /// <summary>
        /// Handlers are detached before the collection is cleaned up and released; the command and
        /// callback are cleared as well, and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_documentItems != null)
            {
                DocumentItems.OnPropertyValuesChanged -= DocumentPropertiesChanged;
                DocumentItems.OnDocumentCollectionChanged -= DocumentPropertiesChanged;
                _documentItems.Cleanup();
                _documentItems = null;
            }
            _openAttachmentsCommand = null;
            ExternalChanges = null;
            base.Cleanup();
        }
        /// <summary>
        /// Partial hooks called from the setters; a hook with no implementing part has no effect.
        /// </summary>
        partial void OnMtpIdChanged();
        partial void OnVesIdChanged();
        partial void OnMtdIdChanged();
        partial void OnMoaIdChanged();
        partial void OnPermitTypeChanged();
        partial void OnPermitNumberChanged();
        partial void OnPermitDescriptionChanged();
        partial void OnRequestDateChanged();
        partial void OnValidFromDateChanged();
        partial void OnValidToDateChanged();
        partial void OnIsDeletedChanged();

        /// <summary>
        /// The setter stores the value and notifies without comparing; it neither writes the entity
        /// nor marks the wrapper dirty.
        /// </summary>
        public DateTime? ValidateFromDateOnly
        {
            get { return _validateFromDateOnly; }
            set
            {
                _validateFromDateOnly = value;
                RaisePropertyChanged(() => ValidateFromDateOnly);
            }
        }

        public DateTime? ValidateFromTimeOnly
        {
            get { return _validateFromTimeOnly; }
            set
            {
                _validateFromTimeOnly = value;
                RaisePropertyChanged(() => ValidateFromTimeOnly);
            }
        }

        public DateTime? ValidateToDateOnly
        {
            get { return _validateToDateOnly; }
            set
            {
                _validateToDateOnly = value;
                RaisePropertyChanged(() => ValidateToDateOnly);
            }
        }

        public DateTime? ValidateToTimeOnly
        {
            get { return _validateToTimeOnly; }
            set
            {
                _validateToTimeOnly = value;
                RaisePropertyChanged(() => ValidateToTimeOnly);
            }
        }

        /// <summary>
        /// Replacing the collection through this setter does not move the event subscriptions made
        /// in InitialiseDocumentItems.
        /// </summary>
        public DocumentDetailCollectionViewModel DocumentItems
        {
            get { return _documentItems; }
            set
            {
                _documentItems = value;
                RaisePropertyChanged(() => DocumentItems);
            }
        }

        public bool IsPermitValidityDateRequired
        {
            get { return _isPermitValidityDateRequired; }
            set
            {
                _isPermitValidityDateRequired = value;
                RaisePropertyChanged(() => IsPermitValidityDateRequired);
            }
        }
    }
}
