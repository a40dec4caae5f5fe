/*
 * Wraps an IncidentDetailedAcc entity so a WPF view can bind to each of its fields, layering
 * change notification and dirty tracking over the raw object. Every bindable property reads from
 * and writes straight into Entity. Each setter compares the old and new values with object.Equals,
 * calls AddConditionalIsDirty only on a real change, and then raises PropertyChanged.
 * OnInitialised derives an IncidentCommon from the report type, the report status and the vessel
 * type once IsValidReport holds, and clears the dirty state afterwards. ExecuteSave hands that
 * same entity instance, with every edit already written into it, to
 * VesselHazoccService.SaveIncidentDetAcc.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using IncidentDetailedAccTypes = EvraTo.Contracts.DtoClasses.IncidentDetailedAccTypes;

namespace EvraTo.Framework.Common.Module.ViewModelBase {
    public partial class IncidentDetailedAccViewModel : BaseEntityWrapper<IncidentDetailedAcc> {
        #region Auto-generated members
        /// <summary>
        /// Every property in this region follows the same pattern. The getter reads from Entity and
        /// yields null while no entity is wrapped. The setter is ignored completely while Entity is
        /// null: the value is dropped and no notification is raised.
        /// </summary>
        public string IncompleteTabName {
            // The null-conditional read means a caller cannot tell an unset field on a loaded
            // report from having no report at all, because both come back as null.
            get { return this.Entity?.IncompleteTabName; }
            // The steps run in a fixed order: store the value, call AddConditionalIsDirty, then
            // notify. Listeners reacting to PropertyChanged therefore already see the new value
            // and whatever AddConditionalIsDirty recorded.
            set {
                if (this.Entity != null) {
                    // The report is marked dirty only when the value really differs. For example,
                    // setting "A" over "A" stores nothing and leaves the dirty state alone, but
                    // setting "B" over "A" marks it dirty.
                    if (!object.Equals(this.Entity.IncompleteTabName, value)) {
                        // The value goes into the entity object itself rather than into a field of
                        // this wrapper, so any other holder of the same IncidentDetailedAcc
                        // instance sees the edit at once.
                        this.Entity.IncompleteTabName = value;
                        // String equality under object.Equals is ordinal and case-sensitive, so
                        // writing "abc" over "ABC" counts as a change and reaches this call.
                        AddConditionalIsDirty();
                    }
                    // Change notification is raised even when the value is equal. Bound controls
                    // still refresh after writing back an identical value, and this never affects
                    // the dirty state.
                    RaisePropertyChanged(()=>IncompleteTabName);
                }
            }
        }

        /// <summary>
        /// As with every text field here, an empty string and null are different values to
        /// object.Equals, so writing "" over a stored null marks the report dirty.
        /// </summary>
        public string TemporaryCrewRank {
            get { return this.Entity?.TemporaryCrewRank; }
            set {
                if (this.Entity != null) {
                    // object.Equals checks for the same reference and for nulls before calling
                    // string's own Equals, so null written over null is equal and leaves the
                    // report clean.
                    if (!object.Equals(this.Entity.TemporaryCrewRank, value)) {
                        this.Entity.TemporaryCrewRank = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda is checked by the compiler, so renaming the property cannot leave
                    // a stale name in the notification the way a string literal could.
                    RaisePropertyChanged(()=>TemporaryCrewRank);
                }
            }
        }

        /// <summary>
        /// Text is stored exactly as given, with no trimming, so "note " written over "note"
        /// differs by its trailing space and counts as a change.
        /// </summary>
        public string AccComments {
            get { return this.Entity?.AccComments; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.AccComments, value)) {
                        this.Entity.AccComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>AccComments);
                }
            }
        }

        /// <summary>
        /// A null string read here can come from a missing entity or from an unset field, and
        /// bindings receive the same null in both cases.
        /// </summary>
        public string Access {
            get { return this.Entity?.Access; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Access, value)) {
                        this.Entity.Access = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Access);
                }
            }
        }

        public string Address {
            get { return this.Entity?.Address; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Address, value)) {
                        this.Entity.Address = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Address);
                }
            }
        }

        /// <summary>
        /// AreaSupervisor and AreaSupervisorRank are separate entity fields, and setting one never
        /// touches the other, so each change marks dirty and notifies on its own.
        /// </summary>
        public string AreaSupervisor {
            get { return this.Entity?.AreaSupervisor; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.AreaSupervisor, value)) {
                        this.Entity.AreaSupervisor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>AreaSupervisor);
                }
            }
        }

        /// <summary>
        /// This rank is held as free text with no lookup or validation, so any string the view
        /// supplies is stored.
        /// </summary>
        public string AreaSupervisorRank {
            get { return this.Entity?.AreaSupervisorRank; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.AreaSupervisorRank, value)) {
                        this.Entity.AreaSupervisorRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>AreaSupervisorRank);
                }
            }
        }

        public string Body {
            get { return this.Entity?.Body; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Body, value)) {
                        this.Entity.Body = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Body);
                }
            }
        }

        /// <summary>
        /// Values such as a book number are text, so "007" and "7" are different values, and
        /// writing one over the other is a change.
        /// </summary>
        public string BookNo {
            get { return this.Entity?.BookNo; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.BookNo, value)) {
                        this.Entity.BookNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>BookNo);
                }
            }
        }

        /// <summary>
        /// ClassificationDescription and ClassificationId are stored independently, and setting the
        /// id does not refresh the description, so both must be written if they are to agree.
        /// </summary>
        public string ClassificationDescription {
            get { return this.Entity?.ClassificationDescription; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.ClassificationDescription, value)) {
                        this.Entity.ClassificationDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>ClassificationDescription);
                }
            }
        }

        /// <summary>
        /// Only the id is written here; no classification lookup takes place in this wrapper.
        /// </summary>
        public string ClassificationId {
            get { return this.Entity?.ClassificationId; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.ClassificationId, value)) {
                        this.Entity.ClassificationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>ClassificationId);
                }
            }
        }

        /// <summary>
        /// Nullable flags keep three states. Null means not answered and is compared separately
        /// from false, so moving from null to false marks the report dirty.
        /// </summary>
        public bool? Compliant {
            // The flag is lifted through Entity?, so a missing entity and an unanswered flag both
            // read as null.
            get { return this.Entity?.Compliant; }
            set {
                if (this.Entity != null) {
                    // Boxing turns a null bool? into a null reference, so object.Equals treats two
                    // unanswered values as equal and leaves the report clean.
                    if (!object.Equals(this.Entity.Compliant, value)) {
                        this.Entity.Compliant = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Compliant);
                }
            }
        }

        /// <summary>
        /// Any of null, false or true can be written here, and each distinct transition, such as
        /// true to null, counts as a change.
        /// </summary>
        public bool? CrewNotFound {
            get { return this.Entity?.CrewNotFound; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.CrewNotFound, value)) {
                        this.Entity.CrewNotFound = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>CrewNotFound);
                }
            }
        }

        /// <summary>
        /// object.Equals compares boxed decimals by value. Setting 2.0 over 2 therefore counts as
        /// equal and does not mark the report dirty.
        /// </summary>
        public decimal? DaysOff {
            // A value such as 1.5 is stored as written, because the type is decimal? and this
            // wrapper does no rounding.
            get { return this.Entity?.DaysOff; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.DaysOff, value)) {
                        this.Entity.DaysOff = value;
                        AddConditionalIsDirty();
                    }
                    // Notification follows even when 2.0 replaces 2, so a bound control may
                    // redisplay the value with its new scale while the report stays clean.
                    RaisePropertyChanged(()=>DaysOff);
                }
            }
        }

        public string DeckSurface {
            get { return this.Entity?.DeckSurface; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.DeckSurface, value)) {
                        this.Entity.DeckSurface = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>DeckSurface);
                }
            }
        }

        /// <summary>
        /// Depart is plain text with no parsing here, so any format the view writes is stored
        /// unchanged.
        /// </summary>
        public string Depart {
            get { return this.Entity?.Depart; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Depart, value)) {
                        this.Entity.Depart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Depart);
                }
            }
        }

        /// <summary>
        /// The date is compared by value, including the time part. Picking the same day with a
        /// different time still counts as a change.
        /// </summary>
        public DateTime? Dob {
            get { return this.Entity?.Dob; }
            set {
                if (this.Entity != null) {
                    // DateTime equality compares ticks and ignores Kind, so a UTC value and a
                    // local value with the same clock reading count as equal and do not mark the
                    // report dirty.
                    if (!object.Equals(this.Entity.Dob, value)) {
                        this.Entity.Dob = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Dob);
                }
            }
        }

        /// <summary>
        /// DrugsAlcohol and DrugsAlcoholRptAtt are independent flags, and neither setter reads or
        /// changes the other.
        /// </summary>
        public bool? DrugsAlcohol {
            get { return this.Entity?.DrugsAlcohol; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.DrugsAlcohol, value)) {
                        this.Entity.DrugsAlcohol = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>DrugsAlcohol);
                }
            }
        }

        /// <summary>
        /// Setting this flag to true does not require DrugsAlcohol to be true; no cross-field rule
        /// is enforced in these setters.
        /// </summary>
        public bool? DrugsAlcoholRptAtt {
            get { return this.Entity?.DrugsAlcoholRptAtt; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.DrugsAlcoholRptAtt, value)) {
                        this.Entity.DrugsAlcoholRptAtt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>DrugsAlcoholRptAtt);
                }
            }
        }

        /// <summary>
        /// Status-like text such as this is stored as free text, so differing spellings or case
        /// count as different values.
        /// </summary>
        public string DutyStatus {
            get { return this.Entity?.DutyStatus; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.DutyStatus, value)) {
                        this.Entity.DutyStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>DutyStatus);
                }
            }
        }

        public string EnvComments {
            get { return this.Entity?.EnvComments; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.EnvComments, value)) {
                        this.Entity.EnvComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>EnvComments);
                }
            }
        }

        /// <summary>
        /// FirstAidDet is not cleared when FirstAidReq becomes false, so earlier text stays on the
        /// entity and is saved with it.
        /// </summary>
        public string FirstAidDet {
            get { return this.Entity?.FirstAidDet; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.FirstAidDet, value)) {
                        this.Entity.FirstAidDet = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>FirstAidDet);
                }
            }
        }

        /// <summary>
        /// Changing this flag leaves FirstAidDet untouched; each setter acts only on its own field.
        /// </summary>
        public bool? FirstAidReq {
            get { return this.Entity?.FirstAidReq; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.FirstAidReq, value)) {
                        this.Entity.FirstAidReq = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>FirstAidReq);
                }
            }
        }

        /// <summary>
        /// Forename and Surname are separate fields, and no combined name is built or updated here.
        /// </summary>
        public string Forename {
            get { return this.Entity?.Forename; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Forename, value)) {
                        this.Entity.Forename = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Forename);
                }
            }
        }

        public string HouseKeeping {
            get { return this.Entity?.HouseKeeping; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.HouseKeeping, value)) {
                        this.Entity.HouseKeeping = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>HouseKeeping);
                }
            }
        }

        public string ImmedActionTaken {
            get { return this.Entity?.ImmedActionTaken; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.ImmedActionTaken, value)) {
                        this.Entity.ImmedActionTaken = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>ImmedActionTaken);
                }
            }
        }

        /// <summary>
        /// Id fields are plain strings, and the setter does not check them against any list, so an
        /// id with no matching record is still stored and marks the report dirty.
        /// </summary>
        public string ImrId {
            get { return this.Entity?.ImrId; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.ImrId, value)) {
                        this.Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>ImrId);
                }
            }
        }

        /// <summary>
        /// This property cannot hold null, so it cannot be cleared through the wrapper; writing
        /// default(DateTime) stores that date like any other value.
        /// </summary>
        public DateTime IncDate {
            // This property is not nullable. With no entity, the getter returns default(DateTime),
            // which is 01/01/0001 00:00, rather than null.
            get { return this.Entity?.IncDate ?? default(DateTime); }
            set {
                if (this.Entity != null) {
                    // Both sides are boxed DateTime values and are compared by ticks, so a date a
                    // view read while no entity was wrapped (default(DateTime)) differs from a
                    // real stored date.
                    if (!object.Equals(this.Entity.IncDate, value)) {
                        this.Entity.IncDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>IncDate);
                }
            }
        }

        /// <summary>
        /// This is a reference type, so equality depends on that type's Equals. Unless that type
        /// overrides Equals, assigning a different instance with the same contents still marks the
        /// report dirty.
        /// </summary>
        public IncidentDetailedAccTypes.IncManDetAccReports IncManDetAccReports {
            // The object is handed out by reference, so edits made through it change the entity
            // without passing through this setter.
            get { return this.Entity?.IncManDetAccReports; }
            set {
                if (this.Entity != null) {
                    // object.Equals returns true at once when both sides are the same instance, so
                    // assigning the object already held skips AddConditionalIsDirty even if its
                    // inner fields were edited directly.
                    if (!object.Equals(this.Entity.IncManDetAccReports, value)) {
                        this.Entity.IncManDetAccReports = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>IncManDetAccReports);
                }
            }
        }

        /// <summary>
        /// These ids sit beside the IncManDetAccReports object but are stored separately, and
        /// assigning a new IncManDetAccReports does not copy its ids into them.
        /// </summary>
        public string IncManDetAccReportsCrwId {
            get { return this.Entity?.IncManDetAccReportsCrwId; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.IncManDetAccReportsCrwId, value)) {
                        this.Entity.IncManDetAccReportsCrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>IncManDetAccReportsCrwId);
                }
            }
        }

        /// <summary>
        /// Setting this id does not replace or look up the IncManDetAccReports object; the two can
        /// disagree until both are written.
        /// </summary>
        public string IncManDetAccReportsIdaId {
            get { return this.Entity?.IncManDetAccReportsIdaId; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.IncManDetAccReportsIdaId, value)) {
                        this.Entity.IncManDetAccReportsIdaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>IncManDetAccReportsIdaId);
                }
            }
        }

        /// <summary>
        /// ExecuteSave passes the entity on as it stands and does not stamp this field, so it
        /// changes only when something assigns it.
        /// </summary>
        public string IncManDetAccReportsIdaUpdatedBy {
            get { return this.Entity?.IncManDetAccReportsIdaUpdatedBy; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.IncManDetAccReportsIdaUpdatedBy, value)) {
                        this.Entity.IncManDetAccReportsIdaUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>IncManDetAccReportsIdaUpdatedBy);
                }
            }
        }

        /// <summary>
        /// Like IncDate, this is a non-nullable date, and a missing entity reads as
        /// default(DateTime) rather than null.
        /// </summary>
        public DateTime IncManDetAccReportsIdaUpdatedOn {
            // This falls back to default(DateTime) when no entity is wrapped, just like IncDate.
            get { return this.Entity?.IncManDetAccReportsIdaUpdatedOn ?? default(DateTime); }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.IncManDetAccReportsIdaUpdatedOn, value)) {
                        this.Entity.IncManDetAccReportsIdaUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>IncManDetAccReportsIdaUpdatedOn);
                }
            }
        }

        /// <summary>
        /// The injured-person fields (company, occupation, rank) are independent strings with no
        /// shared validation.
        /// </summary>
        public string InjPerCompany {
            get { return this.Entity?.InjPerCompany; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.InjPerCompany, value)) {
                        this.Entity.InjPerCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>InjPerCompany);
                }
            }
        }

        public string InjPerOccupation {
            get { return this.Entity?.InjPerOccupation; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.InjPerOccupation, value)) {
                        this.Entity.InjPerOccupation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>InjPerOccupation);
                }
            }
        }

        public string InjPerRank {
            get { return this.Entity?.InjPerRank; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.InjPerRank, value)) {
                        this.Entity.InjPerRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>InjPerRank);
                }
            }
        }

        /// <summary>
        /// Long free-text fields compare in full, so even a change in one character far into the
        /// text marks the report dirty.
        /// </summary>
        public string InjuryDet {
            get { return this.Entity?.InjuryDet; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.InjuryDet, value)) {
                        this.Entity.InjuryDet = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>InjuryDet);
                }
            }
        }

        /// <summary>
        /// This is stored as one string; no separate rank and name values are kept in sync with it.
        /// </summary>
        public string InvestigateRankName {
            get { return this.Entity?.InvestigateRankName; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.InvestigateRankName, value)) {
                        this.Entity.InvestigateRankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>InvestigateRankName);
                }
            }
        }

        public string JobComments {
            get { return this.Entity?.JobComments; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.JobComments, value)) {
                        this.Entity.JobComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>JobComments);
                }
            }
        }

        /// <summary>
        /// JobFactors and JobComments are separate fields, and neither setter writes the other.
        /// </summary>
        public string JobFactors {
            get { return this.Entity?.JobFactors; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.JobFactors, value)) {
                        this.Entity.JobFactors = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>JobFactors);
                }
            }
        }

        public string Lighting {
            get { return this.Entity?.Lighting; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Lighting, value)) {
                        this.Entity.Lighting = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Lighting);
                }
            }
        }

        /// <summary>
        /// Nationality is free text, so "UK" and "uk" are different values under the case-sensitive
        /// comparison.
        /// </summary>
        public string Nationality {
            get { return this.Entity?.Nationality; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Nationality, value)) {
                        this.Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Nationality);
                }
            }
        }

        /// <summary>
        /// Bindings in a view that name this property as a string must match it exactly; the
        /// compiler-checked lambda below follows a rename, but string binding paths do not.
        /// </summary>
        public string NatureOfIllnuesOrInjury {
            get { return this.Entity?.NatureOfIllnuesOrInjury; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.NatureOfIllnuesOrInjury, value)) {
                        this.Entity.NatureOfIllnuesOrInjury = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>NatureOfIllnuesOrInjury);
                }
            }
        }

        /// <summary>
        /// OffSigned, OffSignedDate and OffSignedPort are not kept in step, so setting OffSigned to
        /// false leaves any stored date and port in place.
        /// </summary>
        public bool? OffSigned {
            get { return this.Entity?.OffSigned; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.OffSigned, value)) {
                        this.Entity.OffSigned = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>OffSigned);
                }
            }
        }

        /// <summary>
        /// As with Dob, only ticks are compared, so a change of Kind alone is not a change.
        /// </summary>
        public DateTime? OffSignedDate {
            get { return this.Entity?.OffSignedDate; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.OffSignedDate, value)) {
                        this.Entity.OffSignedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>OffSignedDate);
                }
            }
        }

        public string OffSignedPort {
            get { return this.Entity?.OffSignedPort; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.OffSignedPort, value)) {
                        this.Entity.OffSignedPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>OffSignedPort);
                }
            }
        }

        /// <summary>
        /// Document numbers are text, and leading zeros and spacing are kept exactly as written.
        /// </summary>
        public string PassPortNo {
            get { return this.Entity?.PassPortNo; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.PassPortNo, value)) {
                        this.Entity.PassPortNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>PassPortNo);
                }
            }
        }

        public string Pcn {
            get { return this.Entity?.Pcn; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Pcn, value)) {
                        this.Entity.Pcn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Pcn);
                }
            }
        }

        /// <summary>
        /// Sea-state values such as this are held as text, so "5" and "5.0" are different values
        /// and the second counts as a change.
        /// </summary>
        public string PitchRoll {
            get { return this.Entity?.PitchRoll; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.PitchRoll, value)) {
                        this.Entity.PitchRoll = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>PitchRoll);
                }
            }
        }

        public string PlaceAcc {
            get { return this.Entity?.PlaceAcc; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.PlaceAcc, value)) {
                        this.Entity.PlaceAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>PlaceAcc);
                }
            }
        }

        /// <summary>
        /// PlanningAuthBy and PlanningAuthRank are set independently, and neither fills in the
        /// other.
        /// </summary>
        public string PlanningAuthBy {
            get { return this.Entity?.PlanningAuthBy; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.PlanningAuthBy, value)) {
                        this.Entity.PlanningAuthBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>PlanningAuthBy);
                }
            }
        }

        public string PlanningAuthRank {
            get { return this.Entity?.PlanningAuthRank; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.PlanningAuthRank, value)) {
                        this.Entity.PlanningAuthRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>PlanningAuthRank);
                }
            }
        }

        public string PlanningComments {
            get { return this.Entity?.PlanningComments; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.PlanningComments, value)) {
                        this.Entity.PlanningComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>PlanningComments);
                }
            }
        }

        /// <summary>
        /// PortId and PortName are separate fields, and writing the id does not update the name
        /// shown elsewhere.
        /// </summary>
        public string PortId {
            get { return this.Entity?.PortId; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.PortId, value)) {
                        this.Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>PortId);
                }
            }
        }

        public string PortName {
            get { return this.Entity?.PortName; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.PortName, value)) {
                        this.Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>PortName);
                }
            }
        }

        /// <summary>
        /// Rank and RankName are distinct fields with separate setters, so keeping them consistent
        /// is up to the caller.
        /// </summary>
        public string Rank {
            get { return this.Entity?.Rank; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Rank, value)) {
                        this.Entity.Rank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Rank);
                }
            }
        }

        public string RankName {
            get { return this.Entity?.RankName; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.RankName, value)) {
                        this.Entity.RankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>RankName);
                }
            }
        }

        /// <summary>
        /// Reads default(DateTime) with no entity, like IncDate, so a view may show the minimum
        /// date instead of a blank.
        /// </summary>
        public DateTime RepDate {
            // This falls back to default(DateTime) when no entity is wrapped, just like IncDate.
            get { return this.Entity?.RepDate ?? default(DateTime); }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.RepDate, value)) {
                        this.Entity.RepDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>RepDate);
                }
            }
        }

        public string ReportedTo {
            get { return this.Entity?.ReportedTo; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.ReportedTo, value)) {
                        this.Entity.ReportedTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>ReportedTo);
                }
            }
        }

        /// <summary>
        /// OnInitialised passes this as the second IncidentCommon argument, and changing it
        /// afterwards does not rebuild IncidentCommon.
        /// </summary>
        public string ReportStatusId {
            get { return this.Entity?.ReportStatusId; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.ReportStatusId, value)) {
                        this.Entity.ReportStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>ReportStatusId);
                }
            }
        }

        /// <summary>
        /// The description is not derived from ReportTypeId, so changing the type id alone leaves
        /// this text unchanged.
        /// </summary>
        public string ReportTypeDescription {
            get { return this.Entity?.ReportTypeDescription; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.ReportTypeDescription, value)) {
                        this.Entity.ReportTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>ReportTypeDescription);
                }
            }
        }

        /// <summary>
        /// IsValidReport needs this to be non-blank, so null, "" or "   " all stop IncidentCommon
        /// from being built. As with the status, a later change does not rebuild IncidentCommon.
        /// </summary>
        public string ReportTypeId {
            get { return this.Entity?.ReportTypeId; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.ReportTypeId, value)) {
                        this.Entity.ReportTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>ReportTypeId);
                }
            }
        }

        /// <summary>
        /// A nullable flag like the others, where null is a distinct third state and not the same
        /// as false.
        /// </summary>
        public bool? ResumedWorkImm {
            get { return this.Entity?.ResumedWorkImm; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.ResumedWorkImm, value)) {
                        this.Entity.ResumedWorkImm = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>ResumedWorkImm);
                }
            }
        }

        /// <summary>
        /// Only the id is stored, and no description field is refreshed from it here.
        /// </summary>
        public string SeverityId {
            get { return this.Entity?.SeverityId; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.SeverityId, value)) {
                        this.Entity.SeverityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>SeverityId);
                }
            }
        }

        public string ShipMotion {
            get { return this.Entity?.ShipMotion; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.ShipMotion, value)) {
                        this.Entity.ShipMotion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>ShipMotion);
                }
            }
        }

        public string ShipRefNo {
            get { return this.Entity?.ShipRefNo; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.ShipRefNo, value)) {
                        this.Entity.ShipRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>ShipRefNo);
                }
            }
        }

        /// <summary>
        /// StatusDescription is independent of ReportStatusId, and neither setter updates the
        /// other.
        /// </summary>
        public string StatusDescription {
            get { return this.Entity?.StatusDescription; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.StatusDescription, value)) {
                        this.Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>StatusDescription);
                }
            }
        }

        /// <summary>
        /// This is a nullable byte, so the range is 0 to 255 or null. A bound value outside that
        /// range cannot be stored here.
        /// </summary>
        public byte? SupervisionLevel {
            get { return this.Entity?.SupervisionLevel; }
            set {
                if (this.Entity != null) {
                    // Both sides are byte?, so boxed values compare by number: 3 over 3 is equal,
                    // and null over 0 is a change.
                    if (!object.Equals(this.Entity.SupervisionLevel, value)) {
                        this.Entity.SupervisionLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>SupervisionLevel);
                }
            }
        }

        public string Surname {
            get { return this.Entity?.Surname; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Surname, value)) {
                        this.Entity.Surname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Surname);
                }
            }
        }

        public string SwellDirection {
            get { return this.Entity?.SwellDirection; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.SwellDirection, value)) {
                        this.Entity.SwellDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>SwellDirection);
                }
            }
        }

        /// <summary>
        /// Swell height and length are text, not numbers, so "2" and "2.0" are different values and
        /// the second counts as a change.
        /// </summary>
        public string SwellHeight {
            get { return this.Entity?.SwellHeight; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.SwellHeight, value)) {
                        this.Entity.SwellHeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>SwellHeight);
                }
            }
        }

        public string SwellLength {
            get { return this.Entity?.SwellLength; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.SwellLength, value)) {
                        this.Entity.SwellLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>SwellLength);
                }
            }
        }

        public string TrainingComments {
            get { return this.Entity?.TrainingComments; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.TrainingComments, value)) {
                        this.Entity.TrainingComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>TrainingComments);
                }
            }
        }

        /// <summary>
        /// Treated, TreatedDate, TreatedPort and TreatmentDetails are separate fields, and clearing
        /// Treated leaves the other three as they were.
        /// </summary>
        public bool? Treated {
            get { return this.Entity?.Treated; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Treated, value)) {
                        this.Entity.Treated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Treated);
                }
            }
        }

        /// <summary>
        /// As with other dates, equality is by ticks, so the time part matters and Kind does not.
        /// </summary>
        public DateTime? TreatedDate {
            get { return this.Entity?.TreatedDate; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.TreatedDate, value)) {
                        this.Entity.TreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>TreatedDate);
                }
            }
        }

        public string TreatedPort {
            get { return this.Entity?.TreatedPort; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.TreatedPort, value)) {
                        this.Entity.TreatedPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>TreatedPort);
                }
            }
        }

        public string TreatmentDetails {
            get { return this.Entity?.TreatmentDetails; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.TreatmentDetails, value)) {
                        this.Entity.TreatmentDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>TreatmentDetails);
                }
            }
        }

        /// <summary>
        /// TypeAcc and TypeInj are separate free-text fields with no link to each other in these
        /// setters.
        /// </summary>
        public string TypeAcc {
            get { return this.Entity?.TypeAcc; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.TypeAcc, value)) {
                        this.Entity.TypeAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>TypeAcc);
                }
            }
        }

        public string TypeInj {
            get { return this.Entity?.TypeInj; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.TypeInj, value)) {
                        this.Entity.TypeInj = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>TypeInj);
                }
            }
        }

        /// <summary>
        /// ExecuteSave passes the entity as it is and does not set UpdatedBy or UpdatedOn, so their
        /// values are whatever was last assigned.
        /// </summary>
        public string UpdatedBy {
            get { return this.Entity?.UpdatedBy; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.UpdatedBy, value)) {
                        this.Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>UpdatedBy);
                }
            }
        }

        /// <summary>
        /// Non-nullable like IncDate, so with no entity a view reads the minimum DateTime rather
        /// than an empty value.
        /// </summary>
        public DateTime UpdatedOn {
            // This falls back to default(DateTime) when no entity is wrapped, just like IncDate.
            get { return this.Entity?.UpdatedOn ?? default(DateTime); }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.UpdatedOn, value)) {
                        this.Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>UpdatedOn);
                }
            }
        }

        public string Ventilation {
            get { return this.Entity?.Ventilation; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Ventilation, value)) {
                        this.Entity.Ventilation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Ventilation);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads Vessel.Vestype, so replacing this value changes what a later
        /// initialisation reads. It does not rebuild IncidentCommon by itself.
        /// </summary>
        public IncidentDetailedAccTypes.Vessel Vessel {
            // Returns the vessel object by reference, so edits made through it bypass this setter
            // and its dirty tracking.
            get { return this.Entity?.Vessel; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Vessel, value)) {
                        // Assigning a vessel updates neither VesselId nor VesselName, because
                        // those are separate fields with their own setters. A null vessel makes
                        // IsValidReport false on its next read.
                        this.Entity.Vessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Vessel);
                }
            }
        }

        /// <summary>
        /// The id is stored on its own, and the Vessel object and VesselName are not refreshed to
        /// match.
        /// </summary>
        public string VesselId {
            get { return this.Entity?.VesselId; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.VesselId, value)) {
                        this.Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>VesselId);
                }
            }
        }

        public string VesselName {
            get { return this.Entity?.VesselName; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.VesselName, value)) {
                        this.Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>VesselName);
                }
            }
        }

        public string Waves {
            get { return this.Entity?.Waves; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Waves, value)) {
                        this.Entity.Waves = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Waves);
                }
            }
        }

        /// <summary>
        /// Weather conditions are free text, compared in full and case-sensitively like every
        /// string field here.
        /// </summary>
        public string Weather {
            get { return this.Entity?.Weather; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Weather, value)) {
                        this.Entity.Weather = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Weather);
                }
            }
        }

        public string WindDirection {
            get { return this.Entity?.WindDirection; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.WindDirection, value)) {
                        this.Entity.WindDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>WindDirection);
                }
            }
        }

        /// <summary>
        /// Wind force is held as text, so "4" and "04" are different values, and writing one over
        /// the other marks the report dirty.
        /// </summary>
        public string WindForce {
            get { return this.Entity?.WindForce; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.WindForce, value)) {
                        this.Entity.WindForce = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>WindForce);
                }
            }
        }

        #endregion Auto-generated members

        /// <summary>
        /// Runs once the wrapped entity is in place. It builds the shared incident helper and then
        /// resets change tracking, so loading a report never counts as an edit.
        /// </summary>
        private async void OnInitialised()
        {
            // Only cancellation is caught here; any other exception leaves this method without
            // clearing the dirty state.
            try
            {
                // IncidentCommon is built only for a report that passes IsValidReport; otherwise
                // the previous IncidentCommon value stays as it was.
                if (IsValidReport)
                {
                    // The argument order is type id, status id, an unused null slot, then the
                    // vessel type description. This reads through Vessel.Vestype, so it needs the
                    // vessel and its type to be present.
                    IncidentCommon = new IncidentCommon(this.ReportTypeId, this.ReportStatusId, null, this.Vessel.Vestype.VtyDesc);
                }
                // This must come after every assignment above. Raising dirty state during setup
                // and then clearing it leaves a freshly opened report clean.
                ClearIsDirty();
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Persists the raw entity rather than this wrapper. Every property setter writes straight
        /// through to Entity, so the saved object already holds all edits.
        /// </summary>
        protected override Task<UpdateResponse<IncidentDetailedAcc>> ExecuteSave(IncidentDetailedAcc entity, CancellationToken token)
        {
            // The cancellation token is passed through so the caller can abandon a save that is
            // still in flight.
            return base.VMService.DataService.VesselHazoccService.SaveIncidentDetAcc(entity, token);
        }

        #region Variables
        /// <summary>
        /// Backing field for IncidentCommon, which is set in OnInitialised.
        /// </summary>
        IncidentCommon _incidentCommon;
        #endregion

        /// <summary>
        /// This value is held only in this wrapper, not on the entity, so ExecuteSave does not send
        /// it. It stays null until OnInitialised builds it for a valid report.
        /// </summary>
        public IncidentCommon IncidentCommon
        {
            get { return _incidentCommon; }
            // Unlike the entity properties, this setter has no equality check and never calls
            // AddConditionalIsDirty, so replacing the value notifies even with the same instance
            // but never makes the report dirty.
            set
            {
                _incidentCommon = value;
                // Notification follows the store, so a handler that reads IncidentCommon gets the
                // new instance.
                RaisePropertyChanged(() => IncidentCommon);
            }
        }

        /// <summary>
        /// A report is valid once its type and its vessel with the vessel type are loaded; the
        /// incident flags are built from them.
        /// </summary>
        private bool IsValidReport
        {
            // The checks run left to right and stop at the first failure, so Vessel.Vestype is
            // read only once Vessel is known to be non-null. With no entity, ReportTypeId reads
            // null and the result is false at once. For example, a type id of "A" with a vessel
            // whose Vestype is null gives false.
            get { return !string.IsNullOrWhiteSpace(ReportTypeId) && Vessel != null && Vessel.Vestype != null; }
        }

    }
}
