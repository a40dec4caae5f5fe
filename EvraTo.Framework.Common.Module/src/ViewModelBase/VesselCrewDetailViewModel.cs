/*
 * Shows one crew member on a vessel. It wraps the member's dates, builds a display name from the
 * last and first names, and offers a command that opens the crew summary screen for that member.
 */
using EvraTo.Contracts.Custom.Vessel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselCrewDetailViewModel : BaseEntityWrapper<VesselCrewDetail>
    {
        private int _srNo;
        private string _crewName;

        public DateTime DateOfBirth
        {
            // This date is not nullable, so a missing Entity reads as DateTime.MinValue rather
            // than null.
            get { return Entity?.DateOfBirth ?? default(DateTime);  }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateOfBirth, value))
                    {
                        Entity.DateOfBirth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateOfBirth);
                }
            }
        }

        public DateTime JoiningDate
        {
            get { return Entity?.JoiningDate ?? default(DateTime);  }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JoiningDate, value))
                    {
                        Entity.JoiningDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JoiningDate);
                }
            }
        }

        public DateTime? SignOffDate
        {
            // Unlike DateOfBirth and JoiningDate, this date stays nullable, so a missing Entity,
            // or a crew member with no sign-off, reads as null.
            get { return Entity?.SignOffDate;  }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOffDate, value))
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }

        private void OnInitialised()
        {
            // When both names are present, the name is written last name first with a comma, as
            // "Last, First". When only one is present, that one is used alone. When both are
            // blank, CrewName is left unchanged.
            if (!string.IsNullOrWhiteSpace(LastName) && !string.IsNullOrWhiteSpace(FirstName))
            {
                CrewName = LastName + ", " + FirstName;
            }
            else if (!string.IsNullOrWhiteSpace(LastName))
            {
                CrewName = LastName;
            }
            else if (!string.IsNullOrWhiteSpace(FirstName))
            {
                CrewName = FirstName;
            }
        }

        private RelayCommand _viewCrewCommand;
        public RelayCommand ViewCrewCommand
        {
            get
            {
                // The command is created on first access and cached, so every binding shares one
                // instance.
                return _viewCrewCommand ?? (_viewCrewCommand = new RelayCommand(OnViewCrew));
            }
        }

        private void OnViewCrew()
        {
            // A crew working-list view model is built to carry the crew id and both names. It is
            // then passed, together with the id, to the crew navigation service, which opens the
            // summary.
            CrewWorkingListViewModel crewWorkingListViewModel = new CrewWorkingListViewModel(NavigationContext, false) { CrewId = CrwId, CrewForeName = FirstName, CrewSurName = LastName };
            VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(crewWorkingListViewModel, CrwId, null, false);
        }
    }
}
