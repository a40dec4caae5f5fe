/*
 * Holds one contract's details as bindable properties: identifiers, name, code and description, a
 * start and end date, agreement, group and nationality-group ids, and four flags. Every property
 * except ConditionOfServices stores into its own private field through the inherited Set helper,
 * which is given the property as an expression and the field by reference. ConditionOfServices is
 * a plain auto-property holding a list of PayrollContractDetails, so replacing the list does not
 * go through Set, and this class does not watch changes inside the list.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class DummyContractDetails : BaseViewModel
    {

        #region Fields

        /// <summary>
        /// Identifiers are kept as strings, not numbers, so any text is accepted.
        /// </summary>
        private string _contractId;
        private string _contractName;
        private string _contractCode;
        private string _description;
        /// <summary>
        /// Not nullable, so both dates read as DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _startDate;
        private DateTime _endDate;
        private string _agreementId;
        private string _groupId;
        private string _nationalityGroupId;

        private bool _isAll;
        private bool _isOfficers;
        private bool _isRatings;
        private bool _isActive;

        /// <summary>
        /// Starts null until a caller assigns a list, so code reading it must allow for null.
        /// </summary>
        public List<PayrollContractDetails> ConditionOfServices { get; set; }

        #endregion

        #region Properties


        public string ContractId
        {
            get
            {
                return _contractId;
            }
            set
            {
                // The lambda names the property for the base class, so renaming the property keeps
                // the name and the field pair in step where a string name would not.
                Set(() => ContractId, ref _contractId, value);
            }
        }
        public string ContractName
        {
            get
            {
                return _contractName;
            }
            set
            {
                Set(() => ContractName, ref _contractName, value);
            }
        }
        public string ContractCode
        {
            get
            {
                return _contractCode;
            }
            set
            {
                Set(() => ContractCode, ref _contractCode, value);
            }
        }
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                Set(() => Description, ref _description, value);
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
                // StartDate and EndDate are set independently; nothing here stops an EndDate
                // earlier than StartDate.
                Set(() => StartDate, ref _startDate, value);
            }
        }
        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                Set(() => EndDate, ref _endDate, value);
            }
        }
        public string AgreementId
        {
            get
            {
                return _agreementId;
            }
            set
            {
                Set(() => AgreementId, ref _agreementId, value);
            }
        }
        public string GroupId
        {
            get
            {
                return _groupId;
            }
            set
            {
                Set(() => GroupId, ref _groupId, value);
            }
        }
        public string NationalityGroupId
        {
            get
            {
                return _nationalityGroupId;
            }
            set
            {
                Set(() => NationalityGroupId, ref _nationalityGroupId, value);
            }
        }

        /// <summary>
        /// IsAll is stored on its own; setting it does not change IsOfficers or IsRatings, nor the
        /// other way round.
        /// </summary>
        public bool IsAll
        {
            get
            {
                return _isAll;
            }
            set
            {
                Set(() => IsAll, ref _isAll, value);
            }
        }

        public bool IsOfficers
        {
            get
            {
                return _isOfficers;
            }
            set
            {
                Set(() => IsOfficers, ref _isOfficers, value);
            }
        }

        public bool IsRatings
        {
            get
            {
                return _isRatings;
            }
            set
            {
                Set(() => IsRatings, ref _isRatings, value);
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
