/*
 * Observable collection of discharge detail rows exposing TotalVolume, the sum of each row's
 * DichargeQty, whose change notification is re-raised on every collection change; the
 * parameterless constructor supplies a design navigation context.
 */
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class VesselDischargeDetailCollection : SpecialisedObservableCollection<VesselDischargeDetailsResponseViewModel>
    {
        public decimal TotalVolume
        {
            get
            {
                // An empty collection yields 0; rows of 1.5 and 2.25 yield 3.75.
                if (this.Any())
                {
                    return this.Sum(obj => obj.DichargeQty);
                }

                return 0.0m;
            }
        }

        public VesselDischargeDetailCollection(INavigationContext context) : base(context)
        {
        }

        public VesselDischargeDetailCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            // Only collection changes raise this, so editing the quantity of an existing row does
            // not notify TotalVolume from here.
            RaisePropertyChanged(() => TotalVolume);
        }
    }
}
