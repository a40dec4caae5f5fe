using GalaSoft.MvvmLight;
using System.Linq.Expressions;
using System.Windows.Media;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance.CrewExpenseManager
{
    /// <summary>
    /// Holds the receipt thumbnail on the view model only; the expense image does not store it.
    /// </summary>
    public class ExpenseAttachmentViewModel : BaseEntityWrapper<CrewExpenseDetailsAttachments>
    {
        private ImageSource _thumbnail;
        public ImageSource Thumbnail
        {
            get { return _thumbnail; }
            set
            {
                Set(() => Thumbnail, ref _thumbnail, value);
            }
        }
    }
}
