using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    /// <summary>
    /// Set default hours: the vessel's rank default hours by department (the watch hours grid),
    /// opened from a crew member's month. The row of the crew member's rank, on or off watch, is
    /// sent to the month screens with the "Set Default Hours" message and the dialog closes.
    /// </summary>
    public class SetDefaultHoursViewModel : WatchHoursViewModel
    {
        private VesselCrewMember _crewMember;
        private DateTime? _month;
        private bool _isOnWatch;
        private bool _overwritePlannedHours;
        private RelayCommand _setDefaultHoursCommand;

        /// <summary>
        /// Whether the on-watch or the off-watch defaults of the rank are applied; starts from the
        /// crew member's watch keeping.
        /// </summary>
        public bool IsOnWatch
        {
            get { return _isOnWatch; }
            set
            {
                Set(() => IsOnWatch, ref _isOnWatch, value);
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Whether days already planned take the defaults too; days with no hours always do.
        /// </summary>
        public bool OverwritePlannedHours
        {
            get { return _overwritePlannedHours; }
            set { Set(() => OverwritePlannedHours, ref _overwritePlannedHours, value); }
        }

        /// <summary>
        /// The month the defaults are applied to.
        /// </summary>
        public DateTime? Month
        {
            get { return _month; }
            set { Set(() => Month, ref _month, value); }
        }

        public RelayCommand SetDefaultHoursCommand => _setDefaultHoursCommand = _setDefaultHoursCommand ?? new RelayCommand(SetDefaultHours, CanSetDefaultHours);

        /// <summary>
        /// The navigation passes the crew member, the vessel id and the month. The vessel's
        /// departments are loaded, and the crew member's department is chosen when the vessel has it.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            var arguments = parameter as object[];
            if (arguments != null)
            {
                _crewMember = arguments.OfType<VesselCrewMember>().FirstOrDefault();
                Month = arguments.OfType<DateTime>().Select(x => (DateTime?)x).FirstOrDefault();
                IsOnWatch = _crewMember != null && _crewMember.WatchKeeping;
                await base.RefreshAsync(arguments.OfType<string>().FirstOrDefault());

                var crewDepartment = _crewMember == null || Departments == null ? null : Departments.FirstOrDefault(x => x.Identifier == _crewMember.DepId);
                if (crewDepartment != null)
                {
                    SelectedDepartment = crewDepartment;
                }
            }
        }

        public override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
            _setDefaultHoursCommand?.RaiseCanExecuteChanged();
        }

        private RankDefaultHoursViewModel GetCrewRankDefaultHours()
        {
            if (_crewMember == null || WorkAndRestDetailsList == null)
            {
                return null;
            }
            return WorkAndRestDetailsList.FirstOrDefault(x => x.RnkId == _crewMember.RnkId && x.IsOnWatch == IsOnWatch);
        }

        private bool CanSetDefaultHours()
        {
            return GetCrewRankDefaultHours() != null;
        }

        private void SetDefaultHours()
        {
            var defaultHours = GetCrewRankDefaultHours();
            if (defaultHours != null)
            {
                defaultHours.OverwritePlannedHours = OverwritePlannedHours;
                Messenger.Default.Send(defaultHours, Constant.SetDefaultHours);
                Close();
            }
        }
    }
}
