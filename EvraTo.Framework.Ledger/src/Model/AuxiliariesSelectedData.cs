/*
 * Keeps one selected string value for each of the seven auxiliary categories that AuxiliariesData
 * names: claim, seasonal, nationality, rank, vessel, General1 and General3. Each setter goes
 * through MvvmLight's Set, so bound views are notified when a selection changes.
 */
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Ledger.Model
{
    public class AuxiliariesSelectedData:ObservableObject
    {
        /// <summary>
        /// These are plain strings, so Set compares by value: assigning equal text raises no
        /// notification, while null and empty string count as different values.
        /// </summary>
        private string selectedClaim;

        public string SelectedClaim
        {
            get { return selectedClaim; }
            set { Set(() => SelectedClaim, ref selectedClaim, value); }
        }


        private string selectedSeasonal;

        public string SelectedSeasonal
        {
            get { return selectedSeasonal; }
            set { Set(() => SelectedSeasonal, ref selectedSeasonal, value); }
        }


        private string selectedNationality;

        public string SelectedNationality
        {
            get { return selectedNationality; }
            set { Set(() => SelectedNationality, ref selectedNationality, value); }
        }
        private string selectedRank;

        public string SelectedRank
        {
            get { return selectedRank; }
            set { Set(() => SelectedRank, ref selectedRank, value); }
        }

        private string selectedVessel;

        public string SelectedVessel
        {
            get { return selectedVessel; }
            set { Set(() => SelectedVessel, ref selectedVessel, value); }
        }


        private string selectedGeneral1;

        public string SelectedGeneral1
        {
            get { return selectedGeneral1; }
            set { Set(() => SelectedGeneral1, ref selectedGeneral1, value); }
        }

        private string selectedGeneral3;

        public string SelectedGeneral3
        {
            get { return selectedGeneral3; }
            set { Set(() => SelectedGeneral3, ref selectedGeneral3, value); }
        }



    }
}
