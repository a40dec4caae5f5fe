/*
 * Edits a crew address record by wrapping a CrewAddressDetails entity and exposing its fields as
 * bindable properties. The entity carries two parallel sets of address fields, a plain set and an
 * N-suffixed set, and IsFromPersonalDetailsLocal decides which set is validated and which one
 * builds FullAddress. Construction registers the validation rules, then reads the primary flag
 * from the first linked CrewAddresses entry and derives the display strings. Saving trims text
 * fields, creates or updates that first link from IsPrimaryAddress, CrewId and SelectedLanguage,
 * and sends the entity to the crewing data service. Deleting marks the record and its link as
 * cancelled and sends it through the same save call.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using Telerik.Windows.Controls.DataConversion.DataValidation.Rules;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewAddressDetailsViewModel : BaseEntityWrapper<CrewAddressDetails>
    {
        /// <summary>
        /// Primary flag held only on the view model; it is seeded from the first CrewAddresses
        /// entry at construction and written back to that entry in ExecuteSave.
        /// </summary>
        bool _isPrimaryAddress;
        /// <summary>
        /// Crew identifier stamped onto a newly created CrewAddresses link in ExecuteSave; it is
        /// not read from the entity.
        /// </summary>
        string _crewId;
        /// <summary>
        /// Backing store for CrewAddressDetails, which holds the link object that ExecuteSave
        /// creates when the entity has no CrewAddresses entry yet.
        /// </summary>
        CrewAddresses _crewAddressDetails;
        /// <summary>
        /// Backing store for the comma-joined address text that SetFullAddress produces.
        /// </summary>
        string _fullAddress;
        private bool _isEditAllowed = true;

        /// <summary>
        /// Backing store for the "code - region" text built by SetSubDivisionISOCode; it stays null
        /// when either part is missing.
        /// </summary>
        string _subDivisionISOCodeDescription;
        /// <summary>
        /// Backing store for the language whose Identifier becomes LanId on the first CrewAddresses
        /// entry when saving.
        /// </summary>
        Lookup _selectedLanguage;
        #region Constructor
        /// <summary>
        /// Wraps an existing entity; the base receives false as its third argument, whereas the
        /// parameterless-entity overload below passes true with a fresh CrewAddressDetails.
        /// </summary>
        public CrewAddressDetailsViewModel(CrewAddressDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Creates a wrapper around a new, empty CrewAddressDetails, for an address that does not
        /// exist yet.
        /// </summary>
        public CrewAddressDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewAddressDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Shared initialisation for both constructors. It runs after the base constructor, so
        /// Entity is already in place when the primary flag and display strings are derived from
        /// it.
        /// </summary>
        private void OnInitialised()
        {
            // Rules are registered before any property is touched, so later validation of the
            // bound fields uses them.
            CreateValidationRules();
            if (Entity != null)
            {
                // Only the first CrewAddresses entry is consulted; with a null or empty list
                // IsPrimaryAddress keeps its default of false.
                if (Entity.CrewAddresses != null && Entity.CrewAddresses.FirstOrDefault() != null)
                {
                    if (Entity.CrewAddresses.FirstOrDefault().CadPrimaryAddress)
                    {
                        IsPrimaryAddress = true;
                    }
                    else
                    {
                        IsPrimaryAddress = false;
                    }
                }
            }
            // FullAddress and the subdivision text are computed here from the entity's current
            // values; later edits to the address lines do not call these methods again.
            SetFullAddress();
            // Runs after SetFullAddress; both depend only on entity values and
            // IsFromPersonalDetailsLocal.
            SetSubDivisionISOCode();
        }
        /// <summary>
        /// Registers per-property rules that return an error message, or an empty string when the
        /// value is acceptable. The first three rules apply only to the plain address set and the
        /// last only to the N set, and every rule is skipped for a cancelled address.
        /// </summary>
        private void CreateValidationRules()
        {
            // Town must be present and at least 3 characters once trimmed; for example "  Ab "
            // trims to "Ab", length 2, and fails with the length message.
            AddPropertyValidation(() => AddTown, () =>
            {
                string status = string.Empty;
                // GetValueOrDefault treats a null flag as false, so a null AddCancelled or
                // IsFromPersonalDetailsLocal still switches this check on.
                if (!AddCancelled.GetValueOrDefault() && !IsFromPersonalDetailsLocal.GetValueOrDefault())
                {
                    if (string.IsNullOrWhiteSpace(AddTown))
                    {
                        status = "City cannot be blank.";
                    }
                    else
                    {
                        // Whitespace-only input never reaches this length test because the blank
                        // check above catches it first.
                        if (AddTown.Trim().Length < 3)
                        {
                            status = "City should be greater than 2 characters.";
                        }
                    }
                }
                return status;
            });
            // First address line must be present and at least 7 characters once trimmed; "1 Main"
            // (6) fails while "12 Main" (7) passes.
            AddPropertyValidation(() => AddAddline1, () =>
            {
                string status = string.Empty;
                if (!AddCancelled.GetValueOrDefault() && !IsFromPersonalDetailsLocal.GetValueOrDefault())
                {
                    if (string.IsNullOrWhiteSpace(AddAddline1))
                    {
                        status = "Address cannot be blank.";
                    }
                    else
                    {
                        if (AddAddline1.Trim().Length < 7)
                        {
                            status = "Address should be greater than 6 characters.";
                        }
                    }
                }
                return status;
            });
            // Country is checked only for presence, with no length rule.
            AddPropertyValidation(() => CntId, () =>
            {
                string status = string.Empty;
                if (!AddCancelled.GetValueOrDefault() && !IsFromPersonalDetailsLocal.GetValueOrDefault())
                {
                    if (string.IsNullOrWhiteSpace(CntId))
                    {
                        status = "Country cannot be blank.";
                    }
                }
                return status;
            });
            // For the personal-details set only the N first line is required, and it has no
            // minimum length.
            AddPropertyValidation(() => AddAddLine1N, () =>
            {
                string status = string.Empty;
                // Unlike the other rules, this one requires IsFromPersonalDetailsLocal to be true.
                if (!AddCancelled.GetValueOrDefault() && IsFromPersonalDetailsLocal.GetValueOrDefault())
                {
                    if (string.IsNullOrWhiteSpace(AddAddLine1N))
                    {
                        status = "Address cannot be blank.";
                    }
                }
                return status;
            });
        }

        /// <summary>
        /// Trims leading and trailing whitespace in place on the entity passed to save, across both
        /// address sets and the N phone, comment and post code fields; AddComments and AddPhoneNo
        /// are left as entered.
        /// </summary>
        private void TrimEntityValues(CrewAddressDetails entity)
        {
            // Each null or empty check keeps Trim from being called on null; an empty string stays
            // empty.
            if (!String.IsNullOrEmpty(entity.AddAddline1))
            {
                entity.AddAddline1 = entity.AddAddline1.Trim();
            }
            if (!String.IsNullOrEmpty(entity.AddAddLine2))
            {
                entity.AddAddLine2 = entity.AddAddLine2.Trim();
            }
            if (!String.IsNullOrEmpty(entity.AddAddLine3))
            {
                entity.AddAddLine3 = entity.AddAddLine3.Trim();
            }
            if (!String.IsNullOrEmpty(entity.AddTown))
            {
                entity.AddTown = entity.AddTown.Trim();
            }
            if (!String.IsNullOrEmpty(entity.AddRegion))
            {
                entity.AddRegion = entity.AddRegion.Trim();
            }
            if (!String.IsNullOrEmpty(entity.AddPostCode))
            {
                entity.AddPostCode = entity.AddPostCode.Trim();
            }
            if (!String.IsNullOrEmpty(entity.AddAddLine1N))
            {
                entity.AddAddLine1N = entity.AddAddLine1N.Trim();
            }
            if (!String.IsNullOrEmpty(entity.AddAddLine2N))
            {
                entity.AddAddLine2N = entity.AddAddLine2N.Trim();
            }
            if (!String.IsNullOrEmpty(entity.AddAddLine3N))
            {
                entity.AddAddLine3N = entity.AddAddLine3N.Trim();
            }
            if (!String.IsNullOrEmpty(entity.AddRegionN))
            {
                entity.AddRegionN = entity.AddRegionN.Trim();
            }
            if (!String.IsNullOrEmpty(entity.AddTownN))
            {
                entity.AddTownN = entity.AddTownN.Trim();
            }
            if (!String.IsNullOrEmpty(entity.AddCountry))
            {
                entity.AddCountry = entity.AddCountry.Trim();
            }
            if (!String.IsNullOrEmpty(entity.AddPhoneNoN))
            {
                entity.AddPhoneNoN = entity.AddPhoneNoN.Trim();
            }
            if (!String.IsNullOrEmpty(entity.AddCommentsN))
            {
                entity.AddCommentsN = entity.AddCommentsN.Trim();
            }
            if (!String.IsNullOrEmpty(entity.AddPostCodeN))
            {
                entity.AddPostCodeN = entity.AddPostCodeN.Trim();
            }
           
        }
        /// <summary>
        /// Builds the subdivision label as code, " - ", region name; for code "AB" and region
        /// "Alpha" the result is "AB - Alpha".
        /// </summary>
        void SetSubDivisionISOCode()
        {
            // The label is produced only for the plain address set; for personal-details records
            // it stays unset.
            if (!IsFromPersonalDetailsLocal.GetValueOrDefault())
            {
                if (CountrySubDivisionISOCode != null)
                {
                    // Both parts must be non-empty, otherwise SubDivisionISOCodeDescription keeps
                    // its previous value.
                    if (!string.IsNullOrEmpty(CountrySubDivisionISOCode.SdcCode) && !string.IsNullOrEmpty(CountrySubDivisionISOCode.SdcRegionName))
                    {
                        SubDivisionISOCodeDescription = CountrySubDivisionISOCode.SdcCode + " - " + CountrySubDivisionISOCode.SdcRegionName;
                    }
                }
            }

        }
        /// <summary>
        /// Joins the first line with the second and third lines using ", " and skips blank optional
        /// lines; "12 Main St", "" and "Flat 4" give "12 Main St, Flat 4".
        /// </summary>
        void SetFullAddress()
        {
            // Picks the N-suffixed lines for personal-details records and the plain lines
            // otherwise, the same split the validation rules use.
            if (IsFromPersonalDetailsLocal.GetValueOrDefault())
            {
                FullAddress = AddAddLine1N;
                // If the first line is null, C# concatenation treats it as empty, so a non-blank
                // second line "Flat 4" yields ", Flat 4".
                if (!string.IsNullOrWhiteSpace(AddAddLine2N))
                    FullAddress = FullAddress + ", " + AddAddLine2N;
                if (!string.IsNullOrWhiteSpace(AddAddLine3N))
                    FullAddress = FullAddress + ", " + AddAddLine3N;
            }
            else
            {
                // Plain address set; note the property here is AddAddline1 with a lower-case l,
                // while the N set uses AddAddLine1N.
                FullAddress = AddAddline1;
                if (!string.IsNullOrWhiteSpace(AddAddLine2))
                    FullAddress = FullAddress + ", " + AddAddLine2;
                if (!string.IsNullOrWhiteSpace(AddAddLine3))
                    FullAddress = FullAddress + ", " + AddAddLine3;
            }
        }
        #endregion
        #region Overriding Base Functions

        /// <summary>
        /// Persists the address. It trims the entity, makes sure it has one CrewAddresses link
        /// carrying the current primary flag and language, calls SaveCrewAddress, and on success
        /// broadcasts a Saved message and returns the entity. It returns null when entity is null
        /// or the service reports false.
        /// </summary>
        protected override async Task<UpdateResponse<CrewAddressDetails>> ExecuteSave(CrewAddressDetails entity, CancellationToken token)
        {
            bool isValidCrewAddress = true;
            if (isValidCrewAddress)
            {
                if (entity != null)
                {
                    // Trimming mutates the entity that is about to be sent, so the stored values
                    // carry no surrounding whitespace.
                    TrimEntityValues(entity);

                    // A null list is replaced with an empty one so the FirstOrDefault and Add
                    // calls below cannot hit null.
                    if (entity.CrewAddresses == null)
                    {
                        entity.CrewAddresses = new List<CrewAddresses>();
                    }
                    // With no link yet, a new one is built for CrewId, marked not cancelled, and
                    // kept in CrewAddressDetails as well as added to the entity.
                    if (entity.CrewAddresses.FirstOrDefault() == null)
                    {
                        CrewAddressDetails = new CrewAddresses();

                        CrewAddressDetails.CrwId = CrewId;
                        CrewAddressDetails.CadCancelled = false;
                        CrewAddressDetails.CadPrimaryAddress = IsPrimaryAddress;
                        // A null SelectedLanguage stores a null LanId rather than failing.
                        CrewAddressDetails.LanId = SelectedLanguage!=null? SelectedLanguage.Identifier:null;

                        entity.CrewAddresses.Add(CrewAddressDetails);
                    }
                    else
                    {
                        // An existing link keeps its own fields; only the primary flag and
                        // language are overwritten from the view model.
                        if (IsPrimaryAddress)
                        {
                            entity.CrewAddresses.FirstOrDefault().CadPrimaryAddress = true;
                        }
                        else
                        {
                            entity.CrewAddresses.FirstOrDefault().CadPrimaryAddress = false;
                        }
                        entity.CrewAddresses.FirstOrDefault().LanId = SelectedLanguage != null ? SelectedLanguage.Identifier : null;
                    }

                    // The service call receives the trimmed entity together with its CrewAddresses
                    // list and the caller's cancellation token.
                    bool result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewAddress(entity, token);

                    if (result)
                    {
                        // Listeners receive a new, empty CrewAddressDetails rather than the saved
                        // one, tagged with the parent navigation context's ID, or an empty string
                        // when there is no context or parent.
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new EntityChangedMessage<CrewAddressDetails>(new CrewAddressDetails(), ChangeTypes.Saved, NavigationContext != null && NavigationContext.ParentNavigationContext != null ? NavigationContext.ParentNavigationContext.ID : string.Empty));
                        // The returned Result is the same entity instance that was trimmed and
                        // sent.
                        return new UpdateResponse<CrewAddressDetails>() { Result = entity };
                    }
                }
            }
            // Null signals to the caller that nothing was saved.
            return null;
        }
        /// <summary>
        /// Deletes by soft cancellation. The address and its first link are marked cancelled and
        /// sent through SaveCrewAddress, and on success a Deleted message is broadcast and the
        /// entity is returned, otherwise null.
        /// </summary>
        protected override async Task<UpdateResponse<CrewAddressDetails>> ExecuteDelete(CrewAddressDetails entity, CancellationToken token)
        {
            // Setting AddCancelled also disables every validation rule, which all check it first.
            entity.AddCancelled = true;
            // The first link is additionally cancelled and loses its primary flag, so a deleted
            // address no longer counts as primary.
            if (entity.CrewAddresses.Any())
            {
                entity.CrewAddresses[0].CadCancelled = true;
                entity.CrewAddresses[0].CadPrimaryAddress = false;
            }
            // Deletion reuses the save endpoint; the cancelled flags carry the delete.
            bool result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewAddress(entity, token);
            if (result)
            {
                // This message uses the current navigation context's ID, whereas ExecuteSave uses
                // the parent context's ID.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new EntityChangedMessage<CrewAddressDetails>(new CrewAddressDetails(), ChangeTypes.Deleted, NavigationContext != null ? NavigationContext.ID : string.Empty));
                return new UpdateResponse<CrewAddressDetails>() { Result = entity };
            }
            // Null means the service did not confirm the change.
            return null;
        }
        #endregion
        #region Properties

        #region Public Scalar Properties

        /// <summary>
        /// Chooses between the N-suffixed and plain address sets for validation, FullAddress and
        /// the subdivision label. Like every entity-backed property below, reads return null when
        /// Entity is null, and writes are ignored then.
        /// </summary>
        public bool? IsFromPersonalDetailsLocal
        {
            get { return Entity == null ? default(bool?) : Entity.IsFromPersonalDetailsLocal; }
            set
            {
                if (Entity != null)
                {
                    // Dirty tracking runs only when the value actually changes; the property
                    // change is still raised on every assignment so bindings and validation
                    // refresh.
                    if (!Equals(Entity.IsFromPersonalDetailsLocal, value))
                    {
                        Entity.IsFromPersonalDetailsLocal = value;
                       // Marks the wrapper as changed; whether this counts as dirty is decided by
                       // the base class and the isStartMarkingDirty argument.
                       AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFromPersonalDetailsLocal);
                }
            }
        }
        /// <summary>
        /// First line of the plain address set, which has validation rules for presence and a
        /// 7-character minimum.
        /// </summary>
        public string AddAddline1
        {
            get { return Entity != null ? Entity.AddAddline1 : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddAddline1, value))
                    {
                        Entity.AddAddline1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddAddline1);
                }
            }
        }
        /// <summary>
        /// First line of the personal-details set; it is required only when
        /// IsFromPersonalDetailsLocal is true.
        /// </summary>
        public string AddAddLine1N
        {
            get { return Entity != null ? Entity.AddAddLine1N : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddAddLine1N, value))
                    {
                        Entity.AddAddLine1N = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddAddLine1N);
                }
            }
        }

        public string AddAddLine2
        {
            get { return Entity != null ? Entity.AddAddLine2 : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddAddLine2, value))
                    {
                        Entity.AddAddLine2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddAddLine2);
                }
            }
        }
        public string AddAddLine2N
        {
            get { return Entity != null ? Entity.AddAddLine2N : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddAddLine2N, value))
                    {
                        Entity.AddAddLine2N = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddAddLine2N);
                }
            }
        }

        public string AddAddLine3
        {
            get { return Entity != null ? Entity.AddAddLine3 : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddAddLine3, value))
                    {
                        Entity.AddAddLine3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddAddLine3);
                }
            }
        }
        public string AddAddLine3N
        {
            get { return Entity != null ? Entity.AddAddLine3N : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddAddLine3N, value))
                    {
                        Entity.AddAddLine3N = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddAddLine3N);
                }
            }
        }

        /// <summary>
        /// Cancellation flag; when true all validation rules return no error, and ExecuteDelete
        /// sets it on the entity directly.
        /// </summary>
        public bool? AddCancelled
        {
            get { return Entity == null ? default(bool?) : Entity.AddCancelled; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddCancelled, value))
                    {
                        Entity.AddCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddCancelled);
                }
            }
        }
        public string AddComments
        {
            get { return Entity != null ? Entity.AddComments : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddComments, value))
                    {
                        Entity.AddComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddComments);
                }
            }
        }
        public string AddCommentsN
        {
            get { return Entity != null ? Entity.AddCommentsN : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddCommentsN, value))
                    {
                        Entity.AddCommentsN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddCommentsN);
                }
            }
        }

        public string AddCountry
        {
            get { return Entity != null ? Entity.AddCountry : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddCountry, value))
                    {
                        Entity.AddCountry = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddCountry);
                }
            }
        }
        /// <summary>
        /// Identifier of the address record, passed through to the entity like the other scalar
        /// fields.
        /// </summary>
        public string AddId
        {
            get { return Entity != null ? Entity.AddId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddId, value))
                    {
                        Entity.AddId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddId);
                }
            }
        }

        public string AddPhoneNo
        {
            get { return Entity != null ? Entity.AddPhoneNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddPhoneNo, value))
                    {
                        Entity.AddPhoneNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddPhoneNo);
                }
            }
        }
        public string AddPhoneNoN
        {
            get { return Entity != null ? Entity.AddPhoneNoN : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddPhoneNoN, value))
                    {
                        Entity.AddPhoneNoN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddPhoneNoN);
                }
            }
        }

        public string AddPostCode
        {
            get { return Entity != null ? Entity.AddPostCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddPostCode, value))
                    {
                        Entity.AddPostCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddPostCode);
                }
            }
        }
        public string AddPostCodeN
        {
            get { return Entity != null ? Entity.AddPostCodeN : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddPostCodeN, value))
                    {
                        Entity.AddPostCodeN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddPostCodeN);
                }
            }
        }

        public string AddRegion
        {
            get { return Entity != null ? Entity.AddRegion : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddRegion, value))
                    {
                        Entity.AddRegion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddRegion);
                }
            }
        }
        /// <summary>
        /// Subdivision identifier stored on the entity; the label shown to the user comes from
        /// CountrySubDivisionISOCode instead.
        /// </summary>
        public string SdcId
        {
            get { return Entity != null ? Entity.SdcId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SdcId, value))
                    {
                        Entity.SdcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SdcId);
                }
            }
        }
        public string AddRegionN
        {
            get { return Entity != null ? Entity.AddRegionN : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddRegionN, value))
                    {
                        Entity.AddRegionN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddRegionN);
                }
            }
        }
        public string AddTown
        {
            get { return Entity != null ? Entity.AddTown : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddTown, value))
                    {
                        Entity.AddTown = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddTown);
                }
            }
        }
        public string AddTownN
        {
            get { return Entity != null ? Entity.AddTownN : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddTownN, value))
                    {
                        Entity.AddTownN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddTownN);
                }
            }
        }
        /// <summary>
        /// Audit fields are exposed with the same pattern, so assigning them also goes through
        /// dirty tracking.
        /// </summary>
        public string AddUpdatedBy
        {
            get { return Entity != null ? Entity.AddUpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddUpdatedBy, value))
                    {
                        Entity.AddUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddUpdatedBy);
                }
            }
        }
        public DateTime? AddUpdatedOn
        {
            get { return Entity == null ? default(DateTime?) : Entity.AddUpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddUpdatedOn, value))
                    {
                        Entity.AddUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AddUpdatedOn);
                }
            }
        }
        /// <summary>
        /// Country identifier; it must be non-blank for plain-set addresses that are not cancelled.
        /// </summary>
        public string CntId
        {
            get { return Entity != null ? Entity.CntId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CntId, value))
                    {
                        Entity.CntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CntId);
                }
            }
        }
        #endregion



        #region Public Complex Properties

        /// <summary>
        /// Country object stored on the entity; changing it does not update CntId.
        /// </summary>
        public CountryDetails Country
        {
            get { return Entity != null ? Entity.Country : null; }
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

        /// <summary>
        /// Subdivision details whose code and region name feed SubDivisionISOCodeDescription, but
        /// only at construction time.
        /// </summary>
        public CountrySubDivisionISOCodeDetails CountrySubDivisionISOCode
        {
            get { return Entity != null ? Entity.CountrySubDivisionISOCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountrySubDivisionISOCode, value))
                    {
                        Entity.CountrySubDivisionISOCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountrySubDivisionISOCode);
                }
            }
        }
        #endregion

        /// <summary>
        /// View-model-only properties follow: they are not stored on Entity and never call
        /// AddConditionalIsDirty, so changing them alone does not mark the wrapper dirty.
        /// </summary>
        public bool IsPrimaryAddress
        {
            get
            {
                return _isPrimaryAddress;
            }
            set
            {
                _isPrimaryAddress = value;
                RaisePropertyChanged(() => IsPrimaryAddress);
            }
        }

        /// <summary>
        /// Display text filled by SetSubDivisionISOCode.
        /// </summary>
        public string SubDivisionISOCodeDescription
        {
            get
            {
                return _subDivisionISOCodeDescription;
            }
            set
            {
                _subDivisionISOCodeDescription = value;
                RaisePropertyChanged(() => SubDivisionISOCodeDescription);
            }
        }

        /// <summary>
        /// Display text filled by SetFullAddress; assigning it directly is not written back to the
        /// address lines.
        /// </summary>
        public string FullAddress
        {
            get
            {
                return _fullAddress;
            }
            set
            {
                _fullAddress = value;
                RaisePropertyChanged(() => FullAddress);
            }
        }

        /// <summary>
        /// Must be set before saving a new address, because ExecuteSave copies it into the new
        /// link's CrwId.
        /// </summary>
        public string CrewId
        {
            get
            {
                return _crewId;
            }
            set
            {
                _crewId = value;
                RaisePropertyChanged(() => CrewId);
            }
        }

        /// <summary>
        /// Supplies LanId for the first CrewAddresses entry on save; null leaves LanId null.
        /// </summary>
        public Lookup SelectedLanguage
        {
            get
            {
                return _selectedLanguage;
            }
            set
            {
                _selectedLanguage = value;
                RaisePropertyChanged(() => SelectedLanguage);
            }
        }

        /// <summary>
        /// After a save that created a link, this holds that new CrewAddresses object; otherwise it
        /// keeps whatever was last assigned.
        /// </summary>
        public CrewAddresses CrewAddressDetails
        {
            get
            {
                return _crewAddressDetails;
            }
            set
            {
                _crewAddressDetails = value;
                RaisePropertyChanged(() => CrewAddressDetails);
            }
        }

        #endregion
    }
}
