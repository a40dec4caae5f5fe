using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data.ComparePerformance
{
    /// <summary>
    /// Wraps one trial of an engine for the compare view; the load points of the chosen trial are
    /// set on it once its readings are loaded.
    /// </summary>
    public class VesselPerformanceTrialDateViewModel : BaseEntityWrapper<VesselPerformanceTrialDate>
    {
        private List<LoadPercentageDetail> _loadPercentageDetails;

        public VesselPerformanceTrialDateViewModel(VesselPerformanceTrialDate entity, INavigationContext context)
            : base(entity, context)
        {
        }

        public string TrialId
        {
            get { return Entity.TrialId; }
        }

        public List<LoadPercentageDetail> LoadPercentageDetails
        {
            get { return _loadPercentageDetails; }
            set { Set(() => LoadPercentageDetails, ref _loadPercentageDetails, value); }
        }
    }
}
