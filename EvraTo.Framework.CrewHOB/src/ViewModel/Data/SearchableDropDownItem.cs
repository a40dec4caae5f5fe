/*
 * Bindable item for a searchable drop-down, exposing an identifier, short and long descriptions
 * and a position index. A callback given at construction is told whenever the selection state
 * actually changes, and Cleanup drops that callback.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using EvraTo.Framework.Resource.Controls.VSearchComboBox;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewHOB.ViewModel.Data
{
    public class SearchableDropDownItem : BaseViewModel, ISearchComboBoxLookUp
    {
        /// <summary>
        /// Owner's callback; cleared in Cleanup so later selection changes no longer reach the
        /// owner.
        /// </summary>
        Action _onItemSelected;
        bool _isSelected;
        string _description;
        string _longDescription;
        string _identifier;
        int _index;

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                // Set returns true only when the value differs, so assigning the current value
                // again does not invoke the callback; the callback runs after the change
                // notification has been raised.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (_onItemSelected != null)
                        _onItemSelected();
                }
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                Set(() => Description, ref _description, value);
            }
        }

        public string LongDescription
        {
            get
            {
                return _longDescription;
            }

            set
            {
                Set(() => LongDescription, ref _longDescription, value);
            }
        }

        public string Identifier
        {
            get
            {
                return _identifier;
            }

            set
            {
                Set(() => Identifier, ref _identifier, value);
            }
        }

        public int Index
        {
            get
            {
                return _index;
            }

            set
            {
                Set(() => Index, ref _index, value);
            }
        }


        /// <summary>
        /// The callback may be null; IsSelected checks it before invoking.
        /// </summary>
        public SearchableDropDownItem(Action onItemSelected)
        {
            _onItemSelected = onItemSelected;
        }

        public override void Cleanup()
        {
            if (_onItemSelected != null)
            {
                _onItemSelected = null;
            }

            base.Cleanup();
        }
    }

}
