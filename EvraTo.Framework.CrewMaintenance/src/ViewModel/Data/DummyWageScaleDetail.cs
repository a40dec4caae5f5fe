/*
 * Holds a wage scale's id, name, code, description, start date and two flags as bindable
 * properties, each setter storing through the inherited Set helper with the property named by a
 * lambda.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class DummyWageScaleDetail : BaseViewModel
    {
        /// <summary>
        /// The id is a string, separate from WageScaleCode; nothing here keeps the two in step or
        /// requires either.
        /// </summary>
        private string _wageScaleId;
        private string _wageScaleName;
        private string _wageScaleCode;
        private string _description;
        /// <summary>
        /// Non-nullable, so StartDate reads as DateTime.MinValue until assigned, and no end date is
        /// kept.
        /// </summary>
        private DateTime _startDate;
        private bool _isActive;
        /// <summary>
        /// IsSeniority and IsActive are independent flags; both start false.
        /// </summary>
        private bool _isSeniority;

        public string WageScaleId
        {
            get
            {
                return _wageScaleId;
            }
            set
            {
                Set(() => this.WageScaleId, ref _wageScaleId, value);
            }
        }
        public string WageScaleName
        {
            get
            {
                return _wageScaleName;
            }
            set
            {
                Set(() => this.WageScaleName, ref _wageScaleName, value);
            }
        }
        public string WageScaleCode
        {
            get
            {
                return _wageScaleCode;
            }
            set
            {
                Set(() => this.WageScaleCode, ref _wageScaleCode, value);
            }
        }
        /// <summary>
        /// Description is free text with no length or content rule in this class.
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                Set(() => this.Description, ref _description, value);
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
                Set(() => this.StartDate, ref _startDate, value);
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
                Set(() => this.IsActive, ref _isActive, value);
            }
        }
        public bool IsSeniority
        {
            get
            {
                return _isSeniority;
            }
            set
            {
                Set(() => this.IsSeniority, ref _isSeniority, value);
            }
        }
        #region Constructor
        /// <summary>
        /// The constructor adds nothing, so strings start null, StartDate at DateTime.MinValue and
        /// both flags false.
        /// </summary>
        public DummyWageScaleDetail() : base()
        {

        }
        #endregion
    }
}
