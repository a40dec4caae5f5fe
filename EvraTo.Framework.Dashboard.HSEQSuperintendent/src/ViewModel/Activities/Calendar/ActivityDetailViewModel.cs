/*
 * Bindable pair of an id and a description for one calendar activity, each setter raising change
 * notification through MVVM Light's Set.
 */
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Calendar
{
    class ActivityDetailViewModel : ViewModelBase
    {
        public string _id;
        public string Id
        {
            get { return _id; }
            set { Set<string>(ref _id, value); }
        }

        public string _description;
        public string Description
        {
            get { return _description; }
            set { Set<string>(ref _description, value); }
        }
    }
}
