/*
 * Exposes the fields of an AutoLogSeaPassage entity held by BaseEntityWrapper as bindable
 * properties, one per field, so a view can read and edit the entity through this object. Each
 * getter reads straight from Entity and falls back to the default of its type when no Entity is
 * set. Each setter writes to Entity only when the incoming value differs, calls
 * AddConditionalIsDirty for that change, and then raises a change notification for the property.
 * Assignments made while Entity is null are dropped with no notification. Two wrappers are judged
 * equal by PosId alone.
 */
using System;
using System.Dynamic;
using System.Linq.Expressions;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.FormatProviders.OpenXml.Word;
using System.Windows.Controls;
using System.Timers;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using System.Reflection;
using AutoLogSeaPassageTypes = EvraTo.Contracts.DtoClasses.AutoLogSeaPassageTypes;
namespace EvraTo.Framework.Common.Module
{
    /// <summary>
    /// Keeps no values of its own: every property passes through to the inherited Entity, so what
    /// the properties report follows whichever entity Entity currently refers to.
    /// </summary>
    public class AutoLogSeaPassageViewModel : BaseEntityWrapper<AutoLogSeaPassage>
    {
        public float? AverageSpeed
        {
            get
            {
                // With no entity this reads as null, so a bound view shows an empty value instead
                // of the getter dereferencing a null Entity.
                return Entity == null ? default(float?) : Entity.AverageSpeed;
            }
            set
            {
                // Without an entity there is nowhere to store the value, so the assignment is
                // dropped and no change notification is raised.
                if (Entity == null)
                {
                    return;
                }

                // object.Equals boxes both nullable floats, so null against null counts as
                // unchanged and skips the dirty mark, while null against 3.5 counts as a change
                // and calls AddConditionalIsDirty.
                if (!object.Equals(Entity.AverageSpeed, value))
                {
                    Entity.AverageSpeed = value;
                    AddConditionalIsDirty();
                }
                // Raised on every assignment while an Entity exists, including ones that left the
                // value unchanged, so listeners can be notified even when nothing was edited.
                RaisePropertyChanged(() => AverageSpeed);
                
            }
        }
        
        public decimal? Crew
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.Crew;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Decimals compare by numeric value, so assigning 2.0m over a stored 2m is treated
                // as no change even though the scale differs.
                if (!object.Equals(Entity.Crew, value))
                {
                    Entity.Crew = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Crew);
                
            }
        }
        
        public float? Distance
        {
            get
            {
                return Entity == null ? default(float?) : Entity.Distance;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.Distance, value))
                {
                    Entity.Distance = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Distance);
                
            }
        }
        
        public DateTime? FromDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.FromDate;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // DateTime equality compares ticks only, so two values with the same ticks but a
                // different Kind count as equal and no dirty mark is added.
                if (!object.Equals(Entity.FromDate, value))
                {
                    Entity.FromDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FromDate);
                
            }
        }
        
        public string PlaId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PlaId;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Strings compare by content, so assigning the same text again is not a change,
                // but an empty string against a stored null is.
                if (!object.Equals(Entity.PlaId, value))
                {
                    Entity.PlaId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PlaId);
                
            }
        }
        
        public AutoLogSeaPassageTypes.PortFrom PortFrom
        {
            get
            {
                // With no entity the default of the PortFrom type is returned, which is null if
                // that type is a reference type.
                return Entity == null ? default(AutoLogSeaPassageTypes.PortFrom) : Entity.PortFrom;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // The comparison goes through PortFrom's own Equals, so what counts as a change
                // depends on how that type defines equality.
                if (!object.Equals(Entity.PortFrom, value))
                {
                    Entity.PortFrom = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PortFrom);
                
            }
        }
        
        public AutoLogSeaPassageTypes.PortTo PortTo
        {
            get
            {
                return Entity == null ? default(AutoLogSeaPassageTypes.PortTo) : Entity.PortTo;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.PortTo, value))
                {
                    Entity.PortTo = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PortTo);
                
            }
        }
        
        public string PosId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PosId;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.PosId, value))
                {
                    Entity.PosId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PosId);
                
            }
        }
        
        public DateTime? ToDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.ToDate;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.ToDate, value))
                {
                    Entity.ToDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ToDate);
                
            }
        }
        
        public string Trade
        {
            get
            {
                return Entity == null ? default(string) : Entity.Trade;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.Trade, value))
                {
                    Entity.Trade = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Trade);
                
            }
        }
        
        public string Type
        {
            get
            {
                return Entity == null ? default(string) : Entity.Type;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.Type, value))
                {
                    Entity.Type = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Type);
                
            }
        }
        
        public string VesId
        {
            get
            {
                return Entity == null ? default(string) : Entity.VesId;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesId);
                
            }
        }
        
        public string VoyId
        {
            get
            {
                return Entity == null ? default(string) : Entity.VoyId;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.VoyId, value))
                {
                    Entity.VoyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VoyId);
                
            }
        }
        
        public byte WeatherOut
        {
            get
            {
                // WeatherOut is a plain byte, so a missing entity reads as 0 and a view cannot
                // tell it apart from a stored 0.
                return Entity == null ? default(byte) : Entity.WeatherOut;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!object.Equals(Entity.WeatherOut, value))
                {
                    Entity.WeatherOut = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => WeatherOut);
                
            }
        }

        public double SeaPassageAverageSpeed
        {
            get
            {
                // Unlike AverageSpeed this is a non-nullable double, so a missing entity reads as
                // 0 rather than null.
                return Entity == null ? 0 : Entity.SeaPassageAverageSpeed;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // double.Equals treats NaN as equal to NaN, so assigning NaN over a stored NaN is
                // not a change and adds no dirty mark.
                if (!object.Equals(Entity.SeaPassageAverageSpeed, value))
                {
                    Entity.SeaPassageAverageSpeed = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SeaPassageAverageSpeed);
            }
        }

        /// <summary>
        /// Two wrappers match when their PosId strings are equal by content, whatever their other
        /// fields hold; for example, two wrappers whose PosId is null both match each other,
        /// including two with no entity. vm must not be null, because its PosId is read without a
        /// check.
        /// </summary>
        public bool Equals(AutoLogSeaPassageViewModel vm)
        {
            if (vm.PosId == PosId)
                return true;
            else
                return false;
        }


    }
}
