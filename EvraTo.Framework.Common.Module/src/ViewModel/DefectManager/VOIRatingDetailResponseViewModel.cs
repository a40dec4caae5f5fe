/*
 * Wraps one VOI rating result for a vessel and turns it into a landing-page tile. The wrapped
 * entity supplies the vessel id, rating id, rating and count. OnInitialised builds a parameter
 * dictionary once, derives a display color from the rating, and rebuilds VOIRatingType, whose
 * command forwards a click to whatever handler ActionCommandMethod holds at that moment. Cleanup
 * drops the handler, the tile and the dictionary before the base cleanup runs.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public partial class VOIRatingDetailResponseViewModel : BaseEntityWrapper<VOIRatingDetailResponse>
    {
        #region Fields

        /// <summary>
        /// Assigned only by the vessel-name constructor, and only after the dictionary has been
        /// built, so the dictionary first holds a null VesselName.
        /// </summary>
        private string _vesselName;
        private List<string> _voiRatings;

        #endregion

        public string VesselId
        {
            get => Entity != null ? Entity.VesselId : null;
            set
            {
                if (Entity != null)
                {
                    // Every setter in this class follows one pattern: the changing hook may
                    // rewrite the value by reference, the entity is written and marked dirty only
                    // on a real change, and the notification fires on every set while an entity
                    // exists.
                    OnVesselIdChanging(ref value);
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VOIRatingId
        {
            get => Entity != null ? Entity.VOIRatingId : null;
            set
            {
                if (Entity != null)
                {
                    OnVOIRatingIdChanging(ref value);
                    if (!Equals(Entity.VOIRatingId, value))
                    {
                        Entity.VOIRatingId = value;
                        AddConditionalIsDirty();
                        OnVOIRatingIdChanged();
                    }
                    RaisePropertyChanged(() => VOIRatingId);
                }
            }
        }

        public int VOIRating
        {
            // Reads as 0 when there is no entity, and OnInitialised maps 0 to an empty color.
            get => Entity != null ? Entity.VOIRating : 0;
            set
            {
                if (Entity != null)
                {
                    OnVOIRatingChanging(ref value);
                    if (!Equals(Entity.VOIRating, value))
                    {
                        Entity.VOIRating = value;
                        AddConditionalIsDirty();
                        OnVOIRatingChanged();
                    }
                    RaisePropertyChanged(() => VOIRating);
                }
            }
        }

        public int Count
        {
            get => Entity != null ? Entity.Count : 0;
            set
            {
                if (Entity != null)
                {
                    OnCountChanging(ref value);
                    if (!Equals(Entity.Count, value))
                    {
                        Entity.Count = value;
                        AddConditionalIsDirty();
                        OnCountChanged();
                    }
                    RaisePropertyChanged(() => Count);
                }
            }
        }

        public string VOIRatingColor
        {
            get => Entity != null ? Entity.VOIRatingColor : null;
            set
            {
                if (Entity != null)
                {
                    OnVOIRatingColorChanging(ref value);
                    if (!Equals(Entity.VOIRatingColor, value))
                    {
                        Entity.VOIRatingColor = value;
                        AddConditionalIsDirty();
                        OnVOIRatingColorChanged();
                    }
                    RaisePropertyChanged(() => VOIRatingColor);
                }
            }
        }
        /// <summary>
        /// Read when the tile is clicked, not captured earlier, so it can be assigned after
        /// construction and still be called.
        /// </summary>
        public System.Action<LandingPageDetails> ActionCommandMethod;
        private Dictionary<string, object> _paramters;

        /// <summary>
        /// Shared by reference with the tile's ParametersData, so any edit to this dictionary also
        /// shows up in the tile.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get => _paramters;
            set => Set(() => Paramters, ref _paramters, value);
        }

        /// <summary>
        /// Wraps a fresh response, so this OnInitialised sees rating 0: the color becomes empty and
        /// the tile description reads "VOI 0".
        /// </summary>
        public VOIRatingDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
            new VOIRatingDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        public VOIRatingDetailResponseViewModel(VOIRatingDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VOIRatingDetailResponseViewModel(VOIRatingDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs for every entity-taking constructor, including the vessel-name one through the
            // chain, before _vesselName is assigned.
            this.OnInitialised();
        }


        public VOIRatingDetailResponseViewModel(VOIRatingDetailResponse entity, INavigationContext context,
            string vesselName) : this(entity, context)
        {
            _vesselName = vesselName;
            // OnInitialised can run again here after the chained constructor, but the parameter
            // dictionary is built only once because of the null check inside, so the vessel name
            // is set in it here.
            Paramters["VesselName"] = _vesselName;
            OnInitialised();
        }

        public void OnInitialised()
        {
            // Built once per instance, and values are copied now, so later changes to VesselId or
            // VOIRatingId do not reach the dictionary.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
                // The tile takes rating ids as a list; here the list always holds exactly this one
                // id.
                List<string> voiIdsList = new List<string>()
                {
                    VOIRatingId,
                };
                Paramters.Add("VesselId", VesselId);
                Paramters.Add("VesselName", _vesselName);
                Paramters.Add("IsVesselClickedKey", true);
                Paramters.Add("VOIId", voiIdsList);
            }

            // Maps ratings 1 to 5 to fixed colors and anything else to an empty string; for
            // example, rating 2 gives "#FF8A27". It writes the entity field directly, bypassing
            // the VOIRatingColor setter, so no dirty flag or change notification results.
            Entity.VOIRatingColor = VOIRating == 1 ? "#FF0000" : VOIRating == 2 ? "#FF8A27" : VOIRating == 3 ? "#FFCF26" : VOIRating == 4 ? "#52A829" : VOIRating == 5 ? "#2B6D0B" : string.Empty;
            #region Voi Rating
            // A new tile replaces the previous one on each call, and Count and the description are
            // snapshots; for example, rating 4 with count 7 gives a tile showing 7 with the
            // description "VOI 4".
            VOIRatingType = new LandingPageDetails
            {
                CommandData = (details) => ActionMethod(details),

                ValueData = Count,
                Description = "VOI " + VOIRating.ToString(),
                Id = VOIRatingId,
                ParametersData = Paramters,
                Type = DefectManagerType.VOITypes,               
            };
            #endregion
        }

        public void ActionMethod(LandingPageDetails details)
        {
            // Does nothing when no handler is set.
            ActionCommandMethod?.Invoke(details);
        }
        public override void Cleanup()
        {

            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            if (VOIRatingType != null)
            {
                VOIRatingType.Cleanup();
                VOIRatingType = null;
            }

            if (Paramters != null)
            {
                // Cleared as well as dropped, so any other holder of this same dictionary instance
                // sees it empty.
                Paramters.Clear();
                Paramters = null;
            }
            // Runs last, after this class has released its own references.
            base.Cleanup();
        }
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVOIRatingIdChanging(ref string value);
        partial void OnVOIRatingIdChanged();
        partial void OnVOIRatingChanging(ref int value);
        partial void OnVOIRatingChanged();
        partial void OnCountChanging(ref int value);
        partial void OnCountChanged();
        partial void OnVOIRatingColorChanging(ref string value);
        partial void OnVOIRatingColorChanged();

        private LandingPageDetails _vOIRatingType;

        public LandingPageDetails VOIRatingType
        {
            get { return _vOIRatingType; }
            set { Set(() => VOIRatingType, ref _vOIRatingType, value); }
        }
    }
}
