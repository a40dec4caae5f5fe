/*
 * Exposes each field of a MainGeneratorPerformanceTrialResponse as a bindable property that reads
 * and writes straight through to the wrapped Entity, so the view edits the record itself. A write
 * first passes through a Changing hook; only when the result differs from the stored value is it
 * written, the wrapper flagged through AddConditionalIsDirty and the Changed hook called.
 * ParentId, IsViewMode and VesselPreviewEntity are kept in the wrapper's own fields rather than in
 * Entity. One constructor wraps an existing record; another builds a new empty record and runs
 * OnCreated before OnInitialised.
 */
using System;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.LogProvider;
namespace EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance
{
    public partial class MainGeneratorPerformanceTrialResponseViewModel : BaseEntityWrapper<MainGeneratorPerformanceTrialResponse>
    {
        #region property

        /// <summary>
        /// Same guarded pattern as the other wrappers: null Entity means default on read and
        /// ignored writes; Changing may alter the value, and only an actual change updates Entity,
        /// marks dirty and fires Changed.
        /// </summary>
        public string VptId
        {
            // With no Entity, this returns null, so a bound control shows an empty value instead
            // of throwing.
            get { return Entity != null ? Entity.VptId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // The hook runs before the comparison, so if it rewrites the value to the one
                    // already stored, nothing is written and the record is not marked dirty.
                    OnVptIdChanging(ref value);
                    // The static Equals treats two nulls as equal, so setting null on an
                    // already-null VptId writes nothing and leaves the dirty state alone.
                    if (!Equals(Entity.VptId, value))
                    {
                        Entity.VptId = value;
                        // The dirty step runs before OnVptIdChanged, so the Changed hook always
                        // sees the new value already stored on Entity.
                        AddConditionalIsDirty();
                        OnVptIdChanged();
                    }
                    // Raised on every set that reaches an Entity, including unchanged values, so
                    // the view picks up values changed by the Changing hook.
                    RaisePropertyChanged(() => VptId);
                }
            }
        }

        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    // String equality here is ordinal and case-sensitive, so changing "g1" to "G1"
                    // counts as a change and marks the record dirty.
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string VesId
        {
            get { return Entity != null ? Entity.VesId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string PgrId
        {
            get { return Entity != null ? Entity.PgrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPgrIdChanging(ref value);
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                        OnPgrIdChanged();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        /// <summary>
        /// Nullable so a trial without a recorded date can still be wrapped and shown.
        /// </summary>
        public DateTime? TrialDate
        {
            // default(DateTime?) is null, so a wrapper without an Entity reads as having no trial
            // date.
            get { return Entity != null ? Entity.TrialDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnTrialDateChanging(ref value);
                    // DateTime equality compares ticks only and ignores Kind, so a date with the
                    // same ticks but a different Kind is treated as unchanged and is not written.
                    if (!Equals(Entity.TrialDate, value))
                    {
                        Entity.TrialDate = value;
                        AddConditionalIsDirty();
                        OnTrialDateChanged();
                    }
                    RaisePropertyChanged(() => TrialDate);
                }
            }
        }

        public string Generator
        {
            get { return Entity != null ? Entity.Generator : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnGeneratorChanging(ref value);
                    if (!Equals(Entity.Generator, value))
                    {
                        Entity.Generator = value;
                        AddConditionalIsDirty();
                        OnGeneratorChanged();
                    }
                    RaisePropertyChanged(() => Generator);
                }
            }
        }
        public string Position
        {
            get { return Entity != null ? Entity.Position : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPositionChanging(ref value);
                    if (!Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                        OnPositionChanged();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }
        public string Maker
        {
            get { return Entity != null ? Entity.Maker : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnMakerChanging(ref value);
                    if (!Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                        OnMakerChanged();
                    }
                    RaisePropertyChanged(() => Maker);
                }
            }
        }
        public string SerialNumber
        {
            get { return Entity != null ? Entity.SerialNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnSerialNumberChanging(ref value);
                    if (!Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                        OnSerialNumberChanged();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }

        public string Place
        {
            get { return Entity != null ? Entity.Place : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPlaceChanging(ref value);
                    if (!Equals(Entity.Place, value))
                    {
                        Entity.Place = value;
                        AddConditionalIsDirty();
                        OnPlaceChanged();
                    }
                    RaisePropertyChanged(() => Place);
                }
            }
        }
        /// <summary>
        /// View-only flag kept outside Entity; toggling it never marks the record dirty.
        /// </summary>
        private bool _isViewMode;
        /// <summary>
        /// Held in the wrapper, so its value is not part of the wrapped trial record.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        /// <summary>
        /// Reference to a separate view model kept outside Entity; assigning it never marks this
        /// record dirty.
        /// </summary>
        private VesselPreviewViewModel _vesselPreviewEntity;
        public VesselPreviewViewModel VesselPreviewEntity
        {
            get { return _vesselPreviewEntity; }
            set { Set(() => VesselPreviewEntity, ref _vesselPreviewEntity, value); }
        }
        #endregion

        #region cons

        private string _parentId;

        /// <summary>
        /// Stored on the wrapper rather than on Entity, so it lives only as long as this view model
        /// instance.
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            set { Set(() => ParentId, ref _parentId, value); }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and otherwise behaves like the three-argument
        /// constructor.
        /// </summary>
        public MainGeneratorPerformanceTrialResponseViewModel(MainGeneratorPerformanceTrialResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base flag for an existing record, where the create constructor
        /// passes true together with a new empty entity.
        /// </summary>
        public MainGeneratorPerformanceTrialResponseViewModel(MainGeneratorPerformanceTrialResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has finished, so Entity is already set when
            // initialisation reads it.
            OnInitialised();
        }

        /// <summary>
        /// Goes through neither OnCreated nor OnInitialised, so setup done by those calls does not
        /// happen for instances built this way.
        /// </summary>
        public MainGeneratorPerformanceTrialResponseViewModel()
        {
        }

        /// <summary>
        /// Wraps a new empty MainGeneratorPerformanceTrialResponse; the three true/false flags are
        /// passed straight to BaseEntityWrapper along with isStartMarkingDirty.
        /// </summary>
        public MainGeneratorPerformanceTrialResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MainGeneratorPerformanceTrialResponse(), context, true, isStartMarkingDirty, true)
        {
            // Runs against the new empty entity, so any values it sets are in place before
            // OnInitialised.
            OnCreated();
            // Called after OnCreated so initialisation sees whatever OnCreated has set.
            OnInitialised();
        }
        #endregion

        /// <summary>
        /// A partial hook with no implementing body is dropped along with every call to it, so each
        /// setter then behaves as if the hook were absent and the incoming value is left unchanged.
        /// </summary>
        partial void OnVptIdChanging(ref string value);
        partial void OnVptIdChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanged();
        /// <summary>
        /// Because the hook takes the date by ref, it can clear or replace the incoming date before
        /// the setter compares it with the stored one.
        /// </summary>
        partial void OnTrialDateChanging(ref DateTime? value);
        partial void OnTrialDateChanged();
        partial void OnGeneratorChanging(ref string value);
        partial void OnGeneratorChanged();
        partial void OnPositionChanging(ref string value);
        partial void OnPositionChanged();
        partial void OnMakerChanging(ref string value);
        partial void OnMakerChanged();
        partial void OnSerialNumberChanging(ref string value);
        partial void OnSerialNumberChanged();
        partial void OnPlaceChanging(ref string value);
        partial void OnPlaceChanged();
    }
}
