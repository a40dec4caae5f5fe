/*
 * Wraps a management-of-change task permit record for editing, exposing its fields with dirty
 * tracking and change notification. The validity window is edited through four split fields (from
 * date, from time, to date, to time) that start from the stored ValidFromDate and ValidToDate.
 * Validation rules check them against the request date, against each other and against the task
 * start and end when both are known, and require them whenever a permit number is entered. The
 * entity constructor runs OnInitialised, which seeds those fields, registers the rules, creates
 * the attached document collection and gives a new permit a row identifier. Edits to documents
 * mark the permit dirty, becoming dirty calls the ExternalChanges callback, and Cleanup detaches
 * the document handlers and drops the collection.
 */
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /*Additional methods can be added in Partial Class*/
    /**Additional namespaces can be added***/
    public partial class MOCTaskPermitViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.ManagementOfChange.MOCTaskPermit>
    {
        /// <summary>
        /// Callback run when the permit becomes dirty; Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;
        public Action RaiseExternalCommandChanges;
        /// <summary>
        /// Task start and end bounds; the window checks in the validators apply only when both have
        /// a value.
        /// </summary>
        private DateTime? _taskStartDateTime, _taskEndDateTime;
        /// <summary>
        /// Split editing fields for the validity window. OnInitialised seeds each date field and
        /// its time field with the same stored value; the validators read only the date part of the
        /// date fields and only the time of day of the time fields.
        /// </summary>
        private DateTime? _validateFromDateOnly, _validateFromTimeOnly, _validateToDateOnly, _validateToTimeOnly;
        private DocumentDetailCollectionViewModel _documentItems;
        /// <summary>
        /// Backing field for IsPermitValidityDateRequired, true when a permit number is present.
        /// </summary>
        private bool _isPermitValidityDateRequired;
        private RelayCommand _openAttachmentsCommand; 
        /// <summary>
        /// True when at least one attached document is not marked deleted, or when the stored
        /// AttachmentCount is above zero, so the stored count alone is enough to report
        /// attachments.
        /// </summary>
        public bool HasAttachments
        {
            get { return (DocumentItems != null && DocumentItems.Count(item => !item.IsDeleted) > 0) || AttachmentCount > 0; }
        }
        /// <summary>
        /// Gets the open attachments command.
        /// </summary>
        public RelayCommand OpenAttachmentsCommand
        {
            // Created on first access and cached; Cleanup nulls the field, so a later access
            // builds a new command.
            get { return _openAttachmentsCommand ?? (_openAttachmentsCommand = new RelayCommand(OpenAttachments, CanOpenAttachments)); }
        }
        /// <summary>
        /// HasAttachments has no setter, so callers raise its notification through this method
        /// after the documents or the count change.
        /// </summary>
        public void RaiseHasAttachmentsProperty()
        {
            RaisePropertyChanged(() => HasAttachments);
        }
        /// <summary>
        /// Opens the attachments dialog with the row ID as parent, MtpId as source, a fresh set of
        /// attachment parameters for that source, and the current document collection.
        /// </summary>
        private void OpenAttachments()
        {
            var param = new Dictionary<string, object>();
            param["ParentId"] = ID;
            param["SourceId"] = MtpId;
            param["AttachmentParameters"] = GetAttachmentParameters(MtpId);
            param["Attachments"] = _documentItems;
            VMService.ModuleNavigationService.Common.NavigateViewAttachmentsDialog(NavigationContext, param);
        }
        /// <summary>
        /// Builds ValidFromDate from the split fields: a date alone or a time alone is used as it
        /// is, and when both are set the time's time of day is added to the date. Example: a date
        /// at midnight on the 5th with a time whose time of day is 14:30 gives the 5th at 14:30.
        /// When neither is set, ValidFromDate keeps its value.
        /// </summary>
        private void SetValidateFromDate()
        {
            if (ValidateFromDateOnly.HasValue && !ValidateFromTimeOnly.HasValue)
                ValidFromDate = ValidateFromDateOnly.Value;
            else if (!ValidateFromDateOnly.HasValue && ValidateFromTimeOnly.HasValue)
                ValidFromDate = ValidateFromTimeOnly.Value;
            else if (ValidateFromTimeOnly.HasValue && ValidateFromDateOnly.HasValue)
                ValidFromDate = ValidateFromDateOnly.Value + ValidateFromTimeOnly.Value.TimeOfDay;
        }
        /// <summary>
        /// Same combination for ValidToDate from the to-date and to-time fields; with neither set,
        /// ValidToDate keeps its value.
        /// </summary>
        private void SetValidateToDate()
        {
            if (ValidateToDateOnly.HasValue && !ValidateToTimeOnly.HasValue)
                ValidToDate = ValidateToDateOnly.Value;
            else if (!ValidateToDateOnly.HasValue && ValidateToTimeOnly.HasValue)
                ValidToDate = ValidateToTimeOnly.Value;
            else if (ValidateToTimeOnly.HasValue && ValidateToDateOnly.HasValue)
                ValidToDate = ValidateToDateOnly.Value + ValidateToTimeOnly.Value.TimeOfDay;
        }
        /// <summary>
        /// MtpId and VesId are set through their wrapped setters, so a changed value marks the
        /// permit dirty; an existing document collection is then pointed at the new MtpId as its
        /// source.
        /// </summary>
        public void SetAttachmentsParameters(string vesselId, string mtpId)
        {
            MtpId = mtpId;
            VesId = vesselId;
            if (_documentItems != null && _documentItems.Parameters != null)
                _documentItems.Parameters.SourceId = MtpId;
        }
        /// <summary>
        /// Each rule pairs a property with a function that returns an error message, or an empty
        /// string when the value is valid; the request date rule always returns empty.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => PermitNumber, () => 
                 string.IsNullOrWhiteSpace(PermitNumber) ? "Permit No. cannot be blank." : string.Empty);

            AddPropertyValidation(() => MoaId, () => 
                 string.IsNullOrWhiteSpace(MoaId) ? "Type cannot be blank." : string.Empty);

            AddPropertyValidation(() => RequestDate, () => string.Empty);

            AddPropertyValidation(() => ValidateFromDateOnly, ValidateFromDate);
                                
            AddPropertyValidation(() => ValidateFromTimeOnly, ValidateFromTime);

            AddPropertyValidation(() => ValidateToDateOnly, ValidateToDate);
                                
            AddPropertyValidation(() => ValidateToTimeOnly, ValidateToTime);
        }

        /// <summary>
        /// Checks the to date. It is required when a to time is entered or a permit number is
        /// present; otherwise a blank value passes. Its date part may not fall before the request
        /// date, and when both task bounds are known the stored ValidToDate must lie within them; a
        /// null ValidToDate makes both comparisons false and passes. Example: a request on the 10th
        /// and a to date on the 9th returns the not-less-than-request message.
        /// </summary>
        private string ValidateToDate()
        {
            if ((_validateToTimeOnly.HasValue || !string.IsNullOrWhiteSpace(PermitNumber)) && !_validateToDateOnly.HasValue)
                return "Validitity to date cannot be blank.";

            else if (!_validateToDateOnly.HasValue)
                return string.Empty;

            else if (_validateToDateOnly.Value.Date < RequestDate.Date)
                return "Validity to date cannot be less than permit req date.";

            else if (_taskStartDateTime.HasValue && _taskEndDateTime.HasValue
                    && (ValidToDate > _taskEndDateTime.Value || ValidToDate < _taskStartDateTime.Value))
                return string.Format("Validity to date should be between task start and end date: {0:dd MMM yyyy HH:mm:ss} and {1:dd MMM yyyy HH:mm:ss}.", 
                                        _taskStartDateTime, _taskEndDateTime);

            return string.Empty;
        }

        /// <summary>
        /// Checks the to time. It is required when a to date is entered or a permit number is
        /// present. When the to date falls on the request date, its time of day may not be earlier
        /// than the request's: a request at 09:00 and a to time of 08:30 on that day gives the
        /// not-less-than-request-time message. The task window check reads the stored ValidToDate,
        /// as in ValidateToDate.
        /// </summary>
        private string ValidateToTime()
        {
            if ((_validateToDateOnly.HasValue || !string.IsNullOrWhiteSpace(PermitNumber)) && !_validateToTimeOnly.HasValue)
                return "Validitity to time cannot be blank.";

            else if (!_validateToTimeOnly.HasValue)
                return string.Empty;

            else if (_validateToDateOnly.HasValue && _validateToDateOnly.Value.Date == RequestDate.Date &&
                  _validateToTimeOnly.Value.TimeOfDay < RequestDate.TimeOfDay)
                return "Validity to time cannot be less than permit req time.";

            else if (_taskStartDateTime.HasValue && _taskEndDateTime.HasValue
                    && (ValidToDate > _taskEndDateTime.Value || ValidToDate < _taskStartDateTime.Value))
                return string.Format("Validity to date should be between task start and end date: {0:dd MMM yyyy HH:mm:ss} and {1:dd MMM yyyy HH:mm:ss}.",
                                        _taskStartDateTime, _taskEndDateTime);

            return string.Empty;
        }

        /// <summary>
        /// Checks the from date: required on the same terms as the to date, not before the request
        /// date, not after the to date when one is set, and within the task bounds when both are
        /// known. Only date parts are compared here, so a from date and to date on the same day
        /// pass and the time order is left to ValidateFromTime.
        /// </summary>
        private string ValidateFromDate()
        {
            if ((_validateFromTimeOnly.HasValue || !string.IsNullOrWhiteSpace(PermitNumber)) && !_validateFromDateOnly.HasValue)
                return "Validitity from date cannot be blank.";

            else if (!_validateFromDateOnly.HasValue)
                return string.Empty;

            else if (_validateFromDateOnly.Value.Date < RequestDate.Date)
                return "Validity from date cannot be less than permit req date.";

            else if (_validateToDateOnly.HasValue && _validateToDateOnly.Value.Date < _validateFromDateOnly.Value.Date)
                return "Validity from date cannot be after validity to date.";

            else if (_taskStartDateTime.HasValue && _taskEndDateTime.HasValue
                    && (ValidFromDate > _taskEndDateTime.Value || ValidFromDate < _taskStartDateTime.Value))
                return string.Format("Validity from date should be between task start and end date: {0:dd MMM yyyy HH:mm:ss} and {1:dd MMM yyyy HH:mm:ss}.",
                                        _taskStartDateTime, _taskEndDateTime);

            return string.Empty;
        }

        /// <summary>
        /// Checks the from time: required when a from date or a permit number is present, not
        /// before the request time on the request day, and not after the to time when the from and
        /// to dates share a day. Example: from 15:00 and to 14:00 on the same day returns the
        /// greater-than message. The task window check reads the stored ValidFromDate, so a null
        /// value makes both comparisons false and passes.
        /// </summary>
        private string ValidateFromTime()
        {
            if ((_validateFromDateOnly.HasValue || !string.IsNullOrWhiteSpace(PermitNumber)) && !ValidateFromTimeOnly.HasValue)
                return "Validitity from time cannot be blank.";

            else if (!ValidateFromTimeOnly.HasValue)
                return string.Empty;

            else if (_validateFromDateOnly.HasValue && _validateFromDateOnly.Value.Date == RequestDate.Date &&
                  _validateFromTimeOnly.Value.TimeOfDay < RequestDate.TimeOfDay)
                return "Validity from time cannot be less than permit req time.";

            else if (_validateToDateOnly.HasValue && _validateFromDateOnly.HasValue &&
                        _validateToDateOnly.Value.Date == _validateFromDateOnly.Value.Date &&
                        _validateToTimeOnly.HasValue &&
                        _validateToTimeOnly.Value.TimeOfDay < _validateFromTimeOnly.Value.TimeOfDay)
                return "Validity from time cannot be greater than validity to time.";

            else if (_taskStartDateTime.HasValue && _taskEndDateTime.HasValue
                    && (ValidFromDate > _taskEndDateTime.Value || ValidFromDate < _taskStartDateTime.Value))
                return string.Format("Validity from date should be between task start and end date: {0:dd MMM yyyy HH:mm:ss} and {1:dd MMM yyyy HH:mm:ss}.",
                                        _taskStartDateTime, _taskEndDateTime);

            return string.Empty;
        }

        /// <summary>
        /// Runs ExternalChanges if one is set; a null callback is skipped.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }
        /// <summary>
        /// Builds the document collection once; later calls do nothing while it exists. Both
        /// document events are routed to DocumentPropertiesChanged so edits to attachments mark the
        /// permit dirty, and Refresh is called after the handlers are attached.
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
        /// Fresh parameters for the permit's attachments with the given id as source; every other
        /// value is fixed and the same on each call.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters(string permitId)
        {
            return new AttachmentParameters()
            {
                IsFinalSave = false,

                DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.ManagementOfChange,
                Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.MocTaskPermit,

                DctId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Common.DocumentCategoryType>(EvraTo.DataServices.Shared.Enumerations.Common.DocumentCategoryType.MocDynamic),

                SourceId = permitId,

                IsLinkButtonVisible = false,
                EtxId = "GLAS00000142",
            };
        }
        /// <summary>
        /// A permit without an MtpId gets a new row identifier. It is written to the entity
        /// directly, so it neither marks the permit dirty nor raises RowIdentifier's notification.
        /// </summary>
        private void InitialiseRowGuid()
        {
            if (Entity != null && string.IsNullOrWhiteSpace(MtpId))
                Entity.RowIdentifier = Guid.NewGuid();
        }
        /// <summary>
        /// Points an existing document collection at a new source id without touching MtpId; does
        /// nothing before the collection exists.
        /// </summary>
        public void SetSourceId(string permitId)
        {
            if (_documentItems != null && _documentItems.Parameters != null)
                _documentItems.Parameters.SourceId = permitId;
        }
        /// <summary>
        /// Uploads the collected documents for the given permit id under this permit's VesId. A
        /// cancelled upload is swallowed, while any other exception propagates after the busy count
        /// is released. With no document collection it only toggles the busy state.
        /// </summary>
        public async Task UploadAttachments(string permitId)
        {
            AddIsBusy();
            try
            {
                if (_documentItems != null)
                {
                    await _documentItems.UploadAttachments(VesId, permitId,
                                                            DocumentCategory.MocTaskPermit, null);
                }
            }
            catch (OperationCanceledException)
            {
                //Ignoring operation Cancelled exceptions.
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Writes the backing field directly and raises its notification; a blank or null permit
        /// number makes the validity dates optional.
        /// </summary>
        private void CheckIfPermitValidityDateRequired()
        {
            _isPermitValidityDateRequired = !string.IsNullOrWhiteSpace(PermitNumber);   //Permit No has no value then validity date not required. 
            RaisePropertyChanged(() => IsPermitValidityDateRequired);
        }

        /// <summary>
        /// ExternalChanges runs only on a change into the dirty state, not when dirty is cleared,
        /// and before the base handling.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            if (IsDirty && ExternalChanges != null)
            {
                ExternalChanges();
            }
            base.OnIsDirtyChanged();
        }
        /// <summary>
        /// A permit counts as changed when it is dirty itself, when its document collection is
        /// dirty, or when any single document is dirty.
        /// </summary>
        public bool IsPermitDirty()
        {
            return IsDirty ||
                (_documentItems != null &&
                 (_documentItems.IsDirty || _documentItems.Any(document => document.IsDirty)));
        }
        /// <summary>
        /// The handlers are detached before the collection is cleaned up and released, so the
        /// collection no longer calls back into this permit.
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
        #region Constructor
        #endregion
        #region Entity Information
        #region Validations
        #endregion
        #region Public Properties
        #region Wrapped Properties
        /// <summary>
        /// Wrapped properties follow one pattern: with no entity the getter returns the type's
        /// default and the setter does nothing; a different value is written, marks the permit
        /// dirty and calls the matching partial hook; the change notification is raised on every
        /// set, even an unchanged one.
        /// </summary>
        public string MtpId
        {
            get { return Entity != null ? Entity.MtpId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MtpId, value))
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
            get { return Entity != null ? Entity.VesId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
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
            get { return Entity != null ? Entity.MtdId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MtdId, value))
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
            get { return Entity != null ? Entity.MoaId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MoaId, value))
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
            get { return Entity != null ? Entity.PermitType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PermitType, value))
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
            get { return Entity != null ? Entity.PermitNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PermitNumber, value))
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
            get { return Entity != null ? Entity.PermitDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PermitDescription, value))
                    {
                        Entity.PermitDescription = value;
                        AddConditionalIsDirty();
                        OnPermitDescriptionChanged();
                    }
                    RaisePropertyChanged(() => PermitDescription);
                }
            }
        }

        /// <summary>
        /// With no entity this returns DateTime's default, the earliest possible date, which the
        /// validators then use as the request date.
        /// </summary>
        public DateTime RequestDate
        {
            get { return Entity != null ? Entity.RequestDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestDate, value))
                    {
                        Entity.RequestDate = value;
                        AddConditionalIsDirty();
                        OnRequestDateChanged();
                    }
                    RaisePropertyChanged(() => RequestDate);
                }
            }
        }

        /// <summary>
        /// Stored start of the validity window; OnInitialised seeds the split from-fields from it,
        /// and the task window checks read it directly.
        /// </summary>
        public DateTime? ValidFromDate
        {
            get { return Entity != null ? Entity.ValidFromDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ValidFromDate, value))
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
            get { return Entity != null ? Entity.ValidToDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ValidToDate, value))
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
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Has no partial hook, and InitialiseRowGuid writes the entity without going through this
        /// setter.
        /// </summary>
        public Guid? RowIdentifier
        {
            get { return Entity != null ? Entity.RowIdentifier : default(Guid?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RowIdentifier, value))
                    {
                        Entity.RowIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RowIdentifier);
                }
            }
        }

        /// <summary>
        /// Stored attachment total, combined with the loaded documents in HasAttachments.
        /// </summary>
        public int AttachmentCount
        {
            get { return Entity != null ? Entity.AttachmentCount : default(int); }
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

        public string JjdId
        {
            get { return Entity != null ? Entity.JjdId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JjdId, value))
                    {
                        Entity.JjdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JjdId);
                }
            }
        }

        #endregion

        #endregion

        #region Private Methods & Functions
        #endregion

        #region Events
        /// <summary>
        /// Run by the entity constructor once the base constructor is done. The split fields are
        /// seeded and announced first, then the required flag is computed from PermitNumber, then
        /// the rules are registered, and finally the document collection and row identifier are set
        /// up.
        /// </summary>
        private void OnInitialised()
        {
            _validateFromDateOnly = ValidFromDate; 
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
        #endregion
        /// <summary>
        /// Hooks called by the wrapped setters after a real change; a hook with no implementing
        /// declaration does nothing.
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
        /// Plain split field: setting it raises its own notification but does not change
        /// ValidFromDate or mark the permit dirty.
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
        /// Assigned by InitialiseDocumentItems; this setter itself neither attaches nor detaches
        /// the document event handlers.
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

        /// <summary>
        /// Setting it only changes the flag; CheckIfPermitValidityDateRequired recomputes it from
        /// PermitNumber.
        /// </summary>
        public bool IsPermitValidityDateRequired
        {
            get { return _isPermitValidityDateRequired; }
            set
            {
                _isPermitValidityDateRequired = value;
                RaisePropertyChanged(() => IsPermitValidityDateRequired);
            }
        }

        /// <summary>
        /// Does not run OnInitialised, so no validation rules, split-field seeding or document
        /// collection are set up.
        /// </summary>
        public MOCTaskPermitViewModel()
        {
        }

        /// <summary>
        /// Runs OnInitialised, so the rules, split fields, document collection and row identifier
        /// are in place once construction returns.
        /// </summary>
        public MOCTaskPermitViewModel(EvraTo.Contracts.Custom.ManagementOfChange.MOCTaskPermit entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Backing field for CanOpenAttachments; starts false.
        /// </summary>
        private bool _canOpenAttachments;

        /// <summary>
        /// Has no partial hook; a change only marks the permit dirty and raises the notification.
        /// </summary>
        public bool IsFromJSA
        {
            get { return Entity != null ? Entity.IsFromJSA : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFromJSA, value))
                    {
                        Entity.IsFromJSA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsFromJSA);
                }
            }
        }

        public bool CanOpenAttachments
        {
            get { return _canOpenAttachments; }
            set
            {
                _canOpenAttachments = value;
                RaisePropertyChanged(() => CanOpenAttachments);
            }
        }

        /// <summary>
        /// An edit to a document or a change to the list counts as a change to the permit.
        /// </summary>
        private void DocumentPropertiesChanged()
        {
            AddConditionalIsDirty();
        }

        /// <summary>
        /// This and the wrapped properties after it follow the same pattern without a partial hook.
        /// </summary>
        public string JjpId
        {
            get { return Entity != null ? Entity.JjpId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JjpId, value))
                    {
                        Entity.JjpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JjpId);
                }
            }
        }

        public string PermitId
        {
            get { return Entity != null ? Entity.PermitId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PermitId, value))
                    {
                        Entity.PermitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PermitId);
                }
            }
        }

        public string PermitFormName
        {
            get { return Entity != null ? Entity.PermitFormName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PermitFormName, value))
                    {
                        Entity.PermitFormName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PermitFormName);
                }
            }
        }

        public string ExpiryDuration
        {
            get { return Entity != null ? Entity.ExpiryDuration : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpiryDuration, value))
                    {
                        Entity.ExpiryDuration = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ExpiryDuration);
                }
            }
        }
    }
}
