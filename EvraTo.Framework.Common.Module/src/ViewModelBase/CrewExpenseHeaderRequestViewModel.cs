/*
 * Wraps a crew expense header request for editing, exposing each entity field as a bindable
 * property and loading the payment methods a crew member can be paid through. Each entity-backed
 * setter does nothing when no entity is wrapped. Otherwise it writes the value and marks the
 * wrapper dirty only on a real change, then raises change notification even when the value is
 * unchanged. Changes to currency, submitted date, vessel, company accounting id and activity go
 * out through public Action fields that the owner assigns. A change of payment type or service
 * record clears the current payment method list and selection, then starts a new load that keeps
 * its result only if the payment type has not moved on meanwhile. Cleanup releases child view
 * models and detaches the Action fields before calling the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Data;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Module.ViewModel.CrewMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewExpenseHeaderRequestViewModel : BaseEntityWrapper<CrewExpenseHeaderRequest>
    {
        /// <summary>
        /// Event to indicate that the expense header currency or submitted date has been changed
        /// </summary>
        public Action ExpenseHeaderCurrencySubmittedDateChangeRequested;

        /// <summary>
        /// Event to indicate that the expense header vessel has been changed
        /// </summary>
        public Action ExpenseHeaderVesselChangeRequested;

        /// <summary>
        /// Event to indicate that the expense header coy id has been changed
        /// </summary>
        public Action ExpenseHeaderCoyIdChangeRequested;

        /// <summary>
        /// Get or set the header id
        /// </summary>
        public int ExpenseHeaderId
        {
            // Reads fall back to 0 when no entity is wrapped, so a binding evaluated before an
            // entity exists gets a default value instead of a null reference.
            get { return Entity != null ? Entity.Id : default; }
            set
            {
                // With no entity the assignment is dropped silently and no notification is raised.
                // With an entity, notification is raised even for an equal value, so bindings
                // refresh on every write.
                if (Entity != null)
                {
                    // Only a real difference reaches AddConditionalIsDirty, so writing back the
                    // same id leaves the dirty state untouched.
                    if (!Entity.Id.Equals(value))
                    {
                        Entity.Id = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ExpenseHeaderId);
                }
            }
        }

        /// <summary>
        /// Get or set the client id
        /// </summary>
        public int ClientId
        {
            get { return Entity != null ? Entity.ClientId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.ClientId.Equals(value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClientId);
                }
            }
        }

        /// <summary>
        /// Get or set the crew fullname
        /// </summary>
        public string Fullname
        {
            get { return Entity != null ? Entity.Fullname : default; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal but null and an empty string as
                    // different. Switching a name from null to "" therefore counts as a change and
                    // reaches AddConditionalIsDirty.
                    if (!object.Equals(Entity.Fullname, value))
                    {
                        Entity.Fullname = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Fullname);
                }
            }
        }

        /// <summary>
        /// Get or set the crew id
        /// </summary>
        public string CrewId
        {
            get { return Entity != null ? Entity.CrewId : default; }
            set
            {
                if (Entity != null)
                {
                    // Changing the crew does not reload payment methods by itself. The loaders
                    // read CrewId only when a payment type or service record change starts them.
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewId);
                    // CrewId is one of the three inputs to the computed IsHeaderDetailsValid,
                    // which stores nothing, so its notification has to be raised here.
                    this.RaisePropertyChanged(() => this.IsHeaderDetailsValid);
                }
            }
        }

        /// <summary>
        /// Get or set the servicerecord id
        /// </summary>
        public string ServiceRecordId
        {
            get { return Entity != null ? Entity.ServiceRecordId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceRecordId, value))
                    {
                        Entity.ServiceRecordId = value;
                        AddConditionalIsDirty();
                        // Runs after the new value is stored, so the portage bill checks and any
                        // reload see the new ServiceRecordId.
                        OnServicerecordIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.ServiceRecordId);
                    this.RaisePropertyChanged(() => this.IsHeaderDetailsValid);
                }
            }
        }

        /// <summary>
        /// Get or set the vessel id
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        // The vessel callback fires only on a real change and after the entity
                        // holds the new id, so a handler reading VesselId sees the updated value
                        // before its PropertyChanged is raised.
                        OnVesselIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Get or set the vessel name
        /// </summary>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// Get or set the comments
        /// </summary>
        public string Comments
        {
            get { return Entity != null ? Entity.Comments : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Comments);
                }
            }
        }

        /// <summary>
        /// Set or get the currency associated with the expense header
        /// </summary>
        public string Currency
        {
            get { return Entity != null ? Entity.Currency : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                        // Currency and SubmittedDate share one callback, so a handler cannot tell
                        // which of the two changed. It runs after the store and dirty mark, but
                        // before the property notifications below.
                        OnCurrencyChanged();
                    }
                    this.RaisePropertyChanged(() => this.Currency);
                    this.RaisePropertyChanged(() => this.IsHeaderDetailsValid);
                }
            }
        }

        /// <summary>
        /// Set or get the status submitted Date
        /// </summary>
        public DateTime? SubmittedDate
        {
            get { return Entity != null ? Entity.SubmittedDate : default; }
            set
            {
                if (Entity != null)
                {
                    // Nullable DateTime equality compares both presence and value, so clearing a
                    // set date to null is a change and fires the shared callback.
                    if (!Entity.SubmittedDate.Equals(value))
                    {
                        Entity.SubmittedDate = value;
                        AddConditionalIsDirty();
                        OnSubmittedDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.SubmittedDate);
                    this.RaisePropertyChanged(() => this.IsHeaderDetailsValid);
                }
            }
        }

        /// <summary>
        /// Set or get the assignment description
        /// </summary>
        public string AssignmentDescription
        {
            get { return Entity != null ? Entity.AssignmentDescription : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssignmentDescription, value))
                    {
                        Entity.AssignmentDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AssignmentDescription);
                }
            }
        }

        /// <summary>
        /// Set or get the coy accounting id
        /// </summary>
        public string CompanyAccountingId
        {
            get { return Entity != null ? Entity.CompanyAccountingId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyAccountingId, value))
                    {
                        Entity.CompanyAccountingId = value;
                        AddConditionalIsDirty();
                        // The company id callback runs only on a real change and before the
                        // PropertyChanged below, so a handler sees the new id in the entity while
                        // bindings still show the old one.
                        if (ExpenseHeaderCoyIdChangeRequested != null)
                        {
                            ExpenseHeaderCoyIdChangeRequested();
                        }
                    }
                    this.RaisePropertyChanged(() => this.CompanyAccountingId);
                }
            }
        }

        /// <summary>
        /// Set or get the expense header status id
        /// </summary>
        public int? StatusId
        {
            get { return Entity != null ? Entity.StatusId : default; }
            set
            {
                if (Entity != null)
                {
                    // Short code, description and colour are not recomputed here;
                    // SetExpenseHeaderStatus fills all three from StatusId.
                    if (!Entity.StatusId.Equals(value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        /// <summary>
        /// Set or get the expense header status short code
        /// </summary>
        public string StatusShortCode
        {
            get { return Entity != null ? Entity.StatusShortCode : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusShortCode);
                }
            }
        }

        /// <summary>
        /// Set or get the expense header status description
        /// </summary>
        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }

        /// <summary>
        /// Set or get the payment type
        /// </summary>
        public int? PaymentType
        {
            get { return Entity != null ? Entity.PaymentType : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.PaymentType.Equals(value))
                    {
                        Entity.PaymentType = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change. Writing the same type again keeps the loaded
                        // payment methods and the current selection.
                        OnPaymentTypeChanged();
                    }
                    this.RaisePropertyChanged(() => this.PaymentType);
                }
            }
        }

        /// <summary>
        /// Set or get the payment method id(AllotmentId or CardId)
        /// </summary>
        public string PaymentMethodId
        {
            get { return Entity != null ? Entity.PaymentMethodId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PaymentMethodId, value))
                    {
                        // Storing a method id changes neither SelectedExpensePaymentMethodsDetails
                        // nor the loaded list.
                        Entity.PaymentMethodId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PaymentMethodId);
                }
            }
        }

        /// <summary>
        /// Set or get the PCN
        /// </summary>
        public string PCN
        {
            get { return Entity != null ? Entity.PCN : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PCN, value))
                    {
                        Entity.PCN = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PCN);
                }
            }
        }

        /// <summary>
        /// Set or get the rank shortcode
        /// </summary>
        public string RankShortCode
        {
            get { return Entity != null ? Entity.RankShortCode : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RankShortCode);
                }
            }
        }

        /// <summary>
        /// Set or get the rank id
        /// </summary>
        public string RankId
        {
            get { return Entity != null ? Entity.RankId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RankId);
                }
            }
        }

        /// <summary>
        /// Set or get the header activity id
        /// </summary>
        public int? ActivityId
        {
            get { return Entity != null ? Entity.ActivityId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.ActivityId.Equals(value))
                    {
                        Entity.ActivityId = value;
                        AddConditionalIsDirty();
                        // SelectedExpenseHeaderActivity feeds this setter, so parsing a new
                        // activity text reaches the activity callback through here, and only when
                        // the id really differs.
                        OnActivityIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.ActivityId);
                }
            }
        }

        /// <summary>
        /// Set or get the Parent Header Id
        /// </summary>
        public int ParentHeaderId
        {
            get { return Entity != null ? Entity.ParentHeaderId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.ParentHeaderId.Equals(value))
                    {
                        Entity.ParentHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ParentHeaderId);
                }
            }
        }

        /// <summary>
        /// Set or get the Crew Assignment Details
        /// </summary>
        private CrewAssignmentDetailsViewModel _selectedCrewAssignmentDetails;

        /// <summary>
        /// Set or get the Expense KPI colorcode
        /// </summary>
        private KPI _expenseStatusColorCode;

        /// <summary>
        /// Set or get the Expense Payment Method Details
        /// </summary>
        private List<CrewExpensePaymentMethodsDetailsViewModel> _crewExpensePaymentMethodsDetails;

        /// <summary>
        /// Set or get the Selected Expsese Payment Method Details
        /// </summary>
        private CrewExpensePaymentMethodsDetailsViewModel _selectedExpensePaymentMethodsDetails;

        /// <summary>
        /// Set or get the Selected Expense PaymentMethod Type
        /// </summary>
        private string _selectedExpensePaymentMethodType;

        /// <summary>
        /// Computed on each read from Currency, CrewId and SubmittedDate, mirroring the three
        /// validation rules. Whitespace-only text counts as missing. Example: Currency "  ", CrewId
        /// "C1" and a set date give false. Because nothing is stored, the setters of those inputs
        /// raise its notification.
        /// </summary>
        public bool IsHeaderDetailsValid
        {
            get
            {
                return !string.IsNullOrWhiteSpace(Currency) &&
                        !string.IsNullOrWhiteSpace(CrewId) &&
                        SubmittedDate != null;
            }
        }

        /// <summary>
        /// Set or get the Selected Expense PaymentMethod ActivityType
        /// </summary>
        private string _selectedExpenseHeaderActivity;

        /// <summary>
        /// Event to indicate that the expense header activity id has been changed
        /// </summary>
        public Action ExpenseHeaderActivityChangeRequested;

        /// <summary>
        /// Constructor
        /// </summary>
        public CrewExpenseHeaderRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewExpenseHeaderRequest(), context, true, isStartMarkingDirty, true)
        {
            // Wraps a new empty CrewExpenseHeaderRequest, so Entity is non-null from the start and
            // every setter takes effect. isStartMarkingDirty is handed to the base unchanged.
            OnInitialised();
        }

        /// <summary>
        /// Shared by both entity-taking constructors so each instance gets the same validation
        /// rules. The context-only constructor reaches it by chaining.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidationRules();
        }

        /// <summary>
        /// Create the validation rules
        /// </summary>
        private void CreateValidationRules()
        {
            // Each rule returns a message when its property is blank and null when valid. The
            // checks match IsHeaderDetailsValid, so the per-field messages and the overall flag
            // agree.
            this.AddPropertyValidation(() => this.Currency, () => string.IsNullOrWhiteSpace(this.Currency) ? "Currency cannot be blank." : null);
            this.AddPropertyValidation(() => this.CrewId, () => string.IsNullOrWhiteSpace(this.CrewId) ? "Crew cannot be blank" : null);
            this.AddPropertyValidation(() => this.SubmittedDate, () => this.SubmittedDate == null ? "Submitted date cannot be blank." : null);
        }

        /// <summary>
        /// Clears the child models and cancels the updated services.
        /// </summary>
        public override void Cleanup()
        {
            // Child view models are cleaned up before their references are dropped, and
            // base.Cleanup runs only after every child and callback here has been released.
            if (SelectedCrewAssignmentDetails != null)
            {
                SelectedCrewAssignmentDetails.Cleanup();
                SelectedCrewAssignmentDetails = null;
            }
            if (ExpenseHeaderCurrencySubmittedDateChangeRequested != null)
            {
                ExpenseHeaderCurrencySubmittedDateChangeRequested = null;
            }
            // Clear empties the list instance itself, so any other holder of that same instance
            // also sees it empty once the reference here is dropped.
            if (CrewExpensePaymentMethodsDetails != null)
            {
                CrewExpensePaymentMethodsDetails.Clear();
                CrewExpensePaymentMethodsDetails = null;
            }
            if (SelectedExpensePaymentMethodsDetails != null)
            {
                SelectedExpensePaymentMethodsDetails.Cleanup();
                SelectedExpensePaymentMethodsDetails = null;
            }
            if (ExpenseHeaderVesselChangeRequested != null)
            {
                // GetInvocationList returns a separate array, so removing each handler from the
                // field inside the loop does not disturb the iteration. The field ends up null
                // either way.
                foreach (Action d in ExpenseHeaderVesselChangeRequested.GetInvocationList())
                {
                    ExpenseHeaderVesselChangeRequested -= d;
                }
                ExpenseHeaderVesselChangeRequested = null;
            }
            if (ExpenseHeaderCoyIdChangeRequested != null)
            {
                foreach (Action d in ExpenseHeaderCoyIdChangeRequested.GetInvocationList())
                {
                    ExpenseHeaderCoyIdChangeRequested -= d;
                }
                ExpenseHeaderCoyIdChangeRequested = null;
            }
            if (ExpenseHeaderActivityChangeRequested != null)
            {
                foreach (Action d in ExpenseHeaderActivityChangeRequested.GetInvocationList())
                {
                    ExpenseHeaderActivityChangeRequested -= d;
                }
                ExpenseHeaderActivityChangeRequested = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Event when activity id changed
        /// </summary>
        private void OnActivityIdChanged()
        {
            // The callbacks are plain Action fields that the owner may never assign, so each one
            // is null-checked before it is invoked.
            if (ExpenseHeaderActivityChangeRequested != null)
            {
                ExpenseHeaderActivityChangeRequested();
            }
        }

        /// <summary>
        /// Event when payment type changed
        /// </summary>
        private void OnPaymentTypeChanged()
        {
            // Old methods and the selection are dropped before any reload, so a new payment type
            // is never shown with methods from the previous one. The selected item is cleaned up,
            // while list items are only removed.
            if (CrewExpensePaymentMethodsDetails != null)
            {
                CrewExpensePaymentMethodsDetails.Clear();
                CrewExpensePaymentMethodsDetails = null;
            }
            if (SelectedExpensePaymentMethodsDetails != null)
            {
                SelectedExpensePaymentMethodsDetails.Cleanup();
                SelectedExpensePaymentMethodsDetails = null;
            }
            // A load starts only for a non-zero type and a known crew, because every loader
            // queries by CrewId. A null or 0 type, or a blank crew, leaves the list null.
            if (PaymentType.HasValue && PaymentType != 0 && !string.IsNullOrWhiteSpace(CrewId))
            {
                // The load is started and not awaited, so the setter returns before the results
                // arrive. A load that finishes after the payment type has changed again does not
                // assign the list.
                Task _result = GetPaymentMethodDetailsAsync();
            }
        }

        /// <summary>
        /// Event when Servicerecord id Changed
        /// </summary>
        private void OnServicerecordIdChanged()
        {
            // Only the portage bill type depends on the service record. Example: with PaymentType
            // mapping to PortageBill, a non-empty ServiceRecordId clears and reloads, while an
            // empty one only clears. For any other payment type nothing happens here.
            if (!string.IsNullOrWhiteSpace(ServiceRecordId) && PaymentType.HasValue && EnumsHelper.GetEnumById<CrewExpensePaymentTypeEnum>(PaymentType.Value.ToString()) == CrewExpensePaymentTypeEnum.PortageBill)
            {
                //Clear the existing items in payments.
                ClearCrewPortageBillDetails();
                // GetPaymentMethodDetailsAsync reads PaymentType again and dispatches to the
                // portage bill loader. That loader also needs SelectedCrewAssignmentDetails;
                // without it the list stays null after the clear above.
                Task _result = GetPaymentMethodDetailsAsync();
            }
            else if (string.IsNullOrWhiteSpace(ServiceRecordId) && PaymentType.HasValue && EnumsHelper.GetEnumById<CrewExpensePaymentTypeEnum>(PaymentType.Value.ToString()) == CrewExpensePaymentTypeEnum.PortageBill)
            {
                //Clear the existing items in payments.
                ClearCrewPortageBillDetails();
            }
        }

        /// <summary>
        /// Event when submitted date changed
        /// </summary>
        private void OnSubmittedDateChanged()
        {
            if (ExpenseHeaderCurrencySubmittedDateChangeRequested != null)
            {
                ExpenseHeaderCurrencySubmittedDateChangeRequested();
            }
        }

        /// <summary>
        /// Event when currency changed
        /// </summary>
        private void OnCurrencyChanged()
        {
            // This is the same callback that submitted date changes use.
            if (ExpenseHeaderCurrencySubmittedDateChangeRequested != null)
            {
                ExpenseHeaderCurrencySubmittedDateChangeRequested();
            }
        }

        /// <summary>
        /// Event when vessel Id changed
        /// </summary>
        private void OnVesselIdChanged()
        {
            if (ExpenseHeaderVesselChangeRequested != null)
            {
                ExpenseHeaderVesselChangeRequested();
            }
        }

        /// <summary>
        /// To set the expense header status when saving/ Refreshing the expense header.
        /// </summary>
        private void SetExpenseHeaderStatus()
        {
            // Derives short code, colour and description from StatusId. Casting a value that is
            // not a listed status still succeeds; the mappers then give a null short code and
            // KPI.InProcess.
            if (StatusId.HasValue && StatusId != 0)
            {
                StatusShortCode = GetShortCodeByExpenseStatus((CrewExpenseStatusEnum)StatusId);
                ExpenseStatusColorCode = GetExpesneStatusColorCode((CrewExpenseStatusEnum)StatusId);
                StatusDescription = EnumsHelper.GetKeyValue((CrewExpenseStatusEnum)StatusId);
            }
            else
            {
                // A missing or 0 status gets the Submitted short code, colour and description. The
                // id is written last, through the StatusId setter; because the old value was null
                // or 0 it differs, so AddConditionalIsDirty runs.
                StatusShortCode = GetShortCodeByExpenseStatus(CrewExpenseStatusEnum.Submitted);
                ExpenseStatusColorCode = GetExpesneStatusColorCode(CrewExpenseStatusEnum.Submitted);
                StatusDescription = EnumsHelper.GetKeyValue(CrewExpenseStatusEnum.Submitted);
                StatusId = 5;
            }
        }

        /// <summary>
        /// To get the KPI based on the expense header status.
        /// </summary>
        public KPI GetExpesneStatusColorCode(CrewExpenseStatusEnum expenseStatus)
        {
            // Fixed chain from status to colour. Processed maps to KPI.Posted, and any value not
            // listed falls through to KPI.InProcess.
            if(expenseStatus == CrewExpenseStatusEnum.Draft)
            {
                return KPI.Draft;
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Submitted)
            {
                return KPI.Submitted;
            }
            else if (expenseStatus == CrewExpenseStatusEnum.CorrectionRequired)
            {
                return KPI.CorrectionRequired;
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Approved)
            {
                return KPI.Approved;
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Processed)
            {
                return KPI.Posted;
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Rejected)
            {
                return KPI.Rejected;
            }
            else if (expenseStatus == CrewExpenseStatusEnum.InProcess)
            {
                return KPI.InProcess;
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Validate)
            {
                return KPI.Validate;
            }
            else return KPI.InProcess;
        }

        /// <summary>
        /// To get the short code based on the expense header status.
        /// </summary>
        private string GetShortCodeByExpenseStatus(CrewExpenseStatusEnum expenseStatus)
        {
            // Statuses that are not listed return null, so StatusShortCode is cleared for them
            // while the colour still falls back to InProcess.
            if (expenseStatus == CrewExpenseStatusEnum.Draft)
            {
                return "DR";
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Submitted)
            {
                return "S";
            }
            else if (expenseStatus == CrewExpenseStatusEnum.CorrectionRequired)
            {
                return "CR";
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Approved)
            {
                return "A";
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Processed)
            {
                return "P";
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Rejected)
            {
                return "RJ";
            }
            else if (expenseStatus == CrewExpenseStatusEnum.InProcess)
            {
                return "IP";
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Validate)
            {
                return "V";
            }
            else return null;
        }

        /// <summary>
        /// To get the Available PaymentType details for the crew.
        /// </summary>
        public async Task GetPaymentMethodDetailsAsync()
        {
            // A null or 0 PaymentType loads nothing. A type outside the three cases also loads
            // nothing and leaves the list as it was. Each loader is awaited, so the returned task
            // completes only once the list has been assigned or the result discarded.
            if (PaymentType.HasValue && PaymentType != 0)
            {
                // The integer is turned into its text form and mapped through
                // EnumsHelper.GetEnumById, the same mapping OnServicerecordIdChanged uses, so both
                // agree on which id is the portage bill.
                switch (EnumsHelper.GetEnumById<CrewExpensePaymentTypeEnum>(PaymentType.Value.ToString()))
                {
                    case CrewExpensePaymentTypeEnum.BankAccount:
                        await GetCrewBankAllotmentDetailsAsync();
                        break;
                    case CrewExpensePaymentTypeEnum.PaymentCard:
                        await GetCrewPaymentCardDetailsAsync();
                        break;
                    case CrewExpensePaymentTypeEnum.PortageBill:
                        await GetCrewPortageBillDetailsAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// To Get Crew Payment card details
        /// </summary>
        private async Task GetCrewPaymentCardDetailsAsync()
        {
            // Stays null if the call is cancelled, and the check below then assigns nothing.
            IEnumerable<CrewPaymentsCardDetails> paymentsCards = null;
            // Captured before the await so the check after the call can compare it with the
            // current PaymentType. A card result that arrives after PaymentType has been set to
            // another value is dropped rather than overwriting the newer type's list.
            var requestedPaymentType = PaymentType;
            // Paired with RemoveIsBusy in finally, so the busy marker is removed even when the
            // call throws or is cancelled.
            AddIsBusy();
            try
            {
                // Cancellation through the token from GetCurrentCancellationToken is swallowed.
                // Any other exception leaves the method after RemoveIsBusy and faults the returned
                // task.
                paymentsCards = await VMService.DataService.CrewingDataserviceAPI.GetCrewPaymentsCardDetails(CrewId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                
            }
            finally
            {
                RemoveIsBusy();
            }
            
            // An empty result assigns nothing rather than an empty list. After
            // OnPaymentTypeChanged the previous value is null, so the list stays null.
            if (paymentsCards != null && paymentsCards.Any() && PaymentType == requestedPaymentType)
            {
                // Expense cards come first because a true flag sorts above false, and a null flag
                // counts as false. OrderByDescending is stable, so service order is kept within
                // each group. Example: [A false, B true, C null] becomes [B, A, C].
                CrewExpensePaymentMethodsDetails = paymentsCards.OrderByDescending(x => x.IsExpense.GetValueOrDefault()).Select(x => CreatePaymentsCardsViewModel(x)).ToList();
            }
        }

        /// <summary>
        /// To Create a new Crew Expense Payment Methods Details viewmodel for cardpayment.
        /// </summary>
        private CrewExpensePaymentMethodsDetailsViewModel CreatePaymentsCardsViewModel(CrewPaymentsCardDetails paymentsCardDetails)
        {
            // Each card becomes a PaymentCard entry keyed by the card details id for display and
            // selection. A missing expense flag is read as false.
            return new CrewExpensePaymentMethodsDetailsViewModel(this.NavigationContext)
            {
                ExpensePaymentMethodId = paymentsCardDetails.CrewPaymentCardDetailsId,
                PaymentCardBankName = paymentsCardDetails.BankName,
                PaymentCardOwnerName = paymentsCardDetails.OwnerName,
                IsPaymentCardActive = paymentsCardDetails.IsActive,
                PaymentCardIdentifierReference = paymentsCardDetails.IdentifierReference,
                PaymentCardIdentifierTypeDescription = paymentsCardDetails.IdentifierTypeDescription,
                PaymentCardRegistrationStatusDescription = paymentsCardDetails.RegistrationStatusDescription,
                PaymentMethodType = CrewExpensePaymentTypeEnum.PaymentCard,
                IsExpenseTypePaymentMethod = paymentsCardDetails.IsExpense.GetValueOrDefault(defaultValue: false)
            };
        }

        /// <summary>
        /// Loads the payrolls available for the crew's selected assignment service. With no
        /// SelectedCrewAssignmentDetails no call is made, and the busy marker is still added and
        /// removed.
        /// </summary>
        private async Task GetCrewPortageBillDetailsAsync()
        {
            IEnumerable<CrewPayrollResponse> crewPayrollResponses = null;
            var requestedPaymentType = PaymentType;
            AddIsBusy();
            try
            {
                if (SelectedCrewAssignmentDetails != null)
                {
                    // Queries by the assignment's CrewServiceId, not by ServiceRecordId, so the
                    // assignment must already match the chosen service record.
                    crewPayrollResponses = await VMService.DataService.CrewingDataserviceAPI.GetAvailablePayrollsById(CrewId, SelectedCrewAssignmentDetails.CrewServiceId, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Same stale-type and empty-result guard as the card loader. Results keep the service
            // order, with no expense sorting.
            if (crewPayrollResponses != null && crewPayrollResponses.Any() && PaymentType == requestedPaymentType)
            {
                CrewExpensePaymentMethodsDetails = crewPayrollResponses.Select(x => CreatePortageBillsViewModel(x)).ToList();
            }
        }

        /// <summary>
        /// Maps one payroll into a PortageBill entry keyed by PayId, copying name, client, status
        /// and currency for display.
        /// </summary>
        private CrewExpensePaymentMethodsDetailsViewModel CreatePortageBillsViewModel(CrewPayrollResponse crewPayrollResponse)
        {
            return new CrewExpensePaymentMethodsDetailsViewModel(this.NavigationContext)
            {
                ExpensePaymentMethodId = crewPayrollResponse.PayId,
                PaymentMethodType = CrewExpensePaymentTypeEnum.PortageBill,
                PortageBillsPayName = crewPayrollResponse.PayName,
                PortageBillsClientName = crewPayrollResponse.ClientName,
                PortageBillsStatus = crewPayrollResponse.Status,
                PortageBillsCurrency = crewPayrollResponse.Currency
            };
        }

        /// <summary>
        /// To Get Crew Allotment details
        /// </summary>
        private async Task GetCrewBankAllotmentDetailsAsync()
        {
            IEnumerable<CrewAllotmentPreview> allotments = null;
            var requestedPaymentType = PaymentType;
            AddIsBusy();
            try
            {
                // Requests the crew's allotments with IsSLTAllotment false. Busy handling,
                // swallowed cancellation and the stale-type guard work as in the card loader.
                allotments = await VMService.DataService.CrewingDataserviceAPI.GetAllotmentDetailsByCrewId(new CrewAllotmentPreviewRequest { CrewId = CrewId, IsSLTAllotment = false }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                
            }
            finally
            {
                RemoveIsBusy();
            }
            
            if (allotments != null && allotments.Any() && PaymentType == requestedPaymentType)
            {
                // Expense accounts sort first by the same stable descending order used for cards,
                // with a null flag read as false.
                CrewExpensePaymentMethodsDetails = allotments.OrderByDescending(x => x.IsExpenseAccount.GetValueOrDefault()).Select(x => CreateAllotmentDetailsViewModel(x)).ToList();
            }
        }

        /// <summary>
        /// To Create a new Crew Expense Payment Methods Details viewmodel for Bank Allotment.
        /// </summary>
        private CrewExpensePaymentMethodsDetailsViewModel CreateAllotmentDetailsViewModel(CrewAllotmentPreview allotmentPreview)
        {
            // Each allotment becomes a BankAccount entry keyed by AllotmentId. IsActive is copied
            // into both AllotmentActive and AllotmentIsActive.
            return new CrewExpensePaymentMethodsDetailsViewModel(this.NavigationContext)
            {
                ExpensePaymentMethodId = allotmentPreview.AllotmentId,
                PaymentMethodType = CrewExpensePaymentTypeEnum.BankAccount,
                AllotmentAccountNumber = allotmentPreview.AccountNumber,
                AllotmentActive = allotmentPreview.IsActive,
                AllotmentBankName = allotmentPreview.BankName,
                AllotmentIsSalaryAccount = allotmentPreview.IsSalaryAccount,
                AllotmentIsActive = allotmentPreview.IsActive,
                AllotmentCountry = allotmentPreview.Country,
                IsExpenseTypePaymentMethod = allotmentPreview.IsExpenseAccount.GetValueOrDefault(defaultValue: false)
            };
        }

        /// <summary>
        /// To clear the portage bill related details.
        /// </summary>
        private void ClearCrewPortageBillDetails()
        {
            // Here the selection is only dropped, without the Cleanup call OnPaymentTypeChanged
            // makes. An already empty list is kept as it is rather than set to null.
            if (SelectedExpensePaymentMethodsDetails != null)
            {
                SelectedExpensePaymentMethodsDetails = null;
            }
            if (CrewExpensePaymentMethodsDetails != null && CrewExpensePaymentMethodsDetails.Any())
            {
                CrewExpensePaymentMethodsDetails.Clear();
                CrewExpensePaymentMethodsDetails = null;
            }
        }

        /// <summary>
        /// Plain reference that raises notification on every set. The portage bill loader reads its
        /// CrewServiceId, and Cleanup cleans it up and clears it.
        /// </summary>
        public CrewAssignmentDetailsViewModel SelectedCrewAssignmentDetails
        {
            get { return _selectedCrewAssignmentDetails; }
            set
            {
                _selectedCrewAssignmentDetails = value;
                RaisePropertyChanged(() => SelectedCrewAssignmentDetails);
            }
        }

        /// <summary>
        /// Set here only by SetExpenseHeaderStatus. It is not stored on the entity, so it plays no
        /// part in dirty tracking.
        /// </summary>
        public KPI ExpenseStatusColorCode
        {
            get { return _expenseStatusColorCode; }
            set
            {
                _expenseStatusColorCode = value;
                RaisePropertyChanged(() => ExpenseStatusColorCode);
            }
        }

        /// <summary>
        /// The loaders replace the whole list rather than adding to it, so bindings see a new
        /// instance with one notification. The Clear calls elsewhere only empty the old instance
        /// before it is dropped.
        /// </summary>
        public List<CrewExpensePaymentMethodsDetailsViewModel> CrewExpensePaymentMethodsDetails
        {
            get { return _crewExpensePaymentMethodsDetails; }
            set
            {
                _crewExpensePaymentMethodsDetails = value;
                RaisePropertyChanged(() => CrewExpensePaymentMethodsDetails);
            }
        }

        public CrewExpensePaymentMethodsDetailsViewModel SelectedExpensePaymentMethodsDetails
        {
            get { return _selectedExpensePaymentMethodsDetails; }
            set
            {
                _selectedExpensePaymentMethodsDetails = value;
                // Choosing an entry does not write PaymentMethodId; the two are set separately.
                RaisePropertyChanged(() => SelectedExpensePaymentMethodsDetails);
            }
        }

        /// <summary>
        /// The chosen payment type as its identifier text; a number is written to PaymentType,
        /// anything else clears it.
        /// </summary>
        public string SelectedExpensePaymentMethodType
        {
            get { return _selectedExpensePaymentMethodType; }
            set
            {
                // Set returns true only when it stored a different text, so PaymentType is derived
                // again only then. Example: "2" writes 2, which reloads methods if it differs; "x"
                // or null writes null, which clears methods without a load. Writing PaymentType
                // directly does not update this text.
                if (Set(() => SelectedExpensePaymentMethodType, ref _selectedExpensePaymentMethodType, value))
                {
                    PaymentType = int.TryParse(value, out int paymentType) ? paymentType : default(int?);
                }
            }
        }

        /// <summary>
        /// The chosen activity as its identifier text; a number is written to ActivityId, anything
        /// else clears it.
        /// </summary>
        public string SelectedExpenseHeaderActivity
        {
            get { return _selectedExpenseHeaderActivity; }
            set
            {
                if (Set(() => SelectedExpenseHeaderActivity, ref _selectedExpenseHeaderActivity, value))
                {
                    // Same parsing as the payment type: a numeric text becomes the ActivityId,
                    // anything else clears it, and a real change then fires the activity callback.
                    ActivityId = int.TryParse(value, out int activityId) ? activityId : default(int?);
                }
            }
        }

        /// <summary>
        /// Chains to the constructor that wraps a new request, with isStartMarkingDirty set to
        /// true.
        /// </summary>
        public CrewExpenseHeaderRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a supplied request instead of a new one. It passes false and true where the
        /// new-request constructor passes true and isStartMarkingDirty, and it adds the same
        /// validation rules. If the supplied entity is null, the getters return defaults and the
        /// setters do nothing.
        /// </summary>
        public CrewExpenseHeaderRequestViewModel(CrewExpenseHeaderRequest entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }
    }
}
