/*
 * Wraps one incident report object so a view can bind to it and edit it. Each public mapped
 * property reads from the wrapped Entity and writes back to it, marks the record dirty on a real
 * change and raises PropertyChanged. Both constructors pass the entity to the base wrapper and
 * then run the same setup. That setup registers four validation rules, builds IncidentCommon when
 * the report has a type and a vessel type, fills the gender choices, seeds ShowSpecsWorn and ends
 * by clearing the dirty state. The four rules share one gate: they report an error only when
 * _isFromEventDetails is set and IncidentCommon reports an accident. Saving hands the entity to
 * the vessel hazard data service.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses.IncidentDetailedPerAccTypes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using IncidentDetailedPerAcc = EvraTo.Contracts.DtoClasses.IncidentDetailedPerAcc;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class IncidentDetailedPerAccViewModel : BaseEntityWrapper<IncidentDetailedPerAcc>
    {
        #region Constructor

        /// <summary>
        /// Wraps a newly created DTO and passes true as the third base argument, where the
        /// constructor for an existing entity passes false. isStartMarkingDirty is passed on
        /// unchanged. IncidentCommon is built here only if the fresh DTO already has a non-blank
        /// ReportTypeId and a Vessel with a Vestype. Otherwise it stays null and the four
        /// validations never report an error.
        /// </summary>
        public IncidentDetailedPerAccViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new IncidentDetailedPerAcc(), context, true, isStartMarkingDirty)
        {
            // OnInitialised reads the mapped properties, so it has to run after the base
            // constructor that received the entity. If it ran first, those reads would not see the
            // entity's values.
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing DTO, such as a report that has already been loaded. If Entity reads as
        /// null, the getters that OnInitialised uses return null or default. IsValidReport is then
        /// false, IncidentCommon stays null and ShowSpecsWorn becomes false.
        /// </summary>
        public IncidentDetailedPerAccViewModel(IncidentDetailedPerAcc entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            // Runs the same setup as the other constructor. For a loaded report, this is where
            // ShowSpecsWorn takes its starting value from the stored InjPersonSpecs.
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// All four Validate methods check this gate first. While it is false, every rule returns
        /// an empty string, whatever the report contains.
        /// </summary>
        private bool _isFromEventDetails;
        /// <summary>
        /// Backing field for ShowSpecsWorn. The code here never copies it into Entity, so it exists
        /// only on this view model.
        /// </summary>
        private bool _showSpecsWorn;
        private string _reportTitle;
        /// <summary>
        /// This stays null unless OnInitialised finds a valid report. The validations treat null as
        /// "not an accident".
        /// </summary>
        private IncidentCommon _incidentCommon;
        /// <summary>
        /// Backing field for GenderList. It stays null until OnInitialised assigns the two-entry
        /// list.
        /// </summary>
        private List<MarineLookup> _genderList;

        #region Entity Mapping

        /// <summary>
        /// Every mapped property follows the same pattern. While Entity is null, the getter returns
        /// null or default and the setter does nothing, not even raise a notification. Dirty
        /// marking happens only when the value actually differs, but PropertyChanged is raised on
        /// every set, so the bound view and the validation always refresh.
        /// </summary>
        public string IncompleteTabName
        {
            get
            {
                return Entity?.IncompleteTabName;
            }
            set
            {
                if(Entity != null)
                {
                    // Object.Equals compares by value for strings and boxed value types, so
                    // setting an identical value does not mark the report dirty.
                    if(!Equals(Entity.IncompleteTabName, value))
                    {
                        // Equals compares strings ordinally and by case. Changing "Deck" to "deck"
                        // therefore counts as a change. Replacing null with "" also counts,
                        // because Equals(null, "") is false, so clearing a field that held null
                        // still marks the record dirty.
                        Entity.IncompleteTabName = value;
                        // The write happens before the dirty call, so the entity already holds the
                        // new value when that call runs.
                        AddConditionalIsDirty();
                    }

                    // This is raised even when the value did not change, so bindings and
                    // validation re-run on every assignment.
                    RaisePropertyChanged(() => this.IncompleteTabName);
                }
            }
        }

        /// <summary>
        /// ValidateAccComments checks this property. For an accident report opened from event
        /// details, null, "" and "   " each produce "Comments cannot be blank.", while any visible
        /// character passes.
        /// </summary>
        public string AccComments
        {
            get
            {
                return Entity?.AccComments;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.AccComments, value))
                    {
                        Entity.AccComments = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AccComments);
                }
            }
        }

        /// <summary>
        /// For a nullable date, Equals boxes both sides. Null against null is no change, and null
        /// against a date is a change. Two dates are compared by ticks only, so a value with the
        /// same ticks but a different DateTimeKind counts as unchanged and is not written.
        /// </summary>
        public DateTime? AccDate
        {
            get
            {
                // default(DateTime?) is null, so with no Entity the view gets an empty date
                // instead of DateTime.MinValue.
                return Entity == null ? default(DateTime?) : Entity.AccDate;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.AccDate, value))
                    {
                        Entity.AccDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AccDate);
                }
            }
        }

        /// <summary>
        /// No validation rule covers this property. ValidateRepDate checks RepDate, not AccReport,
        /// so leaving this null never produces an error.
        /// </summary>
        public DateTime? AccReport
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.AccReport;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.AccReport, value))
                    {
                        Entity.AccReport = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AccReport);
                }
            }
        }

        /// <summary>
        /// Address and CompanionAdd are separate entity fields, and neither setter changes the
        /// other.
        /// </summary>
        public string Address
        {
            get
            {
                return Entity?.Address;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Address);
                }
            }
        }

        /// <summary>
        /// This is free text, kept apart from the bool? DrugsAlcohol. No rule here checks the two
        /// against each other.
        /// </summary>
        public string AlcoholConsumed
        {
            get
            {
                return Entity?.AlcoholConsumed;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.AlcoholConsumed, value))
                    {
                        Entity.AlcoholConsumed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AlcoholConsumed);
                }
            }
        }

        /// <summary>
        /// AreaSupervisor and AreaSupervisorName are written separately. Each setter changes only
        /// its own field and notifies only its own name, so a caller that switches supervisor has
        /// to set both.
        /// </summary>
        public string AreaSupervisor
        {
            get
            {
                return Entity?.AreaSupervisor;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.AreaSupervisor, value))
                    {
                        Entity.AreaSupervisor = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AreaSupervisor);
                }
            }
        }

        /// <summary>
        /// Setting this does not look up or change AreaSupervisor. The two can disagree if only one
        /// of them is assigned.
        /// </summary>
        public string AreaSupervisorName
        {
            get
            {
                return Entity?.AreaSupervisorName;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.AreaSupervisorName, value))
                    {
                        Entity.AreaSupervisorName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AreaSupervisorName);
                }
            }
        }

        public string AreaSupervisorRank
        {
            get
            {
                return Entity?.AreaSupervisorRank;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.AreaSupervisorRank, value))
                    {
                        Entity.AreaSupervisorRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AreaSupervisorRank);
                }
            }
        }

        /// <summary>
        /// This follows the same rule as the supervisor pair: AreaSupervisorRank and
        /// AreaSupervisorRankName are separate values, and changing one leaves the other as it was.
        /// </summary>
        public string AreaSupervisorRankName
        {
            get
            {
                return Entity?.AreaSupervisorRankName;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.AreaSupervisorRankName, value))
                    {
                        Entity.AreaSupervisorRankName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AreaSupervisorRankName);
                }
            }
        }

        public string BookingTicketNo
        {
            get
            {
                return Entity?.BookingTicketNo;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.BookingTicketNo, value))
                    {
                        Entity.BookingTicketNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BookingTicketNo);
                }
            }
        }

        /// <summary>
        /// Stored exactly as given, with no trimming or format check. "A 12" and "A12" therefore
        /// count as different values and mark the record dirty.
        /// </summary>
        public string CabinNo
        {
            get
            {
                return Entity?.CabinNo;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.CabinNo, value))
                    {
                        Entity.CabinNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CabinNo);
                }
            }
        }

        public string ClassificationDescription
        {
            get
            {
                return Entity?.ClassificationDescription;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.ClassificationDescription, value))
                    {
                        Entity.ClassificationDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ClassificationDescription);
                }
            }
        }

        /// <summary>
        /// Each setter raises a notification only for its own name. A view bound to
        /// ClassificationDescription is not told when only ClassificationId changes.
        /// </summary>
        public string ClassificationId
        {
            get
            {
                return Entity?.ClassificationId;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.ClassificationId, value))
                    {
                        Entity.ClassificationId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ClassificationId);
                }
            }
        }

        public string CompanionAdd
        {
            get
            {
                return Entity?.CompanionAdd;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.CompanionAdd, value))
                    {
                        Entity.CompanionAdd = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CompanionAdd);
                }
            }
        }

        /// <summary>
        /// The companion fields are plain strings with no rule attached. Any combination is
        /// accepted, including all of them null.
        /// </summary>
        public string CompanionForename
        {
            get
            {
                return Entity?.CompanionForename;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.CompanionForename, value))
                    {
                        Entity.CompanionForename = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CompanionForename);
                }
            }
        }

        public string CompanionNationality
        {
            get
            {
                return Entity?.CompanionNationality;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.CompanionNationality, value))
                    {
                        Entity.CompanionNationality = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CompanionNationality);
                }
            }
        }

        /// <summary>
        /// Stored exactly as given. The odd casing in the property name is part of the entity
        /// contract, and bindings must use it exactly as written.
        /// </summary>
        public string CompanionRelationShip
        {
            get
            {
                return Entity?.CompanionRelationShip;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.CompanionRelationShip, value))
                    {
                        Entity.CompanionRelationShip = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CompanionRelationShip);
                }
            }
        }

        public string CompanionSurname
        {
            get
            {
                return Entity?.CompanionSurname;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.CompanionSurname, value))
                    {
                        Entity.CompanionSurname = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CompanionSurname);
                }
            }
        }

        public string CompanionTeleNo
        {
            get
            {
                return Entity?.CompanionTeleNo;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.CompanionTeleNo, value))
                    {
                        Entity.CompanionTeleNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CompanionTeleNo);
                }
            }
        }

        /// <summary>
        /// A plain stored string. No rule here relates it to the embark or disembark fields.
        /// </summary>
        public string Depart
        {
            get
            {
                return Entity?.Depart;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.Depart, value))
                    {
                        Entity.Depart = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Depart);
                }
            }
        }

        public string DisembarkAt
        {
            get
            {
                return Entity?.DisembarkAt;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.DisembarkAt, value))
                    {
                        Entity.DisembarkAt = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DisembarkAt);
                }
            }
        }

        /// <summary>
        /// Nothing here checks this date against EmbarkDate. A disembark date earlier than the
        /// embark date is stored and raises no validation error.
        /// </summary>
        public DateTime? DisembarkDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.DisembarkDate;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.DisembarkDate, value))
                    {
                        Entity.DisembarkDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DisembarkDate);
                }
            }
        }

        public string DisembarkPort
        {
            get
            {
                return Entity?.DisembarkPort;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.DisembarkPort, value))
                    {
                        Entity.DisembarkPort = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DisembarkPort);
                }
            }
        }

        /// <summary>
        /// DisembarkPortDate and DisembarkDate are independent nullable dates, and setting one
        /// never changes the other.
        /// </summary>
        public DateTime? DisembarkPortDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.DisembarkPortDate;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.DisembarkPortDate, value))
                    {
                        Entity.DisembarkPortDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DisembarkPortDate);
                }
            }
        }

        public string DocRemarks
        {
            get
            {
                return Entity?.DocRemarks;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.DocRemarks, value))
                    {
                        Entity.DocRemarks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DocRemarks);
                }
            }
        }

        public string DoctorsDiagnosis
        {
            get
            {
                return Entity?.DoctorsDiagnosis;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.DoctorsDiagnosis, value))
                    {
                        Entity.DoctorsDiagnosis = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DoctorsDiagnosis);
                }
            }
        }

        /// <summary>
        /// A bool? has three states, and Equals treats null, false and true as distinct values.
        /// Moving from null to false therefore counts as a change and marks the record dirty.
        /// </summary>
        public bool? DrugsAlcohol
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.DrugsAlcohol;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.DrugsAlcohol, value))
                    {
                        Entity.DrugsAlcohol = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DrugsAlcohol);
                }
            }
        }

        public string DutyStatus
        {
            get
            {
                return Entity?.DutyStatus;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.DutyStatus, value))
                    {
                        Entity.DutyStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DutyStatus);
                }
            }
        }

        /// <summary>
        /// Like DisembarkDate, this has no ordering rule. Any value, including null, is accepted.
        /// </summary>
        public DateTime? EmbarkDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.EmbarkDate;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.EmbarkDate, value))
                    {
                        Entity.EmbarkDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EmbarkDate);
                }
            }
        }

        public string EmbarkIn
        {
            get
            {
                return Entity?.EmbarkIn;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.EmbarkIn, value))
                    {
                        Entity.EmbarkIn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EmbarkIn);
                }
            }
        }

        public string EquipLoc
        {
            get
            {
                return Entity?.EquipLoc;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.EquipLoc, value))
                    {
                        Entity.EquipLoc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EquipLoc);
                }
            }
        }

        /// <summary>
        /// FirstAidAdmin and FirstAidPerson are independent. Setting this to false or null does not
        /// clear FirstAidPerson.
        /// </summary>
        public bool? FirstAidAdmin
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.FirstAidAdmin;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.FirstAidAdmin, value))
                    {
                        Entity.FirstAidAdmin = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FirstAidAdmin);
                }
            }
        }

        /// <summary>
        /// The value is kept whatever FirstAidAdmin holds. Nothing here empties it when first aid
        /// is marked as not given.
        /// </summary>
        public string FirstAidPerson
        {
            get
            {
                return Entity?.FirstAidPerson;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.FirstAidPerson, value))
                    {
                        Entity.FirstAidPerson = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FirstAidPerson);
                }
            }
        }

        public string Forename
        {
            get
            {
                return Entity?.Forename;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.Forename, value))
                    {
                        Entity.Forename = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Forename);
                }
            }
        }

        /// <summary>
        /// The setter does not check the value against GenderList. Any string is stored as given,
        /// and a lowercase "m" differs from "M" under Equals, so it marks the record dirty and will
        /// not match either list entry.
        /// </summary>
        public string Gender
        {
            get
            {
                return Entity?.Gender;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.Gender, value))
                    {
                        Entity.Gender = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Gender);
                }
            }
        }

        /// <summary>
        /// ValidateImmedActionTaken checks this property. For an accident report opened from event
        /// details, a blank or whitespace-only value returns the error text, and anything else
        /// returns an empty string.
        /// </summary>
        public string ImmedActionTaken
        {
            get
            {
                return Entity?.ImmedActionTaken;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.ImmedActionTaken, value))
                    {
                        Entity.ImmedActionTaken = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ImmedActionTaken);
                }
            }
        }

        public string ImrBody
        {
            get
            {
                return Entity?.ImrBody;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.ImrBody, value))
                    {
                        Entity.ImrBody = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ImrBody);
                }
            }
        }

        public string ImrId
        {
            get
            {
                return Entity?.ImrId;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ImrId);
                }
            }
        }

        /// <summary>
        /// Nothing here checks that IncapacityEnd is on or after IncapacityStart. Both are stored
        /// independently and both may be null.
        /// </summary>
        public DateTime? IncapacityEnd
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.IncapacityEnd;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.IncapacityEnd, value))
                    {
                        Entity.IncapacityEnd = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IncapacityEnd);
                }
            }
        }

        /// <summary>
        /// This has the same rules as IncapacityEnd: the value is nullable, it is compared by ticks
        /// and it has no validation rule.
        /// </summary>
        public DateTime? IncapacityStart
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.IncapacityStart;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.IncapacityStart, value))
                    {
                        Entity.IncapacityStart = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IncapacityStart);
                }
            }
        }

        /// <summary>
        /// The type is non-nullable DateTime. With no Entity it reads as DateTime.MinValue, which
        /// ValidateIncDate treats as blank.
        /// </summary>
        public DateTime IncDate
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.IncDate;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.IncDate, value))
                    {
                        // Both DateTime values are boxed and compared by ticks. Assigning
                        // DateTime.MinValue to an entity that already holds it is no change, so
                        // nothing is written and the record is not marked dirty.
                        Entity.IncDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IncDate);
                }
            }
        }

        /// <summary>
        /// Equals here compares the object references unless the type overrides Equals. Replacing
        /// the object with an equal-content copy may therefore still mark the report dirty.
        /// </summary>
        public IncManDetPassAccReports IncManDetPassAccReports
        {
            get
            {
                return Entity?.IncManDetPassAccReports;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.IncManDetPassAccReports, value))
                    {
                        // After this assignment the entity holds the same instance the caller
                        // passed in. Edits made later directly on that object's members do not
                        // pass through this setter, so they neither mark the record dirty nor
                        // raise a notification here.
                        Entity.IncManDetPassAccReports = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IncManDetPassAccReports);
                }
            }
        }

        public string IncManDetPassAccReportsAccComments
        {
            get
            {
                return Entity?.IncManDetPassAccReportsAccComments;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.IncManDetPassAccReportsAccComments, value))
                    {
                        // This setter writes only Entity.IncManDetPassAccReportsAccComments and
                        // notifies only this name. It does not touch the IncManDetPassAccReports
                        // object or AccComments.
                        Entity.IncManDetPassAccReportsAccComments = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IncManDetPassAccReportsAccComments);
                }
            }
        }

        public string IncManDetPassAccReportsIdpId
        {
            get
            {
                return Entity?.IncManDetPassAccReportsIdpId;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.IncManDetPassAccReportsIdpId, value))
                    {
                        // This is written independently of the IncManDetPassAccReports object
                        // property, and the two are not synchronised by this view model.
                        Entity.IncManDetPassAccReportsIdpId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IncManDetPassAccReportsIdpId);
                }
            }
        }

        public string IncManDetPassAccReportsIdpUpdatedBy
        {
            get
            {
                return Entity?.IncManDetPassAccReportsIdpUpdatedBy;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.IncManDetPassAccReportsIdpUpdatedBy, value))
                    {
                        Entity.IncManDetPassAccReportsIdpUpdatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IncManDetPassAccReportsIdpUpdatedBy);
                }
            }
        }

        public DateTime IncManDetPassAccReportsIdpUpdatedOn
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.IncManDetPassAccReportsIdpUpdatedOn;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.IncManDetPassAccReportsIdpUpdatedOn, value))
                    {
                        // A non-nullable DateTime. With no Entity it reads as DateTime.MinValue,
                        // and it has no validation rule.
                        Entity.IncManDetPassAccReportsIdpUpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IncManDetPassAccReportsIdpUpdatedOn);
                }
            }
        }

        public string InjPerCompany
        {
            get
            {
                return Entity?.InjPerCompany;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.InjPerCompany, value))
                    {
                        Entity.InjPerCompany = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.InjPerCompany);
                }
            }
        }

        public DateTime? InjPerIdpDob
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.InjPerIdpDob;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.InjPerIdpDob, value))
                    {
                        // A nullable date with no range check. A future date is stored as given.
                        Entity.InjPerIdpDob = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.InjPerIdpDob);
                }
            }
        }

        public string InjPerOccupation
        {
            get
            {
                return Entity?.InjPerOccupation;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.InjPerOccupation, value))
                    {
                        Entity.InjPerOccupation = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.InjPerOccupation);
                }
            }
        }

        public bool? InjPersonAuthPlace
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.InjPersonAuthPlace;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.InjPersonAuthPlace, value))
                    {
                        // A three-state flag: null, false and true are all distinct values for
                        // dirty tracking.
                        Entity.InjPersonAuthPlace = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.InjPersonAuthPlace);
                }
            }
        }

        public string InjPersonPpe
        {
            get
            {
                return Entity?.InjPersonPpe;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.InjPersonPpe, value))
                    {
                        Entity.InjPersonPpe = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.InjPersonPpe);
                }
            }
        }

        public decimal? InjPersonRestHours
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.InjPersonRestHours;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.InjPersonRestHours, value))
                    {
                        // Equals on decimal compares the numeric value, not the scale. If the
                        // entity holds 8.0 and the view sets 8.00, the values are equal, so
                        // nothing is written, the record stays clean and the entity keeps 8.0.
                        Entity.InjPersonRestHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.InjPersonRestHours);
                }
            }
        }

        public string InjPersonSeamanNo
        {
            get
            {
                return Entity?.InjPersonSeamanNo;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.InjPersonSeamanNo, value))
                    {
                        // Stored exactly as given, with no trimming or format check. Leading and
                        // trailing spaces make a value differ from the same text without them.
                        Entity.InjPersonSeamanNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.InjPersonSeamanNo);
                }
            }
        }

        public string InjPersonShipTime
        {
            get
            {
                return Entity?.InjPersonShipTime;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.InjPersonShipTime, value))
                    {
                        Entity.InjPersonShipTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.InjPersonShipTime);
                }
            }
        }

        /// <summary>
        /// This is the only mapped property with a side effect beyond dirty tracking. The hook
        /// fires on change, and OnInitialised copies the loaded value into ShowSpecsWorn.
        /// </summary>
        public bool? InjPersonSpecs
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.InjPersonSpecs;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.InjPersonSpecs, value))
                    {
                        // Because the hook call sits inside the change check, it runs only after
                        // the entity already holds the new value.
                        Entity.InjPersonSpecs = value;
                        AddConditionalIsDirty();
                        // The hook runs only after the entity holds the new value and only on a
                        // real change. Re-assigning the same value does not trigger it.
                        OnInjPersonSpecsChanged();
                    }

                    RaisePropertyChanged(() => this.InjPersonSpecs);
                }
            }
        }

        public string InjuryDet
        {
            get
            {
                return Entity?.InjuryDet;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.InjuryDet, value))
                    {
                        Entity.InjuryDet = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.InjuryDet);
                }
            }
        }

        public string InvestigateRankName
        {
            get
            {
                return Entity?.InvestigateRankName;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.InvestigateRankName, value))
                    {
                        Entity.InvestigateRankName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.InvestigateRankName);
                }
            }
        }

        public string MaritalStatus
        {
            get
            {
                return Entity?.MaritalStatus;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.MaritalStatus, value))
                    {
                        Entity.MaritalStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MaritalStatus);
                }
            }
        }

        public string Nationality
        {
            get
            {
                return Entity?.Nationality;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        // A plain string with no lookup check. Any text is stored and compared
                        // ordinally.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Nationality);
                }
            }
        }

        public string NatureOfIllnuesOrInjury
        {
            get
            {
                return Entity?.NatureOfIllnuesOrInjury;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.NatureOfIllnuesOrInjury, value))
                    {
                        Entity.NatureOfIllnuesOrInjury = value;
                        // The property name is used exactly as it appears on the entity. Renaming
                        // it here would break both the binding and the mapping.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NatureOfIllnuesOrInjury);
                }
            }
        }

        public string Occupation
        {
            get
            {
                return Entity?.Occupation;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.Occupation, value))
                    {
                        Entity.Occupation = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Occupation);
                }
            }
        }

        public string PassportNo
        {
            get
            {
                return Entity?.PassportNo;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.PassportNo, value))
                    {
                        // Stored exactly as given. Changes in case or spacing count as real
                        // changes and mark the record dirty.
                        Entity.PassportNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PassportNo);
                }
            }
        }

        public string PersonAccReported
        {
            get
            {
                return Entity?.PersonAccReported;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.PersonAccReported, value))
                    {
                        Entity.PersonAccReported = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PersonAccReported);
                }
            }
        }

        public string PersonCompanyTime
        {
            get
            {
                return Entity?.PersonCompanyTime;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.PersonCompanyTime, value))
                    {
                        Entity.PersonCompanyTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PersonCompanyTime);
                }
            }
        }

        /// <summary>
        /// This is separate from ShowSpecsWorn. ShowSpecsWorn is seeded from InjPersonSpecs, while
        /// this value is held on Entity, and neither setter changes the other.
        /// </summary>
        public bool? PersonSpecsWorn
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.PersonSpecsWorn;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.PersonSpecsWorn, value))
                    {
                        Entity.PersonSpecsWorn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PersonSpecsWorn);
                }
            }
        }

        public string PersonTimeRank
        {
            get
            {
                return Entity?.PersonTimeRank;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.PersonTimeRank, value))
                    {
                        Entity.PersonTimeRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PersonTimeRank);
                }
            }
        }

        public decimal? PersonWorkHours
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.PersonWorkHours;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.PersonWorkHours, value))
                    {
                        // Compared by numeric value as a decimal?, so 10 and 10.0 are equal. There
                        // is no range check, so negative numbers or values above 24 are stored as
                        // given.
                        Entity.PersonWorkHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PersonWorkHours);
                }
            }
        }

        public string PlaceAcc
        {
            get
            {
                return Entity?.PlaceAcc;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.PlaceAcc, value))
                    {
                        Entity.PlaceAcc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PlaceAcc);
                }
            }
        }

        public string PortId
        {
            get
            {
                return Entity?.PortId;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.PortId, value))
                    {
                        // PortId and PortName are written separately. Changing one does not look
                        // up or change the other.
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        public string PortName
        {
            get
            {
                return Entity?.PortName;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        public string Rank
        {
            get
            {
                return Entity?.Rank;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Rank);
                }
            }
        }

        /// <summary>
        /// The type is non-nullable DateTime, so "not entered" is represented by default(DateTime),
        /// which ValidateRepDate checks for.
        /// </summary>
        public DateTime RepDate
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.RepDate;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.RepDate, value))
                    {
                        // Assigning a real date later makes ValidateRepDate pass, because any
                        // value other than default(DateTime) counts as entered.
                        Entity.RepDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RepDate);
                }
            }
        }

        public string ReportedTo
        {
            get
            {
                return Entity?.ReportedTo;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.ReportedTo, value))
                    {
                        // ReportedTo and ReportedToName are separate fields, and neither setter
                        // updates the other.
                        Entity.ReportedTo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ReportedTo);
                }
            }
        }

        public string ReportedToName
        {
            get
            {
                return Entity?.ReportedToName;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.ReportedToName, value))
                    {
                        Entity.ReportedToName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ReportedToName);
                }
            }
        }

        public string ReportStatusId
        {
            get
            {
                return Entity?.ReportStatusId;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.ReportStatusId, value))
                    {
                        // OnInitialised reads this only once, to build IncidentCommon. Changing it
                        // afterwards updates the entity but not the IncidentCommon that already
                        // exists.
                        Entity.ReportStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ReportStatusId);
                }
            }
        }

        /// <summary>
        /// IsOfType searches this text, so changing it can change which report-type checks succeed.
        /// </summary>
        public string ReportTypeDescription
        {
            get
            {
                return Entity?.ReportTypeDescription;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.ReportTypeDescription, value))
                    {
                        // Changing this text does not rebuild IncidentCommon, which was built from
                        // ReportTypeId. It can still change the outcome of IsOfType straight away.
                        Entity.ReportTypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ReportTypeDescription);
                }
            }
        }

        public string ReportTypeId
        {
            get
            {
                return Entity?.ReportTypeId;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.ReportTypeId, value))
                    {
                        // IsValidReport requires this to be non-blank. Changing it after
                        // construction does not rebuild IncidentCommon, so the accident gate in
                        // the four validations keeps using the type that was present at start-up.
                        Entity.ReportTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ReportTypeId);
                }
            }
        }

        public bool? ResusEquip
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.ResusEquip;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.ResusEquip, value))
                    {
                        Entity.ResusEquip = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ResusEquip);
                }
            }
        }

        public string SeverityId
        {
            get
            {
                return Entity?.SeverityId;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.SeverityId, value))
                    {
                        // Neither the validation rules nor the building of IncidentCommon read
                        // this value.
                        Entity.SeverityId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SeverityId);
                }
            }
        }

        public string ShipRefNo
        {
            get
            {
                return Entity?.ShipRefNo;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.ShipRefNo, value))
                    {
                        Entity.ShipRefNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ShipRefNo);
                }
            }
        }

        public string ShoesDesc
        {
            get
            {
                return Entity?.ShoesDesc;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.ShoesDesc, value))
                    {
                        Entity.ShoesDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ShoesDesc);
                }
            }
        }

        public string ShoreDocAdd
        {
            get
            {
                return Entity?.ShoreDocAdd;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.ShoreDocAdd, value))
                    {
                        // ShoreDocAdd is kept whatever ShoreDoctor holds. Setting ShoreDoctor to
                        // false does not clear it.
                        Entity.ShoreDocAdd = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ShoreDocAdd);
                }
            }
        }

        public bool? ShoreDoctor
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.ShoreDoctor;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.ShoreDoctor, value))
                    {
                        Entity.ShoreDoctor = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ShoreDoctor);
                }
            }
        }

        public string StatusDescription
        {
            get
            {
                return Entity?.StatusDescription;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.StatusDescription, value))
                    {
                        // Changing this description does not change ReportStatusId, which is the
                        // value IncidentCommon was built from.
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }

        public string Supervisor
        {
            get
            {
                return Entity?.Supervisor;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.Supervisor, value))
                    {
                        // Supervisor and SupervisorRank are independent, and each setter writes
                        // and notifies only its own value.
                        Entity.Supervisor = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Supervisor);
                }
            }
        }

        public string SupervisorRank
        {
            get
            {
                return Entity?.SupervisorRank;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.SupervisorRank, value))
                    {
                        Entity.SupervisorRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SupervisorRank);
                }
            }
        }

        public string Surname
        {
            get
            {
                return Entity?.Surname;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.Surname, value))
                    {
                        Entity.Surname = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Surname);
                }
            }
        }

        public string TeleNo
        {
            get
            {
                return Entity?.TeleNo;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.TeleNo, value))
                    {
                        // Stored exactly as given, with no format check, so "+1 555" and "+1555"
                        // are different values.
                        Entity.TeleNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TeleNo);
                }
            }
        }

        public string TestResults
        {
            get
            {
                return Entity?.TestResults;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.TestResults, value))
                    {
                        Entity.TestResults = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TestResults);
                }
            }
        }

        public string TravelAgent
        {
            get
            {
                return Entity?.TravelAgent;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.TravelAgent, value))
                    {
                        Entity.TravelAgent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TravelAgent);
                }
            }
        }

        public string TreatmentDesc
        {
            get
            {
                return Entity?.TreatmentDesc;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.TreatmentDesc, value))
                    {
                        Entity.TreatmentDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TreatmentDesc);
                }
            }
        }

        public string TypeAcc
        {
            get
            {
                return Entity?.TypeAcc;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.TypeAcc, value))
                    {
                        // A plain stored field. IsOfType searches ReportTypeDescription and
                        // IncidentCommon is built from ReportTypeId, so this value affects
                        // neither.
                        Entity.TypeAcc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TypeAcc);
                }
            }
        }

        public string TypeInj
        {
            get
            {
                return Entity?.TypeInj;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.TypeInj, value))
                    {
                        Entity.TypeInj = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TypeInj);
                }
            }
        }

        public string UpdatedBy
        {
            get
            {
                return Entity?.UpdatedBy;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        public DateTime UpdatedOn
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.UpdatedOn;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.UpdatedOn, value))
                    {
                        // A non-nullable DateTime. With no Entity it reads as DateTime.MinValue,
                        // and no rule is registered for it.
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }

        /// <summary>
        /// Equals here compares the object references unless the type overrides Equals.
        /// OnInitialised also reads Vessel.Vestype from this value.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.IncidentDetailedPerAccTypes.Vessel Vessel
        {
            get
            {
                return Entity?.Vessel;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.Vessel, value))
                    {
                        // Replacing Vessel after construction does not rebuild IncidentCommon,
                        // which keeps the vessel type description it was given in OnInitialised.
                        Entity.Vessel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Vessel);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.VesselId, value))
                    {
                        // Setting VesselId does not replace the Vessel object, so IsValidReport
                        // and IncidentCommon are unaffected.
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity?.VesselName;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.VesselName, value))
                    {
                        // VesselName is independent of Vessel. Changing it does not alter Vessel
                        // or Vessel.Vestype.
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public bool? Xrays
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.Xrays;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.Xrays, value))
                    {
                        // A three-state flag like the other bool? properties: moving from null to
                        // false counts as a change.
                        Entity.Xrays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Xrays);
                }
            }
        }

        #endregion
        /// <summary>
        /// Runs the one-time setup after the entity is wrapped. The steps are ordered so that the
        /// dirty state is cleared last.
        /// </summary>
        private void OnInitialised()
        {
            // The rules are registered before anything else, so they are in place for every
            // property change made afterwards.
            CreateValidations();
            
            // IncidentCommon is created only for a valid report. When it stays null, all four
            // validations below return no error.
            if(IsValidReport)
            {
                // This needs Vessel and Vessel.Vestype to be non-null whenever IsValidReport is
                // true.
                IncidentCommon = new IncidentCommon(ReportTypeId, ReportStatusId, null, Vessel.Vestype.VtyDesc);
            }

            // Gender holds the Identifier of the chosen entry ("M" or "F"), not the Description.
            // Any new entry must use the same kind of code.
            GenderList = new List<MarineLookup>()
            {
                new MarineLookup(){ Description = "Male", Identifier = "M"},
                new MarineLookup(){ Description = "Female", Identifier = "F"}
            };
            // OnInjPersonSpecsChanged only runs when the value changes through the setter, so the
            // loaded value is copied here by hand. A null InjPersonSpecs counts as false.
            ShowSpecsWorn = InjPersonSpecs.GetValueOrDefault();
            // This must stay the last step. Any dirty marking caused by the setup assignments
            // above is then thrown away, so a freshly opened report does not show as having
            // unsaved changes.
            ClearIsDirty();
        }

        /// <summary>
        /// The save is handed to the data service, and the caller's cancellation token is passed
        /// straight through.
        /// </summary>
        protected override async Task<UpdateResponse<IncidentDetailedPerAcc>> ExecuteSave(IncidentDetailedPerAcc entity, CancellationToken token)
        {
            // The service call is awaited, so an exception or cancellation raised by it reaches
            // whoever awaits ExecuteSave. The response is returned unchanged. The method saves the
            // entity argument it receives, not necessarily this wrapper's Entity.
            return await VMService.DataService.VesselHazoccService.SaveIncidentDetPerAcc(entity, token);
        }
        /// <summary>
        /// Returns true as soon as any argument occurs anywhere inside ReportTypeDescription. This
        /// is a substring test, not an equality test, so "accident" matches a description such as
        /// "Personal Accident". An empty argument list gives false. An empty string argument always
        /// matches, because IndexOf of "" returns 0.
        /// </summary>
        private bool IsOfType(params string[] incidentType)
        {
            // Starts as false, so with an empty argument list the method returns false without
            // reading ReportTypeDescription at all.
            bool isFound = false;
            // An explicit null array, unlike an empty one, makes this foreach throw before any
            // comparison runs.
            foreach(var incType in incidentType)
            {
                // The comparison is culture-sensitive and ignores case, so the result can depend
                // on the current thread culture.
                isFound = ReportTypeDescription.IndexOf(incType, 0, StringComparison.CurrentCultureIgnoreCase) > -1;
                // The IndexOf call just above throws when ReportTypeDescription is null, and
                // throws ArgumentNullException for a null element. For example, IsOfType("injury",
                // "accident") on "Personal Accident" gives -1 for "injury", then 9 for "accident",
                // and so returns true.
                if(isFound)
                {
                    // Stopping here keeps isFound true. Without the break, a later non-matching
                    // argument would overwrite it with false.
                    break;
                }
            }
            // When the loop stopped early this holds the match. Otherwise it holds the result of
            // the last comparison, which was false.
            return isFound;
        }

        /// <summary>
        /// Each rule is tied to the property whose change triggers it. A property added to the
        /// required set needs both a rule method and a registration here.
        /// </summary>
        private void CreateValidations()
        {
            // Each registration passes a lambda that calls the method when the rule runs, so every
            // run reads the current gate fields and property values, not values captured at
            // registration.
            AddPropertyValidation(() => this.ImmedActionTaken, () => ValidateImmedActionTaken());
            // Setting IncDate back to DateTime.MinValue on an accident report opened from event
            // details makes this rule return "Date of accident cannot be blank."
            AddPropertyValidation(() => this.IncDate, () => ValidateIncDate());
            // For a new accident report opened from event details, RepDate still reads as
            // DateTime.MinValue until a date is chosen, so this rule reports an error as soon as
            // it runs.
            AddPropertyValidation(() => this.RepDate, () => ValidateRepDate());
            // No rule depends on the order of registration. Each one reads only its own property
            // plus the shared gate fields.
            AddPropertyValidation(() => this.AccComments, () =>  ValidateAccComments());
        }
        /// <summary>
        /// This rule and the three below apply only when all of these hold: the screen was opened
        /// from event details, IncidentCommon exists, and it reports an accident. In every other
        /// case an empty string is returned, which means valid.
        /// </summary>
        private string ValidateAccComments()
        {
            // Null, empty and whitespace-only comments all count as blank.
            if (_isFromEventDetails 
                && IncidentCommon != null 
                && IncidentCommon.IsAccident
                && string.IsNullOrWhiteSpace(AccComments)) 
                return "Comments cannot be blank." ;
            else return string.Empty;
        }
        /// <summary>
        /// RepDate is a non-nullable DateTime, so "blank" means default(DateTime), which is
        /// DateTime.MinValue. The getter also returns that value when Entity is null.
        /// </summary>
        private string ValidateRepDate()
        {
            // Trace: _isFromEventDetails is true, IncidentCommon exists with IsAccident true, and
            // RepDate is unset, so the message is returned. If any one condition is false, the
            // chain stops and string.Empty is returned. The null check comes before IsAccident is
            // read.
            if (_isFromEventDetails 
                && IncidentCommon != null 
                && IncidentCommon.IsAccident
                && RepDate == default(DateTime)) 
                    return "Date reported cannot be blank.";
            else return string.Empty;
        }
        /// <summary>
        /// IncDate is non-nullable, so an unset date shows up as default(DateTime) and is rejected
        /// here for accident reports.
        /// </summary>
        private string ValidateIncDate()
        {
            // Only an exact match with default(DateTime) fails. A value that differs from it only
            // by a time of day, such as DateTime.MinValue plus ten hours, is treated as entered
            // and passes.
            if (_isFromEventDetails 
                && IncidentCommon != null
                && IncidentCommon.IsAccident
                && IncDate == default(DateTime))
                        return "Date of accident cannot be blank." ;
            else return string.Empty;

        }
        /// <summary>
        /// Whitespace-only text is treated the same as an empty entry.
        /// </summary>
        private string ValidateImmedActionTaken()
        {
            
             // The && chain is evaluated left to right, so IncidentCommon.IsAccident is never read
             // when IncidentCommon is null.
             if (_isFromEventDetails 
                && IncidentCommon != null
                && IncidentCommon.IsAccident
                && string.IsNullOrWhiteSpace(ImmedActionTaken))
                {
                   // The returned text is the error shown for ImmedActionTaken. An empty string
                   // from the else branch means no error.
                   return "Immediate action taken cannot be blank.";
                   
                }
            else return string.Empty;

        }
        /// <summary>
        /// A partial void method declared without a body. Calls to it do nothing unless another
        /// part of this partial class supplies an implementation. The InjPersonSpecs setter calls
        /// it only on a real change.
        /// </summary>
        partial void OnInjPersonSpecsChanged();

        /// <summary>
        /// The setter has no equality check and no dirty marking. Assigning the same value still
        /// notifies, and toggling it never makes the report appear changed.
        /// </summary>
        public bool ShowSpecsWorn
        {
            get { return _showSpecsWorn; }
            set
            {
                _showSpecsWorn = value;
                RaisePropertyChanged(() => ShowSpecsWorn);
            }
        }

        /// <summary>
        /// Assigning a new list raises a notification. Adding or removing entries on the existing
        /// List&lt;T&gt; does not, because List&lt;T&gt; raises no change events.
        /// </summary>
        public List<MarineLookup> GenderList
        {
            get { return _genderList; }
            set
            {
                _genderList = value;
                RaisePropertyChanged(() => GenderList);
            }
        }

        /// <summary>
        /// The public setter can replace or clear this after construction. Setting it to null stops
        /// all four rules from reporting errors the next time they run.
        /// </summary>
        public IncidentCommon IncidentCommon
        {
            get { return _incidentCommon; }
            set
            {
                _incidentCommon = value;
                RaisePropertyChanged(() => IncidentCommon);
            }
        }

        /// <summary>
        /// A report is valid once its type and its vessel with the vessel type are loaded; the
        /// incident flags are built from them.
        /// </summary>
        private bool IsValidReport
        {
            // The checks short-circuit left to right, so Vessel.Vestype is read only after Vessel
            // is known to be non-null. Examples: a ReportTypeId of "  " gives false, and a Vessel
            // whose Vestype is null also gives false.
            get { return !string.IsNullOrWhiteSpace(ReportTypeId) && Vessel != null && Vessel.Vestype != null; }
        }

    }
}
