/*
 * Holds the entity-backed fields of one tank detail plus the capacities used to check fuel
 * quantities. Setting VesselId starts a load of the vessel's capacity list without waiting for it.
 * Setting FromGrdSpec or ToGrdSpec looks up that list and stores the match in TankHSFOCapacity or
 * TankLSFOCapacity; while the list is still absent, the capacities are left unchanged.
 * Entity-backed properties write straight to the wrapped record and mark it dirty, while the
 * grade, vessel and capacity values live only in this view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement
{
    /// <summary>
    /// Wraps an RENTEVIATankDetail entity. It looks up the vessel's tank capacity for the from and to
    /// fuel grades and checks each entered level against its matching capacity.
    /// </summary>
    public partial class RENTEVIATankDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIATankDetail>
    {

        #region Local Fields
        public string FromGrdSpec
        {
            get
            {
                return _fromGrdSpec;
            }
            set
            {
                // Capacity is refreshed here only if the vessel's list has already loaded.
                // Otherwise OnVesselIdChanged fills it in when the load finishes.
                if (Set(() => this.FromGrdSpec, ref _fromGrdSpec, value))
                {
                    // Reached only when the grade actually changed; assigning the same grade again
                    // skips the lookup, even if the capacity list was replaced since.
                    if (tankCapacityList != null)
                    {
                        // The first entry with a matching GrdType wins, so duplicates after it are
                        // ignored. When nothing matches, the capacity becomes null and the
                        // upper-bound check is skipped.
                        TankHSFOCapacity = tankCapacityList.Any(x => x.GrdType == FromGrdSpec) ? tankCapacityList.Where(x => x.GrdType == FromGrdSpec).FirstOrDefault().Capacity : null;
                    }
                }
            }
        }
        /// <summary>
        /// Grades match by exact, case-sensitive string equality. For example, entries A with 500
        /// and A with 300 give 500 for grade A, and a grade B with no entry gives null.
        /// </summary>
        public string ToGrdSpec
        {
            get
            {
                return _toGrdSpec;
            }
            set
            {
                if (Set(() => this.ToGrdSpec, ref _toGrdSpec, value))
                {
                    // The Any check before FirstOrDefault means the Capacity read always has an
                    // entry behind it, so a grade with no entry gives null rather than an
                    // exception.
                    if (tankCapacityList != null)
                    {
                        // The to grade feeds TankLSFOCapacity, just as the from grade feeds
                        // TankHSFOCapacity.
                        TankLSFOCapacity = tankCapacityList.Any(x => x.GrdType == ToGrdSpec) ? tankCapacityList.Where(x => x.GrdType == ToGrdSpec).FirstOrDefault().Capacity : null;
                    }
                }

            }
        }
        /// <summary>
        /// The public name is kept lower-case as it stands. This setter does not recompute either
        /// capacity, so a replaced list takes effect at the next grade change or wherever else the
        /// capacities are set.
        /// </summary>
        public List<EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RenteviaTankCapacityDetail> tankCapacityList
        {
            get => _tankCapacityList;
            // A list counts as changed only when a different instance or null is assigned; filling
            // the current list in place raises nothing.
            set => Set(() => this.tankCapacityList, ref _tankCapacityList, value);
        }
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            // Only a changed id starts a load; assigning the same id again does nothing.
            set
            {
                if (Set(() => this.VesselId, ref _vesselId, value))
                {
                    // The setter does not wait. Capacities stay as they were until the load
                    // completes.
                    Task.WhenAll(OnVesselIdChanged());
                }
            }
        }
        /// <summary>
        /// Not entity-backed: changing these neither marks the record dirty nor is saved with it.
        /// </summary>
        public decimal? FromCapacityToValidate
        {
            get => _fromCapacityToValidate;
            set => Set(() => this.FromCapacityToValidate, ref _fromCapacityToValidate, value);
        }
        public decimal? ToCapacityToValidate
        {
            get => _toCapacityToValidate;
            set => Set(() => this.ToCapacityToValidate, ref _toCapacityToValidate, value);
        }
        /// <summary>
        /// Starts null and stays so until a grade lookup finds a match; like the values above, it
        /// is not part of the entity.
        /// </summary>
        public decimal? TankHSFOCapacity
        {
            get => _tankHSFOCapacity;
            set => Set(() => this.TankHSFOCapacity, ref _tankHSFOCapacity, value);
        }
        public decimal? TankLSFOCapacity
        {
            get => _tankLSFOCapacity;
            set => Set(() => this.TankLSFOCapacity, ref _tankLSFOCapacity, value);
        }

        #endregion

        #region Entity Based Properties

        /// <summary>
        /// These entity setters do nothing while Entity is null. They mark the entity dirty only on
        /// a real change, but always raise PropertyChanged.
        /// </summary>
        public string TankDetailId
        {
            // A missing entity reads as null rather than throwing.
            get => base.Entity == null ? default(string) : base.Entity.TankDetailId;
            set
            {
                if (base.Entity != null)
                {
                    // Strings compare by content, so assigning an equal string from another
                    // instance does not mark the record dirty.
                    if (!Equals(base.Entity.TankDetailId, value))
                    {
                        base.Entity.TankDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TankDetailId);
                }
            }
        }

        public string StageId
        {
            get => base.Entity == null ? default(string) : base.Entity.StageId;
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.StageId, value))
                    {
                        base.Entity.StageId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StageId);
                }
            }
        }

        /// <summary>
        /// FromTank and ToTank are plain strings on the entity; setting them does not touch the
        /// grade specs or capacities.
        /// </summary>
        public string FromTank
        {
            get => base.Entity == null ? default(string) : base.Entity.FromTank;
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.FromTank, value))
                    {
                        base.Entity.FromTank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FromTank);
                }
            }
        }

        public string ToTank
        {
            get => base.Entity == null ? default(string) : base.Entity.ToTank;
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.ToTank, value))
                    {
                        base.Entity.ToTank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ToTank);
                }
            }
        }

        /// <summary>
        /// The grade categories are stored apart from FromGrdSpec and ToGrdSpec; changing a
        /// category does not start the capacity lookup.
        /// </summary>
        public string GRDFromCategory
        {
            get => base.Entity == null ? default(string) : base.Entity.GRDFromCategory;
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.GRDFromCategory, value))
                    {
                        base.Entity.GRDFromCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GRDFromCategory);
                }
            }
        }

        public string GRDToCategory
        {
            get => base.Entity == null ? default(string) : base.Entity.GRDToCategory;
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.GRDToCategory, value))
                    {
                        base.Entity.GRDToCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GRDToCategory);
                }
            }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Dirty marking starts on by default.
        /// </summary>
        public RENTEVIATankDetailViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIATankDetail entity, INavigationContext context)
        : this(entity, context, true)
        {
        }

        /// <summary>
        /// Forwards isFromNavigation in the same base position where the new-entity constructor
        /// passes isStartMarkingDirty, and passes false where that one passes true.
        /// </summary>
        public RENTEVIATankDetailViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIATankDetail entity, INavigationContext context, bool isFromNavigation)
        : base(entity, context, false, isFromNavigation, true)
        {
            // Called after the base constructor has received the entity.
            OnInitialised();
        }

        public RENTEVIATankDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Starts from a new, empty tank detail, so its fields hold the entity's defaults until
        /// set.
        /// </summary>
        public RENTEVIATankDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIATankDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// OnInitialised is not called here, so no quantity validation is registered.
        /// </summary>
        public RENTEVIATankDetailViewModel()
        {
        }

        #endregion
    }
}
