/*
 * Exposes a wrapped NoonReportSummary entity to the UI through properties that read from and write
 * straight to the entity, so the view model holds no copies of the values. Every setter follows
 * the same sequence. It does nothing when no entity is wrapped. Otherwise it compares the incoming
 * value with the stored one through Equals(object, object), and only when they differ it writes
 * the value and calls AddConditionalIsDirty. It then raises a change notification whether or not
 * anything changed. The getters return null for the nullable fields, or the default DateTime for
 * the report date, when no entity is wrapped. No property reads or updates another, so they can be
 * set in any order.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.Custom.VoyageReporting.Other;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The Entity, AddConditionalIsDirty and RaisePropertyChanged members used below come from
    /// BaseEntityWrapper, and each property here passes through to the entity member of the same
    /// name.
    /// </summary>
    public class NoonReportSummaryViewModel : BaseEntityWrapper<NoonReportSummary>
    {
        /// <summary>
        /// This is the only non-nullable member, so a missing entity cannot surface as null here.
        /// </summary>
        public DateTime NoonReportDate
        {
            // With no entity the getter returns default(DateTime), which is DateTime.MinValue, so
            // a bound control shows a real-looking value rather than a blank.
            get { return Entity?.NoonReportDate ?? new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs just in Kind
                    // counts as unchanged and is not written to the entity.
                    if (!Equals(Entity.NoonReportDate, value))
                    {
                        Entity.NoonReportDate = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value was equal, so a binding that
                    // pushed a value the entity already held still gets a refresh; it is skipped
                    // entirely when no entity is wrapped.
                    RaisePropertyChanged(() => NoonReportDate);
                }
            }
        }


        /// <summary>
        /// A null from the getter means either that no entity is wrapped or that the distance is
        /// unset; callers cannot tell the two apart through this property.
        /// </summary>
        public float? TotalDistanceTravelled
        {
            get { return Entity?.TotalDistanceTravelled; }
            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) boxes both nullable floats: two nulls compare equal,
                    // null against a number does not, and two NaN values also count as equal, so
                    // entering NaN again does not call AddConditionalIsDirty.
                    if (!Equals(Entity.TotalDistanceTravelled, value))
                    {
                        Entity.TotalDistanceTravelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalDistanceTravelled);
                }
            }
        }

        /// <summary>
        /// The entry and exit dates are independent; neither setter checks the order of the two
        /// dates.
        /// </summary>
        public DateTime? RenteviaEntryDate
        {
            get { return Entity?.RenteviaEntryDate ; }
            set
            {
                if (Entity != null)
                {
                    // Nullable DateTime compares by ticks like the report date, so clearing a set
                    // value to null counts as a change, while null to null does not.
                    if (!Equals(Entity.RenteviaEntryDate, value))
                    {
                        Entity.RenteviaEntryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RenteviaEntryDate);
                }
            }
        }

        public DateTime? RenteviaExitDate
        {
            get { return Entity?.RenteviaExitDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RenteviaExitDate, value))
                    {
                        Entity.RenteviaExitDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RenteviaExitDate);
                }
            }
        }

        /// <summary>
        /// The engine totals from here to TotalShaftenerator use the same pass-through pattern, and
        /// none of them is derived from another or from the distances.
        /// </summary>
        public float? TotalMainEngine
        {
            get { return Entity?.TotalMainEngine; }
            set
            {
                if (Entity != null)
                {
                    // Float equality is exact: 0 and -0 compare equal, but values that differ even
                    // in the last bit count as a change and go through the dirty call.
                    if (!Equals(Entity.TotalMainEngine, value))
                    {
                        Entity.TotalMainEngine = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalMainEngine);
                }
            }
        }

        public float? TotalDieselEngine
        {
            get { return Entity?.TotalDieselEngine; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalDieselEngine, value))
                    {
                        Entity.TotalDieselEngine = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalDieselEngine);
                }
            }
        }

        public float? TotalTurboGenerator
        {
            get { return Entity?.TotalTurboGenerator; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalTurboGenerator, value))
                    {
                        Entity.TotalTurboGenerator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalTurboGenerator);
                }
            }
        }

        /// <summary>
        /// A set on a view model with no entity is dropped without notice, and the value is not
        /// held for a later entity.
        /// </summary>
        public float? TotalShaftenerator
        {
            get { return Entity?.TotalShaftenerator; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalShaftenerator, value))
                    {
                        Entity.TotalShaftenerator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalShaftenerator);
                }
            }
        }


        /// <summary>
        /// The ROB quantities from here to LngCargoROB are stored as given; no setter checks sign
        /// or range, so a negative value reaches the entity unchanged.
        /// </summary>
        public float? SludgeROB
        {
            get { return Entity?.SludgeROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SludgeROB, value))
                    {
                        Entity.SludgeROB = value;
                        // The dirty call runs before the notification, so any PropertyChanged
                        // handler already sees whatever state AddConditionalIsDirty has set.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SludgeROB);
                }
            }
        }

        public float? SlopROB
        {
            get { return Entity?.SlopROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SlopROB, value))
                    {
                        Entity.SlopROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SlopROB);
                }
            }
        }

        public float? SewageROB
        {
            get { return Entity?.SewageROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SewageROB, value))
                    {
                        Entity.SewageROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SewageROB);
                }
            }
        }

        public float? BilgeROB
        {
            get { return Entity?.BilgeROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BilgeROB, value))
                    {
                        Entity.BilgeROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BilgeROB);
                }
            }
        }

        /// <summary>
        /// FreshWaterROB and FreshWaterTechnicalROB are separate entity members; setting one never
        /// changes or notifies the other.
        /// </summary>
        public float? FreshWaterROB
        {
            get { return Entity?.FreshWaterROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FreshWaterROB, value))
                    {
                        Entity.FreshWaterROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreshWaterROB);
                }
            }
        }

        public float? FreshWaterTechnicalROB
        {
            get { return Entity?.FreshWaterTechnicalROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FreshWaterTechnicalROB, value))
                    {
                        Entity.FreshWaterTechnicalROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreshWaterTechnicalROB);
                }
            }
        }

        public float? CloLubOilROB
        {
            get { return Entity?.CloLubOilROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CloLubOilROB, value))
                    {
                        Entity.CloLubOilROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CloLubOilROB);
                }
            }
        }

        public float? CrankCaseROB
        {
            get { return Entity?.CrankCaseROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrankCaseROB, value))
                    {
                        Entity.CrankCaseROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrankCaseROB);
                }
            }
        }

        public float? AuxLubOilROB
        {
            get { return Entity?.AuxLubOilROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AuxLubOilROB, value))
                    {
                        Entity.AuxLubOilROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxLubOilROB);
                }
            }
        }

        /// <summary>
        /// FoROB, LsFoROB, GoROB, DoROB and LngROB are independent, and no total across them is
        /// computed or notified here.
        /// </summary>
        public float? FoROB
        {
            get { return Entity?.FoROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FoROB, value))
                    {
                        Entity.FoROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FoROB);
                }
            }
        }

        public float? LsFoROB
        {
            get { return Entity?.LsFoROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LsFoROB, value))
                    {
                        Entity.LsFoROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LsFoROB);
                }
            }
        }

        public float? GoROB
        {
            get { return Entity?.GoROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GoROB, value))
                    {
                        Entity.GoROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GoROB);
                }
            }
        }

        public float? DoROB
        {
            get { return Entity?.DoROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DoROB, value))
                    {
                        Entity.DoROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DoROB);
                }
            }
        }

        public float? LngROB
        {
            get { return Entity?.LngROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LngROB, value))
                    {
                        Entity.LngROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LngROB);
                }
            }
        }

        /// <summary>
        /// Speed is stored as entered and is not recalculated when TotalDistanceTravelled or
        /// DistanceByEngine changes.
        /// </summary>
        public float? SpeedOverGround
        {
            get { return Entity?.SpeedOverGround; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpeedOverGround, value))
                    {
                        Entity.SpeedOverGround = value;
                        AddConditionalIsDirty();
                    }
                    // The notification names only this property, so no other property is refreshed
                    // alongside it.
                    RaisePropertyChanged(() => SpeedOverGround);
                }
            }
        }

        public float? DistanceByEngine
        {
            get { return Entity?.DistanceByEngine; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DistanceByEngine, value))
                    {
                        Entity.DistanceByEngine = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DistanceByEngine);
                }
            }
        }


        /// <summary>
        /// LngCargoROB is kept apart from LngROB, and changing one leaves the other and its
        /// notification untouched.
        /// </summary>
        public float? LngCargoROB
        {
            get { return Entity?.LngCargoROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LngCargoROB, value))
                    {
                        Entity.LngCargoROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LngCargoROB);
                }
            }
        }
    }
}
