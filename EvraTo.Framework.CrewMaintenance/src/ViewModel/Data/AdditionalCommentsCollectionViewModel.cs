/*
 * Editable collection of DummyCommentsViewModel rows. Create returns a new blank row and attaches
 * no handlers to it. TotalRowCount is a bindable property that raises change notification, but
 * nothing in this class assigns it.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Helpers;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.AppraisalManagement;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class AdditionalCommentsCollectionViewModel : BaseEditableCollection<DummyCommentsViewModel>
    {
        #region "--- Total Row Count"
        private int _totalRowCount;

        public int TotalRowCount
        {
            get { return _totalRowCount; }
            set { Set(() => TotalRowCount, ref _totalRowCount, value); }
        }
        #endregion

        #region "--- Constructor"
        public AdditionalCommentsCollectionViewModel(INavigationContext navigationContext) : base (navigationContext)
        {

        }

        #endregion

        #region "--- Create"
        public override object Create()
        {
            // Built without a navigation context, unlike the collection itself.
            var item = new DummyCommentsViewModel();
            return item;
        }

        #endregion
    }
}
