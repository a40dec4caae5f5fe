/*
 * Wraps one crew document entity for editing in the UI, then saves, cancels and reloads it through
 * the crewing data service. The entity-backed properties all follow one pattern. They read from
 * Entity and ignore writes while Entity is null. They mark the wrapper dirty only on a real change
 * and raise a change notice. A change of DocId reloads the document-number regex rule through
 * InitRegexValidationRule and re-raises the fields whose rules depend on it, and CreateValidations
 * reads that rule when checking CrdNumber. ExecuteSave, ExecuteDelete and SaveDocumentDetail all
 * send the entity through SaveCrewDocument and copy back any returned document id. UpdateEntity
 * swaps in a different entity and refreshes every bound property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using CrewDocumentTypes = EvraTo.DataServices.Shared.Enumerations.Crew.CrewDocumentType;
using ContractLengthUnit = EvraTo.DataServices.Shared.Enumerations.Crew.ContractLengthUnit;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This class provides a custom model for the EntityBuilder entity CrewDocumentEntityResponse
    /// </summary>
    public partial class CrewDocumentEntityResponseViewModel : BaseEntityWrapper<CrewDocumentEntityResponse>
    {
        /// <summary>
        /// Callback awaited by SaveDocumentDetail after a successful save, before the alert and the
        /// change message; ExecuteSave does not call it, and Cleanup sets it to null.
        /// </summary>
        public Func<CrewDocumentEntityResponseViewModel, Task> AfterSaveAction;

        #region Properties

        /// <summary>
        /// Selected document type; its IsForceExpiry flag and expiry length and unit drive
        /// UpdateDocumentExpiryDate, and Cleanup disposes it through its own Cleanup.
        /// </summary>
        BaseScrollItem<CrewDocumentTypeLookup> _selectedDocument;
        /// <summary>
        /// InitRegexValidationRule sets this rule and the regex below together, and the CrdNumber
        /// validation applies the pattern only when both are non-null.
        /// </summary>
        RegexValidationRuleForCrewDetails _currentRule;
        Regex _numberValidator;

        /// <summary>
        /// Every entity-backed property below uses this pattern. A write while Entity is null
        /// returns without raising anything. Object.Equals compares boxed values, so writing 3 over
        /// 3 leaves the dirty state alone. PropertyChanged is raised even when the value did not
        /// change, so bound validation runs again on every write.
        /// </summary>
        public int NoOfAttachments
        {
            get => Entity?.NoOfAttachments ?? 0;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.NoOfAttachments, value))
                {
                    Entity.NoOfAttachments = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => NoOfAttachments);
            }
        }

        public System.Nullable<bool> ArchievedExpiredDocument
        {
            get => Entity?.ArchievedExpiredDocument;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.ArchievedExpiredDocument, value))
                {
                    Entity.ArchievedExpiredDocument = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ArchievedExpiredDocument);
            }
        }
        
        public string CreatedByName
        {
            get => Entity?.CreatedByName;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CreatedByName, value))
                {
                    Entity.CreatedByName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CreatedByName);
            }
        }
        
        public string UpdatedByName
        {
            get => Entity?.UpdatedByName;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.UpdatedByName, value))
                {
                    Entity.UpdatedByName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => UpdatedByName);
            }
        }
        
        public string CRAStatusDescription
        {
            get => Entity?.CRAStatusDescription;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CRAStatusDescription, value))
                {
                    Entity.CRAStatusDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CRAStatusDescription);
            }
        }
        
        public string FTCrdId
        {
            get => Entity?.FTCrdId;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.FTCrdId, value))
                {
                    Entity.FTCrdId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FTCrdId);
            }
        }
        
        public string CadId
        {
            get => Entity?.CadId;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CadId, value))
                {
                    Entity.CadId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CadId);
            }
        }
        
        public string CdaId
        {
            get => Entity?.CdaId;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CdaId, value))
                {
                    Entity.CdaId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CdaId);
            }
        }
        
        public System.Nullable<bool> CrdAddFinancialData
        {
            get => Entity?.CrdAddFinancialData;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdAddFinancialData, value))
                {
                    Entity.CrdAddFinancialData = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdAddFinancialData);
            }
        }
        
        public string CrdApprovedBy
        {
            get => Entity?.CrdApprovedBy;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdApprovedBy, value))
                {
                    Entity.CrdApprovedBy = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdApprovedBy);
            }
        }
        
        /// <summary>
        /// Reads as false while no entity is loaded; ExecuteDelete sets the flag on the entity
        /// directly rather than through this setter.
        /// </summary>
        public bool CrdCancelled
        {
            get => Entity?.CrdCancelled ?? false;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdCancelled, value))
                {
                    Entity.CrdCancelled = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdCancelled);
            }
        }
        
        public string CrdClientCosting
        {
            get => Entity?.CrdClientCosting;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdClientCosting, value))
                {
                    Entity.CrdClientCosting = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdClientCosting);
            }
        }
        
        public string CrdComments
        {
            get => Entity?.CrdComments;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdComments, value))
                {
                    Entity.CrdComments = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdComments);
            }
        }
        
        public System.Nullable<double> CrdCost
        {
            get => Entity?.CrdCost;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdCost, value))
                {
                    Entity.CrdCost = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdCost);
            }
        }

        public string CrdCostCurrency
        {
            get => Entity?.CrdCostCurrency;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdCostCurrency, value))
                {
                    Entity.CrdCostCurrency = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdCostCurrency);
            }
        }
        
        public string CrdCountry
        {
            get => Entity?.CrdCountry;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdCountry, value))
                {
                    Entity.CrdCountry = value;
                    AddConditionalIsDirty();
                    // The partial hook runs only on an actual change and after dirty marking, so
                    // it sees the new country already stored on Entity.
                    OnCrdCountryChanged();
                }
                RaisePropertyChanged(() => CrdCountry);
            }
        }
        
        public System.Nullable<int> CrdCraStatus
        {
            get => Entity?.CrdCraStatus;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdCraStatus, value))
                {
                    Entity.CrdCraStatus = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdCraStatus);
            }
        }
        
        public string CrdCreatedBy
        {
            get => Entity?.CrdCreatedBy;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdCreatedBy, value))
                {
                    Entity.CrdCreatedBy = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdCreatedBy);
            }
        }
        
        public System.Nullable<System.DateTime> CrdCreatedOn
        {
            get => Entity?.CrdCreatedOn;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdCreatedOn, value))
                {
                    Entity.CrdCreatedOn = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdCreatedOn);
            }
        }
        
        public System.Nullable<double> CrdExpenses
        {
            get => Entity?.CrdExpenses;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdExpenses, value))
                {
                    Entity.CrdExpenses = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdExpenses);
            }
        }
        
        public string CrdExpensesCurrency
        {
            get => Entity?.CrdExpensesCurrency;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdExpensesCurrency, value))
                {
                    Entity.CrdExpensesCurrency = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdExpensesCurrency);
            }
        }
        
        public System.Nullable<System.DateTime> CrdExpiry
        {
            get => Entity?.CrdExpiry;
            set
            {
                if (Entity == null) return;

                // Runs before the comparison so the Kind-stripped value is the one compared and
                // stored. DateTime equality ignores Kind, so a value that differs only in Kind
                // counts as unchanged.
                OnCrdExpiryChanging(ref value);
                if (!Object.Equals(Entity.CrdExpiry, value))
                {
                    Entity.CrdExpiry = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdExpiry);
            }
        }
        
        public System.Nullable<bool> CrdExternalProvided
        {
            get => Entity?.CrdExternalProvided;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdExternalProvided, value))
                {
                    Entity.CrdExternalProvided = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdExternalProvided);
            }
        }
        
        public string CrdExternalProvider
        {
            get => Entity?.CrdExternalProvider;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdExternalProvider, value))
                {
                    Entity.CrdExternalProvider = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdExternalProvider);
            }
        }
        
        public string CrdGrade
        {
            get => Entity?.CrdGrade;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdGrade, value))
                {
                    Entity.CrdGrade = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdGrade);
            }
        }
        
        public string CrdId
        {
            get => Entity?.CrdId;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdId, value))
                {
                    Entity.CrdId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdId);
            }
        }
        
        public string CrdIdCra
        {
            get => Entity?.CrdIdCra;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdIdCra, value))
                {
                    Entity.CrdIdCra = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdIdCra);
            }
        }
        
        /// <summary>
        /// Falls back to false while no entity is loaded, like CrdCancelled and NoOfAttachments.
        /// </summary>
        public bool CrdIsPrimaryDocument
        {
            get => Entity?.CrdIsPrimaryDocument ?? false;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdIsPrimaryDocument, value))
                {
                    Entity.CrdIsPrimaryDocument = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdIsPrimaryDocument);
            }
        }
        
        public System.Nullable<System.DateTime> CrdIssued
        {
            get => Entity?.CrdIssued;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdIssued, value))
                {
                    Entity.CrdIssued = value;
                    AddConditionalIsDirty();
                    // The partial hook runs only when the issue date actually changed.
                    OnCrdIssuedChanged();
                }
                RaisePropertyChanged(() => CrdIssued);
            }
        }

        public string CrdNumber
        {
            get => Entity?.CrdNumber;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdNumber, value))
                {
                    Entity.CrdNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdNumber);
            }
        }
        
        public string CrdPlace
        {
            get => Entity?.CrdPlace;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdPlace, value))
                {
                    Entity.CrdPlace = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdPlace);
            }
        }
        
        public System.Nullable<System.DateTime> CrdRevalid
        {
            get => Entity?.CrdRevalid;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdRevalid, value))
                {
                    Entity.CrdRevalid = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdRevalid);
            }
        }
        
        public string CrdReviewedBy
        {
            get => Entity?.CrdReviewedBy;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdReviewedBy, value))
                {
                    Entity.CrdReviewedBy = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdReviewedBy);
            }
        }
        
        public System.Nullable<System.DateTime> CrdReviewedOn
        {
            get => Entity?.CrdReviewedOn;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdReviewedOn, value))
                {
                    Entity.CrdReviewedOn = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdReviewedOn);
            }
        }
        
        public string CrdScore
        {
            get => Entity?.CrdScore;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdScore, value))
                {
                    Entity.CrdScore = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdScore);
            }
        }
        
        public string CrdStatus
        {
            get => Entity?.CrdStatus;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdStatus, value))
                {
                    Entity.CrdStatus = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdStatus);
            }
        }
        
        public string CrdSupersededBy
        {
            get => Entity?.CrdSupersededBy;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdSupersededBy, value))
                {
                    Entity.CrdSupersededBy = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdSupersededBy);
            }
        }
        
        public string CrdUpdatedBy
        {
            get => Entity?.CrdUpdatedBy;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdUpdatedBy, value))
                {
                    Entity.CrdUpdatedBy = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdUpdatedBy);
            }
        }
        
        public System.Nullable<System.DateTime> CrdUpdatedOn
        {
            get => Entity?.CrdUpdatedOn;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrdUpdatedOn, value))
                {
                    Entity.CrdUpdatedOn = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrdUpdatedOn);
            }
        }
        
        public string CrwId
        {
            get => Entity?.CrwId;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrwId, value))
                {
                    Entity.CrwId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrwId);
            }
        }

        public string DocId
        {
            get => Entity?.DocId;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.DocId, value))
                {
                    Entity.DocId = value;
                    AddConditionalIsDirty();
                    // Runs only when the document type actually changed, so writing the same DocId
                    // again does not reload the regex rule.
                    OnDocIdChanged();
                }
                RaisePropertyChanged(() => DocId);
            }
        }

        public string DstId
        {
            get => Entity?.DstId;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.DstId, value))
                {
                    Entity.DstId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DstId);
            }
        }
        
        public string TevId
        {
            get => Entity?.TevId;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.TevId, value))
                {
                    Entity.TevId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TevId);
            }
        }
        
        public string VesId
        {
            get => Entity?.VesId;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesId);
            }
        }

        /// <summary>
        /// Object.Equals here uses the type's own Equals, so it is reference equality unless
        /// CrewDocumentStatusDetials overrides it.
        /// </summary>
        public CrewDocumentStatusDetials CrewDocumentStatu
        {
            get => Entity?.CrewDocumentStatu;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrewDocumentStatu, value))
                {
                    Entity.CrewDocumentStatu = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewDocumentStatu);
            }
        }

        public CrewDocumentTypeDetails CrewDocumentType
        {
            get => Entity?.CrewDocumentType;
            set
            {
                if (Entity == null) return;

                if (!Object.Equals(Entity.CrewDocumentType, value))
                {
                    Entity.CrewDocumentType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewDocumentType);
            }
        }
        
        /// <summary>
        /// Cached names of this view model's own public properties, used by RaiseAllEntityProperty;
        /// it is static, so it is built once on first use and shared by every instance.
        /// </summary>
        private static List<string> _entityProperties;
        private static List<string> EntityProperties => _entityProperties ?? (_entityProperties = GetAllEntityProperties());

        /// <summary>
        /// When true, the DstId validation requires a document status.
        /// </summary>
        private bool _isStatusMandatory;
        private Lookup _selectedCountry;
        private CrewDocumentStatus _selectedDocStatus;
        private TableAttribute _selectedDocCRAStatus;
        private bool _isCovidVaccineTypeDocument;
        private bool? _isPartiallyVaccinated;
        /// <summary>
        /// Gate for UpdateDocumentExpiryDate; while false, the expiry date is never computed from
        /// the issue date.
        /// </summary>
        private bool _allowAutoCalculateExpiryDate;
        /// <summary>
        /// Starts true, so a new document must have a number of at least 3 characters until
        /// UpdateIsNumberEntryChecked recomputes this flag from a loaded entity.
        /// </summary>
        private bool _isNumberEntryChecked = true;
        private bool _isPrimaryVisible = false;

        /// <summary>
        /// Custom Constructor
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        public CrewDocumentEntityResponseViewModel(CrewDocumentEntityResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The two constructors differ only in the entity passed on and the third base
            // argument, which is true when a fresh empty entity is created.
            OnInitialised();
        }

        /// <summary>
        /// Custom Constructor
        /// </summary>
        /// <param name="context">The context.</param>
        public CrewDocumentEntityResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewDocumentEntityResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Trims the view model's Entity first, then saves with no archive flag. On success, a
        /// non-blank id returned by the service becomes CrdId, so a new document takes its server
        /// id. A null or unsuccessful result returns null rather than throwing.
        /// </summary>
        protected override async Task<UpdateResponse<CrewDocumentEntityResponse>> ExecuteSave(CrewDocumentEntityResponse entity, CancellationToken token)
        {
            TrimEntityValues();
            var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewDocument(entity, null, false, token);

            if (result != null && result.IsSuccessful)
            {
                if (!string.IsNullOrWhiteSpace(result.CrewDocumentId))
                {
                    entity.CrdId = result.CrewDocumentId;
                }
                return new UpdateResponse<CrewDocumentEntityResponse>
                {
                    Result = entity,
                };
            }

            return null;
        }

        /// <summary>
        /// A delete is a soft cancel: it sets CrdCancelled and sends the document through the same
        /// save call, without trimming, and copies back any returned id on success.
        /// </summary>
        protected override async Task<UpdateResponse<CrewDocumentEntityResponse>> ExecuteDelete(CrewDocumentEntityResponse entity, CancellationToken token)
        {
            entity.CrdCancelled = true;
            var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewDocument(entity, null, false, token);

            if (result != null && result.IsSuccessful)
            {
                if (!string.IsNullOrWhiteSpace(result.CrewDocumentId))
                {
                    entity.CrdId = result.CrewDocumentId;
                }
                return new UpdateResponse<CrewDocumentEntityResponse>
                {
                    Result = entity,
                };
            }
            return null;
        }

        /// <summary>
        /// Trims through the property setters, so a value such as " AB12 " becomes "AB12", marks
        /// the wrapper dirty and raises a change notice. Null and whitespace-only values are left
        /// as they are.
        /// </summary>
        private void TrimEntityValues()
        {
            if (!string.IsNullOrWhiteSpace(CrdNumber))
            {
                CrdNumber = CrdNumber.Trim();
            }
            if (!string.IsNullOrWhiteSpace(CrdApprovedBy))
            {
                CrdApprovedBy = CrdApprovedBy.Trim();
            }
            if (!string.IsNullOrWhiteSpace(CrdComments))
            {
                CrdComments = CrdComments.Trim();
            }
        }

        /// <summary>
        /// Each rule returns an empty string when the property is valid and the message to show
        /// otherwise. Rules read other properties such as DocId, IsNumberEntryChecked and
        /// SelectedDocStatus, so a rule is checked again only when its own property is raised.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => CrdNumber, () =>
            {
                // The passport check comes first, so a blank passport number gets the
                // passport-specific message instead of the minimum-length one.
                if (DocId == EnumsHelper.GetKeyValue(CrewDocumentTypes.Passport))
                {
                    if (string.IsNullOrWhiteSpace(CrdNumber))
                    {
                        return "Passport number cannot be blank";
                    }
                }

                // Length is measured after trimming. "AB " trims to "AB", 2 characters, and fails,
                // while "ABC" passes. When IsNumberEntryChecked is false, this check is skipped
                // and a missing number is accepted.
                if (IsNumberEntryChecked && (string.IsNullOrEmpty(CrdNumber) || (!string.IsNullOrWhiteSpace(CrdNumber) && CrdNumber.Trim().Length <= 2)))
                {
                    return "Document number should be mininum 3 characters.";
                }

                // IsMatch looks for a match anywhere in the number unless the pattern itself is
                // anchored. The message shown comes from the matched rule.
                if (_currentRule != null && _numberValidator != null && !string.IsNullOrWhiteSpace(CrdNumber) && !_numberValidator.IsMatch(CrdNumber))
                {
                    return _currentRule.ValidationMessage;
                }

                return string.Empty;
            });

            // A country is required for every document type; only the wording differs for a
            // passport.
            AddPropertyValidation(() => CrdCountry, () =>
            {
                string validationMessage = string.Empty;

                if (DocId == EnumsHelper.GetKeyValue(CrewDocumentTypes.Passport))
                {
                    if (string.IsNullOrWhiteSpace(CrdCountry))
                    {
                        validationMessage = "Passport country cannot be empty.";
                    }
                }
                else //For all documents other than passport.
                {
                    if (string.IsNullOrWhiteSpace(CrdCountry))
                    {
                        validationMessage = "Country cannot be empty.";
                    }
                }

                return validationMessage;
            });

            AddPropertyValidation(() => CrdExpiry, () =>
            {
                string validationMessage = string.Empty;

                // A lifted comparison with a null CrdIssued is false, so no error is shown without
                // an issue date. An expiry of 9 March against an issue date of 10 March fails, and
                // equal dates pass.
                if (CrdExpiry != null && CrdExpiry < CrdIssued)
                {
                    validationMessage = "Expiry date should be greater than Issued date.";
                }

                return validationMessage;
            });

            // An issue date is required for every document type; only the message changes for a
            // passport.
            AddPropertyValidation(() => CrdIssued, () =>
            {
                string validationMessage = string.Empty;
                if (DocId == EnumsHelper.GetKeyValue(CrewDocumentTypes.Passport))
                {
                    if (CrdIssued == null)
                    {
                        validationMessage = "Passport issue date cannot be blank.";
                    }
                }
                else
                {
                    if (CrdIssued == null)
                    {
                        validationMessage = "Issued date cannot be blank";
                    }
                }
                return validationMessage;
            });

            AddPropertyValidation(() => DocId, () =>
            {
                string validationMessage = string.Empty;
                if(string.IsNullOrEmpty(DocId))
                {
                    validationMessage = "Document name cannot be empty.";
                }
                return validationMessage;
            });

            // An empty authority is allowed. A non-empty one needs at least 3 characters, counted
            // untrimmed, so "AB" fails but " AB" passes.
            AddPropertyValidation(() => CrdApprovedBy, () =>
            {
                string validationMessage = string.Empty;

                if (!string.IsNullOrEmpty(CrdApprovedBy))
                {
                    if (CrdApprovedBy.Length < 3)
                    {
                        validationMessage = "Authority must have minimum 3 characters";
                    }
                }

                return validationMessage;
            });

            // Status is required only while IsStatusMandatory is true.
            AddPropertyValidation(() => DstId, () => 
            {
                string validationMessage = string.Empty;
                
                if (IsStatusMandatory && string.IsNullOrEmpty(DstId))
                {
                    validationMessage = "Document status is missing.";
                }

                return validationMessage;
            });

            // The full term status is required only when the selected document status is marked
            // full term.
            AddPropertyValidation(() => CrdCraStatus, () =>
            {
                string validationMessage = string.Empty;

                if (SelectedDocStatus != null && SelectedDocStatus.IsFullTerm && CrdCraStatus == null)
                {
                    validationMessage = "Full term status is missing.";
                }

                return validationMessage;
            });

        }

        /// <summary>
        /// This function shall initialize regex validation rule
        /// </summary>
        public async void InitRegexValidationRule()
        {
            // A rule is looked up only when the rule table, the document type and the country are
            // all present. Otherwise both fields are cleared so that no stale pattern is applied.
            if (RegexValidationRuleForCrewDetails != null && !string.IsNullOrWhiteSpace(DocId) && !string.IsNullOrWhiteSpace(CrdCountry))
            {
                // Cleared up front so that when no attribute matches the document type, the number
                // is checked without any pattern.
                _currentRule = null;
                _numberValidator = null;

                // The attribute whose name equals the document type holds, in its description, a
                // JSON list of rules for that type.
                var validationRule = RegexValidationRuleForCrewDetails.FirstOrDefault(x => x.AttributeName == DocId);
                if (validationRule != null && !string.IsNullOrWhiteSpace(validationRule.AttributeDescription))
                {
                    var rules = JsonConvert.DeserializeObject<List<RegexValidationRuleForCrewDetails>>(validationRule.AttributeDescription);

                    // The first rule wins. A rule with an empty country list applies to every
                    // country, so its position in the list decides whether it takes precedence
                    // over a country-specific rule.
                    _currentRule = rules.FirstOrDefault(x => !x.CountriesList.Any() || x.CountriesList.Contains(CrdCountry));
                    if (_currentRule != null && !string.IsNullOrWhiteSpace(_currentRule.RegexExpression))
                    {
                        _numberValidator = new Regex(_currentRule.RegexExpression, RegexOptions.Compiled);
                    }

                    // This method is async void, so it returns to OnDocIdChanged at this await.
                    // The CrdNumber notice below arrives about half a second later, after the new
                    // validator is in place, and the number is validated again against it.
                    await Task.Delay(500);
                    
                    RaisePropertyChanged(() => CrdNumber);
                }
            }
            else
            {
                _currentRule = null;
                _numberValidator = null;
            }
        }

        /// <summary>
        /// Saves with the caller's archive choice and the current cancellation token. On success it
        /// copies back the returned id, awaits AfterSaveAction and shows a create or save message
        /// depending on IsNew. It then records the archive choice and broadcasts an Added or
        /// Updated message tagged with the navigation context id, or an empty string when there is
        /// none.
        /// </summary>
        public async Task<string> SaveDocumentDetail(CrewDocumentEntityResponse entity, bool? archiveExpiredDocuments)
        {
            TrimEntityValues();
            var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewDocument(entity, archiveExpiredDocuments, false, GetCurrentCancellationToken());

            if (result != null && result.IsSuccessful)
            {
                if (!string.IsNullOrWhiteSpace(result.CrewDocumentId))
                {
                    entity.CrdId = result.CrewDocumentId;
                }

                //Call the attached after save action if any
                if (AfterSaveAction != null)
                {
                    await AfterSaveAction(this);
                }

                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Information, IsNew ? GetSuccessCreateMessage(Entity) : GetSuccessSaveMessage(Entity));
                // Written straight to the entity, not through the property, so this does not mark
                // the wrapper dirty or raise a change notice.
                entity.ArchievedExpiredDocument = archiveExpiredDocuments;
                Messenger.Default.Send(new EntityChangedMessage<CrewDocumentEntityResponse>(entity, IsNew ? ChangeTypes.Added : ChangeTypes.Updated, NavigationContext != null ? NavigationContext.ID : string.Empty));
            }

            // Returns the document type id (DocId), not the saved record id; null means the save
            // failed or returned nothing.
            return result != null && result.IsSuccessful ? entity.DocId : null;
        }

        #endregion

        #region Behaviours

        /// <summary>
        /// Calculate document expiry from issue date
        /// </summary>
        public void UpdateDocumentExpiryDate()
        {
            // Expiry is computed only when auto calculation is allowed and the selected document
            // type forces an expiry; in every other case the current expiry is kept.
            if (!AllowAutoCalculateExpiryDate || _selectedDocument == null || _selectedDocument.Entity == null || !_selectedDocument.Entity.IsForceExpiry)
            {
                return;
            }
            else
            {
                if (string.IsNullOrWhiteSpace(_selectedDocument.Entity.DocExpiryLengthUnit) || !CrdIssued.HasValue)
                {
                    return;
                }                

                // Months count as 30 days each. An issue date of 1 January with a length of 6
                // months gives 180 days, which is 30 June in a non-leap year.
                if (_selectedDocument.Entity.DocExpiryLengthUnit.Equals(EnumsHelper.GetKeyValue(ContractLengthUnit.Months)))
                {
                    CrdExpiry = CrdIssued.GetValueOrDefault().AddDays(_selectedDocument.Entity.DocExpiryLength * 30);
                }
                else if (_selectedDocument.Entity.DocExpiryLengthUnit.Equals(EnumsHelper.GetKeyValue(ContractLengthUnit.Weeks)))
                {
                    CrdExpiry = CrdIssued.GetValueOrDefault().AddDays(_selectedDocument.Entity.DocExpiryLength * 7);
                }
                else if (_selectedDocument.Entity.DocExpiryLengthUnit.Equals(EnumsHelper.GetKeyValue(ContractLengthUnit.Days)))
                {
                    // A unit other than months, weeks or days leaves the expiry unchanged. Each
                    // branch writes through the CrdExpiry setter, so the result loses its Kind and
                    // marks the wrapper dirty.
                    CrdExpiry = CrdIssued.GetValueOrDefault().AddDays(_selectedDocument.Entity.DocExpiryLength);
                }
            }           
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Releases references held by this view model before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            AfterSaveAction = null;
            SelectedCountry = null;
            SelectedDocStatus = null;
            SelectedDocCRAStatus = null;

            if (_selectedDocument != null)
            {
                _selectedDocument.Cleanup();
                _selectedDocument = null;
            }

            if (RegexValidationRuleForCrewDetails != null)
            {
                // Clear empties the list object itself, not only this reference, so any other
                // reference to the same list also sees it empty.
                RegexValidationRuleForCrewDetails.Clear();
                RegexValidationRuleForCrewDetails = null;
            }
            
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Assigning Entity directly runs no property setter, so nothing is marked dirty and
        /// OnDocIdChanged does not fire for the new document type. The view flags reset to false,
        /// the number requirement is recomputed from the new entity, and every property is raised
        /// so bindings and validations refresh.
        /// </summary>
        public void UpdateEntity(CrewDocumentEntityResponse entity)
        {
            Entity = entity;
            IsCovidVaccineTypeDocument = false;
            IsPartiallyVaccinated = false;
            IsStatusMandatory = false;
            IsPrimaryVisible = false;
            UpdateIsNumberEntryChecked();
            RaiseAllEntityProperty();
        }

        /// <summary>
        /// Number entry is checked when the document has a number, and always for a passport.
        /// </summary>
        private void UpdateIsNumberEntryChecked()
        {
            IsNumberEntryChecked = !string.IsNullOrWhiteSpace(CrdNumber) || DocId == EnumsHelper.GetKeyValue(CrewDocumentTypes.Passport);
        }

        private void RaiseAllEntityProperty()
        {
            // Raises by name every property in the cached list, including the view-only flags such
            // as IsStatusMandatory and SelectedCountry.
            EntityProperties.ForEach(propName => RaisePropertyChanged(propName));
        }

        private static List<string> GetAllEntityProperties()
        {
            // Properties are matched by name against the closed generic base, so any property of
            // this class that shares a name with a base property is left out. Public fields such
            // as AfterSaveAction are never included.
            var baseWrapperProperties = typeof(BaseEntityWrapper<object>).GetProperties().Select(x => x.Name).ToList();
            var types = typeof(CrewDocumentEntityResponseViewModel).GetProperties().Where(prop => !baseWrapperProperties.Contains(prop.Name)).Select(prop => prop.Name).ToList();
            return types;
        }

        private void OnCrdExpiryChanging(ref DateTime? value)
        {
            // Only the Kind changes. A UTC value of 10:00 stays 10:00, now with Unspecified kind,
            // so no time zone shift is applied.
            if (value.HasValue)
            {
                value = DateTime.SpecifyKind(value.Value, DateTimeKind.Unspecified);
            }
        }

        private void OnDocIdChanged()
        {
            // The regex rule depends on both the document type and the country, so it is rebuilt
            // here; then the fields whose validation messages depend on the document type are
            // raised again.
            InitRegexValidationRule();
            RaisePropertyChanged(() => CrdExpiry);
            RaisePropertyChanged(() => CrdNumber);
            RaisePropertyChanged(() => CrdCountry);
            RaisePropertyChanged(() => CrdIssued);
        }
        partial void OnCrdCountryChanged();
        partial void OnCrdIssuedChanged();

        /// <summary>
        /// Setting this flag does not raise DstId, so the status rule shows its new result only
        /// after DstId is raised again.
        /// </summary>
        public bool IsStatusMandatory
        {
            get { return _isStatusMandatory; }
            set
            {
                _isStatusMandatory = value;
                RaisePropertyChanged(() => IsStatusMandatory);
            }
        }

        public Lookup SelectedCountry
        {
            get { return _selectedCountry; }
            set
            {
                _selectedCountry = value;
                RaisePropertyChanged(() => SelectedCountry);
            }
        }

        /// <summary>
        /// The document number rules by document type: each attribute names a document id and holds
        /// a JSON list of <see cref="Crew.RegexValidationRuleForCrewDetails"/> in its description.
        /// </summary>
        public List<TableAttribute> RegexValidationRuleForCrewDetails { get; set; }

        /// <summary>
        /// The IsFullTerm flag of the selected status decides whether the CrdCraStatus rule
        /// requires a full term status.
        /// </summary>
        public CrewDocumentStatus SelectedDocStatus
        {
            get { return _selectedDocStatus; }
            set
            {
                _selectedDocStatus = value;
                RaisePropertyChanged(() => SelectedDocStatus);
            }
        }

        public TableAttribute SelectedDocCRAStatus
        {
            get { return _selectedDocCRAStatus; }
            set
            {
                _selectedDocCRAStatus = value;
                RaisePropertyChanged(() => SelectedDocCRAStatus);
            }
        }

        public bool IsCovidVaccineTypeDocument
        {
            get { return _isCovidVaccineTypeDocument; }
            set
            {
                _isCovidVaccineTypeDocument = value;
                RaisePropertyChanged(() => IsCovidVaccineTypeDocument);
            }
        }

        public bool? IsPartiallyVaccinated
        {
            get { return _isPartiallyVaccinated; }
            set
            {
                _isPartiallyVaccinated = value;
                RaisePropertyChanged(() => IsPartiallyVaccinated);
            }
        }

        public bool AllowAutoCalculateExpiryDate
        {
            get { return _allowAutoCalculateExpiryDate; }
            set
            {
                _allowAutoCalculateExpiryDate = value;
                RaisePropertyChanged(() => AllowAutoCalculateExpiryDate);
            }
        }

        /// <summary>
        /// Controls the minimum-length check in the CrdNumber rule; UpdateIsNumberEntryChecked sets
        /// it from the loaded document.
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

        public bool IsPrimaryVisible
        {
            get { return _isPrimaryVisible; }
            set
            {
                _isPrimaryVisible = value;
                RaisePropertyChanged(() => IsPrimaryVisible);
            }
        }
    }
}
