/*
 * View model that wraps a CrewDocumentDetails entity for editing and exposes its fields as
 * bindable properties. Each setter writes through to the wrapped entity, calls
 * AddConditionalIsDirty only when the value actually changes, and raises a change notification. On
 * construction, OnInitialised sets the number-entry flags from the loaded document number and the
 * passport document type, then registers per-property validation rules. The rules read the current
 * property values each time they run, so a passport document is held to stricter checks on number,
 * country and issue date than other document types.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Model.Administration.Port;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewDocumentDetailsViewModel : BaseEntityWrapper<CrewDocumentDetails>
    {
        #region Public Properties  
        /// <summary>
        /// Sets the pattern every entity-backed property here repeats: the getter yields null when
        /// no entity is wrapped, and the setter does nothing at all in that case.
        /// </summary>
        public string CrewDocumentID
        {
            get
            {
                return Entity?.CrewDocumentID;
            }
            set
            {
                // With no entity, the assignment is dropped silently and no change notification is
                // raised.
                if (Entity != null)
                {
                    // Dirty tracking runs only on a real change; assigning the same value again
                    // leaves the dirty state alone.
                    if (!object.Equals(Entity.CrewDocumentID, value))
                    {
                        Entity.CrewDocumentID = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bindings are refreshed on
                    // every assignment.
                    RaisePropertyChanged(() => CrewDocumentID);
                }
            }
        }

        public string CrewDocumentName
        {
            get
            {
                return Entity?.CrewDocumentName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewDocumentName, value))
                    {
                        Entity.CrewDocumentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewDocumentName);
                }
            }
        }

        public string CrewDocumentNumber
        {
            get
            {
                return Entity?.CrewDocumentNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewDocumentNumber, value))
                    {
                        Entity.CrewDocumentNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewDocumentNumber);
                }
            }
        }

        public string Country
        {
            get
            {
                return Entity?.Country;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Country);
                }
            }
        }
        /// <summary>
        /// Nullable, because an empty date is a valid state; the IssueDate validation below reports
        /// it as blank.
        /// </summary>
        public DateTime? IssueDate
        {
            get
            {
                return Entity?.IssueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IssueDate, value))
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
                return Entity?.ExpiryDate;
            }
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

        public string IssuedBy
        {
            get
            {
                return Entity?.IssuedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IssuedBy, value))
                    {
                        Entity.IssuedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IssuedBy);
                }
            }
        }

        public string ApprovalStatus
        {
            get
            {
                return Entity?.ApprovalStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovalStatus, value))
                    {
                        Entity.ApprovalStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovalStatus);
                }
            }
        }

        /// <summary>
        /// Holds the country key that the country validation checks, separate from the Country text
        /// above.
        /// </summary>
        public string CountryId 
        {
            get
            {
                return Entity?.CountryId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }

        /// <summary>
        /// Document type key; it is compared with the Passport key to choose the stricter
        /// validation branches and to lock number entry.
        /// </summary>
        public string DocumentId
        {
            get
            {
                return Entity?.DocumentId;
            }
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

        public string CrewId
        {
            get
            {
                return Entity?.CrewId;
            }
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
        /// The getter compares with true, so an unwrapped entity reads as false, not null.
        /// </summary>
        public bool IsFutureIssueDateAllowed
        {
            get
            {
                return Entity?.IsFutureIssueDateAllowed == true;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFutureIssueDateAllowed, value))
                    {
                        Entity.IsFutureIssueDateAllowed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFutureIssueDateAllowed);
                }
            }
        }

        public bool IsPrimaryDocument
        {
            get
            {
                return Entity?.IsPrimaryDocument == true;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPrimaryDocument, value))
                    {
                        Entity.IsPrimaryDocument = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPrimaryDocument);
                }
            }
        }

        public bool IsValidPrimary
        {
            get
            {
                return Entity?.IsValidPrimary == true;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsValidPrimary, value))
                    {
                        Entity.IsValidPrimary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsValidPrimary);
                }
            }
        }
        #endregion
    
        #region PRIVATE VARIABLES
        private Lookup _selectedCountry;
        /// <summary>
        /// Starts as true but is always overwritten by OnInitialised before any validation is
        /// registered.
        /// </summary>
        private bool _isNumberEntryChecked = true;
        private bool _isNumberEntryEnabled = true;
        #endregion
    
        #region CONSTRUCTORS
        /// <summary>
        /// Wraps an existing entity; the base call receives false where the parameterless-entity
        /// constructor passes true.
        /// </summary>
        public CrewDocumentDetailsViewModel(CrewDocumentDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so Entity is already set when the flags and
            // validations read it.
            OnInitialised();
        }

        /// <summary>
        /// Builds a new empty CrewDocumentDetails, so every string starts out blank and number
        /// entry starts unchecked.
        /// </summary>
        public CrewDocumentDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewDocumentDetails(), context, true, isStartMarkingDirty,true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Order matters: the flags are set first and validations last, though the rules read
        /// values when they run, not when they are registered.
        /// </summary>
        private void OnInitialised()
        {
            //If doucment number is available,Number entery should be checked always
            IsNumberEntryChecked = string.IsNullOrWhiteSpace(CrewDocumentNumber) ? false : true;

            //if document type is passport,Number Entry should be disabled and checked
            if (!string.IsNullOrWhiteSpace(DocumentId) && DocumentId.Equals(EnumsHelper.GetKeyValue(CrewDocumentType.Passport)))
            {
                // A passport always needs a number, so entry is forced on and locked against the
                // user unchecking it.
                IsNumberEntryChecked = true;
                IsNumberEntryEnabled = false;
            }
            else
            {
                // Any other type, including a blank DocumentId, lets the user toggle number entry.
                IsNumberEntryEnabled = true;
            }

            CreateValidations();
        }
        #endregion

        #region VALIDATION
        /// <summary>
        /// Each rule returns an error message, or an empty string when the property is valid.
        /// </summary>
        private void CreateValidations()
        {
            //Document Number Validation
            AddPropertyValidation(() => CrewDocumentNumber, () =>
            {
                // Checked first, so a blank passport number gets the passport message and not the
                // minimum-length one.
                if (DocumentId == EnumsHelper.GetKeyValue(CrewDocumentType.Passport))
                {
                    if (string.IsNullOrWhiteSpace(CrewDocumentNumber))
                    {
                        return "Passport number cannot be blank.";
                    }
                }
                // When number entry is unchecked on a non-passport document, any number, blank
                // included, passes.
                if (IsNumberEntryChecked)
                {
                    // The length is taken after trimming, so " AB " trims to "AB", length 2, and
                    // fails, while "ABC" passes.
                    if (string.IsNullOrWhiteSpace(CrewDocumentNumber) ||
                        !string.IsNullOrWhiteSpace(CrewDocumentNumber) && CrewDocumentNumber.Trim().Length <= 2)
                    {
                        return "Document number should be mininum 3 characters.";
                    }
                }
                return string.Empty;
            });

            //Document Country or  Passport Country Validation
            AddPropertyValidation(() => CountryId, () =>
            {
                // Both branches require a non-blank CountryId and differ only in the wording of
                // the message.
                if (DocumentId == EnumsHelper.GetKeyValue(CrewDocumentType.Passport))
                {
                    if (string.IsNullOrWhiteSpace(CountryId))
                    {
                        return "Passport country cannot be empty.";
                    }
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(CountryId))
                    {
                        return "Country cannot be empty.";
                    }
                }
                return string.Empty; 
            });

            //Issued Date Validation
            AddPropertyValidation(() => IssueDate, () =>
            {
                // Passports need an issue date that is not after today; other types only need some
                // date.
                if (DocumentId == EnumsHelper.GetKeyValue(CrewDocumentType.Passport))
                {
                    if (!IssueDate.HasValue)
                    {
                        return "Passport issue date cannot be blank.";
                    }
                    if (IssueDate.HasValue)
                    {
                        // Only date parts are compared, so any time today passes and tomorrow
                        // fails, using the local clock.
                        if (IssueDate.Value.Date > DateTime.Now.Date)
                        {
                            return "Passport issue date cannot be greater than today's date.";
                        }
                    }
                }
                else
                {
                    // Non-passport documents accept any issue date, future dates included.
                    if (!IssueDate.HasValue)
                    {
                        return "Issued date cannot be blank.";
                    }
                }
                return string.Empty;
            });

            //Expiry Date Validation
            AddPropertyValidation(() => ExpiryDate, () => string.Empty);
        }
        #endregion

        /// <summary>
        /// UI-only state kept in a field, not on the entity; changing it raises a notification but
        /// does not mark the entity dirty.
        /// </summary>
        public bool IsNumberEntryChecked
        {
            get { return _isNumberEntryChecked; }
            set
            {
                _isNumberEntryChecked = value;
                RaisePropertyChanged(() => IsNumberEntryChecked);
            }
        }

        /// <summary>
        /// Set to false only by OnInitialised for passports; otherwise it stays true.
        /// </summary>
        public bool IsNumberEntryEnabled
        {
            get { return _isNumberEntryEnabled; }
            set
            {
                _isNumberEntryEnabled = value;
                RaisePropertyChanged(() => IsNumberEntryEnabled);
            }
        }
    }
}
