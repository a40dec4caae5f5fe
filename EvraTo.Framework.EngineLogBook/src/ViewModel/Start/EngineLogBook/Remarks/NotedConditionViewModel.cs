/*
 * Shows the time slot of a log book remark for a noted condition: Refresh takes the
 * LogBookRemarksTimeSlot passed on navigation and derives the display text from it.
 */
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.Remarks
{
    public class NotedConditionViewModel : BaseNavigationViewModel
    {
        #region Private and Protected Members  
        #endregion
        #region Handlers

        #endregion

        #region Constructors
        public NotedConditionViewModel() : base("Noted Condition", "Noted Condition")
        {
        }
        #endregion

        #region Refresh
        protected override void Refresh(object parameter)
        {
            TimeSlotRemark = parameter as LogBookRemarksTimeSlot;

            if (TimeSlotRemark != null)
            {
                // Every hyphen is replaced with "to" without added spaces, e.g. "08:00-12:00"
                // becomes "08:00to12:00"; a parameter of another type clears TimeSlotRemark but
                // leaves the previous display text.
                TimeSlotDisplay = TimeSlotRemark.TimeSlotDisplayText.Replace("-", "to");
            }
        }
        #endregion

        #region Properties
        string _timeSlotDisplay;
        public string TimeSlotDisplay
        {
            get { return _timeSlotDisplay; }
            set
            {
                Set(() => TimeSlotDisplay, ref _timeSlotDisplay, value);
            }
        }

        LogBookRemarksTimeSlot _timeSlotRemark;
        public LogBookRemarksTimeSlot TimeSlotRemark
        {
            get { return _timeSlotRemark; }
            set
            {
                Set(() => TimeSlotRemark, ref _timeSlotRemark, value);
            }
        }

        #endregion

        #region Methods
        #endregion

        #region Commands

        #endregion

        #region Clean up

        public override void Cleanup()
        {
            base.Cleanup();
        }
        #endregion
    }
}
