/*
 * Keeps one rank line of a defect work order in step with its entity and its rank lookup. The
 * entity-backed string properties all share one setter: run the Changing hook, compare, write to
 * the entity, mark dirty, run the Changed hook, then raise PropertyChanged. Every hook in this
 * part is empty. The lookup callback assigns RnkId and RankDescription through those same setters,
 * so a pick marks the row dirty and refreshes the properties that validation watches. RankLookup,
 * IsReadOnly and IsDuplicate live only on the view model. Only the constructors that take a
 * navigation context run OnInitialised.
 */
using EvraTo.DataServices.Shared.Contracts.Crew;

using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager
{
    /// <summary>
    /// Wraps one rank line of a defect work order: a rank picked through a lookup, plus man-hours.
    /// It checks for a missing rank, a duplicate rank, and blank or non-positive hours.
    /// </summary>
    public partial class HDMReportWorkOrderRankViewModel : BaseEntityWrapper<Contracts.Custom.HotelDefectManager.HDMReportWorkOrderRank>
    {

        #region Properties

        /// <summary>
        /// A non-blank HwrId present when OnInitialised runs is what opens the row read-only.
        /// </summary>
        public string HwrId
        {
            get { return Entity != null ? Entity.HwrId : null; }
            set
            {
                if (Entity != null)
                {
                    OnHwrIdChanging(ref value);

                    // With two arguments, unqualified Equals binds to the static object.Equals, so
                    // null over null or an equal string counts as no change and leaves the row
                    // clean.
                    if (!Equals(Entity.HwrId, value))
                    {
                        Entity.HwrId = value;
                        AddConditionalIsDirty();

                        OnHwrIdChanged();
                    }
                    // Raised even when the value is unchanged, so a binding re-reads the stored
                    // value.
                    RaisePropertyChanged(() => this.HwrId);
                }
            }
        }
        public string HrwId
        {
            get { return Entity != null ? Entity.HrwId : null; }
            set
            {
                if (Entity != null)
                {
                    OnHrwIdChanging(ref value);

                    if (!Equals(Entity.HrwId, value))
                    {
                        Entity.HrwId = value;
                        AddConditionalIsDirty();

                        OnHrwIdChanged();
                    }
                    RaisePropertyChanged(() => this.HrwId);
                }
            }
        }
        /// <summary>
        /// Normally written by the rank lookup callback rather than typed. Validation rejects null,
        /// empty and whitespace-only values.
        /// </summary>
        public string RnkId
        {
            get { return Entity != null ? Entity.RnkId : null; }
            set
            {
                if (Entity != null)
                {
                    OnRnkIdChanging(ref value);

                    if (!Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();

                        OnRnkIdChanged();
                    }
                    RaisePropertyChanged(() => this.RnkId);
                }
            }
        }
        /// <summary>
        /// The duplicate-rank message is attached to this property, and it shows only while this
        /// text is non-blank and IsDuplicate is true.
        /// </summary>
        public string RankDescription
        {
            get { return Entity != null ? Entity.RankDescription : null; }
            set
            {
                if (Entity != null)
                {
                    OnRankDescriptionChanging(ref value);

                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();

                        OnRankDescriptionChanged();
                    }
                    RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }
        public string RankShortCode
        {
            get { return Entity != null ? Entity.RankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    OnRankShortCodeChanging(ref value);

                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();

                        OnRankShortCodeChanged();
                    }
                    RaisePropertyChanged(() => this.RankShortCode);
                }
            }
        }
        public string HmrId
        {
            get { return Entity != null ? Entity.HmrId : null; }
            set
            {
                if (Entity != null)
                {
                    OnHmrIdChanging(ref value);

                    if (!Equals(Entity.HmrId, value))
                    {
                        Entity.HmrId = value;
                        AddConditionalIsDirty();

                        OnHmrIdChanged();
                    }
                    RaisePropertyChanged(() => this.HmrId);
                }
            }
        }

        /// <summary>
        /// Set once by InitialiseRankLookup. Replacing it with a lookup built elsewhere drops the
        /// callback that copies the picked rank into RnkId and RankDescription.
        /// </summary>
        public RankLookupControlViewModel RankLookup
        {
            get => _rankLookup;
            set
            {
                // MVVM Light's Set raises PropertyChanged only when the reference actually
                // changes.
                Set(() => RankLookup, ref _rankLookup, value);
            }
        }

        /// <summary>
        /// Backed by a field only, so setting it never touches the entity or the dirty state.
        /// </summary>
        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                Set(() => IsReadOnly, ref _isReadOnly, value);
            }
        }

        /// <summary>
        /// This part only ever clears the flag, in the lookup callback. The RankDescription
        /// validation reads it.
        /// </summary>
        public bool IsDuplicate
        {
            get => _isDuplicate;
            set
            {
                Set(() => IsDuplicate, ref _isDuplicate, value);
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Chains with dirty marking switched on from the start.
        /// </summary>
        public HDMReportWorkOrderRankViewModel(Contracts.Custom.HotelDefectManager.HDMReportWorkOrderRank entity, Services.INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity, so the third base argument is false and OnCreated is not
        /// called.
        /// </summary>
        public HDMReportWorkOrderRankViewModel(Contracts.Custom.HotelDefectManager.HDMReportWorkOrderRank entity, Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }
        public HDMReportWorkOrderRankViewModel(Services.INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new blank entity, with true as the third base argument. OnCreated runs before
        /// OnInitialised, so anything it puts on the entity is in place when IsReadOnly is read
        /// from HwrId.
        /// </summary>
        public HDMReportWorkOrderRankViewModel(Services.INavigationContext context, bool isStartMarkingDirty) : base(new Contracts.Custom.HotelDefectManager.HDMReportWorkOrderRank(), context, true, isStartMarkingDirty)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so RankLookup stays null, IsReadOnly stays false and no validations
        /// are registered.
        /// </summary>
        public HDMReportWorkOrderRankViewModel()
        {
        }

        #endregion Constructors

        #region On Methods

        /// <summary>
        /// Empty hook. It runs only on the blank-entity path.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// The lookup is built first because its callback writes RnkId and RankDescription.
        /// Validations are added last, after IsReadOnly is set.
        /// </summary>
        private void OnInitialised()
        {
            InitialiseRankLookup();

            // A row whose entity already has a non-blank HwrId opens read-only. This is evaluated
            // once, so a later change to HwrId does not update it.
            IsReadOnly = !string.IsNullOrWhiteSpace(HwrId);

            CreateValidations();
        }

        /// <summary>
        /// The Changing and Changed hooks from here down are all empty, so each setter stores the
        /// value exactly as given. Code added to a Changing hook can rewrite the value by ref
        /// before it is compared and stored.
        /// </summary>
        private void OnHmrIdChanged()
        {
        }

        private void OnHmrIdChanging(ref string value)
        {
        }

        private void OnRankShortCodeChanged()
        {
        }

        private void OnRankShortCodeChanging(ref string value)
        {
        }

        private void OnHwrIdChanging(ref string value)
        {
        }

        private void OnHwrIdChanged()
        {
        }

        private void OnHrwIdChanging(ref string value)
        {
        }

        private void OnHrwIdChanged()
        {
        }

        private void OnRnkIdChanging(ref string value)
        {
        }

        private void OnRnkIdChanged()
        {
        }

        /// <summary>
        /// Called by the ManHours setter in the other part of this class.
        /// </summary>
        private void OnManHoursChanging(ref decimal? value)
        {
        }

        private void OnManHoursChanged()
        {
        }

        private void OnRankDescriptionChanged()
        {
        }

        private void OnRankDescriptionChanging(ref string value)
        {
        }

        #endregion On Methods

        #region Methods

        /// <summary>
        /// Uses NavigationContext, so this must run after the base constructor has supplied it.
        /// That holds because only OnInitialised calls this method.
        /// </summary>
        private void InitialiseRankLookup()
        {
            // The callback copies only RnkId and RankDescription. RankShortCode and HmrId keep
            // whatever the entity held.
            RankLookup =
                new RankLookupControlViewModel(NavigationContext, (BaseScrollItem<SearchCrewRankResponse> selectedRank) =>
                {
                    // A scroll item whose Entity is null is handled like a cleared lookup.
                    if (selectedRank != null && selectedRank.Entity != null)
                    {
                        // Assigned through the properties rather than the entity so that dirty
                        // marking and change notification both apply.
                        RnkId = selectedRank.Entity.RankId;
                        RankDescription = selectedRank.Entity.RankDescription;
                    }
                    else
                    {
                        // Clearing the lookup blanks both fields, and the RnkId validation then
                        // reports a missing rank.
                        RnkId = null;
                        RankDescription = null;
                    }

                    // Runs on every pick, including a clear, so a stale duplicate flag never
                    // sticks to a newly chosen rank.
                    IsDuplicate = false;
                });
        }

        #endregion Methods
    }
}
