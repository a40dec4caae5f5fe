/*
 * Holds a template type label and an activity count as bindable properties, both written through
 * the base Set helper. Cleanup clears the type string before handing off to the base cleanup.
 */
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class ActivityScheduleTemplateDetails : BaseViewModel
    {

        #region variables
        
        private string _activityScheduleTemplateType;

        private int _activityCount ;
        #endregion

        #region Properties

        public string ActivityScheduleTemplateType
        {
            get { return _activityScheduleTemplateType; }
            set { Set(() => ActivityScheduleTemplateType, ref _activityScheduleTemplateType, value); }
        }

        public int ActivityCount
        {
            get { return _activityCount; }
            set { Set(() => ActivityCount, ref _activityCount, value); }
        }

        #endregion
   
        #region Dispose
        /// <summary>
        /// Clears the type only when it holds a value; the count is left unchanged, and the base
        /// cleanup always runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (ActivityScheduleTemplateType != null)
            {
                this.ActivityScheduleTemplateType = null;
            }
            base.Cleanup();
        }
        #endregion
    }       
}
