/*
 * Presents a MapLabelResponse's description, coordinate XML, latitude, longitude and type as
 * bindable properties backed by the wrapped Entity. When no entity is wrapped, getters return null
 * for the strings and 0 for the two doubles. Setters store a changed value, call
 * AddConditionalIsDirty and then RaisePropertyChanged. They do nothing at all while Entity is
 * null.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement.Map;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MapLabelResponseViewModel : BaseEntityWrapper<MapLabelResponse>
    {

        public string Description 
        {
            get { return this.Entity != null ? this.Entity.Description : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        public string CoordinateXml 
        {
            // CoordinateXml is passed through as an opaque string. Nothing here parses it or keeps
            // it in step with Latitude and Longitude, so each must be set on its own.
            get { return this.Entity != null ? this.Entity.CoordinateXml : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoordinateXml, value))
                    {
                        this.Entity.CoordinateXml = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoordinateXml);
                }
            }
        }

        public double Latitude 
        {
            // A missing entity reads as 0, which cannot be told apart from a stored value of 0.
            get { return this.Entity != null ? this.Entity.Latitude : 0; }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed doubles compare through Double.Equals, which treats 0.0 and -0.0 as
                    // equal and NaN as equal to NaN. So replacing 0.0 with -0.0, or NaN with NaN,
                    // neither stores the value nor marks the entity dirty.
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

        public string Type 
        {
            get { return this.Entity != null ? this.Entity.Type : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Type, value))
                    {
                        this.Entity.Type = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Type);
                }
            }
        }

    }
}
