/*
 * Selectable entry for a searchable combo box, holding display text, an identifier and an index.
 * Whenever IsSelected actually changes, the callback supplied by the owner runs, so the owner can
 * react, for instance by collecting the selected entries. Cleanup drops that callback.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls.VSearchComboBox;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class SearchableDropDownItem : BaseViewModel,ISearchComboBoxLookUp
    {
        #region Fields

        private Action _onItemSelected;

        private bool _isSelected;
        private string _description;
        private string _longDescription;
        private string _identifier;
        private int _index;

        #endregion

        #region Properties

        /// <summary>
        /// Set returns true only for a real change, so writing the same value again does not call
        /// back. The callback gets no arguments, so the owner must read the items itself.
        /// </summary>
        public bool IsSelected { get { return _isSelected; } set { if (Set(() => IsSelected, ref _isSelected, value)) if (_onItemSelected != null) _onItemSelected(); } }

        public string Description { get { return _description; } set { Set(() => Description, ref _description, value); } }

        public string LongDescription { get { return _longDescription; } set { Set(() => LongDescription, ref _longDescription, value); } }

        public string Identifier { get { return _identifier; } set { Set(() => Identifier, ref _identifier, value); } }

        public int Index { get { return _index; } set { Set(() => Index, ref _index, value); } }

        #endregion

        #region Constructors

        public SearchableDropDownItem(Action onItemSelected)
        {
            _onItemSelected = onItemSelected; 
        }

        #endregion

        #region Methods
        public override void Cleanup()
        {
            // Cleared before the base cleanup so that later IsSelected changes no longer reach the
            // owner.
            _onItemSelected = null;
            base.Cleanup();
        }
        #endregion

    }
}
