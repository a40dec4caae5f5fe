/*
 * Holds a pay scale template's id, name, start date, last update time and updater, and an active
 * flag as bindable properties. Each setter hands its field by reference and the property as an
 * expression to the inherited Set helper.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class DummyPayScaleTemplateDetails : BaseViewModel
    {
        #region fields
        /// <summary>
        /// The id is a string, so any text is accepted as an identifier.
        /// </summary>
        private string _payscaleTemplateId;
        private string _payscaleTemplateName;
        /// <summary>
        /// Non-nullable dates, so StartDate and LastUpdatedOn read as DateTime.MinValue until
        /// assigned.
        /// </summary>
        private DateTime _startDate;
        private DateTime _lastUpdatedOn;
        private string _lastUpdatedBy;
        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        private bool _isActive;
        #endregion

        #region Properties
        public string PayscaleTemplateId
        {
            get
            {
                return _payscaleTemplateId;
            }
            set
            {
                Set(() => PayscaleTemplateId, ref _payscaleTemplateId, value);
            }
        }

        public string PayscaleTemplateName
        {
            get
            {
                return _payscaleTemplateName;
            }
            set
            {
                Set(() => PayscaleTemplateName, ref _payscaleTemplateName, value);
            }
        }
        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                Set(() => StartDate, ref _startDate, value);
            }
        }

        /// <summary>
        /// LastUpdatedOn and LastUpdatedBy hold only what callers assign; changing other properties
        /// does not update them.
        /// </summary>
        public DateTime LastUpdatedOn
        {
            get
            {
                return _lastUpdatedOn;
            }
            set
            {
                Set(() => LastUpdatedOn, ref _lastUpdatedOn, value);
            }
        }
        public string LastUpdatedBy
        {
            get
            {
                return _lastUpdatedBy;
            }
            set
            {
                Set(() => LastUpdatedBy, ref _lastUpdatedBy, value);
            }
        }
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                Set(() => IsActive, ref _isActive, value);
            }
        }
        #endregion
    }

}
