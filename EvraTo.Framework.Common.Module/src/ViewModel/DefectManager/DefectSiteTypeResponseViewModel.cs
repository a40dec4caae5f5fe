namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using System;
    using System.Collections.Generic;
    using EvraTo.Framework.Common.Model.Marine.DefectManager;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using ViewModelBase;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

    /// <summary>
    /// Class DefectSiteTypeResponseViewModel.
    /// Implements the <see cref="EvraTo.Framework.Common.ViewModel.BaseEntityWrapper{EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSiteTypeResponse}" />
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseEntityWrapper{EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSiteTypeResponse}" />
    public partial class DefectSiteTypeResponseViewModel : BaseEntityWrapper<DefectSiteTypeResponse>
    {
        /// <summary>
        /// The action command method
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// The vessel name
        /// </summary>
        private string _vesselName;

        /// <summary>
        /// Gets or sets the vessel identifier.
        /// </summary>
        /// <value>The vessel identifier.</value>
        public string VesselId
        {
            get
            {
                // With no entity, the getter returns null and the setter does nothing, not even
                // raise a change.
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The partial hook may rewrite the value before it is compared. Dirty marking
                    // and the Changed hook run only on a real change, while the property change is
                    // raised every time.
                    OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the site type identifier.
        /// </summary>
        /// <value>The site type identifier.</value>
        public string SiteTypeId
        {
            get
            {
                return Entity != null ? Entity.SiteTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnSiteTypeIdChanging(ref value);
                    if (!object.Equals(Entity.SiteTypeId, value))
                    {
                        Entity.SiteTypeId = value;
                        AddConditionalIsDirty();
                        OnSiteTypeIdChanged();
                    }
                    RaisePropertyChanged(() => SiteTypeId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the site.
        /// </summary>
        /// <value>The type of the site.</value>
        public string SiteType
        {
            get
            {
                return Entity != null ? Entity.SiteType : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnSiteTypeChanging(ref value);
                    if (!object.Equals(Entity.SiteType, value))
                    {
                        Entity.SiteType = value;
                        AddConditionalIsDirty();
                        OnSiteTypeChanged();
                    }
                    RaisePropertyChanged(() => SiteType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the count.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get
            {
                // With no entity, Count reads as 0.
                return Entity != null ? Entity.Count : 0;
            }
            set
            {
                if (Entity != null)
                {
                    OnCountChanging(ref value);
                    if (!object.Equals(Entity.Count, value))
                    {
                        Entity.Count = value;
                        AddConditionalIsDirty();
                        OnCountChanged();
                    }
                    RaisePropertyChanged(() => Count);
                }
            }
        }

        /// <summary>
        /// The paramters
        /// </summary>
        private Dictionary<string, object> _paramters;

        /// <summary>
        /// Gets or sets the paramters.
        /// </summary>
        /// <value>The paramters.</value>
        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            // The dictionary is also handed to the tile as ParametersData, so replacing it here
            // does not update a tile that was already built.
            set { Set(() => Paramters, ref _paramters, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectSiteTypeResponseViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public DefectSiteTypeResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DefectSiteTypeResponse(), context, true, isStartMarkingDirty, true)
        {
            // This constructor wraps an empty entity, so the tile starts with a null VesselId,
            // SiteType and SiteTypeId and a Count of 0.
            OnCreated();
            OnInitialised();
        }

        public DefectSiteTypeResponseViewModel(DefectSiteTypeResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public DefectSiteTypeResponseViewModel(DefectSiteTypeResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectSiteTypeResponseViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        /// <param name="vesselName">The vessel name.</param>
        public DefectSiteTypeResponseViewModel(DefectSiteTypeResponse entity, INavigationContext context, string vesselName)
            : this(entity, context)
        {
            _vesselName = vesselName;
            Paramters["VesselName"] = _vesselName;
            OnInitialised();
        }

        /// <summary>
        /// Called when [initialised].
        /// </summary>
        private void OnInitialised()
        {
            // Parameters are created only once, so a second call keeps the first VesselId; the
            // vessel-name constructor sets VesselName before it.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
                Paramters.Add("VesselId", VesselId);
                Paramters.Add("VesselName", _vesselName);
                Paramters.Add("IsVesselClickedKey", true);
            }
            // The tile copies Count, SiteType and SiteTypeId at this moment. Later changes to
            // those properties do not reach it.
            PlannedForType = new LandingPageDetails()
            {
                CommandData = ActionMethod,
                ValueData = Count,
                Description = SiteType,
                Id = SiteTypeId,
                ParametersData = Paramters,
                Type = DefectManagerType.PlannedForType
            };
        }

        /// <summary>
        /// Actions the method.
        /// </summary>
        /// <param name="details">The details.</param>
        public void ActionMethod(LandingPageDetails details)
        {
            // With no handler assigned, a click on the tile does nothing.
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }

        /// <summary>
        /// Cleanups the resources.
        /// </summary>
        public override void Cleanup()
        {
            // unregister command
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            if (PlannedForType != null)
            {
                // The tile holds the parameter dictionary, so it is cleaned up before the
                // dictionary is cleared.
                PlannedForType.Cleanup();
                PlannedForType = null;
            }
            if (Paramters != null)
            {
                Paramters.Clear();
                Paramters = null;
            }
            base.Cleanup();
        }
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnSiteTypeIdChanging(ref string value);
        partial void OnSiteTypeIdChanged();
        partial void OnSiteTypeChanging(ref string value);
        partial void OnSiteTypeChanged();
        partial void OnCountChanging(ref int value);
        partial void OnCountChanged();

        private LandingPageDetails _plannedForType;

        public LandingPageDetails PlannedForType
        {
            get { return _plannedForType; }
            set { Set(() => PlannedForType, ref _plannedForType, value); }
        }
    }
}
