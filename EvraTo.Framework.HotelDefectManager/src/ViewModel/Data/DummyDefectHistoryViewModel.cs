/*
 * A bindable defect history row whose properties carry the defect number, dates, description,
 * type, responsibility, planning and remarks, each set through the base Set helper. A lazily built
 * command opens a crew summary screen. Its action fills a crew working list entry with fixed
 * literal values and passes it to the crew module's navigation service, so every row leads to the
 * same crew record whatever its own data.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class DummyDefectHistoryViewModel : BaseViewModel
    {
        private string _defectNo;
        public string DefectNo
        {
            get { return _defectNo; }
            set
            {
                Set(() => DefectNo, ref _defectNo, value);
            }
        }
        private DateTime _dueDate;
        /// <summary>
        /// DueDate and DoneDate are non-nullable, so a row that never had them assigned reports
        /// DateTime.MinValue rather than an empty value.
        /// </summary>
        public DateTime DueDate
        {
            get { return _dueDate; }
            set
            {
                Set(() => DueDate, ref _dueDate, value);
            }
        }
        private DateTime _doneDate;
        public DateTime DoneDate
        {
            get { return _doneDate; }
            set
            {
                Set(() => DoneDate, ref _doneDate, value);
            }
        }
        private string _defectDescription;
        public string DefectDescription
        {
            get { return _defectDescription; }
            set
            {
                Set(() => DefectDescription, ref _defectDescription, value);
            }
        }
        private string _defectType;
        public string DefectType
        {
            get { return _defectType; }
            set
            {
                Set(() => DefectType, ref _defectType, value);
            }
        }
        private string _responsibility;
        public string Responsibility
        {
            get { return _responsibility; }
            set
            {
                Set(() => Responsibility, ref _responsibility, value);
            }
        }
        private string _plannedFor;
        public string PlannedFor
        {
            get { return _plannedFor; }
            set
            {
                Set(() => PlannedFor, ref _plannedFor, value);
            }
        }
        /// <summary>
        /// DefectFixed is text rather than a flag, so the view shows whatever string is assigned.
        /// </summary>
        private string _defectFixed;
        public string DefectFixed
        {
            get { return _defectFixed; }
            set
            {
                Set(() => DefectFixed, ref _defectFixed, value);
            }
        }
        private string _remarksAndFindings;
        public string RemarksAndFindings
        {
            get { return _remarksAndFindings; }
            set
            {
                Set(() => RemarksAndFindings, ref _remarksAndFindings, value);
            }
        }


        private RelayCommand _crewDetailsCommand;
        public RelayCommand CrewDetailsCommand
        {
            get
            {
                // The command is built on first read and the same instance is returned afterwards.
                // No can-execute check is given, so it is always enabled.
                return _crewDetailsCommand ?? (_crewDetailsCommand = new RelayCommand(OpenCrewDetails));
            }
        }
        private void OpenCrewDetails()
        {
            // The entry is built with this row's NavigationContext.
            Common.Module.ViewModelBase.CrewWorkingListViewModel item =new Common.Module.ViewModelBase.CrewWorkingListViewModel(this.NavigationContext, false);
            item.CrewId = "RK01901";
            item.CrewForeName = "SAMPLE";
            item.CrewSurName = "SEAFARER";
            item.CrewRank = "VSHP00000002";
            // The same crew id literal goes both into the entry and into the separate id argument,
            // so the two must be changed together.
            this.VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(item, "RK01901", null, false);
        }
    }
}
