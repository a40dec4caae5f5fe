/*
 * Presents one vessel's onboard crew summary as bindable properties, adds three display values
 * derived from it, and offers a command that opens the vessel. Each entity-backed property reads
 * through to the wrapped entity and returns the type's default when there is none. It writes only
 * on a real change, then calls AddConditionalIsDirty, and raises a change notification on every
 * assignment made while an entity is present. The constructor runs OnInitialised once, which turns
 * the build date into a whole-year age and decodes the payroll status key into a display name and,
 * through SetPeriodStatusKPI, a KPI colour. Those derived values live in private fields rather
 * than in the entity and are not recomputed when their sources change, while the navigation
 * command is created on first use and released in Cleanup.
 */
using System;

using EvraTo.Contracts.Custom.CrewOnBoard;
using PayrollStatusType = EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus;
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps the <see cref="EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary"/> type extending it with INotifyPropertyChanged interface.
    /// </summary>
    public partial class OBCrewVesselSummaryViewModel : BaseEntityWrapper<OBCrewVesselSummary>
    {
        /// <summary>
        /// Holds the whole years since the build date, set once from OnInitialised; it is not part
        /// of the entity.
        /// </summary>
        private int _vesselAge;
        /// <summary>
        /// Holds the display name decoded from the PayrollStatus key; it stays null when that key
        /// is null or blank.
        /// </summary>
        private string _payrollStatusName;
        /// <summary>
        /// Holds the colour chosen from the decoded payroll status; it keeps default(KPI) when the
        /// key is blank or the status has no case in SetPeriodStatusKPI.
        /// </summary>
        private KPI _periodStatusColour;
        /// <summary>
        /// Caches the command, which NavigateVesselCommand builds lazily and Cleanup sets back to
        /// null so the next access builds a fresh one.
        /// </summary>
        private RelayCommand _navigateVesselCommand;
        #region Properties

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string VesselId
        {
            // With no entity this returns null, and NavigateToVessel then does nothing because it
            // skips blank ids.
            get => Entity != null ? Entity.VesselId : default;
            set
            {
                // Without an entity the assignment is dropped and no change notification is
                // raised, so a bound control keeps showing null.
                if (Entity != null)
                {
                    // object.Equals on two strings compares their characters ordinally and
                    // case-sensitively, so changing "a" to "A" counts as a change, while assigning
                    // an identical string does not.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // AddConditionalIsDirty is reached only when the stored value actually
                        // changed; re-entering the same id leaves it uncalled.
                        AddConditionalIsDirty();
                    }

                    // The notification is raised after the entity is updated and also when nothing
                    // changed, so listeners that re-read the property see the stored value either
                    // way.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string VesselName
        {
            get => Entity != null ? Entity.VesselName : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string InternationalMaritimeOrganizationNumber
        {
            // The number is held and compared as text, so "0912345" and "912345" count as
            // different values.
            get => Entity != null ? Entity.InternationalMaritimeOrganizationNumber : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InternationalMaritimeOrganizationNumber, value))
                    {
                        Entity.InternationalMaritimeOrganizationNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InternationalMaritimeOrganizationNumber);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string VesselType
        {
            // VesselType and VesselTypeId are separate entity fields, and setting one does not
            // touch the other, so keeping them in step is up to the caller.
            get => Entity != null ? Entity.VesselType : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselType);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string VesselTypeId
        {
            get => Entity != null ? Entity.VesselTypeId : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselTypeId, value))
                    {
                        Entity.VesselTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselTypeId);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string CountryId
        {
            // CountryId and CountryName are likewise independent: neither setter updates the other
            // field.
            get => Entity != null ? Entity.CountryId : default;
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
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string CountryName
        {
            get => Entity != null ? Entity.CountryName : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CountryName);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public Int32? VesselDeadWeightTonnage
        {
            // Null here means either that there is no entity or that no tonnage is recorded; this
            // property cannot tell the two cases apart.
            get => Entity != null ? Entity.VesselDeadWeightTonnage : default;
            set
            {
                if (Entity != null)
                {
                    // For nullable values, object.Equals treats null and null as equal and null
                    // and 0 as different, so clearing a tonnage of 0 to null counts as a change.
                    if (!object.Equals(Entity.VesselDeadWeightTonnage, value))
                    {
                        Entity.VesselDeadWeightTonnage = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselDeadWeightTonnage);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public float? GrossTon
        {
            get => Entity != null ? Entity.GrossTon : default;
            set
            {
                if (Entity != null)
                {
                    // The boxed float comparison uses float.Equals, which treats NaN as equal to
                    // NaN, so assigning NaN over NaN is not a change, unlike with the == operator.
                    if (!object.Equals(Entity.GrossTon, value))
                    {
                        Entity.GrossTon = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrossTon);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string ManagementOfficeType
        {
            get => Entity != null ? Entity.ManagementOfficeType : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagementOfficeType, value))
                    {
                        Entity.ManagementOfficeType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ManagementOfficeType);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public Int32? NumberOfCrewOnBoard
        {
            // The count is a stored value, not derived from any crew list in this view model;
            // assigning it changes only this entity field.
            get => Entity != null ? Entity.NumberOfCrewOnBoard : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NumberOfCrewOnBoard, value))
                    {
                        Entity.NumberOfCrewOnBoard = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NumberOfCrewOnBoard);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public DateTime? VesselBuildYear
        {
            // OnInitialised reads this once at construction to set VesselAge, so assigning a new
            // build date later leaves VesselAge as it was.
            get => Entity != null ? Entity.VesselBuildYear : default;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value with the same ticks but a
                    // different DateTimeKind is treated as unchanged, and the Kind stored in the
                    // entity stays as it was.
                    if (!object.Equals(Entity.VesselBuildYear, value))
                    {
                        Entity.VesselBuildYear = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselBuildYear);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string FleetPersonnelManager
        {
            get => Entity != null ? Entity.FleetPersonnelManager : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FleetPersonnelManager, value))
                    {
                        Entity.FleetPersonnelManager = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FleetPersonnelManager);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string TechnicalOfficeName
        {
            get => Entity != null ? Entity.TechnicalOfficeName : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TechnicalOfficeName, value))
                    {
                        Entity.TechnicalOfficeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TechnicalOfficeName);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string CrewingOfficeName
        {
            get => Entity != null ? Entity.CrewingOfficeName : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewingOfficeName, value))
                    {
                        Entity.CrewingOfficeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewingOfficeName);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string VesselClientName
        {
            // VesselClientName and ClientId are separate fields; neither setter updates the other.
            get => Entity != null ? Entity.VesselClientName : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselClientName, value))
                    {
                        Entity.VesselClientName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselClientName);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string VesselSuperintendent
        {
            get => Entity != null ? Entity.VesselSuperintendent : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselSuperintendent, value))
                    {
                        Entity.VesselSuperintendent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselSuperintendent);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string VesselCrewManager
        {
            get => Entity != null ? Entity.VesselCrewManager : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselCrewManager, value))
                    {
                        Entity.VesselCrewManager = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselCrewManager);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public bool IsAlcoholProhibited
        {
            // This returns false when there is no entity, which looks the same as a stored false.
            get => Entity != null ? Entity.IsAlcoholProhibited : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAlcoholProhibited, value))
                    {
                        Entity.IsAlcoholProhibited = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAlcoholProhibited);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string WageGroupTypeId
        {
            get => Entity != null ? Entity.WageGroupTypeId : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WageGroupTypeId, value))
                    {
                        Entity.WageGroupTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WageGroupTypeId);
                }
            }
        }
        

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string ClientId
        {
            get => Entity != null ? Entity.ClientId : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientId);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string AccountCompanyId
        {
            // AccountCompanyId and AccountCompanyName are also stored independently; changing the
            // id does not refresh the name.
            get => Entity != null ? Entity.AccountCompanyId : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCompanyId, value))
                    {
                        Entity.AccountCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountCompanyId);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string AccountCompanyName
        {
            get => Entity != null ? Entity.AccountCompanyName : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCompanyName, value))
                    {
                        Entity.AccountCompanyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountCompanyName);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string PayFrequency
        {
            // PayFrequency, PayFrequencyId and PayFrequencyDays are three separate fields, and
            // setting one leaves the other two as they were.
            get => Entity != null ? Entity.PayFrequency : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayFrequency, value))
                    {
                        Entity.PayFrequency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayFrequency);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string PayFrequencyId
        {
            get => Entity != null ? Entity.PayFrequencyId : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayFrequencyId, value))
                    {
                        Entity.PayFrequencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayFrequencyId);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public int PayFrequencyDays
        {
            // The property is non-nullable, so the getter gives 0 both when there is no entity and
            // when 0 is stored.
            get => Entity != null ? Entity.PayFrequencyDays : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayFrequencyDays, value))
                    {
                        Entity.PayFrequencyDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayFrequencyDays);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string ClientCurrency
        {
            // The currency is held as text and compared case-sensitively, so changing only the
            // letter case of a code counts as a change and marks the entity.
            get => Entity != null ? Entity.ClientCurrency : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientCurrency, value))
                    {
                        Entity.ClientCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientCurrency);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public Boolean? IsVesselOnboard
        {
            // The property is nullable, so without an entity this yields null rather than false,
            // unlike IsAlcoholProhibited.
            get => Entity != null ? Entity.IsVesselOnboard : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsVesselOnboard, value))
                    {
                        Entity.IsVesselOnboard = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsVesselOnboard);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string PayrollStatus
        {
            // This holds a key value, not an enum name. OnInitialised decodes it once at
            // construction, so assigning a new key later does not update PayrollStatusName or
            // PeriodStatusColour.
            get => Entity != null ? Entity.PayrollStatus : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayrollStatus, value))
                    {
                        Entity.PayrollStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayrollStatus);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public Int32? PayDays
        {
            // Unlike PayFrequencyDays this is nullable, so null can mean either no entity or no
            // value stored.
            get => Entity != null ? Entity.PayDays : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayDays, value))
                    {
                        Entity.PayDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayDays);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string PayId
        {
            get => Entity != null ? Entity.PayId : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayId, value))
                    {
                        Entity.PayId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayId);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public string VesGenType
        {
            get => Entity != null ? Entity.VesGenType : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesGenType, value))
                    {
                        Entity.VesGenType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesGenType);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewVesselSummary.
        /// </remarks>
        public int OBSubmissionDay
        {
            // This is a plain int, so 0 is returned when there is no entity.
            get => Entity != null ? Entity.OBSubmissionDay : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OBSubmissionDay, value))
                    {
                        Entity.OBSubmissionDay = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OBSubmissionDay);
                }
            }
        }

        #endregion Properties

        /// <summary>
        /// initialisation operations
        /// </summary>
        /// <remarks>
        /// Maps the Vessel Age and decodes the payroll status.
        /// </remarks>
        private void OnInitialised()
        {
            // Age is the elapsed days divided by 365.25 to allow for leap years, floored to the
            // whole years completed. For example, 3,650 days gives 9.99, which becomes 9. A
            // missing build date gives 0, and a build date in the future gives a negative age.
            VesselAge = VesselBuildYear == null ? 0 :
                Convert.ToInt16(Math.Floor((DateTime.Now - Convert.ToDateTime(VesselBuildYear)).Days / 365.25));
            // A null, empty or whitespace key skips decoding, leaving PayrollStatusName null and
            // PeriodStatusColour at default(KPI).
            if (!String.IsNullOrWhiteSpace(PayrollStatus))
            {
                // EnumsHelper looks up the display name from the key; the enum value itself is
                // found separately in the next step.
                PayrollStatusName =
                    EnumsHelper.GetEnumNameFromKeyValue(typeof(PayrollStatusType), PayrollStatus);
                // EnumsHelper maps the key to a member name, which Enum.Parse turns into the enum
                // value. If that name is not a member of PayrollStatusType, Enum.Parse throws, and
                // since nothing catches it here the exception leaves the constructor.
                PayrollStatusType status =
                    (PayrollStatusType)Enum.Parse(typeof(PayrollStatusType),
                        EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatusType),
                            PayrollStatus));
                // The non-nullable status converts implicitly to the nullable parameter, so
                // SetPeriodStatusKPI never receives null from this call.
                SetPeriodStatusKPI(status);
            }

        }

        /// <summary>
        /// Wraps a loaded vessel summary.
        /// </summary>
        public OBCrewVesselSummaryViewModel(OBCrewVesselSummary entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
            // This runs after the base constructor and reads the properties through whatever
            // Entity the base holds. With no entity, the build date and status read as null, so
            // the age becomes 0 and decoding is skipped.
            OnInitialised();
        }

        /// <summary>
        /// Gets the onboard period header the summary belongs to.
        /// </summary>
        public string OnboardPeriodHeaderId
        {
            // The property is read-only, with no setter, so no assignment through this view model
            // can change it or mark it dirty; it is null without an entity.
            get => Entity != null ? Entity.OnboardPeriodHeaderId : default;
        }

        /// <summary>
        /// The relay command to navigate to the selected vessel.
        /// </summary>
        public RelayCommand NavigateVesselCommand => _navigateVesselCommand ??
                                                     (_navigateVesselCommand = new RelayCommand(NavigateToVessel));

        /// <summary>
        /// Sets the Payroll KPI
        /// </summary>
        /// <param name="status">Period status</param>
        private void SetPeriodStatusKPI(PayrollStatusType? status)
        {
            // A status with no case below falls out of the switch and leaves PeriodStatusColour
            // unchanged, which from construction means it stays at default(KPI).
            switch (status)
            {
                case PayrollStatusType.Drafting:
                {
                    PeriodStatusColour = KPI.NotSet;
                    break;
                }
                // For example, a key that decodes to Reopened sets PeriodStatusColour to
                // KPI.Warning and raises its change notification.
                case PayrollStatusType.Reopened:
                {
                    PeriodStatusColour = KPI.Warning;
                    break;
                }
                case PayrollStatusType.Discrepant:
                {
                    PeriodStatusColour = KPI.Danger;
                    break;
                }
                case PayrollStatusType.Rejected:
                {
                    PeriodStatusColour = KPI.Important;
                    break;
                }
                case PayrollStatusType.Submitted:
                {
                    PeriodStatusColour = KPI.Deemphasised;
                    break;
                }
                case PayrollStatusType.Approved:
                {
                    PeriodStatusColour = KPI.Success;
                    break;
                }
                case PayrollStatusType.Processed:
                {
                    PeriodStatusColour = KPI.Inactive;
                    break;
                }
            }
        }
        /// <summary>
        /// Navigates to the selected vessel
        /// </summary>
        private void NavigateToVessel()
        {
            // A blank or whitespace id makes the command do nothing. The RelayCommand has no
            // can-execute check, so it stays enabled either way.
            if (!String.IsNullOrWhiteSpace(VesselId))
            {
                // Navigation is handed to the vessel module's navigation service with just the id.
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselId);
            }
        }

        /// <summary>
        /// Clean up.
        /// </summary>
        public override void Cleanup()
        {
            if (_navigateVesselCommand != null)
            {
                // Dropping the cached command lets the next read of NavigateVesselCommand build a
                // new one bound to this instance.
                _navigateVesselCommand = null;
            }
            // Base cleanup runs last, after this class has released its own command.
            base.Cleanup();
        }

        /// <summary>
        /// The setter has no equality check and no dirty marking, so every assignment raises a
        /// notification, and the value is never copied into the entity.
        /// </summary>
        public int VesselAge
        {
            get { return _vesselAge; }
            // OnInitialised supplies the age as a short from Convert.ToInt16, which widens to int
            // here without loss.
            set
            {
                _vesselAge = value;
                RaisePropertyChanged(() => VesselAge);
            }
        }

        /// <summary>
        /// Like VesselAge, the name is held only here and raises a notification on every set,
        /// whether or not the value is equal.
        /// </summary>
        public string PayrollStatusName
        {
            get { return _payrollStatusName; }
            set
            {
                _payrollStatusName = value;
                RaisePropertyChanged(() => PayrollStatusName);
            }
        }

        /// <summary>
        /// SetPeriodStatusKPI sets this value; like the other derived values, it is kept out of the
        /// entity and out of dirty tracking.
        /// </summary>
        public KPI PeriodStatusColour
        {
            get { return _periodStatusColour; }
            set
            {
                _periodStatusColour = value;
                RaisePropertyChanged(() => PeriodStatusColour);
            }
        }
    }
}
