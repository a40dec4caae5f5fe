/*
 * Wraps an OBCrewDocument entity for binding. Most properties pass straight through to the entity:
 * they call AddConditionalIsDirty only on a real change and raise a change notification whenever
 * an entity is present. View-side state such as IsNumberEntryChecked, IsSingleCrew, the vessel
 * name and edit mode lives in private fields and never reaches the entity. The validation rules
 * read across properties: the Country message depends on DocId, the ExpiryDate rule on IssueDate,
 * and the IssueDate rule on IsSingleCrew. Every constructor runs OnInitialised, and the
 * vessel-name constructor also fills a default ApprovedBy before calling SetStartMarkDirty.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// OBCrewDocumentViewModel ViewModel - provides properties, command and events for view to bind
    /// </summary>
    public partial class OBCrewDocumentViewModel : BaseEntityWrapper<OBCrewDocument>
    {
        /// <summary>
        /// Setting the same string again skips AddConditionalIsDirty but still raises the
        /// notification.
        /// </summary>
        public String CrdId
        {
            get
            {
                return Entity != null ? Entity.CrdId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrdId, value))
                    {
                        Entity.CrdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrdId);
                }
            }
        }

        public String DocId
        {
            get
            {
                return Entity != null ? Entity.DocId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocId, value))
                    {
                        Entity.DocId = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change and after the entity already holds the new
                        // DocId, so listeners for Country and ExpiryDate read the updated document
                        // type; assigning the same DocId again does not re-notify them.
                        OnDocIdChanged();
                    }
                    RaisePropertyChanged(() => DocId);
                }
            }
        }

        public String DocName
        {
            get
            {
                return Entity != null ? Entity.DocName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocName, value))
                    {
                        Entity.DocName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocName);
                }
            }
        }

        public String DocStastusId
        {
            get
            {
                return Entity != null ? Entity.DocStastusId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocStastusId, value))
                    {
                        Entity.DocStastusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocStastusId);
                }
            }
        }

        public String Country
        {
            get
            {
                return Entity != null ? Entity.Country : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Country);
                }
            }
        }

        public DateTime? IssueDate
        {
            get
            {
                // Reads null both with no entity and with an entity that has no issue date.
                return Entity == null ? default(DateTime?) : Entity.IssueDate;
            }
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

        public DateTime? ExpiryDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.ExpiryDate;
            }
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

        public String Comments
        {
            get
            {
                return Entity != null ? Entity.Comments : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        public String ApprovedBy
        {
            get
            {
                return Entity != null ? Entity.ApprovedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovedBy, value))
                    {
                        Entity.ApprovedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedBy);
                }
            }
        }

        public String DocumentNumber
        {
            get
            {
                return Entity != null ? Entity.DocumentNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentNumber, value))
                    {
                        Entity.DocumentNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentNumber);
                }
            }
        }

        public bool IsPrimary
        {
            get
            {
                return Entity != null ? Entity.IsPrimary : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPrimary, value))
                    {
                        Entity.IsPrimary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPrimary);
                }
            }
        }

        public bool? IsMultipleAllowed
        {
            get
            {
                // Three-state value: null is returned both with no entity and for a stored null.
                return Entity == null ? default(bool?) : Entity.IsMultipleAllowed;
            }
            set
            {
                if (Entity != null)
                {
                    // null, true and false are three distinct values for object.Equals, so going
                    // from null to false counts as a change.
                    if (!Equals(Entity.IsMultipleAllowed, value))
                    {
                        Entity.IsMultipleAllowed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMultipleAllowed);
                }
            }
        }

        /// <summary>
        /// Public delegate field: assigning with = replaces any earlier handler, while += combines
        /// handlers.
        /// </summary>
        public Action IsNumberEntryCheckedChanged;
        private string _vesselName;
        private bool _isInEditMode;
        private string _issuedBy;
        /// <summary>
        /// Starts true, so a new view model reports number entry as checked until it is changed.
        /// </summary>
        private bool _isNumberEntryChecked = true;
        private bool _isPrimaryVisible = false;
        private bool _isSingleCrew;

        /// <summary>
        /// Wraps an existing entity; the third base argument is false here and true in the
        /// constructor that creates its own OBCrewDocument.
        /// </summary>
        public OBCrewDocumentViewModel(OBCrewDocument entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Builds a new OBCrewDocument itself, so Entity is non-null and the pass-through setters
        /// take effect at once.
        /// </summary>
        public OBCrewDocumentViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OBCrewDocument(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Called from the DocId setter after the entity is updated; Country's validation wording
        /// switches between passport and general messages by DocId.
        /// </summary>
        void OnDocIdChanged()
        {
            RaisePropertyChanged(() => ExpiryDate);
            RaisePropertyChanged(() => Country);
        }

        /// <summary>
        /// Chains with isStartMarkingDirty false, so the base starts without it and
        /// SetStartMarkDirty is called here only after ApprovedBy is set.
        /// </summary>
        public OBCrewDocumentViewModel(OBCrewDocument entity, INavigationContext context, string vesselName, bool isInEditMode)
            : this(entity, context, false)
        {
            _isInEditMode = isInEditMode;
            _vesselName = vesselName;
            // Outside edit mode with vesselName "Alpha" this writes "Onboard - Alpha", and a null
            // vessel name gives "Onboard - ". In edit mode the current value is reassigned, which
            // skips the dirty call but still notifies.
            ApprovedBy = !isInEditMode ? "Onboard - " + _vesselName : ApprovedBy;
            // Runs after the default ApprovedBy write, so that write happens before this call.
            SetStartMarkDirty();
        }

        private void RaiseIsNumberEntryCheckedChanged()
        {
            // Invokes the handler only if one is assigned; calling a null delegate would throw
            // NullReferenceException.
            if (IsNumberEntryCheckedChanged != null)
            {
                IsNumberEntryCheckedChanged();
            }
        }

        /// <summary>
        /// Same effect as the IsNumberEntryChecked setter: it writes the field and notifies,
        /// without invoking IsNumberEntryCheckedChanged and without touching the entity or dirty
        /// state.
        /// </summary>
        public void SetIsNumberEntryChecked(bool isNumberEntryChecked)
        {
            this._isNumberEntryChecked = isNumberEntryChecked;
            RaisePropertyChanged(() => IsNumberEntryChecked);
        }

        /// <summary>
        /// Registers one rule per property through AddPropertyValidation; each rule returns an
        /// empty string when valid and a message otherwise.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => Country, () =>
            {
                string errors = string.Empty;
                // DocId is compared as a string with the key EnumsHelper gives for
                // CrewDocumentType.Passport. Only the message differs, because a blank Country is
                // an error for every document type.
                if (this.DocId == EnumsHelper.GetKeyValue(CrewDocumentType.Passport))
                {
                    // IsNullOrWhiteSpace rejects null, empty and spaces-only, so "  " also fails.
                    if (string.IsNullOrWhiteSpace(Country))
                    {
                        errors = "Passport country cannot be empty.";
                    }
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(Country))
                    {
                        errors = "Country cannot be blank.";
                    }
                }
                return errors;
            });

            AddPropertyValidation(() => ExpiryDate, () =>
            {
                string errors = string.Empty;
                // Lifted comparison: if IssueDate is null, < yields false and no error is
                // returned. Equal dates pass, and an expiry one day before the issue date fails.
                if (ExpiryDate != null && ExpiryDate < IssueDate)
                {
                    errors = "Expiry date should be greater than Issued date.";
                }
                return errors;
            });

            AddPropertyValidation(() => IssueDate, () =>
            {
                string errors = string.Empty;
                // The issue date is required only when IsSingleCrew is true; otherwise null
                // passes.
                if (IsSingleCrew && IssueDate == null)
                {
                    return "Issued date cannot be blank.";
                }
                return errors;
            });

        }

        /// <summary>
        /// View-side flag kept in a field rather than on the entity, so changing it never calls
        /// AddConditionalIsDirty.
        /// </summary>
        public bool IsNumberEntryChecked
        {
            get { return _isNumberEntryChecked; }
            set
            {
                // No equality check, so every assignment notifies, even one that repeats the same
                // value.
                _isNumberEntryChecked = value;
                RaisePropertyChanged(() => IsNumberEntryChecked);
            }
        }

        /// <summary>
        /// Read by the IssueDate rule; the setter notifies only IsSingleCrew itself, not IssueDate.
        /// </summary>
        public bool IsSingleCrew
        {
            get { return _isSingleCrew; }
            set
            {
                _isSingleCrew = value;
                RaisePropertyChanged(() => IsSingleCrew);
            }
        }
    }
}
