/*
 * Holds one row of rank, department, onboard crew and suggested reliever names as a bindable view
 * model, with each string property writing through the base class's Set using a lambda that names
 * it.
 */
namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data
{
    public class SolvedBerthDetailsDummyEntity : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        #region Propeties

        /// <summary>
        /// All four fields are strings that start as null, and no setter trims, validates or checks
        /// for empty text, so a row shows whatever was last assigned.
        /// </summary>
        private string _rankName;
        private string _departmentName;
        private string _onboardCrewName;
        private string _suggestedRelieverName;

        public string RankName
        {
            get
            {
                return _rankName;
            }
            set
            {
                Set<string>(() => RankName, ref _rankName, value);
            }
        }

        public string DepartmentName
        {
            get
            {
                return _departmentName;
            }
            set
            {
                Set<string>(() => DepartmentName, ref _departmentName, value);
            }
        }

        public string OnboardCrewName
        {
            get
            {
                return _onboardCrewName;
            }
            set
            {
                Set<string>(() => OnboardCrewName, ref _onboardCrewName, value);
            }
        }

        /// <summary>
        /// Independent of OnboardCrewName; nothing here requires the two names to differ or both to
        /// be present.
        /// </summary>
        public string SuggestedRelieverName
        {
            get
            {
                return _suggestedRelieverName;
            }
            set
            {
                Set<string>(() => SuggestedRelieverName, ref _suggestedRelieverName, value);
            }
        }

        #endregion

    }
}
