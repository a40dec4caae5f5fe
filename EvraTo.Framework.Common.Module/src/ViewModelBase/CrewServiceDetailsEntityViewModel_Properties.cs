/*
 * Exposes each field of the wrapped CrewServiceDetailsEntity as a bindable property. Each getter
 * returns the entity value, or the type's default when Entity is null, and each setter does
 * nothing without an entity. Otherwise the setter compares with object.Equals, writes and calls
 * AddConditionalIsDirty only on a real change, and raises PropertyChanged on every write.
 * SetStartDate, SetEndDate, StsId and SetContractType add hooks from the business-logic part. A
 * Changing hook may rewrite the incoming value before the comparison, and a Changed hook runs
 * after the entity has been updated.
 */
using System;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewServiceDetailsEntityViewModel
    {
        #region Properties

        /// <summary>
        /// Read by both date rules; an overlap is reported only when IsOneDayOvelapPresent is
        /// false.
        /// </summary>
        public bool IsOverlapping
        {
            get { return this.Entity != null ? this.Entity.IsOverlapping : false; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals on two boxed bools compares values, so writing the current
                    // value leaves the dirty state untouched but still raises a notification.
                    if (!object.Equals(this.Entity.IsOverlapping, value))
                    {
                        this.Entity.IsOverlapping = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsOverlapping);
                }
            }
        }

        /// <summary>
        /// Returns false without an entity, so a binding evaluated before the entity exists sees an
        /// unchecked value.
        /// </summary>
        public bool IsOverrideValidateManagementAndSignOff
        {
            get { return this.Entity != null ? this.Entity.IsOverrideValidateManagementAndSignOff : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOverrideValidateManagementAndSignOff, value))
                    {
                        this.Entity.IsOverrideValidateManagementAndSignOff = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsOverrideValidateManagementAndSignOff);
                }
            }
        }

        /// <summary>
        /// When no entity exists, a write is dropped without any error and raises no notification.
        /// </summary>
        public bool IsOverrideValidationForSlot
        {
            get { return this.Entity != null ? this.Entity.IsOverrideValidationForSlot : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOverrideValidationForSlot, value))
                    {
                        this.Entity.IsOverrideValidationForSlot = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsOverrideValidationForSlot);
                }
            }
        }

        /// <summary>
        /// A changed value marks the record dirty through AddConditionalIsDirty from the base
        /// wrapper; an unchanged value only raises a notification.
        /// </summary>
        public bool IsCrewChangeOnVessel
        {
            get { return this.Entity != null ? this.Entity.IsCrewChangeOnVessel : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCrewChangeOnVessel, value))
                    {
                        this.Entity.IsCrewChangeOnVessel = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsCrewChangeOnVessel);
                }
            }
        }

        /// <summary>
        /// String comparison through object.Equals is ordinal and case-sensitive, so changing only
        /// the letter case counts as a change and marks the record dirty.
        /// </summary>
        public string VesselFlag
        {
            get { return this.Entity != null ? this.Entity.VesselFlag : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselFlag, value))
                    {
                        this.Entity.VesselFlag = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselFlag);
                }
            }
        }

        /// <summary>
        /// Gives false when the entity is absent, and ignores writes until an entity exists.
        /// </summary>
        public bool IsOverrideValidationForActiveInactive
        {
            get { return this.Entity != null ? this.Entity.IsOverrideValidationForActiveInactive : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOverrideValidationForActiveInactive, value))
                    {
                        this.Entity.IsOverrideValidationForActiveInactive = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsOverrideValidationForActiveInactive);
                }
            }
        }

        /// <summary>
        /// Null and an empty string differ under object.Equals, so replacing a null value with an
        /// empty one marks the record dirty.
        /// </summary>
        public string CcdId
        {
            get { return this.Entity != null ? this.Entity.CcdId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CcdId, value))
                    {
                        this.Entity.CcdId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CcdId);
                }
            }
        }

        /// <summary>
        /// Returns null without an entity. The setter stores the value as given, with no trimming
        /// and no conversion of null to empty.
        /// </summary>
        public string CchId
        {
            get { return this.Entity != null ? this.Entity.CchId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CchId, value))
                    {
                        this.Entity.CchId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CchId);
                }
            }
        }

        /// <summary>
        /// The entity holds the new value before the notification is raised, so handlers reading
        /// CoyId see the stored value.
        /// </summary>
        public string CoyId
        {
            get { return this.Entity != null ? this.Entity.CoyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// Sent as CrewId in the backdate request built by NavigateBackDateDialog.
        /// </summary>
        public string CrwId
        {
            get { return this.Entity != null ? this.Entity.CrwId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrwId, value))
                    {
                        this.Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CrwId);
                }
            }
        }

        /// <summary>
        /// Writing the same string again raises PropertyChanged but does not change the dirty
        /// state.
        /// </summary>
        public string CsaId
        {
            get { return this.Entity != null ? this.Entity.CsaId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CsaId, value))
                    {
                        this.Entity.CsaId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CsaId);
                }
            }
        }

        /// <summary>
        /// No validation rule is registered for it, so any value, including null, is accepted.
        /// </summary>
        public string CsyId
        {
            get { return this.Entity != null ? this.Entity.CsyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CsyId, value))
                    {
                        this.Entity.CsyId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CsyId);
                }
            }
        }

        /// <summary>
        /// Has no hook or rule: the setter only stores the value, marks the record dirty on a
        /// change and raises a notification.
        /// </summary>
        public string LnpIdJoiner
        {
            get { return this.Entity != null ? this.Entity.LnpIdJoiner : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LnpIdJoiner, value))
                    {
                        this.Entity.LnpIdJoiner = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LnpIdJoiner);
                }
            }
        }

        /// <summary>
        /// Same pattern as LnpIdJoiner, stored independently of it.
        /// </summary>
        public string LnpIdLeaver
        {
            get { return this.Entity != null ? this.Entity.LnpIdLeaver : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LnpIdLeaver, value))
                    {
                        this.Entity.LnpIdLeaver = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LnpIdLeaver);
                }
            }
        }

        /// <summary>
        /// Unlike RnkIdBudgeted, it has no validation rule.
        /// </summary>
        public string RnkId
        {
            get { return this.Entity != null ? this.Entity.RnkId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RnkId, value))
                    {
                        this.Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RnkId);
                }
            }
        }

        /// <summary>
        /// Required when StsId is the onboard status. The rule uses IsNullOrWhiteSpace, so
        /// whitespace-only values fail as well.
        /// </summary>
        public string RnkIdBudgeted
        {
            get { return this.Entity != null ? this.Entity.RnkIdBudgeted : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RnkIdBudgeted, value))
                    {
                        this.Entity.RnkIdBudgeted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RnkIdBudgeted);
                }
            }
        }

        /// <summary>
        /// Compared with cached enum keys in OnInitialised, the date hooks and the start date rule.
        /// Only Active and NotInactiveforPayment trigger the paid-up checks, and InactiveforPayment
        /// selects the pay-off reason note. Boxed int? values compare by value.
        /// </summary>
        public int? SasId
        {
            get { return this.Entity != null ? this.Entity.SasId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SasId, value))
                    {
                        this.Entity.SasId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SasId);
                }
            }
        }

        /// <summary>
        /// Stored without checks; the third-party requirement in validation is tested on
        /// SetContractCompany, not on this property.
        /// </summary>
        public string Set3rdPartyAgent
        {
            get { return this.Entity != null ? this.Entity.Set3rdPartyAgent : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Set3rdPartyAgent, value))
                    {
                        this.Entity.Set3rdPartyAgent = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Set3rdPartyAgent);
                }
            }
        }

        /// <summary>
        /// A plain bool, so the getter falls back to false when no entity exists.
        /// </summary>
        public bool SetActiveStatus
        {
            get { return this.Entity != null ? this.Entity.SetActiveStatus : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetActiveStatus, value))
                    {
                        this.Entity.SetActiveStatus = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetActiveStatus);
                }
            }
        }

        /// <summary>
        /// No hook runs on change; the value is stored and the record marked dirty like any other
        /// field.
        /// </summary>
        public bool SetCancelled
        {
            get { return this.Entity != null ? this.Entity.SetCancelled : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetCancelled, value))
                    {
                        this.Entity.SetCancelled = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetCancelled);
                }
            }
        }

        /// <summary>
        /// Fallback text for Notes in OnInitialised when no matching service note exists.
        /// </summary>
        public string SetComment
        {
            get { return this.Entity != null ? this.Entity.SetComment : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetComment, value))
                    {
                        this.Entity.SetComment = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetComment);
                }
            }
        }

        /// <summary>
        /// Nullable, so clearing it to null counts as a change from any number, including 0, and
        /// marks the record dirty.
        /// </summary>
        public int? SetContDays
        {
            get { return this.Entity != null ? this.Entity.SetContDays : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetContDays, value))
                    {
                        this.Entity.SetContDays = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetContDays);
                }
            }
        }

        /// <summary>
        /// Required when SetContractType is DirectEmployment or ThirdPartyAgency. Its notification
        /// is also raised when the contract type changes, so the rule is read again.
        /// </summary>
        public string SetContractCompany
        {
            get { return this.Entity != null ? this.Entity.SetContractCompany : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetContractCompany, value))
                    {
                        this.Entity.SetContractCompany = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetContractCompany);
                }
            }
        }

        /// <summary>
        /// Stored as given, with no link to SetContDays in these setters.
        /// </summary>
        public string SetContractLengthUnit
        {
            get { return this.Entity != null ? this.Entity.SetContractLengthUnit : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetContractLengthUnit, value))
                    {
                        this.Entity.SetContractLengthUnit = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetContractLengthUnit);
                }
            }
        }

        /// <summary>
        /// One of the four properties here with a hook: a real change calls
        /// OnSetContractTypeChanged.
        /// </summary>
        public string SetContractType
        {
            get { return this.Entity != null ? this.Entity.SetContractType : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetContractType, value))
                    {
                        this.Entity.SetContractType = value;
                        AddConditionalIsDirty();
                        // Runs only on an actual change, after the entity holds the new type, so
                        // the refreshed SetContractCompany rule sees it.
                        OnSetContractTypeChanged();
                    }
                    this.RaisePropertyChanged(() => SetContractType);
                }
            }
        }

        /// <summary>
        /// A null or empty value is stored as is; there is no default substitution.
        /// </summary>
        public string SetCoordOffice
        {
            get { return this.Entity != null ? this.Entity.SetCoordOffice : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetCoordOffice, value))
                    {
                        this.Entity.SetCoordOffice = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetCoordOffice);
                }
            }
        }

        /// <summary>
        /// The comparison is case-sensitive, so a value differing only in case marks the record
        /// dirty.
        /// </summary>
        public string SetCrwCmpId
        {
            get { return this.Entity != null ? this.Entity.SetCrwCmpId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetCrwCmpId, value))
                    {
                        this.Entity.SetCrwCmpId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetCrwCmpId);
                }
            }
        }

        /// <summary>
        /// Has no validation rule; any string, including an empty one, is accepted.
        /// </summary>
        public string SetDisportId
        {
            get { return this.Entity != null ? this.Entity.SetDisportId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetDisportId, value))
                    {
                        this.Entity.SetDisportId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetDisportId);
                }
            }
        }

        /// <summary>
        /// Nullable int: 0 and null are different values, so switching between them counts as a
        /// change.
        /// </summary>
        public int? SetDpclass
        {
            get { return this.Entity != null ? this.Entity.SetDpclass : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetDpclass, value))
                    {
                        this.Entity.SetDpclass = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetDpclass);
                }
            }
        }

        /// <summary>
        /// Boxed int? values compare by numeric value, so writing the same number again only raises
        /// a notification.
        /// </summary>
        public int? SetDpdays
        {
            get { return this.Entity != null ? this.Entity.SetDpdays : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetDpdays, value))
                    {
                        this.Entity.SetDpdays = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetDpdays);
                }
            }
        }

        /// <summary>
        /// Stored without trimming, so trailing spaces make a different value and mark the record
        /// dirty.
        /// </summary>
        public string SetDplocation
        {
            get { return this.Entity != null ? this.Entity.SetDplocation : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetDplocation, value))
                    {
                        this.Entity.SetDplocation = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetDplocation);
                }
            }
        }

        /// <summary>
        /// Null without an entity; writes before an entity exists are lost.
        /// </summary>
        public int? SetDptype
        {
            get { return this.Entity != null ? this.Entity.SetDptype : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetDptype, value))
                    {
                        this.Entity.SetDptype = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetDptype);
                }
            }
        }

        /// <summary>
        /// The Changing hook runs before the comparison and cuts a Local or Utc value to its date.
        /// Writing the same day at another time then compares equal, so it neither marks the record
        /// dirty nor runs the Changed hook.
        /// </summary>
        public DateTime? SetEndDate
        {
            get { return this.Entity != null ? this.Entity.SetEndDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    // The value passed by ref may be replaced here, so the comparison and the
                    // stored value both use the normalised date.
                    OnSetEndDateChanging(ref value);
                    if (!object.Equals(this.Entity.SetEndDate, value))
                    {
                        this.Entity.SetEndDate = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the new value. The hook may write the
                        // property again to revert it, and that nested write finishes before the
                        // notification below.
                        OnSetEndDateChanged();
                    }
                    this.RaisePropertyChanged(() => SetEndDate);
                }
            }
        }

        /// <summary>
        /// A nullable number stored as given; nothing here recalculates dates from it.
        /// </summary>
        public int? SetExtension
        {
            get { return this.Entity != null ? this.Entity.SetExtension : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetExtension, value))
                    {
                        this.Entity.SetExtension = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetExtension);
                }
            }
        }

        /// <summary>
        /// Stored independently of SetExtension; neither setter checks the other.
        /// </summary>
        public string SetExtensionUnit
        {
            get { return this.Entity != null ? this.Entity.SetExtensionUnit : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetExtensionUnit, value))
                    {
                        this.Entity.SetExtensionUnit = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetExtensionUnit);
                }
            }
        }

        /// <summary>
        /// A plain pass-through that marks the record dirty only on a real change.
        /// </summary>
        public string SetExternalRecordId
        {
            get { return this.Entity != null ? this.Entity.SetExternalRecordId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetExternalRecordId, value))
                    {
                        this.Entity.SetExternalRecordId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetExternalRecordId);
                }
            }
        }

        /// <summary>
        /// A blank SetId marks an unsaved record, for which NavigateBackDateDialog sends a TempId.
        /// SetId itself goes into both the backdate request and the dialog parameter.
        /// </summary>
        public string SetId
        {
            get { return this.Entity != null ? this.Entity.SetId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetId, value))
                    {
                        this.Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetId);
                }
            }
        }

        /// <summary>
        /// Null and empty are distinct, so clearing a null value to empty marks the record dirty.
        /// </summary>
        public string SetIdexternal
        {
            get { return this.Entity != null ? this.Entity.SetIdexternal : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetIdexternal, value))
                    {
                        this.Entity.SetIdexternal = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetIdexternal);
                }
            }
        }

        /// <summary>
        /// Returns null without an entity and ignores writes until one exists.
        /// </summary>
        public string SetIdRelieving
        {
            get { return this.Entity != null ? this.Entity.SetIdRelieving : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetIdRelieving, value))
                    {
                        this.Entity.SetIdRelieving = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetIdRelieving);
                }
            }
        }

        /// <summary>
        /// Case-sensitive ordinal comparison decides whether the record becomes dirty.
        /// </summary>
        public string SetIdTransit
        {
            get { return this.Entity != null ? this.Entity.SetIdTransit : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetIdTransit, value))
                    {
                        this.Entity.SetIdTransit = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetIdTransit);
                }
            }
        }

        /// <summary>
        /// Stored exactly as given, with no trimming.
        /// </summary>
        public string SetInvoiceTo
        {
            get { return this.Entity != null ? this.Entity.SetInvoiceTo : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetInvoiceTo, value))
                    {
                        this.Entity.SetInvoiceTo = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetInvoiceTo);
                }
            }
        }

        /// <summary>
        /// A bool? has three states, and null and false are different values, so switching between
        /// them marks the record dirty.
        /// </summary>
        public bool? SetIsRankChangedOnBoard
        {
            get { return this.Entity != null ? this.Entity.SetIsRankChangedOnBoard : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetIsRankChangedOnBoard, value))
                    {
                        this.Entity.SetIsRankChangedOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetIsRankChangedOnBoard);
                }
            }
        }

        /// <summary>
        /// Nullable like SetIsRankChangedOnBoard; without an entity the getter yields null, not
        /// false.
        /// </summary>
        public bool? SetLastvessel
        {
            get { return this.Entity != null ? this.Entity.SetLastvessel : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetLastvessel, value))
                    {
                        this.Entity.SetLastvessel = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetLastvessel);
                }
            }
        }

        /// <summary>
        /// Boxed decimals compare by numeric value, so writing 1.00 over a stored 1.0 is not a
        /// change and leaves the dirty state alone.
        /// </summary>
        public decimal? SetLeaveAccrued
        {
            get { return this.Entity != null ? this.Entity.SetLeaveAccrued : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetLeaveAccrued, value))
                    {
                        this.Entity.SetLeaveAccrued = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetLeaveAccrued);
                }
            }
        }

        /// <summary>
        /// Same decimal comparison as SetLeaveAccrued; a null value differs from 0.
        /// </summary>
        public decimal? SetLeaveAdjust
        {
            get { return this.Entity != null ? this.Entity.SetLeaveAdjust : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetLeaveAdjust, value))
                    {
                        this.Entity.SetLeaveAdjust = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetLeaveAdjust);
                }
            }
        }

        /// <summary>
        /// Stored independently of SetLeaveAdjust; neither setter checks the other.
        /// </summary>
        public string SetLeaveAdjustNote
        {
            get { return this.Entity != null ? this.Entity.SetLeaveAdjustNote : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetLeaveAdjustNote, value))
                    {
                        this.Entity.SetLeaveAdjustNote = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetLeaveAdjustNote);
                }
            }
        }

        /// <summary>
        /// Tri-state: null, false and true are each distinct values for the dirty check.
        /// </summary>
        public bool? SetLeaveCalc
        {
            get { return this.Entity != null ? this.Entity.SetLeaveCalc : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetLeaveCalc, value))
                    {
                        this.Entity.SetLeaveCalc = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetLeaveCalc);
                }
            }
        }

        /// <summary>
        /// Decimal comparison by value, so changing only the trailing zeros is not a change.
        /// </summary>
        public decimal? SetLeaveRatio
        {
            get { return this.Entity != null ? this.Entity.SetLeaveRatio : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetLeaveRatio, value))
                    {
                        this.Entity.SetLeaveRatio = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetLeaveRatio);
                }
            }
        }

        /// <summary>
        /// DateTime comparison ignores Kind and compares ticks, so a value that differs only in
        /// Kind is not a change. Unlike the start and end dates, no normalisation runs, so the time
        /// part is kept.
        /// </summary>
        public DateTime? SetLfpd
        {
            get { return this.Entity != null ? this.Entity.SetLfpd : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetLfpd, value))
                    {
                        this.Entity.SetLfpd = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetLfpd);
                }
            }
        }

        /// <summary>
        /// A plain pass-through with no hook and no rule.
        /// </summary>
        public string SetLoadPortId
        {
            get { return this.Entity != null ? this.Entity.SetLoadPortId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetLoadPortId, value))
                    {
                        this.Entity.SetLoadPortId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetLoadPortId);
                }
            }
        }

        /// <summary>
        /// Stored as given; writing the same text again raises only a notification.
        /// </summary>
        public string SetLocation
        {
            get { return this.Entity != null ? this.Entity.SetLocation : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetLocation, value))
                    {
                        this.Entity.SetLocation = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetLocation);
                }
            }
        }

        /// <summary>
        /// Stored as given; it is not derived from the service dates here.
        /// </summary>
        public int? SetMonthsOnboard
        {
            get { return this.Entity != null ? this.Entity.SetMonthsOnboard : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetMonthsOnboard, value))
                    {
                        this.Entity.SetMonthsOnboard = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetMonthsOnboard);
                }
            }
        }

        /// <summary>
        /// Null without an entity; the setter takes any string.
        /// </summary>
        public string SetOfficeSignOffBy
        {
            get { return this.Entity != null ? this.Entity.SetOfficeSignOffBy : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetOfficeSignOffBy, value))
                    {
                        this.Entity.SetOfficeSignOffBy = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetOfficeSignOffBy);
                }
            }
        }

        /// <summary>
        /// Keeps its time part, because no normalisation hook is attached to it.
        /// </summary>
        public DateTime? SetOfficeSignOffDate
        {
            get { return this.Entity != null ? this.Entity.SetOfficeSignOffDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetOfficeSignOffDate, value))
                    {
                        this.Entity.SetOfficeSignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetOfficeSignOffDate);
                }
            }
        }

        /// <summary>
        /// Stored as given; changing it does not affect IsOverlapping or the overlap rule.
        /// </summary>
        public int? SetOverlapDays
        {
            get { return this.Entity != null ? this.Entity.SetOverlapDays : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetOverlapDays, value))
                    {
                        this.Entity.SetOverlapDays = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetOverlapDays);
                }
            }
        }

        /// <summary>
        /// Null and empty differ for the dirty check.
        /// </summary>
        public string SetOverlapId
        {
            get { return this.Entity != null ? this.Entity.SetOverlapId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetOverlapId, value))
                    {
                        this.Entity.SetOverlapId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetOverlapId);
                }
            }
        }

        /// <summary>
        /// When true, the end date hook refuses any end date change for paid permanent employees
        /// without the payroll-edit permission, whatever the new date.
        /// </summary>
        public bool SetPaidUpFully
        {
            get { return this.Entity != null ? this.Entity.SetPaidUpFully : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetPaidUpFully, value))
                    {
                        this.Entity.SetPaidUpFully = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetPaidUpFully);
                }
            }
        }

        /// <summary>
        /// A value here enables both paid-up date checks and the backdate confirmation. Its date
        /// part is shown in the alert text, formatted with Constants.ApplicationDateFormat.
        /// </summary>
        public DateTime? SetPaidUpToDate
        {
            get { return this.Entity != null ? this.Entity.SetPaidUpToDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetPaidUpToDate, value))
                    {
                        this.Entity.SetPaidUpToDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetPaidUpToDate);
                }
            }
        }

        /// <summary>
        /// A plain bool, so it reads false without an entity.
        /// </summary>
        public bool SetPayable
        {
            get { return this.Entity != null ? this.Entity.SetPayable : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetPayable, value))
                    {
                        this.Entity.SetPayable = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetPayable);
                }
            }
        }

        /// <summary>
        /// Keeps both date and time; no hook normalises it.
        /// </summary>
        public DateTime? SetPayRunTo
        {
            get { return this.Entity != null ? this.Entity.SetPayRunTo : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetPayRunTo, value))
                    {
                        this.Entity.SetPayRunTo = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetPayRunTo);
                }
            }
        }

        /// <summary>
        /// A nullable int: 0 and null are different values, so switching between them marks the
        /// record dirty.
        /// </summary>
        public int? SetPlanningSearchType
        {
            get { return this.Entity != null ? this.Entity.SetPlanningSearchType : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetPlanningSearchType, value))
                    {
                        this.Entity.SetPlanningSearchType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetPlanningSearchType);
                }
            }
        }

        /// <summary>
        /// Reads false without an entity; a write of the current value only raises a notification.
        /// </summary>
        public bool SetPreviousExp
        {
            get { return this.Entity != null ? this.Entity.SetPreviousExp : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetPreviousExp, value))
                    {
                        this.Entity.SetPreviousExp = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetPreviousExp);
                }
            }
        }

        /// <summary>
        /// Accepts any string, including null and empty.
        /// </summary>
        public string SetRelieverId
        {
            get { return this.Entity != null ? this.Entity.SetRelieverId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetRelieverId, value))
                    {
                        this.Entity.SetRelieverId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetRelieverId);
                }
            }
        }

        /// <summary>
        /// Separate from SetEndDate: no normalisation, no payroll check and no sea-day update run
        /// when it changes.
        /// </summary>
        public DateTime? SetRequestedEndDate
        {
            get { return this.Entity != null ? this.Entity.SetRequestedEndDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetRequestedEndDate, value))
                    {
                        this.Entity.SetRequestedEndDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetRequestedEndDate);
                }
            }
        }

        /// <summary>
        /// Written by UpdateDays after date edits; that write still goes through the usual dirty
        /// marking.
        /// </summary>
        public int? SetSeaDays
        {
            get { return this.Entity != null ? this.Entity.SetSeaDays : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetSeaDays, value))
                    {
                        this.Entity.SetSeaDays = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetSeaDays);
                }
            }
        }

        /// <summary>
        /// A plain bool pass-through with false as the fallback.
        /// </summary>
        public bool SetSeconded
        {
            get { return this.Entity != null ? this.Entity.SetSeconded : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetSeconded, value))
                    {
                        this.Entity.SetSeconded = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetSeconded);
                }
            }
        }

        /// <summary>
        /// Stored without trimming or validation.
        /// </summary>
        public string SetSignOnLoc
        {
            get { return this.Entity != null ? this.Entity.SetSignOnLoc : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetSignOnLoc, value))
                    {
                        this.Entity.SetSignOnLoc = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetSignOnLoc);
                }
            }
        }

        /// <summary>
        /// Null without an entity; writes are ignored until one exists.
        /// </summary>
        public string SetSmo
        {
            get { return this.Entity != null ? this.Entity.SetSmo : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetSmo, value))
                    {
                        this.Entity.SetSmo = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetSmo);
                }
            }
        }

        /// <summary>
        /// The comparison is case-sensitive, so changing only capitalisation marks the record
        /// dirty.
        /// </summary>
        public string SetSrvCompanyName
        {
            get { return this.Entity != null ? this.Entity.SetSrvCompanyName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetSrvCompanyName, value))
                    {
                        this.Entity.SetSrvCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetSrvCompanyName);
                }
            }
        }

        /// <summary>
        /// Mirrors SetEndDate: the value is normalised before the comparison, then
        /// OnSetStartDateChanged runs after a real change. That hook may revert the value, and it
        /// recomputes SetSeaDays.
        /// </summary>
        public DateTime? SetStartDate
        {
            get { return this.Entity != null ? this.Entity.SetStartDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Runs even when the value will turn out equal, because the comparison below
                    // must use the normalised date.
                    OnSetStartDateChanging(ref value);
                    if (!object.Equals(this.Entity.SetStartDate, value))
                    {
                        this.Entity.SetStartDate = value;
                        AddConditionalIsDirty();
                        // Called only after the entity already holds the new value, so the payroll
                        // check compares the edited date against _setStartDateOnLoad.
                        OnSetStartDateChanged();
                    }
                    this.RaisePropertyChanged(() => SetStartDate);
                }
            }
        }

        /// <summary>
        /// A plain pass-through; the contract-company rule does not read it.
        /// </summary>
        public string SetSupplierId
        {
            get { return this.Entity != null ? this.Entity.SetSupplierId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetSupplierId, value))
                    {
                        this.Entity.SetSupplierId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetSupplierId);
                }
            }
        }

        /// <summary>
        /// Nullable, so clearing it to null counts as a change from any number.
        /// </summary>
        public int? SetTravelHome
        {
            get { return this.Entity != null ? this.Entity.SetTravelHome : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetTravelHome, value))
                    {
                        this.Entity.SetTravelHome = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetTravelHome);
                }
            }
        }

        /// <summary>
        /// Stored independently of SetTravelHome.
        /// </summary>
        public int? SetTravelOut
        {
            get { return this.Entity != null ? this.Entity.SetTravelOut : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetTravelOut, value))
                    {
                        this.Entity.SetTravelOut = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetTravelOut);
                }
            }
        }

        /// <summary>
        /// Stored as given; nothing here fills it in automatically.
        /// </summary>
        public string SetUpdatedBy
        {
            get { return this.Entity != null ? this.Entity.SetUpdatedBy : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetUpdatedBy, value))
                    {
                        this.Entity.SetUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetUpdatedBy);
                }
            }
        }

        /// <summary>
        /// Not nullable, so without an entity the getter yields default(DateTime), which is
        /// DateTime.MinValue, not null.
        /// </summary>
        public DateTime SetUpdatedOn
        {
            get { return this.Entity != null ? this.Entity.SetUpdatedOn : default(DateTime); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetUpdatedOn, value))
                    {
                        this.Entity.SetUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetUpdatedOn);
                }
            }
        }

        /// <summary>
        /// Nullable date with no normalisation, so the time part is kept.
        /// </summary>
        public DateTime? SetUtcupdatedOn
        {
            get { return this.Entity != null ? this.Entity.SetUtcupdatedOn : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetUtcupdatedOn, value))
                    {
                        this.Entity.SetUtcupdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetUtcupdatedOn);
                }
            }
        }

        /// <summary>
        /// Tri-state bool?: null, false and true each count as different values.
        /// </summary>
        public bool? SetValidated
        {
            get { return this.Entity != null ? this.Entity.SetValidated : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetValidated, value))
                    {
                        this.Entity.SetValidated = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetValidated);
                }
            }
        }

        /// <summary>
        /// Required when IsOnboard is true. The rule uses IsNullOrEmpty, so a whitespace-only value
        /// passes.
        /// </summary>
        public string SetVesClient
        {
            get { return this.Entity != null ? this.Entity.SetVesClient : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetVesClient, value))
                    {
                        this.Entity.SetVesClient = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetVesClient);
                }
            }
        }

        /// <summary>
        /// Set to SetEndDate by the end date hook whenever an onboard service's end date changes.
        /// That write goes through this setter, so it also marks the record dirty.
        /// </summary>
        public DateTime? SetWagesEnd
        {
            get { return this.Entity != null ? this.Entity.SetWagesEnd : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetWagesEnd, value))
                    {
                        this.Entity.SetWagesEnd = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetWagesEnd);
                }
            }
        }

        /// <summary>
        /// Set to SetStartDate by the start date hook for onboard services, through this setter.
        /// </summary>
        public DateTime? SetWagesStart
        {
            get { return this.Entity != null ? this.Entity.SetWagesStart : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetWagesStart, value))
                    {
                        this.Entity.SetWagesStart = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetWagesStart);
                }
            }
        }

        /// <summary>
        /// Nullable flag; null differs from false for the dirty check.
        /// </summary>
        public bool? SetWageStartLook
        {
            get { return this.Entity != null ? this.Entity.SetWageStartLook : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetWageStartLook, value))
                    {
                        this.Entity.SetWageStartLook = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetWageStartLook);
                }
            }
        }

        /// <summary>
        /// Required for onboard services, checked with IsNullOrEmpty.
        /// </summary>
        public string SgtId
        {
            get { return this.Entity != null ? this.Entity.SgtId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SgtId, value))
                    {
                        this.Entity.SgtId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SgtId);
                }
            }
        }

        /// <summary>
        /// The Changing hook turns null into an empty string before the comparison, so writing null
        /// over an empty status is not a change. A real change recomputes IsOnboard before the
        /// notification.
        /// </summary>
        public string StsId
        {
            get { return this.Entity != null ? this.Entity.StsId : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnStsIdChanging(ref value);
                    if (!object.Equals(this.Entity.StsId, value))
                    {
                        this.Entity.StsId = value;
                        AddConditionalIsDirty();
                        OnStsIdChanged();
                    }
                    this.RaisePropertyChanged(() => StsId);
                }
            }
        }

        /// <summary>
        /// Compared with its on-load snapshot by the confirmation prompt, RollBackDetails and the
        /// leave-lock rule; no hook runs here.
        /// </summary>
        public string StxId
        {
            get { return this.Entity != null ? this.Entity.StxId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StxId, value))
                    {
                        this.Entity.StxId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StxId);
                }
            }
        }

        /// <summary>
        /// A plain pass-through with no hook or rule.
        /// </summary>
        public string SvlId
        {
            get { return this.Entity != null ? this.Entity.SvlId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SvlId, value))
                    {
                        this.Entity.SvlId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SvlId);
                }
            }
        }

        /// <summary>
        /// Checked by the VesId rule, which applies only to onboard services.
        /// </summary>
        public string VesId
        {
            get { return this.Entity != null ? this.Entity.VesId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Stored independently of VesId; neither setter updates the other.
        /// </summary>
        public string VesIdInvoice
        {
            get { return this.Entity != null ? this.Entity.VesIdInvoice : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesIdInvoice, value))
                    {
                        this.Entity.VesIdInvoice = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesIdInvoice);
                }
            }
        }

        /// <summary>
        /// Null without an entity; any string is accepted.
        /// </summary>
        public string WelnerenId
        {
            get { return this.Entity != null ? this.Entity.WelnerenId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WelnerenId, value))
                    {
                        this.Entity.WelnerenId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WelnerenId);
                }
            }
        }

        /// <summary>
        /// The management type rule does not read this property; it checks the separate
        /// SelectedVmoId instead.
        /// </summary>
        public string VmoId
        {
            get { return this.Entity != null ? this.Entity.VmoId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VmoId, value))
                    {
                        this.Entity.VmoId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VmoId);
                }
            }
        }

        /// <summary>
        /// A plain pass-through; no rule or hook involves it.
        /// </summary>
        public string VtyId
        {
            get { return this.Entity != null ? this.Entity.VtyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VtyId, value))
                    {
                        this.Entity.VtyId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VtyId);
                }
            }
        }

        /// <summary>
        /// For reference types, object.Equals calls the type's Equals, which means reference
        /// equality unless the type overrides it. So assigning a new instance can count as a change
        /// even when its contents match.
        /// </summary>
        public CrewMovementType CrewMovementType
        {
            get { return this.Entity != null ? this.Entity.CrewMovementType : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewMovementType, value))
                    {
                        this.Entity.CrewMovementType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CrewMovementType);
                }
            }
        }

        /// <summary>
        /// Filled from Vessel by SetCrewServiceVesselDetails for services that are not onboard.
        /// </summary>
        public VesselDetailsEntity Vessel1
        {
            get { return this.Entity != null ? this.Entity.Vessel1 : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Vessel1, value))
                    {
                        this.Entity.Vessel1 = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Vessel1);
                }
            }
        }

        /// <summary>
        /// Source for Vessel1 in SetCrewServiceVesselDetails. The notification names the view-model
        /// property through this.Vessel.
        /// </summary>
        public VesselDetailsEntity Vessel
        {
            get { return this.Entity != null ? this.Entity.Vessel : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Vessel, value))
                    {
                        this.Entity.Vessel = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Vessel);
                }
            }
        }

        /// <summary>
        /// Replacing the object marks the record dirty, but changing members of the existing object
        /// does not go through this setter.
        /// </summary>
        public VestypeDetails Vestype
        {
            get { return this.Entity != null ? this.Entity.Vestype : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Vestype, value))
                    {
                        this.Entity.Vestype = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Vestype);
                }
            }
        }

        /// <summary>
        /// Compared by Equals on the object; assigning the same instance again only raises a
        /// notification.
        /// </summary>
        public CompanyDetailsEntity CompanyCrewVesselClient
        {
            get { return this.Entity != null ? this.Entity.CompanyCrewVesselClient : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CompanyCrewVesselClient, value))
                    {
                        this.Entity.CompanyCrewVesselClient = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CompanyCrewVesselClient);
                }
            }
        }

        /// <summary>
        /// Separate from CrewRankBudgeted; assigning one does not update the other.
        /// </summary>
        public CrewRankDetails CrewRank
        {
            get { return this.Entity != null ? this.Entity.CrewRank : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewRank, value))
                    {
                        this.Entity.CrewRank = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CrewRank);
                }
            }
        }

        /// <summary>
        /// Held independently of RnkIdBudgeted; only the id is validated.
        /// </summary>
        public CrewRankDetails CrewRankBudgeted
        {
            get { return this.Entity != null ? this.Entity.CrewRankBudgeted : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewRankBudgeted, value))
                    {
                        this.Entity.CrewRankBudgeted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CrewRankBudgeted);
                }
            }
        }

        /// <summary>
        /// Replacing the object goes through the dirty check; the SgtId rule validates the id, not
        /// this object.
        /// </summary>
        public CrewSignOffTypeDetailsEntity CrewSignOffType
        {
            get { return this.Entity != null ? this.Entity.CrewSignOffType : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewSignOffType, value))
                    {
                        this.Entity.CrewSignOffType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CrewSignOffType);
                }
            }
        }

        /// <summary>
        /// Stored independently of SetLoadPortId in these setters.
        /// </summary>
        public PortDetailsEntity PortLoadPort
        {
            get { return this.Entity != null ? this.Entity.PortLoadPort : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortLoadPort, value))
                    {
                        this.Entity.PortLoadPort = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PortLoadPort);
                }
            }
        }

        /// <summary>
        /// Stored independently of SetDisportId; neither setter syncs the other.
        /// </summary>
        public PortDetailsEntity PortDisport
        {
            get { return this.Entity != null ? this.Entity.PortDisport : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortDisport, value))
                    {
                        this.Entity.PortDisport = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PortDisport);
                }
            }
        }

        /// <summary>
        /// Only replacing the whole object marks the record dirty; edits inside it bypass this
        /// setter.
        /// </summary>
        public ServiceRecordCrewPersonalDetails CrewPersonalDetail
        {
            get { return this.Entity != null ? this.Entity.CrewPersonalDetail : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewPersonalDetail, value))
                    {
                        this.Entity.CrewPersonalDetail = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CrewPersonalDetail);
                }
            }
        }

        #endregion
    }
}
