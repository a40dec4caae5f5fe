/*
 * Holds a titled image for a hazard identification view, and each value raises a property change
 * notification through Set.
 */
using System.Windows.Media;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class HazardIdentificationImageViewModel : BaseViewModel
    {
        #region Fields...
        private string _title;
        private ImageSource _hazardImageSource;
        #endregion

        #region Properties...
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // MvvmLight's Set skips the notification when the new value equals the current
                // one.
                Set(() => Title, ref _title, value);
            }
        }

        public ImageSource HazardImageSource
        {
            get
            {
                return _hazardImageSource;
            }
            set
            {
                Set(() => HazardImageSource, ref _hazardImageSource, value);
            }
        }
        #endregion
    }
}
