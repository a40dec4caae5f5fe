/*
 * Asks whether an invoice copy should include its auxiliary data, then reports the answer through
 * callbacks supplied by the caller. Refresh stores a copy callback and a closed callback and sets
 * whether auxiliary data exists, which also preselects it. Save passes the selection to the copy
 * callback and then closes. Every close invokes the closed callback when one is set.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class CopyInvoiceWithAuxiliaryDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members
        private Action _onCopyAuxDialogClosed;
        private bool _isAuxPresent;
        private Action<bool> _onCopyWithAuxiliary;
        private bool _isAuxiliarySelected;
        private RelayCommand _saveCommand;
        #endregion

        #region Public Properties
        /// <summary>
        /// Setting this to true also selects the auxiliary option; setting it to false leaves the
        /// current selection unchanged.
        /// </summary>
        public bool IsAuxPresent
        {
            get { return _isAuxPresent; }
            set
            {
                Set(() => IsAuxPresent, ref _isAuxPresent, value);

                if (IsAuxPresent)
                {
                    IsAuxiliarySelected = true;
                }
            }
        }
        public bool IsAuxiliarySelected
        {
            get { return _isAuxiliarySelected; }
            set { Set(() => IsAuxiliarySelected, ref _isAuxiliarySelected, value); }
        }
        #endregion

        #region Command members

        /// <summary>
        /// Gets Save command.
        /// </summary>
        public RelayCommand SaveCommand =>
            _saveCommand ?? (_saveCommand = new RelayCommand(OnSave));

        #endregion

        #region Constructor

        public CopyInvoiceWithAuxiliaryDialogViewModel()
            : base("Copy Sales Invoice", "Copy Sales Invoice", null)
        {
            if (IsInDesignMode)
            {
                IsAuxiliarySelected = true;
            }
        }
        #endregion

        /// <summary>
        /// Requires Refresh to have stored the copy callback first. Because Close follows the
        /// callback, the closed callback also fires after a copy.
        /// </summary>
        private void OnSave()
        {
            _onCopyWithAuxiliary(IsAuxiliarySelected);
            Close();
        }

        public override void Close()
        {
            if (_onCopyAuxDialogClosed != null)
            {
                _onCopyAuxDialogClosed();
            }
            base.Close();
        }

        #region Overrides
        /// <summary>
        /// Anything other than a Dictionary&lt;string, object&gt; is ignored. All three keys must
        /// be present with the expected types, or the indexer or the casts throw.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> incomingParameter = null;

            if (parameter is Dictionary<string, object>)
                incomingParameter = parameter as Dictionary<string, object>;

            if (incomingParameter != null)
            {
                _onCopyWithAuxiliary = (Action<bool>)incomingParameter["CopyAuxMethod"];
                IsAuxPresent = (bool)incomingParameter["IsAuxPresent"];
                _onCopyAuxDialogClosed = (Action)incomingParameter["CopyAuxDialogClosed"];
            }
        }

        /// <summary>
        /// Drops both callbacks and the cached command before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            _onCopyWithAuxiliary = null;
            _onCopyAuxDialogClosed=null;
            base.Cleanup();
        }
        #endregion

    }
}
