/*
 * Wraps a crew dispensation record for a WPF screen, exposing each entity field as a bindable
 * property that writes through to the wrapped entity. A property marks the wrapper dirty only when
 * the value really changes, and it raises change notification whenever the setter runs.
 * Construction registers the field validations and works out the time taken from creation to
 * approval. Save and delete both call the same crewing data service save; delete first flags the
 * record as cancelled. After a save that succeeds and returns a key, the key is written back and
 * the caller's AfterSaveAction is awaited before any notification alert is shown.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Security;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Properties;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewDispensationDetailViewModel : BaseEntityWrapper<CrewDispensationDetail>
    {
        #region Public Variables
        /// <summary>
        /// Callback awaited by ExecuteSave only after a successful save that returned a non-blank
        /// primary key, and only after DispensationId has been updated from that key. When it is
        /// null the save still completes, but the returned key is not copied into DispensationId.
        /// Cleanup releases it.
        /// </summary>
        public Func<CrewDispensationDetailViewModel, Task> AfterSaveAction;
        #endregion

        #region Private Variables
        /// <summary>
        /// Approval state held only in the view model and not on the entity, so changing it never
        /// marks the record dirty. It decides which approver and approval-date validations apply.
        /// </summary>
        private bool _isApproved;
        private bool _isExternalApprover;
        /// <summary>
        /// Set once in OnInitialised from ApprovedOn minus CreatedOn; it stays null when either
        /// date is missing.
        /// </summary>
        private TimeSpan? _timeSpentForApproval;
        #endregion

        #region Public Properties

        /// <summary>
        /// Every entity-backed property follows this pattern: the getter returns null or the
        /// default when there is no entity, and the setter does nothing at all in that case. A
        /// blank DispensationId is what ValidateExpiryDate treats as a record being created.
        /// </summary>
        public string DispensationId
        {
            get { return Entity != null ? Entity.DispensationId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings and boxed nullables by value, so writing an
                    // equal value back does not mark the record dirty.
                    if (!object.Equals(Entity.DispensationId, value))
                    {
                        Entity.DispensationId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value is unchanged, so bound views
                    // refresh on every set.
                    RaisePropertyChanged(() => DispensationId);
                }
            }
        }

        public string CrewId
        {
            get { return Entity != null ? Entity.CrewId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// Nullable count read by HasAttachments, where null and zero both count as having no
        /// attachments.
        /// </summary>
        public int? NoOfAttachment
        {
            get { return Entity == null ? default(int?) : Entity.NoOfAttachment; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfAttachment, value))
                    {
                        Entity.NoOfAttachment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfAttachment);
                }
            }
        }

        public string TypeId
        {
            get { return Entity != null ? Entity.TypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TypeId, value))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TypeId);
                }
            }
        }

        public string TypeDescription
        {
            get { return Entity != null ? Entity.TypeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TypeDescription, value))
                    {
                        Entity.TypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TypeDescription);
                }
            }
        }

        public string DocumentId
        {
            get { return Entity != null ? Entity.DocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }

        public string DocumentName
        {
            get { return Entity != null ? Entity.DocumentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentName, value))
                    {
                        Entity.DocumentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentName);
                }
            }
        }

        /// <summary>
        /// SetDefaultLinkService also writes this field directly on the entity, which bypasses both
        /// the equality check and dirty marking.
        /// </summary>
        public DateTime? ExpiryDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ExpiryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpiryDate, value))
                    {
                        Entity.ExpiryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpiryDate);
                }
            }
        }

        public string RequestedBy
        {
            get { return Entity != null ? Entity.RequestedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedBy, value))
                    {
                        Entity.RequestedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedBy);
                }
            }
        }

        /// <summary>
        /// SetRequestedDate writes this field directly on the entity, so that path does not mark
        /// the record dirty.
        /// </summary>
        public DateTime? RequestedOn
        {
            get { return Entity == null ? default(DateTime?) : Entity.RequestedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedOn, value))
                    {
                        Entity.RequestedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedOn);
                }
            }
        }

        /// <summary>
        /// A blank ServiceId hides the service details and suppresses the inactive-service alert.
        /// </summary>
        public string ServiceId
        {
            get { return Entity != null ? Entity.ServiceId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceId, value))
                    {
                        Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public DateTime? SignOffDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.SignOffDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOffDate, value))
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }

        public DateTime? SignOnDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.SignOnDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOnDate, value))
                    {
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }

        /// <summary>
        /// IsShowServiceInactiveAlert compares this value against the cached keys of the Pending
        /// and Extended dispensation statuses.
        /// </summary>
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : null; }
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
            get { return Entity != null ? Entity.StatusDescription : null; }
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

        public string ApprovedBy
        {
            get { return Entity != null ? Entity.ApprovedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovedBy, value))
                    {
                        Entity.ApprovedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedBy);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this together with CreatedOn to compute TimeSpentForApproval once at
        /// construction; setting either date later does not recompute it.
        /// </summary>
        public DateTime? ApprovedOn
        {
            get { return Entity == null ? default(DateTime?) : Entity.ApprovedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovedOn, value))
                    {
                        Entity.ApprovedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedOn);
                }
            }
        }

        public string Notes
        {
            get { return Entity != null ? Entity.Notes : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        public string RequestedByDescription
        {
            get { return Entity != null ? Entity.RequestedByDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedByDescription, value))
                    {
                        Entity.RequestedByDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedByDescription);
                }
            }
        }

        /// <summary>
        /// ExecuteDelete sets this flag directly on the entity passed to it and then saves; no row
        /// removal is requested.
        /// </summary>
        public bool IsCancelled
        {
            get { return Entity != null ? Entity.IsCancelled : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }

        /// <summary>
        /// Required by validation only when IsApproved is true and IsExternalApprover is false.
        /// </summary>
        public string ApprovedByIdentifier
        {
            get { return Entity != null ? Entity.ApprovedByIdentifier : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovedByIdentifier, value))
                    {
                        Entity.ApprovedByIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedByIdentifier);
                }
            }
        }

        /// <summary>
        /// Required by validation only when IsApproved is true and IsExternalApprover is true,
        /// which is the opposite case to ApprovedByIdentifier.
        /// </summary>
        public string GrantedByExternal
        {
            get { return Entity != null ? Entity.GrantedByExternal : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GrantedByExternal, value))
                    {
                        Entity.GrantedByExternal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GrantedByExternal);
                }
            }
        }

        public bool FlagCoverage
        {
            get { return Entity != null ? Entity.FlagCoverage : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FlagCoverage, value))
                    {
                        Entity.FlagCoverage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FlagCoverage);
                }
            }
        }

        public DateTime? CreatedOn
        {
            get { return Entity == null ? default(DateTime?) : Entity.CreatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        public bool? IsStautory
        {
            get { return Entity == null ? default(bool?) : Entity.IsStautory; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsStautory, value))
                    {
                        Entity.IsStautory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsStautory);
                }
            }
        }

        public string DsgId
        {
            get { return Entity != null ? Entity.DsgId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DsgId, value))
                    {
                        Entity.DsgId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DsgId);
                }
            }
        }

        public string WaiverProcess
        {
            get { return Entity != null ? Entity.WaiverProcess : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WaiverProcess, value))
                    {
                        Entity.WaiverProcess = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WaiverProcess);
                }
            }
        }

        /// <summary>
        /// Null is treated as false when IsShowServiceInactiveAlert decides whether to alert.
        /// </summary>
        public bool? IsServiceInactive
        {
            get { return Entity == null ? default(bool?) : Entity.IsServiceInactive; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsServiceInactive, value))
                    {
                        Entity.IsServiceInactive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsServiceInactive);
                }
            }
        }

        #endregion Public Properties

        #region Constructor
        /// <summary>
        /// Creates a view model for a new record around a freshly constructed empty entity.
        /// isStartMarkingDirty is forwarded to the base together with fixed true flags.
        /// </summary>
        public CrewDispensationDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewDispensationDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity, for example one loaded from the data service, using the base
        /// defaults.
        /// </summary>
        public CrewDispensationDetailViewModel(CrewDispensationDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Validations are registered first so that they are in place before anything else reads
        /// them. The approval time is then derived from the loaded dates.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();

            // Example: created 1 Mar 08:00 and approved 3 Mar 10:30 gives 2 days 02:30. With
            // either date missing the value stays null and the formatted text is null.
            if (ApprovedOn.HasValue && CreatedOn.HasValue)
            {
                TimeSpentForApproval = ApprovedOn.Value - CreatedOn.Value;
            }
        }

        #endregion

        #region View Helper Members

        /// <summary>
        /// Example: a non-blank ServiceId, IsServiceInactive true and StatusId equal to the Pending
        /// key gives true. A blank ServiceId gives false whatever the other values are.
        /// </summary>
        public bool IsShowServiceInactiveAlert
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ServiceId))
                {
                    return false;
                }
                // GetValueOrDefault turns a null IsServiceInactive into false, so an unknown
                // service state never shows the alert.
                return IsServiceInactive.GetValueOrDefault() && (StatusId == DispensationStatus.Pending.GetCachedKey() || StatusId == DispensationStatus.Extended.GetCachedKey());
            }
        }

        public bool HasAttachments
        {
            // A lifted comparison with a null int? yields false, so a null count and a count of
            // zero both give false.
            get { return NoOfAttachment > 0 && NoOfAttachment.HasValue; }
        }

        public bool HasNotes
        {
            get { return !string.IsNullOrWhiteSpace(Notes); }
        }

        public bool HasServiceDetails
        {
            get { return !string.IsNullOrWhiteSpace(ServiceId); }
        }

        /// <summary>
        /// This is true when at least one of TypeDescription or ApprovedBy is not blank, and false
        /// only when both are blank or whitespace.
        /// </summary>
        public bool HasInfo
        {
            get
            {
                return !(string.IsNullOrWhiteSpace(TypeDescription) && string.IsNullOrWhiteSpace(ApprovedBy));
            }
        }

        /// <summary>
        /// Seconds are dropped and days are not folded into larger units; for example, 2 days 2
        /// hours 30 minutes 40 seconds shows as "2D 02H 30M".
        /// </summary>
        public string TimeSpentForApprovalFormatted
        {
            get
            {
                if (TimeSpentForApproval.HasValue)
                {
                    // If ApprovedOn is earlier than CreatedOn the span is negative, and each
                    // component then comes out negative, for example "-1D -02H -30M".
                    var days = TimeSpentForApproval.Value.Days;
                    var hours = TimeSpentForApproval.Value.Hours;
                    var minutes = TimeSpentForApproval.Value.Minutes;

                    return string.Format("{0}D {1:00}H {2:00}M", days, hours, minutes);
                }

                return null;
            }
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Persists the entity through the crewing data service. It returns a response wrapping
        /// Entity when the result reports the data saved, and null otherwise, including when the
        /// service returns null.
        /// </summary>
        protected override async Task<UpdateResponse<CrewDispensationDetail>> ExecuteSave(CrewDispensationDetail entity, CancellationToken token)
        {
            // Delete uses this same service call, so the service cannot tell a save from a
            // cancellation except through IsCancelled.
            UpdateAndNotifyResult result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewDispensationDetails(entity, token);

            // All four conditions must hold. A save that succeeds without a key, or with no
            // callback set, leaves DispensationId unchanged.
            if (result != null && result.IsDataSaved && AfterSaveAction != null && !string.IsNullOrWhiteSpace(result.PrimaryKey))
            {
                // Goes through the property setter, so it marks the record dirty if the key
                // differs and raises notification. From then on ValidateExpiryDate treats the
                // record as existing.
                DispensationId = result.PrimaryKey;
                await AfterSaveAction(this);
            }

            // Alerts appear only after a successful save. A null IsNotificationSent shows nothing,
            // and true with a blank message also shows nothing.
            if (result != null && result.IsDataSaved)
            {
                if (result.IsNotificationSent.HasValue && result.IsNotificationSent.Value && !string.IsNullOrWhiteSpace(result.NotificationSuccessMessage))
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, result.NotificationSuccessMessage);
                }
                else if (result.IsNotificationSent.HasValue && !result.IsNotificationSent.Value)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Failed to sent waiver notification email.");
                }
            }

            // The response carries the view model's own Entity rather than the entity parameter.
            return result != null && result.IsDataSaved ? new UpdateResponse<CrewDispensationDetail>()
            {
                Result = Entity
            } : null;
        }


        /// <summary>
        /// Cancels the record rather than removing it: the passed entity is flagged IsCancelled and
        /// sent through the normal save call.
        /// </summary>
        protected override async Task<UpdateResponse<CrewDispensationDetail>> ExecuteDelete(CrewDispensationDetail entity, CancellationToken token)
        {
            // A null entity skips the flag but is still handed to the save call.
            if (entity != null)
            {
                entity.IsCancelled = true;
            }

            var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewDispensationDetails(entity, token);

            return result != null && result.IsDataSaved ? new UpdateResponse<CrewDispensationDetail>()
            {
                Result = Entity
            } : null;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Each validator returns an empty string when valid and a message otherwise, and is keyed
        /// to the property it checks.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => ExpiryDate, ValidateExpiryDate);
            AddPropertyValidation(() => RequestedOn, ValidateRequestedOn);
            AddPropertyValidation(() => ApprovedByIdentifier, ValidateApprovedByIdentifierOn);
            AddPropertyValidation(() => ApprovedOn, ValidateApprovedOn);
            AddPropertyValidation(() => GrantedByExternal, ValidateGrantedByExternalOn);
            AddPropertyValidation(() => Notes, ValidateNotes);
        }
        private string ValidateNotes()
        {
            if (string.IsNullOrWhiteSpace(Notes))
            {
                return "Notes cannot be blank.";
            }
            return string.Empty;
        }

        /// <summary>
        /// The past-date rule applies only to new records, those with a blank DispensationId.
        /// Example: today 10 Jun and expiry 9 Jun fail on create, but the same dates pass once the
        /// record has an id. Only the date parts are compared.
        /// </summary>
        private string ValidateExpiryDate()
        {
            if (string.IsNullOrWhiteSpace(DispensationId) && ExpiryDate != null && ExpiryDate.Value.Date < DateTime.Today.Date)
            {
                return "Expiry date cannot be less than todays date while creating a waiver.";
            }
            return string.Empty;
        }

        /// <summary>
        /// RequestedOn is required and may not be later than today. Comparing dates only means a
        /// time later today still passes.
        /// </summary>
        private string ValidateRequestedOn()
        {
            if (RequestedOn == null)
            {
                return "Requested date cannot be blank.";
            }
            else if (RequestedOn != null && RequestedOn.Value.Date > DateTime.Today.Date)
            {
                return "Requested date cannot be greater than today's date.";
            }
            return string.Empty;
        }

        /// <summary>
        /// A missing date fails only when IsApproved is true, while a future date fails in every
        /// case.
        /// </summary>
        private string ValidateApprovedOn()
        {
            if (IsApproved && ApprovedOn == null)
            {
                return "Approval date cannot be blank.";
            }
            else if (ApprovedOn != null && ApprovedOn.Value.Date > DateTime.Today.Date)
            {
                return "Approval date cannot be greater than today's date.";
            }
            return string.Empty;
        }

        /// <summary>
        /// Together with ValidateApprovedByIdentifierOn, exactly one approver field is required
        /// when approved, chosen by IsExternalApprover.
        /// </summary>
        private string ValidateGrantedByExternalOn()
        {
            if (IsApproved && IsExternalApprover && string.IsNullOrWhiteSpace(GrantedByExternal))
            {
                return "Approver cannot be blank.";
            }
            return string.Empty;
        }

        private string ValidateApprovedByIdentifierOn()
        {
            if (IsApproved && !IsExternalApprover && string.IsNullOrWhiteSpace(ApprovedByIdentifier))
            {
                return "Approver cannot be blank.";
            }
            return string.Empty;
        }
        #endregion

        /// <summary>
        /// Writes straight to the entity without the equality check or dirty marking, so setting a
        /// default requested date does not count as a user change.
        /// </summary>
        public void SetRequestedDate(DateTime? requestedOn)
        {
            if (Entity != null)
            {
                Entity.RequestedOn = requestedOn;
                RaisePropertyChanged(() => RequestedOn);
            }
        }

        /// <summary>
        /// Copies vessel and sign-on/off dates from a linked service that has a non-blank
        /// ServiceId, without marking dirty; ServiceId itself is not copied. ExpiryDate becomes the
        /// day after sign-off, for example sign-off 10 Jun gives expiry 11 Jun, and a null sign-off
        /// clears it.
        /// </summary>
        public void SetDefaultLinkService(CrewDispensationDetail linkedService)
        {
            if (Entity != null && linkedService != null && !string.IsNullOrWhiteSpace(linkedService.ServiceId))
            {
                Entity.VesselName = linkedService.VesselName;
                Entity.SignOffDate = linkedService.SignOffDate;
                Entity.SignOnDate = linkedService.SignOnDate;
                Entity.ExpiryDate = linkedService.SignOffDate == null ? default(DateTime?) : linkedService.SignOffDate.Value.AddDays(1);

                RaisePropertyChanged(() => VesselName);
                RaisePropertyChanged(() => SignOffDate);
                RaisePropertyChanged(() => SignOnDate);
                RaisePropertyChanged(() => ExpiryDate);
            }
        }

        /// <summary>
        /// Releases the save callback before the base cleanup, so a later save cannot await it.
        /// </summary>
        public override void Cleanup()
        {
            if (AfterSaveAction != null)
            {
                AfterSaveAction.CleanupFunc();
                AfterSaveAction = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Has no equality check and no dirty marking, and raises notification on every set.
        /// </summary>
        public bool IsApproved
        {
            get { return _isApproved; }
            set
            {
                _isApproved = value;
                RaisePropertyChanged(() => IsApproved);
            }
        }

        public bool IsExternalApprover
        {
            get { return _isExternalApprover; }
            set
            {
                _isExternalApprover = value;
                RaisePropertyChanged(() => IsExternalApprover);
            }
        }

        /// <summary>
        /// Also settable from outside after construction, and raises notification on every set.
        /// </summary>
        public TimeSpan? TimeSpentForApproval
        {
            get { return _timeSpentForApproval; }
            set
            {
                _timeSpentForApproval = value;
                RaisePropertyChanged(() => TimeSpentForApproval);
            }
        }
    }
}
