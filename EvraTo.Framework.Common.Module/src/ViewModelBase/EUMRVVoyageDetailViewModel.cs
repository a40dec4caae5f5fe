/*
 * Wraps one EUMRV voyage-detail entity for WPF binding. Each entity-backed property reads and
 * writes the matching entity field, calls AddConditionalIsDirty on a real change and raises change
 * notices through MVVM Light's RaisePropertyChanged. Both constructors hand the entity to the base
 * wrapper and then call OnInitialised. That call sums the per-fuel emission figures into two
 * totals, builds an EEA port label from the EU flags, parses GroupId into GroupIdNum and derives
 * HasCargoComment from CargoDescription. Two computed flags, IsFuelComsumptionMandatory and
 * IsCargoMandatory, combine the activity type, a stored flag and the fuel or cargo figures, and
 * selected setters re-raise their notices. The totals, the label and the group number are set at
 * load, and later edits through these setters do not recompute them.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using System.Drawing.Imaging;
using System.Windows;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Diagnostics.Contracts;
using EvraTo.Contracts.DtoClasses.EUMRVVoyageTypes;
using EvraTo.Framework.Common.View;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EUMRVVoyageDetailViewModel : BaseEntityWrapper<EUMRVVoyageDetail>
    {

        #region Properties 

        #region EUMRVVoyageDetailImplMembers

        /// <summary>
        /// Every wrapper in this region follows the same rules. With no entity, the getter returns
        /// null, or false for bool, and the setter does nothing, raising no notification.
        /// </summary>
        public string ArrivalPortName {
            get
            {
                // ArrivalPortName is one of the two names OnInitialised joins into EeaPort. Only
                // OnInitialised builds that label, so editing this name after load leaves EeaPort
                // showing the old text.
                return Entity?.ArrivalPortName;
            }
            set
            {
                // The setter writes to the entity and marks it dirty only when the value actually
                // differs. It raises the change notice on every set while an entity exists, so
                // bindings refresh even on a no-op write.
                if (Entity != null)
                {
                    // Strings compare ordinally and case-sensitively, so changing "hamburg" to
                    // "Hamburg" counts as an edit and marks the record dirty.
                    if (!object.Equals(Entity.ArrivalPortName, value))
                    {
                        // The entity field is written before the change notice is raised, so any
                        // handler of that notice reads the new value.
                        Entity.ArrivalPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ArrivalPortName);
                }
            }
        }

        public string DestinationPortName {
            get
            {
                // DestinationPortName is the second half of the joined EEA label. It also stands
                // alone when IsDeparturePortEU is the only EU flag set. Like the arrival name, it
                // is read only at load.
                return Entity?.DestinationPortName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DestinationPortName, value))
                    {
                        Entity.DestinationPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DestinationPortName);
                }
            }
        }

        public string EvdActivityType {
            get
            {
                // IsSeaPassageActivity, and through it both mandatory flags, depend on this value.
                // This setter raises no notice for IsSeaPassageActivity,
                // IsFuelComsumptionMandatory or IsCargoMandatory, so their bound values refresh
                // only when another setter or handler raises them.
                return Entity?.EvdActivityType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdActivityType, value))
                    {
                        Entity.EvdActivityType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdActivityType);
                }
            }
        }

        public Nullable<decimal> EvdAnchorCo2EmisPerTranspWorkInM3 {
            get
            {
                // The anchorage intensity, distance and transport-work figures are stored exactly
                // as entered. Nothing in this class derives one of them from another or checks
                // their ranges, so a negative or zero figure is kept as it is.
                return Entity?.EvdAnchorCo2EmisPerTranspWorkInM3;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by value, not by scale, so replacing 1.0 with 1.00 is
                    // not treated as a change and the stored scale stays as it was.
                    if (!object.Equals(Entity.EvdAnchorCo2EmisPerTranspWorkInM3, value))
                    {
                        Entity.EvdAnchorCo2EmisPerTranspWorkInM3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorCo2EmisPerTranspWorkInM3);
                }
            }
        }

        public Nullable<decimal> EvdAnchorCo2EmisPerTranspWorkInMt {
            get
            {
                return Entity?.EvdAnchorCo2EmisPerTranspWorkInMt;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorCo2EmisPerTranspWorkInMt, value))
                    {
                        Entity.EvdAnchorCo2EmisPerTranspWorkInMt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorCo2EmisPerTranspWorkInMt);
                }
            }
        }

        public Nullable<decimal> EvdAnchorCo2EmisPerTranspWorkInPax {
            get
            {
                return Entity?.EvdAnchorCo2EmisPerTranspWorkInPax;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorCo2EmisPerTranspWorkInPax, value))
                    {
                        Entity.EvdAnchorCo2EmisPerTranspWorkInPax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorCo2EmisPerTranspWorkInPax);
                }
            }
        }

        public Nullable<decimal> EvdAnchorCo2EmissionPerDistance {
            get
            {
                return Entity?.EvdAnchorCo2EmissionPerDistance;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorCo2EmissionPerDistance, value))
                    {
                        Entity.EvdAnchorCo2EmissionPerDistance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorCo2EmissionPerDistance);
                }
            }
        }

        public Nullable<decimal> EvdAnchorDistance {
            get
            {
                return Entity?.EvdAnchorDistance;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorDistance, value))
                    {
                        Entity.EvdAnchorDistance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorDistance);
                }
            }
        }

        public Nullable<decimal> EvdAnchorFuelConsPerDistance {
            get
            {
                return Entity?.EvdAnchorFuelConsPerDistance;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorFuelConsPerDistance, value))
                    {
                        Entity.EvdAnchorFuelConsPerDistance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorFuelConsPerDistance);
                }
            }
        }

        public Nullable<decimal> EvdAnchorFuelConsPerTranspWorkInM3 {
            get
            {
                return Entity?.EvdAnchorFuelConsPerTranspWorkInM3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorFuelConsPerTranspWorkInM3, value))
                    {
                        Entity.EvdAnchorFuelConsPerTranspWorkInM3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorFuelConsPerTranspWorkInM3);
                }
            }
        }

        public Nullable<decimal> EvdAnchorFuelConsPerTranspWorkInMt {
            get
            {
                return Entity?.EvdAnchorFuelConsPerTranspWorkInMt;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorFuelConsPerTranspWorkInMt, value))
                    {
                        Entity.EvdAnchorFuelConsPerTranspWorkInMt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorFuelConsPerTranspWorkInMt);
                }
            }
        }

        public Nullable<decimal> EvdAnchorFuelConsPerTranspWorkInPax {
            get
            {
                return Entity?.EvdAnchorFuelConsPerTranspWorkInPax;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorFuelConsPerTranspWorkInPax, value))
                    {
                        Entity.EvdAnchorFuelConsPerTranspWorkInPax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorFuelConsPerTranspWorkInPax);
                }
            }
        }

        public Nullable<decimal> EvdAnchorHshfoconsumption {
            get
            {
                // The anchorage consumption figures play no part in IsFuelComsumptionMandatory,
                // which reads only the five sea consumption fields. Of the anchorage setters, only
                // the MGO one raises that flag's notice.
                return Entity?.EvdAnchorHshfoconsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorHshfoconsumption, value))
                    {
                        Entity.EvdAnchorHshfoconsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorHshfoconsumption);
                }
            }
        }

        public Nullable<decimal> EvdAnchorHshfoemission {
            get
            {
                // This is the first of the five anchorage emission fields that SetTotalEmission
                // adds into TotalAnchorageEmissions. The addition happens only at load.
                return Entity?.EvdAnchorHshfoemission;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorHshfoemission, value))
                    {
                        Entity.EvdAnchorHshfoemission = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorHshfoemission);
                }
            }
        }

        public Nullable<decimal> EvdAnchorLngconsumption {
            get
            {
                return Entity?.EvdAnchorLngconsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorLngconsumption, value))
                    {
                        Entity.EvdAnchorLngconsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorLngconsumption);
                }
            }
        }

        public Nullable<decimal> EvdAnchorLngemission {
            get
            {
                return Entity?.EvdAnchorLngemission;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorLngemission, value))
                    {
                        Entity.EvdAnchorLngemission = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorLngemission);
                }
            }
        }

        public Nullable<decimal> EvdAnchorLshfoconsumption {
            get
            {
                return Entity?.EvdAnchorLshfoconsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorLshfoconsumption, value))
                    {
                        Entity.EvdAnchorLshfoconsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorLshfoconsumption);
                }
            }
        }

        public Nullable<decimal> EvdAnchorLshfoemission {
            get
            {
                return Entity?.EvdAnchorLshfoemission;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorLshfoemission, value))
                    {
                        Entity.EvdAnchorLshfoemission = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorLshfoemission);
                }
            }
        }

        public Nullable<decimal> EvdAnchorMdoconsumption {
            get
            {
                return Entity?.EvdAnchorMdoconsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorMdoconsumption, value))
                    {
                        Entity.EvdAnchorMdoconsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorMdoconsumption);
                }
            }
        }

        public Nullable<decimal> EvdAnchorMdoemission {
            get
            {
                return Entity?.EvdAnchorMdoemission;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorMdoemission, value))
                    {
                        Entity.EvdAnchorMdoemission = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorMdoemission);
                }
            }
        }

        public Nullable<decimal> EvdAnchorMgoconsumption {
            get
            {
                return Entity?.EvdAnchorMgoconsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorMgoconsumption, value))
                    {
                        Entity.EvdAnchorMgoconsumption = value;
                        AddConditionalIsDirty();
                        // The anchorage MGO setter also raises the fuel-flag notice, even though
                        // the flag reads sea consumption, not anchorage consumption.
                        OnEvdAnchorMgoconsumptionChanged();
                    }
                    RaisePropertyChanged(() => EvdAnchorMgoconsumption);
                }
            }
        }

        public Nullable<decimal> EvdAnchorMgoemission {
            get
            {
                return Entity?.EvdAnchorMgoemission;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorMgoemission, value))
                    {
                        Entity.EvdAnchorMgoemission = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorMgoemission);
                }
            }
        }

        public Nullable<decimal> EvdAnchorTransportWorkInM3 {
            get
            {
                return Entity?.EvdAnchorTransportWorkInM3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorTransportWorkInM3, value))
                    {
                        Entity.EvdAnchorTransportWorkInM3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorTransportWorkInM3);
                }
            }
        }

        public Nullable<decimal> EvdAnchorTransportWorkInMt {
            get
            {
                return Entity?.EvdAnchorTransportWorkInMt;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorTransportWorkInMt, value))
                    {
                        Entity.EvdAnchorTransportWorkInMt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorTransportWorkInMt);
                }
            }
        }

        public Nullable<decimal> EvdAnchorTransportWorkInPax {
            get
            {
                return Entity?.EvdAnchorTransportWorkInPax;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAnchorTransportWorkInPax, value))
                    {
                        Entity.EvdAnchorTransportWorkInPax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAnchorTransportWorkInPax);
                }
            }
        }

        public Nullable<DateTime> EvdArrivalDate {
            get
            {
                // The arrival and departure dates are stored independently. Nothing in this class
                // compares them or derives EvdTimeAtSea from them, so any pair of dates is
                // accepted.
                return Entity?.EvdArrivalDate;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs only in
                    // DateTimeKind is not treated as an edit.
                    if (!object.Equals(Entity.EvdArrivalDate, value))
                    {
                        Entity.EvdArrivalDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdArrivalDate);
                }
            }
        }

        public string EvdArrivalPort {
            get
            {
                // EvdArrivalPort and EvdDestPort are fields separate from ArrivalPortName and
                // DestinationPortName. The EEA label is built from the name fields, never from
                // these two.
                return Entity?.EvdArrivalPort;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdArrivalPort, value))
                    {
                        Entity.EvdArrivalPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdArrivalPort);
                }
            }
        }

        public bool EvdAtBerth {
            get
            {
                // A missing entity reads as false rather than throwing, so the dependent EEA port
                // naming treats a missing entity as a non-EU leg.
                return Entity != null ? Entity.EvdAtBerth : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdAtBerth, value))
                    {
                        Entity.EvdAtBerth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdAtBerth);
                }
            }
        }

        public Nullable<decimal> EvdBallast {
            get
            {
                return Entity?.EvdBallast;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdBallast, value))
                    {
                        Entity.EvdBallast = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdBallast);
                }
            }
        }

        public Nullable<decimal> EvdBreakOrAnchorHrs {
            get
            {
                return Entity?.EvdBreakOrAnchorHrs;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdBreakOrAnchorHrs, value))
                    {
                        Entity.EvdBreakOrAnchorHrs = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdBreakOrAnchorHrs);
                }
            }
        }

        public Nullable<decimal> EvdCargoCarriedInM3 {
            get
            {
                // This is one of the three cargo measures that IsCargoMandatory reads. Any
                // non-zero value here clears that flag, even a negative one such as -1, because
                // the test is an equality with zero rather than a sign check.
                return Entity?.EvdCargoCarriedInM3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdCargoCarriedInM3, value))
                    {
                        Entity.EvdCargoCarriedInM3 = value;
                        AddConditionalIsDirty();
                        // The cargo handler runs after the entity is updated, so IsCargoMandatory
                        // is re-read with the new value.
                        OnEvdCargoCarriedInM3Changed();
                    }
                    RaisePropertyChanged(() => EvdCargoCarriedInM3);
                }
            }
        }

        public Nullable<decimal> EvdCargoCarriedInMt {
            get
            {
                return Entity?.EvdCargoCarriedInMt;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdCargoCarriedInMt, value))
                    {
                        Entity.EvdCargoCarriedInMt = value;
                        AddConditionalIsDirty();
                        // The cargo notice is raised only inside the changed-value branch, so
                        // re-entering the same tonnage sends no IsCargoMandatory notice.
                        OnEvdCargoCarriedInMtChanged();
                    }
                    RaisePropertyChanged(() => EvdCargoCarriedInMt);
                }
            }
        }

        public Nullable<decimal> EvdCargoCarriedInPax {
            get
            {
                return Entity?.EvdCargoCarriedInPax;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdCargoCarriedInPax, value))
                    {
                        Entity.EvdCargoCarriedInPax = value;
                        AddConditionalIsDirty();
                        // Passenger counts are decimals like the other two measures. A fractional
                        // entry such as 0.5 therefore counts as non-zero and clears
                        // IsCargoMandatory.
                        OnEvdCargoCarriedInPaxChanged();
                    }
                    RaisePropertyChanged(() => EvdCargoCarriedInPax);
                }
            }
        }

        public string EvdCargoDescription {
            get
            {
                // This field is separate from CargoDescription. HasCargoComment is derived from
                // CargoDescription, so text entered here does not affect that flag.
                return Entity?.EvdCargoDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdCargoDescription, value))
                    {
                        Entity.EvdCargoDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdCargoDescription);
                }
            }
        }

        public string EvdCharterId {
            get
            {
                return Entity?.EvdCharterId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdCharterId, value))
                    {
                        Entity.EvdCharterId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdCharterId);
                }
            }
        }

        public Nullable<decimal> EvdCo2EmisPerTranspWorkInM3 {
            get
            {
                // The sea intensity figures, like the anchorage ones, are carried as entered. No
                // setter here recalculates them from the emission, distance or transport-work
                // fields.
                return Entity?.EvdCo2EmisPerTranspWorkInM3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdCo2EmisPerTranspWorkInM3, value))
                    {
                        Entity.EvdCo2EmisPerTranspWorkInM3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdCo2EmisPerTranspWorkInM3);
                }
            }
        }

        public Nullable<decimal> EvdCo2EmisPerTranspWorkInMt {
            get
            {
                return Entity?.EvdCo2EmisPerTranspWorkInMt;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdCo2EmisPerTranspWorkInMt, value))
                    {
                        Entity.EvdCo2EmisPerTranspWorkInMt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdCo2EmisPerTranspWorkInMt);
                }
            }
        }

        public Nullable<decimal> EvdCo2EmisPerTranspWorkInPax {
            get
            {
                return Entity?.EvdCo2EmisPerTranspWorkInPax;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdCo2EmisPerTranspWorkInPax, value))
                    {
                        Entity.EvdCo2EmisPerTranspWorkInPax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdCo2EmisPerTranspWorkInPax);
                }
            }
        }

        public Nullable<decimal> EvdCo2EmissionPerDistance {
            get
            {
                return Entity?.EvdCo2EmissionPerDistance;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdCo2EmissionPerDistance, value))
                    {
                        Entity.EvdCo2EmissionPerDistance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdCo2EmissionPerDistance);
                }
            }
        }

        public bool EvdDeleted {
            get
            {
                // The deleted flag is stored and marked dirty like any other field. Nothing in
                // this class reads it, so a record with the flag set still gets its totals, label
                // and mandatory flags computed.
                return Entity != null ? Entity.EvdDeleted : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdDeleted, value))
                    {
                        Entity.EvdDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdDeleted);
                }
            }
        }

        public Nullable<DateTime> EvdDepartureDate {
            get
            {
                return Entity?.EvdDepartureDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdDepartureDate, value))
                    {
                        Entity.EvdDepartureDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdDepartureDate);
                }
            }
        }

        public string EvdDestPort {
            get
            {
                return Entity?.EvdDestPort;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdDestPort, value))
                    {
                        Entity.EvdDestPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdDestPort);
                }
            }
        }

        public Nullable<decimal> EvdDistTravelled {
            get
            {
                return Entity?.EvdDistTravelled;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdDistTravelled, value))
                    {
                        Entity.EvdDistTravelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdDistTravelled);
                }
            }
        }

        public Nullable<decimal> EvdFuelConsPerDistance {
            get
            {
                return Entity?.EvdFuelConsPerDistance;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdFuelConsPerDistance, value))
                    {
                        Entity.EvdFuelConsPerDistance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdFuelConsPerDistance);
                }
            }
        }

        public Nullable<decimal> EvdFuelConsPerTranspWorkInM3 {
            get
            {
                return Entity?.EvdFuelConsPerTranspWorkInM3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdFuelConsPerTranspWorkInM3, value))
                    {
                        Entity.EvdFuelConsPerTranspWorkInM3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdFuelConsPerTranspWorkInM3);
                }
            }
        }

        public Nullable<decimal> EvdFuelConsPerTranspWorkInMt {
            get
            {
                return Entity?.EvdFuelConsPerTranspWorkInMt;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdFuelConsPerTranspWorkInMt, value))
                    {
                        Entity.EvdFuelConsPerTranspWorkInMt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdFuelConsPerTranspWorkInMt);
                }
            }
        }

        public Nullable<decimal> EvdFuelConsPerTranspWorkInPax {
            get
            {
                return Entity?.EvdFuelConsPerTranspWorkInPax;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdFuelConsPerTranspWorkInPax, value))
                    {
                        Entity.EvdFuelConsPerTranspWorkInPax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdFuelConsPerTranspWorkInPax);
                }
            }
        }

        public Nullable<decimal> EvdHshfoconsumption {
            get
            {
                return Entity?.EvdHshfoconsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdHshfoconsumption, value))
                    {
                        Entity.EvdHshfoconsumption = value;
                        AddConditionalIsDirty();
                        // Setting the value to null or zero can turn the fuel flag back on, so the
                        // notice is raised for any real change, not just for non-zero values.
                        OnEvdHshfoconsumptionChanged();
                    }
                    RaisePropertyChanged(() => EvdHshfoconsumption);
                }
            }
        }

        public Nullable<decimal> EvdHshfoemission {
            get
            {
                // This is the first of the five sea emission fields that SetTotalEmission adds
                // into TotalEmissions. The sum does no sign check, so a negative entry lowers the
                // total. For example, HSHFO 10 with MGO -2 and the rest null gives 8.
                return Entity?.EvdHshfoemission;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdHshfoemission, value))
                    {
                        Entity.EvdHshfoemission = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdHshfoemission);
                }
            }
        }

        public string EvdId {
            get
            {
                // Key fields go through the same setter pattern as the data fields. Changing
                // EvdId, EvhId, VesId or PosId therefore also calls AddConditionalIsDirty and
                // raises a notice, with no extra guard.
                return Entity?.EvdId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdId, value))
                    {
                        Entity.EvdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdId);
                }
            }
        }

        public Nullable<decimal> EvdLngconsumption {
            get
            {
                return Entity?.EvdLngconsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdLngconsumption, value))
                    {
                        Entity.EvdLngconsumption = value;
                        AddConditionalIsDirty();
                        // LNG is one of the five sea fuels checked by IsFuelComsumptionMandatory.
                        // A real change here re-raises that flag's notice so a bound indicator
                        // re-reads it.
                        OnEvdLngconsumptionChanged();
                    }
                    RaisePropertyChanged(() => EvdLngconsumption);
                }
            }
        }

        public Nullable<decimal> EvdLngemission {
            get
            {
                return Entity?.EvdLngemission;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdLngemission, value))
                    {
                        Entity.EvdLngemission = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdLngemission);
                }
            }
        }

        public Nullable<decimal> EvdLshfoconsumption {
            get
            {
                return Entity?.EvdLshfoconsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdLshfoconsumption, value))
                    {
                        Entity.EvdLshfoconsumption = value;
                        AddConditionalIsDirty();
                        OnEvdLshfoconsumptionChanged();
                    }
                    RaisePropertyChanged(() => EvdLshfoconsumption);
                }
            }
        }

        public Nullable<decimal> EvdLshfoemission {
            get
            {
                return Entity?.EvdLshfoemission;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdLshfoemission, value))
                    {
                        Entity.EvdLshfoemission = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdLshfoemission);
                }
            }
        }

        public Nullable<decimal> EvdMdoconsumption {
            get
            {
                return Entity?.EvdMdoconsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdMdoconsumption, value))
                    {
                        Entity.EvdMdoconsumption = value;
                        AddConditionalIsDirty();
                        OnEvdMdoconsumptionChanged();
                    }
                    RaisePropertyChanged(() => EvdMdoconsumption);
                }
            }
        }

        public Nullable<decimal> EvdMdoemission {
            get
            {
                return Entity?.EvdMdoemission;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdMdoemission, value))
                    {
                        Entity.EvdMdoemission = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdMdoemission);
                }
            }
        }

        public Nullable<decimal> EvdMgoconsumption {
            get
            {
                return Entity?.EvdMgoconsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdMgoconsumption, value))
                    {
                        Entity.EvdMgoconsumption = value;
                        AddConditionalIsDirty();
                        // The fuel-flag notice is raised before this property's own notice and
                        // only inside the change branch. Setting the same MGO value twice
                        // therefore raises it once.
                        RaisePropertyChanged(() => IsFuelComsumptionMandatory);
                    }
                    // Like the other sea consumption setters, this one raises the fuel-flag
                    // notice, because IsFuelComsumptionMandatory reads this field.
                    RaisePropertyChanged(() => EvdMgoconsumption);
                }
            }
        }

        public Nullable<decimal> EvdMgoemission {
            get
            {
                return Entity?.EvdMgoemission;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdMgoemission, value))
                    {
                        Entity.EvdMgoemission = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdMgoemission);
                }
            }
        }

        public Nullable<decimal> EvdTimeAtSea {
            get
            {
                return Entity?.EvdTimeAtSea;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdTimeAtSea, value))
                    {
                        Entity.EvdTimeAtSea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdTimeAtSea);
                }
            }
        }

        public Nullable<decimal> EvdTransportWorkInM3 {
            get
            {
                return Entity?.EvdTransportWorkInM3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdTransportWorkInM3, value))
                    {
                        Entity.EvdTransportWorkInM3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdTransportWorkInM3);
                }
            }
        }

        public Nullable<decimal> EvdTransportWorkInMt {
            get
            {
                return Entity?.EvdTransportWorkInMt;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdTransportWorkInMt, value))
                    {
                        Entity.EvdTransportWorkInMt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdTransportWorkInMt);
                }
            }
        }

        public Nullable<decimal> EvdTransportWorkInPax {
            get
            {
                return Entity?.EvdTransportWorkInPax;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvdTransportWorkInPax, value))
                    {
                        Entity.EvdTransportWorkInPax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvdTransportWorkInPax);
                }
            }
        }

        public string EvhId {
            get
            {
                return Entity?.EvhId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EvhId, value))
                    {
                        Entity.EvhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EvhId);
                }
            }
        }

        public string PosId {
            get
            {
                return Entity?.PosId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PosId);
                }
            }
        }

        public string VesId {
            get
            {
                return Entity?.VesId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string CharterRefNumber {
            get
            {
                return Entity?.CharterRefNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterRefNumber, value))
                    {
                        Entity.CharterRefNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterRefNumber);
                }
            }
        }

        public string TradeType {
            get
            {
                // TradeType plays no part in the sea-passage test, which reads only
                // EvdActivityType. Changing it affects neither mandatory flag.
                return Entity?.TradeType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TradeType, value))
                    {
                        Entity.TradeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TradeType);
                }
            }
        }

        public bool IsarrivalPortEU {
            get
            {
                // EU-ness is read from the stored flag and never derived from the port names here,
                // so the names and the flags can disagree.
                return Entity != null ? Entity.IsarrivalPortEU : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsarrivalPortEU, value))
                    {
                        Entity.IsarrivalPortEU = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsarrivalPortEU);
                }
            }
        }

        public bool IsDeparturePortEU {
            get
            {
                // Like the arrival flag, this one is read by OnInitialised only. Changing it after
                // load does not rebuild EeaPort.
                return Entity != null ? Entity.IsDeparturePortEU : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeparturePortEU, value))
                    {
                        Entity.IsDeparturePortEU = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeparturePortEU);
                }
            }
        }

        public bool IsAnchorageEvent {
            get
            {
                // This flag is not read when the totals or the mandatory flags are computed.
                // TotalAnchorageEmissions is summed from the anchorage emission fields whether or
                // not the flag is set.
                return Entity != null ? Entity.IsAnchorageEvent : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAnchorageEvent, value))
                    {
                        Entity.IsAnchorageEvent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAnchorageEvent);
                }
            }
        }

        /// <summary>
        /// OnInitialised derives this from CargoDescription at load, replacing whatever value was
        /// stored.
        /// </summary>
        public bool HasCargoComment {
            get
            {
                return Entity != null ? Entity.HasCargoComment : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasCargoComment, value))
                    {
                        Entity.HasCargoComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasCargoComment);
                }
            }
        }

        public string CargoDescription {
            get
            {
                // Editing CargoDescription after load does not update HasCargoComment.
                // OnInitialised sets that flag once from this field and no setter recomputes it.
                return Entity?.CargoDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CargoDescription, value))
                    {
                        Entity.CargoDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CargoDescription);
                }
            }
        }

        public Nullable<bool> IsCargoMandetory {
            get
            {
                // A null flag counts as not mandatory in the checks below, because they compare it
                // to true.
                return Entity?.IsCargoMandetory;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCargoMandetory, value))
                    {
                        Entity.IsCargoMandetory = value;
                        AddConditionalIsDirty();
                    }
                    // Changing this stored flag raises only its own notice. IsCargoMandatory reads
                    // it, but that notice comes only from the three cargo setters.
                    RaisePropertyChanged(() => IsCargoMandetory);
                }
            }
        }

        public Nullable<bool> IsFuelConsumptionMandetory {
            get
            {
                return Entity?.IsFuelConsumptionMandetory;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFuelConsumptionMandetory, value))
                    {
                        Entity.IsFuelConsumptionMandetory = value;
                        AddConditionalIsDirty();
                    }
                    // The same holds here. IsFuelComsumptionMandatory reads this flag, but
                    // changing it raises only its own notice, not the derived flag's.
                    RaisePropertyChanged(() => IsFuelConsumptionMandetory);
                }
            }
        }

        public string GroupId {
            get
            {
                // This must hold a parseable integer or be blank, because OnInitialised parses it
                // with int.Parse.
                return Entity?.GroupId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GroupId, value))
                    {
                        Entity.GroupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupId);
                }
            }
        }
        #endregion

        #region Properties ExtendedByPartialClasses

        /// <summary>
        /// This is the sea passage activity type code, which the mandatory checks use to separate
        /// sea-passage legs from other activities.
        /// </summary>
        const String SEAPASSAGE_ACTIVITY_TYPE = "SP";

        /// <summary>
        /// These fields back properties declared in another part of this partial class.
        /// OnInitialised and SetTotalEmission write through those properties rather than to these
        /// fields.
        /// </summary>
        String _eeaPort;
        Int32 _index;
        Boolean _isIncluded;
        /// <summary>
        /// These stay nullable to match the property types, but SetTotalEmission always leaves them
        /// non-null.
        /// </summary>
        Decimal? _totalEmissions;
        Decimal? _totalAnchorageEmissions;
        /// <summary>
        /// This holds the parsed numeric form of GroupId. It is set only during initialisation and
        /// is not re-parsed when GroupId changes later.
        /// </summary>
        int _groupIdNum;

        #endregion
        #endregion
        #region Methods ExtendedByPartialClasses
        /// <summary>
        ///  The method called when EUMRVVoyageDetailViewModel instance is initialised
        /// </summary>
        private void OnInitialised()
        {
            // The totals are computed before anything else so that bindings reading them see
            // values as soon as initialisation ends.
            SetTotalEmission();

            // Only the EU-flagged ends of the leg are named. When both flags are true the two
            // names are joined as "Arrival, Destination", for example "Rotterdam, Hamburg".
            if (IsarrivalPortEU && IsDeparturePortEU)
            {
                // String concatenation turns a null name into an empty string. With
                // ArrivalPortName null and DestinationPortName "Hamburg", the label becomes ",
                // Hamburg". Writing through EeaPort also raises its notice.
                EeaPort = ArrivalPortName + ", " + DestinationPortName;
            }
            else if (IsarrivalPortEU)
            {
                EeaPort = ArrivalPortName;
            }
            else if (IsDeparturePortEU)
            {
                // With only IsDeparturePortEU true, DestinationPortName alone becomes the label.
                // When neither flag is true, no branch runs and EeaPort keeps its default of null.
                EeaPort = DestinationPortName;
            }

            // Blank or whitespace GroupId values are skipped and GroupIdNum keeps its default of
            // 0. Any other value must be a plain integer in Int32 range, or int.Parse throws and
            // initialisation stops here.
            if (!string.IsNullOrWhiteSpace(GroupId))
                GroupIdNum = int.Parse(GroupId);

            // This writes to the entity directly, bypassing the HasCargoComment setter, so
            // deriving the flag at load never marks the record dirty. Because the setter's
            // notification is skipped too, the next line raises it by hand.
            Entity.HasCargoComment = !string.IsNullOrWhiteSpace(Entity.CargoDescription);
            // The other steps of OnInitialised tolerate a missing entity, because they read
            // through the null-safe wrappers. The assignment just above dereferences Entity
            // directly, so the wrapper must hold a non-null entity by this point or construction
            // throws.
            RaisePropertyChanged(() => HasCargoComment);
        }
        #region Property Changed Events

        private void OnEvdAnchorMgoconsumptionChanged()
        {
            // The fuel flag is derived, so a setter whose field feeds it must raise this notice or
            // the bound indicator will not refresh. Only the setters that call one of these
            // handlers, or raise it directly, do so.
            RaisePropertyChanged(() => IsFuelComsumptionMandatory);
        }

        private void OnEvdCargoCarriedInM3Changed()
        {
            // The cargo flag depends on all three cargo measures, so each of the three cargo
            // setters raises this notice.
            RaisePropertyChanged(() => IsCargoMandatory);
        }

        private void OnEvdCargoCarriedInMtChanged()
        {
            RaisePropertyChanged(() => IsCargoMandatory);
        }

        private void OnEvdCargoCarriedInPaxChanged()
        {
            RaisePropertyChanged(() => IsCargoMandatory);
        }

        /// <summary>
        /// This handler and the LNG, LSHFO and MDO handlers below raise the same single notice.
        /// EvdMgoconsumption raises it inline in its setter instead of through a handler.
        /// </summary>
        private void OnEvdHshfoconsumptionChanged()
        {
            RaisePropertyChanged(() => IsFuelComsumptionMandatory);
        }

        /// <summary>
        /// This handler is called from the LNG setter's change branch only.
        /// </summary>
        private void OnEvdLngconsumptionChanged()
        {
            RaisePropertyChanged(() => IsFuelComsumptionMandatory);
        }

        /// <summary>
        /// This handler is called from the LSHFO setter's change branch only.
        /// </summary>
        private void OnEvdLshfoconsumptionChanged()
        {
            RaisePropertyChanged(() => IsFuelComsumptionMandatory);
        }

        /// <summary>
        /// This handler is called from the MDO setter's change branch only.
        /// </summary>
        private void OnEvdMdoconsumptionChanged()
        {
            RaisePropertyChanged(() => IsFuelComsumptionMandatory);
        }

        #endregion
        #endregion

        #region Properties 

        /// <summary>
        /// This flag is read-only and recomputed on every get from EvdActivityType. It has no
        /// backing field, and no shown code raises a notice for it.
        /// </summary>
        public bool IsSeaPassageActivity
        {
            get
            {
                // The comparison is ordinal and case-sensitive, so "sp" and "SP " are not sea
                // passages. A null activity type gives false, which leaves the leg under the cargo
                // rule rather than the fuel rule.
                return EvdActivityType == "SP";
            }
        }

        /// <summary>
        /// Example: activity "SP", flag true, HSHFO null, LSHFO 0, MDO 0.00, MGO null and LNG 0
        /// give true, since 0.00 equals 0. Entering MGO 3 makes it false, and any other activity
        /// makes it false whatever the fuels. Because &amp;&amp; short-circuits, the fuel fields
        /// are read only after both earlier tests pass.
        /// </summary>
        public bool IsFuelComsumptionMandatory
        {
            get
            {
                // True means the figures still need entering, not that fuel data exists. It is set
                // only for a sea-passage leg whose IsFuelConsumptionMandetory flag is exactly true
                // (null counts as false) and whose five sea fuel consumptions are all null or
                // zero.
                return IsSeaPassageActivity && IsFuelConsumptionMandetory == true &&
                    EvdHshfoconsumption.GetValueOrDefault() == 0 && EvdLshfoconsumption.GetValueOrDefault() == 0 && EvdMdoconsumption.GetValueOrDefault() == 0 && EvdMgoconsumption.GetValueOrDefault() == 0 && EvdLngconsumption.GetValueOrDefault() == 0;
            }
        }
        /// <summary>
        /// Example: a non-sea-passage activity with the flag true, tonnes 0, cubic metres null and
        /// passengers 0 gives true, and entering 1200 tonnes makes it false. The fuel rule needs a
        /// sea passage and this rule needs its absence, so at most one of the two flags can be true
        /// at a time.
        /// </summary>
        public bool IsCargoMandatory
        {
            get
            {
                // This is the mirror case of the fuel rule and applies only when the leg is not a
                // sea passage. It is true while IsCargoMandetory is exactly true and all three
                // cargo measures are null or zero, so any one non-zero figure in tonnes, cubic
                // metres or passengers clears it.
                return !IsSeaPassageActivity && IsCargoMandetory == true &&
                    EvdCargoCarriedInMt.GetValueOrDefault() == 0 && EvdCargoCarriedInM3.GetValueOrDefault() == 0 && EvdCargoCarriedInPax.GetValueOrDefault() == 0;
            }
        }
        #endregion
        #region Methods 

        /// <summary>
        /// Rebuilds both totals from the stored per-fuel emission figures. It runs only from
        /// OnInitialised, and none of the emission setters call it, so TotalEmissions and
        /// TotalAnchorageEmissions keep their load-time values after a user edits an emission
        /// figure.
        /// </summary>
        private void SetTotalEmission()
        {
            // Each total starts at zero rather than null, so a record with every emission figure
            // null shows 0, not an empty total.
            decimal total = 0;
            // Each assignment goes through the TotalEmissions setter, which raises a notice every
            // time. One load therefore sends six TotalEmissions notices, and only the last carries
            // the full sum.
            TotalEmissions = total;
            // A null fuel figure is skipped rather than turning the sum to null, which plain
            // nullable addition would do. For example, HSHFO 10, LNG null, LSHFO null, MDO 0 and
            // MGO 2.5 give a total of 12.5.
            TotalEmissions = EvdHshfoemission == null ? TotalEmissions : EvdHshfoemission + TotalEmissions;
            // The null test comes first because nullable addition with a null operand gives null.
            // The addition itself is decimal arithmetic, which throws OverflowException rather
            // than wrapping if the sum leaves decimal's range.
            TotalEmissions = EvdLngemission == null ? TotalEmissions : EvdLngemission + TotalEmissions;
            TotalEmissions = EvdLshfoemission == null ? TotalEmissions : EvdLshfoemission + TotalEmissions;
            TotalEmissions = EvdMdoemission == null ? TotalEmissions : EvdMdoemission + TotalEmissions;
            TotalEmissions = EvdMgoemission == null ? TotalEmissions : EvdMgoemission + TotalEmissions;

            // The anchorage total is summed the same way, over the separate anchorage emission
            // fields only. Sea-passage figures never feed into it.
            total = 0;
            // For example, anchorage HSHFO null, LNG 4, LSHFO 1.5, MDO null and MGO null give a
            // total of 5.5.
            TotalAnchorageEmissions = total;
            // The five fuels match the five in the sea total, so a fuel added there needs a
            // matching line here.
            TotalAnchorageEmissions = EvdAnchorHshfoemission == null ? TotalAnchorageEmissions : EvdAnchorHshfoemission + TotalAnchorageEmissions;
            TotalAnchorageEmissions = EvdAnchorLngemission == null ? TotalAnchorageEmissions : EvdAnchorLngemission + TotalAnchorageEmissions;
            TotalAnchorageEmissions = EvdAnchorLshfoemission == null ? TotalAnchorageEmissions : EvdAnchorLshfoemission + TotalAnchorageEmissions;
            TotalAnchorageEmissions = EvdAnchorMdoemission == null ? TotalAnchorageEmissions : EvdAnchorMdoemission + TotalAnchorageEmissions;
            TotalAnchorageEmissions = EvdAnchorMgoemission == null ? TotalAnchorageEmissions : EvdAnchorMgoemission + TotalAnchorageEmissions;

        }

        #endregion


        /// <summary>
        /// This label lives only in the view model. Setting it never touches the entity or calls
        /// AddConditionalIsDirty, so it does not change what the entity holds.
        /// </summary>
        public String EeaPort
        {
            get { return _eeaPort; }
            set
            {
                // This setter raises its notice on every assignment, even an unchanged one,
                // because it has no equality check. The setters for GroupIdNum and both totals
                // work the same way, unlike the entity-backed setters, which compare first.
                _eeaPort = value;
                RaisePropertyChanged(() => EeaPort);
            }
        }

        /// <summary>
        /// The field defaults to 0 when GroupId is blank, so 0 also marks a missing group. A
        /// GroupId of "0" cannot be told apart from a blank one by this value.
        /// </summary>
        public int GroupIdNum
        {
            get { return _groupIdNum; }
            set
            {
                _groupIdNum = value;
                RaisePropertyChanged(() => GroupIdNum);
            }
        }

        public Decimal? TotalAnchorageEmissions
        {
            // The anchorage total carries no link to the anchorage fields after load. Reading it
            // returns whatever SetTotalEmission or a later caller last assigned.
            get { return _totalAnchorageEmissions; }
            set
            {
                _totalAnchorageEmissions = value;
                RaisePropertyChanged(() => TotalAnchorageEmissions);
            }
        }

        public Decimal? TotalEmissions
        {
            // The same applies to the sea total. It changes only when something assigns it, never
            // when an emission field changes.
            get { return _totalEmissions; }
            set
            {
                _totalEmissions = value;
                RaisePropertyChanged(() => TotalEmissions);
            }
        }
        /// <summary>
        /// IsIncluded follows the same entity-backed pattern as the wrappers above, reading false
        /// when there is no entity. EeaPort, GroupIdNum and the two totals before it exist only in
        /// this view model.
        /// </summary>
        public bool IsIncluded
        {
            get { return Entity == null ? default(bool) : Entity.IsIncluded; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsIncluded, value))
                    {
                        Entity.IsIncluded = value;
                        AddConditionalIsDirty();
                    }
                    // As with the generated wrappers, the notice is raised on every set while an
                    // entity exists, even when the value is unchanged.
                    RaisePropertyChanged(() => IsIncluded);
                }
            }
        }

        public EUMRVVoyageDetailViewModel(EUMRVVoyageDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // OnInitialised runs after the base constructor has finished, so it derives the
            // totals, label, group number and cargo comment flag from the entity the wrapper holds
            // at that point.
            OnInitialised();
        }

        public EUMRVVoyageDetailViewModel(EUMRVVoyageDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            // This overload differs from the other only in passing isNew to the base constructor.
            // The same initialisation follows, so a new record also has its totals, label and
            // flags derived at construction.
            OnInitialised();
        }
    }
}
