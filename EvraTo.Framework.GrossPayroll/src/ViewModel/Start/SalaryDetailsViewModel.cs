/*
 * Plain bindable model with two string properties, salary information and deductions from salary,
 * each raising change notifications through Set. The constructor assigns nothing, so both start as
 * null.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class SalaryDetailsViewModel:BaseViewModel
    {
        #region fields
        private string _salaryInformation;

        private string _deductionFromSalary;
        #endregion

        #region properties
        public string SalaryInformation
        {
            get { return _salaryInformation; }
            set { Set(() => SalaryInformation, ref _salaryInformation, value); }
        }
        public string DeductionFromSalary
        {
            get { return _deductionFromSalary; }
            set { Set(() => DeductionFromSalary, ref _deductionFromSalary, value); }
        }

        #endregion

        #region contructor
        public SalaryDetailsViewModel()
        {

        }
        #endregion
    }
}
