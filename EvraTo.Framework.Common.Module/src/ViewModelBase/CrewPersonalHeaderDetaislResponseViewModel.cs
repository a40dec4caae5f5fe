/*
 * Wraps one crew header record (CrewPersonalHeaderDetaislResponse) as a bindable view model. Most
 * properties pass straight through to the wrapped entity, returning null or false when there is
 * none; on write they update the entity, mark the model dirty on a real change and raise
 * PropertyChanged. A second group of display-only values lives in private fields and is filled by
 * OnInitialised: the employment icon and tooltip, the icon colours, the age, INDoS visibility and
 * the not-to-be-re-employed geometry. The constructor runs OnInitialised on the empty starting
 * entity, and OnEntityChanged runs it again once a real record is set. These derived values are
 * snapshots that stay as they are until the entity is replaced, while NotToBeReEmployedValue and
 * CrewPrimaryEmailTooltip are recomputed on every read.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewPersonalHeaderDetaislResponseViewModel : BaseEntityWrapper<CrewPersonalHeaderDetaislResponse>
    {
        #region Variables
        /// <summary>
        /// Backing store for IconToolTip. Only SetCrewEmploymentDetails writes it, so it stays null
        /// until an entity with one of the three known employment type keys has been seen.
        /// </summary>
        private string _iconToolTip;
        /// <summary>
        /// Holds the employment icon key for Icons. It is written together with _iconToolTip under
        /// the same rule, so the two always come from the same EmploymentIcons member.
        /// </summary>
        private string _icons;
        /// <summary>
        /// Employment icon colour. It keeps the KPI type's default value until a known employment
        /// type is seen, and each known type then writes Blue.
        /// </summary>
        private KPI _employmentIconColor;
        /// <summary>
        /// Mobile icon colour. Every OnInitialised run writes it, so unlike the employment values
        /// it never carries over a result from a previous entity.
        /// </summary>
        private KPI _crewMobileDetailsIconForegroundColor;
        /// <summary>
        /// Age in whole years. It is nullable so that it reads null until an entity with a birth
        /// date has been processed, and it is never set back to null afterwards.
        /// </summary>
        private int? _crewAge;
        /// <summary>
        /// PCN colour, set to Green or Blue on every OnInitialised run.
        /// </summary>
        private KPI _crewPCNColor;
        /// <summary>
        /// INDoS document visibility, recalculated from NatId on every OnInitialised run.
        /// </summary>
        private bool _isShowIDOSDocument;
        /// <summary>
        /// Geometry resource key for the not-to-be-re-employed icon. OnInitialised always sets it
        /// to one of two literal keys.
        /// </summary>
        private string _notToBeReEmployedIcon;
        /// <summary>
        /// Returns the icon key only when CrsId equals the not-to-be-re-employed key. Otherwise,
        /// including when there is no entity, it returns null.
        /// </summary>
        public string NotToBeReEmployedValue
        {
            // This is evaluated on each read, so it follows the current CrsId. The CrsId setter
            // raises a notification only for CrsId, so a binding to this property is not told to
            // refresh.
            get
            {
                // Because of the explicit null test, an entity without a CrsId never counts as a
                // match, whatever GetKeyValue returns.
                if (CrsId != null && CrsId == EnumsHelper.GetKeyValue(NotToBeReEmployedId.NotToBeReEmployedId))
                {
                    // The result is both the flag and the content: a non-null value is the key
                    // string of the icon enum member, so there is no separate boolean to keep in
                    // step.
                    return EnumsHelper.GetKeyValue(NotToBeReEmployedIdIcon.NotToBeReEmployedIdIcon);
                }
                return null;

            }
        }

        /// <summary>
        /// Example: with PrimaryEmailId "X" the tooltip reads "Send email - X", and with null,
        /// empty or whitespace it is just "Send email". As with the getter above, nothing raises a
        /// notification for it when the address changes.
        /// </summary>
        public string CrewPrimaryEmailTooltip
        {
            get
            {
                var crewPrimaryEmailTooltip = "Send email";
                // A whitespace-only address counts as absent, so the tooltip never ends in " - "
                // followed by blanks.
                if (!string.IsNullOrWhiteSpace(PrimaryEmailId))
                {
                    crewPrimaryEmailTooltip = crewPrimaryEmailTooltip + " - " + PrimaryEmailId;
                }

                return crewPrimaryEmailTooltip;
            }
        }

        /// <summary>
        /// Maps the employment type key to an icon key, tooltip text and colour. The three known
        /// types all use blue and differ only in icon and tooltip. Any other value leaves the
        /// existing values in place.
        /// </summary>
        private void SetCrewEmploymentDetails()
        {
            // The enum type needs its full namespace because inside this class the bare name
            // CrewEmploymentType means the string property of that name. Each branch compares the
            // stored key with the enum member's key string by ordinary string equality, and the
            // first match wins.
            if (CrewEmploymentType == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Crew.CrewEmploymentType.ThirdPartyEmployment))
            {
                // The icon key and the tooltip come from the same EmploymentIcons member, so the
                // picture and its hover text match. Each of the three setters raises its own
                // PropertyChanged, so one match produces three notifications.
                Icons = EnumsHelper.GetKeyValue(EmploymentIcons.ThirdPartyAgent);
                IconToolTip = EnumsHelper.GetDescription(EmploymentIcons.ThirdPartyAgent);
                EmploymentIconColor = KPI.Blue;
            }
            else if (CrewEmploymentType == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Crew.CrewEmploymentType.DOCEmployment))
            {
                // DOCEmployment is shown with the DirectEmployment icon. The enum names differ, so
                // both sides of this mapping must be changed together.
                Icons = EnumsHelper.GetKeyValue(EmploymentIcons.DirectEmployment);
                IconToolTip = EnumsHelper.GetDescription(EmploymentIcons.DirectEmployment);
                EmploymentIconColor = KPI.Blue;
            }
            else if (CrewEmploymentType == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Crew.CrewEmploymentType.BareBoat))
            {
                // BareBoat employment is shown with the Owner icon and its description.
                Icons = EnumsHelper.GetKeyValue(EmploymentIcons.Owner);
                IconToolTip = EnumsHelper.GetDescription(EmploymentIcons.Owner);
                EmploymentIconColor = KPI.Blue;
            }
        }
       
        /// <summary>
        /// Builds a surname-first name, e.g. "Smith, John Paul", or "Smith, John" when there are no
        /// middle names. A blank forename or surname gives an empty string, never null.
        /// Whitespace-only middle names are treated as missing.
        /// </summary>
        private string GetFullName()
        {
            // Starts empty, so every path that fails the name tests ends with an empty string
            // rather than null.
            string s = string.Empty;
            // All three parts are present here. For example, surname "Doe", forename "Ann" and
            // middle names "Lee Kay" give "Doe, Ann Lee Kay". The middle names are appended as
            // stored, including any inner or surrounding spaces.
            if (!string.IsNullOrWhiteSpace(CrewForeName) && !string.IsNullOrWhiteSpace(CrewSurname) && !string.IsNullOrWhiteSpace(CrewMiddleNames))
            {
                return CrewSurname + ", " + CrewForeName + " " + CrewMiddleNames;
            }
            // Reached only when the first test failed. Repeating the forename and surname tests
            // means a blank forename or surname still falls through when middle names exist:
            // forename "", surname "Doe", middle "Lee" returns the empty string.
            if (!string.IsNullOrWhiteSpace(CrewForeName) && !string.IsNullOrWhiteSpace(CrewSurname) && string.IsNullOrWhiteSpace(CrewMiddleNames))
            {
                return CrewSurname + ", " + CrewForeName;
            }
            // Returned when the forename or surname is null, empty or whitespace. Middle names
            // never produce a name on their own.
            return s;

        }
        #endregion
        #region Properties
        /// <summary>
        /// All wrapped properties follow this pattern. With no entity, the getter returns null or
        /// false and the setter does nothing. The dirty mark is added only when the value actually
        /// changes, comparing with object.Equals. PropertyChanged is raised even when the value is
        /// unchanged.
        /// </summary>
        public string CrewSurname
        {
            // Every wrapped getter reads the live entity field on each call, so replacing the
            // entity changes what all of them return without any copying here.
            get
            {
                if (Entity != null)
                    return Entity.CrewSurname;
                // Null here covers both "no entity" and "entity field is null", and a caller
                // cannot tell the two apart.
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals compares strings by value. Assigning an identical
                    // string does not mark the model dirty, but null and an empty string count as
                    // different, so switching between them does.
                    if (!Equals(Entity.CrewSurname, value))
                    {
                        Entity.CrewSurname = value;
                        // Called only inside the changed branch, so repeating an identical write
                        // adds no dirty mark.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewSurname);
                }
            }
        }
        /// <summary>
        /// Used together with CrewSurname by GetFullName. Both must be non-blank for a name to be
        /// built.
        /// </summary>
        public string CrewForeName
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewForeName;
                // With no entity this returns null, which GetFullName treats the same as a blank
                // forename.
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewForeName, value))
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }
        public string CrewMiddleNames
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewMiddleNames;
                // Only whether this value is null or whitespace decides between the two name
                // formats in GetFullName.
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMiddleNames, value))
                    {
                        Entity.CrewMiddleNames = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleNames);
                }
            }
        }
        /// <summary>
        /// Source for CrewAge, which is computed at initialisation and when the entity is replaced.
        /// </summary>
        public DateTime? CrewDob
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewDob;
                // Because this returns null without an entity, OnInitialised leaves CrewAge
                // unassigned in that case.
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    // For DateTime? the comparison uses DateTime equality on ticks. A different
                    // time of day on the same calendar date counts as a change, while DateTimeKind
                    // is not compared.
                    if (!Equals(Entity.CrewDob, value))
                    {
                        Entity.CrewDob = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewDob);
                }
            }
        }
        /// <summary>
        /// Source for IsShowIDOSDocument, which needs exactly "IND".
        /// </summary>
        public string NatId
        {
            get
            {
                if (Entity != null)
                    return Entity.NatId;
                // Null here makes IsShowIDOSDocument false, because OnInitialised tests for null
                // or whitespace before comparing.
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NatId, value))
                    {
                        Entity.NatId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NatId);
                }
            }
        }
        /// <summary>
        /// Source for CrewPCNColor: green when present, blue when blank.
        /// </summary>
        public string CrewPcn
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewPcn;
                // A null or blank value here gives the Blue PCN colour when OnInitialised runs.
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPcn, value))
                    {
                        Entity.CrewPcn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPcn);
                }
            }
        }
        public string CrewManagementOff
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewManagementOff;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewManagementOff, value))
                    {
                        Entity.CrewManagementOff = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewManagementOff);
                }
            }
        }
        /// <summary>
        /// Compared with the not-to-be-re-employed key in NotToBeReEmployedValue.
        /// </summary>
        public string CrsId
        {
            get
            {
                if (Entity != null)
                    return Entity.CrsId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    // Setting CrsId refreshes only its own binding. NotToBeReEmployedValue reads
                    // it again only when something asks for that property.
                    if (!Equals(Entity.CrsId, value))
                    {
                        Entity.CrsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrsId);
                }
            }
        }
        /// <summary>
        /// Holds a key compared against the employment type keys in SetCrewEmploymentDetails.
        /// </summary>
        public string CrewEmploymentType
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewEmploymentType;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    // A new employment type updates the entity and the dirty state but not Icons,
                    // IconToolTip or EmploymentIconColor. Those follow only when OnInitialised
                    // runs again.
                    if (!Equals(Entity.CrewEmploymentType, value))
                    {
                        Entity.CrewEmploymentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewEmploymentType);
                }
            }
        }
        public string CrewCityBirth
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewCityBirth;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewCityBirth, value))
                    {
                        Entity.CrewCityBirth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewCityBirth);
                }
            }
        }
        public int? CrewPlanRestrictType
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewPlanRestrictType;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    // The nullable int is compared by value after boxing, so null and 0 are
                    // different and switching between them marks the model dirty.
                    if (!Equals(Entity.CrewPlanRestrictType, value))
                    {
                        Entity.CrewPlanRestrictType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPlanRestrictType);
                }
            }
        }
        public string PromotableToRank
        {
            get
            {
                if (Entity != null)
                    return Entity.PromotableToRank;
                return null;
            }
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
        public bool IsForceMedicalDisplay
        {
            get
            {
                // After OnInitialised has run, the stored flag already reflects the permission
                // rule. This getter therefore returns the filtered value, not necessarily the one
                // originally loaded.
                if (Entity != null)
                    return Entity.IsForceMedicalDisplay;
                return false;
            }
            set
            {
                if (Entity != null)
                {
                    // OnInitialised writes through this setter. A record loaded with the flag true
                    // for a user without the permission is changed to false and goes through the
                    // same dirty check as a user edit.
                    if (!Equals(Entity.IsForceMedicalDisplay, value))
                    {
                        Entity.IsForceMedicalDisplay = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsForceMedicalDisplay);
                }
            }
        }
        public DateTime? CrewSeniorityDate
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewSeniorityDate;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewSeniorityDate, value))
                    {
                        Entity.CrewSeniorityDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewSeniorityDate);
                }
            }
        }
        public string CrewEmployeeNo
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewEmployeeNo;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewEmployeeNo, value))
                    {
                        Entity.CrewEmployeeNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewEmployeeNo);
                }
            }
        }
        public string CrewNationalityDesc
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewNationalityDesc;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewNationalityDesc, value))
                    {
                        Entity.CrewNationalityDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewNationalityDesc);
                }
            }
        }
        public string PersonalRankDesc
        {
            get
            {
                if (Entity != null)
                    return Entity.PersonalRankDesc;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PersonalRankDesc, value))
                    {
                        Entity.PersonalRankDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PersonalRankDesc);
                }
            }
        }
        public string PersonalRankShortCode
        {
            get
            {
                if (Entity != null)
                    return Entity.PersonalRankShortCode;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PersonalRankShortCode, value))
                    {
                        Entity.PersonalRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PersonalRankShortCode);
                }
            }
        }
        public string CrewMobCellDesc
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewMobCellDesc;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMobCellDesc, value))
                    {
                        Entity.CrewMobCellDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMobCellDesc);
                }
            }
        }
        public string CrewOwnerPoolId
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewOwnerPoolId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewOwnerPoolId, value))
                    {
                        Entity.CrewOwnerPoolId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewOwnerPoolId);
                }
            }
        }
        public string CrewOwnerPoolDesc
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewOwnerPoolDesc;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewOwnerPoolDesc, value))
                    {
                        Entity.CrewOwnerPoolDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewOwnerPoolDesc);
                }
            }
        }
        public string MovementTypeDesc
        {
            get
            {
                if (Entity != null)
                    return Entity.MovementTypeDesc;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MovementTypeDesc, value))
                    {
                        Entity.MovementTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MovementTypeDesc);
                }
            }
        }
        public DateTime? ServiceStartDate
        {
            get
            {
                if (Entity != null)
                    return Entity.ServiceStartDate;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceStartDate, value))
                    {
                        Entity.ServiceStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceStartDate);
                }
            }
        }
        public string VesselName
        {
            get
            {
                if (Entity != null)
                    return Entity.VesselName;
                return null;
            }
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
        public DateTime? SOPSignedDate
        {
            get
            {
                if (Entity != null)
                    return Entity.SOPSignedDate;
                return null;
            }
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
        public string SeamanBook
        {
            get
            {
                if (Entity != null)
                    return Entity.SeamanBook;
                return null;
            }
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
        public DateTime? AvailableFrom
        {
            get
            {
                if (Entity != null)
                    return Entity.AvailableFrom;
                return null;
            }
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
        public DateTime? PreferredOnboard
        {
            get
            {
                if (Entity != null)
                    return Entity.PreferredOnboard;
                return null;
            }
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
        /// The contract length is a nullable number, and its unit is kept separately in
        /// LengthOfContractUnit. The two are set independently, each with its own dirty check and
        /// notification.
        /// </summary>
        public int? LengthOfContract
        {
            get
            {
                if (Entity != null)
                    return Entity.LengthOfContract;
                return null;
            }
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
        public string LengthOfContractUnit
        {
            get
            {
                if (Entity != null)
                    return Entity.LengthOfContractUnit;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LengthOfContractUnit, value))
                    {
                        Entity.LengthOfContractUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LengthOfContractUnit);
                }
            }
        }
        public string CrewPermanentContractId
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewPermanentContractId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPermanentContractId, value))
                    {
                        Entity.CrewPermanentContractId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPermanentContractId);
                }
            }
        }
        public string IndosCertificateNumber
        {
            get
            {
                if (Entity != null)
                    return Entity.IndosCertificateNumber;
                return null;
            }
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
        public string CrewServiceId
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewServiceId;
                return null;
            }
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
        public string JobCode
        {
            get
            {
                if (Entity != null)
                    return Entity.JobCode;
                return null;
            }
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
        public string CostCenterDesc
        {
            get
            {
                if (Entity != null)
                    return Entity.CostCenterDesc;
                return null;
            }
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
        public string FleetDescription
        {
            get
            {
                if (Entity != null)
                    return Entity.FleetDescription;
                return null;
            }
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
        public string CrewPromotionStatusDesc
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewPromotionStatusDesc;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPromotionStatusDesc, value))
                    {
                        Entity.CrewPromotionStatusDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPromotionStatusDesc);
                }
            }
        }
        public string CrewPromotionStatusColor
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewPromotionStatusColor;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPromotionStatusColor, value))
                    {
                        Entity.CrewPromotionStatusColor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPromotionStatusColor);
                }
            }
        }
        /// <summary>
        /// Read in OnInitialised to choose the mobile icon colour. Changing it later does not update
        /// the colour until the entity is replaced.
        /// </summary>
        public bool IsCrewMobileUser
        {
            get
            {
                // Without an entity this is false, so OnInitialised treats the record as a
                // non-mobile user and picks Blue.
                if (Entity != null)
                    return Entity.IsCrewMobileUser;
                return false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrewMobileUser, value))
                    {
                        Entity.IsCrewMobileUser = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewMobileUser);
                }
            }
        }
        public bool IsCrewPartiallyVaccinated
        {
            get
            {
                if (Entity != null)
                    return Entity.IsCrewPartiallyVaccinated;
                return false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrewPartiallyVaccinated, value))
                    {
                        Entity.IsCrewPartiallyVaccinated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewPartiallyVaccinated);
                }
            }
        }
        public bool IsCrewVaccineDetailsPresent
        {
            get
            {
                if (Entity != null)
                    return Entity.IsCrewVaccineDetailsPresent;
                return false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrewVaccineDetailsPresent, value))
                    {
                        Entity.IsCrewVaccineDetailsPresent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewVaccineDetailsPresent);
                }
            }
        }
        public bool IsCrewCompatibleIconVisible
        {
            get
            {
                if (Entity != null)
                    return Entity.IsCrewCompatibleIconVisible;
                return false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrewCompatibleIconVisible, value))
                    {
                        Entity.IsCrewCompatibleIconVisible = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewCompatibleIconVisible);
                }
            }
        }
        /// <summary>
        /// Feeds CrewPrimaryEmailTooltip, but changing it does not raise a change notification for
        /// the tooltip.
        /// </summary>
        public string PrimaryEmailId
        {
            get
            {
                if (Entity != null)
                    return Entity.PrimaryEmailId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PrimaryEmailId, value))
                    {
                        Entity.PrimaryEmailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrimaryEmailId);
                }
            }
        }
        public string CrewRecruitmentTrackingId
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewRecruitmentTrackingId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewRecruitmentTrackingId, value))
                    {
                        Entity.CrewRecruitmentTrackingId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewRecruitmentTrackingId);
                }
            }
        }
        public string STSId
        {
            get
            {
                if (Entity != null)
                    return Entity.STSId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.STSId, value))
                    {
                        Entity.STSId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => STSId);
                }
            }
        }
        public bool? CanIsEstimated
        {
            get
            {
                // A three-state value: null means either no entity or no value in the entity. For
                // the dirty check, null, false and true are all distinct.
                if (Entity != null)
                    return Entity.CanIsEstimated;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CanIsEstimated, value))
                    {
                        Entity.CanIsEstimated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanIsEstimated);
                }
            }
        }
        public string CrewAvailabilityNotificationId
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewAvailabilityNotificationId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewAvailabilityNotificationId, value))
                    {
                        Entity.CrewAvailabilityNotificationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewAvailabilityNotificationId);
                }
            }
        }
        public bool IsCrewPrimaryAddressPresent
        {
            get
            {
                if (Entity != null)
                    return Entity.IsCrewPrimaryAddressPresent;
                return false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrewPrimaryAddressPresent, value))
                    {
                        Entity.IsCrewPrimaryAddressPresent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewPrimaryAddressPresent);
                }
            }
        }
        public string UserId
        {
            get
            {
                if (Entity != null)
                    return Entity.UserId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserId);
                }
            }
        }
        public string SiteType
        {
            get
            {
                if (Entity != null)
                    return Entity.SiteType;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SiteType, value))
                    {
                        Entity.SiteType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteType);
                }
            }
        }
        public bool IsPlanningApplicable
        {
            get
            {
                if (Entity != null)
                    return Entity.IsPlanningApplicable;
                return false;
            }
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
        public string CrewPromotionHeaderId
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewPromotionHeaderId;
                return null;
            }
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
        public string DepartmentId
        {
            get
            {
                if (Entity != null)
                    return Entity.DepartmentId;
                return null;
            }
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
        public string DepartmentName
        {
            get
            {
                if (Entity != null)
                    return Entity.DepartmentName;
                return null;
            }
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
        public string CrewPrimaryMobileNumber
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewPrimaryMobileNumber;
                return null;
            }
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
        /// Compared against the MustNotLose key to choose the not-to-be-re-employed icon.
        /// </summary>
        public string NTBRStatusId
        {
            get
            {
                // With no entity this returns null, which does not equal the MustNotLose key
                // string, so the second geometry is chosen.
                if (Entity != null)
                    return Entity.NTBRStatusId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    // Changing the status here does not swap NotToBeReEmployedIcon, which is
                    // chosen only in OnInitialised.
                    if (!Equals(Entity.NTBRStatusId, value))
                    {
                        Entity.NTBRStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NTBRStatusId);
                }
            }
        }
        public string NTBRShortCode
        {
            get
            {
                if (Entity != null)
                    return Entity.NTBRShortCode;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NTBRShortCode, value))
                    {
                        Entity.NTBRShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NTBRShortCode);
                }
            }
        }
        public string NTBRStatusDesc
        {
            get
            {
                if (Entity != null)
                    return Entity.NTBRStatusDesc;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NTBRStatusDesc, value))
                    {
                        Entity.NTBRStatusDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NTBRStatusDesc);
                }
            }
        }
        public string NTBRColorCode
        {
            get
            {
                if (Entity != null)
                    return Entity.NTBRColorCode;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NTBRColorCode, value))
                    {
                        Entity.NTBRColorCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NTBRColorCode);
                }
            }
        }
        public bool IsCrewPromotionExcluded
        {
            get
            {
                if (Entity != null)
                    return Entity.IsCrewPromotionExcluded;
                return false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrewPromotionExcluded, value))
                    {
                        Entity.IsCrewPromotionExcluded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewPromotionExcluded);
                }
            }
        }
        public DateTime? CrewPromotionNextAssesment
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewPromotionNextAssesment;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPromotionNextAssesment, value))
                    {
                        Entity.CrewPromotionNextAssesment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPromotionNextAssesment);
                }
            }
        }
        public string CrewPromotionExcludedRemarks
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewPromotionExcludedRemarks;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPromotionExcludedRemarks, value))
                    {
                        Entity.CrewPromotionExcludedRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPromotionExcludedRemarks);
                }
            }
        }
        public int? TotalActiveBenefits
        {
            get
            {
                if (Entity != null)
                    return Entity.TotalActiveBenefits;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalActiveBenefits, value))
                    {
                        Entity.TotalActiveBenefits = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalActiveBenefits);
                }
            }
        }
        public DateTime? DataConsentDate
        {
            get
            {
                if (Entity != null)
                    return Entity.DataConsentDate;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DataConsentDate, value))
                    {
                        Entity.DataConsentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DataConsentDate);
                }
            }
        }
        public string PrimaryMobile
        {
            get
            {
                // PrimaryMobile and PrimaryEmail are separate entity fields from
                // CrewPrimaryMobileNumber and PrimaryEmailId. Only PrimaryEmailId feeds the email
                // tooltip.
                if (Entity != null)
                    return Entity.PrimaryMobile;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PrimaryMobile, value))
                    {
                        Entity.PrimaryMobile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrimaryMobile);
                }
            }
        }
        public string PrimaryEmail
        {
            get
            {
                if (Entity != null)
                    return Entity.PrimaryEmail;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PrimaryEmail, value))
                    {
                        Entity.PrimaryEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrimaryEmail);
                }
            }
        }
        public int? CrewGlobalId
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewGlobalId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewGlobalId, value))
                    {
                        Entity.CrewGlobalId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewGlobalId);
                }
            }
        }
        public string CompatibleCrewName
        {
            get
            {
                if (Entity != null)
                    return Entity.CompatibleCrewName;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompatibleCrewName, value))
                    {
                        Entity.CompatibleCrewName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompatibleCrewName);
                }
            }
        }
        public string CompatibleCrewPcn
        {
            get
            {
                if (Entity != null)
                    return Entity.CompatibleCrewPcn;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompatibleCrewPcn, value))
                    {
                        Entity.CompatibleCrewPcn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompatibleCrewPcn);
                }
            }
        }
        /// <summary>
        /// Also decides the mobile icon colour in OnInitialised, but only for mobile users.
        /// </summary>
        public bool IsDeregistered
        {
            get
            {
                // OnInitialised reads this only when IsCrewMobileUser is true. For other users its
                // value has no effect on the icon colour.
                if (Entity != null)
                    return Entity.IsDeregistered;
                return false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeregistered, value))
                    {
                        Entity.IsDeregistered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeregistered);
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// The base class gets a fresh, empty entity, so OnInitialised reads whatever defaults that
        /// entity carries until the crew's record is set.
        /// </summary>
        public CrewPersonalHeaderDetaislResponseViewModel(INavigationContext context,
            bool isStartMarkingDirty) : base(new CrewPersonalHeaderDetaislResponse(), context, true, isStartMarkingDirty, true)
        {
            // The derived display values are computed here and when the entity is replaced. Later
            // changes to the properties they read do not recompute them.
            OnInitialised();
        }

        /// <summary>
        /// The crew's record is set after construction, so the display values are worked out
        /// again from it.
        /// </summary>
        protected override void OnEntityChanged()
        {
            // Runs the whole derivation again against the new entity. The mobile colour, PCN
            // colour, INDoS flag, geometry key and medical flag are overwritten every time. The
            // employment icon values and the age change only when the new entity supplies a known
            // type or a birth date.
            OnInitialised();
        }
        #endregion

        /// <summary>
        /// Fills the display-only values (icons, colours, age, INDoS visibility,
        /// not-to-be-re-employed icon) from the current entity values.
        /// </summary>
        private void OnInitialised()
        {
            // When the employment type matches none of the known keys, including null, the icon,
            // tooltip and colour are left unassigned.
            SetCrewEmploymentDetails();
            // The medical flag stays set only when the user holds this Crew security permission
            // and the entity already has the flag. Without the permission it is forced to false.
            // Writing it through the property can mark the view model dirty when the value
            // changes.
            IsForceMedicalDisplay = VMService.ModuleService.GetSecurityKey("Crew", "3B194E61-81D0-40DE-A5E0-27FFE034238D").Permission && Entity != null && Entity.IsForceMedicalDisplay;
            // For mobile users, deregistration takes priority: orange if deregistered, green
            // otherwise. Users who are not mobile users are always blue, whatever their
            // deregistration state.
            if (IsCrewMobileUser)
                CrewMobileDetailsIconForegroundColor = IsDeregistered ? KPI.Orange : KPI.Green;
            else
            {
                // This branch also covers the no-entity case, because IsCrewMobileUser then reads
                // false.
                CrewMobileDetailsIconForegroundColor = KPI.Blue;
            }

            // With no birth date, CrewAge is not assigned and keeps whatever value it already had.
            if (CrewDob != null)
            {
                // The clock is read once, as local time, so the age depends on the machine's
                // current date and time zone. A birth date of today gives a day count just above
                // zero and an age of 0.
                DateTime systemDateTime = DateTime.Now;
                // Age in whole years: days since the birth date times about 1/365.24, truncated
                // toward zero, e.g. 10,000 days * 0.0027379 = 27.379, giving 27. Only the date
                // part of the birth date is used, but the current time is kept, so the count
                // includes a fraction of today. A birth date in the future gives a negative day
                // count, and truncation then yields zero or a negative age.
                CrewAge = Convert.ToInt32(Math.Truncate(systemDateTime.Subtract(CrewDob.Value.Date).TotalDays * 0.0027379092633269355));
            }
            // A PCN that is only whitespace counts as absent and gives blue.
            if (!string.IsNullOrWhiteSpace(CrewPcn))
            {
                // Any non-blank PCN gives Green, whatever its content.
                CrewPCNColor = KPI.Green;
            }
            else
            {
                // Blue also applies when there is no entity, because CrewPcn then reads null.
                CrewPCNColor = KPI.Blue;
            }
            // The match is exact and case-sensitive, so only the code "IND" shows the INDoS
            // document. Null, empty and lower-case values hide it.
            IsShowIDOSDocument = !string.IsNullOrWhiteSpace(NatId) && NatId == "IND";
            // Only the MustNotLose status key gets the first geometry. Every other status,
            // including null, gets the second.
            NotToBeReEmployedIcon = NTBRStatusId == EnumsHelper.GetKeyValue(CrewNTBRStatus.MustNotLose) ? "AuthorisedGeometry" : "MarkAsIgnoredGeometry";
        }


        public string IconToolTip
        {
            // Plain backing-field getter. It returns what SetCrewEmploymentDetails last wrote,
            // which may come from an earlier entity.
            get { return _iconToolTip; }
            // Unlike the wrapped properties, these derived setters store the value and notify
            // unconditionally. There is no equality check, no entity check and no dirty marking,
            // so every OnInitialised run raises a notification even when nothing changed.
            set
            {
                _iconToolTip = value;
                RaisePropertyChanged(() => IconToolTip);
            }
        }

        public string Icons
        {
            get { return _icons; }
            // Same unconditional store-and-notify pattern. Writing this never changes the entity
            // or its dirty state.
            set
            {
                _icons = value;
                RaisePropertyChanged(() => Icons);
            }
        }

        public KPI EmploymentIconColor
        {
            get { return _employmentIconColor; }
            // Notified on each employment match, even when the colour stays Blue.
            set
            {
                _employmentIconColor = value;
                RaisePropertyChanged(() => EmploymentIconColor);
            }
        }

        public KPI CrewMobileDetailsIconForegroundColor
        {
            get { return _crewMobileDetailsIconForegroundColor; }
            // Set on each OnInitialised run, so bindings hear about it every time the entity is
            // replaced.
            set
            {
                _crewMobileDetailsIconForegroundColor = value;
                RaisePropertyChanged(() => CrewMobileDetailsIconForegroundColor);
            }
        }

        public int? CrewAge
        {
            // Null until a birth date has been processed. After that it holds the last age
            // computed, even if a later entity has no birth date.
            get { return _crewAge; }
            // Example: for a birth date 12,000 days ago, 12,000 times the factor is about 32.85,
            // so 32 is stored here.
            set
            {
                _crewAge = value;
                RaisePropertyChanged(() => CrewAge);
            }
        }

        public KPI CrewPCNColor
        {
            get { return _crewPCNColor; }
            // This class only ever assigns Green or Blue here.
            set
            {
                _crewPCNColor = value;
                RaisePropertyChanged(() => CrewPCNColor);
            }
        }

        public bool IsShowIDOSDocument
        {
            get { return _isShowIDOSDocument; }
            // Written on each OnInitialised run, not when NatId changes.
            set
            {
                _isShowIDOSDocument = value;
                RaisePropertyChanged(() => IsShowIDOSDocument);
            }
        }

        public string NotToBeReEmployedIcon
        {
            get { return _notToBeReEmployedIcon; }
            // The value is a geometry resource key string and is passed through as it is.
            set
            {
                _notToBeReEmployedIcon = value;
                RaisePropertyChanged(() => NotToBeReEmployedIcon);
            }
        }
    }
}
