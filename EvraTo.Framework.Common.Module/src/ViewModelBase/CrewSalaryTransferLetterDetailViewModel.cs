using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Common.Enumerations;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model for managing crew salary transfer letter details, including crew information, allotment details,
    /// and issuance information. Handles validation and business logic for salary transfer letter management.
    /// </summary>
    public partial class CrewSalaryTransferLetterDetailViewModel : BaseEntityWrapper<CrewSalaryTransferLetterDetail>
    {
        /// <summary>
        /// Backing field for IsNOcRequired, which drives the NOC received date rule in
        /// CreateValidations.
        /// </summary>
        private bool _isNocRequired;

        /// <summary>
        /// Gets or sets the unique identifier for the crew salary transfer record.
        /// </summary>
        /// <value>
        /// A string representation of the crew salary transfer ID if available; otherwise, null.
        /// </value>
        public string CrewSalaryTransferId { 
            get => Entity?.CrewSalaryTransferId; 
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewSalaryTransferId, value))
                    {
                        Entity.CrewSalaryTransferId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewSalaryTransferId);
                }
            }   
        }

        /// <summary>
        /// Gets or sets the unique identifier for the crew allotment.
        /// </summary>
        /// <value>
        /// A string representing the crew allotment ID, or null if not set.
        /// </value>
        public string CrewAllotmentId { 
            get => Entity?.CrewAllotmentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewAllotmentId, value))
                    {
                        Entity.CrewAllotmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewAllotmentId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the date on which the crew salary transfer letter was issued.
        /// </summary>
        /// <value>
        /// The date the letter was issued, or <c>null</c> if not specified.
        /// </value>
        /// <remarks>
        /// When the value differs from the current one, the entity is marked as dirty;
        /// PropertyChanged listeners are notified in either case.
        /// </remarks>
        public DateTime? IssueDate {
            get => Entity?.IssueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IssueDate, value))
                    {
                        Entity.IssueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IssueDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the person who issued the crew salary transfer.
        /// </summary>
        /// <value>
        /// A string representing the person who issued the crew salary transfer,
        /// or null if not specified.
        /// </value>
        public string IssuedBy {
            get => Entity?.IssuedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IssuedBy, value))
                    {
                        Entity.IssuedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IssuedBy);
                }
            }
        }

        /// <summary>
        /// Gets or sets additional notes or comments related to the crew salary transfer.
        /// </summary>
        /// <value>
        /// A string containing any additional notes about the crew salary transfer, or null if no notes are provided.
        /// </value>
        /// <remarks>
        /// When this property is modified, the entity will be marked as dirty if it has changed,
        /// and any registered listeners will be notified of the property change.
        /// </remarks>
        public string Notes { 
            get => Entity?.Notes;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }
        /// <summary>
        /// Gets or sets the expiry date for the crew salary transfer letter.
        /// </summary>
        /// <value>
        /// The expiry date of the crew salary transfer letter, or null if not set.
        /// </value>
        /// <remarks>
        /// When set to a different value, this property will mark the entity as dirty and notify property changed listeners.
        /// The setter only processes changes when the new value differs from the current value.
        /// </remarks>
        public DateTime? ExpiryDate
        {
            get => Entity?.ExpiryDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpiryDate, value))
                    {
                        Entity.ExpiryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpiryDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the date when the NOC (No Objection Certificate) was received.
        /// </summary>
        /// <value>
        /// The date when the NOC was received, or null if not set.
        /// </value>
        /// <remarks>
        /// When the property value changes, the entity will be marked as dirty if changes have been made,
        /// and the UI will be notified of the change.
        /// </remarks>
        public DateTime? NOCReceivedDate {
            get => Entity?.NOCReceivedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NOCReceivedDate, value))
                    {
                        Entity.NOCReceivedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NOCReceivedDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the status of the crew salary transfer.
        /// </summary>
        /// <value>
        /// The status value representing the current state of the crew salary transfer.
        /// Returns null if no status is assigned.
        /// </value>
        /// <remarks>
        /// When the property value changes, the entity is marked as dirty, 
        /// and the OnStatusChanged method is invoked to handle related updates.
        /// </remarks>
        public int? Status {
            get => Entity?.Status;
            set
            {
                if (Entity != null)
                {
                    // OnStatusChanged runs only when the status really changes, so assigning the
                    // same status leaves IsNOcRequired as it was.
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                        // This runs after the entity holds the new status, because OnStatusChanged
                        // reads Status back through the getter.
                        OnStatusChanged();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the crew salary transfer has been cancelled.
        /// </summary>
        /// <value>
        /// <c>true</c> if the crew salary transfer has been cancelled; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// When the value is changed, the property marks the entity as dirty and notifies any property change listeners.
        /// </remarks>
        public bool Cancelled {
            // A missing entity reads as not cancelled.
            get => Entity?.Cancelled ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Cancelled, value))
                    {
                        Entity.Cancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Cancelled);
                }
            }
        }

        /// <summary>
        /// Gets or sets the surname of the crew member.
        /// </summary>
        /// <value>
        /// The surname of the crew member, or null if not specified.
        /// </value>
        /// <remarks>
        /// When this property is changed, the entity is marked as dirty if the new value differs from the current value,
        /// and a property-changed notification is raised.
        /// </remarks>
        public string Surname {
            get => Entity?.Surname;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Surname, value))
                    {
                        Entity.Surname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Surname);
                }
            }
        }

        /// <summary>
        /// Gets or sets the first name of the crew member.
        /// </summary>
        /// <value>
        /// A string representing the first name (forename) of the crew member, or null if not set.
        /// </value>
        /// <remarks>
        /// When the value is modified, the entity will be marked as dirty and change notifications will be triggered.
        /// </remarks>
        public string Forename { 
            get => Entity?.Forename;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Forename, value))
                    {
                        Entity.Forename = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Forename);
                }
            }
        }

        /// <summary>
        /// Gets or sets the rank description of the crew member.
        /// </summary>
        /// <value>
        /// The rank description of the crew member.
        /// </value>
        public string RankDescription {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the rank short code of the crew member.
        /// </summary>
        /// <value>
        /// The short code representation of the crew member's rank.
        /// </value>
        public string RankShortCode { 
            get => Entity?.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the nationality of the crew member.
        /// </summary>
        /// <value>
        /// A string representing the nationality of the crew member, or null if not set.
        /// </value>
        /// <remarks>
        /// When this property is set:
        /// - If the entity is not null and the new value differs from the current value, the entity is updated and marked as dirty
        /// - Property changed notifications are raised
        /// </remarks>
        public string Nationality { 
            get => Entity?.Nationality;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Nationality);
                }
            }
        }

        /// <summary>
        /// Gets or sets the status description of the salary transfer letter.
        /// </summary>
        /// <value>
        /// The status description as a string value.
        /// </value>
        /// <remarks>
        /// When the value is changed, the entity will be marked as dirty and change notifications will be triggered.
        /// </remarks>
        public string StatusDescription {
            get => Entity?.StatusDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the unique identifier of the crew member.
        /// </summary>
        /// <value>
        /// A string representing the crew member's unique identifier.
        /// </value>
        public string CrewId { 
            get => Entity?.CrewId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PCN associated with the crew member.
        /// </summary>
        /// <value>
        /// A string representing the crew member's PCN, or null if not assigned.
        /// </value>
        /// <remarks>
        /// Setting this property will mark the entity as dirty if the new value differs from the current value,
        /// and notify any listeners of the property change.
        /// </remarks>
        public string PCN
        {
            get => Entity?.PCN;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PCN, value))
                    {
                        Entity.PCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PCN);
                }
            }
        }

        /// <summary>
        /// Gets or sets the identifier of the person who issued the crew salary transfer.
        /// </summary>
        /// <value>
        /// The unique identifier (as a string) of the person who issued the crew salary transfer.
        /// </value>
        public string IssuedById { 
            get => Entity?.IssuedById;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IssuedById, value))
                    {
                        Entity.IssuedById = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IssuedById);
                }
            }
        }

        /// <summary>
        /// Gets or sets the national identifier or code for the crew member.
        /// </summary>
        /// <value>
        /// A string representing the national ID of the crew member, or null if not set.
        /// </value>
        /// <remarks>
        /// When this property is set to a different value than its current value:
        /// - The Entity is marked as dirty
        /// - The change is recorded
        /// - Any property change listeners are notified
        /// </remarks>
        public string NatId {
            get => Entity?.NatId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NatId, value))
                    {
                        Entity.NatId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NatId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the number of attachments associated with this crew salary transfer letter detail.
        /// </summary>
        /// <value>
        /// The total number of attachments as an integer, or null if no attachments exist.
        /// </value>
        /// <remarks>
        /// Setting this property will mark the entity as dirty if the new value differs from the current value.
        /// Setting the value will also trigger property change notifications.
        /// </remarks>
        public int? NoOfAttachments {
            // Null means the count is unknown; it is distinct from 0 attachments.
            get => Entity?.NoOfAttachments;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NoOfAttachments, value))
                    {
                        Entity.NoOfAttachments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfAttachments);
                }
            }
        }

        public bool IsNOcRequired
        {
            get
            {
                return _isNocRequired;
            }
            set
            {
                _isNocRequired = value;
                RaisePropertyChanged(() => IsNOcRequired);
            }
        }

        public CrewSalaryTransferLetterDetailViewModel(CrewSalaryTransferLetterDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the CrewSalaryTransferLetterDetailViewModel class.
        /// </summary>
        /// <param name="context">The navigation context for the view model.</param>
        /// <param name="isStartMarkingDirty">Indicates whether to start marking the entity as dirty.</param>
        public CrewSalaryTransferLetterDetailViewModel(INavigationContext context,
            bool isStartMarkingDirty)
        : base(new CrewSalaryTransferLetterDetail(), context, true,isStartMarkingDirty, true)
        {
            // Validations must be registered before IsNOcRequired is first set, so that the NOC
            // rule exists when it is evaluated.
            OnInitialised();
        }

        /// <summary>
        /// Initializes the view model by creating validations and setting initial NOC requirement status.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
            // The new entity's status is normally null here, and null never equals Pending, so a
            // new letter starts without requiring a NOC.
            IsNOcRequired = Status == (int)TransferLetterStatus.Pending; 
        }

        /// <summary>
        /// Handles the change in NOC (No Objection Certificate) requirement status when the status value changes.
        /// </summary>
        /// <remarks>
        /// This method updates the IsNOcRequired property based on whether the current status equals Pending.
        /// </remarks>
        private void OnStatusChanged()
        {   
            // A nullable int compared with an int is false when the status is null, so clearing
            // the status also clears the NOC requirement.
            IsNOcRequired = Status == (int)TransferLetterStatus.Pending;
        }

        /// <summary>
        /// Gets the full name of the crew member from surname and forename.
        /// </summary>
        /// <returns>
        /// A string containing the crew member's full name in the format "Surname, Forename",
        /// with the separator only when both name parts are available.
        /// </returns>
        private string GetCrewFullName()
        {
            // The order below gives "Surname, Forename" when both are present, "Surname" alone or
            // "Forename" alone otherwise, and "" when neither is present.
            var crewFullName = "";

            if (!string.IsNullOrWhiteSpace(Surname))
            {
                crewFullName += Surname;
            }
            // The comma goes in only when both parts are present, so a single name never carries a
            // stray separator.
            if (!string.IsNullOrWhiteSpace(Surname) && !string.IsNullOrWhiteSpace(Forename))
            {
                crewFullName += ", ";
            }
            if (!string.IsNullOrWhiteSpace(Forename))
            {
                // The trailing space added here is removed by the Trim below, which also removes
                // spaces around an untrimmed surname.
                crewFullName += $"{Forename} ";
            }
            // Only the outer spaces are trimmed; blanks inside either name are kept.
            return crewFullName.Trim();
        }

        /// <summary>
        /// Creates and configures validation rules for the salary transfer letter form fields.
        /// </summary>
        /// <remarks>
        /// This method sets up validation rules for all required fields in the salary transfer letter,
        /// ensuring proper data validation when creating or updating salary transfer records.
        /// </remarks>
        private void CreateValidations()
        {
             // This rule reports an empty string for valid input while the others return null;
             // both forms are read here as "no error".
             AddPropertyValidation(() => CrewId, () =>
            string.IsNullOrWhiteSpace(CrewId) ? "Crew cannot be blank" : string.Empty);

            AddPropertyValidation(() => CrewAllotmentId, () => 
            {
                if(string.IsNullOrWhiteSpace(CrewAllotmentId))
                { 
                    return "Allotment cannot be blank"; 
                }
                return null;
            });

            // A missing date is reported before the future-date check, so only one message shows
            // at a time.
            AddPropertyValidation(() => IssueDate, () => 
            {
                if (!IssueDate.HasValue)
                { 
                    return "Issued date cannot be blank."; 
                }
                else if (IssueDate > DateTime.Now) 
                { 
                    // The comparison uses the current clock time, so an issue date of today at a
                    // later hour than now counts as later than today.
                    return "Issued date cannot be greater than today"; 
                }
                return null;
            });

            AddPropertyValidation(() => IssuedById, () =>
            {
                if (string.IsNullOrWhiteSpace(IssuedById))
                {
                    return "Issued by cannot be blank";
                }
                return null;
            });

            // Only a null status fails; any number is accepted, including values that are not
            // defined in TransferLetterStatus.
            AddPropertyValidation(() => Status, () =>
            {
                if(Status == null)
                {
                    return "Status cannot be blank";
                }
                return null;
            });

            // This rule depends on IsNOcRequired and IssueDate as well as its own property, so it
            // gives a different result after either of them changes.
            AddPropertyValidation(() => NOCReceivedDate, () => 
            {
                // A missing NOC date is an error only while the status is Pending; for other
                // statuses the field may stay empty.
                if (!NOCReceivedDate.HasValue &&
                    IsNOcRequired)
                {
                    return "NOC received date cannot be blank";
                }
                // Only the calendar dates are compared, so a NOC received earlier on the same day
                // as issue still passes.
                if (NOCReceivedDate.HasValue &&
                         IssueDate.HasValue &&
                         NOCReceivedDate.Value.Date < IssueDate.Value.Date)
                {
                    return "NOC received date cannot be less than issued date";
                }
                return null;
            });
        }

        /// <summary>
        /// Saves the crew salary transfer letter detail asynchronously.
        /// </summary>
        /// <param name="entity">The crew salary transfer letter detail entity to save.</param>
        /// <param name="token">Cancellation token for the asynchronous operation.</param>
        /// <returns>An UpdateResponse containing the result of the save operation.</returns>
        protected async override Task<UpdateResponse<CrewSalaryTransferLetterDetail>> ExecuteSave(
                                    CrewSalaryTransferLetterDetail entity,
                                    CancellationToken token)
        {
            var response = new UpdateResponse<CrewSalaryTransferLetterDetail>();

            // Only the notes are trimmed before saving; the other text fields are sent as entered.
            entity.Notes = entity.Notes?.Trim();

            var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewSalaryTransferLetterDetail(
                                                                entity, token);
            // The returned id is written to the wrapped Entity, which need not be the same object
            // as the entity argument, so a new letter keeps the id the service assigned.
            if (result != null)
            {
                Entity.CrewSalaryTransferId = result.CrewSalaryTransferId;
            }
            // When the service reports failure, its message is shown and null is returned instead
            // of a response, so the caller gets no response object for a failed save.
            if (result != null && result.IsSaveSuccesful == false)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, result.Message);
                return null;
            }
            // On success an empty response is returned; it does not carry the saved entity from
            // the service.
            return response;
        }

        public CrewSalaryTransferLetterDetailViewModel(CrewSalaryTransferLetterDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Validations must be registered before IsNOcRequired is first set, so that the NOC
            // rule exists when it is evaluated.
            OnInitialised();
        }
    }
}
