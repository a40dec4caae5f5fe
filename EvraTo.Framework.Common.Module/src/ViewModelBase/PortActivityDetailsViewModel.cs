/*
 * Exposes a PortActivityDetails entity, held by BaseEntityWrapper, as bindable properties: event
 * dates, durations, fuel quantities and charter identifiers. Every entity-backed setter follows
 * one pattern. If Entity is null it does nothing. It writes the new value and calls
 * AddConditionalIsDirty only when the value differs. It raises PropertyChanged whenever Entity
 * exists. Each constructor runs OnInitialised after the base has stored the entity. OnInitialised
 * derives a slash-joined OfficeVoyage string and four date header labels from the entity's current
 * values. None of the setters recompute these derived strings, so they reflect the state at
 * construction unless assigned again.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortActivityDetailsViewModel : BaseEntityWrapper<PortActivityDetails>
    {
        /// <summary>
        /// Backing fields for display-only strings that OnInitialised fills. They are not copied to
        /// the entity, and changing them never marks the wrapper dirty.
        /// </summary>
        private string _officeVoyage;
        private string _eospDateHeader;
        private string _faopDateHeader;
        private string _berthDateHeader;
        private string _unBerthDateHeader;

        /// <summary>
        /// A null Entity makes the setter a silent no-op with no notification. An equal value skips
        /// the dirty mark but still notifies bindings.
        /// </summary>
        public DateTime? EOSP
        {
            get { return Entity?.EOSP; }
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals compares boxed nullables, so null over null counts
                    // as equal and leaves the dirty state alone. Two identical DateTime values
                    // also count as equal.
                    if (!Equals(Entity.EOSP, value))
                    {
                        Entity.EOSP = value;
                        AddConditionalIsDirty();
                    }

                    // This runs even when the value did not change, so bindings are refreshed on
                    // every assignment while an entity is present.
                    RaisePropertyChanged(() => EOSP);
                }
            }
        }

        /// <summary>
        /// Gets whether the end of sea passage date is an actual or an estimated one.
        /// </summary>
        public PositionListDateStatus? EospStatus
        {
            // Read-only pass-through that yields null when there is no entity. GetDateHeader
            // treats null like Estimate and picks the estimated label.
            get { return Entity?.EospStatus; }
        }

        /// <summary>
        /// Gets whether the first arrival at the port date is an actual or an estimated one.
        /// </summary>
        public PositionListDateStatus? FaopStatus
        {
            get { return Entity?.FaopStatus; }
        }

        /// <summary>
        /// Gets whether the berthing date is an actual or an estimated one.
        /// </summary>
        public PositionListDateStatus? BerthStatus
        {
            get { return Entity?.BerthStatus; }
        }

        /// <summary>
        /// Gets whether the unberthing date is an actual or an estimated one.
        /// </summary>
        public PositionListDateStatus? UnBerthStatus
        {
            get { return Entity?.UnBerthStatus; }
        }

        /// <summary>
        /// Same write-through pattern as EOSP. Changing it does not refresh BerthDateHeader, which
        /// depends only on BerthStatus.
        /// </summary>
        public DateTime? Berthed
        {
            get { return Entity?.Berthed; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Berthed, value))
                    {
                        Entity.Berthed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Berthed);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern as EOSP. UnBerthDateHeader is derived from UnBerthStatus, not
        /// from this value.
        /// </summary>
        public DateTime? UnBerthed
        {
            get { return Entity?.UnBerthed; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnBerthed, value))
                    {
                        Entity.UnBerthed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnBerthed);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern as EOSP. FaopDateHeader is not recomputed when this changes.
        /// </summary>
        public DateTime? Faop
        {
            get { return Entity?.Faop; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Faop, value))
                    {
                        Entity.Faop = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Faop);
                }
            }
        }

        /// <summary>
        /// Duration stored as-is on the entity. The view model does not compute it from the event
        /// dates, so edits to Berthed or UnBerthed leave it unchanged.
        /// </summary>
        public TimeSpan? CargoOperationTime
        {
            get { return Entity?.CargoOperationTime; }
            set
            {
                if (Entity != null)
                {
                    // Boxed TimeSpan values compare by ticks, so re-entering the same duration
                    // does not set the dirty flag.
                    if (!Equals(Entity.CargoOperationTime, value))
                    {
                        Entity.CargoOperationTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CargoOperationTime);
                }
            }
        }

        /// <summary>
        /// Independent duration with the same write-through pattern. Nothing here ties it to
        /// Berthed or UnBerthed.
        /// </summary>
        public TimeSpan? BerthTime
        {
            get { return Entity?.BerthTime; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BerthTime, value))
                    {
                        Entity.BerthTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BerthTime);
                }
            }
        }

        /// <summary>
        /// Independent duration with the same write-through pattern as CargoOperationTime.
        /// </summary>
        public TimeSpan? PortTime
        {
            get { return Entity?.PortTime; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortTime, value))
                    {
                        Entity.PortTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortTime);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern as the other durations. No value derived from it is kept in
        /// sync.
        /// </summary>
        public TimeSpan? OutofserviceTime
        {
            get { return Entity?.OutofserviceTime; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OutofserviceTime, value))
                    {
                        Entity.OutofserviceTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OutofserviceTime);
                }
            }
        }

        /// <summary>
        /// Stored directly and not summed from the other durations. Each of the five TimeSpan
        /// properties is independent.
        /// </summary>
        public TimeSpan? TotalTime
        {
            get { return Entity?.TotalTime; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalTime, value))
                    {
                        Entity.TotalTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalTime);
                }
            }
        }
        /// <summary>
        /// Fuel quantity as a nullable float. The on-berth, in-transit and total values for each
        /// fuel are separate entity fields, and none is derived from the others here.
        /// </summary>
        public float? FoTotalOnBerth
        {
            get { return Entity?.FoTotalOnBerth; }
            set
            {
                if (Entity != null)
                {
                    // Boxed floats compare with Single.Equals, so 0 over -0 and NaN over NaN both
                    // count as unchanged and skip the dirty mark.
                    if (!Equals(Entity.FoTotalOnBerth, value))
                    {
                        Entity.FoTotalOnBerth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FoTotalOnBerth);
                }
            }
        }
        /// <summary>
        /// Same write-through pattern as FoTotalOnBerth.
        /// </summary>
        public float? LsFoTotalOnBerth
        {
            get { return Entity?.LsFoTotalOnBerth; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LsFoTotalOnBerth, value))
                    {
                        Entity.LsFoTotalOnBerth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LsFoTotalOnBerth);
                }
            }
        }
        /// <summary>
        /// Same write-through pattern as FoTotalOnBerth.
        /// </summary>
        public float? GoTotalOnBerth
        {
            get { return Entity?.GoTotalOnBerth; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GoTotalOnBerth, value))
                    {
                        Entity.GoTotalOnBerth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GoTotalOnBerth);
                }
            }
        }
        /// <summary>
        /// Same write-through pattern as FoTotalOnBerth.
        /// </summary>
        public float? DoTotalOnBerth
        {
            get { return Entity?.DoTotalOnBerth; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DoTotalOnBerth, value))
                    {
                        Entity.DoTotalOnBerth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DoTotalOnBerth);
                }
            }
        }
        /// <summary>
        /// Same write-through pattern as FoTotalOnBerth.
        /// </summary>
        public float? LngTotalOnBerth
        {
            get { return Entity?.LngTotalOnBerth; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LngTotalOnBerth, value))
                    {
                        Entity.LngTotalOnBerth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LngTotalOnBerth);
                }
            }
        }
        /// <summary>
        /// In-transit counterpart stored separately. Changing it does not update FoTotal.
        /// </summary>
        public float? FoTotalInTransit
        {
            get { return Entity?.FoTotalInTransit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FoTotalInTransit, value))
                    {
                        Entity.FoTotalInTransit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FoTotalInTransit);
                }
            }
        }
        /// <summary>
        /// Same write-through pattern. It is independent of LsFoTotal and LsFoTotalOnBerth.
        /// </summary>
        public float? LsFoTotalInTransit
        {
            get { return Entity?.LsFoTotalInTransit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LsFoTotalInTransit, value))
                    {
                        Entity.LsFoTotalInTransit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LsFoTotalInTransit);
                }
            }
        }
        /// <summary>
        /// Same write-through pattern. It is independent of GoTotal and GoTotalOnBerth.
        /// </summary>
        public float? GoTotalInTransit
        {
            get { return Entity?.GoTotalInTransit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GoTotalInTransit, value))
                    {
                        Entity.GoTotalInTransit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GoTotalInTransit);
                }
            }
        }
        /// <summary>
        /// Same write-through pattern. It is independent of DoTotal and DoTotalOnBerth.
        /// </summary>
        public float? DoTotalInTransit
        {
            get { return Entity?.DoTotalInTransit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DoTotalInTransit, value))
                    {
                        Entity.DoTotalInTransit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DoTotalInTransit);
                }
            }
        }
        /// <summary>
        /// Same write-through pattern. It is independent of LngTotal and LngTotalOnBerth.
        /// </summary>
        public float? LngTotalInTransit
        {
            get { return Entity?.LngTotalInTransit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LngTotalInTransit, value))
                    {
                        Entity.LngTotalInTransit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LngTotalInTransit);
                }
            }
        }
        /// <summary>
        /// Stored total. Setting FoTotalOnBerth to 3 and FoTotalInTransit to 4 leaves this at
        /// whatever value it already had.
        /// </summary>
        public float? FoTotal
        {
            get { return Entity?.FoTotal; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FoTotal, value))
                    {
                        Entity.FoTotal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FoTotal);
                }
            }
        }
        /// <summary>
        /// Stored total with the same write-through pattern and no derivation.
        /// </summary>
        public float? LsFoTotal
        {
            get { return Entity?.LsFoTotal; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LsFoTotal, value))
                    {
                        Entity.LsFoTotal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LsFoTotal);
                }
            }
        }
        /// <summary>
        /// Stored total with the same write-through pattern and no derivation.
        /// </summary>
        public float? GoTotal
        {
            get { return Entity?.GoTotal; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GoTotal, value))
                    {
                        Entity.GoTotal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GoTotal);
                }
            }
        }
        /// <summary>
        /// Stored total with the same write-through pattern and no derivation.
        /// </summary>
        public float? DoTotal
        {
            get { return Entity?.DoTotal; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DoTotal, value))
                    {
                        Entity.DoTotal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DoTotal);
                }
            }
        }
        /// <summary>
        /// Stored total, kept separately from LngCargoTotal.
        /// </summary>
        public float? LngTotal
        {
            get { return Entity?.LngTotal; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LngTotal, value))
                    {
                        Entity.LngTotal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LngTotal);
                }
            }
        }
        /// <summary>
        /// Date written straight to the entity. No header or derived string depends on it.
        /// </summary>
        public DateTime? LastReportedEvent
        {
            get { return Entity?.LastReportedEvent; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastReportedEvent, value))
                    {
                        Entity.LastReportedEvent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastReportedEvent);
                }
            }
        }
        /// <summary>
        /// Kept apart from the LngTotal group. The two sets of LNG figures are never reconciled in
        /// this class.
        /// </summary>
        public float? LngCargoTotal
        {
            get { return Entity?.LngCargoTotal; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LngCargoTotal, value))
                    {
                        Entity.LngCargoTotal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LngCargoTotal);
                }
            }
        }
        /// <summary>
        /// Same write-through pattern as LngCargoTotal.
        /// </summary>
        public float? LngCargoTotalOnBerth
        {
            get { return Entity?.LngCargoTotalOnBerth; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LngCargoTotalOnBerth, value))
                    {
                        Entity.LngCargoTotalOnBerth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LngCargoTotalOnBerth);
                }
            }
        }
        /// <summary>
        /// Same write-through pattern as LngCargoTotal.
        /// </summary>
        public float? LngCargoTotalInTransit
        {
            get { return Entity?.LngCargoTotalInTransit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LngCargoTotalInTransit, value))
                    {
                        Entity.LngCargoTotalInTransit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LngCargoTotalInTransit);
                }
            }
        }

        /// <summary>
        /// Must run after Entity is set, because every value read here goes through Entity. With a
        /// null entity, OfficeVoyage and the status-based headers still get values: OfficeVoyage
        /// becomes null and the headers fall back to the estimate labels.
        /// </summary>
        private void OnInitialised()
        {
            // The company code is used without a blank check, so null or whitespace is kept as the
            // first segment. Each later assignment raises its own PropertyChanged, up to five in a
            // row.
            OfficeVoyage = ChtCompanyCode;
            if (!string.IsNullOrWhiteSpace(ChtVessel))
            {
                // Only non-blank parts are appended. Company "A", vessel "V1", blank type, number
                // "7" and null voyage give "A/V1/7". A null company with vessel "V1" gives "/V1",
                // because concatenation treats null as empty.
                OfficeVoyage = OfficeVoyage + "/" + ChtVessel;
            }
            if (!string.IsNullOrWhiteSpace(ChtType))
            {
                OfficeVoyage = OfficeVoyage + "/" + ChtType;
            }
            if (!string.IsNullOrWhiteSpace(ChtNum))
            {
                OfficeVoyage = OfficeVoyage + "/" + ChtNum;
            }
            if (!string.IsNullOrWhiteSpace(ChtVoyage))
            {
                OfficeVoyage = OfficeVoyage + "/" + ChtVoyage;
            }

            #region set port event date header

            // Headers are computed once from the current statuses. Later status changes on the
            // entity do not reach these properties.
            EospDateHeader = GetDateHeader(EospStatus, PortEventType.EOSP);
            FaopDateHeader = GetDateHeader(FaopStatus, PortEventType.FAOP);
            BerthDateHeader = GetDateHeader(BerthStatus, PortEventType.Berthed);
            UnBerthDateHeader = GetDateHeader(UnBerthStatus, PortEventType.UnBerthed);
            #endregion
        }

        /// <summary>
        /// Picks a fixed label per event type: one for an Actual date, and another for Estimate,
        /// null or any other status. For example, (Actual, EOSP) gives "E.O.S.P." and (null,
        /// Berthed) gives "ETB".
        /// </summary>
        private string GetDateHeader(PositionListDateStatus? dateStatus, PortEventType eventType)
        {
            switch (eventType)
            {
                case PortEventType.Berthed:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.Actual:
                            return "BTHD";
                        case PositionListDateStatus.Estimate:
                            return "ETB";

                    }
                    // Null or any status other than Actual and Estimate ends here and gets the
                    // same label as Estimate.
                    return "ETB";
                case PortEventType.EOSP:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.Actual:
                            return "E.O.S.P.";
                        case PositionListDateStatus.Estimate:
                            return "ETA";
                    }
                    return "ETA";
                case PortEventType.FAOP:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.Actual:
                            return "F.A.O.P.";
                        case PositionListDateStatus.Estimate:
                            return "ETS";
                    }
                    return "ETS";
                case PortEventType.UnBerthed:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.Actual:
                            return "UNBTHD";
                        case PositionListDateStatus.Estimate:
                            return "ETD BRTH";
                    }
                    return "ETD BRTH";

            }
            // Reached only for an event type outside the four handled above. The caller then
            // stores a null header.
            return null;
        }

        /// <summary>
        /// View-model-only value: it is not written to the entity and does not set the dirty flag.
        /// It notifies on every assignment, even when the value is the same.
        /// </summary>
        public string OfficeVoyage
        {
            get { return _officeVoyage; }
            set
            {
                _officeVoyage = value;
                RaisePropertyChanged(() => OfficeVoyage);
            }
        }

        /// <summary>
        /// Plain notifying property, filled by OnInitialised. It is not persisted and does not
        /// affect dirty state.
        /// </summary>
        public string FaopDateHeader
        {
            get { return _faopDateHeader; }
            set
            {
                _faopDateHeader = value;
                RaisePropertyChanged(() => FaopDateHeader);
            }
        }

        /// <summary>
        /// Plain notifying property, filled by OnInitialised.
        /// </summary>
        public string BerthDateHeader
        {
            get { return _berthDateHeader; }
            set
            {
                _berthDateHeader = value;
                RaisePropertyChanged(() => BerthDateHeader);
            }
        }

        /// <summary>
        /// Plain notifying property, filled by OnInitialised.
        /// </summary>
        public string UnBerthDateHeader
        {
            get { return _unBerthDateHeader; }
            set
            {
                _unBerthDateHeader = value;
                RaisePropertyChanged(() => UnBerthDateHeader);
            }
        }

        /// <summary>
        /// Same write-through and dirty rules as the date properties, with an explicit null check
        /// in place of the null-conditional. Editing it does not rebuild OfficeVoyage.
        /// </summary>
        public string ChtCompanyCode
        {
            get { return Entity != null ? Entity.ChtCompanyCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChtCompanyCode, value))
                    {
                        Entity.ChtCompanyCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChtCompanyCode);
                }
            }
        }

        /// <summary>
        /// Charter number segment of OfficeVoyage. Same write-through pattern, and no rebuild of
        /// OfficeVoyage on change.
        /// </summary>
        public string ChtNum
        {
            get { return Entity != null ? Entity.ChtNum : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChtNum, value))
                    {
                        Entity.ChtNum = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChtNum);
                }
            }
        }

        /// <summary>
        /// Charter type segment of OfficeVoyage. Same write-through pattern.
        /// </summary>
        public string ChtType
        {
            get { return Entity != null ? Entity.ChtType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChtType, value))
                    {
                        Entity.ChtType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChtType);
                }
            }
        }

        /// <summary>
        /// Vessel segment of OfficeVoyage. Same write-through pattern.
        /// </summary>
        public string ChtVessel
        {
            get { return Entity != null ? Entity.ChtVessel : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChtVessel, value))
                    {
                        Entity.ChtVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChtVessel);
                }
            }
        }

        /// <summary>
        /// Last segment of OfficeVoyage. Same write-through pattern.
        /// </summary>
        public string ChtVoyage
        {
            get { return Entity != null ? Entity.ChtVoyage : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChtVoyage, value))
                    {
                        Entity.ChtVoyage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChtVoyage);
                }
            }
        }
        /// <summary>
        /// Plain notifying property, filled by OnInitialised from EospStatus.
        /// </summary>
        public string EospDateHeader
        {
            get { return _eospDateHeader; }
            set
            {
                _eospDateHeader = value;
                RaisePropertyChanged(() => EospDateHeader);
            }
        }

        /// <summary>
        /// The base constructor runs first and receives isNew. OnInitialised then reads the wrapped
        /// entity to build the derived strings.
        /// </summary>
        public PortActivityDetailsViewModel(PortActivityDetails entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }

        /// <summary>
        /// Lets the base class choose its own default for the new or existing state. Initialisation
        /// then runs the same way as in the other constructors.
        /// </summary>
        public PortActivityDetailsViewModel(PortActivityDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// A new, empty port call activity.
        /// </summary>
        public PortActivityDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new PortActivityDetails(), context, true)
        {
            // Wraps a freshly created entity and flags it as new. The derived strings come from
            // whatever values that empty entity holds.
            OnInitialised();
        }
    }
}
