/*
 * Holds a vessel's identifier, name and mapped flag as bindable properties and takes part in drag
 * operations with an empty drag title.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.Data
{
    public class DummyVesselEntityViewModel : BaseViewModel, IDragData
    {
        #region All Variable Declarations

        // All getter and setter of DummyVesselEntityViewModel
        private string _vesselId;
        private string _vesselName;
        private bool _isVesselMapped;

        #endregion

        #region Public Properties

        public DummyVesselEntityViewModel(INavigationContext context)
            : base(context)
        {
        }


        // to get or set vessel Id
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                // Set reports whether the value actually changed, so the extra
                // RaisePropertyChanged runs only then; assigning the current id again raises
                // nothing here.
                if (Set(() => VesselId, ref _vesselId, value))
                {
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }


        // to get or set vessel name
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                if (Set(() => VesselName, ref _vesselName, value))
                {
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        // to get or set vessel map status
        public bool IsVesselMapped
        {
            get { return _isVesselMapped; }
            set
            {
                // The same change check as the other setters applies, so setting the flag to its
                // current value has no effect.
                if (Set(() => IsVesselMapped, ref _isVesselMapped, value))
                {
                    RaisePropertyChanged(() => IsVesselMapped);
                }
            }
        }

        #endregion

        #region IDragData Implementation

        public string DragTitle
        {
            // An empty title, unlike the fixed category title used by the other drag items.
            get { return ""; }
        }

        #endregion
    }
}
