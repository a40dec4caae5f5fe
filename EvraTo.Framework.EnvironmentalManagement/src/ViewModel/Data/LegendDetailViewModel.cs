/*
 * Holds a brush name and a title as two bindable properties, each kept in a backing field and
 * written through the base class Set helper with the property expression and the field by
 * reference.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class LegendDetailViewModel : BaseViewModel
    {
        private string _brushName;
        public string BrushName
        {
            get
            {
                return _brushName;
            }
            set
            {
                Set(() => this.BrushName, ref _brushName, value);
            }
        }

        private string _title;
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                Set(() => this.Title, ref _title, value);
            }
        }
    }
}
