/*
 * Wraps a CountryDetailResponse entity as bindable properties for a WPF view. Six are strings and
 * three are bools. Every property follows the same pattern: the getter returns null or false when
 * no Entity is wrapped, and the setter writes only while an Entity exists. The setter calls
 * AddConditionalIsDirty only when the new value differs from the stored one and then raises
 * PropertyChanged. The class has no logic of its own beyond this pass-through; change tracking and
 * notification come from BaseEntityWrapper.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Maintainer;
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.UserControls.MiscUserControls.PictureUpload;
using EvraTo.Framework.Resource.UserControls.MiscUserControls.AttachmentUpload;
using System.Windows.Documents.Serialization;
using EvraTo.DataServices.ShipSure.DAL;
using Newtonsoft.Json;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Each property reads and writes the wrapped Entity directly, with no local fields, so this
    /// wrapper always reflects the entity's current values.
    /// </summary>
    public class CountryDetailResponseViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Maintainer.CountryDetailResponse>
    {

        /// <summary>
        /// CountryId
        /// </summary>
        public string CountryId
        {
            // Null is returned while no entity is wrapped, so bindings can read before one is
            // attached.
            get { return Entity == null ? null : Entity.CountryId; }
            set
            {
                // Assignments made while no entity is wrapped are dropped silently and raise no
                // notification.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so only a real change writes to the
                    // entity and calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    // PropertyChanged is raised even when the value was unchanged, so bound
                    // controls refresh after every assignment while an entity is present.
                    RaisePropertyChanged(() => this.CountryId);
                }
            }
        }
        /// <summary>
        /// CountryName
        /// </summary>
        public string CountryName
        {
            get { return Entity == null ? null : Entity.CountryName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CountryName);
                }
            }
        }
        /// <summary>
        /// Continent
        /// </summary>
        public string Continent
        {
            get { return Entity == null ? null : Entity.Continent; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Continent, value))
                    {
                        Entity.Continent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Continent);
                }
            }
        }
        /// <summary>
        /// Region
        /// </summary>
        public string Region
        {
            get { return Entity == null ? null : Entity.Region; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Region, value))
                    {
                        Entity.Region = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Region);
                }
            }
        }
        /// <summary>
        /// OwningCountry
        /// </summary>
        public string OwningCountry
        {
            get { return Entity == null ? null : Entity.OwningCountry; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OwningCountry, value))
                    {
                        Entity.OwningCountry = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OwningCountry);
                }
            }
        }
        /// <summary>
        /// IsRequireFlagCertificate
        /// </summary>
        public bool IsRequireFlagCertificate
        {
            // default(bool) is false, so with no entity this flag reads as not required.
            get { return Entity == null ? default(bool) : Entity.IsRequireFlagCertificate; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the two bools by value, so setting false over false
                    // neither writes nor calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.IsRequireFlagCertificate, value))
                    {
                        Entity.IsRequireFlagCertificate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsRequireFlagCertificate);
                }
            }
        }
        /// <summary>
        /// IsActive
        /// </summary>
        public bool IsActive
        {
            // Reads as false, meaning inactive, while no entity is wrapped. A bound checkbox
            // therefore shows unchecked rather than failing.
            get { return Entity == null ? default(bool) : Entity.IsActive; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsActive);
                }
            }
        }
        /// <summary>
        /// NearestCrewManagementOffice
        /// </summary>
        public string NearestCrewManagementOffice
        {
            get { return Entity == null ? null : Entity.NearestCrewManagementOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NearestCrewManagementOffice, value))
                    {
                        Entity.NearestCrewManagementOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NearestCrewManagementOffice);
                }
            }
        }
        /// <summary>
        /// IsCountryAlertAdded
        /// </summary>
        public bool IsCountryAlertAdded
        {
            // Like the other flags, this reads false when no entity is wrapped, so it cannot be
            // told apart from an entity whose flag is false.
            get { return Entity == null ? default(bool) : Entity.IsCountryAlertAdded; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCountryAlertAdded, value))
                    {
                        Entity.IsCountryAlertAdded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCountryAlertAdded);
                }
            }
        }
        /// <summary>
        /// OwningCountryName
        /// </summary>
        public string OwningCountryName
        {
            // OwningCountryName is stored separately from OwningCountry, and changing one does not
            // update or notify the other.
            get { return Entity == null ? null : Entity.OwningCountryName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OwningCountryName, value))
                    {
                        Entity.OwningCountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OwningCountryName);
                }
            }
        }


        

    }
}
