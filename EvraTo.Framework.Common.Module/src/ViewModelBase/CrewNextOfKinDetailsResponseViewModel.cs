/*
 * Wraps a crew member's next-of-kin record so a view can bind to it, edit it, validate it, and
 * save or soft-delete it. Most public properties read and write through to the wrapped entity.
 * They mark the wrapper dirty only when a value changes and raise a change notice on every set. A
 * few display values live only in fields here. The validation rules all stop reporting once the
 * record is cancelled. Saving trims text, normalises contact primary flags and stamps the crew id
 * before calling the crewing data service. Deleting sets the cancelled flag and goes through the
 * same save call.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Reflection;
using EvraTo.DataServices.Shared.Definitions;
using System.Linq.Expressions;
using System.Threading;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.ViewModel;
using System.Runtime.CompilerServices;
using EvraTo.DataServices.Shared.Contracts;
using System.Text.RegularExpressions;
using EvraTo.Framework.Common.Module.ViewModel;




namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewNextOfKinDetailsResponseViewModel: BaseEntityWrapper<CrewNextOfKinDetailsResponse>
    {
        #region View Model Properties
        /// <summary>
        /// Crew member id that ExecuteSave copies into the entity's CrwIdRelated; it is held here,
        /// not on the entity, so setting it neither touches the entity nor marks the wrapper dirty.
        /// </summary>
        string _crewId;
        string _fullAddress;
        string _primaryContact;        
        bool _isCompensationEnabled;       

         CrewAddressDetailsViewModel _addressMaster;

        /// <summary>
        /// Display-only address text built by SetFullAddress; kept in a field, so changing it
        /// leaves the entity and dirty state alone.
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
        /// Display-only phone text, masked except for its last four characters, built by
        /// SetPrimaryContact.
        /// </summary>
        public string PrimaryContact
        {
            get
            {
                return _primaryContact;
            }
            set
            {
                _primaryContact = value;
                RaisePropertyChanged(() => PrimaryContact);
            }
        }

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
        /// Switches compensation input on or off; OnNokBeneficiaryChanged sets it true only when
        /// NokBeneficiary is true, and false for false or null.
        /// </summary>
        public bool IsCompensationEnabled
        {
            get
            {
                return _isCompensationEnabled;
            }
            set
            {
                _isCompensationEnabled = value;
                RaisePropertyChanged(() => IsCompensationEnabled);
            }
        }

        #endregion View Model Properties

        #region CTOR
        /// <summary>
        /// Wraps an existing entity; it differs from the other constructor in passing false as the
        /// third base argument and in not calling OnInitialised.
        /// </summary>
        public CrewNextOfKinDetailsResponseViewModel(CrewNextOfKinDetailsResponse entity, INavigationContext context,bool isStartMarkingDirty, bool isContractTab)
           : base(entity, context, false, isStartMarkingDirty, true)
        {
           
            // Display strings are built here only for the contract tab; otherwise the constructor
            // leaves FullAddress and PrimaryContact null. Neither helper depends on the other's
            // result.
            if (isContractTab)
            {
                SetPrimaryContact();
                SetFullAddress();
            }
        }

        #region validations

        /// <summary>
        /// Registers one rule per field; each rule returns an empty string when the value is valid
        /// and a message otherwise, and every rule returns empty while NokCancelled is true, so a
        /// cancelled record passes all of them.
        /// </summary>
        private void CreateValidationRules()
        {


            AddPropertyValidation<string>(() => NokName, () =>
            {
                string strValidationMessage = String.Empty;
          
                if (!NokCancelled)
                {
                    if (string.IsNullOrWhiteSpace(NokName))
                    {
                        strValidationMessage = "First Name should contain atleast one character.";
                    }
                    else if (!Regex.Match(NokName, @"^[\p{L}a-zA-Z()'-.\s]+$").Success)
                    {
                        // Reached when the name is not blank but fails the pattern. The pattern
                        // allows letters and whitespace. Inside the class, '-. is a range, so it
                        // also allows every character from apostrophe to period: ' ( ) * + , - and
                        // the period itself. Example: "O'Neil-Smith" passes, "Ann2" gets this
                        // message.
                        strValidationMessage = "Enter valid First Name.";
                    }
                    else if (NokName.Trim().Length > 64)
                    {
                        // Length is measured after trimming, so surrounding spaces don't count. A
                        // 64-letter name padded with spaces passes; a 65-letter one gets this
                        // message. This check runs last, so an over-long name that also contains a
                        // digit reports the pattern message instead.
                        strValidationMessage = "First Name cannot be greater than 64 characters.";
                    }
                }
                return strValidationMessage;
            });

            AddPropertyValidation<string>(() => NokSurname, () =>
            {
                string strValidationMessage = String.Empty;
               
                if (!NokCancelled)
                {
                    if (string.IsNullOrWhiteSpace(NokSurname))
                    {
                        // Same order as the first-name rule: blank first, then the pattern, then a
                        // trimmed length of at most 64.
                        strValidationMessage = "Last Name should contain atleast one character.";
                    }
                    else if (!Regex.Match(NokSurname, @"^[\p{L}a-zA-Z()'-.\s]+$").Success)
                    {
                        strValidationMessage = "Enter valid Last Name.";
                    }
                    else if (NokSurname.Trim().Length > 64)
                    {
                        strValidationMessage = "Last Name cannot be greater than 64 characters.";
                    }

                }
                return strValidationMessage;
            });

            AddPropertyValidation<string>(() => NokMiddlenames, () =>
            {
                string strValidationMessage = String.Empty;              

                if (!NokCancelled)
                {
                    // Middle names are optional: null or whitespace is accepted, and non-blank
                    // text is checked only against the name pattern, with no length limit.
                    if (!string.IsNullOrWhiteSpace(NokMiddlenames))
                    {
                        if (!Regex.Match(NokMiddlenames, @"^[\p{L}a-zA-Z()'-.\s]+$").Success)
                        {
                            strValidationMessage = "Enter valid Middle Name.";
                        }
                    }
                }
                return strValidationMessage;
            });

            AddPropertyValidation<string>(() => RelId, () =>
            {
                string strValidationMessage = String.Empty;

                if (!NokCancelled)
                {
                    // Relationship, gender and nationality only have to be non-blank; their
                    // content is not checked.
                    if (string.IsNullOrWhiteSpace(RelId))
                    {
                        strValidationMessage = "Relationship cannot be blank.";
                    }                    
                }
                return strValidationMessage;
            });

            AddPropertyValidation<string>(() => NokGender, () =>
            {
                string strValidationMessage = String.Empty;

                if (!NokCancelled)
                {
                    if (string.IsNullOrWhiteSpace(NokGender))
                    {
                        strValidationMessage = "Gender cannot be blank.";
                    }
                }
                return strValidationMessage;
            });

            AddPropertyValidation<DateTime?>(() => NokDob, () =>
            {
                string strValidationMessage = String.Empty;

                if (!NokCancelled)
                {
                    // Only presence is checked; any date passes, including a future one.
                    if (!NokDob.HasValue)
                    {
                        strValidationMessage = "Date of Birth cannot be blank.";
                    }

                }
                return strValidationMessage;
            });

            AddPropertyValidation<string>(() => NatId, () =>
            {
                string strValidationMessage = String.Empty;

                if (!NokCancelled)
                {
                    if (string.IsNullOrWhiteSpace(NatId))
                    {
                        strValidationMessage = "Nationality cannot be blank.";
                    }
                }
                return strValidationMessage;
            });

        }

        #endregion

        /// <summary>
        /// Trims, in place, the three name fields, the address lines, post code and town, and each
        /// contact's note and value. Null or whitespace-only values are skipped, so a field holding
        /// only spaces keeps them rather than becoming empty. A null entity, address or contact
        /// list is passed over.
        /// </summary>
        private void TrimEntityValues(CrewNextOfKinDetailsResponse entity)
        {
            if (entity != null)
            {
                if (!string.IsNullOrWhiteSpace(entity.NokSurname))
                {
                    entity.NokSurname = entity.NokSurname.Trim();
                }

                if (!string.IsNullOrWhiteSpace(entity.NokName))
                {
                    entity.NokName = entity.NokName.Trim();
                }

                if (!string.IsNullOrWhiteSpace(entity.NokMiddlenames))
                {
                    entity.NokMiddlenames = entity.NokMiddlenames.Trim();

                }

                if (entity.AddressMaster != null)
                {
                    if (!string.IsNullOrWhiteSpace(entity.AddressMaster.AddAddline1))
                    {
                        entity.AddressMaster.AddAddline1 = entity.AddressMaster.AddAddline1.Trim();
                    }

                    if (!string.IsNullOrWhiteSpace(entity.AddressMaster.AddAddLine2))
                    {
                        entity.AddressMaster.AddAddLine2 = entity.AddressMaster.AddAddLine2.Trim();
                    }

                    if (!string.IsNullOrWhiteSpace(entity.AddressMaster.AddAddLine3))
                    {
                        entity.AddressMaster.AddAddLine3 = entity.AddressMaster.AddAddLine3.Trim();
                    }

                    if (!string.IsNullOrWhiteSpace(entity.AddressMaster.AddPostCode))
                    {
                        entity.AddressMaster.AddPostCode = entity.AddressMaster.AddPostCode.Trim();
                    }

                    if (!string.IsNullOrWhiteSpace(entity.AddressMaster.AddTown))
                    {
                        entity.AddressMaster.AddTown = entity.AddressMaster.AddTown.Trim();
                    }
                }

                if (entity.CrewContactDetails != null && entity.CrewContactDetails.Any())
                {
                    foreach (NextOfKinContactDetails item in entity.CrewContactDetails)
                    {
                        if (!string.IsNullOrWhiteSpace(item.CcnNote))
                        {
                            item.CcnNote = item.CcnNote.Trim();
                        }

                        if (!string.IsNullOrWhiteSpace(item.CcnValue))
                        {
                            item.CcnValue = item.CcnValue.Trim();
                        }

                        
                    }
                }
            }

        }

        private void SetFullAddress()
        {
            if (AddressMaster !=null)
            {              

                FullAddress = AddressMaster.AddAddline1;
                if (!string.IsNullOrWhiteSpace(AddressMaster.AddAddLine2))
                {
                    FullAddress = FullAddress + ", " + AddressMaster.AddAddLine2;
                }

                if (!string.IsNullOrWhiteSpace(AddressMaster.AddAddLine3))
                {
                    FullAddress = FullAddress + ", " + AddressMaster.AddAddLine3;
                }
            }
        }

        /// <summary>
        /// Loops over every contact and overwrites PrimaryContact each time, so the last contact in
        /// the list decides the text, whatever its primary flag. Each item's Country must be
        /// non-null, because its CntTelexPrefix is read without a check.
        /// </summary>
        private void SetPrimaryContact()
        {
            if (Entity.CrewContactDetails != null && Entity.CrewContactDetails.Any())
            {
                foreach (NextOfKinContactDetails item in Entity.CrewContactDetails)
                {
                    var contactValue = item.CcnValue;
                    // Blank values and values of four characters or fewer are shown unmasked.
                    // Example: "0123456789" has length 10 and ends in "6789", so six X's go in
                    // front, giving "XXXXXX6789"; with prefix 44 the text becomes " (+44)
                    // XXXXXX6789".
                    if (!string.IsNullOrWhiteSpace(item.CcnValue) && item.CcnValue.Length > 4)
                    {
                        var temp = item.CcnValue.Substring(item.CcnValue.Length - 4, 4);
                        // The masked text is only shown; item.CcnValue on the entity keeps the
                        // real number, which a save sends.
                        contactValue = new String('X', item.CcnValue.Length - temp.Length) + temp;
                    }

                    PrimaryContact = " (+" + item.Country.CntTelexPrefix + ") " + contactValue;
                }
            }
        }
        #endregion


        #region save methods

        /// <summary>
        /// Returns null both for a null entity and when the data service reports false, so the
        /// result alone does not tell the two apart; on success the response wraps the same entity
        /// instance that was sent.
        /// </summary>
        protected override async Task<UpdateResponse<CrewNextOfKinDetailsResponse>> ExecuteSave(CrewNextOfKinDetailsResponse entity, CancellationToken token)
        {
            if (entity != null)
            {
                // Trimming changes the entity itself before it is sent, so the trimmed values also
                // remain on the wrapped object after the save.
                TrimEntityValues(entity);

                if (entity.CrewContactDetails != null)
                {
                    // Every contact whose CcnPrimary is not true is set to false (if the flag is
                    // nullable, null is sent as false); contacts flagged true are left as they
                    // are.
                    entity.CrewContactDetails.Where(n => n.CcnPrimary != true).ToList().ForEach(X => X.CcnPrimary = false);
                }

                 
                // Written on the entity directly rather than through the CrwIdRelated property, so
                // this step raises no change notice and adds no dirty mark.
                entity.CrwIdRelated = this.CrewId;


                bool result = await VMService.DataService.CrewingDataserviceAPI.SaveForCrewNextOfKin(entity, token);
                if (result)
                {
                    return new UpdateResponse<CrewNextOfKinDetailsResponse>()
                    {
                        Result = entity
                    };

                }
                else
                {
                    return null;
                }

            }
            return null;
        }

        /// <summary>
        /// Soft delete: the record is saved again with NokCancelled set, through the same service
        /// call as a save, rather than removed. The flag is set on the entity directly and stays
        /// set when the call returns false, in which case null is returned.
        /// </summary>
        protected override async Task<UpdateResponse<CrewNextOfKinDetailsResponse>> ExecuteDelete(CrewNextOfKinDetailsResponse entity, CancellationToken token)
        {

            entity.NokCancelled = true;
            bool result = await VMService.DataService.CrewingDataserviceAPI.SaveForCrewNextOfKin(entity, token);
            if (result)
            {
                return new UpdateResponse<CrewNextOfKinDetailsResponse>()
                {
                    Result = entity
                };

            }
            else
            {
                return null;
            }

        }
        #endregion

        /// <summary>
        /// Cleans up the address object first. It is then cleared through the AddressMaster
        /// property, which writes null to the entity's AddressMaster and raises a change notice.
        /// Only after that does the base cleanup run.
        /// </summary>
        public override void Cleanup()
        {
            if (AddressMaster != null)
                {
                    AddressMaster.Cleanup();
                    AddressMaster = null;
                }
           
            base.Cleanup();
        }

        /// <summary>
        /// Pattern for the entity-backed properties below: the getter returns the type's default
        /// when there is no entity; the setter does nothing without an entity, calls
        /// AddConditionalIsDirty only when Object.Equals finds the value different, and raises the
        /// change notice even when the value is unchanged.
        /// </summary>
        public string AddId
        {
            get { return Entity == null ? default(string) : Entity.AddId; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.AddId , value) )
                    {
                        Entity.AddId = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => AddId);
                }
            }
        }

        public string CrrSupernCrwid
        {
            get { return Entity == null ? default(string) : Entity.CrrSupernCrwid; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.CrrSupernCrwid , value) )
                    {
                        Entity.CrrSupernCrwid = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => CrrSupernCrwid);
                }
            }
        }

        /// <summary>
        /// ExecuteSave overwrites this with CrewId, so a value set here is replaced on the next
        /// save.
        /// </summary>
        public string CrwIdRelated
        {
            get { return Entity == null ? default(string) : Entity.CrwIdRelated; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.CrwIdRelated , value) )
                    {
                        Entity.CrwIdRelated = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => CrwIdRelated);
                }
            }
        }

        /// <summary>
        /// Read by the nationality rule; setting it to blank makes that rule report an error unless
        /// the record is cancelled.
        /// </summary>
        public string NatId
        {
            get { return Entity == null ? default(string) : Entity.NatId; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NatId , value) )
                    {
                        Entity.NatId = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NatId);
                }
            }
        }

        /// <summary>
        /// Only a real change runs OnNokBeneficiaryChanged, after the dirty mark; setting the same
        /// value again just raises the notice, so IsCompensationEnabled is not recomputed.
        /// </summary>
        public bool? NokBeneficiary
        {
            get { return Entity == null ? default(bool?) : Entity.NokBeneficiary; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NokBeneficiary , value) )
                    {
                        Entity.NokBeneficiary = (value);
                        AddConditionalIsDirty();

                        OnNokBeneficiaryChanged();
                    }
                   
                    RaisePropertyChanged(() => NokBeneficiary);
                }
            }
        }

        /// <summary>
        /// While true, every validation rule returns an empty message; ExecuteDelete sets the
        /// underlying entity flag directly, bypassing this setter.
        /// </summary>
        public bool NokCancelled
        {
            get { return Entity == null ? default(bool) : Entity.NokCancelled; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NokCancelled , value) )
                    {
                        Entity.NokCancelled = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NokCancelled);
                }
            }
        }

        public string NokCityBirth
        {
            get { return Entity == null ? default(string) : Entity.NokCityBirth; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NokCityBirth , value) )
                    {
                        Entity.NokCityBirth = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NokCityBirth);
                }
            }
        }

        public string NokComment
        {
            get { return Entity == null ? default(string) : Entity.NokComment; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NokComment , value) )
                    {
                        Entity.NokComment = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NokComment);
                }
            }
        }

        /// <summary>
        /// Cleared to null by OnNokBeneficiaryChanged when the beneficiary flag changes to false or
        /// null; setting null when it is already null is not a change, so no dirty mark is added
        /// then.
        /// </summary>
        public decimal? NokCompensationPercent
        {
            get { return Entity == null ? default(decimal?) : Entity.NokCompensationPercent; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NokCompensationPercent , value) )
                    {
                        Entity.NokCompensationPercent = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NokCompensationPercent);
                }
            }
        }

        public bool? NokDependant
        {
            get { return Entity == null ? default(bool?) : Entity.NokDependant; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NokDependant , value) )
                    {
                        Entity.NokDependant = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NokDependant);
                }
            }
        }

        /// <summary>
        /// Object.Equals compares the boxed values, so assigning the same date and time again is
        /// not treated as a change.
        /// </summary>
        public DateTime? NokDob
        {
            get { return Entity == null ? default(DateTime?) : Entity.NokDob; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NokDob , value) )
                    {
                        Entity.NokDob = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NokDob);
                }
            }
        }

        public string NokGender
        {
            get { return Entity == null ? default(string) : Entity.NokGender; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NokGender , value) )
                    {
                        Entity.NokGender = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NokGender);
                }
            }
        }

        public string NokId
        {
            get { return Entity == null ? default(string) : Entity.NokId; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NokId , value) )
                    {
                        Entity.NokId = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NokId);
                }
            }
        }

        public string NokMiddlenames
        {
            get { return Entity == null ? default(string) : Entity.NokMiddlenames; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NokMiddlenames , value) )
                    {
                        Entity.NokMiddlenames = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NokMiddlenames);
                }
            }
        }

        public string NokName
        {
            get { return Entity == null ? default(string) : Entity.NokName; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NokName , value) )
                    {
                        Entity.NokName = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NokName);
                }
            }
        }

        public string NokPhoneCode
        {
            get { return Entity == null ? default(string) : Entity.NokPhoneCode; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NokPhoneCode , value) )
                    {
                        Entity.NokPhoneCode = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NokPhoneCode);
                }
            }
        }

        public bool NokPrimary
        {
            get { return Entity == null ? default(bool) : Entity.NokPrimary; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NokPrimary , value) )
                    {
                        Entity.NokPrimary = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NokPrimary);
                }
            }
        }

        public string NokSurname
        {
            get { return Entity == null ? default(string) : Entity.NokSurname; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NokSurname , value) )
                    {
                        Entity.NokSurname = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NokSurname);
                }
            }
        }

        public string RelId
        {
            get { return Entity == null ? default(string) : Entity.RelId; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.RelId , value) )
                    {
                        Entity.RelId = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => RelId);
                }
            }
        }

        /// <summary>
        /// Object.Equals falls back to the type's own Equals once both sides are non-null; unless
        /// CrewRelationTypeDetails overrides it, a different instance with the same content counts
        /// as a change. This setter does not update RelId, which the relationship rule checks.
        /// </summary>
        public CrewRelationTypeDetails CrewRelationshipType
        {
            get { return Entity == null ? default(CrewRelationTypeDetails) : Entity.CrewRelationshipType; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.CrewRelationshipType , value) )
                    {
                        Entity.CrewRelationshipType = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => CrewRelationshipType);
                }
            }
        }

        /// <summary>
        /// Goes through the same AddConditionalIsDirty call as the edited fields, so a new
        /// attachment count is handled like any other change.
        /// </summary>
        public int NoOfAttachments
        {
            get { return Entity == null ? default(int ) : Entity.NoOfAttachments; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NoOfAttachments , value) )
                    {
                        Entity.NoOfAttachments = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NoOfAttachments);
                }
            }
        }

        public bool? NokEnglishSpeaker
        {
            get { return Entity == null ? default(bool?) : Entity.NokEnglishSpeaker; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NokEnglishSpeaker , value) )
                    {
                        Entity.NokEnglishSpeaker = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NokEnglishSpeaker);
                }
            }
        }

        public bool? NokPreferredContact
        {
            get { return Entity == null ? default(bool?) : Entity.NokPreferredContact; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NokPreferredContact , value) )
                    {
                        Entity.NokPreferredContact = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NokPreferredContact);
                }
            }
        }

        public string NokSourceAppId
        {
            get { return Entity == null ? default(string) : Entity.NokSourceAppId; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals( Entity.NokSourceAppId , value) )
                    {
                        Entity.NokSourceAppId = (value);
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => NokSourceAppId);
                }
            }
        }

        /// <summary>
        /// Wraps a fresh, empty entity; the third base argument is true here where the other
        /// constructor passes false, and OnInitialised runs only on this path, after the base
        /// constructor.
        /// </summary>
        public CrewNextOfKinDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
           : base(new CrewNextOfKinDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Called only from the NokBeneficiary setter after a change. True enables compensation;
        /// false or null disables it and clears the percent through its property, so the entity
        /// value becomes null too. Example: a change from true to null gives IsCompensationEnabled
        /// false and NokCompensationPercent null.
        /// </summary>
        private void OnNokBeneficiaryChanged()
        {
            if (NokBeneficiary.HasValue && NokBeneficiary.Value)
            {
                IsCompensationEnabled = true;
            }
            else
            {
                IsCompensationEnabled = false;
                NokCompensationPercent = null;
            }
        }


        /// <summary>
        /// Address held on the entity; SetFullAddress reads it, TrimEntityValues trims its lines
        /// during a save, and Cleanup calls its Cleanup and then sets it to null through this
        /// setter.
        /// </summary>
        public AddressMaster AddressMaster
        {
            get { return Entity != null ? Entity.AddressMaster : default(AddressMaster); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AddressMaster, value))
                    {
                        Entity.AddressMaster = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AddressMaster);
                }
            }
        }
    }
}
