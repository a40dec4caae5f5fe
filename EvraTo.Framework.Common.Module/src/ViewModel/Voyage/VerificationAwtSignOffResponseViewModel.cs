/*
 * Wraps a VerificationAwtSignOffResponse entity for data binding. Each entity-backed property
 * reads from Entity and returns a default while Entity is null. On a real change it writes
 * through, calls AddConditionalIsDirty and runs its partial Changing/Changed hooks before raising
 * PropertyChanged. The constructor hands the base a newly created entity, runs OnCreated and then
 * derives IsClarificationReceived once from VerificationStatusId. Commands are created on first
 * read and cached in private fields; each handler reads the current property values, packs them
 * into a VoyageListParameter or a string-keyed dictionary, and passes that to the module
 * navigation service. Cleanup drops the cached commands before calling the base Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class VerificationAwtSignOffResponseViewModel : BaseEntityWrapper<VerificationAwtSignOffResponse>
    {
        /// <summary>
        /// Backing store for IsClarificationReceived. It lives on the view model, not on the
        /// entity, so it is never written to Entity and AddConditionalIsDirty never counts it.
        /// </summary>
        private bool _isClarificationReceived;

        /// <summary>
        /// Gets or sets the VesId.
        /// </summary>
        /// <value>
        /// The Id.
        /// </value>
        public string VesId
        {
            // A null Entity yields null rather than an exception, so a binding evaluated before an
            // entity is present simply shows nothing.
            get { return (Entity != null ? Entity.vesId : null); }
            // Every entity-backed setter in this class follows this order: coerce through the
            // Changing hook, compare, store, mark dirty, run the Changed hook, then notify.
            set
            {
                // With no entity the assignment is dropped entirely: no hook runs, nothing is
                // stored and no notification is raised.
                if (Entity != null)
                {
                    // The hook receives the value by ref, so an implementation can rewrite it, for
                    // example by trimming it. The rewritten value is what gets compared and
                    // stored. With no implementation the call does nothing.
                    OnVesIdChanging(ref value);
                    // object.Equals treats two nulls as equal and compares strings by content.
                    // Assigning "X" when "X" is already stored therefore skips the write, the
                    // dirty mark and the Changed hook.
                    if (!object.Equals(Entity.vesId, value))
                    {
                        Entity.vesId = value;
                        // Runs only after the new value is in the entity, and only for an actual
                        // change, so assigning the same value again never makes the view model
                        // dirty.
                        AddConditionalIsDirty();
                        // Unlike the Changing hook, this runs only when the stored value really
                        // changed.
                        OnVesIdChanged();
                    }
                    // Raised on every assignment made while an entity exists, changed or not. A
                    // control whose input was coerced by the Changing hook is therefore pushed
                    // back to the stored value.
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselName.
        /// </summary>
        /// <value>
        /// The Name.
        /// </value>
        public string VesselName
        {
            // Also supplies the vessel Name in the VesselPreview built by
            // NavigateVoyageReportWithAutoOpen. The digital-verification navigation sends only the
            // Id.
            get { return (Entity != null ? Entity.vesselName : null); }
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!object.Equals(Entity.vesselName, value))
                    {
                        Entity.vesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PosId.
        /// </summary>
        /// <value>
        /// The Id.
        /// </value>
        public string PosId
        {
            // Feeds the auto-open navigation and is wrapped as a one-element PosIdList for both
            // port-services dialogs. A null PosId still produces a list holding a single null
            // entry, not an empty list.
            get { return (Entity != null ? Entity.posId : null); }
            set
            {
                if (Entity != null)
                {
                    OnPosIdChanging(ref value);
                    if (!object.Equals(Entity.posId, value))
                    {
                        Entity.posId = value;
                        AddConditionalIsDirty();
                        OnPosIdChanged();
                    }
                    RaisePropertyChanged(() => this.PosId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ActivityName.
        /// </summary>
        /// <value>
        /// The ActivityName.
        /// </value>
        public string ActivityName
        {
            get { return (Entity != null ? Entity.activityName : null); }
            set
            {
                if (Entity != null)
                {
                    OnActivityNameChanging(ref value);
                    if (!object.Equals(Entity.activityName, value))
                    {
                        Entity.activityName = value;
                        AddConditionalIsDirty();
                        OnActivityNameChanged();
                    }
                    RaisePropertyChanged(() => this.ActivityName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the FromStatus.
        /// </summary>
        /// <value>
        /// The FromStatus.
        /// </value>
        public string FromStatus
        {
            get { return (Entity != null ? Entity.fromStatus : null); }
            set
            {
                if (Entity != null)
                {
                    OnFromStatusChanging(ref value);
                    if (!object.Equals(Entity.fromStatus, value))
                    {
                        Entity.fromStatus = value;
                        AddConditionalIsDirty();
                        OnFromStatusChanged();
                    }
                    RaisePropertyChanged(() => this.FromStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ToStatus.
        /// </summary>
        /// <value>
        /// The ToStatus.
        /// </value>
        public string ToStatus
        {
            get { return (Entity != null ? Entity.toStatus : null); }
            set
            {
                if (Entity != null)
                {
                    OnToStatusChanging(ref value);
                    if (!object.Equals(Entity.toStatus, value))
                    {
                        Entity.toStatus = value;
                        AddConditionalIsDirty();
                        OnToStatusChanged();
                    }
                    RaisePropertyChanged(() => this.ToStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets the FromDate.
        /// </summary>
        /// <value>
        /// The FromDate.
        /// </value>
        public DateTime? FromDate
        {
            // Drives the filter window in NavigateVoyageReportWithAutoOpen: it always sets the
            // start, and it sets the end as well when ToDate is null.
            get { return (Entity != null ? Entity.fromDate : null); }
            set
            {
                if (Entity != null)
                {
                    OnFromDateChanging(ref value);
                    // For DateTime? both sides box to either null or a DateTime, and DateTime
                    // equality compares ticks only. Two values with the same ticks but a different
                    // Kind therefore count as unchanged.
                    if (!object.Equals(Entity.fromDate, value))
                    {
                        Entity.fromDate = value;
                        AddConditionalIsDirty();
                        OnFromDateChanged();
                    }
                    RaisePropertyChanged(() => this.FromDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ToDate.
        /// </summary>
        /// <value>
        /// The ToDate.
        /// </value>
        public DateTime? ToDate
        {
            // When set, this alone decides the filter end date in
            // NavigateVoyageReportWithAutoOpen, and FromDate is then ignored for the end.
            get { return (Entity != null ? Entity.toDate : null); }
            set
            {
                if (Entity != null)
                {
                    OnToDateChanging(ref value);
                    if (!object.Equals(Entity.toDate, value))
                    {
                        Entity.toDate = value;
                        AddConditionalIsDirty();
                        OnToDateChanged();
                    }
                    RaisePropertyChanged(() => this.ToDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the FromPort.
        /// </summary>
        /// <value>
        /// The FromPort.
        /// </value>
        public string FromPort
        {
            get { return (Entity != null ? Entity.fromPort : null); }
            set
            {
                if (Entity != null)
                {
                    OnFromPortChanging(ref value);
                    if (!object.Equals(Entity.fromPort, value))
                    {
                        Entity.fromPort = value;
                        AddConditionalIsDirty();
                        OnFromPortChanged();
                    }
                    RaisePropertyChanged(() => this.FromPort);
                }
            }
        }

        /// <summary>
        /// Gets or sets the FromPortId.
        /// </summary>
        /// <value>
        /// The FromPortId.
        /// </value>
        public string FromPortId
        {
            // Sent under the "PortId" key by GetFromPortServicesDialog.
            get { return (Entity != null ? Entity.fromPortId : null); }
            set
            {
                if (Entity != null)
                {
                    OnFromPortIdChanging(ref value);
                    if (!object.Equals(Entity.fromPortId, value))
                    {
                        Entity.fromPortId = value;
                        AddConditionalIsDirty();
                        OnFromPortIdChanged();
                    }
                    RaisePropertyChanged(() => this.FromPortId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ToPort.
        /// </summary>
        /// <value>
        /// The ToPort.
        /// </value>
        public string ToPort
        {
            get { return (Entity != null ? Entity.toPort : null); }
            set
            {
                if (Entity != null)
                {
                    OnToPortChanging(ref value);
                    if (!object.Equals(Entity.toPort, value))
                    {
                        Entity.toPort = value;
                        AddConditionalIsDirty();
                        OnToPortChanged();
                    }
                    RaisePropertyChanged(() => this.ToPort);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ToPortId.
        /// </summary>
        /// <value>
        /// The ToPortId.
        /// </value>
        public string ToPortId
        {
            // Sent under the "PortId" key by GetToPortServicesDialog, so the two port dialogs
            // differ only in this id and in the alert flag.
            get { return (Entity != null ? Entity.toPortId : null); }
            set
            {
                if (Entity != null)
                {
                    OnToPortIdChanging(ref value);
                    if (!object.Equals(Entity.toPortId, value))
                    {
                        Entity.toPortId = value;
                        AddConditionalIsDirty();
                        OnToPortIdChanged();
                    }
                    RaisePropertyChanged(() => this.ToPortId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the FromPortAlert.
        /// </summary>
        /// <value>
        /// The FromPortAlert.
        /// </value>
        public bool FromPortAlert
        {
            // Reads false when there is no entity, and is passed as "HasAlertTab" when the
            // from-port services dialog opens.
            get { return (Entity != null ? Entity.fromPortAlert : false); }
            set
            {
                if (Entity != null)
                {
                    OnFromPortAlertChanging(ref value);
                    // Both booleans are boxed for the comparison, so true against true is equal
                    // and no change is recorded.
                    if (!object.Equals(Entity.fromPortAlert, value))
                    {
                        Entity.fromPortAlert = value;
                        AddConditionalIsDirty();
                        OnFromPortAlertChanged();
                    }
                    RaisePropertyChanged(() => this.FromPortAlert);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ToPortAlert.
        /// </summary>
        /// <value>
        /// The ToPortAlert.
        /// </value>
        public bool ToPortAlert
        {
            // Passed as "HasAlertTab" to the to-port services dialog, and reads false when there
            // is no entity.
            get { return (Entity != null ? Entity.toPortAlert : false); }
            set
            {
                if (Entity != null)
                {
                    OnToPortAlertChanging(ref value);
                    if (!object.Equals(Entity.toPortAlert, value))
                    {
                        Entity.toPortAlert = value;
                        AddConditionalIsDirty();
                        OnToPortAlertChanged();
                    }
                    RaisePropertyChanged(() => this.ToPortAlert);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ChtId.
        /// </summary>
        /// <value>
        /// The ChtId.
        /// </value>
        public string ChtId
        {
            // Passed, together with VesId and the base ID, to the charter view that
            // ViewCharterDetails opens.
            get { return (Entity != null ? Entity.chtId : null); }
            set
            {
                if (Entity != null)
                {
                    OnChtIdChanging(ref value);
                    if (!object.Equals(Entity.chtId, value))
                    {
                        Entity.chtId = value;
                        AddConditionalIsDirty();
                        OnChtIdChanged();
                    }
                    RaisePropertyChanged(() => this.ChtId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CharterNo.
        /// </summary>
        /// <value>
        /// The CharterNo.
        /// </value>
        public string CharterNo
        {
            get { return (Entity != null ? Entity.charterNo : null); }
            set
            {
                if (Entity != null)
                {
                    OnCharterNoChanging(ref value);
                    if (!object.Equals(Entity.charterNo, value))
                    {
                        Entity.charterNo = value;
                        AddConditionalIsDirty();
                        OnCharterNoChanged();
                    }
                    RaisePropertyChanged(() => this.CharterNo);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VoyId.
        /// </summary>
        /// <value>
        /// The VoyId.
        /// </value>
        public string VoyId
        {
            // Becomes VoyageId in the voyage view that ViewVoyageDetails opens.
            get { return (Entity != null ? Entity.voyId : null); }
            set
            {
                if (Entity != null)
                {
                    OnVoyIdChanging(ref value);
                    if (!object.Equals(Entity.voyId, value))
                    {
                        Entity.voyId = value;
                        AddConditionalIsDirty();
                        OnVoyIdChanged();
                    }
                    RaisePropertyChanged(() => this.VoyId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VoyNo.
        /// </summary>
        /// <value>
        /// The VoyNo.
        /// </value>
        public string VoyNo
        {
            get { return (Entity != null ? Entity.voyNo : null); }
            set
            {
                if (Entity != null)
                {
                    OnVoyNoChanging(ref value);
                    if (!object.Equals(Entity.voyNo, value))
                    {
                        Entity.voyNo = value;
                        AddConditionalIsDirty();
                        OnVoyNoChanged();
                    }
                    RaisePropertyChanged(() => this.VoyNo);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VerificationStatus.
        /// </summary>
        /// <value>
        /// The VerificationStatus.
        /// </value>
        public string VerificationStatus
        {
            get { return (Entity != null ? Entity.verificationStatus : null); }
            set
            {
                if (Entity != null)
                {
                    OnVerificationStatusChanging(ref value);
                    if (!object.Equals(Entity.verificationStatus, value))
                    {
                        Entity.verificationStatus = value;
                        AddConditionalIsDirty();
                        OnVerificationStatusChanged();
                    }
                    RaisePropertyChanged(() => this.VerificationStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VerificationStatusId.
        /// </summary>
        /// <value>
        /// The VerificationStatusId.
        /// </value>
        public string VerificationStatusId
        {
            // Compared with the key value of AwaitingSignOffFromFleetCell in OnInitialised.
            // Assigning it later through this setter does not recompute IsClarificationReceived,
            // because this setter never touches that flag.
            get { return (Entity != null ? Entity.verificationStatusId : null); }
            set
            {
                if (Entity != null)
                {
                    OnVerificationStatusIdChanging(ref value);
                    if (!object.Equals(Entity.verificationStatusId, value))
                    {
                        Entity.verificationStatusId = value;
                        AddConditionalIsDirty();
                        OnVerificationStatusIdChanged();
                    }
                    RaisePropertyChanged(() => this.VerificationStatusId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ClarificationReceivedDate.
        /// </summary>
        /// <value>
        /// The ClarificationReceivedDate.
        /// </value>
        public DateTime? ClarificationReceivedDate
        {
            get { return (Entity != null ? Entity.clarificationReceivedDate : null); }
            set
            {
                if (Entity != null)
                {
                    OnClarificationReceivedDateChanging(ref value);
                    if (!object.Equals(Entity.clarificationReceivedDate, value))
                    {
                        Entity.clarificationReceivedDate = value;
                        AddConditionalIsDirty();
                        OnClarificationReceivedDateChanged();
                    }
                    RaisePropertyChanged(() => this.ClarificationReceivedDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PlaId.
        /// </summary>
        /// <value>
        /// The PlaId.
        /// </value>
        public string PlaId
        {
            // Forwarded as PlaId in NavigateVoyageReportWithAutoOpen.
            get { return (Entity != null ? Entity.plaId : null); }
            set
            {
                if (Entity != null)
                {
                    OnPlaIdChanging(ref value);
                    if (!object.Equals(Entity.plaId, value))
                    {
                        Entity.plaId = value;
                        AddConditionalIsDirty();
                        OnPlaIdChanged();
                    }
                    RaisePropertyChanged(() => this.PlaId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsVesselLoadedFlag.
        /// </summary>
        /// <value>
        /// The IsVesselLoadedFlag.
        /// </value>
        public bool IsVesselLoadedFlag
        {
            // Reads false when there is no entity. No handler in this class reads it.
            get { return (Entity != null ? Entity.isVesselLoadedFlag : false); }
            set
            {
                if (Entity != null)
                {
                    OnIsVesselLoadedFlagChanging(ref value);
                    if (!object.Equals(Entity.isVesselLoadedFlag, value))
                    {
                        Entity.isVesselLoadedFlag = value;
                        AddConditionalIsDirty();
                        OnIsVesselLoadedFlagChanged();
                    }
                    RaisePropertyChanged(() => this.IsVesselLoadedFlag);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ClarificationRequestedBy.
        /// </summary>
        /// <value>
        /// The ClarificationRequestedBy.
        /// </value>
        public string ClarificationRequestedBy
        {
            get { return (Entity != null ? Entity.clarificationRequestedBy : null); }
            set
            {
                if (Entity != null)
                {
                    OnClarificationRequestedByChanging(ref value);
                    if (!object.Equals(Entity.clarificationRequestedBy, value))
                    {
                        Entity.clarificationRequestedBy = value;
                        AddConditionalIsDirty();
                        OnClarificationRequestedByChanged();
                    }
                    RaisePropertyChanged(() => this.ClarificationRequestedBy);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ClarificationRequestedRole.
        /// </summary>
        /// <value>
        /// The ClarificationRequestedRole.
        /// </value>
        public string ClarificationRequestedRole
        {
            get { return (Entity != null ? Entity.clarificationRequestedRole : null); }
            set
            {
                if (Entity != null)
                {
                    OnClarificationRequestedRoleChanging(ref value);
                    if (!object.Equals(Entity.clarificationRequestedRole, value))
                    {
                        Entity.clarificationRequestedRole = value;
                        AddConditionalIsDirty();
                        OnClarificationRequestedRoleChanged();
                    }
                    RaisePropertyChanged(() => this.ClarificationRequestedRole);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ClarificationRequestedDate.
        /// </summary>
        /// <value>
        /// The ClarificationRequestedDate.
        /// </value>
        public DateTime? ClarificationRequestedDate
        {
            get { return (Entity != null ? Entity.clarificationRequestedDate : null); }
            set
            {
                if (Entity != null)
                {
                    OnClarificationRequestedDateChanging(ref value);
                    if (!object.Equals(Entity.clarificationRequestedDate, value))
                    {
                        Entity.clarificationRequestedDate = value;
                        AddConditionalIsDirty();
                        OnClarificationRequestedDateChanged();
                    }
                    RaisePropertyChanged(() => this.ClarificationRequestedDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ClarificationRequestedRemarks.
        /// </summary>
        /// <value>
        /// The ClarificationRequestedRemarks.
        /// </value>
        public string ClarificationRequestedRemarks
        {
            get { return (Entity != null ? Entity.clarificationRequestedRemarks : null); }
            set
            {
                if (Entity != null)
                {
                    OnClarificationRequestedRemarksChanging(ref value);
                    if (!object.Equals(Entity.clarificationRequestedRemarks, value))
                    {
                        Entity.clarificationRequestedRemarks = value;
                        AddConditionalIsDirty();
                        OnClarificationRequestedRemarksChanged();
                    }
                    RaisePropertyChanged(() => this.ClarificationRequestedRemarks);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TotalBreakHours.
        /// </summary>
        /// <value>
        /// The TotalBreakHours.
        /// </value>
        public float TotalBreakHours
        {
            // The int literal 0 converts to 0f, so a missing entity reads as zero rather than
            // null, and this cannot be told apart from a stored zero.
            get { return (Entity != null ? Entity.totalBreakHours : 0); }
            set
            {
                if (Entity != null)
                {
                    OnTotalBreakHoursChanging(ref value);
                    // Boxed floats compare by exact value: 1.5f against 1.5f is unchanged, while
                    // 1.5f against 1.50001f is a change. Single.Equals also treats NaN as equal to
                    // NaN, so assigning NaN twice records only one change.
                    if (!object.Equals(Entity.totalBreakHours, value))
                    {
                        Entity.totalBreakHours = value;
                        AddConditionalIsDirty();
                        OnTotalBreakHoursChanged();
                    }
                    RaisePropertyChanged(() => this.TotalBreakHours);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TotalTimeSailed.
        /// </summary>
        /// <value>
        /// The TotalTimeSailed.
        /// </value>
        public float TotalTimeSailed
        {
            get { return (Entity != null ? Entity.totalTimeSailed : 0); }
            set
            {
                if (Entity != null)
                {
                    OnTotalTimeSailedChanging(ref value);
                    if (!object.Equals(Entity.totalTimeSailed, value))
                    {
                        Entity.totalTimeSailed = value;
                        AddConditionalIsDirty();
                        OnTotalTimeSailedChanged();
                    }
                    RaisePropertyChanged(() => this.TotalTimeSailed);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TotalDistance.
        /// </summary>
        /// <value>
        /// The TotalDistance.
        /// </value>
        public float TotalDistance
        {
            get { return (Entity != null ? Entity.totalDistance : 0); }
            set
            {
                if (Entity != null)
                {
                    OnTotalDistanceChanging(ref value);
                    if (!object.Equals(Entity.totalDistance, value))
                    {
                        Entity.totalDistance = value;
                        AddConditionalIsDirty();
                        OnTotalDistanceChanged();
                    }
                    RaisePropertyChanged(() => this.TotalDistance);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ChartererName.
        /// </summary>
        /// <value>
        /// The ChartererName.
        /// </value>
        public string ChartererName
        {
            get { return (Entity != null ? Entity.chartererName : null); }
            set
            {
                if (Entity != null)
                {
                    OnChartererNameChanging(ref value);
                    if (!object.Equals(Entity.chartererName, value))
                    {
                        Entity.chartererName = value;
                        AddConditionalIsDirty();
                        OnChartererNameChanged();
                    }
                    RaisePropertyChanged(() => this.ChartererName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ClarificationReceivedBy.
        /// </summary>
        /// <value>
        /// The ClarificationReceivedBy.
        /// </value>
        public string ClarificationReceivedBy
        {
            get { return (Entity != null ? Entity.clarificationReceivedBy : null); }
            set
            {
                if (Entity != null)
                {
                    OnClarificationReceivedByChanging(ref value);
                    if (!object.Equals(Entity.clarificationReceivedBy, value))
                    {
                        Entity.clarificationReceivedBy = value;
                        AddConditionalIsDirty();
                        OnClarificationReceivedByChanged();
                    }
                    RaisePropertyChanged(() => this.ClarificationReceivedBy);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ClarificationReceivedRole.
        /// </summary>
        /// <value>
        /// The ClarificationReceivedRole.
        /// </value>
        public string ClarificationReceivedRole
        {
            get { return (Entity != null ? Entity.clarificationReceivedRole : null); }
            set
            {
                if (Entity != null)
                {
                    OnClarificationReceivedRoleChanging(ref value);
                    if (!object.Equals(Entity.clarificationReceivedRole, value))
                    {
                        Entity.clarificationReceivedRole = value;
                        AddConditionalIsDirty();
                        OnClarificationReceivedRoleChanged();
                    }
                    RaisePropertyChanged(() => this.ClarificationReceivedRole);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ClarificationReceivedRemarks.
        /// </summary>
        /// <value>
        /// The ClarificationReceivedRemarks.
        /// </value>
        public string ClarificationReceivedRemarks
        {
            get { return (Entity != null ? Entity.clarificationReceivedRemarks : null); }
            set
            {
                if (Entity != null)
                {
                    OnClarificationReceivedRemarksChanging(ref value);
                    if (!object.Equals(Entity.clarificationReceivedRemarks, value))
                    {
                        Entity.clarificationReceivedRemarks = value;
                        AddConditionalIsDirty();
                        OnClarificationReceivedRemarksChanged();
                    }
                    RaisePropertyChanged(() => this.ClarificationReceivedRemarks);
                }
            }
        }

        /// <summary>
        /// Holds a value computed in OnInitialised, not one read from the entity, so changing the
        /// entity afterwards does not update it.
        /// </summary>
        public bool IsClarificationReceived
        {
            get
            {
                return _isClarificationReceived;
            }
            set
            {
                // MvvmLight's Set compares the old and new values with the default equality
                // comparer and raises PropertyChanged only when they differ. The entity-backed
                // setters above, by contrast, notify on every assignment.
                Set(() => IsClarificationReceived, ref _isClarificationReceived, value);
            }
        }

        /// <summary>
        /// Filled on the first read of ViewCharterDetailsCommand. Cleanup resets it to null, so a
        /// later read builds a new command.
        /// </summary>
        private RelayCommand _viewCharterDetailsCommand;
        /// <summary>
        /// Gets the ViewCharterDetailsCommand.
        /// </summary>
        /// <value>
        /// The ViewCharterDetailsCommand.
        /// </value>
        public RelayCommand ViewCharterDetailsCommand
        {
            get
            {
                // The null-coalescing assignment creates the command on first access and returns
                // the same instance afterwards, so every binding shares one object.
                return _viewCharterDetailsCommand
                    ?? (_viewCharterDetailsCommand = new RelayCommand(ViewCharterDetails));
            }
        }

        /// <summary>
        /// Wraps ViewVoyageDetails and has no CanExecute check, so it can always run, even with
        /// empty ids.
        /// </summary>
        private RelayCommand _viewVoyageDetailsCommand;
        /// <summary>
        /// Gets the ViewVoyageDetailsCommand.
        /// </summary>
        /// <value>
        /// The ViewVoyageDetailsCommand.
        /// </value>
        public RelayCommand ViewVoyageDetailsCommand
        {
            get
            {
                return _viewVoyageDetailsCommand
                    ?? (_viewVoyageDetailsCommand = new RelayCommand(ViewVoyageDetails));
            }
        }

        /// <summary>
        /// The handler does nothing, with no feedback, when VesId is blank, because this command
        /// has no CanExecute check to disable it.
        /// </summary>
        private RelayCommand _navigateDigitalVerificationTabCommand;
        /// <summary>
        /// Gets the NavigateDigitalVerificationTabCommand.
        /// </summary>
        /// <value>
        /// The NavigateDigitalVerificationTabCommand.
        /// </value>
        public RelayCommand NavigateDigitalVerificationTabCommand
        {
            get
            {
                return _navigateDigitalVerificationTabCommand
                    ?? (_navigateDigitalVerificationTabCommand = new RelayCommand(NavigateToDigitalVerificationTab));
            }
        }

        /// <summary>
        /// Wraps NavigateVoyageReportWithAutoOpen, which derives its date filter from FromDate and
        /// ToDate at the moment it executes.
        /// </summary>
        private RelayCommand _navigateVoyageReportingWithAutoOpenCommand;
        /// <summary>
        /// Gets the NavigateVoyageReportingWithAutoOpenCommand.
        /// </summary>
        /// <value>
        /// The NavigateVoyageReportingWithAutoOpenCommand.
        /// </value>
        public RelayCommand NavigateVoyageReportingWithAutoOpenCommand
        {
            get
            {
                return _navigateVoyageReportingWithAutoOpenCommand
                    ?? (_navigateVoyageReportingWithAutoOpenCommand = new RelayCommand(NavigateVoyageReportWithAutoOpen));
            }
        }

        /// <summary>
        /// This command and the reviewed-remark command below open the same dialog; the
        /// IsClarificationRemarkColumn flag set in each handler tells them apart.
        /// </summary>
        private RelayCommand _navigateClarificationRemarkCommand;
        /// <summary>
        /// Gets the NavigateClarificationRemarkCommand.
        /// </summary>
        /// <value>
        /// The NavigateClarificationRemarkCommand.
        /// </value>
        public RelayCommand NavigateClarificationRemarkCommand
        {
            get
            {
                return _navigateClarificationRemarkCommand
                    ?? (_navigateClarificationRemarkCommand = new RelayCommand(NavigateClarificationRemark));
            }
        }

        private RelayCommand _navigateReviewedRemarkCommand;
        /// <summary>
        /// Gets the NavigateReviewedRemarkCommand.
        /// </summary>
        /// <value>
        /// The NavigateReviewedRemarkCommand.
        /// </value>
        public RelayCommand NavigateReviewedRemarkCommand
        {
            get
            {
                return _navigateReviewedRemarkCommand
                    ?? (_navigateReviewedRemarkCommand= new RelayCommand(NavigateReviewedRemark));
            }
        }

        /// <summary>
        /// Unlike the two remark commands above, this one goes to a separate sign-off clarification
        /// dialog.
        /// </summary>
        private RelayCommand _navigateSignOffClarificationRemarkCommand;
        /// <summary>
        /// Gets the NavigateSignOffClarificationRemarkCommand.
        /// </summary>
        /// <value>
        /// The NavigateSignOffClarificationRemarkCommand.
        /// </value>
        public RelayCommand NavigateSignOffClarificationRemarkCommand
        {
            get
            {
                return _navigateSignOffClarificationRemarkCommand
                    ?? (_navigateSignOffClarificationRemarkCommand = new RelayCommand(NavigateSignOffClarificationRemark));
            }
        }

        /// <summary>
        /// Each execution rebuilds its parameter dictionary from the from-port fields.
        /// </summary>
        private RelayCommand _openFromPortServicesCommand;
        /// <summary>
        /// Gets the OpenFromPortServicesCommand.
        /// </summary>
        /// <value>
        /// The OpenFromPortServicesCommand.
        /// </value>
        public RelayCommand OpenFromPortServicesCommand
        {
            get
            {
                return _openFromPortServicesCommand
                    ?? (_openFromPortServicesCommand = new RelayCommand(OpenFromPortServices));
            }
        }

        /// <summary>
        /// The to-port twin of OpenFromPortServicesCommand; only the port id and the alert flag
        /// differ.
        /// </summary>
        private RelayCommand _openToPortServicesCommand;
        /// <summary>
        /// Gets the OpenToPortServicesCommand.
        /// </summary>
        /// <value>
        /// The OpenToPortServicesCommand.
        /// </value>
        public RelayCommand OpenToPortServicesCommand
        {
            get
            {
                return _openToPortServicesCommand
                    ?? (_openToPortServicesCommand = new RelayCommand(OpenToPortServices));
            }
        }

        private RelayCommand _awaitingActivitySignOffCommand;
        /// <summary>
        /// Gets the AwaitingActivitySignOffCommand.
        /// </summary>
        /// <value>
        /// The AwaitingActivitySignOffCommand.
        /// </value>
        public RelayCommand AwaitingActivitySignOffCommand
        {
            get
            {
                // The only command here with a CanExecute predicate.
                // CanNavigateToAwaitingActivitySignOff runs each time the command's executability
                // is queried, which repeats the security lookup every time.
                return _awaitingActivitySignOffCommand
                    ?? (_awaitingActivitySignOffCommand = new RelayCommand(NavigateToAwaitingActivitySignOff, CanNavigateToAwaitingActivitySignOff));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationAwtSignOffResponseViewModel"/> class.
        /// </summary>
        /// <param name="context">Navigation Context</param>
        /// <param name="isStartMarkingDirty">Start marking the viewmodel dirty 
        /// after being loaded the first time, if false then the viewmodel data 
        /// will not be marked dirty until some change to viewmodel properties 
        /// @method AddConditionalIsDirty is made</param>
        public VerificationAwtSignOffResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VerificationAwtSignOffResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs first, so anything it sets on the entity is already in place when
            // OnInitialised reads VerificationStatusId.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Called once, from the constructor, after OnCreated.
        /// </summary>
        private void OnInitialised()
        {
           // Uses plain string equality with the enum's key value, so any other value in
           // VerificationStatusId gives false. It is evaluated only once, against the entity held
           // at construction time.
           IsClarificationReceived = 
                VerificationStatusId == EnumsHelper.GetKeyValue(DigitalNoonActivityVerificationStatus.AwaitingSignOffFromFleetCell);
        }

        /// <summary>
        /// Views the charter details.
        /// </summary>
        private void ViewCharterDetails()
        {
            // Passes the base ID together with VesId and ChtId. Nothing is validated first, so
            // null or empty ids go straight to the navigation service.
            VMService.ModuleNavigationService.VoyageReporting.OpenAddEditCharterCruiseView(NavigationContext, VesId, ChtId, ID, false);
        }

        /// <summary>
        /// Views the Voyage details.
        /// </summary>
        private void ViewVoyageDetails()
        {
            // ParentId ties the opened voyage view to this view model's ID, and CanEditView is
            // explicitly false.
            var param = new VoyageListParameter
            {
                VoyageId = VoyId,
                VesselId = VesId,
                ParentId = ID,
                CanEditView = false
            };
            VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditVoyageCruise(NavigationContext, param);
        }

        /// <summary>
        /// Navigates to digital verification tab.
        /// </summary>
        private void NavigateToDigitalVerificationTab()
        {
            // A null, empty or whitespace VesId ends the handler with no navigation and no
            // feedback.
            if (!string.IsNullOrWhiteSpace(VesId))
            {
                // Only Id is filled in this preview; Name stays at its default here, unlike in the
                // auto-open navigation.
                var vessel = new VesselPreview { Id = VesId };
                var param = new VoyageListParameter
                {
                    VesselId = VesId,
                    VesselDetail = vessel,
                    IsDigitalVerificationSelected = true
                };
                // NavigateStart takes no NavigationContext, unlike the dialog navigations further
                // down.
                VMService.ModuleNavigationService.VoyageReporting.NavigateStart(param);
            }
        }

        /// <summary>
        /// Navigates to the voyage reporting with auto open method.
        /// </summary>
        private void NavigateVoyageReportWithAutoOpen()
        {
            // FilterStartDate is FromDate's calendar day minus one month. FilterEndDate is
            // ToDate's day plus one month; if ToDate is null it is FromDate's day plus one month;
            // it is null when both are missing. .Date first cuts times to midnight. Example:
            // FromDate on the 15th at 10:30 and ToDate on the 20th of the same month give a window
            // from midnight on the 15th of the previous month to midnight on the 20th of the next.
            // AddMonths clamps the day, so the 31st minus one month can land on the last day of a
            // shorter month.
            var param = new VoyageListParameter
            {
                FilterStartDate = FromDate != null ? FromDate.Value.Date.AddMonths(-1) : null,
                FilterEndDate = ToDate != null ? ToDate.Value.Date.AddMonths(1) : FromDate != null ? FromDate.Value.Date.AddMonths(1) : null,
                VesselDetail = new VesselPreview
                {
                    Id = VesId,
                    Name = VesselName
                },
                VesselId = VesId,
                PosId = PosId,
                PlaId = PlaId,
                IsAutoViewOpen = true
            };
            // Uses the same entry point as the digital-verification tab, but sets IsAutoViewOpen
            // instead of IsDigitalVerificationSelected.
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(param);
        }

        /// <summary>
        /// Navigates clarification remark method.
        /// </summary>
        private void NavigateClarificationRemark()
        {
            // Without an entity nothing opens; the guard keeps a null entity out of the dialog
            // parameter.
            if (Entity != null)
            {
                // Passes the wrapped entity itself rather than individual fields, with
                // IsClarificationRemarkColumn set to true. NavigateReviewedRemark opens the same
                // dialog with the flag set to false.
                var param = new VoyageListParameter
                {
                    VerificationAwtSignOffResponseEntity = Entity,
                    IsClarificationRemarkColumn = true
                };
                VMService.ModuleNavigationService.VoyageReporting
                    .NavigateToClarificationDetailsRemarkDialogView(NavigationContext, param);
            }
        }

        /// <summary>
        /// Navigates Reviewed remark method.
        /// </summary>
        private void NavigateReviewedRemark()
        {
            if (Entity != null)
            {
                // Identical to NavigateClarificationRemark except for the false flag, which is the
                // only thing the dialog has to tell the two apart.
                var param = new VoyageListParameter
                {
                    VerificationAwtSignOffResponseEntity = Entity,
                    IsClarificationRemarkColumn = false
                };
                VMService.ModuleNavigationService.VoyageReporting
                    .NavigateToClarificationDetailsRemarkDialogView(NavigationContext, param);
            }
        }

        /// <summary>
        /// Navigates Sign off Clarification remark method.
        /// </summary>
        private void NavigateSignOffClarificationRemark()
        {
            if (Entity != null)
            {
                // Leaves IsClarificationRemarkColumn at its default, because this call goes to the
                // separate sign-off dialog navigation.
                var param = new VoyageListParameter
                {
                    VerificationAwtSignOffResponseEntity = Entity,
                };
                VMService.ModuleNavigationService.VoyageReporting
                    .NavigateToSignOffClarificationDetailsRemarkDialogView(NavigationContext, param);
            }
        }

        /// <summary>
        /// Open from port services
        /// </summary>
        private void OpenFromPortServices()
        {
            // The dictionary is built again on each execution, so the dialog sees the property
            // values current at the time of the click.
            this.VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(this.NavigationContext, GetFromPortServicesDialog());
        }

        /// <summary>
        /// Gets dictionary value for FromPortServicesDialog
        /// </summary>
        /// <returns>Dictionary of dialog parameters</returns>
        private Dictionary<string, object> GetFromPortServicesDialog()
        {
            // The dialog looks values up by these string keys, so renaming a key here breaks that
            // lookup. ID and IsVesselView come from the base class.
            var dictionaryObject = new Dictionary<string, object> {
                { "ParentId", ID },
                { "PortId", FromPortId },
                { "VesselId", VesId },
                { "HasAlertTab", FromPortAlert },
                { "IsVesselView", IsVesselView },
                { "PosIdList", new List<string> { PosId } }
            };

            // A new dictionary is returned on each call, and nothing in this class keeps a
            // reference to it.
            return dictionaryObject;
        }

        /// <summary>
        /// Open to port services
        /// </summary>
        private void OpenToPortServices()
        {
            this.VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(this.NavigationContext, GetToPortServicesDialog());
        }

        /// <summary>
        /// Gets dictionary value for ToPortServicesDialog
        /// </summary>
        /// <returns>Dictionary of dialog parameters</returns>
        private Dictionary<string, object> GetToPortServicesDialog()
        {
            // Mirrors GetFromPortServicesDialog except for ToPortId and ToPortAlert. Keep the two
            // key sets identical so both dialogs receive parameters of the same shape.
            var dictionaryObject = new Dictionary<string, object> {
                { "ParentId", ID },
                { "PortId", ToPortId },
                { "VesselId", VesId },
                { "HasAlertTab", ToPortAlert },
                { "IsVesselView", IsVesselView },
                { "PosIdList", new List<string> { PosId } }
            };

            return dictionaryObject;
        }

        /// <summary>
        /// Determine if can open the Awaiting activity sign off
        /// </summary>
        /// <returns>True/False</returns>
        private bool CanNavigateToAwaitingActivitySignOff()
        {
            // Looks up the permission for the VoyageReporting module under a fixed key identifier
            // and reads its Permission flag directly.
            var isAuthForCurrentUser = VMService.ModuleService.GetSecurityKey("VoyageReporting", "53087729-9F95-4303-96F0-176F20397585").Permission;
            // Both conditions must hold: a permitted user in a vessel view still gets false, and
            // so does an unpermitted user in any view.
            return isAuthForCurrentUser && !IsVesselView;
        }

        /// <summary>
        /// Navigate to the Awaiting Activity SignOff
        /// </summary>
        private void NavigateToAwaitingActivitySignOff()
        {
            // Identifier carries VesId and UserMenuItemType marks the item as DigitalNoon; no
            // other fields of the parameter are set.
            var param = new VoyageListParameter()
            {
                SelectedVessel = new UserMenuItem { Identifier = VesId, UserMenuItemType = UserMenuItemType.DigitalNoon }
            };
            // Reached only when CanExecute has allowed the command, but VesId is not checked for
            // blank here.
            this.VMService.ModuleNavigationService.VoyageReporting.NavigateToAwaitingActivitySignOffStartView(this.NavigationContext, param);
        }

        /// <summary>
        /// Cleans this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing each cached command lets a later getter call build a fresh one instead of
            // returning a command created before cleanup.
            _viewCharterDetailsCommand  = null;
            _viewVoyageDetailsCommand = null;
            _navigateDigitalVerificationTabCommand = null;
            _navigateVoyageReportingWithAutoOpenCommand = null;
            _navigateClarificationRemarkCommand = null;
            _navigateReviewedRemarkCommand = null;
            _navigateSignOffClarificationRemarkCommand = null;
            _openFromPortServicesCommand = null;
            _openToPortServicesCommand = null;
            _awaitingActivitySignOffCommand = null;
            // The base Cleanup runs last, after this class has released its own command
            // references.
            base.Cleanup();
        }
        /// <summary>
        /// Partial hooks called by the setters above; any hook declared without a body makes its
        /// calls do nothing. Changing hooks take the incoming value by ref so they can coerce it,
        /// and Changed hooks take no arguments and run only after a real change.
        /// </summary>
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        partial void OnActivityNameChanging(ref string value);
        partial void OnActivityNameChanged();
        partial void OnFromStatusChanging(ref string value);
        partial void OnFromStatusChanged();
        partial void OnToStatusChanging(ref string value);
        partial void OnToStatusChanged();
        partial void OnFromDateChanging(ref DateTime? value);
        partial void OnFromDateChanged();
        partial void OnToDateChanging(ref DateTime? value);
        partial void OnToDateChanged();
        partial void OnFromPortChanging(ref string value);
        partial void OnFromPortChanged();
        partial void OnFromPortIdChanging(ref string value);
        partial void OnFromPortIdChanged();
        partial void OnToPortChanging(ref string value);
        partial void OnToPortChanged();
        partial void OnToPortIdChanging(ref string value);
        partial void OnToPortIdChanged();
        partial void OnFromPortAlertChanging(ref bool value);
        partial void OnFromPortAlertChanged();
        partial void OnToPortAlertChanging(ref bool value);
        partial void OnToPortAlertChanged();
        partial void OnChtIdChanging(ref string value);
        partial void OnChtIdChanged();
        partial void OnCharterNoChanging(ref string value);
        partial void OnCharterNoChanged();
        partial void OnVoyIdChanging(ref string value);
        partial void OnVoyIdChanged();
        partial void OnVoyNoChanging(ref string value);
        partial void OnVoyNoChanged();
        partial void OnVerificationStatusChanging(ref string value);
        partial void OnVerificationStatusChanged();
        partial void OnVerificationStatusIdChanging(ref string value);
        partial void OnVerificationStatusIdChanged();
        partial void OnClarificationReceivedDateChanging(ref DateTime? value);
        partial void OnClarificationReceivedDateChanged();
        partial void OnPlaIdChanging(ref string value);
        partial void OnPlaIdChanged();
        partial void OnIsVesselLoadedFlagChanging(ref bool value);
        partial void OnIsVesselLoadedFlagChanged();
        partial void OnClarificationRequestedByChanging(ref string value);
        partial void OnClarificationRequestedByChanged();
        partial void OnClarificationRequestedRoleChanging(ref string value);
        partial void OnClarificationRequestedRoleChanged();
        partial void OnClarificationRequestedDateChanging(ref DateTime? value);
        partial void OnClarificationRequestedDateChanged();
        partial void OnClarificationRequestedRemarksChanging(ref string value);
        partial void OnClarificationRequestedRemarksChanged();
        partial void OnTotalBreakHoursChanging(ref float value);
        partial void OnTotalBreakHoursChanged();
        partial void OnTotalTimeSailedChanging(ref float value);
        partial void OnTotalTimeSailedChanged();
        partial void OnTotalDistanceChanging(ref float value);
        partial void OnTotalDistanceChanged();
        partial void OnChartererNameChanging(ref string value);
        partial void OnChartererNameChanged();
        partial void OnClarificationReceivedByChanging(ref string value);
        partial void OnClarificationReceivedByChanged();
        partial void OnClarificationReceivedRoleChanging(ref string value);
        partial void OnClarificationReceivedRoleChanged();
        partial void OnClarificationReceivedRemarksChanging(ref string value);
        partial void OnClarificationReceivedRemarksChanged();
    }
}
