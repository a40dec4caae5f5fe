/*
 * Orders tracker stages for display. SetData appends the supplied stages with sequence numbers and
 * alternating flags. It then marks each stage Complete, InProgress or NotStarted relative to the
 * stage whose Status equals the current one.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class BaseTrackerCollection : SpecialisedObservableCollection<Stats>
    {
        public BaseTrackerCollection(INavigationContext context) : base(context) { }

        public void SetData(List<Data.Stats> statisticCollection, string currentStats)
        {
            // Flips after every item, so AlterationCount runs 0, 1, 0, 1 and so on; StatusNumber
            // starts at 1 on each call, even when items are already present.
            var Count1 = false;
            var statusCount = 1;
            foreach (Data.Stats item in statisticCollection)
            {
                item.AlterationCount = Count1 ? 1 : 0;
                item.StatusNumber = statusCount++;
                Add(item);
                Count1 = !Count1;
            }
            SetCurrentStage(currentStats);
        }

        private void SetCurrentStage(string currentStats)
        {
            // With a blank current status, tracker statuses are left as they are.
            if(!string.IsNullOrWhiteSpace(currentStats))
            {
                if (Items != null && Items.Any())
                {
                    var InProgressFound = false;
                    // Stages before the first match become Complete, each match becomes
                    // InProgress, and non-matching stages after it become NotStarted; with no
                    // match every stage is Complete. Example: Draft, Review, Approved with current
                    // Review gives Complete, InProgress, NotStarted.
                    foreach (var item in Items)
                    {
                        if (item.Status != currentStats)
                        {
                            if (InProgressFound)
                            {
                                item.TrackerStatus = Enumerations.TrackerStatus.NotStarted;
                            }
                            else
                            {
                                item.TrackerStatus = Enumerations.TrackerStatus.Complete;
                            }
                        }
                        else
                        {
                            item.TrackerStatus = Enumerations.TrackerStatus.InProgress;
                            InProgressFound = true;
                        }
                    }
                }
            }
        }
    }
}
