/*
 * Wraps an OBUserTaskDetail entity so a view can bind to its crew, rank, priority and contract
 * fields, passing each read and write through to Entity. Each setter writes only when Entity
 * exists, marks the wrapper dirty only on a real change, and raises a change notification.
 * OnInitialised derives two display-only values from the entity's data at that moment: a formatted
 * crew name and a priority colour. It then registers the validation rules, which cover the
 * availability date, the preferred onboard date against it, and the contract length and its unit.
 */
#region NameSpaces

using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OBUserTaskDetailViewModel : BaseEntityWrapper<OBUserTaskDetail>
    {
        #region Private Variables

        /// <summary>
        /// Backing field for the colour chosen from Priority; it lives only on the wrapper, not on
        /// Entity.
        /// </summary>
        private KPI _priorityColor;
        /// <summary>
        /// Backing field for the display name built from the three name parts; like the colour, it
        /// is not stored on Entity.
        /// </summary>
        private string _crewFullName;

        #endregion

        #region Properties

        /// <summary>
        /// Every entity-backed property below follows this shape: with no Entity the getter yields
        /// the type's default and the setter drops the value silently, so a write made before an
        /// entity is attached is lost.
        /// </summary>
        public string TskId
        {
            get
            {
                if (Entity != null)
                    return Entity.TskId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares values and treats two nulls as equal, so assigning
                    // the same id again leaves the dirty state untouched.
                    if (!object.Equals(Entity.TskId, value))
                    {
                        Entity.TskId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value didn't change, as long as an
                    // entity is present; with no entity nothing is raised.
                    RaisePropertyChanged(() => TskId);
                }
            }
        }

        public string CrewAvailibityNotificationId
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewAvailibityNotificationId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewAvailibityNotificationId, value))
                    {
                        Entity.CrewAvailibityNotificationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewAvailibityNotificationId);
                }
            }
        }

        public string UtrId
        {
            get
            {
                if (Entity != null)
                    return Entity.UtrId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UtrId, value))
                    {
                        Entity.UtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UtrId);
                }
            }
        }

        public string CrewId
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewId;
                return default(string);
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
        /// Changing this or the other name parts later does not rebuild CrewFullName; only
        /// OnInitialised sets it in this class.
        /// </summary>
        public string CrewFirstName
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewFirstName;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string CrewMiddleName
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewMiddleName;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        public string CrewLastName
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewLastName;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        public string NationalityCode
        {
            get
            {
                if (Entity != null)
                    return Entity.NationalityCode;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityCode, value))
                    {
                        Entity.NationalityCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityCode);
                }
            }
        }

        /// <summary>
        /// Compared against exact, case-sensitive text in OnInitialised to pick PriorityColor; a
        /// later change here does not recolour.
        /// </summary>
        public string Priority
        {
            get
            {
                if (Entity != null)
                    return Entity.Priority;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Priority);
                }
            }
        }

        public DateTime? DueBy
        {
            get
            {
                if (Entity != null)
                    return Entity.DueBy;
                return default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // For nullable dates object.Equals compares the boxed values, so null against
                    // null counts as equal and clearing an already empty date doesn't mark the
                    // wrapper dirty.
                    if (!object.Equals(Entity.DueBy, value))
                    {
                        Entity.DueBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueBy);
                }
            }
        }

        /// <summary>
        /// Required by its own validation rule and also read as the lower bound by the
        /// PrefferedOnboard rule.
        /// </summary>
        public DateTime? AvailableFrom
        {
            get
            {
                if (Entity != null)
                    return Entity.AvailableFrom;
                return default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AvailableFrom, value))
                    {
                        Entity.AvailableFrom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AvailableFrom);
                }
            }
        }

        public DateTime? PrefferedOnboard
        {
            get
            {
                if (Entity != null)
                    return Entity.PrefferedOnboard;
                return default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PrefferedOnboard, value))
                    {
                        Entity.PrefferedOnboard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrefferedOnboard);
                }
            }
        }


        /// <summary>
        /// Validated to be present and strictly positive; its unit is held separately in
        /// LenghtOfContractUnit.
        /// </summary>
        public int? LenghtOfContract
        {
            get
            {
                if (Entity != null)
                    return Entity.LenghtOfContract;
                return default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LenghtOfContract, value))
                    {
                        Entity.LenghtOfContract = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LenghtOfContract);
                }
            }
        }

        /// <summary>
        /// Nullable so a task can start with no unit picked; the validation rule reports that
        /// state.
        /// </summary>
        public ContractLengthUnit? LenghtOfContractUnit
        {
            get
            {
                if (Entity != null)
                    return Entity.LenghtOfContractUnit;
                return default(ContractLengthUnit?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LenghtOfContractUnit, value))
                    {
                        Entity.LenghtOfContractUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LenghtOfContractUnit);
                }
            }
        }

        public string RankId
        {
            get
            {
                if (Entity != null)
                    return Entity.RankId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// RankShortCode and RankDescription are carried beside RankId as plain strings; nothing in
        /// this class keeps them consistent with it.
        /// </summary>
        public string RankShortCode
        {
            get
            {
                if (Entity != null)
                    return Entity.RankShortCode;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }
        public string RankDescription
        {
            get
            {
                if (Entity != null)
                    return Entity.RankDescription;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds CrewFullName as "Last, First Middle", dropping the last-name part when it is
        /// blank and the first name when it is blank, then maps Priority to a colour and finally
        /// registers validations. Example: last "Smith", first "Ann", middle "Lee" gives "Smith,
        /// Ann Lee"; last "Smith", first blank, middle "Lee" gives "Smith, Lee"; last blank, first
        /// "Ann", middle null gives "Ann " because null concatenates as empty; all three null gives
        /// null.
        /// </summary>
        private void OnInitialised()
        {
            if (string.IsNullOrWhiteSpace(CrewLastName))//if last name is null,show only first name and middle name
            {
                CrewFullName = !string.IsNullOrWhiteSpace(CrewFirstName) ? CrewFirstName + " " + CrewMiddleName : CrewMiddleName;
            }
            else//if last name is not null.show lastname,first and middle name
            {
                CrewFullName = CrewLastName + ", " + (!string.IsNullOrWhiteSpace(CrewFirstName) ? CrewFirstName + " " + CrewMiddleName : CrewMiddleName);
            }

            // Only the exact strings "High" and "Medium" get a colour; anything else, including
            // null or "high", falls through to IndicateNone.
            if (Priority == "High")
            {
                PriorityColor = KPI.Red;
            }
            else if (Priority == "Medium")
            {
                PriorityColor = KPI.Yellow;
            }
            else
            {
                PriorityColor = KPI.IndicateNone;
            }
            // The rules are attached only here, so they exist only after this initialisation has
            // run.
            CreateValidations();
        }

        /// <summary>
        /// Each rule is registered against one property and returns null when it passes, or the
        /// message to report for that property when it fails.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => AvailableFrom, () =>
            {
                // A missing date is the only failure; any value passes.
                if (!AvailableFrom.HasValue || !AvailableFrom.HasValue)
                {
                    return "Date cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => PrefferedOnboard, () =>
            {
                // The check runs only when both dates are set, so a missing date is left to the
                // AvailableFrom rule; equal dates pass. Example: a preferred date one day before
                // the available date fails, the same day passes.
                if (PrefferedOnboard.HasValue && AvailableFrom.HasValue && PrefferedOnboard < AvailableFrom)
                {
                    return "Preferred onboard date should be greater than available from date.";
                }
                return null;
            });

            // Checks run in order and stop at the first failure: null asks for a value, 0 reports
            // zero, -3 reports negative, 6 passes.
            AddPropertyValidation(() => LenghtOfContract, () =>
            {
                if (!LenghtOfContract.HasValue)
                {
                    return "Please enter contract length.";
                }
                if (LenghtOfContract.HasValue && LenghtOfContract == 0)
                {
                    return "Contract length cannot be zero.";
                }
                if (LenghtOfContract.HasValue && LenghtOfContract < 0)
                {
                    return "Contract Length cannot be negative.";
                }
                return null;
            });

            // Only presence is checked, so any value, even one outside the named enum members,
            // passes.
            AddPropertyValidation(() => LenghtOfContractUnit, () =>
            {
                if (!LenghtOfContractUnit.HasValue)
                {
                    return "Please select contract unit.";
                }
                return null;
            });
        }

        /// <summary>
        /// Set from Priority by OnInitialised; the setter notifies on every assignment without
        /// comparing old and new values.
        /// </summary>
        public KPI PriorityColor
        {
            get { return _priorityColor; }
            set
            {
                _priorityColor = value;
                RaisePropertyChanged(() => PriorityColor);
            }
        }

        /// <summary>
        /// Display name composed by OnInitialised; like PriorityColor, it notifies on each
        /// assignment and never marks the wrapper dirty, since it is not written back to Entity.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }
    }
}
