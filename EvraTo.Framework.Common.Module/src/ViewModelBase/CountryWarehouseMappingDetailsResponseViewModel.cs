/*
 * Wraps a CountryWarehouseMappingDetailsResponse so a view can bind to its seven string fields,
 * with each property reading straight from Entity and writing back to it. Every setter keeps the
 * same order: confirm Entity exists, compare old and new with Object.Equals, store and call
 * AddConditionalIsDirty only on a difference, then raise a change notice named by the property
 * expression. No value is cached in the wrapper, so a different Entity changes what every getter
 * returns without any further call.
 */
using System;
using System.Runtime.CompilerServices;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CountryWarehouseMappingDetailsResponseViewModel : BaseEntityWrapper<CountryWarehouseMappingDetailsResponse>
    {
        /// <summary>
        /// Same wrapper rules as the other records: a null Entity reads as null and ignores writes,
        /// and only a real change marks the record dirty.
        /// </summary>
        public string CntWarehouseMapId
        {
            get { return Entity == null ? default(string) : Entity.CntWarehouseMapId; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals on strings compares content and treats two nulls as equal, so
                    // setting null over null, or "A" over an equal "A", leaves the record
                    // untouched.
                    if (!Object.Equals(Entity.CntWarehouseMapId, value))
                    {
                        Entity.CntWarehouseMapId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the inner check, so a set with an unchanged value still
                    // notifies bindings; only a missing Entity suppresses the notice.
                    RaisePropertyChanged(() => CntWarehouseMapId);
                }
            }
        }
		
        /// <summary>
        /// Nothing checks the format of CountryId or that it is filled; an empty string is stored
        /// and counts as a change from null.
        /// </summary>
        public string CountryId
        {
            get { return Entity == null ? default(string) : Entity.CountryId; }
            set
            {
                if (Entity != null)
                {
                    // The comparison is ordinal and case-sensitive, so changing "de" to "DE"
                    // counts as an edit and marks the record dirty.
                    if (!Object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }
		
        /// <summary>
        /// Name fields are stored as given, alongside the ids; nothing here keeps them consistent
        /// with CountryId or WarehouseId.
        /// </summary>
        public string CountryName
        {
            get { return Entity == null ? default(string) : Entity.CountryName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryName);
                }
            }
        }
		
        /// <summary>
        /// Continent and WorldRegion are independent fields; setting one neither updates nor
        /// notifies the other or CountryName.
        /// </summary>
        public string Continent
        {
            get { return Entity == null ? default(string) : Entity.Continent; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Continent, value))
                    {
                        Entity.Continent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Continent);
                }
            }
        }
		
        public string WorldRegion
        {
            get { return Entity == null ? default(string) : Entity.WorldRegion; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorldRegion, value))
                    {
                        Entity.WorldRegion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorldRegion);
                }
            }
        }
		
        /// <summary>
        /// Each id setter notifies only its own property name, so a view showing WarehouseName gets
        /// no notice when WarehouseId changes.
        /// </summary>
        public string WarehouseId
        {
            get { return Entity == null ? default(string) : Entity.WarehouseId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WarehouseId, value))
                    {
                        Entity.WarehouseId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WarehouseId);
                }
            }
        }
		
        /// <summary>
        /// The notice is raised after the entity is updated, so handlers reading WarehouseName
        /// already see the new value.
        /// </summary>
        public string WarehouseName
        {
            get { return Entity == null ? default(string) : Entity.WarehouseName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WarehouseName, value))
                    {
                        Entity.WarehouseName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WarehouseName);
                }
            }
        }
    }
}
