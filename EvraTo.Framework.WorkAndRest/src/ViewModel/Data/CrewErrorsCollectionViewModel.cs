/*
 * Keeps a list of crew rest-rule violations and turns it into one summary for the view: a status
 * colour, a tooltip text and an hour-visibility flag. The summary is worked out again in
 * OnCollectionChanged each time items change. The parameterless constructor uses a design-time
 * navigation context and, in design mode only, adds one sample violation so a designer has
 * something to draw.
 */
using System.Collections.Specialized;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Data
{
    public class CrewErrorsCollectionViewModel : SpecialisedObservableCollection<CrewErrorsViewModel>
    {
        #region Fields

        /// <summary>
        /// Written only by OnCollectionChanged, together with the tooltip text and the visibility
        /// flag below.
        /// </summary>
        private KPI _statusColor;
        private bool _isHourVisible;
        private string _toolTipMessage;

        #endregion

        #region Properties

        public KPI StatusColor
        {
            get => _statusColor;
            set => Set(() => StatusColor, ref _statusColor, value);
        }
        public bool IsHourVisible
        {
            get => _isHourVisible;
            set => Set(() => IsHourVisible, ref _isHourVisible, value);
        }

        public string ToolTipMessage
        {
            get => _toolTipMessage;
            set => Set(() => ToolTipMessage, ref _toolTipMessage, value);
        }
        #endregion

        #region Constructor

        public CrewErrorsCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        public CrewErrorsCollectionViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {

            if (IsInDesignMode)
            {
                // This sample item exists only in design mode and is never added at run time.
                Items.Add(new CrewErrorsViewModel(new Contracts.Custom.WorkAndRest.CrewErrors() { ErrorDescription = "The seafarer has not received the minimum required continuous rest period of 6 hours in the past 24 hours", ErrorShortCode = "Rest Min Break", HalfHour = 1, HourCount = 2 }, Common.Services.Default.NavigationContext.DesignContext()));
            }
        }
        #endregion

        /// <summary>
        /// An empty or null item list changes nothing here, so the previous colour, tooltip and
        /// visibility stay as they were.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs eventOccured)
        {
            if (this.Items != null && Items.Any())
            {
                // One week error is enough for red; for example, two day errors plus one week
                // error still gives red and "Week Problem".
                if (Items.Any(x => x.IsWeekError))
                {
                    StatusColor = KPI.Red;
                    ToolTipMessage = "Week Problem";
                }
                else
                {
                    StatusColor = KPI.Yellow;
                    ToolTipMessage = "Day Problem";
                }
                // Set to true whenever at least one item exists; nothing in this class sets it
                // back to false.
                IsHourVisible = true;
            }
        }
    }
}
