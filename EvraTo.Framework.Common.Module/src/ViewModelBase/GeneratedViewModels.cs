/*
 * Wraps three voyage-reporting contract types in view models built on BaseEntityWrapper, so that
 * bindings read and write the wrapped Entity through change-notifying properties. Each
 * entity-backed setter writes to Entity only when the wrapper holds one. It calls
 * AddConditionalIsDirty only when the value really changes, and then raises PropertyChanged.
 * Constructors come in pairs: the short forms chain to the long ones with isStartMarkingDirty set
 * to true. The forms without an entity build a fresh contract object and pass true instead of
 * false as the third base argument. A few values live in the view model's own fields instead of
 * the entity and go through Set.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Models;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.DataServices.Shared.Interface;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.Framework.Common.Services;
using System.Linq;

#region Other Types

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Exposes four text fields of the wrapped response as bindable properties, plus ActivityId and
    /// VesselId, which are held only in this view model.
    /// </summary>
    public class VoyageActivitySpecificDetailsResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.VoyageReporting.VoyageActivitySpecificDetailsResponse>
    {
        /// <summary>
        /// Backing stores for ActivityId and VesselId; they are never copied into or read from
        /// Entity.
        /// </summary>
        private string _activityId;
        private string _vesselId;

        public string PlkId
        {
            get { return this.Entity != null ? this.Entity.PlkId : default(string); }
            // With no Entity, the assignment is dropped without raising any notification, and the
            // getter keeps returning null.
            set
            {
                if (this.Entity != null)
                {
                    // The static Object.Equals treats two nulls as equal and compares strings by
                    // ordinal value. Setting "abc" over "abc" leaves the dirty state alone, while
                    // setting "ABC" over "abc" calls AddConditionalIsDirty.
                    if (!Object.Equals(this.Entity.PlkId, value))
                    {
                        this.Entity.PlkId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so bound views refresh on every
                    // assignment as long as an Entity exists.
                    RaisePropertyChanged(() => this.PlkId);
                }
            }
        }

        public string PlkTitle
        {
            get { return this.Entity != null ? this.Entity.PlkTitle : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PlkTitle, value))
                    {
                        this.Entity.PlkTitle = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlkTitle);
                }
            }
        }

        public string PlkDescription
        {
            get { return this.Entity != null ? this.Entity.PlkDescription : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PlkDescription, value))
                    {
                        this.Entity.PlkDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlkDescription);
                }
            }
        }

        public string PlkReason
        {
            get { return this.Entity != null ? this.Entity.PlkReason : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PlkReason, value))
                    {
                        this.Entity.PlkReason = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlkReason);
                }
            }
        }

        /// <summary>
        /// Chains to the three-argument form with isStartMarkingDirty true, so callers that do not
        /// specify it get dirty marking from the start.
        /// </summary>
        public VoyageActivitySpecificDetailsResponseViewModel(EvraTo.Contracts.Custom.VoyageReporting.VoyageActivitySpecificDetailsResponse entity, INavigationContext context) : this(entity,context,true) {}

        /// <summary>
        /// An entity supplied by the caller is passed with false as the third base argument; the
        /// fourth and fifth arguments are forwarded or fixed to true.
        /// </summary>
        public VoyageActivitySpecificDetailsResponseViewModel(EvraTo.Contracts.Custom.VoyageReporting.VoyageActivitySpecificDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {}

        public VoyageActivitySpecificDetailsResponseViewModel(INavigationContext context) : this(context,true) {}

        /// <summary>
        /// Creates a new empty response object to wrap and passes true as the third base argument,
        /// unlike the constructor that receives an existing entity.
        /// </summary>
        public VoyageActivitySpecificDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.VoyageReporting.VoyageActivitySpecificDetailsResponse(), context, true, isStartMarkingDirty, true) {}

        /// <summary>
        /// Runs only the base parameterless constructor; no entity or context is supplied here.
        /// </summary>
        public VoyageActivitySpecificDetailsResponseViewModel() {}

        /// <summary>
        /// Set receives the property expression and a ref to the field, so the property name comes
        /// from the lambda instead of a string literal. This setter does not call
        /// AddConditionalIsDirty itself.
        /// </summary>
        public string ActivityId
        {
            get { return this._activityId; }
            set
            {
                this.Set(() => this.ActivityId, ref this._activityId, value);
            }
        }

        public string VesselId
        {
            get { return this._vesselId; }
            set
            {
                this.Set(() => this.VesselId, ref this._vesselId, value);
            }
        }
    }

    /// <summary>
    /// Wraps the lookup code with constructors only and exposes none of its members, so any access
    /// goes through the base Entity.
    /// </summary>
    public class VoyageAttributeLookupCodeViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.DataServices.Shared.Enumerations.VoyageReporting.VoyageAttributeLookupCode>
    {
        public VoyageAttributeLookupCodeViewModel(EvraTo.DataServices.Shared.Enumerations.VoyageReporting.VoyageAttributeLookupCode entity, INavigationContext context) : this(entity,context,true) {}

        public VoyageAttributeLookupCodeViewModel(EvraTo.DataServices.Shared.Enumerations.VoyageReporting.VoyageAttributeLookupCode entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {}

        public VoyageAttributeLookupCodeViewModel(INavigationContext context) : this(context,true) {}

        /// <summary>
        /// The lookup code is created with new() here, the same way the other wrappers create their
        /// default entities.
        /// </summary>
        public VoyageAttributeLookupCodeViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.DataServices.Shared.Enumerations.VoyageReporting.VoyageAttributeLookupCode(), context, true, isStartMarkingDirty, true) {}

        public VoyageAttributeLookupCodeViewModel() {}
    }

    public partial class VoyageEventBadWeatherDetailsWrapperViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.VoyageReporting.VoyageEventBadWeatherDetailsWrapper>
    {

        /// <summary>
        /// Same write-through pattern as the response wrapper: the value is stored on Entity,
        /// AddConditionalIsDirty is called only on an actual change, and the notification is raised
        /// on every set while an Entity exists.
        /// </summary>
        public string CharterWindForce
        {
            get { return this.Entity != null ? this.Entity.CharterWindForce : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CharterWindForce, value))
                    {
                        this.Entity.CharterWindForce = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CharterWindForce);
                }
            }
        }

        public string CharterLengthScale
        {
            get { return this.Entity != null ? this.Entity.CharterLengthScale : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CharterLengthScale, value))
                    {
                        this.Entity.CharterLengthScale = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CharterLengthScale);
                }
            }
        }

        public string CharterSwellLength
        {
            get { return this.Entity != null ? this.Entity.CharterSwellLength : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CharterSwellLength, value))
                    {
                        this.Entity.CharterSwellLength = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CharterSwellLength);
                }
            }
        }

        /// <summary>
        /// PosId and PlaId follow the same write-through rule as the charter fields above.
        /// </summary>
        public string PosId
        {
            get { return this.Entity != null ? this.Entity.PosId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PosId, value))
                    {
                        this.Entity.PosId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PosId);
                }
            }
        }

        public string PlaId
        {
            get { return this.Entity != null ? this.Entity.PlaId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PlaId, value))
                    {
                        this.Entity.PlaId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlaId);
                }
            }
        }

        public VoyageEventBadWeatherDetailsWrapperViewModel(EvraTo.Contracts.Custom.VoyageReporting.VoyageEventBadWeatherDetailsWrapper entity, INavigationContext context) : this(entity,context,true) {}

        /// <summary>
        /// OnInitialised runs after the base constructor has stored the entity. The two-argument
        /// constructors reach it through this(...), but the parameterless one does not call it.
        /// </summary>
        public VoyageEventBadWeatherDetailsWrapperViewModel(EvraTo.Contracts.Custom.VoyageReporting.VoyageEventBadWeatherDetailsWrapper entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { OnInitialised(); }

        public VoyageEventBadWeatherDetailsWrapperViewModel(INavigationContext context) : this(context,true) {}

        /// <summary>
        /// This path also calls OnInitialised, after wrapping a freshly constructed bad-weather
        /// wrapper.
        /// </summary>
        public VoyageEventBadWeatherDetailsWrapperViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.VoyageReporting.VoyageEventBadWeatherDetailsWrapper(), context, true, isStartMarkingDirty, true) { OnInitialised(); }

        public VoyageEventBadWeatherDetailsWrapperViewModel() {}

        /// <summary>
        /// The list is kept in this view model through Set, not in Entity. Replacing the list
        /// raises notification for the property, but this code does not watch changes made inside
        /// the list.
        /// </summary>
        public List<VoyageEventBadWeatherDetailsViewModel> BadWeatherDetails
        {
            get { return this._badWeatherDetails; }
            set
            {
                this.Set(() => this.BadWeatherDetails, ref this._badWeatherDetails, value);
            }
        }
    }
}
#endregion
