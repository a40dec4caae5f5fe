/*
 * Holds the voyage detail rows under one header, identified by EvhId; RefreshItems loads nothing,
 * so rows arrive only through direct adds. The parameterless constructor is meant for the designer
 * and fills in two sample voyages when IsInDesignMode is true. OnPropertyChanged passes an item's
 * PropertyChanged on to ItemsPropertyChanged subscribers, with this collection as the sender, and
 * Cleanup detaches every subscriber.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses.EUMRVVoyageTypes;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data
{
    public class EumrvVoyageDetailCollection : BaseEditableCollection<EUMRVVoyageDetailViewModel>
    {
        private string _evhId;

        public event System.ComponentModel.PropertyChangedEventHandler ItemsPropertyChanged;

        public string EvhId
        {
            get { return _evhId; }
            // Set stores the value and raises a change notification for EvhId.
            set { Set(() => EvhId, ref _evhId, value); }
        }

        public EumrvVoyageDetailCollection(INavigationContext context) : base(context)
        { 
        }

        public EumrvVoyageDetailCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // At runtime this constructor leaves the collection empty; the samples are added only
            // in design mode.
            if (IsInDesignMode)
            {
                this.Add(new EUMRVVoyageDetailViewModel(new EUMRVVoyageDetail
                {
                    ArrivalPortName = "Gothenburg",
                    EvdArrivalDate = new DateTime(2016, 2, 21),
                    EvdDepartureDate = new DateTime(2016, 2, 24),
                    EvdActivityType = "DP",
                    IsarrivalPortEU = true,
                    EvdAnchorMgoconsumption = 15.23M,
                    EvdCargoCarriedInMt = 21952.20M
                }, NavigationContext));

                this.Add(new EUMRVVoyageDetailViewModel(new EUMRVVoyageDetail
                {
                    ArrivalPortName = "Gothenburg",
                    EvdArrivalDate = new DateTime(2016, 2, 24),
                    EvdDepartureDate = new DateTime(2016, 2, 26),
                    DestinationPortName = "TreesPort",
                    EvdActivityType = "SP",
                    IsarrivalPortEU = true,
                    EvdAnchorMgoconsumption = 15.23M,
                    EvdCargoCarriedInMt = 21952.20M
                }, NavigationContext));
            }
        }

        /// <summary>
        /// Returns a completed task without fetching anything and without checking the token.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<object>(null);
        }

        void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (ItemsPropertyChanged != null)
                ItemsPropertyChanged(this, e);
        }

        /// <summary>
        /// Each delegate is removed and the field is then set to null, so after Cleanup this
        /// collection holds no reference to any subscriber.
        /// </summary>
        public override void Cleanup()
        {
            if (ItemsPropertyChanged != null)
            {
                foreach (var handler in ItemsPropertyChanged.GetInvocationList())
                    ItemsPropertyChanged -= (System.ComponentModel.PropertyChangedEventHandler)handler;

                ItemsPropertyChanged = null;
            }
            base.Cleanup();
        }
    }
}
