namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices
{
    using System.Collections.Generic;
    using System.Linq;
    using System;
    using GalaSoft.MvvmLight.Command;

    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Model;

    /// <summary>
    /// An editable list of service detail wrappers. It runs the owner's command-refresh callback
    /// before the base handles each item update. ValidateList checks every item. IsMakeDirty is
    /// exposed as an observable flag.
    /// </summary>
    public class ServiceCollectionViewModel : BaseEditableCollection<CommonServiceDetailsWrapper>
    {
        private Action _raiseCommandChanges;
        private RelayCommand _addNotesCommand;
        private bool _isMakeDirty;

        /// <summary>
        /// The owner passes its command refresh, run on every item update, and whether changes mark
        /// the screen dirty.
        /// </summary>
        public ServiceCollectionViewModel(INavigationContext navigationContext, Action raiseCommandChanges, bool isMakeDirty)
            : base(navigationContext)
        {
            _raiseCommandChanges = raiseCommandChanges;
            IsMakeDirty = isMakeDirty;
        }

        public bool IsMakeDirty
        {
            get { return _isMakeDirty; }
            // MvvmLight's Set raises PropertyChanged only when the value actually changes.
            set { Set(() => IsMakeDirty, ref _isMakeDirty, value); }
        }

        public RelayCommand AddNotesCommand
        {
            get
            {
                return _addNotesCommand ?? (_addNotesCommand = new RelayCommand(this.AddNotes));
            }
        }

        private async void AddNotes()
        {
           
        }

        protected override void UpdateItem(CommonServiceDetailsWrapper item)
        {
            // The owner's callback runs before the base update. A null callback is allowed and
            // skipped.
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }

            base.UpdateItem(item);
        }

        public bool ValidateList()
        {
            List<bool> errorList = new List<bool>();
            // Validate runs on every item, even after an earlier one fails, before the results are
            // combined.
            foreach (var item in Items)
            {
                errorList.Add(item.Validate());
            }

            // Returns true only if all items pass. An empty list returns true.
            var allResult = errorList.All(x => x);
            return allResult;
        }
    }
}
