/*
 * Represents one entry in a searchable combo box lookup: short and long text, an identifier, a
 * position index and a selection flag. An optional callback passed to the constructor runs
 * whenever IsSelected really changes, so the owning list can react, and Cleanup releases that
 * callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls.VSearchComboBox;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class CommonSearchableDropDownItem : BaseViewModel, ISearchComboBoxLookUp
    {
        #region Fields
        private bool _isSelected;
        private string _description;
        private string _longDescription;
        private string _identifier;
        private int _index;
        /// <summary>
        /// The owner's hook for selection changes; it stays null when the parameterless constructor
        /// is used.
        /// </summary>
        private Action _onItemSelected;
        #endregion

        #region Constructors
        public CommonSearchableDropDownItem()
        {
        }

        public CommonSearchableDropDownItem(Action onItemSelected)
        {
            _onItemSelected = onItemSelected;
        }
        #endregion

        #region Properties
        public bool IsSelected
        {
            get { return _isSelected; }
            set { 
                // The callback runs only when Set reports a change, so assigning the current value
                // again does not trigger it.
                if (Set(() => IsSelected, ref _isSelected, value))
                    _onItemSelected?.Invoke();
            }
        }

        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }
        public string LongDescription
        {
            get { return _longDescription; }
            set { Set(() => LongDescription, ref _longDescription, value); }
        }
        public string Identifier
        {
            get { return _identifier; }
            set { Set(() => Identifier, ref _identifier, value); }
        }
        public int Index
        {
            get { return _index; }
            set { Set(() => Index, ref _index, value); }
        }
        #endregion

        public override void Cleanup()
        {
            // Dropping the delegate means the owner is no longer called, and no longer referenced,
            // after cleanup.
            if (_onItemSelected != null)
                _onItemSelected = null;

            base.Cleanup();
        }
    }
}
