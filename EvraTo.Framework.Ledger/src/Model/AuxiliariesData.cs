/*
 * Groups seven auxiliary lookup view models (insurance claim, seasonal, nationality, rank, vessel,
 * General1 and General3) into one observable object, so a view can bind to each lookup by property
 * name. Each property holds a reference to a lookup view model and is replaced as a whole.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;

namespace EvraTo.Framework.Ledger.Model
{
    /// <summary>
    /// Set raises PropertyChanged only when the new reference differs from the stored one, so
    /// assigning the same lookup instance again does nothing.
    /// </summary>
    public class AuxiliariesData:ObservableObject
    {
        private AuxiliaryListLookupControlViewModel _insuranceClaim;
        public AuxiliaryListLookupControlViewModel InsuranceClaim
        {
            get { return _insuranceClaim; }
            set { Set(() => InsuranceClaim, ref _insuranceClaim, value); }
        }

        private AuxiliaryListLookupControlViewModel _seasonal;

        public AuxiliaryListLookupControlViewModel Seasonal
        {
            get { return _seasonal; }
            set { Set(() => Seasonal, ref _seasonal, value); }
        }

        private AuxiliaryListLookupControlViewModel _nationality;

        public AuxiliaryListLookupControlViewModel Nationality
        {
            get { return _nationality; }
            set { Set(() => Nationality, ref _nationality, value); }
        }

        private AuxiliaryListLookupControlViewModel _rank;

        public AuxiliaryListLookupControlViewModel Rank
        {
            get { return _rank; }
            set { Set(() => Rank, ref _rank, value); }
        }

        private AuxiliaryListLookupControlViewModel _vessel;

        public AuxiliaryListLookupControlViewModel Vessel
        {
            get { return _vessel; }
            set { Set(() => Vessel, ref _vessel, value); }
        }


        private AuxiliaryListLookupControlViewModel _general1;

        public AuxiliaryListLookupControlViewModel General1
        {
            get { return _general1; }
            set { Set(() => General1, ref _general1, value); }
        }

        private AuxiliaryListLookupControlViewModel _general3;

        public AuxiliaryListLookupControlViewModel General3
        {
            get { return _general3; }
            set { Set(() => General3, ref _general3, value); }
        }

    }
}
