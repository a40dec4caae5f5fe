/*
 * Wraps a CrewPreview record so views can bind to it. Each property reads from and writes to the
 * wrapped Entity, calls AddConditionalIsDirty only when the stored value differs, and raises a
 * change notification. The constructor hands a new CrewPreview to BaseEntityWrapper and then runs
 * OnInitialised. That step masks the primary phone, mobile and email values in place by writing
 * them back through their own setters, then builds CrewFullName from the title and name parts.
 * CrewFullName lives in a private field rather than on the entity, so it is never part of the
 * dirty tracking and is not rebuilt when the name parts change.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{


    public partial class CrewPreviewViewModel : BaseEntityWrapper<CrewPreview>
    {
        /// <summary>
        /// Every wrapper property below follows the same pattern. With no entity the setter does
        /// nothing and raises no notification. When an entity is present, a change notification is
        /// always raised, but the dirty flag only changes when the value really differs.
        /// </summary>
        public string CrewId
        {
            // The null-conditional read yields null instead of throwing when no entity is wrapped,
            // so bound controls show an empty field.
            get => Entity?.CrewId;
            // Equals here is the static object.Equals, which for strings compares ordinally and
            // case-sensitively. Changing "ab" to "AB" calls AddConditionalIsDirty, and null
            // against an empty string also counts as a change.
            set
            {
                if (Entity != null)
                {
                    // The equality check keeps the record from being marked dirty when the same
                    // value is assigned again, for example by a binding refreshing itself.
                    if (!Equals(Entity.CrewId, value))
                    {
                        // The entity is updated before AddConditionalIsDirty runs, so anything
                        // that method inspects already sees the new value.
                        Entity.CrewId = value;
                        // Reached once per real change, not once per assignment: assigning the
                        // same value twice in a row gets here only the first time.
                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value has not changed. This lets
                    // bound controls re-read the value, for example to undo text that a user typed
                    // and that was then reverted.
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// LastName decides whether SetCrewFullName produces a display name at all. A
        /// whitespace-only value such as "  " counts as missing there.
        /// </summary>
        public string LastName
        {
            get => Entity?.LastName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }

                    // Only LastName is notified. CrewFullName is neither rebuilt nor notified, so
                    // a bound display name keeps the value built during OnInitialised.
                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        /// <summary>
        /// FirstName supplies the part after the comma in CrewFullName, but it is read only when
        /// SetCrewFullName runs at construction.
        /// </summary>
        public string FirstName
        {
            get => Entity?.FirstName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstName, value))
                    {
                        // A name that differs only by a trailing space, such as "Ann " against
                        // "Ann", is a different string here and marks the record dirty.
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FirstName);
                }
            }
        }
        /// <summary>
        /// A null MiddleName adds nothing when concatenated, which is why a built full name can end
        /// in a trailing space.
        /// </summary>
        public string MiddleName
        {
            get => Entity?.MiddleName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }
        /// <summary>
        /// Title is placed first in the full name and followed by a space, so a null Title leaves
        /// the name starting with a space.
        /// </summary>
        public string Title
        {
            get => Entity?.Title;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Title);
                }
            }
        }
        /// <summary>
        /// Unlike the other dates this one is a non-nullable DateTime, so a binding can replace the
        /// date but cannot clear it to empty.
        /// </summary>
        public DateTime DateOfBirth
        {
            // With no entity this returns the default DateTime, 01/01/0001, and not null. That
            // happens because the property type is not nullable.
            get => Entity?.DateOfBirth ?? new DateTime();
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. Assigning the same
                    // instant with a different Kind therefore does not call AddConditionalIsDirty,
                    // and the Kind on the entity stays as it was.
                    if (!Equals(Entity.DateOfBirth, value))
                    {
                        Entity.DateOfBirth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateOfBirth);
                }
            }
        }
        /// <summary>
        /// Nationality and NationalityId are stored as separate fields. Setting one leaves the
        /// other untouched, and nothing in this wrapper keeps them in step.
        /// </summary>
        public string Nationality
        {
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
        /// RankId is independent of Rank and RankShortCode. Changing the id does not refresh either
        /// of the other two.
        /// </summary>
        public string RankId
        {
            get => Entity?.RankId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }
        /// <summary>
        /// Rank is stored as given. Setting it does not look up or change RankId or RankShortCode.
        /// </summary>
        public string Rank
        {
            get => Entity?.Rank;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Rank);
                }
            }
        }
        /// <summary>
        /// The short code is compared case-sensitively, so "ab" replaced by "AB" is recorded as a
        /// change.
        /// </summary>
        public string RankShortCode
        {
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
        /// PCN is passed through to the entity property of the same name without any formatting.
        /// </summary>
        public string PCN
        {
            get => Entity?.PCN;
            set
            {
                if (Entity != null)
                {
                    // Comparison is exact, so "A1 " against "A1" counts as a change because of the
                    // trailing space.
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
        /// CrewCell follows the shared pattern with no extra rules. Null is accepted and stored.
        /// </summary>
        public string CrewCell
        {
            get => Entity?.CrewCell;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewCell, value))
                    {
                        Entity.CrewCell = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewCell);
                }
            }
        }
        /// <summary>
        /// ClientPool is stored exactly as assigned. An empty string and null are kept as distinct
        /// values.
        /// </summary>
        public string ClientPool
        {
            get => Entity?.ClientPool;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientPool, value))
                    {
                        Entity.ClientPool = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientPool);
                }
            }
        }
         
        /// <summary>
        /// This is a tri-state value: null means not recorded, which is different from false.
        /// </summary>
        public bool? OwnerSeafarer
        {
            // With no entity this also gives null, the same as a value that was never recorded, so
            // a bound control cannot tell the two cases apart.
            get => Entity?.OwnerSeafarer;
            set
            {
                if (Entity != null)
                {
                    // An unset bool? boxes to null, and object.Equals(null, null) is true.
                    // Clearing a value that is already null therefore calls nothing but the
                    // notification.
                    if (!Equals(Entity.OwnerSeafarer, value))
                    {
                        Entity.OwnerSeafarer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OwnerSeafarer);
                }
            }
        }
        /// <summary>
        /// ThirdPartyAgentId and ThirdPartyAgent are separate fields. Setting the id does not fill
        /// in or clear the name.
        /// </summary>
        public string ThirdPartyAgentId
        {
            get => Entity?.ThirdPartyAgentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ThirdPartyAgentId, value))
                    {
                        Entity.ThirdPartyAgentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ThirdPartyAgentId);
                }
            }
        }
        /// <summary>
        /// Stored as given, independent of ThirdPartyAgentId.
        /// </summary>
        public string ThirdPartyAgent
        {
            get => Entity?.ThirdPartyAgent;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ThirdPartyAgent, value))
                    {
                        Entity.ThirdPartyAgent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ThirdPartyAgent);
                }
            }
        }
        /// <summary>
        /// Going from null to false counts as a change here, because a boxed false is not equal to
        /// null.
        /// </summary>
        public bool? PayThroughSystem
        {
            get => Entity?.PayThroughSystem;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayThroughSystem, value))
                    {
                        Entity.PayThroughSystem = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayThroughSystem);
                }
            }
        }
        /// <summary>
        /// DirectEmploymentId is independent of DirectEmployment. Each setter touches only its own
        /// field on the entity.
        /// </summary>
        public string DirectEmploymentId
        {
            get => Entity?.DirectEmploymentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DirectEmploymentId, value))
                    {
                        Entity.DirectEmploymentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DirectEmploymentId);
                }
            }
        }
        /// <summary>
        /// Stored as given. Setting it does not update DirectEmploymentId.
        /// </summary>
        public string DirectEmployment
        {
            get => Entity?.DirectEmployment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DirectEmployment, value))
                    {
                        Entity.DirectEmployment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DirectEmployment);
                }
            }
        }
        /// <summary>
        /// NTBRStatus is free text here. No check limits it to a set of known values.
        /// </summary>
        public string NTBRStatus
        {
            get => Entity?.NTBRStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NTBRStatus, value))
                    {
                        Entity.NTBRStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NTBRStatus);
                }
            }
        }
        /// <summary>
        /// CrewEmailId is a different field from CrewPrimaryEmailId. OnInitialised does not mask
        /// it; it masks only CrewPrimaryEmailId.
        /// </summary>
        public string CrewEmailId
        {
            get => Entity?.CrewEmailId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewEmailId, value))
                    {
                        Entity.CrewEmailId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewEmailId);
                }
            }
        }
        /// <summary>
        /// CrewStatus and CrewFriendlyStatus are separate values. Changing one does not change the
        /// other.
        /// </summary>
        public string CrewStatus
        {
            get => Entity?.CrewStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewStatus, value))
                    {
                        Entity.CrewStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewStatus);
                }
            }
        }
        /// <summary>
        /// Stored as given, with no link to CrewStatus.
        /// </summary>
        public string CrewFriendlyStatus
        {
            get => Entity?.CrewFriendlyStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFriendlyStatus, value))
                    {
                        Entity.CrewFriendlyStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewFriendlyStatus);
                }
            }
        }
        /// <summary>
        /// A nullable date. Both a missing entity and an unset date read as null.
        /// </summary>
        public DateTime? ActiveServiceStartDate
        {
            get => Entity?.ActiveServiceStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActiveServiceStartDate, value))
                    {
                        Entity.ActiveServiceStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActiveServiceStartDate);
                }
            }
        }
        /// <summary>
        /// VesselName and VesselId are stored separately. Neither setter updates the other.
        /// </summary>
        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        /// <summary>
        /// After construction this may hold the masked, prefixed text rather than the digits.
        /// OnInitialised writes that form back through this setter and so onto the entity.
        /// </summary>
        public string CrewPrimaryMobileNumber
        {
            get => Entity?.CrewPrimaryMobileNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPrimaryMobileNumber, value))
                    {
                        Entity.CrewPrimaryMobileNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewPrimaryMobileNumber);
                }
            }
        }
        /// <summary>
        /// After construction this may hold the masked form, with only the first four characters
        /// readable, because SetPrimaryEmail writes it back through this setter.
        /// </summary>
        public string CrewPrimaryEmailId
        {
            get => Entity?.CrewPrimaryEmailId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPrimaryEmailId, value))
                    {
                        Entity.CrewPrimaryEmailId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewPrimaryEmailId);
                }
            }
        }
        /// <summary>
        /// SetPrimaryMobileNumber reads this prefix when it runs. Changing the prefix later does
        /// not alter the prefix already written into CrewPrimaryMobileNumber.
        /// </summary>
        public string CountryTelexPrefix
        {
            get => Entity?.CountryTelexPrefix;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryTelexPrefix, value))
                    {
                        Entity.CountryTelexPrefix = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CountryTelexPrefix);
                }
            }
        }
        /// <summary>
        /// EmploymentType is stored as text, so values differing only in letter case count as
        /// changes.
        /// </summary>
        public string EmploymentType
        {
            get => Entity?.EmploymentType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EmploymentType, value))
                    {
                        Entity.EmploymentType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EmploymentType);
                }
            }
        }
        /// <summary>
        /// Stored as given. It is not linked to CrewOffice in this wrapper.
        /// </summary>
        public string CrewCoordinatingOffice
        {
            get => Entity?.CrewCoordinatingOffice;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewCoordinatingOffice, value))
                    {
                        Entity.CrewCoordinatingOffice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewCoordinatingOffice);
                }
            }
        }
        /// <summary>
        /// Stored as given, independent of Nationality.
        /// </summary>
        public string NationalityId
        {
            get => Entity?.NationalityId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NationalityId);
                }
            }
        }
        /// <summary>
        /// CrewOffice is separate from CrewCoordinatingOffice. Each setter writes only its own
        /// field.
        /// </summary>
        public string CrewOffice
        {
            get => Entity?.CrewOffice;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewOffice, value))
                    {
                        Entity.CrewOffice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewOffice);
                }
            }
        }
        /// <summary>
        /// As with the mobile number, after construction this may hold the masked form with a
        /// prefix in front, not the original number.
        /// </summary>
        public string CrewPrimaryPhoneNumber
        {
            get => Entity?.CrewPrimaryPhoneNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPrimaryPhoneNumber, value))
                    {
                        Entity.CrewPrimaryPhoneNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewPrimaryPhoneNumber);
                }
            }
        }
        /// <summary>
        /// PlaceOfBirth follows the shared pattern with no extra rules.
        /// </summary>
        public string PlaceOfBirth
        {
            get => Entity?.PlaceOfBirth;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlaceOfBirth, value))
                    {
                        Entity.PlaceOfBirth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlaceOfBirth);
                }
            }
        }
        /// <summary>
        /// SetPrimaryPhoneNumber reads this prefix once, during construction. Later changes are not
        /// reflected in CrewPrimaryPhoneNumber.
        /// </summary>
        public string PhoneTelexPrefix
        {
            get => Entity?.PhoneTelexPrefix;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PhoneTelexPrefix, value))
                    {
                        Entity.PhoneTelexPrefix = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PhoneTelexPrefix);
                }
            }
        }
        /// <summary>
        /// Stored exactly as assigned. Comparison is case-sensitive.
        /// </summary>
        public string APIClientUserId
        {
            get => Entity?.APIClientUserId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.APIClientUserId, value))
                    {
                        Entity.APIClientUserId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => APIClientUserId);
                }
            }
        }
        /// <summary>
        /// The null default is kept. Zero is a separate value, and the code does not treat it as a
        /// missing one.
        /// </summary>
        public int? PlanningRestrictedStatusId
        {
            get => Entity?.PlanningRestrictedStatusId;
            set
            {
                if (Entity != null)
                {
                    // A boxed int compares by value. Assigning 3 over a stored 3 calls no dirty
                    // marking, while 0 over a stored null does.
                    if (!Equals(Entity.PlanningRestrictedStatusId, value))
                    {
                        Entity.PlanningRestrictedStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlanningRestrictedStatusId);
                }
            }
        }
        /// <summary>
        /// Going from null to false or true is a change. Going from null to null is not.
        /// </summary>
        public bool? ReadyForPromotion
        {
            get => Entity?.ReadyForPromotion;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReadyForPromotion, value))
                    {
                        Entity.ReadyForPromotion = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReadyForPromotion);
                }
            }
        }
        /// <summary>
        /// PromotableToRank is free text. It is not checked against RankId, Rank or BudgetedRank.
        /// </summary>
        public string PromotableToRank
        {
            get => Entity?.PromotableToRank;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PromotableToRank, value))
                    {
                        Entity.PromotableToRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PromotableToRank);
                }
            }
        }
    
        /// <summary>
        /// The one flag exposed as a plain bool, so a bound control can only hand back true or
        /// false and never null.
        /// </summary>
        public bool IsForceMedicalDisplay
        {
            // A null entity or a null flag both read as false here.
            get => Entity?.IsForceMedicalDisplay == true;
            set
            {
                if (Entity != null)
                {
                    // The flag is compared as stored on the entity against the new bool value. If
                    // the stored value is null, setting it to false counts as a change and marks
                    // the record dirty.
                    if (!Equals(Entity.IsForceMedicalDisplay, value))
                    {
                        // Once written, the entity holds a definite true or false. This property
                        // offers no way to set it back to null.
                        Entity.IsForceMedicalDisplay = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsForceMedicalDisplay);
                }
            }
        }
         
        /// <summary>
        /// Stored as given. A null date clears the signed date on the entity.
        /// </summary>
        public DateTime? SOPSignedDate
        {
            get => Entity?.SOPSignedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SOPSignedDate, value))
                    {
                        Entity.SOPSignedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SOPSignedDate);
                }
            }
        }
        /// <summary>
        /// SeamanBook is stored as text, so leading zeros and spaces are kept as typed.
        /// </summary>
        public string SeamanBook
        {
            get => Entity?.SeamanBook;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeamanBook, value))
                    {
                        Entity.SeamanBook = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SeamanBook);
                }
            }
        }
        /// <summary>
        /// CurrentSeniority and CompanySeniorityDate are independent. Setting one does not derive
        /// or adjust the other.
        /// </summary>
        public DateTime? CurrentSeniority
        {
            get => Entity?.CurrentSeniority;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentSeniority, value))
                    {
                        Entity.CurrentSeniority = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurrentSeniority);
                }
            }
        }
        /// <summary>
        /// Stored as given, with no link to CurrentSeniority.
        /// </summary>
        public DateTime? CompanySeniorityDate
        {
            get => Entity?.CompanySeniorityDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanySeniorityDate, value))
                    {
                        Entity.CompanySeniorityDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanySeniorityDate);
                }
            }
        }
        /// <summary>
        /// AvailableFrom and PreferredOnboard are stored as given. No relation between them or to
        /// other dates is checked here.
        /// </summary>
        public DateTime? AvailableFrom
        {
            get => Entity?.AvailableFrom;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AvailableFrom, value))
                    {
                        Entity.AvailableFrom = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AvailableFrom);
                }
            }
        }
        /// <summary>
        /// A nullable date, compared by ticks. Setting the same instant again calls no dirty
        /// marking.
        /// </summary>
        public DateTime? PreferredOnboard
        {
            get => Entity?.PreferredOnboard;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreferredOnboard, value))
                    {
                        Entity.PreferredOnboard = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreferredOnboard);
                }
            }
        }
        /// <summary>
        /// The number and its unit are separate properties. Changing LengthOfContract from 6 to 12
        /// leaves LengthofContractUnit as it was.
        /// </summary>
        public int? LengthOfContract
        {
            get => Entity?.LengthOfContract;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LengthOfContract, value))
                    {
                        Entity.LengthOfContract = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LengthOfContract);
                }
            }
        }
        /// <summary>
        /// Stored as given and compared case-sensitively with the current value.
        /// </summary>
        public string LengthofContractUnit
        {
            get => Entity?.LengthofContractUnit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LengthofContractUnit, value))
                    {
                        Entity.LengthofContractUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LengthofContractUnit);
                }
            }
        }
        /// <summary>
        /// Stored as text, so a value such as "00123" keeps its leading zeros.
        /// </summary>
        public string IndosCertificateNumber
        {
            get => Entity?.IndosCertificateNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndosCertificateNumber, value))
                    {
                        Entity.IndosCertificateNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndosCertificateNumber);
                }
            }
        }
        /// <summary>
        /// Stored as given, independent of VesselName.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// Stored as given. It is not validated or looked up here.
        /// </summary>
        public string CrewServiceId
        {
            get => Entity?.CrewServiceId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewServiceId, value))
                    {
                        Entity.CrewServiceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewServiceId);
                }
            }
        }
        /// <summary>
        /// Stored as given under this name, following the shared pattern.
        /// </summary>
        public string SvlId
        {
            get => Entity?.SvlId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SvlId, value))
                    {
                        Entity.SvlId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SvlId);
                }
            }
        }
        /// <summary>
        /// Unlike PlanningRestrictedStatusId, which is an int?, this id is text, so "01" and "1"
        /// count as different values.
        /// </summary>
        public string PlanningStatusId
        {
            get => Entity?.PlanningStatusId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningStatusId, value))
                    {
                        Entity.PlanningStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlanningStatusId);
                }
            }
        }
        /// <summary>
        /// Stored as given under this name, following the shared pattern.
        /// </summary>
        public string StsId
        {
            get => Entity?.StsId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StsId, value))
                    {
                        Entity.StsId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StsId);
                }
            }
        }
        /// <summary>
        /// A nullable date. Null is accepted and clears the value on the entity.
        /// </summary>
        public DateTime? CrewDueRelief
        {
            get => Entity?.CrewDueRelief;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewDueRelief, value))
                    {
                        Entity.CrewDueRelief = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewDueRelief);
                }
            }
        }
        /// <summary>
        /// BudgetedRankId is independent of RankId. Setting one never changes the other.
        /// </summary>
        public string BudgetedRankId
        {
            get => Entity?.BudgetedRankId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetedRankId, value))
                    {
                        Entity.BudgetedRankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetedRankId);
                }
            }
        }
        /// <summary>
        /// Stored as given, with no link to BudgetedRankId or Rank.
        /// </summary>
        public string BudgetedRank
        {
            get => Entity?.BudgetedRank;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetedRank, value))
                    {
                        Entity.BudgetedRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetedRank);
                }
            }
        }
        /// <summary>
        /// DepartmentId and DepartmentName are separate fields. Neither setter fills in the other.
        /// </summary>
        public string DepartmentId
        {
            get => Entity?.DepartmentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }
        /// <summary>
        /// Stored as given, independent of DepartmentId.
        /// </summary>
        public string DepartmentName
        {
            get => Entity?.DepartmentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }
        /// <summary>
        /// JobCode is free text, compared ordinally with the stored value.
        /// </summary>
        public string JobCode
        {
            get => Entity?.JobCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobCode, value))
                    {
                        Entity.JobCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobCode);
                }
            }
        }
        /// <summary>
        /// CostCenter, CostCenterId and CostCenterDesc are three separate values. Changing one
        /// leaves the other two untouched.
        /// </summary>
        public string CostCenter
        {
            get => Entity?.CostCenter;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CostCenter, value))
                    {
                        Entity.CostCenter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CostCenter);
                }
            }
        }
        /// <summary>
        /// CrewEmployeeId is separate from CrewId. Each setter writes only its own field.
        /// </summary>
        public string CrewEmployeeId
        {
            get => Entity?.CrewEmployeeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewEmployeeId, value))
                    {
                        Entity.CrewEmployeeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewEmployeeId);
                }
            }
        }
        /// <summary>
        /// Stored as given, independent of CostCenter and CostCenterDesc.
        /// </summary>
        public string CostCenterId
        {
            get => Entity?.CostCenterId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CostCenterId, value))
                    {
                        Entity.CostCenterId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CostCenterId);
                }
            }
        }
        /// <summary>
        /// Stored as given, with no link to CostCenterId.
        /// </summary>
        public string CostCenterDesc
        {
            get => Entity?.CostCenterDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CostCenterDesc, value))
                    {
                        Entity.CostCenterDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CostCenterDesc);
                }
            }
        }
        /// <summary>
        /// FleetId and FleetDescription are separate fields. Neither setter updates the other.
        /// </summary>
        public string FleetId
        {
            get => Entity?.FleetId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FleetId, value))
                    {
                        Entity.FleetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FleetId);
                }
            }
        }
        /// <summary>
        /// Stored as given, independent of FleetId.
        /// </summary>
        public string FleetDescription
        {
            get => Entity?.FleetDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FleetDescription, value))
                    {
                        Entity.FleetDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FleetDescription);
                }
            }
        }
        /// <summary>
        /// Stored as given. It is not linked to ReadyForPromotion or PromotableToRank in this
        /// wrapper.
        /// </summary>
        public string CrewPromotionHeaderId
        {
            get => Entity?.CrewPromotionHeaderId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPromotionHeaderId, value))
                    {
                        Entity.CrewPromotionHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewPromotionHeaderId);
                }
            }
        }
        /// <summary>
        /// Null, false and true are three distinct stored states. Moving between any two of them
        /// calls AddConditionalIsDirty.
        /// </summary>
        public bool? IsPlanningApplicable
        {
            get => Entity?.IsPlanningApplicable;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPlanningApplicable, value))
                    {
                        Entity.IsPlanningApplicable = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsPlanningApplicable);
                }
            }
        }
        /// <summary>
        /// Stored as given, following the shared pattern.
        /// </summary>
        public string RecruitmentTrackingId
        {
            get => Entity?.RecruitmentTrackingId;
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
        /// <summary>
        /// An ordinary stored property like the others: reading it has no side effect, and writing
        /// it follows the same change check.
        /// </summary>
        public string SetExternalRecordId
        {
            get => Entity?.SetExternalRecordId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetExternalRecordId, value))
                    {
                        Entity.SetExternalRecordId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SetExternalRecordId);
                }
            }
        }

        /// <summary>
        /// This is the field behind CrewFullName. It is only assigned through that property in
        /// SetCrewFullName and is not kept in step when the name parts change later.
        /// </summary>
        private string _crewFullName;

        /// <summary>
        /// Always wraps a new, empty CrewPreview. The flag is passed through to the base class and,
        /// going by its name, decides whether edits made from this point on are tracked for saving.
        /// </summary>
        public CrewPreviewViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
            new CrewPreview(), context,
            true, isStartMarkingDirty, true)
        { OnInitialised(); }

        /// <summary>
        /// Runs once from the constructor. The entity there is a new, empty CrewPreview, so the
        /// masking and the name only change anything if the base class or the properties have
        /// filled in values before this point.
        /// </summary>
        private void OnInitialised()
        {
           
            // Each masking step reads the value and writes it back through its property setter, so
            // it goes through the change check and may mark the wrapper dirty, depending on how
            // the base class was told to start marking changes. Running these again on an already
            // masked value would mask and prefix it a second time.
            SetPrimaryPhoneNumber();
            // The mobile number is handled independently of the phone number, so it is masked even
            // if the phone number was blank or too short.
            SetPrimaryMobileNumber();
            // The email step adds no prefix and keeps the first four characters rather than the
            // last four.
            SetPrimaryEmail(); 
            // The display name is built last, after the contact fields, and it only reads the name
            // parts. Reordering these calls does not change the result.
            SetCrewFullName();
            
        }
        /// <summary>
        /// Each read of CrewPrimaryPhoneNumber goes back to the entity, so the second assignment
        /// wraps the masked value from the first. For "0123456789" with prefix "44" the result is "
        /// (+44) XXXXXX6789", and two change notifications are raised on the way.
        /// </summary>
        private void SetPrimaryPhoneNumber()
        {
            // A number of four characters or fewer is left exactly as it is: it is not masked and
            // gets no prefix. Null, empty or whitespace-only values are also left alone.
            if (!string.IsNullOrWhiteSpace(CrewPrimaryPhoneNumber) && CrewPrimaryPhoneNumber.Length > 4)
            {
                // Keeps the last four characters as typed, whatever they are. Separators and
                // spaces are counted like digits.
                var last4 = CrewPrimaryPhoneNumber.Substring(CrewPrimaryPhoneNumber.Length - 4, 4);
                // Every character but the last four becomes 'X', so the length stays the same. For
                // example, "0123456789" becomes "XXXXXX6789".
                CrewPrimaryPhoneNumber = new string('X', CrewPrimaryPhoneNumber.Length - last4.Length) + last4;
                // The prefix is added after masking, so it is never masked. An empty or null
                // PhoneTelexPrefix still gives " (+) " in front. The stored value starts with a
                // space, and it replaces the real number on the entity.
                CrewPrimaryPhoneNumber = " (+" + PhoneTelexPrefix + ") " + CrewPrimaryPhoneNumber;
            }
        }
        /// <summary>
        /// Traced with "12345" and CountryTelexPrefix "1": last4 is "2345", the masked value is
        /// "X2345", and the stored result is " (+1) X2345".
        /// </summary>
        private void SetPrimaryMobileNumber()
        {
            // This follows the same rule as the phone number: values of four characters or fewer,
            // or blank ones, are left exactly as they are.
            if (!string.IsNullOrWhiteSpace(CrewPrimaryMobileNumber) && CrewPrimaryMobileNumber.Length > 4)
            {
                // The guard guarantees at least five characters, so the start index Length - 4 is
                // at least 1 and Substring cannot run past the end.
                var last4 = CrewPrimaryMobileNumber.Substring(CrewPrimaryMobileNumber.Length - 4, 4);
                // For example, "9876543210" becomes "XXXXXX3210". Only the length of the original
                // survives the masking.
                CrewPrimaryMobileNumber = new string('X', CrewPrimaryMobileNumber.Length - last4.Length) + last4;
                // The mobile number uses CountryTelexPrefix, while the phone number uses
                // PhoneTelexPrefix. Swapping them would put the wrong country code in front.
                CrewPrimaryMobileNumber = " (+" + CountryTelexPrefix + ") " + CrewPrimaryMobileNumber;
            }
        }
        /// <summary>
        /// Everything after the fourth character is replaced, including the at sign and the domain.
        /// For example "abcdefghij" becomes "abcdXXXXXX".
        /// </summary>
        private void SetPrimaryEmail()
        {
            // An address of four characters or fewer stays readable in full. Anything longer keeps
            // only its first four characters.
            if (!string.IsNullOrWhiteSpace(CrewPrimaryEmailId) && CrewPrimaryEmailId.Length > 4)
            {
                // The value is not trimmed, so leading spaces count toward the four kept
                // characters: "  abcdef" keeps "  ab".
                var first4 = CrewPrimaryEmailId.Substring(0, 4);
                // The mask keeps the original length, so the total number of characters in the
                // address can still be seen.
                var masked = new string('X', CrewPrimaryEmailId.Length - first4.Length);
                // The write goes through the CrewPrimaryEmailId setter, so the entity itself now
                // holds the masked address, not just the display.
                CrewPrimaryEmailId = first4 + masked;
            }
        }
        /// <summary>
        /// The name parts are read through the wrapper properties, so with no entity every part is
        /// null, LastName counts as blank and the result is an empty string.
        /// </summary>
        private void SetCrewFullName()
        {
            // Without a last name the display name is empty, even if the first name or title is
            // set. When a last name is present, missing parts leave their spaces behind. For
            // example, a null Title and MiddleName give " Smith, John ", with a space at the start
            // and the end.
            CrewFullName = string.IsNullOrWhiteSpace(LastName)
                ? string.Empty
                : Title + " " + LastName + ", " + FirstName + " " + MiddleName;
        }

        /// <summary>
        /// Not backed by the entity and not part of the dirty tracking. Its value exists only in
        /// this wrapper.
        /// </summary>
        public string CrewFullName
        {
            // Null until SetCrewFullName runs. Since the constructor runs it, a constructed
            // wrapper holds either an empty string or a built name.
            get { return _crewFullName; }
            // Unlike the entity-backed properties there is no equality check and no dirty marking.
            // Every assignment, even of the same text, raises a notification.
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }
    }
}
