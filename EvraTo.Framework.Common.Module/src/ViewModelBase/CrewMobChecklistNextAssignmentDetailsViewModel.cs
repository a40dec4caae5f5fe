/*
 * Wraps one CrewMobChecklistNextAssignmentDetails entity for data binding. Most properties read
 * and write straight through Entity and mark the model dirty on a real change, while the planning
 * status labels, the payment card provider type and three kinds of notes live only in view-model
 * fields. Computed properties such as ServiceStatus, ServiceLOC and HasAnyServiceNotes are worked
 * out again on every read. Notes are edited and then saved: EditMobilisationNotes snapshots
 * MobilisationServiceNotes, CanSaveMobilisationNotes compares the current text with that snapshot,
 * and SaveMobilisationNotes passes the set id and the text to OnSaveMobilisationNotesRequested
 * subscribers instead of storing them. ShowChecklistLogsCommand opens the crewing log view for
 * HeaderId, and private helpers fill PaymentCardProviderType from a vessel summary request and
 * turn CsaId into planning status labels. Cleanup drops the cached commands and every save
 * subscriber before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Models.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewMobChecklistNextAssignmentDetailsViewModel : BaseEntityWrapper<CrewMobChecklistNextAssignmentDetails>
    {
        /// <summary>
        /// Snapshot of the mobilisation notes taken when editing starts; CanSaveMobilisationNotes
        /// compares against it to detect a real change.
        /// </summary>
        private string _mobilisationNotesBeforeEdit;

        /// <summary>
        /// Raised with the service id and the notes when edited mobilisation notes are saved.
        /// </summary>
        public event Action<string, string> OnSaveMobilisationNotesRequested;
        /// <summary>
        /// The planning status labels exist only in this view model. InitialiseStatus fills both
        /// from CsaId, and nothing here writes them back to Entity or marks the model dirty.
        /// </summary>
        private string _planningStatusShortCode;
        /// <summary>
        /// This stays in step with the short code because InitialiseStatus sets both in the same
        /// branch. Setting one through its public setter leaves the other unchanged.
        /// </summary>
        private string _planningStatusDescription;
        private bool _canViewGangway;
        /// <summary>
        /// Filled from the vessel summary response in FetchVesselSummaryDetailsAsync. It starts
        /// null and keeps its last value when a fetch is skipped or returns no response.
        /// </summary>
        private string _paymentCardProviderType;

        /// <summary>
        /// The three note texts are held in fields rather than on Entity, so their setters never
        /// call AddConditionalIsDirty. MobilisationServiceNotes is the text that the edit and save
        /// commands work on.
        /// </summary>
        private string _mobilisationServiceNotes;
        /// <summary>
        /// Planning and onboard notes are read by HasAnyServiceNotes; the edit and save commands
        /// ignore them.
        /// </summary>
        private string _planningServiceNotes;
        private string _onboardServiceNotes;

        /// <summary>
        /// Only a SasId of exactly 2 shows "ONBOARD"; any other value, or none, yields null so the
        /// label is hidden.
        /// </summary>
        public string ServiceStatus { get { return SasId.HasValue && SasId.Value == 2 ? "ONBOARD" : null; } }

        /// <summary>
        /// True only when SasId has a value other than 2. A missing SasId gives false, the same as
        /// being onboard.
        /// </summary>
        public bool ServiceOnboardCheck { get { return !SasId.HasValue || SasId.Value == 2 ? false : true; } }

        /// <summary>
        /// Length of contract with its unit, for example LOC 6 and LocUnit "Months" gives "6
        /// Months". When LOC is null the result is null even if a unit is set; a null unit leaves a
        /// trailing space.
        /// </summary>
        public string ServiceLOC { get { return LOC.HasValue ? LOC.ToString() + " " + LocUnit : null; } }

        /// <summary>
        /// True when any of the three note kinds holds visible text; whitespace-only notes count as
        /// empty.
        /// </summary>
        public bool HasAnyServiceNotes { get { return !String.IsNullOrWhiteSpace(PlanningServiceNotes) || !String.IsNullOrWhiteSpace(OnboardServiceNotes) || !String.IsNullOrWhiteSpace(MobilisationServiceNotes); } }

        /// <summary>
        /// Every entity-backed property below follows the same rule: with no Entity the getter
        /// returns the type's default and the setter is ignored. A real change marks the model
        /// dirty through AddConditionalIsDirty, while PropertyChanged is raised on every set, even
        /// when the value is equal.
        /// </summary>
        public string SetId
        {
            get
            {
                // SetId is also the key passed to the save callback; saving is disabled while it
                // is blank.
                return Entity != null ? Entity.SetId : null;
            }
            set
            {
                // While Entity is null a write is dropped without any PropertyChanged event, so a
                // binding that writes before an entity exists keeps showing null.
                if (Entity != null)
                {
                    // Static Object.Equals accepts null on either side. Going from null to null is
                    // no change, but going from null to an empty string is a change that marks the
                    // model dirty, even though CanSaveMobilisationNotes treats both as blank.
                    if (!Object.Equals(Entity.SetId, value))
                    {
                        // The entity is written before AddConditionalIsDirty runs, so that call
                        // already sees the new value on Entity.
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification comes after the write, so a handler that reads SetId during the
                    // event gets the new value.
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        public string CrewId
        {
            get
            {
                return Entity != null ? Entity.CrewId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // String equality here is ordinal and case-sensitive, so changing "ab" to "AB"
                    // counts as a real change and marks the model dirty.
                    if (!Object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string VesId
        {
            get
            {
                return Entity != null ? Entity.VesId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesId, value))
                    {
                        // Changing the vessel id does not start a new vessel summary fetch.
                        // PaymentCardProviderType keeps the value from the last fetch until
                        // FetchVesselSummaryDetailsAsync runs again.
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// RankId, RankShortCode and RankDescription are set independently. Changing the id does
        /// not refresh the code or description, which keep their old text until they are set
        /// themselves.
        /// </summary>
        public string RankId
        {
            get
            {
                return Entity != null ? Entity.RankId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string RankShortCode
        {
            get
            {
                return Entity != null ? Entity.RankShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankShortCode, value))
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
                return Entity != null ? Entity.RankDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public DateTime? PlanToJoin
        {
            get
            {
                return Entity != null ? Entity.PlanToJoin : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Two DateTime values are equal when their tick counts match, whatever their
                    // Kind. Re-setting the same clock time tagged as UTC instead of local
                    // therefore counts as no change and does not mark the model dirty.
                    if (!Object.Equals(Entity.PlanToJoin, value))
                    {
                        Entity.PlanToJoin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanToJoin);
                }
            }
        }

        public DateTime? DueRelief
        {
            get
            {
                return Entity != null ? Entity.DueRelief : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison includes the time of day. A date at midnight and the same
                    // date at noon differ, so a value that gains a time part counts as an edit.
                    if (!Object.Equals(Entity.DueRelief, value))
                    {
                        Entity.DueRelief = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueRelief);
                }
            }
        }

        public string CsaId
        {
            get
            {
                return Entity != null ? Entity.CsaId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CsaId, value))
                    {
                        // Changing CsaId does not rerun InitialiseStatus, so
                        // PlanningStatusShortCode and PlanningStatusDescription still describe the
                        // earlier key until that method is called again.
                        Entity.CsaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CsaId);
                }
            }
        }
        /// <summary>
        /// Contract length number; the unit is held separately in LocUnit and ServiceLOC joins the
        /// two.
        /// </summary>
        public int? LOC
        {
            get
            {
                return Entity != null ? Entity.LOC : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable ints compare by value. Setting 6 over 6 is no change, while
                    // going from null to 0 is a change, because a null never equals a boxed zero.
                    if (!Object.Equals(Entity.LOC, value))
                    {
                        Entity.LOC = value;
                        AddConditionalIsDirty();
                    }
                    // ServiceLOC is computed when read and is not notified here, so a view bound
                    // to it keeps the old text after LOC changes until ServiceLOC is raised some
                    // other way.
                    RaisePropertyChanged(() => LOC);
                }
            }
        }

        public string LocUnit
        {
            get
            {
                return Entity != null ? Entity.LocUnit : null;
            }
            set
            {
                if (Entity != null)
                {
                    // A unit change is detected only on exact text. With LOC 6, switching LocUnit
                    // from "Months" to "months" marks the model dirty, although ServiceLOC would
                    // read almost the same.
                    if (!Object.Equals(Entity.LocUnit, value))
                    {
                        Entity.LocUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocUnit);
                }
            }
        }

        /// <summary>
        /// PlannedBy and PlannedOn are written separately. Setting one leaves the other as loaded,
        /// and each marks the model dirty on its own.
        /// </summary>
        public string PlannedBy
        {
            get
            {
                return Entity != null ? Entity.PlannedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PlannedBy, value))
                    {
                        Entity.PlannedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedBy);
                }
            }
        }

        public DateTime? PlannedOn
        {
            get
            {
                return Entity != null ? Entity.PlannedOn : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PlannedOn, value))
                    {
                        Entity.PlannedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedOn);
                }
            }
        }

        public string StsId
        {
            get
            {
                return Entity != null ? Entity.StsId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StsId, value))
                    {
                        Entity.StsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StsId);
                }
            }
        }

        /// <summary>
        /// Raw service status id behind ServiceStatus and ServiceOnboardCheck; those computed
        /// properties are not re-notified here, so a bound view does not see them change when this
        /// value changes.
        /// </summary>
        public int? SasId
        {
            get
            {
                return Entity != null ? Entity.SasId : null;
            }
            set
            {
                // With no Entity the write is dropped, so ServiceStatus stays null and
                // ServiceOnboardCheck stays false whatever value is assigned.
                if (Entity != null)
                {
                    // Example: moving SasId from 3 to 2 marks the model dirty, and on the next
                    // read ServiceStatus gives "ONBOARD" and ServiceOnboardCheck gives false.
                    if (!Object.Equals(Entity.SasId, value))
                    {
                        Entity.SasId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SasId);
                }
            }
        }

        /// <summary>
        /// The user id and the display name are separate entity fields. Setting the id does not
        /// look up or change MobilisedByUsrName.
        /// </summary>
        public string MobilisedByUsrId
        {
            get
            {
                return Entity != null ? Entity.MobilisedByUsrId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MobilisedByUsrId, value))
                    {
                        Entity.MobilisedByUsrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisedByUsrId);
                }
            }
        }

        public string MobilisedByUsrName
        {
            get
            {
                return Entity != null ? Entity.MobilisedByUsrName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MobilisedByUsrName, value))
                    {
                        Entity.MobilisedByUsrName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisedByUsrName);
                }
            }
        }

        /// <summary>
        /// The accepted-by id and name are split the same way as the mobilised-by pair. A caller
        /// that changes who accepted has to set both to keep them matching.
        /// </summary>
        public string MobilisationAcceptedByUsrId
        {
            get
            {
                return Entity != null ? Entity.MobilisationAcceptedByUsrId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MobilisationAcceptedByUsrId, value))
                    {
                        Entity.MobilisationAcceptedByUsrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisationAcceptedByUsrId);
                }
            }
        }

        public string MobilisationAcceptedByUsrName
        {
            get
            {
                return Entity != null ? Entity.MobilisationAcceptedByUsrName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MobilisationAcceptedByUsrName, value))
                    {
                        Entity.MobilisationAcceptedByUsrName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisationAcceptedByUsrName);
                }
            }
        }

        public string ExtId
        {
            get
            {
                return Entity != null ? Entity.ExtId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExtId, value))
                    {
                        Entity.ExtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExtId);
                }
            }
        }

        public DateTime? EstReadiness
        {
            get
            {
                return Entity != null ? Entity.EstReadiness : null;
            }
            set
            {
                if (Entity != null)
                {
                    // A null estimate and a set one are never equal, so clearing the date marks
                    // the model dirty. Clearing it again while it is already null does not.
                    if (!Object.Equals(Entity.EstReadiness, value))
                    {
                        Entity.EstReadiness = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstReadiness);
                }
            }
        }

        /// <summary>
        /// Checklist header key; the logs command is available only while it is non-blank and uses
        /// it as the log match id.
        /// </summary>
        public string HeaderId
        {
            get
            {
                return Entity != null ? Entity.HeaderId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HeaderId, value))
                    {
                        Entity.HeaderId = value;
                        AddConditionalIsDirty();
                    }
                    // Only HeaderId itself is notified here. This setter does not call
                    // RaiseCanExecuteChanged on ShowChecklistLogsCommand, so the logs command's
                    // enabled state is refreshed only when command state is raised elsewhere.
                    RaisePropertyChanged(() => HeaderId);
                }
            }
        }

        /// <summary>
        /// The header status id, description, short code and colour code are four independent
        /// fields and none is derived from another here. A status change needs all four set for the
        /// view to stay consistent.
        /// </summary>
        public string HeaderStatusId
        {
            get
            {
                return Entity != null ? Entity.HeaderStatusId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HeaderStatusId, value))
                    {
                        Entity.HeaderStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HeaderStatusId);
                }
            }
        }

        public string HeaderStatusDesc
        {
            get
            {
                return Entity != null ? Entity.HeaderStatusDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HeaderStatusDesc, value))
                    {
                        Entity.HeaderStatusDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HeaderStatusDesc);
                }
            }
        }

        public string HeaderStatusShortCode
        {
            get
            {
                return Entity != null ? Entity.HeaderStatusShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HeaderStatusShortCode, value))
                    {
                        Entity.HeaderStatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HeaderStatusShortCode);
                }
            }
        }

        public string HeaderStatusColorCode
        {
            get
            {
                return Entity != null ? Entity.HeaderStatusColorCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HeaderStatusColorCode, value))
                    {
                        Entity.HeaderStatusColorCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HeaderStatusColorCode);
                }
            }
        }
        public bool? IsCurrentActive
        {
            get
            {
                // A nullable bool has three states. Null reads the same whether Entity is missing
                // or the flag is unset, so a view cannot tell those two cases apart from this
                // property.
                return Entity != null ? Entity.IsCurrentActive : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Going from null to false is a change and marks the model dirty, even though
                    // neither value is true.
                    if (!Object.Equals(Entity.IsCurrentActive, value))
                    {
                        Entity.IsCurrentActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCurrentActive);
                }
            }
        }

        /// <summary>
        /// The planning cell id and description, and the planning manager id and name, are stored
        /// as given. No lookup keeps a name in step with its id.
        /// </summary>
        public string PlanningCellId
        {
            get
            {
                return Entity != null ? Entity.PlanningCellId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PlanningCellId, value))
                    {
                        Entity.PlanningCellId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCellId);
                }
            }
        }

        public string PlanningCellDesc
        {
            get
            {
                return Entity != null ? Entity.PlanningCellDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PlanningCellDesc, value))
                    {
                        Entity.PlanningCellDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCellDesc);
                }
            }
        }

        public string PlanningManagerUsrId
        {
            get
            {
                return Entity != null ? Entity.PlanningManagerUsrId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PlanningManagerUsrId, value))
                    {
                        Entity.PlanningManagerUsrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningManagerUsrId);
                }
            }
        }

        public string PlanningManagerUsrName
        {
            get
            {
                return Entity != null ? Entity.PlanningManagerUsrName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PlanningManagerUsrName, value))
                    {
                        Entity.PlanningManagerUsrName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningManagerUsrName);
                }
            }
        }
        /// <summary>
        /// VesselName is entity data set by the caller. The vessel summary fetch keyed by VesId
        /// writes PaymentCardProviderType, not this name.
        /// </summary>
        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public DateTime? AcceptedOn
        {
            get
            {
                return Entity != null ? Entity.AcceptedOn : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AcceptedOn, value))
                    {
                        Entity.AcceptedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AcceptedOn);
                }
            }
        }

        /// <summary>
        /// ApprovedBy holds plain text and ApprovedOn is a separate date. Setting an approver does
        /// not stamp ApprovedOn.
        /// </summary>
        public string ApprovedBy
        {
            get
            {
                return Entity != null ? Entity.ApprovedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ApprovedBy, value))
                    {
                        Entity.ApprovedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedBy);
                }
            }
        }

        public DateTime? ApprovedOn
        {
            get
            {
                return Entity != null ? Entity.ApprovedOn : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ApprovedOn, value))
                    {
                        Entity.ApprovedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedOn);
                }
            }
        }

        public string MobilisationCellId
        {
            get
            {
                return Entity != null ? Entity.MobilisationCellId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MobilisationCellId, value))
                    {
                        Entity.MobilisationCellId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisationCellId);
                }
            }
        }

        /// <summary>
        /// The five signing fields have independent setters. Setting a signer does not fill
        /// SignedOn, SignedIP or SignedServer, so each has to be assigned explicitly.
        /// </summary>
        public string SignedById
        {
            get
            {
                return Entity != null ? Entity.SignedById : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SignedById, value))
                    {
                        Entity.SignedById = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignedById);
                }
            }
        }

        public string SignedByName
        {
            get
            {
                return Entity != null ? Entity.SignedByName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SignedByName, value))
                    {
                        Entity.SignedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignedByName);
                }
            }
        }

        public DateTime? SignedOn
        {
            get
            {
                return Entity != null ? Entity.SignedOn : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SignedOn, value))
                    {
                        Entity.SignedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignedOn);
                }
            }
        }

        public string SignedIP
        {
            get
            {
                return Entity != null ? Entity.SignedIP : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The value is compared as plain text, so two different spellings of the same
                    // network address count as a change and mark the model dirty.
                    if (!Object.Equals(Entity.SignedIP, value))
                    {
                        Entity.SignedIP = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignedIP);
                }
            }
        }

        public string SignedServer
        {
            get
            {
                return Entity != null ? Entity.SignedServer : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SignedServer, value))
                    {
                        Entity.SignedServer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignedServer);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so a missing Entity reads as zero attachments rather than null.
        /// </summary>
        public int AttachmentCount
        {
            get
            {
                return Entity != null ? Entity.AttachmentCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // As a non-nullable int this has no null case. Assigning the current count,
                    // such as 0 over 0, only raises PropertyChanged, while going from 0 to 1 marks
                    // the model dirty.
                    if (!Object.Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        /// <summary>
        /// The completed-by id, name and date are independent, like the signing fields. Setting the
        /// name does not set CompletedOn.
        /// </summary>
        public string CompletedById
        {
            get
            {
                return Entity != null ? Entity.CompletedById : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompletedById, value))
                    {
                        Entity.CompletedById = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletedById);
                }
            }
        }

        public string CompletedByName
        {
            get
            {
                return Entity != null ? Entity.CompletedByName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompletedByName, value))
                    {
                        Entity.CompletedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletedByName);
                }
            }
        }

        public DateTime? CompletedOn
        {
            get
            {
                return Entity != null ? Entity.CompletedOn : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompletedOn, value))
                    {
                        Entity.CompletedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletedOn);
                }
            }
        }

        /// <summary>
        /// The reason is stored exactly as given and is not trimmed before the comparison, so
        /// adding a trailing space marks the model dirty.
        /// </summary>
        public string RejectReason
        {
            get
            {
                return Entity != null ? Entity.RejectReason : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RejectReason, value))
                    {
                        Entity.RejectReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RejectReason);
                }
            }
        }

        /// <summary>
        /// LineupId, LineupName and LineupPortName are stored separately. Setting the id does not
        /// refresh the name or the port.
        /// </summary>
        public string LineupId
        {
            get
            {
                return Entity != null ? Entity.LineupId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineupId, value))
                    {
                        Entity.LineupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupId);
                }
            }
        }

        public string LineupName
        {
            get
            {
                return Entity != null ? Entity.LineupName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineupName, value))
                    {
                        Entity.LineupName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupName);
                }
            }
        }

        public string LineupPortName
        {
            get
            {
                return Entity != null ? Entity.LineupPortName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineupPortName, value))
                    {
                        Entity.LineupPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupPortName);
                }
            }
        }

        public DateTime? LineupArrivalDate
        {
            get
            {
                return Entity != null ? Entity.LineupArrivalDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineupArrivalDate, value))
                    {
                        Entity.LineupArrivalDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupArrivalDate);
                }
            }
        }

        /// <summary>
        /// No order between arrival and departure is checked here. Either date can be set to any
        /// value, including a departure before the arrival.
        /// </summary>
        public DateTime? LineupDepartureDate
        {
            get
            {
                return Entity != null ? Entity.LineupDepartureDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineupDepartureDate, value))
                    {
                        Entity.LineupDepartureDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupDepartureDate);
                }
            }
        }
        #region Commands
        /// <summary>
        /// Backing fields for the three commands. Each stays null until its property is first read,
        /// and Cleanup sets all three back to null.
        /// </summary>
        private RelayCommand _showChecklistLogsCommand;
        private RelayCommand _editMobilisationNotesCommand;
        private RelayCommand _saveMobilisationNotesCommand;

        public RelayCommand ShowChecklistLogsCommand
        {
            // Commands are created lazily on first access and cached; Cleanup clears the cached
            // fields so a later access would build new instances.
            get { return _showChecklistLogsCommand ?? (_showChecklistLogsCommand = new RelayCommand(ShowChecklistLogs, CanShowChecklistLogs)); }
        }

        public RelayCommand EditMobilisationNotesCommand
        {
            // No CanExecute predicate, so editing is always enabled.
            get { return _editMobilisationNotesCommand ?? (_editMobilisationNotesCommand = new RelayCommand(EditMobilisationNotes)); }
        }

        /// <summary>
        /// CanSaveMobilisationNotes is the CanExecute predicate. The save button follows that rule
        /// each time RaiseCanExecuteChanged is raised for this command.
        /// </summary>
        public RelayCommand SaveMobilisationNotesCommand
        {
            get { return _saveMobilisationNotesCommand ?? (_saveMobilisationNotesCommand = new RelayCommand(SaveMobilisationNotes, CanSaveMobilisationNotes)); }
        }

        /// <summary>
        /// Save depends on note text rather than on a bound command parameter, so its CanExecute
        /// has to be pushed explicitly whenever the base class refreshes commands; otherwise the
        /// button would keep a stale enabled state.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // Reading the property creates the command on first use, so the save state is raised
            // even before any view has bound to the command.
            if (SaveMobilisationNotesCommand != null)
            {
                SaveMobilisationNotesCommand.RaiseCanExecuteChanged();
            }

            // The base refresh runs last, so the commands managed by the base class are raised
            // after the save command.
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Keeps the notes as they were before editing, so a save is offered only for a change.
        /// </summary>
        private void EditMobilisationNotes()
        {
            // Example: if the notes read "Ready" when editing starts, "Ready" becomes the
            // snapshot. Save stays disabled until the text changes to something else that is not
            // blank, such as "Ready today".
            _mobilisationNotesBeforeEdit = MobilisationServiceNotes;

            // Save is re-queried at once, so a save left enabled by an earlier edit is disabled
            // when the new snapshot matches the current text.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Save is enabled only when there is a set id, the edited notes are non-blank, and the
        /// text differs from the snapshot taken before editing. The snapshot may be blank.
        /// </summary>
        private bool CanSaveMobilisationNotes()
        {
            // Before any edit the snapshot is null, so any non-blank notes enable save. The
            // comparison is ordinal and does not trim: "Ready" and "Ready " differ, so a trailing
            // space alone enables save.
            return !String.IsNullOrWhiteSpace(SetId)
                && !String.IsNullOrWhiteSpace(MobilisationServiceNotes)
                && !Equals(_mobilisationNotesBeforeEdit, MobilisationServiceNotes);
        }

        /// <summary>
        /// The view model does not persist the notes itself; it hands the set id and the current
        /// text to whoever subscribed. With no subscriber the click does nothing except re-evaluate
        /// command state.
        /// </summary>
        private void SaveMobilisationNotes()
        {
            // The event field stays null until someone subscribes, so it is checked before the
            // event is invoked.
            if (OnSaveMobilisationNotesRequested != null)
            {
                // Handlers run synchronously in subscription order, with the set id first and the
                // notes second. The snapshot is not updated here. An exception in a handler stops
                // the remaining handlers and the command refresh below.
                OnSaveMobilisationNotesRequested.Invoke(SetId, MobilisationServiceNotes);
            }

            // Re-queries CanExecute so the button state follows any change the subscriber made
            // during the callback, such as updating the snapshot.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Async void wrapper so the fetch can be started from a synchronous call site. Exceptions
        /// other than cancellation thrown by the awaited task are not caught here and surface on
        /// the calling context.
        /// </summary>
        private async void FetchVesselSummaryDetails()
        {
            // Callers cannot await this wrapper, so code that runs straight after a call does so
            // before PaymentCardProviderType is updated.
            await FetchVesselSummaryDetailsAsync();
        }

        /// <summary>
        /// Does nothing when no vessel id is set, so no busy indicator appears and the provider
        /// type keeps its previous value.
        /// </summary>
        private async Task FetchVesselSummaryDetailsAsync()
        {
            // A vessel id that is only whitespace counts as missing, so no request is sent for it.
            if (!String.IsNullOrWhiteSpace(VesId))
            {
                // Starts as null so that a cancelled request, caught below, leaves nothing to
                // apply.
                CrewListVesselSummary response = null;

                // AddIsBusy and RemoveIsBusy are paired through finally, so the busy counter is
                // released on success, cancellation or failure.
                AddIsBusy();

                try
                {
                    // Uses the current cancellation token, so navigating away can abort the call;
                    // cancellation is swallowed and leaves response null.
                    response = await VMService.DataService.CrewingDataserviceAPI.GetVesselDetailForCrewList(VesId, cancellationToken: GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // On a null response, including a cancelled request, the previous provider type is
                // left untouched rather than cleared.
                if (response != null)
                {
                    // The value is written through the property so the view is notified. A
                    // non-null response whose PaymentCardProviderType is null does clear the
                    // earlier value.
                    PaymentCardProviderType = response.PaymentCardProviderType;
                }
            }
        }

        /// <summary>
        /// Maps the planning status key in CsaId to a short code taken from the enum description
        /// and a long description taken from the enum member name. A null CsaId or a key that
        /// matches none of the listed members leaves both fields unchanged, so earlier values
        /// persist.
        /// </summary>
        private void InitialiseStatus()
        {
            if (this.CsaId != null)
            {
                // Branches are tried in order and the first key that matches wins. The string
                // comparison is ordinal and case-sensitive, so a key that differs only in case
                // matches no branch.
                if (this.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.TOBEMOBILISED))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.TOBEMOBILISED);
                    // Example: when CsaId equals the TOBEMOBILISED key, the short code becomes
                    // that member's description and the description becomes the member name
                    // "TOBEMOBILISED".
                    PlanningStatusDescription = CrewPlanningStatus.TOBEMOBILISED.ToString();
                }
                else if (this.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.OPTED))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.OPTED);
                    PlanningStatusDescription = CrewPlanningStatus.OPTED.ToString();
                }
                else if (this.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.PENDING))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.PENDING);
                    PlanningStatusDescription = CrewPlanningStatus.PENDING.ToString();
                }
                else if (this.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.OFFERED))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.OFFERED);
                    PlanningStatusDescription = CrewPlanningStatus.OFFERED.ToString();
                }
                else if (this.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.ACCEPTED))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.ACCEPTED);
                    PlanningStatusDescription = CrewPlanningStatus.ACCEPTED.ToString();
                }
                else if (this.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.DECLINED))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.DECLINED);
                    PlanningStatusDescription = CrewPlanningStatus.DECLINED.ToString();
                }
                else if (this.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.SIGNEDON))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.SIGNEDON);
                    PlanningStatusDescription = CrewPlanningStatus.SIGNEDON.ToString();
                }
                else if (this.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.SIGNEDOFF))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.SIGNEDOFF);
                    PlanningStatusDescription = CrewPlanningStatus.SIGNEDOFF.ToString();
                }
                else if (this.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Rejected))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Rejected);
                    // Enum ToString returns the member name as written, so this status shows
                    // "Rejected" in mixed case while the other branches give upper-case names.
                    PlanningStatusDescription = CrewPlanningStatus.Rejected.ToString();
                }
                else if (this.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.WL))
                {
                    // As in every branch, both labels are written together, so the pair stays
                    // consistent after a match.
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.WL);
                    PlanningStatusDescription = CrewPlanningStatus.WL.ToString();
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The same check serves as the command's CanExecute and as a guard inside the action, so a
        /// direct call without a header id does nothing.
        /// </summary>
        private bool CanShowChecklistLogs() { return !String.IsNullOrWhiteSpace(HeaderId); }

        private void ShowChecklistLogs()
        {
            if (CanShowChecklistLogs())
            {
                // Opens the crewing log details filtered to this checklist header, with the
                // checklist flag set for the target view.
                VMService.ModuleNavigationService.Crew.NavigateToCrewLogDetailsView(navigationContext: NavigationContext,
                                                                                    request: new CrewingLogDetailsRequest()
                                                                                    {
                                                                                        Fk_MatchId = HeaderId,
                                                                                        DetailsType_FkMatchType = CrewingLogDetailsType.MobilisationChecklistHeader
                                                                                    },
                                                                                    isFromChecklist: true);
            }
        }
        #endregion

        /// <summary>
        /// Every subscriber to the save event is detached before the base cleanup so handlers
        /// cannot keep this view model alive or be called after disposal.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the cached field does not detach any view that already holds the old
            // command instance. A later read builds a new command.
            _showChecklistLogsCommand = null;

            if (OnSaveMobilisationNotesRequested != null)
            {
                // GetInvocationList returns a copy, so removing handlers inside the loop is
                // allowed; each item is cast to Action of two strings, the signature the save call
                // uses.
                foreach (Action<string, string> item in OnSaveMobilisationNotesRequested.GetInvocationList())
                {
                    OnSaveMobilisationNotesRequested -= item;
                }

                // Clears the field outright after the removals, so nothing is left registered even
                // if a removal did not match.
                OnSaveMobilisationNotesRequested = null;
            }

            // The edit and save commands are released after the event handlers, so this class
            // holds no command or subscriber when the base cleanup runs.
            _editMobilisationNotesCommand = null;
            _saveMobilisationNotesCommand = null;

            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }

        /// <summary>
        /// Starts from a fresh empty entity so the getters and setters have a target straight away.
        /// Automatic data fetch and active status updates on navigation start are switched on,
        /// while dirty tracking at start is left to the caller.
        /// </summary>
        public CrewMobChecklistNextAssignmentDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewMobChecklistNextAssignmentDetails(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // Runs the initialisation hook once the base class has set up the entity and context.
            OnInitialised();
        }

        /// <summary>
        /// These are plain view-state properties. They raise PropertyChanged on every set, even for
        /// an equal value, and touch neither Entity nor the dirty state.
        /// </summary>
        public string PlanningStatusShortCode
        {
            get { return _planningStatusShortCode; }
            set
            {
                _planningStatusShortCode = value;
                RaisePropertyChanged(() => PlanningStatusShortCode);
            }
        }

        public string PlanningStatusDescription
        {
            get { return _planningStatusDescription; }
            set
            {
                _planningStatusDescription = value;
                RaisePropertyChanged(() => PlanningStatusDescription);
            }
        }

        /// <summary>
        /// FetchVesselSummaryDetailsAsync writes through this setter so a bound view is notified of
        /// the new provider type.
        /// </summary>
        public string PaymentCardProviderType
        {
            get { return _paymentCardProviderType; }
            set
            {
                _paymentCardProviderType = value;
                RaisePropertyChanged(() => PaymentCardProviderType);
            }
        }

        /// <summary>
        /// Setting the notes neither re-queries save nor notifies HasAnyServiceNotes. The save
        /// state changes only when RaiseCommandChanges runs, for example after an edit or a save.
        /// </summary>
        public string MobilisationServiceNotes
        {
            get { return _mobilisationServiceNotes; }
            set
            {
                _mobilisationServiceNotes = value;
                RaisePropertyChanged(() => MobilisationServiceNotes);
            }
        }

        /// <summary>
        /// Changing the planning or onboard notes also leaves HasAnyServiceNotes un-notified,
        /// because that property is computed only when read.
        /// </summary>
        public string PlanningServiceNotes
        {
            get { return _planningServiceNotes; }
            set
            {
                _planningServiceNotes = value;
                RaisePropertyChanged(() => PlanningServiceNotes);
            }
        }

        public string OnboardServiceNotes
        {
            get { return _onboardServiceNotes; }
            set
            {
                _onboardServiceNotes = value;
                RaisePropertyChanged(() => OnboardServiceNotes);
            }
        }
    }
}
