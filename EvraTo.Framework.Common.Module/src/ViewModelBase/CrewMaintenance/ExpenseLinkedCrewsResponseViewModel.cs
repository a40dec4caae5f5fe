/*
 * Wraps an ExpenseLinkedCrewsResponse entity and, once initialised, derives two display values: a
 * "Last, First" name and a KPI colour for the personal company number.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance
{
    /// <summary>
    /// ExpenseLinkedCrewsResponseViewModel wraps Model ExpenseLinkedCrewsResponse with indicate-changes, validation.
    /// </summary>

    public partial class ExpenseLinkedCrewsResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.CrewExpenses.ExpenseLinkedCrewsResponse>
    {

        // Your own code
        #region KeepExempt:Eq9HYQHtgoQQ5m1ioaWFweqyweIx

        private String _fullName;
        private EvraTo.Framework.Common.Model.KPI _pcnForegroundColor;


        #endregion


        private void OnInitialised()
        {
            // For example, LastName Smith and FirstName Ann give "Smith, Ann"; a null part renders
            // as empty text.
            FullName = $"{LastName}, {FirstName}";
            // Only a null number gives Red; any other value gives Good.
            if (PersonalCompanyNumber == null)
            {
                PcnForegroundColor = EvraTo.Framework.Common.Model.KPI.Red;
            }
            else
            {
                PcnForegroundColor = EvraTo.Framework.Common.Model.KPI.Good;
            }
        }


    }
}
