using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.WeeklyMinutes.ViewModel.Start.WeeklyMinutes
{
    /// <summary>
    /// Detail of the weekly minutes page: the week chosen in the side list (its navigation parameter) under
    /// the label the start page gives it.
    /// </summary>
    public class WeeklyMinutesDetailViewModel : DetailViewModel<WeeklyMinutesDetailsViewModel>
    {
        private string _weeklyMinutesLabel;

        public WeeklyMinutesDetailViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// The heading of the minutes; the start page keeps it equal to its title.
        /// </summary>
        public string WeeklyMinutesLabel
        {
            get { return _weeklyMinutesLabel; }
            set { Set(() => WeeklyMinutesLabel, ref _weeklyMinutesLabel, value); }
        }
    }
}
