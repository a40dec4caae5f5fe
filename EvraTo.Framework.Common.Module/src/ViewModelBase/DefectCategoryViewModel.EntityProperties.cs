/*
 * Wraps a DefectCategory entity so the landing page can show it as a clickable tile. Each
 * entity-backed setter writes through to the entity, marks it dirty only when the value really
 * changes, and raises a change notice whenever an entity is present. Every constructor except the
 * parameterless one ends in OnInitialised, which reads VesselId, Count, Category and CategoryId at
 * that moment to fill Paramters and build the tile. The vessel-name overload must store the name
 * after the chained constructor has run, then initialise a second time.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using EvraTo.Contracts.Custom;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a DefectCategory and builds the CategoryType landing-page tile from its count, name
    /// and id.
    /// </summary>
    public partial class DefectCategoryViewModel : BaseEntityWrapper<DefectCategory>
    {

        #region Properties

        /// <summary>
        /// Built in OnInitialised, which copies Count and Category at that moment. Later changes to
        /// those properties do not update the tile.
        /// </summary>
        public LandingPageDetails CategoryType { get; set; }

        /// <summary>
        /// OnInitialised copies this into Paramters["VesselId"] only when it first creates the
        /// dictionary, so a later change here never reaches the parameters a tile click passes on.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string CategoryId
        {
            get { return Entity != null ? Entity.CategoryId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CategoryId);
                }
            }
        }

        public string Category
        {
            get { return Entity != null ? Entity.Category : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Category);
                }
            }
        }

        /// <summary>
        /// With no entity this reads 0. Object.Equals compares the boxed ints by value, so
        /// assigning the same number does not mark the record dirty, though it still raises the
        /// notice.
        /// </summary>
        public int Count
        {
            get { return Entity != null ? Entity.Count : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Count, value))
                    {
                        Entity.Count = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Count);
                }
            }
        }
        /// <summary>
        /// Set raises a notice only when a different dictionary is assigned. Changing keys inside
        /// it, as the vessel-name constructor does, raises nothing.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            set { Set(() => Paramters, ref _paramters, value); }
        }
        #endregion

        #region Constructors
        public DefectCategoryViewModel(DefectCategory entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// The chained constructor has already run OnInitialised before the vessel name is stored.
        /// This second call rebuilds CategoryType, and the existing Paramters gets the vessel name
        /// first.
        /// </summary>
        public DefectCategoryViewModel(DefectCategory entity, INavigationContext context, string vesselName) : this(entity, context)
        {
            _vesselName = vesselName;
            // The indexer overwrites the VesselName entry that the first initialisation stored
            // from a still-null field; calling Add here would throw on the duplicate key.
            Paramters["VesselName"] = _vesselName;
            OnInitialised();
        }

        /// <summary>
        /// OnInitialised runs as soon as the base wrapper holds the entity, so the tile reflects
        /// the entity's values as they are at construction.
        /// </summary>
        public DefectCategoryViewModel(DefectCategory entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public DefectCategoryViewModel(INavigationContext context) : this(context, true) { }
        public DefectCategoryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DefectCategory(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised on this path only, and its body is empty.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Neither OnInitialised nor OnCreated runs, so CategoryType and Paramters stay null.
        /// </summary>
        public DefectCategoryViewModel() { }

        #endregion
        #region Methods

        private void OnCreated()
        {
        }
        #endregion
    }
}
