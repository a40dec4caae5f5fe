/*
 * Wraps a crew document type entity for editing, exposing its fields as change-notifying
 * properties that write through to the entity and mark the wrapper dirty only when a value
 * actually differs. Each constructor that takes a navigation context ends in OnInitialised, which
 * seeds defaults for new records, derives the equivalent-document and coverage-document flags and
 * lists from the entity, and registers per-property validation rules. Saving trims text fields and
 * refuses to clear the primary flag while the crewing data service reports primary records for the
 * type; otherwise it hands the entity to that service. Deleting is a soft delete that turns
 * IsActive off and saves. Cleanup empties and drops the derived lists before the base cleanup
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.CrewDocumentTypeLightTypes;
using EvraTo.Contracts.DtoClasses.CrewDocumentTypeLightTypes.CrewTrainingMatrixFlagDocumentParentTypes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewDocumentTypeLightViewModel : BaseEntityWrapper<CrewDocumentTypeLight>
    {
        /// <summary>
        /// Backing value for IsWarningDays; OnInitialised sets it from whether
        /// DocWarningDaysInNumbers has a value, and the warning-days validation reads it.
        /// </summary>
        private bool _isWarningDays;
        /// <summary>
        /// Group id given to the group constructor; it is null for every other constructor, so only
        /// that path presets CrewDocumentTypeGroupId on a new record.
        /// </summary>
        private readonly string _documentGroupId;
        /// <summary>
        /// Primary flag that ExecuteSave compares against; it stays false unless a caller assigns
        /// InitialPrimaryValue.
        /// </summary>
        private bool _initialPrimaryValue;
        /// <summary>
        /// Derived in OnInitialised as true when the entity holds at least one active equivalent
        /// document.
        /// </summary>
        private bool _doesEquivalentDocumentsExists;
        private bool _doesCoverageDocumentsExists;
        /// <summary>
        /// Children of the first coverage parent, copied into a new list by OnInitialised, or null
        /// when there are none.
        /// </summary>
        private List<CrewTrainingMatrixFlagDocumentChild> _coverageDocumentsList;
        /// <summary>
        /// Active equivalent documents filtered out of the entity by OnInitialised, or null when
        /// none are active.
        /// </summary>
        private List<CrewTrainingMatrixDocumentEquivalent1> _equivalentDocumentsList;

        /// <summary>
        /// Every entity-backed property below follows this pattern: with no Entity the getter
        /// returns null or false and the setter does nothing, not even raise a notification.
        /// Otherwise a differing value is written and AddConditionalIsDirty runs, while the change
        /// notification is raised even when the value is unchanged.
        /// </summary>
        public bool CheckUniqueNumber
        {
            // Non-nullable bool properties fall back to false through the ?? default when Entity
            // is null.
            get => Entity?.CheckUniqueNumber ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CheckUniqueNumber, value))
                    {
                        Entity.CheckUniqueNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CheckUniqueNumber);
                }
            }
        }

        public string CrewDocumentTypeGroupId
        {
            get => Entity?.CrewDocumentTypeGroupId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewDocumentTypeGroupId, value))
                    {
                        Entity.CrewDocumentTypeGroupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewDocumentTypeGroupId);
                }
            }
        }

        public string Description
        {
            get => Entity?.Description;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public bool? DocAllowFutureIssueDate
        {
            get => Entity?.DocAllowFutureIssueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocAllowFutureIssueDate, value))
                    {
                        Entity.DocAllowFutureIssueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocAllowFutureIssueDate);
                }
            }
        }

        /// <summary>
        /// OnInitialised sets this to 0 on new records; ExecuteDelete and the validations do not
        /// read it.
        /// </summary>
        public int? DocArchivedMethod
        {
            get => Entity?.DocArchivedMethod;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocArchivedMethod, value))
                    {
                        Entity.DocArchivedMethod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocArchivedMethod);
                }
            }
        }

        public int? DocDefaultLeadTimeDays
        {
            get => Entity?.DocDefaultLeadTimeDays;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocDefaultLeadTimeDays, value))
                    {
                        Entity.DocDefaultLeadTimeDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocDefaultLeadTimeDays);
                }
            }
        }

        public string DocExpiryUnit
        {
            get => Entity?.DocExpiryUnit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocExpiryUnit, value))
                    {
                        Entity.DocExpiryUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocExpiryUnit);
                }
            }
        }

        public bool? DocForceExpiry
        {
            get => Entity?.DocForceExpiry;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocForceExpiry, value))
                    {
                        Entity.DocForceExpiry = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocForceExpiry);
                }
            }
        }

        public string DocId
        {
            get => Entity?.DocId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocId, value))
                    {
                        Entity.DocId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocId);
                }
            }
        }

        /// <summary>
        /// Written through to the entity by the same pattern; nothing else in this class reads it.
        /// </summary>
        public bool? DocIsValidForCentralisedRequest
        {
            get => Entity?.DocIsValidForCentralisedRequest;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocIsValidForCentralisedRequest, value))
                    {
                        Entity.DocIsValidForCentralisedRequest = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocIsValidForCentralisedRequest);
                }
            }
        }

        public int? DocMissingScanAllowed
        {
            get => Entity?.DocMissingScanAllowed;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocMissingScanAllowed, value))
                    {
                        Entity.DocMissingScanAllowed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocMissingScanAllowed);
                }
            }
        }

        public int? DocMobileFiltered
        {
            get => Entity?.DocMobileFiltered;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocMobileFiltered, value))
                    {
                        Entity.DocMobileFiltered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocMobileFiltered);
                }
            }
        }

        /// <summary>
        /// Written through to the entity by the same pattern; nothing else in this class reads it.
        /// </summary>
        public bool? DocStatutory
        {
            get => Entity?.DocStatutory;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocStatutory, value))
                    {
                        Entity.DocStatutory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocStatutory);
                }
            }
        }

        /// <summary>
        /// Validated as required only while DocForceExpiry is true; otherwise it may stay null.
        /// </summary>
        public int? DocStdValidMonths
        {
            get => Entity?.DocStdValidMonths;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocStdValidMonths, value))
                    {
                        Entity.DocStdValidMonths = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocStdValidMonths);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so a missing Entity reads as false.
        /// </summary>
        public bool DocValidDataConsent
        {
            get => Entity?.DocValidDataConsent ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocValidDataConsent, value))
                    {
                        Entity.DocValidDataConsent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocValidDataConsent);
                }
            }
        }

        /// <summary>
        /// Required by validation while IsWarningDays is true; OnInitialised also derives
        /// IsWarningDays from whether this has a value.
        /// </summary>
        public int? DocWarningDaysInNumbers
        {
            get => Entity?.DocWarningDaysInNumbers;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocWarningDaysInNumbers, value))
                    {
                        Entity.DocWarningDaysInNumbers = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocWarningDaysInNumbers);
                }
            }
        }

        public string GroupDescription
        {
            get => Entity?.GroupDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GroupDescription, value))
                    {
                        Entity.GroupDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupDescription);
                }
            }
        }

        /// <summary>
        /// OnInitialised sets this to true on new records, and ExecuteDelete clears it to
        /// soft-delete the type.
        /// </summary>
        public bool IsActive
        {
            get => Entity?.IsActive ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public bool IsMultipleAllowed
        {
            get => Entity?.IsMultipleAllowed ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsMultipleAllowed, value))
                    {
                        Entity.IsMultipleAllowed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMultipleAllowed);
                }
            }
        }

        public bool IsMultipleCountry
        {
            get => Entity?.IsMultipleCountry ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsMultipleCountry, value))
                    {
                        Entity.IsMultipleCountry = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMultipleCountry);
                }
            }
        }

        /// <summary>
        /// ExecuteSave compares this value on the entity against InitialPrimaryValue to decide
        /// whether the primary-records check is needed.
        /// </summary>
        public bool IsPrimaryDocument
        {
            get => Entity?.IsPrimaryDocument ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPrimaryDocument, value))
                    {
                        Entity.IsPrimaryDocument = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPrimaryDocument);
                }
            }
        }

        public string Reference
        {
            get => Entity?.Reference;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Reference, value))
                    {
                        Entity.Reference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reference);
                }
            }
        }

        public int? SequenceNumber
        {
            get => Entity?.SequenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SequenceNumber);
                }
            }
        }

        public string ShortName
        {
            get => Entity?.ShortName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShortName, value))
                    {
                        Entity.ShortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShortName);
                }
            }
        }

        /// <summary>
        /// Read-only view of the integer flag: true only when DocMobileFiltered is exactly 1, so
        /// null, 0 or 2 all read as false. Setting DocMobileFiltered raises no notification for
        /// this property.
        /// </summary>
        public bool MobileFiltered
        {
            get => DocMobileFiltered == 1;
        }

        /// <summary>
        /// Same rule as MobileFiltered: true only when DocMissingScanAllowed equals 1, and null
        /// gives false.
        /// </summary>
        public bool MissingScanAllowed
        {
            get => DocMissingScanAllowed == 1;
        }

        /// <summary>
        /// When this is true, the DocShortCode validation makes the short code required.
        /// </summary>
        public bool? DocShowOnCrewList
        {
            get => Entity?.DocShowOnCrewList;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocShowOnCrewList, value))
                    {
                        Entity.DocShowOnCrewList = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocShowOnCrewList);
                }
            }
        }

        public bool? DocAllowWaiver
        {
            get => Entity?.DocAllowWaiver;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocAllowWaiver, value))
                    {
                        Entity.DocAllowWaiver = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocAllowWaiver);
                }
            }
        }

        /// <summary>
        /// Required by validation only while DocShowOnCrewList is true; whitespace-only text counts
        /// as blank.
        /// </summary>
        public string DocShortCode
        {
            get => Entity?.DocShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocShortCode, value))
                    {
                        Entity.DocShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocShortCode);
                }
            }
        }
        /// <summary>
        /// Starts from a new empty entity; _documentGroupId is null on this path, so OnInitialised
        /// leaves the group unset.
        /// </summary>
        public CrewDocumentTypeLightViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewDocumentTypeLight(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Shared tail of the context-taking constructors: seeds defaults, derives the flags and
        /// lists from the entity, then registers the validations. It runs once per instance, so
        /// later changes to the entity's collections do not refresh the derived values.
        /// </summary>
        private void OnInitialised()
        {
            // New records get IsActive true, the preset group and archive method 0. ClearIsDirty
            // then runs so these defaults do not count as user edits.
            if (IsNew)
            {
                IsActive = true;
                // Must stay after _documentGroupId is assigned in the group constructor, otherwise
                // the group would never be preset.
                if (!string.IsNullOrWhiteSpace(_documentGroupId))
                {
                    CrewDocumentTypeGroupId = _documentGroupId;
                }
                DocArchivedMethod = 0;
                ClearIsDirty();
            }

            // True only when the collection exists and at least one item is Active; null or empty
            // collections give false.
            DoesEquivalentDocumentsExists = Entity != null && Entity.CrewTrainingMatrixDocumentEquivalent1 != null &&
                                 Entity.CrewTrainingMatrixDocumentEquivalent1.Any(x => x.Active);

            // Only the first coverage parent is inspected. The flag is true when that parent
            // exists and has a non-null, non-empty child collection, so an empty parent list or a
            // parent with no children gives false.
            DoesCoverageDocumentsExists = Entity != null && Entity.CrewTrainingMatrixFlagDocumentParent != null &&
                                          Entity.CrewTrainingMatrixFlagDocumentParent.FirstOrDefault() != null &&
                                          Entity.CrewTrainingMatrixFlagDocumentParent.First()
                                              .CrewTrainingMatrixFlagDocumentChildren != null &&
                                          Entity.CrewTrainingMatrixFlagDocumentParent.First()
                                              .CrewTrainingMatrixFlagDocumentChildren.Any();

            // Copies the first parent's children into a new list only when the flag above is true,
            // so the First() calls cannot hit an empty sequence.
            CoverageDocumentsList = DoesCoverageDocumentsExists ? Entity.CrewTrainingMatrixFlagDocumentParent.First()
                            .CrewTrainingMatrixFlagDocumentChildren.ToList() : null;

            // Holds only the active equivalents, matching the rule used for
            // DoesEquivalentDocumentsExists; null when there are none.
            EquivalentDocumentsList =
                DoesEquivalentDocumentsExists
                    ? Entity.CrewTrainingMatrixDocumentEquivalent1.Where(x => x.Active).ToList()
                    : null;
            // Written to the backing field directly and announced separately, so the IsWarningDays
            // setter is bypassed here.
            _isWarningDays = DocWarningDaysInNumbers.HasValue;
            RaisePropertyChanged(() => IsWarningDays);
            // Runs last so the rules are registered after the defaults and derived values are in
            // place.
            CreateValidations();
        }

        /// <summary>
        /// Identity is the DocId alone, compared with object.Equals, so two view models whose DocId
        /// is null also compare equal.
        /// </summary>
        public bool Equals(CrewDocumentTypeLightViewModel vm)
        {
            return Equals(vm.DocId, DocId);
        }

        /// <summary>
        /// Calls a four-argument base overload, unlike the other constructors. The group id is
        /// stored before OnInitialised, which copies it onto the new record when it is not blank.
        /// </summary>
        public CrewDocumentTypeLightViewModel(INavigationContext navigationContext, string documentGroupId)
            : base(new CrewDocumentTypeLight(), navigationContext, true, true)
        {
            _documentGroupId = documentGroupId;
            OnInitialised();
        }
        /// <summary>
        /// Each rule returns an empty string when the property is valid and a message otherwise.
        /// Some rules depend on other properties, for example DocShortCode on DocShowOnCrewList and
        /// the expiry fields on DocForceExpiry.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation<string>(() => Description, () =>
            {
                string error = string.Empty;
                // IsNullOrEmpty means a name of only spaces passes this rule; TrimEntityValues
                // later turns such a name into null when saving.
                if (string.IsNullOrEmpty(Description))
                {
                    error = "Name cannot be blank.";
                }
                return error;
            });

            AddPropertyValidation<string>(() => ShortName, () =>
            {
                string error = string.Empty;
                if (string.IsNullOrEmpty(ShortName))
                {
                    error = "Short Name cannot be blank.";
                }
                return error;
            });
            AddPropertyValidation<string>(() => DocShortCode, () =>
            {
                string error = string.Empty;
                // Null DocShowOnCrewList counts as false, so the short code is required only when
                // the flag is explicitly true.
                if ((DocShowOnCrewList ?? false) && string.IsNullOrWhiteSpace(DocShortCode))
                {
                    error = "Short Code cannot be blank.";
                }
                return error;
            });
            AddPropertyValidation<string>(() => CrewDocumentTypeGroupId, () =>
            {
                string error = string.Empty;
                if (string.IsNullOrEmpty(CrewDocumentTypeGroupId))
                {
                    error = "Document Group cannot be blank.";
                }
                return error;
            });

            AddPropertyValidation<int?>(() => DocStdValidMonths, () =>
            {
                string error = string.Empty;
                // A null DocForceExpiry counts as false. Example: DocForceExpiry true and
                // DocStdValidMonths null gives the error, while DocForceExpiry null never requires
                // a value.
                if ((DocForceExpiry.HasValue && DocForceExpiry.Value) && !DocStdValidMonths.HasValue)
                {
                    error = "Expiry value cannot be blank.";
                }
                return error;
            });

            AddPropertyValidation<string>(() => DocExpiryUnit, () =>
            {
                string error = string.Empty;
                // Same condition as the months rule, but for the unit, where a whitespace-only
                // string also counts as blank.
                if ((DocForceExpiry.HasValue && DocForceExpiry.Value) && string.IsNullOrWhiteSpace(DocExpiryUnit))
                {
                    error = "Expiry unit cannot be blank.";
                }
                return error;
            });

            AddPropertyValidation<int?>(() => DocWarningDaysInNumbers, () =>
            {
                string error = string.Empty;
                // Depends on the view-only IsWarningDays flag rather than on any entity field.
                if (IsWarningDays && !DocWarningDaysInNumbers.HasValue)
                {
                    error = "Warning days cannot be blank.";
                }
                return error;
            });


        }

        /// <summary>
        /// Trims surrounding whitespace from three text fields and turns blank or whitespace-only
        /// values into null. Example: "  Visa " becomes "Visa" and "   " becomes null.
        /// </summary>
        private void TrimEntityValues(CrewDocumentTypeLight entity)
        {

            entity.Description = !string.IsNullOrWhiteSpace(entity.Description) ? entity.Description.Trim() : null;
            entity.Reference = !string.IsNullOrWhiteSpace(entity.Reference) ? entity.Reference.Trim() : null;
            entity.ShortName = !string.IsNullOrWhiteSpace(entity.ShortName) ? entity.ShortName.Trim() : null;
        }



        /// <summary>
        /// Trims the entity first, then checks whether the primary flag is being removed. If the
        /// data service reports existing primary records for the type, the user is alerted and null
        /// is returned without saving; otherwise the save result is returned.
        /// </summary>
        protected override async Task<UpdateResponse<CrewDocumentTypeLight>> ExecuteSave(CrewDocumentTypeLight entity, CancellationToken token)
        {
            TrimEntityValues(entity);
            bool IsPrimaryDocExist = false;
            if (entity != null)
            {
                // The service check happens only when the flag changed from InitialPrimaryValue to
                // false and the entity has a non-blank DocId. Example: InitialPrimaryValue true,
                // IsPrimaryDocument false, DocId set, so the service is asked; turning the flag
                // on, or a new record without a DocId, skips the check.
                if (InitialPrimaryValue != entity.IsPrimaryDocument)
                {
                    if (!entity.IsPrimaryDocument)
                    {
                        if (!String.IsNullOrWhiteSpace(entity.DocId))
                        {
                            IsPrimaryDocExist = await this.VMService.DataService.CrewingDataserviceAPI.CheckPrimaryDocExistsForType(entity.DocId, token);
                        }
                    }
                }
            }

            if(IsPrimaryDocExist)
            {
                VMService.DialogService.AlertOnUI(MessageType.Alert, "Existing Document records are marked as primary. Cannot remove the primary flag.");
                // Returning null instead of a response signals that nothing was saved.
                return null;
            }
            var result = await this.VMService.DataService.CrewingDataserviceAPI.SaveCrewDocumentType(entity, token);
            return result;
        }

        /// <summary>
        /// Soft delete: an active type is marked inactive and saved through the same service call
        /// as ExecuteSave. An already inactive type makes no service call and gets an empty
        /// UpdateResponse back.
        /// </summary>
        protected override async Task<UpdateResponse<CrewDocumentTypeLight>> ExecuteDelete(CrewDocumentTypeLight entity, CancellationToken token)
        {
            if (entity.IsActive)
            {
                entity.IsActive = false;
                var result = await this.VMService.DataService.CrewingDataserviceAPI.SaveCrewDocumentType(entity, token);
                return result;
            }
            return new UpdateResponse<CrewDocumentTypeLight>();
        }

        /// <summary>
        /// Empties and releases both derived lists, raising their change notifications through the
        /// setters, then defers to the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (CoverageDocumentsList != null)
            {
                CoverageDocumentsList.Clear();
                CoverageDocumentsList = null;
            }
            if (EquivalentDocumentsList != null)
            {
                EquivalentDocumentsList.Clear();
                EquivalentDocumentsList = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// View-only flag with no entity field behind it; it gates the warning-days validation.
        /// Setting it does not change DocWarningDaysInNumbers.
        /// </summary>
        public bool IsWarningDays
        {
            get { return _isWarningDays; }
            set
            {
                _isWarningDays = value;
                RaisePropertyChanged(() => IsWarningDays);
            }
        }

        /// <summary>
        /// Setting this raises a notification but does not mark the wrapper dirty, since it is not
        /// an entity field.
        /// </summary>
        public bool InitialPrimaryValue
        {
            get { return _initialPrimaryValue; }
            set
            {
                _initialPrimaryValue = value;
                RaisePropertyChanged(() => InitialPrimaryValue);
            }
        }

        /// <summary>
        /// Plain notifying property; it is assigned only in OnInitialised and is not recomputed
        /// when the entity's equivalents change.
        /// </summary>
        public bool DoesEquivalentDocumentsExists
        {
            get { return _doesEquivalentDocumentsExists; }
            set
            {
                _doesEquivalentDocumentsExists = value;
                RaisePropertyChanged(() => DoesEquivalentDocumentsExists);
            }
        }

        /// <summary>
        /// Plain notifying property that reflects only the first coverage parent at initialisation
        /// time.
        /// </summary>
        public bool DoesCoverageDocumentsExists
        {
            get { return _doesCoverageDocumentsExists; }
            set
            {
                _doesCoverageDocumentsExists = value;
                RaisePropertyChanged(() => DoesCoverageDocumentsExists);
            }
        }

        /// <summary>
        /// The setter replaces the reference and notifies; Cleanup uses it to drop the list.
        /// </summary>
        public List<CrewTrainingMatrixFlagDocumentChild> CoverageDocumentsList
        {
            get { return _coverageDocumentsList; }
            set
            {
                _coverageDocumentsList = value;
                RaisePropertyChanged(() => CoverageDocumentsList);
            }
        }

        public List<CrewTrainingMatrixDocumentEquivalent1> EquivalentDocumentsList
        {
            get { return _equivalentDocumentsList; }
            set
            {
                _equivalentDocumentsList = value;
                RaisePropertyChanged(() => EquivalentDocumentsList);
            }
        }

        /// <summary>
        /// Exposes the entity's full equivalents collection, inactive items included. The change
        /// check uses object.Equals, which for List compares references, so assigning a new list
        /// with the same items still marks the wrapper dirty. The derived equivalents flag and list
        /// are not refreshed.
        /// </summary>
        public List<CrewTrainingMatrixDocumentEquivalent1> CrewTrainingMatrixDocumentEquivalent1
        {
            get { return Entity != null ? Entity.CrewTrainingMatrixDocumentEquivalent1 : default(List<CrewTrainingMatrixDocumentEquivalent1>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewTrainingMatrixDocumentEquivalent1, value))
                    {
                        Entity.CrewTrainingMatrixDocumentEquivalent1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewTrainingMatrixDocumentEquivalent1);
                }
            }
        }

        /// <summary>
        /// Runs neither OnInitialised nor a context-taking base constructor, so no defaults,
        /// derived lists or validations are set up.
        /// </summary>
        public CrewDocumentTypeLightViewModel()
        {
        }

        /// <summary>
        /// Wraps an existing entity; new-record defaults apply only if the base reports IsNew.
        /// </summary>
        public CrewDocumentTypeLightViewModel(CrewDocumentTypeLight entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Shortcut that passes true for isStartMarkingDirty.
        /// </summary>
        public CrewDocumentTypeLightViewModel(CrewDocumentTypeLight entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
    }
}
