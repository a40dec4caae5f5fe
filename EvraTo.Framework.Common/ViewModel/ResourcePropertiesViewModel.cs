using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// The properties shown under a tree node; they are loaded for the node's endorsement when the
    /// node is first expanded.
    /// </summary>
    public class ResourcePropertiesViewModel : ViewModelBase
    {
        private CrewEndorsementPropertyViewModel _endorsement;

        /// <summary>
        /// The endorsement whose properties are shown.
        /// </summary>
        public CrewEndorsementPropertyViewModel Endorsement
        {
            get { return _endorsement; }
            private set { Set(() => Endorsement, ref _endorsement, value); }
        }

        /// <summary>
        /// Loads the properties of the given endorsement.
        /// </summary>
        public void LoadData(CrewEndorsementPropertyViewModel endorsement)
        {
            Endorsement = endorsement;
        }
    }
}
