/*
 * Wraps one crew personal details record for an editing screen and saves it through the crewing
 * data service. Almost every public property reads straight from the wrapped entity and writes
 * back to it. A write calls AddConditionalIsDirty only when the value really changes, and it
 * raises a change notice either way, while the Set methods write a few fields without that dirty
 * call. CreateValidationRules attaches rules that read the current property values, so each
 * message reflects what the entity holds when the rule runs. ExecuteSave keeps the service reply
 * in a field that GetSuccessCreateMessage later reads, so the success message needs a save to have
 * run first, and Cleanup clears that reply along with the selected rank item.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewPersonalDetailsEntityResponseViewModel : BaseEntityWrapper<CrewPersonalDetailsEntityResponse>
    {
        /// <summary>
        /// ExecuteSave writes this field, GetSuccessCreateMessage reads it and Cleanup clears it. A
        /// save call with a null entity does not assign it, so the field can still hold the reply
        /// from an earlier save.
        /// </summary>
        private UpdateResponse<CrewDetailResponse> _saveForCrewDetailResponse;
        /// <summary>
        /// Built once per instance with IgnoreCase, so upper-case letters in the address are
        /// accepted. The local part is either a quoted string or a dot-separated run of characters
        /// that must start and end with a letter or digit and may not hold two dots in a row. The
        /// domain is either an IPv4-style literal in square brackets or dotted labels ending in a
        /// label of 2 to 24 characters.
        /// </summary>
        private readonly Regex _emailRegex =
                new Regex(
                    "^(?(\")(\".+?(?<!\\\\)\"@)|(([0-9a-z]((\\.(?!\\.))|[-!#\\$%&'\\*\\+/=\\?\\^`\\{\\}\\|~\\w])*)(?<=[0-9a-z])@))(?(\\[)(\\[(\\d{1,3}\\.){3}\\d{1,3}\\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\\.)+[a-z0-9][\\-a-z0-9]{0,22}[a-z0-9]))$",
                    RegexOptions.IgnoreCase);
        /// <summary>
        /// Backing field for SelectedRankItem. Cleanup calls Cleanup on the item held here.
        /// Replacing the item through the setter does not release the item it replaces.
        /// </summary>
        private BaseScrollItem<SearchCrewRankResponse> _selectedRankItem;

        /// <summary>
        /// Wraps a record that already exists. Passing true for isStartMarkingDirty lets edits mark
        /// the record dirty from the start. OnInitialised runs once the base class holds the
        /// entity.
        /// </summary>
        public CrewPersonalDetailsEntityResponseViewModel(CrewPersonalDetailsEntityResponse entity, INavigationContext
                context, bool isStartMarkingDirty)
                : base(entity, context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts a new, empty record. Its CrwId is null until the first save succeeds.
        /// </summary>
        public CrewPersonalDetailsEntityResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
                : base(new CrewPersonalDetailsEntityResponse(), context,
                    true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// The parameterless form has no entity and no context and does not run OnInitialised.
        /// Getters then return null or default values, and setters do nothing.
        /// </summary>
        public CrewPersonalDetailsEntityResponseViewModel()
                : base()
        {
        }



        /// <summary>
        /// Writes straight to the entity and raises the change notice without marking the record
        /// dirty, so the view can set the value without it counting as an edit. Does nothing while
        /// there is no entity.
        /// </summary>
        public void SetCrewEmploymentEntity(string crewEmploymentId)
        {
            if (Entity != null)
            {
                Entity.CrwEmploymentEntity = crewEmploymentId;
                // The lambda names this view model's CrwEmploymentEntity property, not the entity
                // field, so listeners bound to the wrapper are told of the new value.
                RaisePropertyChanged(() => CrwEmploymentEntity);
            }
        }

        /// <summary>
        /// Same as SetCrewEmploymentEntity: the value is written without a dirty mark, and nothing
        /// happens while there is no entity.
        /// </summary>
        public void SetCrwCrewManagementOff(string crwCrewManagementOff)
        {
            if (Entity != null)
            {
                Entity.CrwCrewManagementOff = crwCrewManagementOff;
                // Only the CrwCrewManagementOff notice is raised. The crewing office rule reads
                // that same property, so its message follows the new value the next time it is
                // evaluated.
                RaisePropertyChanged(() => CrwCrewManagementOff);
            }
        }

        /// <summary>
        /// Same as SetCrewEmploymentEntity: the value is written without a dirty mark, and nothing
        /// happens while there is no entity.
        /// </summary>
        public void SetCrwOwnerPool(string crwOwnerPool)
        {
            if (Entity != null)
            {
                Entity.CrwOwnerPool = crwOwnerPool;
                // CreateValidationRules registers no rule for CrwOwnerPool, so null, blank or any
                // other text is accepted here.
                RaisePropertyChanged(() => CrwOwnerPool);
            }
        }

        /// <summary>
        /// A change of supply type clears the employing company, because a company chosen for one
        /// type does not apply to another. Both change notices are raised so the company rule is
        /// checked again.
        /// </summary>
        public void SetSupplyType(string crwEmploymentType)
        {
            if (Entity != null)
            {
                // Both fields are written before either notice is raised, so a listener handling
                // the type notice already sees the company cleared.
                Entity.CrwEmploymentType = crwEmploymentType;
                // Written straight to the entity, so unlike the property setters this neither
                // compares values nor marks the record dirty.
                Entity.CrwEmploymentEntity = null;
                RaisePropertyChanged(() => CrwEmploymentType);
                RaisePropertyChanged(() => CrwEmploymentEntity);
            }
        }

        /// <summary>
        /// Registers one validation rule per property. Each rule returns an error message, or an
        /// empty string when the value passes. Rules run against the current property values, not a
        /// snapshot.
        /// </summary>
        private void CreateValidationRules()
        {
            // The blank check comes first for two reasons. Regex.Match throws
            // ArgumentNullException on a null string, and the pattern itself would accept text
            // made only of spaces because \s is in its class. So "   " gets "First Name cannot be
            // blank.", not the invalid-name message.
            AddPropertyValidation(() => CrwForeName, () =>
            {
                if (string.IsNullOrWhiteSpace(CrwForeName))
                {
                    return "First Name cannot be blank.";
                }
                // The character class allows letters from any script, ASCII letters, parentheses,
                // whitespace, and the range from apostrophe to full stop. That range also takes in
                // ( ) * + , and the hyphen, so for example "O'Neil-Smith, Jr." passes. Digits and
                // other symbols fail.
                if (!Regex.Match(CrwForeName, "^[\\p{L}a-zA-Z()'-.\\s]+$").Success)
                {
                    return "Enter valid First Name.";
                }
                return string.Empty;
            });
            // Same two-step check as the first name. For example, "Ab2" is not blank, but it fails
            // the pattern because digits are outside the character class, so it gets "Enter valid
            // Last Name.".
            AddPropertyValidation(() => CrwSurname, () =>
            {
                if (string.IsNullOrWhiteSpace(CrwSurname))
                {
                    return "Last Name cannot be blank.";
                }
                if (!Regex.Match(CrwSurname, "^[\\p{L}a-zA-Z()'-.\\s]+$").Success)
                {
                    return "Enter valid Last Name.";
                }
                return string.Empty;
            });
            // Middle names may be left empty or blank. Only a non-blank value must match the same
            // pattern used for first and last names.
            AddPropertyValidation(() => CrwMiddleNames, () =>
            {
                // A value made only of spaces skips the pattern and passes, because
                // IsNullOrWhiteSpace treats it as empty.
                if (!string.IsNullOrWhiteSpace(CrwMiddleNames))
                {
                    if (!Regex.Match(CrwMiddleNames, "^[\\p{L}a-zA-Z()'-.\\s]+$").Success)
                    {
                        return "Enter valid Middle Name.";
                    }
                }
                return string.Empty;
            });
            // Only presence is checked. Unlike the seniority and joined dates, a birth date later
            // than today is not rejected by this rule.
            AddPropertyValidation(() => CrwDob, () =>
            {
                if (CrwDob == null)
                {
                    return "Date Of Birth cannot be blank.";
                }
                return string.Empty;
            });
            // Whitespace-only text counts as blank, so a key of "  " is rejected the same way as
            // null. The rule does not check that the key exists in any list.
            AddPropertyValidation(() => NatId, () =>
            {
                if (string.IsNullOrWhiteSpace(NatId))
                {
                    return "Nationality cannot be blank.";
                }
                return string.Empty;
            });
            // The rule is keyed to SelectedRankItem but tests RnkId, so the message follows the
            // selection control while the value checked is the stored rank key.
            AddPropertyValidation(() => SelectedRankItem, () =>
            {
                // Because the test reads RnkId, a selection made while RnkId stays blank still
                // fails. A RnkId set with no SelectedRankItem at all passes.
                if (string.IsNullOrWhiteSpace(RnkId))
                {
                    return "Crew Rank cannot be blank.";
                }
                return string.Empty;
            });

            // Only the CrwGender key is tested. The separate Gender object property is not read,
            // so a filled Gender object with a blank CrwGender still fails.
            AddPropertyValidation(() => CrwGender, () =>
            {
                if (string.IsNullOrWhiteSpace(CrwGender))
                {
                    return "Gender cannot be blank.";
                }
                return string.Empty;
            });

            // The value can arrive through the property setter or through SetCrwCrewManagementOff.
            // The rule reads the property either way, so both paths are judged alike.
            AddPropertyValidation(() => CrwCrewManagementOff, () =>
           {
               if (string.IsNullOrWhiteSpace(CrwCrewManagementOff))
               {
                   return "Crewing Office cannot be blank.";
               }
               return string.Empty;
           });
            // Only the CrwOriginCountry key is tested. The Country1 object property is not read by
            // this rule.
            AddPropertyValidation(() => CrwOriginCountry, () =>
            {
                if (string.IsNullOrWhiteSpace(CrwOriginCountry))
                {
                    return "Country of origin cannot be blank.";
                }
                return string.Empty;
            });
            // Only the date part is compared with the local date today, so any time of day today
            // passes and tomorrow fails. An empty date is allowed.
            AddPropertyValidation(() => CrwSeniorityDate, () =>
            {
                if (CrwSeniorityDate != null)
                {
                    // DateTime.Now.Date is read each time the rule runs. A date set to tomorrow
                    // fails now and passes once the local clock reaches that day, with no edit in
                    // between.
                    if (CrwSeniorityDate.Value.Date > DateTime.Now.Date)
                    {
                        return "Current seniority date cannot be greater than today's date.";

                    }
                }
                return string.Empty;
            });
            // Same rule as the seniority date: empty is allowed, and only a date later than
            // today's local date fails.
            AddPropertyValidation(() => CrwJoinedDate, () =>
            {
                if (CrwJoinedDate != null)
                {
                    // Both sides use .Date, so a joined date that carries a time of day is
                    // compared as its calendar day only.
                    if (CrwJoinedDate.Value.Date > DateTime.Now.Date)
                    {
                        return "Joined company date cannot be greater than today's date.";

                    }
                }
                return string.Empty;
            });
            // Email is required. A blank value returns the blank message before the pattern is
            // tried, so the invalid-address message only shows for non-blank text.
            AddPropertyValidation(() => CrwEmailAdd, () =>
            {
                // The blank test also shields IsMatch, which throws ArgumentNullException on null
                // input.
                if (string.IsNullOrWhiteSpace(CrwEmailAdd))
                {
                    return "Email cannot be blank.";
                }

                // The pattern is anchored with ^ and $ and allows no spaces in the local part or
                // the domain. So leading or trailing spaces make otherwise acceptable text fail
                // with the invalid-address message.
                if (!string.IsNullOrWhiteSpace(CrwEmailAdd) && !_emailRegex.IsMatch(CrwEmailAdd))
                {
                    return "Entered email address is invalid.";
                }
                return string.Empty;
            });

            // A company is required only when the employment type is the ThirdPartyAgent or
            // DirectEmployment key. Any other type, or a blank type, accepts an empty company. The
            // comparison is ordinal and case-sensitive.
            AddPropertyValidation(() => CrwEmploymentEntity, () =>
           {
               // Short-circuit evaluation means GetKeyValue is not called at all when the type is
               // blank. It is called a second time only when the type differs from the
               // ThirdPartyAgent key.
               if (!string.IsNullOrWhiteSpace(CrwEmploymentType) &&
                   (CrwEmploymentType.Equals(EnumsHelper.GetKeyValue(CrewEmploymentType.ThirdPartyAgent)) ||
                    CrwEmploymentType.Equals(EnumsHelper.GetKeyValue(CrewEmploymentType.DirectEmployment)))
               )
               {
                   // A company made only of spaces counts as blank, so it fails for the two listed
                   // types just as null does.
                   if (string.IsNullOrWhiteSpace(CrwEmploymentEntity))
                   {
                       return "Company cannot be blank.";
                   }
               }
               return string.Empty;
           });


            // A currency is required only once a wage amount is entered. A wage of zero still
            // counts as entered, because the test is against null, not against zero.
            AddPropertyValidation(() => CrwExpectedWageCur, () =>
            {
                // Traced cases: wage 0 with a blank currency returns "Currency cannot be blank.";
                // a null wage with a blank currency passes; a currency with no wage also passes,
                // because nothing checks that direction.
                if (string.IsNullOrWhiteSpace(CrwExpectedWageCur))
                {
                    if (CrwExpectedWage != null)
                    {
                        return "Currency cannot be blank.";
                    }
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// Saves the record through the crewing data service and keeps the full service reply in
        /// _saveForCrewDetailResponse, because GetSuccessCreateMessage reads the personnel number
        /// from it after the save. A reply of null or with no affected records makes this method
        /// return null, not a response.
        /// </summary>
        protected override async Task<UpdateResponse<CrewPersonalDetailsEntityResponse>> ExecuteSave(
                CrewPersonalDetailsEntityResponse entity, CancellationToken token)
        {
            // With a null entity, neither the restriction default nor the service call runs, and
            // the reply field keeps its earlier contents.
            if (entity != null)
            {
                // A null CrwId marks a record not yet stored. Only then is the plan restriction
                // type set to the Unrestricted key, so a save of an existing record keeps the
                // restriction type it already holds.
                if (entity.CrwId == null)
                {
                    // EnumsHelper.GetKeyValue gives the key as a string. Convert.ToInt32 turns it
                    // into the int the entity field holds, and throws if that key is not numeric.
                    entity.CpdPlanRestrictType =
                            Convert.ToInt32(EnumsHelper.GetKeyValue(VesselConfigurationRuleType.Unrestricted));
                }
                // The second argument is passed as null and the third as true. The token lets the
                // caller cancel while the request is in progress.
                _saveForCrewDetailResponse = await VMService.DataService.CrewingDataserviceAPI.SaveForCrewDetail(entity, null, true, token);
            }
            // Both conditions must hold before the reply is used: a reply must exist and at least
            // one record must have been written.
            if (_saveForCrewDetailResponse != null && _saveForCrewDetailResponse.RecordsAffected > 0)
            {
                // The identifier the service assigned is copied back onto the entity. After a
                // first save the record then counts as stored, so the restriction default above is
                // not applied again.
                entity.CrwId = _saveForCrewDetailResponse.Result.CrewId;
                // Only Result is filled on the new response. The service reply, with its
                // RecordsAffected, stays in _saveForCrewDetailResponse and is not passed back.
                return new UpdateResponse<CrewPersonalDetailsEntityResponse>() { Result = entity };
            }

            // Reached when the reply is null or reports zero affected records. A new record then
            // keeps a null CrwId, so the next save applies the restriction default again.
            return null;
        }

        /// <summary>
        /// Reads the personnel number from the reply kept by ExecuteSave, so this must only run
        /// after a save in which ExecuteSave received a reply. Cleanup sets that field to null.
        /// </summary>
        protected override string GetSuccessCreateMessage(CrewPersonalDetailsEntityResponse entity)
        {
            // The entity argument is not used. The number comes only from the reply kept by the
            // last ExecuteSave that reached the service.
            return $"Success! A new record with PCN - {_saveForCrewDetailResponse.Result.PersonalCompanyNumber} has been created.";
        }

        #region :: Public Properties ::

        /// <summary>
        /// Every property below follows one pattern. The getter returns null, or the type's
        /// default, when there is no entity. The setter does nothing without an entity, marks the
        /// record dirty only when the value really changes, and always raises the change notice so
        /// rules and bindings refresh.
        /// </summary>
        public string CrwSurname
        {
            get
            {
                // With no entity this yields null, which the surname rule would report as blank.
                return Entity?.CrwSurname;
            }

            set
            {
                // With no entity the value is dropped and no notice is raised, so a bound control
                // keeps showing what it last read.
                if (Entity != null)
                {
                    // Equals compares by value for strings and boxed values. Setting the same text
                    // again raises the notice but leaves the dirty state alone.
                    if (!Equals(Entity.CrwSurname, value))
                    {
                        Entity.CrwSurname = value;
                        // AddConditionalIsDirty is reached only after the entity already holds the
                        // new value.
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value is unchanged, so the validation rule for this
                    // name runs again each time the field is committed.
                    RaisePropertyChanged(() => CrwSurname);
                }
            }
        }

        public string CrwMiddleNames
        {
            get
            {
                return Entity?.CrwMiddleNames;
            }

            set
            {
                if (Entity != null)
                {
                    // object.Equals treats null and "" as different. Replacing one with the other
                    // therefore counts as a change and reaches AddConditionalIsDirty, even though
                    // the middle name rule treats both as empty.
                    if (!Equals(Entity.CrwMiddleNames, value))
                    {
                        Entity.CrwMiddleNames = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwMiddleNames);
                }
            }
        }

        public string CrwCityBirth
        {
            get
            {
                return Entity?.CrwCityBirth;
            }

            set
            {
                if (Entity != null)
                {
                    // CreateValidationRules registers no rule for the birth city, so digits and
                    // symbols are stored as given.
                    if (!Equals(Entity.CrwCityBirth, value))
                    {
                        Entity.CrwCityBirth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwCityBirth);
                }
            }
        }

        public string CrwOriginCountry
        {
            get
            {
                // Returns the key that the country of origin rule checks.
                return Entity?.CrwOriginCountry;
            }

            set
            {
                if (Entity != null)
                {
                    // Text made only of spaces is stored by this setter. It is rejected later by
                    // the rule, not here.
                    if (!Equals(Entity.CrwOriginCountry, value))
                    {
                        Entity.CrwOriginCountry = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwOriginCountry);
                }
            }
        }

        /// <summary>
        /// Checked by the first-name rule, so each set refreshes that message.
        /// </summary>
        public string CrwForeName
        {
            get
            {
                return Entity?.CrwForeName;
            }

            set
            {
                if (Entity != null)
                {
                    // String equality is ordinal and case-sensitive, so changing "ab" to "Ab"
                    // counts as a change and reaches AddConditionalIsDirty.
                    if (!Equals(Entity.CrwForeName, value))
                    {
                        Entity.CrwForeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwForeName);
                }
            }
        }

        public string CtiId
        {
            get
            {
                // Plain pass-through: the key is returned exactly as the entity holds it, with no
                // rule attached.
                return Entity?.CtiId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtiId, value))
                    {
                        Entity.CtiId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CtiId);
                }
            }
        }

        /// <summary>
        /// Required: the nationality rule rejects a blank key.
        /// </summary>
        public string NatId
        {
            get
            {
                return Entity?.NatId;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only Entity.NatId. It does not set the Nationality object
                    // property, so the two can hold different data.
                    if (!Equals(Entity.NatId, value))
                    {
                        Entity.NatId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NatId);
                }
            }
        }

        public string CrwPid
        {
            get
            {
                return Entity?.CrwPid;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only Entity.CrwPid. It does not touch CrwPidOld.
                    if (!Equals(Entity.CrwPid, value))
                    {
                        Entity.CrwPid = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwPid);
                }
            }
        }

        public string CrwEmployeeNo
        {
            get
            {
                return Entity?.CrwEmployeeNo;
            }

            set
            {
                if (Entity != null)
                {
                    // The number is held as text, so "007" and "7" are different values, and
                    // switching between them reaches AddConditionalIsDirty.
                    if (!Equals(Entity.CrwEmployeeNo, value))
                    {
                        Entity.CrwEmployeeNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwEmployeeNo);
                }
            }
        }

        /// <summary>
        /// Required: the gender rule rejects a blank value.
        /// </summary>
        public string CrwGender
        {
            get
            {
                return Entity?.CrwGender;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only the CrwGender key. It does not set the Gender object
                    // property.
                    if (!Equals(Entity.CrwGender, value))
                    {
                        Entity.CrwGender = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwGender);
                }
            }
        }

        public string CrwMarStatus
        {
            get
            {
                return Entity?.CrwMarStatus;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only the CrwMarStatus key. It does not set the
                    // MaritalStatu object property.
                    if (!Equals(Entity.CrwMarStatus, value))
                    {
                        Entity.CrwMarStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwMarStatus);
                }
            }
        }

        /// <summary>
        /// Nullable decimal. Equals treats two nulls as equal, so clearing an already empty field
        /// does not mark the record dirty.
        /// </summary>
        public decimal? CrwPreferenceFactor
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.CrwPreferenceFactor;
            }

            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so writing 1.00 over 1.0 is not a change and
                    // skips the dirty call, though the notice below is still raised.
                    if (!Equals(Entity.CrwPreferenceFactor, value))
                    {
                        Entity.CrwPreferenceFactor = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwPreferenceFactor);
                }
            }
        }

        /// <summary>
        /// Entering any value, including zero, makes the currency rule on CrwExpectedWageCur
        /// require a currency.
        /// </summary>
        public decimal? CrwExpectedWage
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.CrwExpectedWage;
            }

            set
            {
                if (Entity != null)
                {
                    // Only this property's notice is raised. No notice is raised for
                    // CrwExpectedWageCur, even though its rule depends on this value.
                    if (!Equals(Entity.CrwExpectedWage, value))
                    {
                        Entity.CrwExpectedWage = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwExpectedWage);
                }
            }
        }

        /// <summary>
        /// Separate from CrwExpectedWageCur. Only CrwExpectedWageCur is checked against the wage.
        /// </summary>
        public string CrwExpectedCur
        {
            get
            {
                return Entity?.CrwExpectedCur;
            }

            set
            {
                if (Entity != null)
                {
                    // CreateValidationRules registers no rule for CrwExpectedCur.
                    if (!Equals(Entity.CrwExpectedCur, value))
                    {
                        Entity.CrwExpectedCur = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwExpectedCur);
                }
            }
        }

        /// <summary>
        /// Required by the crewing office rule. SetCrwCrewManagementOff writes the same field
        /// without marking the record dirty.
        /// </summary>
        public string CrwCrewManagementOff
        {
            get
            {
                return Entity?.CrwCrewManagementOff;
            }

            set
            {
                if (Entity != null)
                {
                    // Unlike SetCrwCrewManagementOff, a real change made through this setter
                    // reaches AddConditionalIsDirty.
                    if (!Equals(Entity.CrwCrewManagementOff, value))
                    {
                        Entity.CrwCrewManagementOff = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwCrewManagementOff);
                }
            }
        }

        public string CrwCrewSupplyOffice
        {
            get
            {
                // CreateValidationRules registers no rule for this office key, so null and blank
                // are both accepted.
                return Entity?.CrwCrewSupplyOffice;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwCrewSupplyOffice, value))
                    {
                        Entity.CrwCrewSupplyOffice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwCrewSupplyOffice);
                }
            }
        }

        public string CrwShipManagementOff
        {
            get
            {
                // Separate from CrwCrewManagementOff. Only CrwCrewManagementOff is required by a
                // rule.
                return Entity?.CrwShipManagementOff;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwShipManagementOff, value))
                    {
                        Entity.CrwShipManagementOff = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwShipManagementOff);
                }
            }
        }

        /// <summary>
        /// Unlike SetSupplyType, this setter leaves the employing company in place when the type
        /// changes.
        /// </summary>
        public string CrwEmploymentType
        {
            get { return Entity?.CrwEmploymentType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwEmploymentType, value))
                    {
                        Entity.CrwEmploymentType = value;
                        AddConditionalIsDirty();
                    }

                    // Only this notice is raised, not the one for CrwEmploymentEntity, even though
                    // the company rule reads this value.
                    RaisePropertyChanged(() => CrwEmploymentType);
                }
            }
        }

        /// <summary>
        /// Needed only for the ThirdPartyAgent and DirectEmployment types, according to the rule
        /// above.
        /// </summary>
        public string CrwEmploymentEntity
        {
            get { return Entity?.CrwEmploymentEntity; }
            set
            {
                if (Entity != null)
                {
                    // SetCrewEmploymentEntity and SetSupplyType write the same entity field
                    // without reaching AddConditionalIsDirty. Only this setter makes that call.
                    if (!Equals(Entity.CrwEmploymentEntity, value))
                    {
                        Entity.CrwEmploymentEntity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwEmploymentEntity);
                }
            }
        }

        /// <summary>
        /// Set automatically to the Unrestricted key when a record without a CrwId is saved.
        /// </summary>
        public int? CpdPlanRestrictType
        {
            get
            {
                return Entity == null ? default(int?) : Entity.CpdPlanRestrictType;
            }

            set
            {
                if (Entity != null)
                {
                    // A value set here before the first save is overwritten, because ExecuteSave
                    // assigns the Unrestricted key whenever CrwId is null.
                    if (!Equals(Entity.CpdPlanRestrictType, value))
                    {
                        Entity.CpdPlanRestrictType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CpdPlanRestrictType);
                }
            }
        }

        public string CplId
        {
            get
            {
                // This setter writes only Entity.CplId. It does not set CplIdCmp, CplIdPlan,
                // CplIdPlanPrev or CplIdRecruiter.
                return Entity?.CplId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CplId, value))
                    {
                        Entity.CplId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CplId);
                }
            }
        }

        public int? CrwHeight
        {
            get
            {
                // Returns null when there is no entity, so a bound numeric field shows empty
                // rather than zero.
                return Entity == null ? default(int?) : Entity.CrwHeight;
            }

            set
            {
                if (Entity != null)
                {
                    // Boxed ints compare by value, so writing 180 over 180 is not a change, while
                    // 180 over null is.
                    if (!Equals(Entity.CrwHeight, value))
                    {
                        Entity.CrwHeight = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwHeight);
                }
            }
        }

        public int? CrwWeight
        {
            get
            {
                // No rule limits the range, so zero or negative numbers are stored as given.
                return Entity == null ? default(int?) : Entity.CrwWeight;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwWeight, value))
                    {
                        Entity.CrwWeight = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwWeight);
                }
            }
        }

        public string CrwEyeColour
        {
            get
            {
                // Free text with no rule attached.
                return Entity?.CrwEyeColour;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwEyeColour, value))
                    {
                        Entity.CrwEyeColour = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwEyeColour);
                }
            }
        }

        public string CrwHairColour
        {
            get
            {
                return Entity?.CrwHairColour;
            }

            set
            {
                if (Entity != null)
                {
                    // Comparison is case-sensitive, so a change in capital letters alone counts as
                    // an edit.
                    if (!Equals(Entity.CrwHairColour, value))
                    {
                        Entity.CrwHairColour = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwHairColour);
                }
            }
        }

        public int? CrwShoeSize
        {
            get
            {
                // Being int?, this holds whole numbers only, or null.
                return Entity == null ? default(int?) : Entity.CrwShoeSize;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwShoeSize, value))
                    {
                        Entity.CrwShoeSize = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwShoeSize);
                }
            }
        }

        public int? CrwBoilerSuit
        {
            get
            {
                return Entity == null ? default(int?) : Entity.CrwBoilerSuit;
            }

            set
            {
                if (Entity != null)
                {
                    // Null and zero are different values, so clearing a stored 0 to null counts as
                    // a change.
                    if (!Equals(Entity.CrwBoilerSuit, value))
                    {
                        Entity.CrwBoilerSuit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwBoilerSuit);
                }
            }
        }

        /// <summary>
        /// A bool is never null. A missing entity reads as false.
        /// </summary>
        public bool IsRemoveFromPool
        {
            get
            {
                return Entity != null && Entity.IsRemoveFromPool;
            }

            set
            {
                if (Entity != null)
                {
                    // The bool is boxed for object.Equals. Setting the value it already has raises
                    // the notice without a dirty call.
                    if (!Equals(Entity.IsRemoveFromPool, value))
                    {
                        Entity.IsRemoveFromPool = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsRemoveFromPool);
                }
            }
        }

        public string RecruitmentTrackingId
        {
            get
            {
                // This setter writes only this field. It does not set RecruitmentTmtId or
                // RecruitmentStatusId.
                return Entity?.RecruitmentTrackingId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecruitmentTrackingId, value))
                    {
                        Entity.RecruitmentTrackingId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecruitmentTrackingId);
                }
            }
        }

        public string RecruitmentTrackingMemoNotes
        {
            get
            {
                return Entity?.RecruitmentTrackingMemoNotes;
            }

            set
            {
                if (Entity != null)
                {
                    // The whole note text is compared on each set, so a change of one character
                    // anywhere counts as an edit.
                    if (!Equals(Entity.RecruitmentTrackingMemoNotes, value))
                    {
                        Entity.RecruitmentTrackingMemoNotes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecruitmentTrackingMemoNotes);
                }
            }
        }

        public DateTime? AvailableFrom
        {
            get
            {
                // Returns null with no entity, so a bound date picker shows no date.
                return Entity == null ? default(DateTime?) : Entity.AvailableFrom;
            }

            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. A value that differs only
                    // in Kind is not a change, but a different time on the same day is.
                    if (!Equals(Entity.AvailableFrom, value))
                    {
                        Entity.AvailableFrom = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AvailableFrom);
                }
            }
        }

        public int? RecruitmentStatusId
        {
            get
            {
                // Stored as given. CreateValidationRules registers no rule for this status value.
                return Entity == null ? default(int?) : Entity.RecruitmentStatusId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecruitmentStatusId, value))
                    {
                        Entity.RecruitmentStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecruitmentStatusId);
                }
            }
        }

        public string AplId
        {
            get
            {
                return Entity?.AplId;
            }

            set
            {
                if (Entity != null)
                {
                    // An empty string and null are kept as different values, so swapping one for
                    // the other reaches AddConditionalIsDirty.
                    if (!Equals(Entity.AplId, value))
                    {
                        Entity.AplId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AplId);
                }
            }
        }

        public string CcnId
        {
            get
            {
                // Returns the key unchanged, with no rule attached.
                return Entity?.CcnId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CcnId, value))
                    {
                        Entity.CcnId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CcnId);
                }
            }
        }

        public string CctId
        {
            get
            {
                // CreateValidationRules registers no rule for this key.
                return Entity?.CctId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CctId, value))
                    {
                        Entity.CctId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CctId);
                }
            }
        }

        public string CdsId
        {
            get
            {
                return Entity?.CdsId;
            }

            set
            {
                if (Entity != null)
                {
                    // Setting the value it already holds raises the notice without a dirty call.
                    if (!Equals(Entity.CdsId, value))
                    {
                        Entity.CdsId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CdsId);
                }
            }
        }

        public string CduId
        {
            get
            {
                // Plain pass-through of the entity's key.
                return Entity?.CduId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CduId, value))
                    {
                        Entity.CduId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CduId);
                }
            }
        }

        public string CetId
        {
            get
            {
                return Entity?.CetId;
            }

            set
            {
                if (Entity != null)
                {
                    // Keys are compared ordinally, so a case-only difference counts as a change.
                    if (!Equals(Entity.CetId, value))
                    {
                        Entity.CetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CetId);
                }
            }
        }

        public string CplIdCmp
        {
            get
            {
                return Entity?.CplIdCmp;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only Entity.CplIdCmp. It does not set CplId.
                    if (!Equals(Entity.CplIdCmp, value))
                    {
                        Entity.CplIdCmp = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CplIdCmp);
                }
            }
        }

        public string CplIdPlan
        {
            get
            {
                // Returns the key as the entity holds it.
                return Entity?.CplIdPlan;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CplIdPlan, value))
                    {
                        Entity.CplIdPlan = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CplIdPlan);
                }
            }
        }

        public string CplIdPlanPrev
        {
            get
            {
                return Entity?.CplIdPlanPrev;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only the previous plan key. It is not filled from
                    // CplIdPlan when CplIdPlan changes.
                    if (!Equals(Entity.CplIdPlanPrev, value))
                    {
                        Entity.CplIdPlanPrev = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CplIdPlanPrev);
                }
            }
        }

        public string CplIdRecruiter
        {
            get
            {
                return Entity?.CplIdRecruiter;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only Entity.CplIdRecruiter. It does not set RecruiterId.
                    if (!Equals(Entity.CplIdRecruiter, value))
                    {
                        Entity.CplIdRecruiter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CplIdRecruiter);
                }
            }
        }

        public string CpoId
        {
            get
            {
                // Plain pass-through with no rule.
                return Entity?.CpoId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CpoId, value))
                    {
                        Entity.CpoId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CpoId);
                }
            }
        }

        public string CrsId
        {
            get
            {
                // Plain pass-through with no rule.
                return Entity?.CrsId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrsId, value))
                    {
                        Entity.CrsId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrsId);
                }
            }
        }

        public string Crw3rdPartyAgent
        {
            get
            {
                // The company rule does not read this value. It uses CrwEmploymentType and
                // CrwEmploymentEntity instead.
                return Entity?.Crw3rdPartyAgent;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Crw3rdPartyAgent, value))
                    {
                        Entity.Crw3rdPartyAgent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Crw3rdPartyAgent);
                }
            }
        }

        public int? CrwAge
        {
            get
            {
                // Stored as set. Nothing here computes it from CrwDob, so the two values can
                // disagree.
                return Entity == null ? default(int?) : Entity.CrwAge;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwAge, value))
                    {
                        Entity.CrwAge = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwAge);
                }
            }
        }

        public bool CrwAlcPol
        {
            get
            {
                // Returns false when there is no entity, which looks the same as an entity whose
                // flag is false.
                return Entity != null && Entity.CrwAlcPol;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwAlcPol, value))
                    {
                        Entity.CrwAlcPol = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwAlcPol);
                }
            }
        }

        public DateTime? CrwAlcPolSignDate
        {
            get
            {
                // No rule ties this date to CrwAlcPol, so the flag can be true with no sign date.
                return Entity == null ? default(DateTime?) : Entity.CrwAlcPolSignDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwAlcPolSignDate, value))
                    {
                        Entity.CrwAlcPolSignDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwAlcPolSignDate);
                }
            }
        }

        public bool CrwAlien
        {
            get
            {
                // Returns false when there is no entity.
                return Entity != null && Entity.CrwAlien;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwAlien, value))
                    {
                        Entity.CrwAlien = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwAlien);
                }
            }
        }

        public string CrwAppraisalRequestedRank
        {
            get
            {
                return Entity?.CrwAppraisalRequestedRank;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only this field. The rank rule reads RnkId, not this
                    // value.
                    if (!Equals(Entity.CrwAppraisalRequestedRank, value))
                    {
                        Entity.CrwAppraisalRequestedRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwAppraisalRequestedRank);
                }
            }
        }

        public string CrwBloodGroup
        {
            get
            {
                // Free text with no format rule.
                return Entity?.CrwBloodGroup;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwBloodGroup, value))
                    {
                        Entity.CrwBloodGroup = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwBloodGroup);
                }
            }
        }

        public bool CrwCancelled
        {
            get
            {
                return Entity != null && Entity.CrwCancelled;
            }

            set
            {
                if (Entity != null)
                {
                    // Boxed bools compare by value, so only a flip between true and false reaches
                    // AddConditionalIsDirty.
                    if (!Equals(Entity.CrwCancelled, value))
                    {
                        Entity.CrwCancelled = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwCancelled);
                }
            }
        }

        public int? CrwCapSize
        {
            get
            {
                // Returns null when there is no entity.
                return Entity == null ? default(int?) : Entity.CrwCapSize;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwCapSize, value))
                    {
                        Entity.CrwCapSize = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwCapSize);
                }
            }
        }

        public int? CrwChestMeasure
        {
            get
            {
                // Returns null when there is no entity.
                return Entity == null ? default(int?) : Entity.CrwChestMeasure;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwChestMeasure, value))
                    {
                        Entity.CrwChestMeasure = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwChestMeasure);
                }
            }
        }

        public int? CrwCollarSize
        {
            get
            {
                // Returns null when there is no entity.
                return Entity == null ? default(int?) : Entity.CrwCollarSize;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwCollarSize, value))
                    {
                        Entity.CrwCollarSize = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwCollarSize);
                }
            }
        }

        public string CrwComplexion
        {
            get
            {
                // Free text with no rule.
                return Entity?.CrwComplexion;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwComplexion, value))
                    {
                        Entity.CrwComplexion = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwComplexion);
                }
            }
        }

        public DateTime? CrwDateLeftCompany
        {
            get
            {
                // No rule compares this date with CrwJoinedDate or CrwDateRejoinedCompany, so the
                // three dates are accepted in any order.
                return Entity == null ? default(DateTime?) : Entity.CrwDateLeftCompany;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwDateLeftCompany, value))
                    {
                        Entity.CrwDateLeftCompany = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwDateLeftCompany);
                }
            }
        }

        public DateTime? CrwDateRejoinedCompany
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.CrwDateRejoinedCompany;
            }

            set
            {
                if (Entity != null)
                {
                    // As with the other dates, a change of time of day alone counts as an edit.
                    if (!Equals(Entity.CrwDateRejoinedCompany, value))
                    {
                        Entity.CrwDateRejoinedCompany = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwDateRejoinedCompany);
                }
            }
        }

        public int? CrwDefDuration
        {
            get
            {
                return Entity == null ? default(int?) : Entity.CrwDefDuration;
            }

            set
            {
                if (Entity != null)
                {
                    // The number and its unit in CrwDefDurationUnit are set separately. Neither
                    // setter checks the other.
                    if (!Equals(Entity.CrwDefDuration, value))
                    {
                        Entity.CrwDefDuration = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwDefDuration);
                }
            }
        }

        public string CrwDefDurationUnit
        {
            get
            {
                // Returns the unit text, or null when there is no entity.
                return Entity?.CrwDefDurationUnit;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwDefDurationUnit, value))
                    {
                        Entity.CrwDefDurationUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwDefDurationUnit);
                }
            }
        }

        /// <summary>
        /// Required: the birth date rule rejects an empty value.
        /// </summary>
        public DateTime? CrwDob
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.CrwDob;
            }

            set
            {
                if (Entity != null)
                {
                    // The birth date rule checks presence only, so any date that differs from the
                    // stored one is accepted and marks the record dirty.
                    if (!Equals(Entity.CrwDob, value))
                    {
                        Entity.CrwDob = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwDob);
                }
            }
        }

        public string CrwEducBackGrd
        {
            get
            {
                // Free text with no rule.
                return Entity?.CrwEducBackGrd;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwEducBackGrd, value))
                    {
                        Entity.CrwEducBackGrd = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwEducBackGrd);
                }
            }
        }

        /// <summary>
        /// Required, and must match the email pattern.
        /// </summary>
        public string CrwEmailAdd
        {
            get
            {
                return Entity?.CrwEmailAdd;
            }

            set
            {
                if (Entity != null)
                {
                    // The value is stored as typed, with no trimming or lower-casing. A change of
                    // case alone therefore counts as an edit, even though the email pattern
                    // ignores case.
                    if (!Equals(Entity.CrwEmailAdd, value))
                    {
                        Entity.CrwEmailAdd = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwEmailAdd);
                }
            }
        }

        public string CrwEmployerId
        {
            get
            {
                return Entity?.CrwEmployerId;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only Entity.CrwEmployerId. The company rule checks
                    // CrwEmploymentEntity instead.
                    if (!Equals(Entity.CrwEmployerId, value))
                    {
                        Entity.CrwEmployerId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwEmployerId);
                }
            }
        }

        /// <summary>
        /// Required only while CrwExpectedWage holds a value.
        /// </summary>
        public string CrwExpectedWageCur
        {
            get
            {
                return Entity?.CrwExpectedWageCur;
            }

            set
            {
                if (Entity != null)
                {
                    // The currency rule is registered under this property name, and the notice
                    // raised below names it.
                    if (!Equals(Entity.CrwExpectedWageCur, value))
                    {
                        Entity.CrwExpectedWageCur = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwExpectedWageCur);
                }
            }
        }

        public string CrwFaxNo
        {
            get
            {
                // No format rule is attached.
                return Entity?.CrwFaxNo;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwFaxNo, value))
                    {
                        Entity.CrwFaxNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwFaxNo);
                }
            }
        }

        public int? CrwFinancialCode
        {
            get
            {
                // Returns null when there is no entity.
                return Entity == null ? default(int?) : Entity.CrwFinancialCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwFinancialCode, value))
                    {
                        Entity.CrwFinancialCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwFinancialCode);
                }
            }
        }

        /// <summary>
        /// Null until the first successful save. ExecuteSave then sets it on the entity directly,
        /// bypassing this setter and its dirty mark.
        /// </summary>
        public string CrwId
        {
            get
            {
                return Entity?.CrwId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwId, value))
                    {
                        // Writing null here makes the next ExecuteSave treat the record as new and
                        // set CpdPlanRestrictType to the Unrestricted key again.
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwId);
                }
            }
        }

        public int? CrwInsideLeg
        {
            get
            {
                // Returns null when there is no entity.
                return Entity == null ? default(int?) : Entity.CrwInsideLeg;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwInsideLeg, value))
                    {
                        Entity.CrwInsideLeg = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwInsideLeg);
                }
            }
        }

        public string CrwIntPool
        {
            get
            {
                // Plain pass-through with no rule.
                return Entity?.CrwIntPool;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwIntPool, value))
                    {
                        Entity.CrwIntPool = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwIntPool);
                }
            }
        }

        /// <summary>
        /// Checked so that it is not later than today.
        /// </summary>
        public DateTime? CrwJoinedDate
        {
            get
            {
                // Returns the date that the joined-date rule compares with today.
                return Entity == null ? default(DateTime?) : Entity.CrwJoinedDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwJoinedDate, value))
                    {
                        Entity.CrwJoinedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwJoinedDate);
                }
            }
        }

        public DateTime? CrwLastContacted
        {
            get
            {
                // No rule keeps this date in the past.
                return Entity == null ? default(DateTime?) : Entity.CrwLastContacted;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwLastContacted, value))
                    {
                        Entity.CrwLastContacted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwLastContacted);
                }
            }
        }

        public DateTime? CrwLastOfficeVisit
        {
            get
            {
                // No rule keeps this date in the past.
                return Entity == null ? default(DateTime?) : Entity.CrwLastOfficeVisit;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwLastOfficeVisit, value))
                    {
                        Entity.CrwLastOfficeVisit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwLastOfficeVisit);
                }
            }
        }

        public bool? CrwLastPlanningRestricted
        {
            get
            {
                // Null, false and true are three separate values, so going from null to false
                // counts as a change.
                return Entity == null ? default(bool?) : Entity.CrwLastPlanningRestricted;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwLastPlanningRestricted, value))
                    {
                        Entity.CrwLastPlanningRestricted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwLastPlanningRestricted);
                }
            }
        }

        public int? CrwLastPlanRestrictType
        {
            get
            {
                // ExecuteSave does not set this value. It assigns only CpdPlanRestrictType.
                return Entity == null ? default(int?) : Entity.CrwLastPlanRestrictType;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwLastPlanRestrictType, value))
                    {
                        Entity.CrwLastPlanRestrictType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwLastPlanRestrictType);
                }
            }
        }

        public string CrwMedComm
        {
            get
            {
                // Free text with no rule.
                return Entity?.CrwMedComm;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwMedComm, value))
                    {
                        Entity.CrwMedComm = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwMedComm);
                }
            }
        }

        public bool CrwMedHistory
        {
            get
            {
                // Returns false when there is no entity.
                return Entity != null && Entity.CrwMedHistory;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwMedHistory, value))
                    {
                        Entity.CrwMedHistory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwMedHistory);
                }
            }
        }

        public string CrwMobileNo
        {
            get
            {
                // No format rule is attached, so any characters are stored.
                return Entity?.CrwMobileNo;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwMobileNo, value))
                    {
                        Entity.CrwMobileNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwMobileNo);
                }
            }
        }

        public string CrwNearAirport
        {
            get
            {
                // Plain pass-through with no rule.
                return Entity?.CrwNearAirport;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwNearAirport, value))
                    {
                        Entity.CrwNearAirport = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwNearAirport);
                }
            }
        }

        public string CrwNearRailwayStation
        {
            get
            {
                // Plain pass-through with no rule.
                return Entity?.CrwNearRailwayStation;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwNearRailwayStation, value))
                    {
                        Entity.CrwNearRailwayStation = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwNearRailwayStation);
                }
            }
        }

        public string CrwNextVesId
        {
            get
            {
                // Plain pass-through with no rule.
                return Entity?.CrwNextVesId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwNextVesId, value))
                    {
                        Entity.CrwNextVesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwNextVesId);
                }
            }
        }

        public int? CrwNid
        {
            get
            {
                // An int? held apart from the NatId string, which is the value the nationality
                // rule checks.
                return Entity == null ? default(int?) : Entity.CrwNid;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwNid, value))
                    {
                        Entity.CrwNid = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwNid);
                }
            }
        }

        public string CrwOldId
        {
            get
            {
                // ExecuteSave reads CrwId only. This older key plays no part in deciding whether a
                // record is new.
                return Entity?.CrwOldId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwOldId, value))
                    {
                        Entity.CrwOldId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwOldId);
                }
            }
        }

        public string CrwOwnerPool
        {
            get
            {
                // SetCrwOwnerPool writes the same entity field without the dirty call. This getter
                // returns whichever value was written last.
                return Entity?.CrwOwnerPool;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwOwnerPool, value))
                    {
                        Entity.CrwOwnerPool = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwOwnerPool);
                }
            }
        }

        public string CrwOwnerPoolPrev
        {
            get
            {
                return Entity?.CrwOwnerPoolPrev;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only the previous pool key. It is not filled from
                    // CrwOwnerPool when CrwOwnerPool changes.
                    if (!Equals(Entity.CrwOwnerPoolPrev, value))
                    {
                        Entity.CrwOwnerPoolPrev = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwOwnerPoolPrev);
                }
            }
        }

        public bool CrwOwnerSeafarer
        {
            get
            {
                // Returns false when there is no entity.
                return Entity != null && Entity.CrwOwnerSeafarer;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwOwnerSeafarer, value))
                    {
                        Entity.CrwOwnerSeafarer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwOwnerSeafarer);
                }
            }
        }

        public DateTime? CrwOwnerStartDate
        {
            get
            {
                // Returns null when there is no entity.
                return Entity == null ? default(DateTime?) : Entity.CrwOwnerStartDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwOwnerStartDate, value))
                    {
                        Entity.CrwOwnerStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwOwnerStartDate);
                }
            }
        }

        public string CrwPatriarchName
        {
            get
            {
                // Unlike the first, middle and last names, this name has no pattern rule.
                return Entity?.CrwPatriarchName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwPatriarchName, value))
                    {
                        Entity.CrwPatriarchName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwPatriarchName);
                }
            }
        }

        public string CrwPatronym
        {
            get
            {
                // No pattern rule, so digits and symbols are stored as given.
                return Entity?.CrwPatronym;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwPatronym, value))
                    {
                        Entity.CrwPatronym = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwPatronym);
                }
            }
        }

        public bool CrwPayThroughSystem
        {
            get
            {
                // Returns false when there is no entity.
                return Entity != null && Entity.CrwPayThroughSystem;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwPayThroughSystem, value))
                    {
                        Entity.CrwPayThroughSystem = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwPayThroughSystem);
                }
            }
        }

        public string CrwPidOld
        {
            get
            {
                return Entity?.CrwPidOld;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only Entity.CrwPidOld. It does not set CrwPid.
                    if (!Equals(Entity.CrwPidOld, value))
                    {
                        Entity.CrwPidOld = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwPidOld);
                }
            }
        }

        public bool? CrwPlanningRestricted
        {
            get
            {
                // A nullable flag, so a missing entity and an entity with null both read as null.
                return Entity == null ? default(bool?) : Entity.CrwPlanningRestricted;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwPlanningRestricted, value))
                    {
                        Entity.CrwPlanningRestricted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwPlanningRestricted);
                }
            }
        }

        public bool? CrwReadyForPromotion
        {
            get
            {
                // This setter writes only this flag. It does not set RnkIdForPromotion or
                // CrewRankForPromotion.
                return Entity == null ? default(bool?) : Entity.CrwReadyForPromotion;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwReadyForPromotion, value))
                    {
                        Entity.CrwReadyForPromotion = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwReadyForPromotion);
                }
            }
        }

        public string CrwRequestedRank
        {
            get
            {
                // This setter writes only this field. The rank rule reads RnkId only.
                return Entity?.CrwRequestedRank;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwRequestedRank, value))
                    {
                        Entity.CrwRequestedRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwRequestedRank);
                }
            }
        }

        public bool CrwRestricted
        {
            get
            {
                // A plain bool, held apart from the nullable CrwPlanningRestricted.
                return Entity != null && Entity.CrwRestricted;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwRestricted, value))
                    {
                        Entity.CrwRestricted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwRestricted);
                }
            }
        }

        public string CrwSecondedOffice
        {
            get
            {
                // Plain pass-through with no rule.
                return Entity?.CrwSecondedOffice;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwSecondedOffice, value))
                    {
                        Entity.CrwSecondedOffice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwSecondedOffice);
                }
            }
        }

        /// <summary>
        /// Checked so that it is not later than today.
        /// </summary>
        public DateTime? CrwSeniorityDate
        {
            get
            {
                // Returns the date that the seniority rule compares with today.
                return Entity == null ? default(DateTime?) : Entity.CrwSeniorityDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwSeniorityDate, value))
                    {
                        Entity.CrwSeniorityDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwSeniorityDate);
                }
            }
        }

        public string CrwShoeWidth
        {
            get
            {
                // Held as text, unlike CrwShoeSize, which is an int?.
                return Entity?.CrwShoeWidth;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwShoeWidth, value))
                    {
                        Entity.CrwShoeWidth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwShoeWidth);
                }
            }
        }

        public string CrwSocialSecNo
        {
            get
            {
                return Entity?.CrwSocialSecNo;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only this field. It does not set CrwSocSecOrig.
                    if (!Equals(Entity.CrwSocialSecNo, value))
                    {
                        Entity.CrwSocialSecNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwSocialSecNo);
                }
            }
        }

        public string CrwSocSecOrig
        {
            get
            {
                return Entity?.CrwSocSecOrig;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only this field. It does not set CrwSocialSecNo.
                    if (!Equals(Entity.CrwSocSecOrig, value))
                    {
                        Entity.CrwSocSecOrig = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwSocSecOrig);
                }
            }
        }

        public string CrwSourceId
        {
            get
            {
                // Plain pass-through with no rule.
                return Entity?.CrwSourceId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwSourceId, value))
                    {
                        Entity.CrwSourceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwSourceId);
                }
            }
        }

        public string CrwSourceSystem
        {
            get
            {
                // Plain pass-through with no rule.
                return Entity?.CrwSourceSystem;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwSourceSystem, value))
                    {
                        Entity.CrwSourceSystem = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwSourceSystem);
                }
            }
        }

        public string CrwSpecSkills
        {
            get
            {
                // Free text, compared in full on each set.
                return Entity?.CrwSpecSkills;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwSpecSkills, value))
                    {
                        Entity.CrwSpecSkills = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwSpecSkills);
                }
            }
        }

        public int? CrwSweaterSize
        {
            get
            {
                // Returns null when there is no entity.
                return Entity == null ? default(int?) : Entity.CrwSweaterSize;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwSweaterSize, value))
                    {
                        Entity.CrwSweaterSize = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwSweaterSize);
                }
            }
        }

        public string CrwTaxNo
        {
            get
            {
                return Entity?.CrwTaxNo;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only this field. It does not set CrwTaxNoOrig.
                    if (!Equals(Entity.CrwTaxNo, value))
                    {
                        Entity.CrwTaxNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwTaxNo);
                }
            }
        }

        public string CrwTaxNoOrig
        {
            get
            {
                return Entity?.CrwTaxNoOrig;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only this field. It does not set CrwTaxNo.
                    if (!Equals(Entity.CrwTaxNoOrig, value))
                    {
                        Entity.CrwTaxNoOrig = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwTaxNoOrig);
                }
            }
        }

        public string CrwTelephone1
        {
            get
            {
                // Each of the four telephone properties maps to its own entity field, with no
                // format rule.
                return Entity?.CrwTelephone1;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwTelephone1, value))
                    {
                        Entity.CrwTelephone1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwTelephone1);
                }
            }
        }

        public string CrwTelephone2
        {
            get
            {
                // Returns null when there is no entity.
                return Entity?.CrwTelephone2;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwTelephone2, value))
                    {
                        Entity.CrwTelephone2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwTelephone2);
                }
            }
        }

        public string CrwTelephone3
        {
            get
            {
                // Returns null when there is no entity.
                return Entity?.CrwTelephone3;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwTelephone3, value))
                    {
                        Entity.CrwTelephone3 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwTelephone3);
                }
            }
        }

        public string CrwTelephone4
        {
            get
            {
                // Returns null when there is no entity.
                return Entity?.CrwTelephone4;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwTelephone4, value))
                    {
                        Entity.CrwTelephone4 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwTelephone4);
                }
            }
        }

        public string CrwTrainingManager
        {
            get
            {
                // Plain pass-through with no rule.
                return Entity?.CrwTrainingManager;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwTrainingManager, value))
                    {
                        Entity.CrwTrainingManager = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwTrainingManager);
                }
            }
        }

        public string CrwWageType
        {
            get
            {
                // The currency rule does not read this value. It checks CrwExpectedWage and
                // CrwExpectedWageCur only.
                return Entity?.CrwWageType;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwWageType, value))
                    {
                        Entity.CrwWageType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwWageType);
                }
            }
        }

        public int? CrwWaistMeasure
        {
            get
            {
                // Returns null when there is no entity.
                return Entity == null ? default(int?) : Entity.CrwWaistMeasure;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwWaistMeasure, value))
                    {
                        Entity.CrwWaistMeasure = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwWaistMeasure);
                }
            }
        }

        public string FltId
        {
            get
            {
                return Entity?.FltId;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only the FltId key. It does not set the Fleet object
                    // property.
                    if (!Equals(Entity.FltId, value))
                    {
                        Entity.FltId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FltId);
                }
            }
        }

        public string PopId
        {
            get
            {
                // Plain pass-through with no rule.
                return Entity?.PopId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PopId, value))
                    {
                        Entity.PopId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PopId);
                }
            }
        }

        public string RecruiterId
        {
            get
            {
                return Entity?.RecruiterId;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only Entity.RecruiterId. It does not set CplIdRecruiter.
                    if (!Equals(Entity.RecruiterId, value))
                    {
                        Entity.RecruiterId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecruiterId);
                }
            }
        }

        public string RetId
        {
            get
            {
                // Plain pass-through with no rule.
                return Entity?.RetId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RetId, value))
                    {
                        Entity.RetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RetId);
                }
            }
        }

        /// <summary>
        /// The rank rule, registered under SelectedRankItem, reads this value.
        /// </summary>
        public string RnkId
        {
            get
            {
                return Entity?.RnkId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }

                    // Only the RnkId notice is raised, while the rank rule is registered under
                    // SelectedRankItem.
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        public string RnkIdForPromotion
        {
            get
            {
                return Entity?.RnkIdForPromotion;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only the promotion rank key. It does not set
                    // CrewRankForPromotion.
                    if (!Equals(Entity.RnkIdForPromotion, value))
                    {
                        Entity.RnkIdForPromotion = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RnkIdForPromotion);
                }
            }
        }

        public string RecruitmentTmtId
        {
            get
            {
                // Plain pass-through with no rule.
                return Entity?.RecruitmentTmtId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecruitmentTmtId, value))
                    {
                        Entity.RecruitmentTmtId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecruitmentTmtId);
                }
            }
        }

        public bool IsOverrideValidation
        {
            get
            {
                // CreateValidationRules reads no part of this flag, so setting it does not change
                // any rule's result here.
                return Entity != null && Entity.IsOverrideValidation;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOverrideValidation, value))
                    {
                        Entity.IsOverrideValidation = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOverrideValidation);
                }
            }
        }

        public TitleDetails Title
        {
            get
            {
                return Entity?.Title;
            }

            set
            {
                if (Entity != null)
                {
                    // object.Equals calls the stored object's own Equals. Whether a new object
                    // with the same contents counts as a change therefore depends on how
                    // TitleDetails defines equality.
                    if (!Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Title);
                }
            }
        }

        public NextOfKinNationalityDetails Nationality
        {
            get
            {
                return Entity?.Nationality;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only the Nationality object. It does not set NatId, the
                    // value the nationality rule checks.
                    if (!Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Nationality);
                }
            }
        }

        public CrewRankDetails CrewRank
        {
            get
            {
                return Entity?.CrewRank;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only the CrewRank object. It does not set RnkId, the
                    // value the rank rule checks.
                    if (!Equals(Entity.CrewRank, value))
                    {
                        Entity.CrewRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewRank);
                }
            }
        }

        public CrewGenderDetails Gender
        {
            get
            {
                return Entity?.Gender;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only the Gender object. It does not set CrwGender, the
                    // value the gender rule checks.
                    if (!Equals(Entity.Gender, value))
                    {
                        Entity.Gender = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Gender);
                }
            }
        }

        public CrewRankDetails CrewRankForPromotion
        {
            get
            {
                // Returns null when there is no entity.
                return Entity?.CrewRankForPromotion;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewRankForPromotion, value))
                    {
                        Entity.CrewRankForPromotion = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewRankForPromotion);
                }
            }
        }

        public CountryDetails Country1
        {
            get
            {
                return Entity?.Country1;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only Country1. It does not set CrwOriginCountry.
                    if (!Equals(Entity.Country1, value))
                    {
                        Entity.Country1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Country1);
                }
            }
        }

        public MaritalStatusDetails MaritalStatu
        {
            get
            {
                return Entity?.MaritalStatu;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only the MaritalStatu object. It does not set
                    // CrwMarStatus.
                    if (!Equals(Entity.MaritalStatu, value))
                    {
                        Entity.MaritalStatu = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaritalStatu);
                }
            }
        }

        public CompanyDetailsEntity Company
        {
            get
            {
                return Entity?.Company;
            }

            set
            {
                if (Entity != null)
                {
                    // Company, Company1, Company2 and Company3 each map to their own entity field.
                    // Setting one does not set the others.
                    if (!Equals(Entity.Company, value))
                    {
                        Entity.Company = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Company);
                }
            }
        }

        public CompanyDetailsEntity Company1
        {
            get
            {
                // Returns null when there is no entity.
                return Entity?.Company1;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Company1, value))
                    {
                        Entity.Company1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Company1);
                }
            }
        }

        public CompanyDetailsEntity Company2
        {
            get
            {
                // Returns null when there is no entity.
                return Entity?.Company2;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Company2, value))
                    {
                        Entity.Company2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Company2);
                }
            }
        }

        public CompanyDetailsEntity Company3
        {
            get
            {
                // Returns null when there is no entity.
                return Entity?.Company3;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Company3, value))
                    {
                        Entity.Company3 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Company3);
                }
            }
        }

        public CrewPoolEntityDetails CrewPool
        {
            get
            {
                return Entity?.CrewPool;
            }

            set
            {
                if (Entity != null)
                {
                    // CrewPool and its three underscore-suffixed forms each map to their own
                    // entity field. This setter writes only CrewPool.
                    if (!Equals(Entity.CrewPool, value))
                    {
                        Entity.CrewPool = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewPool);
                }
            }
        }

        public CrewPoolEntityDetails CrewPool_
        {
            get
            {
                // Returns null when there is no entity.
                return Entity?.CrewPool_;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPool_, value))
                    {
                        Entity.CrewPool_ = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewPool_);
                }
            }
        }

        public CrewPoolEntityDetails CrewPool__
        {
            get
            {
                // Returns null when there is no entity.
                return Entity?.CrewPool__;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPool__, value))
                    {
                        Entity.CrewPool__ = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewPool__);
                }
            }
        }

        public CrewPoolEntityDetails CrewPool___
        {
            get
            {
                // Returns null when there is no entity.
                return Entity?.CrewPool___;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPool___, value))
                    {
                        Entity.CrewPool___ = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewPool___);
                }
            }
        }

        public FleetDetails Fleet
        {
            get
            {
                return Entity?.Fleet;
            }

            set
            {
                if (Entity != null)
                {
                    // This setter writes only the Fleet object. It does not set FltId.
                    if (!Equals(Entity.Fleet, value))
                    {
                        Entity.Fleet = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Fleet);
                }
            }
        }

        public CompanyDetailsEntity CompanyCoordinatingOffice
        {
            get
            {
                // Returns null when there is no entity.
                return Entity?.CompanyCoordinatingOffice;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyCoordinatingOffice, value))
                    {
                        Entity.CompanyCoordinatingOffice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyCoordinatingOffice);
                }
            }
        }

        public CompanyDetailsEntity CompanyDirectEmployment
        {
            get
            {
                return Entity?.CompanyDirectEmployment;
            }

            set
            {
                if (Entity != null)
                {
                    // The company rule does not read this object. It checks the
                    // CrwEmploymentEntity key.
                    if (!Equals(Entity.CompanyDirectEmployment, value))
                    {
                        Entity.CompanyDirectEmployment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyDirectEmployment);
                }
            }
        }

        public CompanyDetailsEntity CompanyThirdPartyAgent
        {
            get
            {
                return Entity?.CompanyThirdPartyAgent;
            }

            set
            {
                if (Entity != null)
                {
                    // The company rule does not read this object. It checks the
                    // CrwEmploymentEntity key.
                    if (!Equals(Entity.CompanyThirdPartyAgent, value))
                    {
                        Entity.CompanyThirdPartyAgent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyThirdPartyAgent);
                }
            }
        }


        #endregion :: Public Properties ::

        #region :: Public Methods ::

        /// <summary>
        /// Releases the selected rank item and drops the saved reply before the base clean-up.
        /// After this, GetSuccessCreateMessage can no longer read a personnel number.
        /// </summary>
        public override void Cleanup()
        {
            // Cleanup is called on the item before the reference is dropped. Dropping it first
            // would leave nothing to call it on.
            if (_selectedRankItem != null)
            {
                _selectedRankItem.Cleanup();
                _selectedRankItem = null;
            }
            _saveForCrewDetailResponse = null;
            // base.Cleanup runs last, after this class's own fields are cleared.
            base.Cleanup();
        }
        #endregion :: Public Methods ::

        public BaseScrollItem<SearchCrewRankResponse> SelectedRankItem
        {
            get { return _selectedRankItem; }
            set
            {
                // The value is written without an entity check or an equality check, and there is
                // no dirty call. RnkId is not changed, so the rank rule's input stays the same
                // unless RnkId is set separately.
                _selectedRankItem = value;
                RaisePropertyChanged(() => SelectedRankItem);
            }
        }
    }
}
