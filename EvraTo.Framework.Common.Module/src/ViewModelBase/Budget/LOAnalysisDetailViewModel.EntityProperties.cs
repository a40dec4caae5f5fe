/*
 * Exposes an LOAnalysisDetail entity to data binding. One group of string properties reads from
 * and writes to the wrapped Entity. A second group of integer and decimal properties is held only
 * in this view model through Set. Entity-backed setters mark the view model dirty only when the
 * value differs, but once an Entity exists they raise change notification on every assignment.
 * PerYear and CostSampleUSD recompute Total from SamplePointsTotal, PerYear and CostSampleUSD
 * whenever either of them changes.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    public partial class LOAnalysisDetailViewModel : BaseEntityWrapper<LOAnalysisDetail>
    {
                 
        /// <summary>
        /// All the Entity-backed properties here follow one pattern: reading returns null while
        /// Entity is null, and a write made with no Entity is dropped without any notification.
        /// </summary>
        public string LubOilId
        {
            get { return (Entity != null ? Entity.LubOilId : null); }
            set
            {
                if (Entity != null)
                {
                    // The Equals guard keeps dirty-tracking honest, so reassigning the same
                    // string, including null to null, does not call AddConditionalIsDirty.
                    if (!Equals(Entity.LubOilId, value))
                    {
                        Entity.LubOilId = value;
                        AddConditionalIsDirty();
                    }

                    // This is raised outside the equality check, so bound controls are notified
                    // even when the value did not change.
                    RaisePropertyChanged(() => LubOilId);
                }
            }
        }

        public string EnginePointId
        {
            get { return (Entity != null ? Entity.EnginePointId : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EnginePointId, value))
                    {
                        Entity.EnginePointId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EnginePointId);
                }
            }
        }

        public string EnginePointName
        {
            get { return (Entity != null ? Entity.EnginePointName : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EnginePointName, value))
                    {
                        Entity.EnginePointName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EnginePointName);
                }
            }
        }
        public string LOAnalysisId
        {
            get { return (Entity != null ? Entity.LOAnalysisId : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LOAnalysisId, value))
                    {
                        Entity.LOAnalysisId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LOAnalysisId);
                }
            }
        }
        public string EnginePointShortCode
        {
            get { return (Entity != null ? Entity.EnginePointShortCode : null); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EnginePointShortCode, value))
                    {
                        Entity.EnginePointShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EnginePointShortCode);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity and starts marking dirty, unless the three-argument overload is
        /// used to turn that off.
        /// </summary>
        public LOAnalysisDetailViewModel(LOAnalysisDetail entity, INavigationContext context)
            : this(entity, context, true)
        { }

        public LOAnalysisDetailViewModel(LOAnalysisDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        { }

        public LOAnalysisDetailViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Creates a fresh LOAnalysisDetail to wrap, passing true to the base where the
        /// entity-taking overload passes false.
        /// </summary>
        public LOAnalysisDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LOAnalysisDetail(), context, true, isStartMarkingDirty)
        { }

        public LOAnalysisDetailViewModel()
        { }

        public string Number
        {
            get
            {
                // Returns this fixed text regardless of Entity.
                return "Number" ;
            }
        }

        /// <summary>
        /// These counters live in view-model fields, not on Entity, so setting them neither changes
        /// the wrapped LOAnalysisDetail nor calls a dirty-marking method here.
        /// </summary>
        public int MainEngineReading
        {
           get { return _mainEngineReading; }
           set { Set(() => MainEngineReading, ref _mainEngineReading, value); }
        }
       public int DGOne
       {
           get { return _dGOne; }
           set { Set(() => DGOne, ref _dGOne, value); }
       }
       public int DGTwo
       {
           get { return _dGTwo; }
           set { Set(() => DGTwo, ref _dGTwo, value); }
       }
       public int DGThree
       {
           get { return _dGThree; }
           set { Set(() => DGThree, ref _dGThree, value); }
       }
       public int DGFour
       {
           get { return _dGFour; }
           set { Set(() => DGFour, ref _dGFour, value); }
       }
       public int EDG
       {
           get { return _eDG; }
           set { Set(() => EDG, ref _eDG, value); }
       }
       public int SternTube
       {
           get { return _sternTube; }
           set { Set(() => SternTube, ref _sternTube, value); }
       }
       public int HYDForward
       {
           get { return _hYDForward; }
           set { Set(() => HYDForward, ref _hYDForward, value); }
       }
       public int HYDAfter
       {
           get { return _hYDAfter; }
           set { Set(() => HYDAfter, ref _hYDAfter, value); }
       }
       public int ValueHYD
       {
           get { return _valueHYD; }
           set { Set(() => ValueHYD, ref _valueHYD, value); }
       }
       public int Thrusters
       {
           get { return _thrusters; }
           set { Set(() => Thrusters, ref _thrusters, value); }
       }
       public int CPP
       {
           get { return _cPP; }
           set { Set(() => CPP, ref _cPP, value); }
       }
       public int CargoCrane
       {
           get { return _cargoCrane; }
           set { Set(() => CargoCrane, ref _cargoCrane, value); }
       }
       public int? PerYear
       {
            get { return _perYear; }
            set 
            {
                // Dirty marking and the Total update run only when Set returns true, so assigning
                // the current value does nothing more.
                if (Set(() => PerYear, ref _perYear, value)) { 
                    AddIsDirty(); 

                    // This uses lifted nullable arithmetic: PerYear is promoted to decimal?, and
                    // if any factor is null, Total becomes null. For example, 4 sample points × 12
                    // per year × 25 USD gives 1200.
                    var total = SamplePointsTotal * PerYear * CostSampleUSD;

                    Total = total;
                }
            }
       }
       /// <summary>
       /// Unlike CostSampleUSD, this cost neither marks the view model dirty nor feeds into Total.
       /// </summary>
       public double CostPerSampleDollar
       {
            get { return _costPerSampleDollar; }
            set 
            { 
                Set(() => CostPerSampleDollar, ref _costPerSampleDollar, value); 
            }
       }
       /// <summary>
       /// Setting this factor does not recompute Total; the product is refreshed only when PerYear
       /// or CostSampleUSD changes.
       /// </summary>
       public decimal? SamplePointsTotal
       {
            get { return _samplePointsTotal; }
            set { Set(() => SamplePointsTotal, ref _samplePointsTotal, value); }
       }
       public decimal? CostSampleUSD
       {
           get { return _costSampleUSD; }
           set {
               if (Set(() => CostSampleUSD, ref _costSampleUSD, value)) {
                   AddIsDirty();

                   // This is the same product as in PerYear, so both setters keep Total in line
                   // with the latest factors.
                   var total = SamplePointsTotal * PerYear * CostSampleUSD;

                   Total = total;
               }
           }
       }
    }
}
