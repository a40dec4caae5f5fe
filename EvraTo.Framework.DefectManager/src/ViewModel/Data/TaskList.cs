/*
 * Holds one row of a defect's task list, as gathered in DummyEntityViewModel.DefectTask, with its
 * identifiers, category, due date and status. StatusCode, StatusDescription and DefectStatusColor
 * are three independent stored values. Setting the status code neither fills in the description
 * nor changes the colour, so whoever loads the row must set all three.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    public class TaskList : BaseViewModel
    {

        private string _dwoId;
        public string DwoId
        {
            get => _dwoId;
            set => Set(() => DwoId, ref _dwoId, value);
        }
        private string _defectNumber;
        public string DefectNumber
        {
            get => _defectNumber;
            set => Set(() => DefectNumber, ref _defectNumber, value);
        }

        private string _defectName;
        public string DefectName
        {
            get => _defectName;
            set => Set(() => DefectName, ref _defectName, value);
        }

        private string _category;
        public string Category
        {
            get => _category;
            set => Set(() => Category, ref _category, value);
        }

        /// <summary>
        /// Nullable, so a task with no due date holds null.
        /// </summary>
        private DateTime? _dueDate;
        public DateTime? DueDate
        {
            get => _dueDate;
            set => Set(() => DueDate, ref _dueDate, value);
        }

        /// <summary>
        /// On a new row this holds the DefectWorkOrderStatus member whose value is 0.
        /// </summary>
        private DefectWorkOrderStatus _statusCode;
        public DefectWorkOrderStatus StatusCode
        {
            get => _statusCode;
            set => Set(() => StatusCode, ref _statusCode, value);
        }

        private string _statusDescription;
        public string StatusDescription
        {
            get => _statusDescription;
            set => Set(() => StatusDescription, ref _statusDescription, value);
        }

        private KPI _defectStatusColor;
        public KPI DefectStatusColor
        {
            get => _defectStatusColor;
            set => Set(() => DefectStatusColor, ref _defectStatusColor, value);
        }
    }
}
