/*
 * Wraps a defect category entity for data binding and exposes it as a landing-page tile. Each
 * property setter writes through to the wrapped entity, marks the view model dirty only on a real
 * change, and raises a change notification, doing nothing at all when there is no entity.
 * Construction fills a parameter dictionary and builds the tile from the current id, category name
 * and count. The tile's command goes through ActionMethod to whatever handler is assigned to
 * ActionCommandMethod. Cleanup releases the handler, the tile and the dictionary before calling
 * the base cleanup.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using Telerik.Windows.Controls.Navigation;
using System;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using System.Windows;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism;
using DefectCategory = EvraTo.Contracts.Custom.DefectManager.DefectCategory;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public partial class DefectCategoryViewModel : BaseEntityWrapper<DefectCategory>
    {
        #region Actions
        /// <summary>
        /// Handler that the tile's command forwards to. While it is null, activating the tile does
        /// nothing.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        #endregion
        #region Properties
        /// <summary>
        /// Set only by the vessel-name constructor. Every other constructor leaves it null, so
        /// their VesselName parameter is null.
        /// </summary>
        private string _vesselName;
        #region VesselId
        /// <summary>
        /// The same setter pattern is used by every entity property. A Changing hook may rewrite
        /// the value by ref before the comparison. The entity is written, marked dirty and given a
        /// Changed hook only when the value differs.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Partial method: if no implementation exists, the call is removed and the
                    // value passes through unchanged.
                    OnVesselIdChanging(ref value);

                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        this.AddConditionalIsDirty();

                        this.OnVesselIdChanged();
                    }

                    // Raised even when the value was equal, so bindings are refreshed on every
                    // assignment while an entity exists.
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        #endregion

        #region CategoryId
        public string CategoryId
        {
            get
            {
                return Entity != null ? Entity.CategoryId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnCategoryIdChanging(ref value);

                    if (!object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        this.AddConditionalIsDirty();

                        this.OnCategoryIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.CategoryId);
                }
            }
        }

        #endregion
        #region Category
        public string Category
        {
            get
            {
                return Entity != null ? Entity.Category : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnCategoryChanging(ref value);

                    if (!object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        this.AddConditionalIsDirty();

                        this.OnCategoryChanged();
                    }

                    this.RaisePropertyChanged(() => this.Category);
                }
            }
        }

        #endregion
        #region Count
        /// <summary>
        /// Without an entity the getter returns 0. object.Equals boxes both ints and compares them
        /// by value, so 5 and 5 count as unchanged.
        /// </summary>
        public int Count
        {
            get
            {
                return Entity != null ? Entity.Count : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    OnCountChanging(ref value);
                    if (!object.Equals(Entity.Count, value))
                    {
                        Entity.Count = value;
                        this.AddConditionalIsDirty();

                        this.OnCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.Count);
                }
            }
        }

        #endregion
        #region Paramters
        private Dictionary<string, object> _paramters;
        /// <summary>
        /// The tile's ParametersData holds this same dictionary instance, so writes to it are
        /// visible through the tile. Its VesselId entry is a copy taken when the dictionary is
        /// built and does not follow later changes.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            set { Set(() => Paramters, ref _paramters, value); }
        }

        #endregion
        #region CategoryType
        /// <summary>
        /// The landing-page tile that shows this category and its count.
        /// </summary>
        private LandingPageDetails _categoryType;
        public LandingPageDetails CategoryType
        {
            get { return _categoryType; }
            set { Set(() => CategoryType, ref _categoryType, value); }
        }

        #endregion

        #endregion
        #region Constructors

        /// <summary>
        /// Wraps a new empty entity, so the tile starts with a count of 0 and null text values.
        /// </summary>
        public DefectCategoryViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new DefectCategory(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        public DefectCategoryViewModel(EvraTo.Contracts.Custom.DefectManager.DefectCategory entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Every entity-taking constructor passes through here, so OnInitialised runs once before
        /// any outer constructor body.
        /// </summary>
        public DefectCategoryViewModel(EvraTo.Contracts.Custom.DefectManager.DefectCategory entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Trace: the chained constructor runs OnInitialised with a null _vesselName, which stores
        /// VesselName = null. This body then overwrites that key and calls OnInitialised again,
        /// which keeps the dictionary but builds a fresh tile.
        /// </summary>
        public DefectCategoryViewModel(EvraTo.Contracts.Custom.DefectManager.DefectCategory entity, INavigationContext context, string vesselName) : this(
            entity, context)
        {
            _vesselName = vesselName;
            Paramters["VesselName"] = _vesselName;
            this.OnInitialised();
        }

        private void OnInitialised()
        {
            // The null check keeps a repeated call from adding the same keys twice, which
            // Dictionary.Add would reject with an exception. The vessel-name constructor sets
            // VesselName in the existing dictionary before its second call.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
                Paramters.Add("VesselId", VesselId);
                Paramters.Add("VesselName", _vesselName);
                Paramters.Add("IsVesselClickedKey", true);
            }
            // The tile copies Count, Category and CategoryId at this moment. Later property
            // changes do not update ValueData, Description or Id.
            this.CategoryType = new LandingPageDetails()
            {
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                ValueData = this.Count,
                Description = this.Category,
                Id = this.CategoryId,
                ParametersData = Paramters,
                Type = Data.Enumerations.DefectManagerType.CategoryType
            };
        }
        #endregion

        #region Methods
        /// <summary>
        /// Bound to the tile's CommandData. It decouples the tile from the handler, which can be
        /// assigned or replaced after construction.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod.Invoke(details);
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Drops the handler first so that no tile command reaches it during teardown. Then it
        /// cleans the tile and the dictionary before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            if (CategoryType != null)
            {
                CategoryType.Cleanup();
                CategoryType = null;
            }
            if (Paramters != null)
            {
                // Clearing before releasing also empties the dictionary for any other holder of
                // the same instance.
                Paramters.Clear();
                Paramters = null;
            }
            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Optional partial hooks around each property change. Changing hooks can alter the
        /// incoming value, and Changed hooks run only after the entity was updated.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnCategoryIdChanging(ref string value);
        partial void OnCategoryIdChanged();
        partial void OnCategoryChanging(ref string value);
        partial void OnCategoryChanged();
        partial void OnCountChanging(ref int value);
        partial void OnCountChanged();
    }

}
