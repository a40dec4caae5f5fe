/*
 * Wraps one pending digital-verification record as a bindable row. Each data property reads from
 * the wrapped entity and writes back to it, marking the row dirty and raising change notification;
 * selection, the activity flag, child event rows and the composed charter and crew text live only
 * on the view model. A row built with the activity constructor turns its event records into child
 * rows of the same type that share its selection callback, and selecting the parent pushes that
 * selection into every child before the callback fires once for the parent. Each command is
 * created on first use and, when run, copies the row's fields into a VoyageListParameter or a
 * key/value dictionary for the module navigation service. Opening event detail first loads the
 * port call header, vessel preview and port details in parallel under one cancellation token and a
 * busy marker, then picks the sea passage or port event view from isSeaPassage; Cleanup releases
 * everything the row holds before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Marine;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Marine.NodeJs.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial class DigitalVerificationPendingForSubmissionResViewModel : BaseEntityWrapper<DigitalVerificationPendingForSubmissionRes>
    {
        /// <summary>
        /// Callback run by OnIsSelectedChanged after a real selection change, with this row as the
        /// argument. The activity constructor hands the same delegate to every child row, so parent
        /// and children all report to one handler. Cleanup sets it to null, after which selection
        /// changes no longer report anywhere.
        /// </summary>
        private Action<DigitalVerificationPendingForSubmissionResViewModel> _onSelectionChange;
        /// <summary>
        /// Set by SetPortDetailsAsync only for rows that are not sea passages and only when the
        /// service returns a result; otherwise it keeps whatever it held before. Its Entity becomes
        /// PortDetails in the port event parameter, and Cleanup calls its Cleanup before dropping
        /// it.
        /// </summary>
        private PortActivityDetailsViewModel _portDetails;
        /// <summary>
        /// Set by SetVesselHeaderDetailsAsync only when the preview call returns non-null, so a
        /// cancelled or empty load leaves the previous preview in place. Both event detail paths
        /// pass its Entity as VesselDetail, or null if it was never loaded.
        /// </summary>
        private VesselPreviewViewModel _vesselHeaderDetail;


        /// <summary>
        /// Gets or sets the posid property.
        /// </summary>     
        public System.String posId
        {
            // Every wrapped property follows this pattern: with no entity the getter yields null,
            // or false or 0 for value types, instead of throwing.
            get
            {
                return this.Entity != null ? this.Entity.posId : null;
            }
            set
            {
                // Writes made while there is no entity are dropped entirely, with no hooks, no
                // dirty mark and no notification.
                if ((this.Entity != null))
                {
                    // The Changing hook gets the value by ref, so an implementation may replace it
                    // before it is compared and stored; the replaced value is what gets written.
                    OnposIdChanging(ref value);
                    // object.Equals compares the boxed values, so writing the value already held
                    // skips the store, the dirty mark and the Changed hook.
                    if (!object.Equals(this.Entity.posId, value))
                    {
                        this.Entity.posId = value;
                        AddConditionalIsDirty();
                        OnposIdChanged();
                    }
                    // Notification is raised even when the value did not change, so every write
                    // made while an entity is present notifies bindings.
                    RaisePropertyChanged(() => posId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the vesid property.
        /// </summary>     
        public System.String vesId
        {
            // The vessel id is read by nearly every navigation method here, as VesselId or as the
            // Id of a VesselPreview. NavigateVessel and NavigateToEventDetailAsync do nothing when
            // it is null, empty or whitespace.
            get
            {
                return this.Entity != null ? this.Entity.vesId : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    // As with every string property, the comparison below is ordinal and
                    // case-sensitive, so changing "ab" to "AB" counts as a change and marks the
                    // row dirty.
                    OnvesIdChanging(ref value);
                    if (!object.Equals(this.Entity.vesId, value))
                    {
                        this.Entity.vesId = value;
                        AddConditionalIsDirty();
                        OnvesIdChanged();
                    }
                    RaisePropertyChanged(() => vesId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the vesselname property.
        /// </summary>     
        public System.String vesselName
        {
            // Only NavigateVoyageReportWithAutoOpen reads this, pairing it with vesId in a new
            // VesselPreview passed as VesselDetail.
            get
            {
                return this.Entity != null ? this.Entity.vesselName : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnvesselNameChanging(ref value);
                    if (!object.Equals(this.Entity.vesselName, value))
                    {
                        this.Entity.vesselName = value;
                        AddConditionalIsDirty();
                        OnvesselNameChanged();
                    }
                    RaisePropertyChanged(() => vesselName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the technicaloffice property.
        /// </summary>     
        public System.String technicalOffice
        {
            // No method in this class reads this value. String writes differ by case: replacing
            // "x" with "X" stores the new text and marks the row dirty.
            get
            {
                return this.Entity != null ? this.Entity.technicalOffice : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OntechnicalOfficeChanging(ref value);
                    if (!object.Equals(this.Entity.technicalOffice, value))
                    {
                        this.Entity.technicalOffice = value;
                        AddConditionalIsDirty();
                        OntechnicalOfficeChanged();
                    }
                    RaisePropertyChanged(() => technicalOffice);
                }
            }
        }
        /// <summary>
        /// Gets or sets the spaid property.
        /// </summary>     
        public System.String spaId
        {
            // Sent as SpaId to the sea passage noon report, to both fuel consumption verification
            // dialogs and to the sea passage verification dialog.
            get
            {
                return this.Entity != null ? this.Entity.spaId : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnspaIdChanging(ref value);
                    if (!object.Equals(this.Entity.spaId, value))
                    {
                        this.Entity.spaId = value;
                        AddConditionalIsDirty();
                        OnspaIdChanged();
                    }
                    RaisePropertyChanged(() => spaId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the plaid property.
        /// </summary>     
        public System.String plaId
        {
            // Sent as PlaId only on the sea passage noon report path.
            // NavigateVoyageReportWithAutoOpen fills its own PlaId from activityTypeId, not from
            // this property.
            get
            {
                return this.Entity != null ? this.Entity.plaId : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnplaIdChanging(ref value);
                    if (!object.Equals(this.Entity.plaId, value))
                    {
                        this.Entity.plaId = value;
                        AddConditionalIsDirty();
                        OnplaIdChanged();
                    }
                    RaisePropertyChanged(() => plaId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the fromdate property.
        /// </summary>     
        public Nullable<System.DateTime> fromDate
        {
            // DateTime equality compares ticks only and ignores DateTimeKind, so writing a Utc
            // value with the same ticks as the stored Local value is treated as no change and is
            // not stored. Writing null over null is likewise ignored.
            get
            {
                return this.Entity != null ? this.Entity.fromDate : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnfromDateChanging(ref value);
                    if (!object.Equals(this.Entity.fromDate, value))
                    {
                        this.Entity.fromDate = value;
                        AddConditionalIsDirty();
                        OnfromDateChanged();
                    }
                    RaisePropertyChanged(() => fromDate);
                }
            }
        }
        /// <summary>
        /// Gets or sets the totaldistance property.
        /// </summary>     
        public Nullable<decimal> totalDistance
        {
            // Boxed decimal equality compares numeric value, not scale: writing 1.00 over a stored
            // 1.0 counts as equal, so the stored 1.0 is kept and the row stays clean.
            get
            {
                return this.Entity != null ? this.Entity.totalDistance : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OntotalDistanceChanging(ref value);
                    if (!object.Equals(this.Entity.totalDistance, value))
                    {
                        this.Entity.totalDistance = value;
                        AddConditionalIsDirty();
                        OntotalDistanceChanged();
                    }
                    RaisePropertyChanged(() => totalDistance);
                }
            }
        }
        /// <summary>
        /// Gets or sets the psfid property.
        /// </summary>     
        public System.String psfId
        {
            // Sent as PsfId on the port event view and on both fuel consumption verification
            // paths. The sea passage noon report and the sea passage verification dialog do not
            // receive it.
            get
            {
                return this.Entity != null ? this.Entity.psfId : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnpsfIdChanging(ref value);
                    if (!object.Equals(this.Entity.psfId, value))
                    {
                        this.Entity.psfId = value;
                        AddConditionalIsDirty();
                        OnpsfIdChanged();
                    }
                    RaisePropertyChanged(() => psfId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the dvrid property.
        /// </summary>     
        public System.String dvrId
        {
            // Sent as DvrId to the fuel consumption verification dialogs and to the sea passage
            // verification dialog.
            get
            {
                return this.Entity != null ? this.Entity.dvrId : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OndvrIdChanging(ref value);
                    if (!object.Equals(this.Entity.dvrId, value))
                    {
                        this.Entity.dvrId = value;
                        AddConditionalIsDirty();
                        OndvrIdChanged();
                    }
                    RaisePropertyChanged(() => dvrId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the ppfid property.
        /// </summary>     
        public System.String ppfId
        {
            // Read only when building the port event parameter, where it becomes PpfId.
            get
            {
                return this.Entity != null ? this.Entity.ppfId : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnppfIdChanging(ref value);
                    if (!object.Equals(this.Entity.ppfId, value))
                    {
                        this.Entity.ppfId = value;
                        AddConditionalIsDirty();
                        OnppfIdChanged();
                    }
                    RaisePropertyChanged(() => ppfId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the todate property.
        /// </summary>     
        public Nullable<System.DateTime> toDate
        {
            // No method here reads this date. As with fromDate, equality ignores DateTimeKind and
            // compares ticks.
            get
            {
                return this.Entity != null ? this.Entity.toDate : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OntoDateChanging(ref value);
                    if (!object.Equals(this.Entity.toDate, value))
                    {
                        this.Entity.toDate = value;
                        AddConditionalIsDirty();
                        OntoDateChanged();
                    }
                    RaisePropertyChanged(() => toDate);
                }
            }
        }
        /// <summary>
        /// Gets or sets the eventname property.
        /// </summary>     
        public System.String eventName
        {
            // Copied into EventName on the port event path only. The port event view itself is
            // picked by eventViewName, not by this value.
            get
            {
                return this.Entity != null ? this.Entity.eventName : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OneventNameChanging(ref value);
                    if (!object.Equals(this.Entity.eventName, value))
                    {
                        this.Entity.eventName = value;
                        AddConditionalIsDirty();
                        OneventNameChanged();
                    }
                    RaisePropertyChanged(() => eventName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the isfuelconsumptionverificationapplicable property.
        /// </summary>     
        public System.Boolean isFuelConsumptionVerificationApplicable
        {
            // Gates ViewVerification and ViewVerificationWithEngineStepDetail: while false, or
            // while there is no entity, both commands do nothing. NavigateToSeaPassageDialog
            // forwards it instead of testing it.
            get
            {
                return this.Entity != null ? this.Entity.isFuelConsumptionVerificationApplicable : false;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnisFuelConsumptionVerificationApplicableChanging(ref value);
                    if (!object.Equals(this.Entity.isFuelConsumptionVerificationApplicable, value))
                    {
                        this.Entity.isFuelConsumptionVerificationApplicable = value;
                        AddConditionalIsDirty();
                        OnisFuelConsumptionVerificationApplicableChanged();
                    }
                    RaisePropertyChanged(() => isFuelConsumptionVerificationApplicable);
                }
            }
        }
        /// <summary>
        /// Gets or sets the isdigitalverificationapplicable property.
        /// </summary>     
        public System.Boolean isDigitalVerificationApplicable
        {
            // Reads false when there is no entity, so a missing entity and a false flag look the
            // same to callers.
            get
            {
                return this.Entity != null ? this.Entity.isDigitalVerificationApplicable : false;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnisDigitalVerificationApplicableChanging(ref value);
                    if (!object.Equals(this.Entity.isDigitalVerificationApplicable, value))
                    {
                        this.Entity.isDigitalVerificationApplicable = value;
                        AddConditionalIsDirty();
                        OnisDigitalVerificationApplicableChanged();
                    }
                    RaisePropertyChanged(() => isDigitalVerificationApplicable);
                }
            }
        }
        /// <summary>
        /// Gets or sets the isseapassage property.
        /// </summary>     
        public System.Boolean isSeaPassage
        {
            // Chooses between the two event detail paths and between the port and
            // end-of-sea-passage verification dialogs. When it is true, SetHeaderDetailsAsync and
            // SetPortDetailsAsync skip their service calls. All of these read the current value at
            // the moment they run.
            get
            {
                return this.Entity != null ? this.Entity.isSeaPassage : false;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnisSeaPassageChanging(ref value);
                    if (!object.Equals(this.Entity.isSeaPassage, value))
                    {
                        this.Entity.isSeaPassage = value;
                        AddConditionalIsDirty();
                        OnisSeaPassageChanged();
                    }
                    RaisePropertyChanged(() => isSeaPassage);
                }
            }
        }
        /// <summary>
        /// Gets or sets the activityname property.
        /// </summary>     
        public System.String activityName
        {
            // No method here reads it. Like the other strings it becomes null, not empty, when
            // there is no entity.
            get
            {
                return this.Entity != null ? this.Entity.activityName : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnactivityNameChanging(ref value);
                    if (!object.Equals(this.Entity.activityName, value))
                    {
                        this.Entity.activityName = value;
                        AddConditionalIsDirty();
                        OnactivityNameChanged();
                    }
                    RaisePropertyChanged(() => activityName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the fromportid property.
        /// </summary>     
        public System.String fromPortId
        {
            // Becomes PortId in the dictionary for the departure-port services dialog.
            get
            {
                return this.Entity != null ? this.Entity.fromPortId : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnfromPortIdChanging(ref value);
                    if (!object.Equals(this.Entity.fromPortId, value))
                    {
                        this.Entity.fromPortId = value;
                        AddConditionalIsDirty();
                        OnfromPortIdChanged();
                    }
                    RaisePropertyChanged(() => fromPortId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the fromportname property.
        /// </summary>     
        public System.String fromPortName
        {
            // No method here reads it; it is available for display only.
            get
            {
                return this.Entity != null ? this.Entity.fromPortName : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnfromPortNameChanging(ref value);
                    if (!object.Equals(this.Entity.fromPortName, value))
                    {
                        this.Entity.fromPortName = value;
                        AddConditionalIsDirty();
                        OnfromPortNameChanged();
                    }
                    RaisePropertyChanged(() => fromPortName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the fromportcountrycode property.
        /// </summary>     
        public System.String fromPortCountryCode
        {
            // No method here reads it. The arrival side has a matching toPortCountryCode.
            get
            {
                return this.Entity != null ? this.Entity.fromPortCountryCode : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnfromPortCountryCodeChanging(ref value);
                    if (!object.Equals(this.Entity.fromPortCountryCode, value))
                    {
                        this.Entity.fromPortCountryCode = value;
                        AddConditionalIsDirty();
                        OnfromPortCountryCodeChanged();
                    }
                    RaisePropertyChanged(() => fromPortCountryCode);
                }
            }
        }
        /// <summary>
        /// Gets or sets the portalertadded property.
        /// </summary>     
        public System.Boolean portAlertAdded
        {
            // Becomes HasAlertTab for the departure-port services dialog. The arrival dialog reads
            // toPortAlertAdded instead.
            get
            {
                return this.Entity != null ? this.Entity.portAlertAdded : false;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnportAlertAddedChanging(ref value);
                    if (!object.Equals(this.Entity.portAlertAdded, value))
                    {
                        this.Entity.portAlertAdded = value;
                        AddConditionalIsDirty();
                        OnportAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => portAlertAdded);
                }
            }
        }
        /// <summary>
        /// Gets or sets the portservicemapped property.
        /// </summary>     
        public System.Boolean portServiceMapped
        {
            // Becomes HasServiceTab in the departure-port services dictionary.
            get
            {
                return this.Entity != null ? this.Entity.portServiceMapped : false;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnportServiceMappedChanging(ref value);
                    if (!object.Equals(this.Entity.portServiceMapped, value))
                    {
                        this.Entity.portServiceMapped = value;
                        AddConditionalIsDirty();
                        OnportServiceMappedChanged();
                    }
                    RaisePropertyChanged(() => portServiceMapped);
                }
            }
        }
        /// <summary>
        /// Gets or sets the portagentmapped property.
        /// </summary>     
        public System.Boolean portAgentMapped
        {
            // Becomes HasAgentTab. Only the departure-port dialog is given an agent tab flag.
            get
            {
                return this.Entity != null ? this.Entity.portAgentMapped : false;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnportAgentMappedChanging(ref value);
                    if (!object.Equals(this.Entity.portAgentMapped, value))
                    {
                        this.Entity.portAgentMapped = value;
                        AddConditionalIsDirty();
                        OnportAgentMappedChanged();
                    }
                    RaisePropertyChanged(() => portAgentMapped);
                }
            }
        }
        /// <summary>
        /// Gets or sets the companyportmapped property.
        /// </summary>     
        public System.Boolean companyPortMapped
        {
            // Becomes HasCompaniesTab. Like the agent flag, this exists only for the
            // departure-port dialog.
            get
            {
                return this.Entity != null ? this.Entity.companyPortMapped : false;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OncompanyPortMappedChanging(ref value);
                    if (!object.Equals(this.Entity.companyPortMapped, value))
                    {
                        this.Entity.companyPortMapped = value;
                        AddConditionalIsDirty();
                        OncompanyPortMappedChanged();
                    }
                    RaisePropertyChanged(() => companyPortMapped);
                }
            }
        }
        /// <summary>
        /// Gets or sets the toportid property.
        /// </summary>     
        public System.String toPortId
        {
            // Becomes PortId in the dictionary for the arrival-port services dialog.
            get
            {
                return this.Entity != null ? this.Entity.toPortId : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OntoPortIdChanging(ref value);
                    if (!object.Equals(this.Entity.toPortId, value))
                    {
                        this.Entity.toPortId = value;
                        AddConditionalIsDirty();
                        OntoPortIdChanged();
                    }
                    RaisePropertyChanged(() => toPortId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the toportname property.
        /// </summary>     
        public System.String toPortName
        {
            // No method here reads it. It mirrors fromPortName for the arrival side.
            get
            {
                return this.Entity != null ? this.Entity.toPortName : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OntoPortNameChanging(ref value);
                    if (!object.Equals(this.Entity.toPortName, value))
                    {
                        this.Entity.toPortName = value;
                        AddConditionalIsDirty();
                        OntoPortNameChanged();
                    }
                    RaisePropertyChanged(() => toPortName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the toportcountrycode property.
        /// </summary>     
        public System.String toPortCountryCode
        {
            // No method here reads it; it reads null when there is no entity.
            get
            {
                return this.Entity != null ? this.Entity.toPortCountryCode : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OntoPortCountryCodeChanging(ref value);
                    if (!object.Equals(this.Entity.toPortCountryCode, value))
                    {
                        this.Entity.toPortCountryCode = value;
                        AddConditionalIsDirty();
                        OntoPortCountryCodeChanged();
                    }
                    RaisePropertyChanged(() => toPortCountryCode);
                }
            }
        }
        /// <summary>
        /// Gets or sets the toportalertadded property.
        /// </summary>     
        public System.Boolean toPortAlertAdded
        {
            // Becomes HasAlertTab in the arrival-port services dictionary.
            get
            {
                return this.Entity != null ? this.Entity.toPortAlertAdded : false;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OntoPortAlertAddedChanging(ref value);
                    if (!object.Equals(this.Entity.toPortAlertAdded, value))
                    {
                        this.Entity.toPortAlertAdded = value;
                        AddConditionalIsDirty();
                        OntoPortAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => toPortAlertAdded);
                }
            }
        }
        /// <summary>
        /// Gets or sets the toportservicemapped property.
        /// </summary>     
        public System.Boolean toPortServiceMapped
        {
            // Becomes HasServiceTab in the arrival-port services dictionary.
            get
            {
                return this.Entity != null ? this.Entity.toPortServiceMapped : false;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OntoPortServiceMappedChanging(ref value);
                    if (!object.Equals(this.Entity.toPortServiceMapped, value))
                    {
                        this.Entity.toPortServiceMapped = value;
                        AddConditionalIsDirty();
                        OntoPortServiceMappedChanged();
                    }
                    RaisePropertyChanged(() => toPortServiceMapped);
                }
            }
        }
        /// <summary>
        /// Gets or sets the activitystartdate property.
        /// </summary>     
        public Nullable<System.DateTime> activityStartDate
        {
            // The date part of this value, shifted back one month, starts the filter window for
            // NavigateVoyageReportWithAutoOpen. It is also the fallback anchor for the window's
            // end when activityEndDate is null.
            get
            {
                return this.Entity != null ? this.Entity.activityStartDate : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnactivityStartDateChanging(ref value);
                    if (!object.Equals(this.Entity.activityStartDate, value))
                    {
                        this.Entity.activityStartDate = value;
                        AddConditionalIsDirty();
                        OnactivityStartDateChanged();
                    }
                    RaisePropertyChanged(() => activityStartDate);
                }
            }
        }
        /// <summary>
        /// Gets or sets the activityenddate property.
        /// </summary>     
        public Nullable<System.DateTime> activityEndDate
        {
            // The date part of this value, shifted forward one month, ends the auto-open filter
            // window when it is present.
            get
            {
                return this.Entity != null ? this.Entity.activityEndDate : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnactivityEndDateChanging(ref value);
                    if (!object.Equals(this.Entity.activityEndDate, value))
                    {
                        this.Entity.activityEndDate = value;
                        AddConditionalIsDirty();
                        OnactivityEndDateChanged();
                    }
                    RaisePropertyChanged(() => activityEndDate);
                }
            }
        }
        /// <summary>
        /// Gets or sets the voyid property.
        /// </summary>     
        public System.String voyId
        {
            // Sent as VoyageId to the voyage details view, and as VoyId inside the
            // VoyageActivityReport built for event detail.
            get
            {
                return this.Entity != null ? this.Entity.voyId : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnvoyIdChanging(ref value);
                    if (!object.Equals(this.Entity.voyId, value))
                    {
                        this.Entity.voyId = value;
                        AddConditionalIsDirty();
                        OnvoyIdChanged();
                    }
                    RaisePropertyChanged(() => voyId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the voynumber property.
        /// </summary>     
        public System.String voyNumber
        {
            // No method here reads it; it is available for display only.
            get
            {
                return this.Entity != null ? this.Entity.voyNumber : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnvoyNumberChanging(ref value);
                    if (!object.Equals(this.Entity.voyNumber, value))
                    {
                        this.Entity.voyNumber = value;
                        AddConditionalIsDirty();
                        OnvoyNumberChanged();
                    }
                    RaisePropertyChanged(() => voyNumber);
                }
            }
        }
        /// <summary>
        /// Gets or sets the chtid property.
        /// </summary>     
        public System.String chtId
        {
            // Sent as the charter id to the charter view, and as ChtId inside the
            // VoyageActivityReport built for event detail.
            get
            {
                return this.Entity != null ? this.Entity.chtId : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnchtIdChanging(ref value);
                    if (!object.Equals(this.Entity.chtId, value))
                    {
                        this.Entity.chtId = value;
                        AddConditionalIsDirty();
                        OnchtIdChanged();
                    }
                    RaisePropertyChanged(() => chtId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the viewname property.
        /// </summary>     
        public System.String viewName
        {
            // Names the dialog opened by both fuel consumption verification commands. It also
            // names the sea passage verification dialog when enhancedNoonReportID is not blank.
            get
            {
                return this.Entity != null ? this.Entity.viewName : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnviewNameChanging(ref value);
                    if (!object.Equals(this.Entity.viewName, value))
                    {
                        this.Entity.viewName = value;
                        AddConditionalIsDirty();
                        OnviewNameChanged();
                    }
                    RaisePropertyChanged(() => viewName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the fallbackviewname property.
        /// </summary>     
        public System.String fallbackViewName
        {
            // Used by NavigateToSeaPassageDialog in place of viewName when enhancedNoonReportID is
            // null, empty or whitespace.
            get
            {
                return this.Entity != null ? this.Entity.fallbackViewName : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnfallbackViewNameChanging(ref value);
                    if (!object.Equals(this.Entity.fallbackViewName, value))
                    {
                        this.Entity.fallbackViewName = value;
                        AddConditionalIsDirty();
                        OnfallbackViewNameChanged();
                    }
                    RaisePropertyChanged(() => fallbackViewName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the enhancednoonreportid property.
        /// </summary>     
        public System.String enhancedNoonReportID
        {
            // Only tested for blankness, to choose between viewName and fallbackViewName; its
            // actual value is never sent anywhere.
            get
            {
                return this.Entity != null ? this.Entity.enhancedNoonReportID : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnenhancedNoonReportIDChanging(ref value);
                    if (!object.Equals(this.Entity.enhancedNoonReportID, value))
                    {
                        this.Entity.enhancedNoonReportID = value;
                        AddConditionalIsDirty();
                        OnenhancedNoonReportIDChanged();
                    }
                    RaisePropertyChanged(() => enhancedNoonReportID);
                }
            }
        }
        /// <summary>
        /// Gets or sets the totalfuelconsumption property.
        /// </summary>     
        public Nullable<decimal> totalFuelConsumption
        {
            // As with totalDistance, writes equal in numeric value but different in scale are
            // ignored.
            get
            {
                return this.Entity != null ? this.Entity.totalFuelConsumption : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OntotalFuelConsumptionChanging(ref value);
                    if (!object.Equals(this.Entity.totalFuelConsumption, value))
                    {
                        this.Entity.totalFuelConsumption = value;
                        AddConditionalIsDirty();
                        OntotalFuelConsumptionChanged();
                    }
                    RaisePropertyChanged(() => totalFuelConsumption);
                }
            }
        }
        /// <summary>
        /// Gets or sets the eventviewname property.
        /// </summary>     
        public System.String eventViewName
        {
            // Names the view opened on the port event path of NavigateToEventDetailAsync.
            get
            {
                return this.Entity != null ? this.Entity.eventViewName : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OneventViewNameChanging(ref value);
                    if (!object.Equals(this.Entity.eventViewName, value))
                    {
                        this.Entity.eventViewName = value;
                        AddConditionalIsDirty();
                        OneventViewNameChanged();
                    }
                    RaisePropertyChanged(() => eventViewName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the plkideventverificationstatus property.
        /// </summary>     
        public System.String plkIdEventVerificationStatus
        {
            // Sent as StatusId to every verification dialog this row opens.
            get
            {
                return this.Entity != null ? this.Entity.plkIdEventVerificationStatus : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnplkIdEventVerificationStatusChanging(ref value);
                    if (!object.Equals(this.Entity.plkIdEventVerificationStatus, value))
                    {
                        this.Entity.plkIdEventVerificationStatus = value;
                        AddConditionalIsDirty();
                        OnplkIdEventVerificationStatusChanged();
                    }
                    RaisePropertyChanged(() => plkIdEventVerificationStatus);
                }
            }
        }
        /// <summary>
        /// Gets or sets the reopencount property.
        /// </summary>     
        public System.Int32 reopenCount
        {
            // Reads 0 when there is no entity, the same value as a real zero count.
            get
            {
                return this.Entity != null ? this.Entity.reopenCount : default(System.Int32);
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnreopenCountChanging(ref value);
                    if (!object.Equals(this.Entity.reopenCount, value))
                    {
                        this.Entity.reopenCount = value;
                        AddConditionalIsDirty();
                        OnreopenCountChanged();
                    }
                    RaisePropertyChanged(() => reopenCount);
                }
            }
        }
        /// <summary>
        /// Gets or sets the vesseladditionalinforeceived property.
        /// </summary>     
        public System.Boolean vesselAdditionalInfoReceived
        {
            // No method here reads it; it reads false when there is no entity.
            get
            {
                return this.Entity != null ? this.Entity.vesselAdditionalInfoReceived : false;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnvesselAdditionalInfoReceivedChanging(ref value);
                    if (!object.Equals(this.Entity.vesselAdditionalInfoReceived, value))
                    {
                        this.Entity.vesselAdditionalInfoReceived = value;
                        AddConditionalIsDirty();
                        OnvesselAdditionalInfoReceivedChanged();
                    }
                    RaisePropertyChanged(() => vesselAdditionalInfoReceived);
                }
            }
        }
        /// <summary>
        /// Gets or sets the verifiedon property.
        /// </summary>     
        public Nullable<System.DateTime> verifiedOn
        {
            // No method here reads it. A null write over a null value is ignored as unchanged.
            get
            {
                return this.Entity != null ? this.Entity.verifiedOn : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnverifiedOnChanging(ref value);
                    if (!object.Equals(this.Entity.verifiedOn, value))
                    {
                        this.Entity.verifiedOn = value;
                        AddConditionalIsDirty();
                        OnverifiedOnChanged();
                    }
                    RaisePropertyChanged(() => verifiedOn);
                }
            }
        }
        /// <summary>
        /// Gets or sets the crwforename property.
        /// </summary>     
        public System.String crwForeName
        {
            // Together with crwLastName, feeds SetCrwFullName, which builds the last-name-first
            // CrwFullName.
            get
            {
                return this.Entity != null ? this.Entity.crwForeName : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OncrwForeNameChanging(ref value);
                    if (!object.Equals(this.Entity.crwForeName, value))
                    {
                        this.Entity.crwForeName = value;
                        AddConditionalIsDirty();
                        OncrwForeNameChanged();
                    }
                    RaisePropertyChanged(() => crwForeName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the crwlastname property.
        /// </summary>     
        public System.String crwLastName
        {
            // Comes first in CrwFullName, followed by ", " and crwForeName.
            get
            {
                return this.Entity != null ? this.Entity.crwLastName : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OncrwLastNameChanging(ref value);
                    if (!object.Equals(this.Entity.crwLastName, value))
                    {
                        this.Entity.crwLastName = value;
                        AddConditionalIsDirty();
                        OncrwLastNameChanged();
                    }
                    RaisePropertyChanged(() => crwLastName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the rnkdescription property.
        /// </summary>     
        public System.String rnkDescription
        {
            // No method here reads it; it reads null when there is no entity.
            get
            {
                return this.Entity != null ? this.Entity.rnkDescription : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnrnkDescriptionChanging(ref value);
                    if (!object.Equals(this.Entity.rnkDescription, value))
                    {
                        this.Entity.rnkDescription = value;
                        AddConditionalIsDirty();
                        OnrnkDescriptionChanged();
                    }
                    RaisePropertyChanged(() => rnkDescription);
                }
            }
        }
        /// <summary>
        /// Gets or sets the rnkshortcode property.
        /// </summary>     
        public System.String rnkShortCode
        {
            // No method here reads it. Case-only changes still count as changes.
            get
            {
                return this.Entity != null ? this.Entity.rnkShortCode : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnrnkShortCodeChanging(ref value);
                    if (!object.Equals(this.Entity.rnkShortCode, value))
                    {
                        this.Entity.rnkShortCode = value;
                        AddConditionalIsDirty();
                        OnrnkShortCodeChanged();
                    }
                    RaisePropertyChanged(() => rnkShortCode);
                }
            }
        }
        /// <summary>
        /// Gets or sets the approvedon property.
        /// </summary>     
        public Nullable<System.DateTime> approvedOn
        {
            // No method here reads it. Equality ignores DateTimeKind, as with the other dates.
            get
            {
                return this.Entity != null ? this.Entity.approvedOn : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnapprovedOnChanging(ref value);
                    if (!object.Equals(this.Entity.approvedOn, value))
                    {
                        this.Entity.approvedOn = value;
                        AddConditionalIsDirty();
                        OnapprovedOnChanged();
                    }
                    RaisePropertyChanged(() => approvedOn);
                }
            }
        }
        /// <summary>
        /// Gets or sets the usrnameapprovedby property.
        /// </summary>     
        public System.String usrNameApprovedBy
        {
            // No method here reads it; it is available for display only.
            get
            {
                return this.Entity != null ? this.Entity.usrNameApprovedBy : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnusrNameApprovedByChanging(ref value);
                    if (!object.Equals(this.Entity.usrNameApprovedBy, value))
                    {
                        this.Entity.usrNameApprovedBy = value;
                        AddConditionalIsDirty();
                        OnusrNameApprovedByChanged();
                    }
                    RaisePropertyChanged(() => usrNameApprovedBy);
                }
            }
        }
        /// <summary>
        /// Gets or sets the rolenameapprovedby property.
        /// </summary>     
        public System.String roleNameApprovedBy
        {
            // No method here reads it; it reads null when there is no entity.
            get
            {
                return this.Entity != null ? this.Entity.roleNameApprovedBy : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnroleNameApprovedByChanging(ref value);
                    if (!object.Equals(this.Entity.roleNameApprovedBy, value))
                    {
                        this.Entity.roleNameApprovedBy = value;
                        AddConditionalIsDirty();
                        OnroleNameApprovedByChanged();
                    }
                    RaisePropertyChanged(() => roleNameApprovedBy);
                }
            }
        }
        /// <summary>
        /// Gets or sets the charter property.
        /// </summary>     
        public System.String charter
        {
            // Opens CharterDetails; SetCharterDetails appends each non-blank charter part after
            // it.
            get
            {
                return this.Entity != null ? this.Entity.charter : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OncharterChanging(ref value);
                    if (!object.Equals(this.Entity.charter, value))
                    {
                        this.Entity.charter = value;
                        AddConditionalIsDirty();
                        OncharterChanged();
                    }
                    RaisePropertyChanged(() => charter);
                }
            }
        }
        /// <summary>
        /// Gets or sets the chtvessel property.
        /// </summary>     
        public System.String chtVessel
        {
            // Appended to CharterDetails after a "/" when not blank.
            get
            {
                return this.Entity != null ? this.Entity.chtVessel : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnchtVesselChanging(ref value);
                    if (!object.Equals(this.Entity.chtVessel, value))
                    {
                        this.Entity.chtVessel = value;
                        AddConditionalIsDirty();
                        OnchtVesselChanged();
                    }
                    RaisePropertyChanged(() => chtVessel);
                }
            }
        }
        /// <summary>
        /// Gets or sets the chttype property.
        /// </summary>     
        public System.String chtType
        {
            // Appended to CharterDetails after the vessel part when not blank.
            get
            {
                return this.Entity != null ? this.Entity.chtType : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnchtTypeChanging(ref value);
                    if (!object.Equals(this.Entity.chtType, value))
                    {
                        this.Entity.chtType = value;
                        AddConditionalIsDirty();
                        OnchtTypeChanged();
                    }
                    RaisePropertyChanged(() => chtType);
                }
            }
        }
        /// <summary>
        /// Gets or sets the chtnum property.
        /// </summary>     
        public System.String chtNum
        {
            // Appended to CharterDetails after the type part when not blank.
            get
            {
                return this.Entity != null ? this.Entity.chtNum : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnchtNumChanging(ref value);
                    if (!object.Equals(this.Entity.chtNum, value))
                    {
                        this.Entity.chtNum = value;
                        AddConditionalIsDirty();
                        OnchtNumChanged();
                    }
                    RaisePropertyChanged(() => chtNum);
                }
            }
        }
        /// <summary>
        /// Gets or sets the chtvoyage property.
        /// </summary>     
        public System.String chtVoyage
        {
            // Appended last to CharterDetails when not blank.
            get
            {
                return this.Entity != null ? this.Entity.chtVoyage : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnchtVoyageChanging(ref value);
                    if (!object.Equals(this.Entity.chtVoyage, value))
                    {
                        this.Entity.chtVoyage = value;
                        AddConditionalIsDirty();
                        OnchtVoyageChanged();
                    }
                    RaisePropertyChanged(() => chtVoyage);
                }
            }
        }
        /// <summary>
        /// Gets or sets the activityfromstatus property.
        /// </summary>     
        public System.String activityFromStatus
        {
            // No method here reads it; it reads null when there is no entity.
            get
            {
                return this.Entity != null ? this.Entity.activityFromStatus : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnactivityFromStatusChanging(ref value);
                    if (!object.Equals(this.Entity.activityFromStatus, value))
                    {
                        this.Entity.activityFromStatus = value;
                        AddConditionalIsDirty();
                        OnactivityFromStatusChanged();
                    }
                    RaisePropertyChanged(() => activityFromStatus);
                }
            }
        }
        /// <summary>
        /// Gets or sets the activitytostatus property.
        /// </summary>     
        public System.String activityToStatus
        {
            // No method here reads it. It pairs with activityFromStatus.
            get
            {
                return this.Entity != null ? this.Entity.activityToStatus : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnactivityToStatusChanging(ref value);
                    if (!object.Equals(this.Entity.activityToStatus, value))
                    {
                        this.Entity.activityToStatus = value;
                        AddConditionalIsDirty();
                        OnactivityToStatusChanged();
                    }
                    RaisePropertyChanged(() => activityToStatus);
                }
            }
        }
        /// <summary>
        /// Gets or sets the activitytypeid property.
        /// </summary>     
        public System.String activityTypeId
        {
            // Sent as PlaId by NavigateVoyageReportWithAutoOpen, where it takes the place that
            // plaId fills on the sea passage path.
            get
            {
                return this.Entity != null ? this.Entity.activityTypeId : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnactivityTypeIdChanging(ref value);
                    if (!object.Equals(this.Entity.activityTypeId, value))
                    {
                        this.Entity.activityTypeId = value;
                        AddConditionalIsDirty();
                        OnactivityTypeIdChanged();
                    }
                    RaisePropertyChanged(() => activityTypeId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the fromportunctad property.
        /// </summary>     
        public System.String fromPortUNCTAD
        {
            // No method here reads it; it is available for display only.
            get
            {
                return this.Entity != null ? this.Entity.fromPortUNCTAD : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnfromPortUNCTADChanging(ref value);
                    if (!object.Equals(this.Entity.fromPortUNCTAD, value))
                    {
                        this.Entity.fromPortUNCTAD = value;
                        AddConditionalIsDirty();
                        OnfromPortUNCTADChanged();
                    }
                    RaisePropertyChanged(() => fromPortUNCTAD);
                }
            }
        }
        /// <summary>
        /// Gets or sets the toportunctad property.
        /// </summary>     
        public System.String toPortUNCTAD
        {
            // No method here reads it. It mirrors fromPortUNCTAD for the arrival port.
            get
            {
                return this.Entity != null ? this.Entity.toPortUNCTAD : null;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OntoPortUNCTADChanging(ref value);
                    if (!object.Equals(this.Entity.toPortUNCTAD, value))
                    {
                        this.Entity.toPortUNCTAD = value;
                        AddConditionalIsDirty();
                        OntoPortUNCTADChanged();
                    }
                    RaisePropertyChanged(() => toPortUNCTAD);
                }
            }
        }
        /// <summary>
        /// Gets or sets the totalrecordcount property.
        /// </summary>     
        public System.Int32 totalRecordCount
        {
            // Reads 0 when there is no entity.
            get
            {
                return this.Entity != null ? this.Entity.totalRecordCount : default(System.Int32);
            }
            set
            {
                if ((this.Entity != null))
                {
                    OntotalRecordCountChanging(ref value);
                    if (!object.Equals(this.Entity.totalRecordCount, value))
                    {
                        this.Entity.totalRecordCount = value;
                        AddConditionalIsDirty();
                        OntotalRecordCountChanged();
                    }
                    RaisePropertyChanged(() => totalRecordCount);
                }
            }
        }
        /// <summary>
        /// Gets or sets the ciiwithcorrection property.
        /// </summary>     
        public System.Boolean ciiWithCorrection
        {
            // No method here reads it. The CII command opens its dialog whatever this flag holds.
            get
            {
                return this.Entity != null ? this.Entity.ciiWithCorrection : false;
            }
            set
            {
                if ((this.Entity != null))
                {
                    OnciiWithCorrectionChanging(ref value);
                    if (!object.Equals(this.Entity.ciiWithCorrection, value))
                    {
                        this.Entity.ciiWithCorrection = value;
                        AddConditionalIsDirty();
                        OnciiWithCorrectionChanged();
                    }
                    RaisePropertyChanged(() => ciiWithCorrection);
                }
            }
        }

        /// <summary>
        /// Set only by the activity constructor, which writes the field directly because the
        /// property has no setter. Child rows always get false, so only a parent row pushes its
        /// selection down.
        /// </summary>
        private bool _isActivity;
        public bool IsActivity
        {
            get { return _isActivity; }
        }

        private bool _isSelected;
        /// <summary>
        /// Selection state of this row. A user change here runs the cascade and the callback; a
        /// change pushed in from a parent arrives through SetIsSelected instead.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                // Set returns true only when the value actually changes, so re-selecting an
                // already selected row raises no callback and marks nothing dirty.
                if(Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        /// <summary>
        /// Child rows built from the event records; it stays null when the activity constructor
        /// received null or an empty list. Cleanup calls its Cleanup before dropping it.
        /// </summary>
        private SpecialisedObservableCollection<DigitalVerificationPendingForSubmissionResViewModel> _eventsList;
        public SpecialisedObservableCollection<DigitalVerificationPendingForSubmissionResViewModel> EventsList
        {
            get { return _eventsList; }
            set { Set(() => EventsList, ref _eventsList, value); }
        }

        private string _charterDetails;
        /// <summary>
        /// Composed text of the charter parts; it changes only when SetCharterDetails runs, not
        /// when a charter property is edited.
        /// </summary>
        public string CharterDetails
        {
            get { return _charterDetails; }
            set { Set(() => CharterDetails, ref _charterDetails, value); }
        }

        private string _crwFullName;
        /// <summary>
        /// Composed "last, fore" crew name; it changes only when SetCrwFullName runs.
        /// </summary>
        public string CrwFullName
        {
            get { return _crwFullName; }
            set { Set(() => CrwFullName, ref _crwFullName, value); }
        }

        private RelayCommand _openPortServicesCommand;
        public RelayCommand OpenPortServicesCommand
        {
            // Each command is created on first read and cached. Cleanup clears the cached field,
            // so a later read builds a fresh command.
            get { return _openPortServicesCommand ?? (_openPortServicesCommand = new RelayCommand(OpenPortServices)); }
        }

        private RelayCommand _openToPortServicesCommand;
        public RelayCommand OpenToPortServicesCommand
        {
            // Opens the services dialog for the arrival port, which is given fewer tab flags than
            // the departure dialog.
            get { return _openToPortServicesCommand ?? (_openToPortServicesCommand = new RelayCommand(OpenToPortServices)); }
        }

        private RelayCommand _viewVoyageDetailsCommand;
        public RelayCommand ViewVoyageDetailsCommand
        {
            // Opens the voyage details with editing turned off.
            get { return _viewVoyageDetailsCommand ?? (_viewVoyageDetailsCommand = new RelayCommand(ViewVoyageDetails)); }
        }

        private RelayCommand _navigateToEventDetailCommand;
        public RelayCommand NavigateToEventDetailCommand
        {
            // RelayCommand takes a plain Action, so it is bound to the async void
            // NavigateToEventDetail rather than to the task-returning method.
            get { return _navigateToEventDetailCommand ?? (_navigateToEventDetailCommand = new RelayCommand(NavigateToEventDetail)); }
        }

        private RelayCommand _navigateVoyageReportingWithAutoOpenCommand;
        public RelayCommand NavigateVoyageReportingWithAutoOpenCommand
        {
            // Opens voyage reporting filtered to a window around the activity dates and asks it to
            // open this activity automatically.
            get { return _navigateVoyageReportingWithAutoOpenCommand ?? (_navigateVoyageReportingWithAutoOpenCommand = new RelayCommand(NavigateVoyageReportWithAutoOpen)); }
        }

        private RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            // Runs NavigateVessel, which does nothing when vesId is blank.
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }

        private RelayCommand _viewVerificationCommand;
        public RelayCommand ViewVerificationCommand
        {
            // Bound to the public ViewVerification, which can also be called directly.
            get { return _viewVerificationCommand ?? (_viewVerificationCommand = new RelayCommand(ViewVerification)); }
        }

        private RelayCommand _viewVerificationWithEngineStepDetailCommand;
        public RelayCommand ViewVerificationWithEngineStepDetailCommand
        {
            // Same target as ViewVerificationCommand, but with the engine step selection turned
            // on.
            get { return _viewVerificationWithEngineStepDetailCommand ?? (_viewVerificationWithEngineStepDetailCommand = new RelayCommand(ViewVerificationWithEngineStepDetail)); }
        }


        private RelayCommand _viewCharterDetailsCommand;
        public RelayCommand ViewCharterDetailsCommand
        {
            // Opens the charter view using the permission looked up when the command runs.
            get { return _viewCharterDetailsCommand ?? (_viewCharterDetailsCommand = new RelayCommand(ViewCharterDetails)); }
        }

        private RelayCommand _CIIWithCorrectionsCommand;
        public RelayCommand CIIWithCorrectionsCommand
        {
            // Opens the CII dialog with only the vessel and position ids.
            get { return _CIIWithCorrectionsCommand ?? (_CIIWithCorrectionsCommand = new RelayCommand(ViewCIIWithCorrections)); }
        }

        #region Construction And Initialisation

        /// <summary>
        /// Wraps a new, empty entity. Of all the constructors, only this one calls OnCreated, and
        /// it calls it before OnInitialised.
        /// </summary>
        public DigitalVerificationPendingForSubmissionResViewModel(INavigationContext context, bool isStartMarkingDirty)
              : base(new DigitalVerificationPendingForSubmissionRes(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Shorthand that passes true for isStartMarkingDirty.
        /// </summary>
        public DigitalVerificationPendingForSubmissionResViewModel(DigitalVerificationPendingForSubmissionRes entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the supplied entity, passing false where the empty-entity constructor passes true,
        /// and runs only OnInitialised.
        /// </summary>
        public DigitalVerificationPendingForSubmissionResViewModel(DigitalVerificationPendingForSubmissionRes entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        /// <summary>
        /// Constructor for list rows. It runs the entity-wrapping chain first, then adds the
        /// activity flag, the selection callback and the optional child rows.
        /// </summary>
        public DigitalVerificationPendingForSubmissionResViewModel(DigitalVerificationPendingForSubmissionRes entity, INavigationContext context
            , bool isActivity, Action<DigitalVerificationPendingForSubmissionResViewModel> selectionChange, List<DigitalVerificationPendingForSubmissionRes> events)
             : this(entity, context)
        {
            _isActivity = isActivity;
            // Raised by hand because IsActivity has no setter that would notify.
            RaisePropertyChanged(() => IsActivity);
            _onSelectionChange = selectionChange;
            // A null or empty events list leaves EventsList null. OnIsSelectedChanged checks for
            // that before cascading.
            if (events != null && events.Any())
            {
                // Each child is built with isActivity false and a null event list, so nesting
                // stops at one level. Every child shares this row's NavigationContext and
                // selection callback. For three event records the collection holds three child
                // rows.
                EventsList = new SpecialisedObservableCollection<DigitalVerificationPendingForSubmissionResViewModel>(NavigationContext, events.Select(x => new DigitalVerificationPendingForSubmissionResViewModel(x, NavigationContext, false, _onSelectionChange, null)));
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// String concatenation turns a null part into empty text. With crwLastName "B" and
        /// crwForeName null the result is "B, ", and with both null it is ", ".
        /// </summary>
        private void SetCrwFullName()
        {
            CrwFullName = crwLastName + ", " + crwForeName;
        }

        /// <summary>
        /// Starts from charter and appends each non-blank part after a "/", in the order vessel,
        /// type, number, voyage. With charter "C", a blank vessel, type "T", number "7" and a null
        /// voyage, the result is "C/T/7". With a null charter and only the type "T", the result is
        /// "/T".
        /// </summary>
        private void SetCharterDetails()
        {
            CharterDetails = charter;
            if (!string.IsNullOrWhiteSpace(chtVessel))
            {
                CharterDetails = CharterDetails + "/" + chtVessel;
            }

            if (!string.IsNullOrWhiteSpace(chtType))
            {
                CharterDetails = CharterDetails + "/" + chtType;
            }

            if (!string.IsNullOrWhiteSpace(chtNum))
            {
                CharterDetails = CharterDetails + "/" + chtNum;
            }

            if (!string.IsNullOrWhiteSpace(chtVoyage))
            {
                CharterDetails = CharterDetails + "/" + chtVoyage;
            }
        }


        private void OpenPortServices()
        {
            // The dialog receives the dictionary built below together with this row's navigation
            // context.
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetPortServicesDialog());
        }

        private Dictionary<string, object> GetPortServicesDialog()
        {
            // The keys are the names this dialog reads. PosIdList always holds exactly one entry,
            // which is null when posId is null. IsVesselView and ID come from the base class.
            return new Dictionary<string, object>
            {
                {"ParentId",ID},
                {"PortId",fromPortId},
                {"VesselId",vesId},
                {"HasAlertTab",portAlertAdded},
                {"HasCompaniesTab",companyPortMapped},
                {"HasAgentTab",portAgentMapped},
                {"HasServiceTab",portServiceMapped},
                {"IsVesselView",IsVesselView},
                {"PosIdList",new List<string>{posId} },
            };
        }

        private void OpenToPortServices()
        {
            // Uses the same dialog as OpenPortServices but with the arrival-port dictionary.
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetToPortServicesDialog());
        }

        private Dictionary<string, object> GetToPortServicesDialog()
        {
            // Carries no companies, agent, vessel-view or position entries, unlike the
            // departure-port dictionary.
            return new Dictionary<string, object>
            {
                {"ParentId",ID},
                {"PortId",toPortId},
                {"VesselId",vesId},
                {"HasAlertTab",toPortAlertAdded},
                {"HasServiceTab",toPortServiceMapped}
            };
        }

        private void ViewVoyageDetails()
        {
            // ParentId is this row's ID; CanEditView false asks for a read-only view.
            VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditVoyageCruise(NavigationContext, new VoyageListParameter { VoyageId = voyId, VesselId = vesId, ParentId = ID, CanEditView = false });
        }

        private void ViewCharterDetails()
        {
            // The last argument is the Permission of the security key looked up in the module
            // service for the "VoyageReporting" module. The lookup happens each time the command
            // runs.
            VMService.ModuleNavigationService.VoyageReporting.OpenAddEditCharterCruiseView(NavigationContext, vesId, chtId, ID,
                VMService.ModuleService.GetSecurityKey("VoyageReporting", "FBD6EDD5-10A1-4366-B747-6B83D8172DFD").Permission);
        }

        private async Task NavigateToEventDetailAsync()
        {
            // A blank vessel id skips both the data loads and the navigation.
            if (!string.IsNullOrWhiteSpace(vesId))
            {
                // Navigation waits for the three loads. A cancelled load leaves its field at its
                // earlier value, or null, and navigation still goes ahead with that value.
                await FillParameter();
                if (isSeaPassage)
                {
                    // The sea passage parameter carries no port details and no header dates; it
                    // identifies the passage by SpaId and PlaId and opens in view mode.
                    VoyageListParameter param = new VoyageListParameter { VesselId = vesId, PosId = posId, SpaId = spaId, VesselDetail = _vesselHeaderDetail != null ? _vesselHeaderDetail.Entity : null, VoyageActivity = FillVoyageActivity(), PlaId = plaId, IsViewMode = true };
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditSeaPassageNoonReport(NavigationContext, param);
                }
                else
                {
                    // The port parameter carries the loaded port details, vessel preview and
                    // header dates, plus the psf and ppf ids, and opens in view mode.
                    VoyageListParameter param = new VoyageListParameter
                    {
                        PosId = posId,
                        VesselId = vesId,
                        PsfId = psfId,
                        PpfId = ppfId,
                        EventName = eventName,
                        PortDetails = _portDetails != null ? _portDetails.Entity : null,
                        VesselDetail = _vesselHeaderDetail != null ? _vesselHeaderDetail.Entity : null,
                        VoyageActivity = FillVoyageActivity(),
                        HeaderDates = _portCallHeaderDetail,
                        IsViewMode = true
                    };
                    // eventViewName picks which port event view opens.
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToPortEventView(NavigationContext, eventViewName, param);
                }
            }
        }

        /// <summary>
        /// Set by SetHeaderDetailsAsync, which writes the field directly, so no notification for
        /// PortCallHeaderDetail is raised at that point.
        /// </summary>
        private PortCallHeaderDetail _portCallHeaderDetail;
        private VoyageActivityReport FillVoyageActivity()
        {
            // A new report is built on each call. ActivityId takes posId, while ChtId and VoyId
            // come from the charter and voyage ids.
            return new VoyageActivityReport
            {
                ChtId = chtId,
                VoyId = voyId,
                ActivityId = posId
            };
        }

        private async Task FillParameter()
        {
            // Busy is added before the try and removed in finally, so the count balances even when
            // a load throws.
            AddIsBusy();
            try
            {
                // The current token is released before a fresh one is obtained, and all three
                // loads share the new token.
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                // The three loads run concurrently. Each writes only its own field, so their
                // finishing order does not matter.
                await Task.WhenAll(
                    SetHeaderDetailsAsync(posId, token),
                    SetVesselHeaderDetailsAsync(vesId, token),
                    SetPortDetailsAsync(posId, token)
                );
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task SetHeaderDetailsAsync(string posId, CancellationToken token)
        {
            // Skipped for sea passages and for a blank position id; the header field then keeps
            // its previous value.
            if (!isSeaPassage && !string.IsNullOrWhiteSpace(posId))
            {
                try
                {
                    // The request identifies the port call by PosId alone, with PsfId null.
                    _portCallHeaderDetail = await VMService.DataService.VesselServiceCoreAPI.GetPortCallHeaderDetail(new GetPortCallHeaderDetailRequest { PosId = posId, PsfId = null }, token);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Called only after NavigateToEventDetailAsync has checked that vesId is not blank, so the
        /// id passed here is not blank.
        /// </summary>
        private async Task SetVesselHeaderDetailsAsync(string vesselId, CancellationToken token)
        {
            VesselPreview response = null;
            try
            {
                // Cancellation leaves response null, so the existing preview is kept.
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewById(vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }
            // Only a non-null response replaces the stored preview; the previous preview is not
            // cleaned up when it is replaced.
            if (response != null)
            {
                _vesselHeaderDetail = new VesselPreviewViewModel(response, NavigationContext);
            }
        }

        private async Task SetPortDetailsAsync(string posId, CancellationToken token)
        {
            // Unlike SetHeaderDetailsAsync, this checks only isSeaPassage, so a blank posId is
            // still sent to the service.
            if (!isSeaPassage)
            {
                // The type is fully qualified to select the VoyageReporting contract type by name.
                Contracts.Custom.VoyageReporting.PortActivityDetails response = null;
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetSelectedPortCallDetail(posId, token);

                }
                catch (OperationCanceledException)
                {
                }
                if (response != null)
                {
                    // A new wrapper replaces the field each time a response arrives.
                    _portDetails = new PortActivityDetailsViewModel(response, NavigationContext);
                }
            }
        }

        private void NavigateVoyageReportWithAutoOpen()
        {
            // Dates are cut to midnight and shifted by whole months. A start at any time on the
            // last day of a 31-day month, moved back one month into a 30-day month, clamps to the
            // 30th. When the end date is null the window ends one month after the start date; when
            // both are null, both bounds are null.
            VoyageListParameter parameter = new VoyageListParameter
            {
                FilterStartDate = activityStartDate?.Date.AddMonths(-1),
                FilterEndDate = activityEndDate?.Date.AddMonths(1) ?? activityStartDate?.Date.AddMonths(1),
                VesselDetail = new VesselPreview { Id = vesId, Name = vesselName },
                VesselId = vesId,
                PosId = posId,
                PlaId = activityTypeId,
                IsAutoViewOpen = true
            };
            // Unlike the other navigations, this call passes no NavigationContext.
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(parameter);
        }

        private void NavigateVessel()
        {
            // A blank id skips navigation silently.
            if (!string.IsNullOrWhiteSpace(vesId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesId);
            }

        }

        /// <summary>
        /// Public, so other code can open the verification dialog directly. It does nothing unless
        /// fuel consumption verification applies, and it always passes IsSelectEngineStep false.
        /// </summary>
        public void ViewVerification()
        {
            if (isFuelConsumptionVerificationApplicable)
            {
                VoyageListParameter param = new VoyageListParameter
                {
                    VesselId = vesId,
                    PsfId = psfId,
                    DvrId = dvrId,
                    SpaId = spaId,
                    IsViewMode = true,
                    IsFromVerificationHistory = true,
                    StatusId = plkIdEventVerificationStatus,
                    IsSelectEngineStep = false,
                    PosId = posId
                };
                // Port activities open the port fuel consumption dialog and sea passages open the
                // end-of-sea-passage one; both are named by viewName.
                if (!isSeaPassage)
                {
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToPortFuelConsumptionVerificationDialogView(NavigationContext, viewName, param);
                }
                else
                {
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToEospFuelConsumptionVerificationDialogView(NavigationContext, viewName, param);
                }
            }
        }

        private void NavigateToSeaPassageDialog(bool isSelectEngineStep)
        {
            // Unlike the fuel consumption commands, this parameter omits PsfId and forwards the
            // applicability flag instead of using it as a gate.
            VoyageListParameter param = new VoyageListParameter
            {
                PosId = posId,
                VesselId = vesId,
                SpaId = spaId,
                DvrId = dvrId,
                IsViewMode = true,
                IsFromVerificationHistory = true,
                IsFuelConsumptionVerificationApplicable = isFuelConsumptionVerificationApplicable,
                StatusId = plkIdEventVerificationStatus,
                IsSelectEngineStep = isSelectEngineStep
            };
            // A non-blank enhancedNoonReportID selects viewName; otherwise fallbackViewName names
            // the same kind of dialog.
            if (!string.IsNullOrWhiteSpace(enhancedNoonReportID))
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToDigitalVerificationReportDialogView(NavigationContext, viewName, param);
            }
            else
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToDigitalVerificationReportDialogView(NavigationContext, fallbackViewName, param);
            }
        }

        /// <summary>
        /// Takes the same path as ViewVerification, with the same parameters, except that
        /// IsSelectEngineStep is set to true.
        /// </summary>
        private void ViewVerificationWithEngineStepDetail()
        {
            // While fuel consumption verification does not apply, nothing opens.
            if (isFuelConsumptionVerificationApplicable)
            {
                VoyageListParameter param = new VoyageListParameter
                {
                    VesselId = vesId,
                    PsfId = psfId,
                    DvrId = dvrId,
                    SpaId = spaId,
                    IsViewMode = true,
                    IsFromVerificationHistory = true,
                    StatusId = plkIdEventVerificationStatus,
                    IsSelectEngineStep = true,
                    PosId = posId
                };
                if (!isSeaPassage)
                {
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToPortFuelConsumptionVerificationDialogView(NavigationContext, viewName, param);
                }
                else
                {
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToEospFuelConsumptionVerificationDialogView(NavigationContext, viewName, param);
                }
            }
        }
        /// <summary>
        /// Runs only after IsSelected actually changes. It marks the row dirty, pushes the new
        /// value to the child rows when this is an activity row, then calls the callback once with
        /// this row.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            AddConditionalIsDirty();
            if (IsActivity && EventsList != null && 
                EventsList.Any())
            {
                // Iterates over a list copy of EventsList. Children are updated through
                // SetIsSelected, which raises none of their own callbacks, so selecting an
                // activity with three events updates three children and calls the handler once,
                // for the parent.
                EventsList.ToList().ForEach(e =>
                {
                    e.SetIsSelected(IsSelected);
                });
            }
            if (_onSelectionChange != null)
            {
                // The handler sees the parent with all of its children already updated.
                _onSelectionChange(this);
            }
        }

        /// <summary>
        /// Sets the selection without the dirty mark, the cascade or the callback, so a row updated
        /// this way passes nothing further down. It notifies even when the value is unchanged.
        /// </summary>
        public void SetIsSelected(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }
        private void ViewCIIWithCorrections()
        {
            // Only the vessel and position ids are passed; the ciiWithCorrection flag is not sent.
            VoyageListParameter param = new VoyageListParameter
            {
                VesselId = vesId,
                PosId = posId
            };
            VMService.ModuleNavigationService.Common.NavigateToCIIWithCorrectionDialogView(NavigationContext, param);
        }
        #endregion
        /// <summary>
        /// Releases the child rows and the loaded details before dropping them, clears the callback
        /// and all cached commands, then runs the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_eventsList != null)
            {
                _eventsList.Cleanup();
                _eventsList = null;
            }
            if (_portDetails != null)
            {
                _portDetails.Cleanup();
                _portDetails = null;
            }
            // The header detail is a plain result object here, so it is dropped without a cleanup
            // call.
            if (_portCallHeaderDetail != null)
            {
                _portCallHeaderDetail = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            _onSelectionChange = null;
            _openPortServicesCommand = null;
            _openToPortServicesCommand = null;
            _viewVoyageDetailsCommand = null;
            _navigateToEventDetailCommand = null;
            _navigateVesselCommand = null;
            _navigateVoyageReportingWithAutoOpenCommand = null;
            _viewVerificationCommand = null;
            _viewVerificationWithEngineStepDetailCommand = null;
            _viewCharterDetailsCommand = null;
            _CIIWithCorrectionsCommand = null;
            base.Cleanup();
        }
        /// <summary>
        /// Hooks for every wrapped property. Each Changing hook may rewrite the incoming value by
        /// ref, and each Changed hook runs only after a real change has been stored. A hook with no
        /// implementing declaration has no effect.
        /// </summary>
        partial void OnposIdChanging(ref System.String value);
        partial void OnposIdChanged();
        partial void OnvesIdChanging(ref System.String value);
        partial void OnvesIdChanged();
        partial void OnvesselNameChanging(ref System.String value);
        partial void OnvesselNameChanged();
        partial void OntechnicalOfficeChanging(ref System.String value);
        partial void OntechnicalOfficeChanged();
        partial void OnspaIdChanging(ref System.String value);
        partial void OnspaIdChanged();
        partial void OnplaIdChanging(ref System.String value);
        partial void OnplaIdChanged();
        partial void OnfromDateChanging(ref Nullable<System.DateTime> value);
        partial void OnfromDateChanged();
        partial void OntotalDistanceChanging(ref Nullable<decimal> value);
        partial void OntotalDistanceChanged();
        partial void OnpsfIdChanging(ref System.String value);
        partial void OnpsfIdChanged();
        partial void OndvrIdChanging(ref System.String value);
        partial void OndvrIdChanged();
        partial void OnppfIdChanging(ref System.String value);
        partial void OnppfIdChanged();
        partial void OntoDateChanging(ref Nullable<System.DateTime> value);
        partial void OntoDateChanged();
        partial void OneventNameChanging(ref System.String value);
        partial void OneventNameChanged();
        partial void OnisFuelConsumptionVerificationApplicableChanging(ref System.Boolean value);
        partial void OnisFuelConsumptionVerificationApplicableChanged();
        partial void OnisDigitalVerificationApplicableChanging(ref System.Boolean value);
        partial void OnisDigitalVerificationApplicableChanged();
        partial void OnisSeaPassageChanging(ref System.Boolean value);
        partial void OnisSeaPassageChanged();
        partial void OnactivityNameChanging(ref System.String value);
        partial void OnactivityNameChanged();
        partial void OnfromPortIdChanging(ref System.String value);
        partial void OnfromPortIdChanged();
        partial void OnfromPortNameChanging(ref System.String value);
        partial void OnfromPortNameChanged();
        partial void OnfromPortCountryCodeChanging(ref System.String value);
        partial void OnfromPortCountryCodeChanged();
        partial void OnportAlertAddedChanging(ref System.Boolean value);
        partial void OnportAlertAddedChanged();
        partial void OnportServiceMappedChanging(ref System.Boolean value);
        partial void OnportServiceMappedChanged();
        partial void OnportAgentMappedChanging(ref System.Boolean value);
        partial void OnportAgentMappedChanged();
        partial void OncompanyPortMappedChanging(ref System.Boolean value);
        partial void OncompanyPortMappedChanged();
        partial void OntoPortIdChanging(ref System.String value);
        partial void OntoPortIdChanged();
        partial void OntoPortNameChanging(ref System.String value);
        partial void OntoPortNameChanged();
        partial void OntoPortCountryCodeChanging(ref System.String value);
        partial void OntoPortCountryCodeChanged();
        partial void OntoPortAlertAddedChanging(ref System.Boolean value);
        partial void OntoPortAlertAddedChanged();
        partial void OntoPortServiceMappedChanging(ref System.Boolean value);
        partial void OntoPortServiceMappedChanged();
        partial void OnactivityStartDateChanging(ref Nullable<System.DateTime> value);
        partial void OnactivityStartDateChanged();
        partial void OnactivityEndDateChanging(ref Nullable<System.DateTime> value);
        partial void OnactivityEndDateChanged();
        partial void OnvoyIdChanging(ref System.String value);
        partial void OnvoyIdChanged();
        partial void OnvoyNumberChanging(ref System.String value);
        partial void OnvoyNumberChanged();
        partial void OnchtIdChanging(ref System.String value);
        partial void OnchtIdChanged();
        partial void OnviewNameChanging(ref System.String value);
        partial void OnviewNameChanged();
        partial void OnfallbackViewNameChanging(ref System.String value);
        partial void OnfallbackViewNameChanged();
        partial void OnenhancedNoonReportIDChanging(ref System.String value);
        partial void OnenhancedNoonReportIDChanged();
        partial void OntotalFuelConsumptionChanging(ref Nullable<decimal> value);
        partial void OntotalFuelConsumptionChanged();
        partial void OneventViewNameChanging(ref System.String value);
        partial void OneventViewNameChanged();
        partial void OnplkIdEventVerificationStatusChanging(ref System.String value);
        partial void OnplkIdEventVerificationStatusChanged();
        partial void OnreopenCountChanging(ref System.Int32 value);
        partial void OnreopenCountChanged();
        partial void OnvesselAdditionalInfoReceivedChanging(ref System.Boolean value);
        partial void OnvesselAdditionalInfoReceivedChanged();
        partial void OnverifiedOnChanging(ref Nullable<System.DateTime> value);
        partial void OnverifiedOnChanged();
        partial void OncrwForeNameChanging(ref System.String value);
        partial void OncrwForeNameChanged();
        partial void OncrwLastNameChanging(ref System.String value);
        partial void OncrwLastNameChanged();
        partial void OnrnkDescriptionChanging(ref System.String value);
        partial void OnrnkDescriptionChanged();
        partial void OnrnkShortCodeChanging(ref System.String value);
        partial void OnrnkShortCodeChanged();
        partial void OnapprovedOnChanging(ref Nullable<System.DateTime> value);
        partial void OnapprovedOnChanged();
        partial void OnusrNameApprovedByChanging(ref System.String value);
        partial void OnusrNameApprovedByChanged();
        partial void OnroleNameApprovedByChanging(ref System.String value);
        partial void OnroleNameApprovedByChanged();
        partial void OncharterChanging(ref System.String value);
        partial void OncharterChanged();
        partial void OnchtVesselChanging(ref System.String value);
        partial void OnchtVesselChanged();
        partial void OnchtTypeChanging(ref System.String value);
        partial void OnchtTypeChanged();
        partial void OnchtNumChanging(ref System.String value);
        partial void OnchtNumChanged();
        partial void OnchtVoyageChanging(ref System.String value);
        partial void OnchtVoyageChanged();
        partial void OnactivityFromStatusChanging(ref System.String value);
        partial void OnactivityFromStatusChanged();
        partial void OnactivityToStatusChanging(ref System.String value);
        partial void OnactivityToStatusChanged();
        partial void OnactivityTypeIdChanging(ref System.String value);
        partial void OnactivityTypeIdChanged();
        partial void OnfromPortUNCTADChanging(ref System.String value);
        partial void OnfromPortUNCTADChanged();
        partial void OntoPortUNCTADChanging(ref System.String value);
        partial void OntoPortUNCTADChanged();
        partial void OntotalRecordCountChanging(ref System.Int32 value);
        partial void OntotalRecordCountChanged();
        partial void OnciiWithCorrectionChanging(ref System.Boolean value);
        partial void OnciiWithCorrectionChanged();

        /// <summary>
        /// The setter replaces the field without cleaning up the previous wrapper and always raises
        /// notification. The loading methods write the field directly and raise none.
        /// </summary>
        public PortActivityDetailsViewModel PortDetails
        {
            get { return _portDetails; }
            set
            {
                _portDetails = value;
                RaisePropertyChanged(() => PortDetails);
            }
        }

        /// <summary>
        /// The setter always notifies. SetHeaderDetailsAsync bypasses it and writes the field
        /// directly.
        /// </summary>
        public PortCallHeaderDetail PortCallHeaderDetail
        {
            get { return _portCallHeaderDetail; }
            set
            {
                _portCallHeaderDetail = value;
                RaisePropertyChanged(() => PortCallHeaderDetail);
            }
        }

        /// <summary>
        /// The async void bridge between RelayCommand and NavigateToEventDetailAsync. The command
        /// returns as soon as the first await yields, so busy state is the only sign that loading
        /// is in progress.
        /// </summary>
        private async void NavigateToEventDetail()
        {
            await NavigateToEventDetailAsync();
        }
    }
}
