/*
 * Backs a dialog titled "Create Memo" with bindable recipient, title and message text and a save
 * command. The text fields raise change notifications through Set. The command is created once on
 * first access and reused until Cleanup drops it.
 */
using GalaSoft.MvvmLight.Command;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Transaction
{
    public class CreatePayrollMemoDialogViewModel:BaseNavigationViewModel
    {
        #region fields
        private string _to;
        private string _inputTitle;

        private string _message;

        private RelayCommand _saveCommand;
        #endregion

        #region Properties
        public string To
        {
            get { return _to; }
            set { Set(() => To, ref _to, value); }
        }
        public string InputTitle
        {
            get { return _inputTitle; }
            set { Set(() => InputTitle, ref _inputTitle, value); }
        }
        public string Message
        {
            get { return _message; }
            set { Set(() => Message, ref _message, value); }
        }
        #endregion

        #region Commands
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveDetails));
            }
        }
        #endregion

        #region Constructor

        public CreatePayrollMemoDialogViewModel():base("Create Memo","",null)
        {            
        }

        #endregion

        #region Methods
        private void SaveDetails()
        {

        }
        #endregion

        /// <summary>
        /// Clears the cached save command, so the next read of SaveCommand builds a new one bound
        /// to SaveDetails.
        /// </summary>
        public override void Cleanup()
        {
            if (SaveCommand != null)
            {
                _saveCommand = null;
            }
        }
    }
}
