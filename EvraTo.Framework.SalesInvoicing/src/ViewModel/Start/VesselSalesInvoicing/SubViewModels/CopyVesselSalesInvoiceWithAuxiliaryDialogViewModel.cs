/*
 * A small dialog that reports a single yes/no choice, defaulting to true, back to whoever opened
 * it through a callback. Refresh stores the Action<bool> passed as the navigation parameter and
 * resets the choice. The Save command only calls Close, and Close invokes the callback with the
 * current selection before the base close runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Text;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.SubViewModels
{
    public class CopyVesselSalesInvoiceWithAuxiliaryDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        private bool _isAuxiliarySelected;
        /// <summary>
        /// Set in Refresh. If no callback is stored, Close skips the callback and just closes.
        /// </summary>
        private Action<bool> _onCopyWithAuxiliary;

		#endregion

		#region Properties

		public bool IsAuxiliarySelected
        {
            get { return _isAuxiliarySelected; }
            set { Set(() => IsAuxiliarySelected, ref _isAuxiliarySelected, value); }
        }
        #endregion

        #region Commands

        GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OnSave)); }
        }

        #endregion Commands

        #region Constructor 

        public CopyVesselSalesInvoiceWithAuxiliaryDialogViewModel()
            : base("Copy Auxiliary", "Copy Auxiliary")
        {
        }

        #endregion Constructor

        #region Method

        private void OnSave()
        {
            Close();
        }

        /// <summary>
        /// Every call to Close reports the selection, not only a call from the Save command.
        /// </summary>
        public override void Close()
        {
            if (_onCopyWithAuxiliary != null)
            {
                _onCopyWithAuxiliary(IsAuxiliarySelected);
            }

            base.Close();
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // A non-null parameter that is not an Action<bool> becomes null here. A null
                // parameter keeps the callback stored earlier.
                _onCopyWithAuxiliary = (parameter as Action<bool>);
            }
            
            // Each refresh resets the choice to true, so a value chosen in an earlier opening is
            // not carried over.
            IsAuxiliarySelected = true;
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            _saveCommand = null;
            base.Cleanup();
        }

        #endregion  Method
    }
}
