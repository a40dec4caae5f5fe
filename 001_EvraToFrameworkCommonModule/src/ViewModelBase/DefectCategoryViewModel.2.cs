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
using EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a DefectCategory and builds the CategoryType landing-page tile from its count, name
    /// and id.
    /// </summary>
    public class DefectCategoryViewModel : BaseEntityWrapper<DefectCategory>
    {
        #region Properties
        /// <summary>
        /// Invoked through ActionMethod when the tile's command fires. If it is left null, the
        /// command does nothing.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// Built in OnInitialised, which copies Count and Category at that moment. Later changes to
        /// those properties do not update the tile.
        /// </summary>
        public LandingPageDetails CategoryType { get; set; }

        private string _vesselName;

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
        /// Created only when still null, and shared by reference with CategoryType.ParametersData.
        /// </summary>
        private Dictionary<string, object> _paramters;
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
        /// This second call rebuilds CategoryType, but Paramters already exists, so it is not
        /// refilled.
        /// </summary>
        public DefectCategoryViewModel(DefectCategory entity, INavigationContext context, string vesselName) : this(entity, context)
        {
            _vesselName = vesselName;
            OnInitialised();
        }

        public DefectCategoryViewModel(DefectCategory entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public DefectCategoryViewModel(INavigationContext context) : this(context, true) { }
        public DefectCategoryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DefectCategory(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Neither OnInitialised nor OnCreated runs, so CategoryType and Paramters stay null.
        /// </summary>
        public DefectCategoryViewModel() { }
        #endregion

        #region Methods
        private void OnInitialised()
        {
            // An existing dictionary is kept as is. The three keys are added only on first
            // creation.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
                Paramters.Add("VesselId", VesselId);
                Paramters.Add("VesselName", _vesselName);
                Paramters.Add("IsVesselClickedKey", true);
            }

            // The command points to ActionMethod rather than to the handler itself. This means a
            // handler assigned after construction is still called.
            CategoryType = new LandingPageDetails
            {
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                ValueData = Count,
                Description = Category,
                Id = CategoryId,
                ParametersData = Paramters,
                Type = DefectManagerType.CategoryType
            };
        }

        private void OnCreated()
        {
        }

        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }


        /// <summary>
        /// The handler and tile are released before base.Cleanup. The dictionary is cleared in
        /// place, so anything still holding the same instance sees it empty.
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
                Paramters.Clear();
                Paramters = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
