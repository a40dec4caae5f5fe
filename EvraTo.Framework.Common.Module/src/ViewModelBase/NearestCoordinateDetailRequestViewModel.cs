/*
 * Wraps a NearestCoordinateDetailRequest so a latitude, a longitude, a count and a coastline flag
 * can be bound and written to the request Entity. Each setter writes through only when Entity is
 * non-null. It calls AddConditionalIsDirty when the value actually differs, and raises a change
 * notification whether or not it did. Without an entity, each getter falls back to 0 or false.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement.Map;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class NearestCoordinateDetailRequestViewModel : BaseEntityWrapper<NearestCoordinateDetailRequest>
    {

        public double Latitude 
        {
            get { return this.Entity != null ? this.Entity.Latitude : 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Latitude, value))
                    {
                        this.Entity.Latitude = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Latitude);
                }
            }
        }

        public double Longitude 
        {
            get { return this.Entity != null ? this.Entity.Longitude : 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Longitude, value))
                    {
                        this.Entity.Longitude = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Longitude);
                }
            }
        }

        /// <summary>
        /// The count is a plain int with no range check here, so zero or negative values are stored
        /// as given.
        /// </summary>
        public int CoordinatetoBeFetchedCount 
        {
            get { return this.Entity != null ? this.Entity.CoordinatetoBeFetchedCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed ints compare exactly. Setting 3 over 3 leaves the dirty state alone,
                    // while going from 3 to 4 stores 4 and calls AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.CoordinatetoBeFetchedCount, value))
                    {
                        this.Entity.CoordinatetoBeFetchedCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoordinatetoBeFetchedCount);
                }
            }
        }

        public bool IsFetchForCoastline 
        {
            // Without an entity the flag reads false, the same as an explicit false on the
            // request.
            get { return this.Entity != null ? this.Entity.IsFetchForCoastline : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsFetchForCoastline, value))
                    {
                        this.Entity.IsFetchForCoastline = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsFetchForCoastline);
                }
            }
        }

    }
}
