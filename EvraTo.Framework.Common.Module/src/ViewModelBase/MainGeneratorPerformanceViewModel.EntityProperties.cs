/*
 * Presents a MainGeneratorPerformance record for editing, forwarding eight identifier and
 * descriptive string properties to the wrapped Entity with the same guarded pattern: no entity
 * means the write is dropped, only a changed value calls AddConditionalIsDirty, and a change
 * notification follows every write that reaches an entity. Beside these it holds view state,
 * MonthAndYear and VesselPreviewEntity, in fields of the wrapper itself and updates them through
 * Set, and it computes Duration from GetDuration on every read. The constructors that receive or
 * create an entity call OnInitialised once the base constructor has run; the parameterless one
 * does not. Delete prompts use fixed messages.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Performance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MainGeneratorPerformanceViewModel : BaseEntityWrapper<MainGeneratorPerformance>
    {

        public string VmpId
        {
            // Null when no entity is wrapped; every entity-backed getter in this class follows the
            // same fallback.
            get { return Entity != null ? Entity.VmpId : null; }
            set
            {
                if (Entity != null)
                {
                    // Compares by string content, so re-entering the same id leaves the dirty
                    // state as it was while still notifying below.
                    if (!object.Equals(Entity.VmpId, value))
                    {
                        Entity.VmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VmpId);
                }
            }
        }
        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string PgrId
        {
            get { return Entity != null ? Entity.PgrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }
        public string GeneratorName
        {
            get { return Entity != null ? Entity.GeneratorName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GeneratorName, value))
                    {
                        Entity.GeneratorName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GeneratorName);
                }
            }
        }
        public string Position
        {
            get { return Entity != null ? Entity.Position : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }
        public string Maker
        {
            get { return Entity != null ? Entity.Maker : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Maker);
                }
            }
        }
        public string SerialNumber
        {
            get { return Entity != null ? Entity.SerialNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }

        #region Constructors

        public MainGeneratorPerformanceViewModel(MainGeneratorPerformance entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the constructor that creates a new
        /// MainGeneratorPerformance passes true.
        /// </summary>
        public MainGeneratorPerformanceViewModel(MainGeneratorPerformance entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Called in the constructor body, after the base constructor has finished, so it runs
            // with the entity already handed to the base class.
            OnInitialised();
        }

        public MainGeneratorPerformanceViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public MainGeneratorPerformanceViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MainGeneratorPerformance(), context, true, isStartMarkingDirty, true)
        {
            // Same hook as for a supplied entity, here running against the freshly created
            // MainGeneratorPerformance.
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, unlike the other constructors.
        /// </summary>
        public MainGeneratorPerformanceViewModel()
        {

        }

        #endregion

        public string MonthAndYear
        {
            get
            {
                return _monthAndYear;
            }
            set
            {
                // Set works on a field of this wrapper rather than on Entity, so this value is not
                // written to the MainGeneratorPerformance and AddConditionalIsDirty is not called
                // here.
                Set(() => MonthAndYear, ref _monthAndYear, value);
            }
        }

        public VesselPreviewViewModel VesselPreviewEntity
        {
            get
            {
                return _vesselPreviewEntity;
            }
            set
            {
                // Held in a wrapper field like MonthAndYear, not on the entity.
                Set(() => VesselPreviewEntity, ref _vesselPreviewEntity, value);
            }
        }

        public string Duration
        {
            get
            {
                // GetDuration runs on every read and its result is stored in _duration before
                // being returned; nothing here raises a notification for Duration, so a binding
                // sees a new value only when it reads again.
                return _duration = GetDuration();
            }
        }


        protected override string GetConfirmDeleteMessage(MainGeneratorPerformance entity)
        {
            // The entity argument is ignored; the same prompt text is shown whatever record is
            // being deleted.
            return "Delete selected monthly performance detail.";
        }

        protected override string GetSuccessDeleteMessage(MainGeneratorPerformance entity)
        {
            return "Monthly performance detail deleted successfully.";
        }
    }
}
