/*
 * Backs a read-only dialog that lists onboard senior officers. Refresh copies SeniorCrewList from
 * an InspectionNavigationParameter into CrewList, which the view binds to; any other parameter
 * leaves the list as it was.
 */
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.SubViewModels
{
    public class ViewSeniorCrewListDialogViewModel : BaseNavigationViewModel
    {
        #region privatemembers

        private List<OnboardSeniorOfficer> _crewList;

        #endregion

        #region public properties

        /// <summary>
        /// The whole list is replaced on each assignment, and change notice is raised only for the
        /// list reference, not for its items.
        /// </summary>
        public List<OnboardSeniorOfficer> CrewList
        {
            get { return _crewList; }
            set { Set(() => CrewList, ref _crewList, value); }
        }

        #endregion

        #region constructor

        public ViewSeniorCrewListDialogViewModel() : base("View Senior Crew List", "View Senior Crew List", null)
        {
        }

        #endregion

        #region overridden methods

        protected override void Refresh(object parameter)
        {
            // Any other parameter type, including null, leaves CrewList unchanged from the
            // previous refresh.
            if(parameter is InspectionNavigationParameter)
            {
                InspectionNavigationParameter param = parameter as InspectionNavigationParameter;
                if (param != null)
                {
                    CrewList = param.SeniorCrewList;
                }
            }
        }

        #endregion
    }
}
