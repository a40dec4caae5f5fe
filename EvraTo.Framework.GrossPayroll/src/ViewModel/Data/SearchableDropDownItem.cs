/*
 * A selectable entry for the searchable combo box lookup. It holds a description, an identifier
 * and an index, and it calls back to its owner whenever its selection flag actually changes.
 * Cleanup drops that callback so the item stops reaching back to its owner.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls.VSearchComboBox;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// REPRESENTS THE ITEM THAT ARE DISPLAYED IN THE SEARCHABLE DROPDOWN CONTROL
    /// </summary>
    public class SearchableDropDownItem : BaseViewModel, ISearchComboBoxLookUp
    {
        #region Private Fields

        /// <summary>
        /// Callback from the owner. It may be null, and Cleanup sets it to null.
        /// </summary>
        private Action _onItemSelected;
        private bool _isSelected = false;
        private string _description;
        private string _identifier;
        private int _index;

        #endregion

        #region Public Properties

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The callback runs only when Set reports a change, so assigning the current value
                // again does not fire it.
                bool result = Set(() => IsSelected, ref _isSelected, value);

                if (result && _onItemSelected != null)
                {
                    _onItemSelected();
                }
            }
        }

        public string Description
        {
            get { return _description; }
            set { Set(() => this.Description, ref _description, value); }
        }

        public string Identifier
        {
            get { return _identifier; }
            set { Set(() => this.Identifier, ref _identifier, value); }
        }

        public int Index
        {
            get { return _index; }
            set { Set(() => this.Index, ref _index, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// A null onItemSelected is allowed; selection changes then only raise property
        /// notification.
        /// </summary>
        public SearchableDropDownItem(Action onItemSelected)
        {
            this._onItemSelected = onItemSelected;
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// After this call, IsSelected changes no longer call back to the owner.
        /// </summary>
        public override void Cleanup()
        {
            if (this._onItemSelected != null)
            {
                this._onItemSelected = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
