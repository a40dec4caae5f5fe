/*
 * Holds one pie chart slice of the finance overview, a value and its description, and routes both
 * setters through BaseViewModel's Set.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data.FinanceOverview
{
    public class OverviewPiechartDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts at zero, so a new slice reads ValueData 0 until it is set.
        /// </summary>
        int valueData = 0;
        string description;

        public int ValueData
        {
            get
            {
                return valueData;
            }
            set
            {
                // Passes the property expression and the backing field by ref, so the base class
                // can update the field and notify for ValueData.
                Set(() => ValueData, ref valueData, value);
            }
        }
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                Set(() => Description, ref description, value);
            }
        }
    }
}
