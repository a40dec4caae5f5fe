/*
 * Exposes a fuel changeover record's quantities, dates, position parts, hour flag and sulphur
 * contents as bindable properties that read through to Entity and write back into it. Reads fall
 * back to a type default while no Entity is wrapped, and writes are dropped until one is. Each
 * setter compares the old and new values with object.Equals. Only when they differ does it store
 * the value and flag the record through AddConditionalIsDirty, and it then raises PropertyChanged,
 * naming the property through a lambda. Visibility flags, tank percentages and generator and
 * boiler position parts are held as private fields on the view model itself rather than on Entity.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    /// <summary>
    /// Wraps one fuel changeover record; every setter writes to Entity only when one is wrapped,
    /// marks dirty only on a real change, and always notifies while an Entity exists.
    /// </summary>
    public partial class RENTEVIAFuelChangeOverViewModel : BaseEntityWrapper<RENTEVIAFuelChangeOver>
    {
        /// <summary>
        /// The visibility flags live only in this view model. No setter here copies them into
        /// Entity or marks the record dirty for them.
        /// </summary>
        private bool _isStartChangeOverVisible;
        private bool _isCompleteFuelChangeOverVisible;
        private bool _isRENTEVIAEntryVisible;
        private bool _isRENTEVIAExitVisible;
        private bool _isExitChangeOverVisible;
        private bool _isCompleteChangeOverVisible;
        /// <summary>
        /// Unlike FromQuantity and ToQuantity, the tank percentages are nullable, so an unset value
        /// can stay null.
        /// </summary>
        private decimal? _tankHSFOPercent;
        private decimal? _tankLSFOPercent;
        /// <summary>
        /// Generator and boiler positions repeat the split used for the entity position: a start
        /// date, then degree, minute and a string indicator for each axis, with the numeric parts
        /// nullable.
        /// </summary>
        private DateTime? _generatorStartDate;
        private decimal? _generatorLongitudeDegree;
        private decimal? _generatorLongitudeMinute;
        private string _generatorLongitudeIndicator;
        private DateTime? _boilerStartDate;
        private decimal? _boilerLongitudeDegree;
        private decimal? _boilerLongitudeMinute;
        private string _boilerLongitudeIndicator;
        private decimal? _generatorLatitudeDegree;
        private decimal? _generatorLatitudeMinute;
        private string _generatorLatitudeIndicator;
        private decimal? _boilerLatitudeDegree;
        private decimal? _boilerLatitudeMinute;
        private string _boilerLatitudeIndicator;


        /// <summary>
        /// Quantities fall back to zero with no Entity, so the screen cannot tell an empty record
        /// from a true zero.
        /// </summary>
        public decimal FromQuantity
        {
            get { return Entity == null ? decimal.Zero : Entity.FromQuantity; }
            set
            {
                // A value assigned before an Entity is attached is lost, not queued. Setting it
                // again after wrapping is the only way to store it.
                if (Entity != null)
                {
                    // object.Equals boxes both decimals and compares them by numeric value,
                    // ignoring scale. For example, with 1.5 stored, setting 1.50 counts as equal,
                    // so Entity keeps 1.5 and nothing is marked dirty.
                    if (!Equals(Entity.FromQuantity, value))
                    {
                        Entity.FromQuantity = value;
                        // Entity already holds the new value when AddConditionalIsDirty is called,
                        // because the write comes first.
                        AddConditionalIsDirty();
                    }
                    // This sits outside the change check, so a binding that pushes back the same
                    // value still gets a refresh.
                    RaisePropertyChanged(() => FromQuantity);
                }
            }
        }


        public decimal ToQuantity
        {
            get { return Entity == null ? decimal.Zero : Entity.ToQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToQuantity, value))
                    {
                        Entity.ToQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToQuantity);
                }
            }
        }

        /// <summary>
        /// With no Entity the dates read as DateTime.MinValue, not null.
        /// </summary>
        public DateTime StartDate
        {
            get { return Entity == null ? default(DateTime) : Entity.StartDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. Setting the same instant
                    // with a different Kind leaves Entity untouched and the record clean.
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime EndDate
        {
            get { return Entity == null ? default(DateTime) : Entity.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// Position is kept as separate degree and minute parts; combining them is left to the
        /// caller, for example 51 degrees and 30 minutes give 51.5 degrees.
        /// </summary>
        public decimal LatitudeDegree
        {
            get { return Entity == null ? decimal.Zero : Entity.LatitudeDegree; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeDegree, value))
                    {
                        Entity.LatitudeDegree = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatitudeDegree);
                }
            }
        }

        public decimal LatitudeMinute
        {
            get { return Entity == null ? decimal.Zero : Entity.LatitudeMinute; }
            set
            {
                if (Entity != null)
                {
                    // Minutes are stored as given, with no range check. A value of 75 is written
                    // unchanged, and so is a negative one.
                    if (!Equals(Entity.LatitudeMinute, value))
                    {
                        Entity.LatitudeMinute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatitudeMinute);
                }
            }
        }

        public decimal LongitudeDegree
        {
            get { return Entity == null ? decimal.Zero : Entity.LongitudeDegree; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongitudeDegree, value))
                    {
                        Entity.LongitudeDegree = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongitudeDegree);
                }
            }
        }

        public decimal LongitudeMinute
        {
            get { return Entity == null ? decimal.Zero : Entity.LongitudeMinute; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongitudeMinute, value))
                    {
                        Entity.LongitudeMinute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongitudeMinute);
                }
            }
        }

        /// <summary>
        /// A null value means unset and is kept distinct from false; Equals treats null and false
        /// as different, so moving between them marks the record dirty.
        /// </summary>
        public bool? IsFromChangeOverHour
        {
            // default(bool?) is null, so with no Entity this reads as unset rather than false.
            get { return Entity == null ? default(bool?) : Entity.IsFromChangeOverHour; }
            set
            {
                if (Entity != null)
                {
                    // Once false has been written over null, setting false again writes nothing
                    // and only raises the notification.
                    if (!Equals(Entity.IsFromChangeOverHour, value))
                    {
                        Entity.IsFromChangeOverHour = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFromChangeOverHour);
                }
            }
        }

        /// <summary>
        /// Sulphur contents are nullable, so an unrecorded value stays null instead of becoming
        /// zero.
        /// </summary>
        public decimal? HSFOSulphurContent
        {
            get { return Entity == null ? default(decimal?) : Entity.HSFOSulphurContent; }
            set
            {
                if (Entity != null)
                {
                    // When both sides hold a value, nullable decimals compare by value, and two
                    // nulls count as equal. Clearing an already empty content therefore neither
                    // writes nor marks the record dirty.
                    if (!Equals(Entity.HSFOSulphurContent, value))
                    {
                        Entity.HSFOSulphurContent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HSFOSulphurContent);
                }
            }
        }

        public decimal? LSFOSulphurContent
        {
            get { return Entity == null ? default(decimal?) : Entity.LSFOSulphurContent; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LSFOSulphurContent, value))
                    {
                        Entity.LSFOSulphurContent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LSFOSulphurContent);
                }
            }
        }
    }
}
