using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// The groupings a list offers and the one selected; <see cref="GroupChanged"/> tells when the selection changes.
    /// </summary>
    public class GroupDefinitionCollection : ObservableCollection<GroupDefinition>
    {
        private GroupDefinition _selectedDefinition;

        /// <summary>
        /// Creates an empty collection.
        /// </summary>
        public GroupDefinitionCollection()
        {
        }

        /// <summary>
        /// Creates a collection of groupings; none is selected.
        /// </summary>
        public GroupDefinitionCollection(params GroupDefinition[] definitions)
            : base(definitions ?? new GroupDefinition[0])
        {
        }

        /// <summary>
        /// Raised when the selected grouping changes.
        /// </summary>
        public event EventHandler GroupChanged;

        /// <summary>
        /// Gets or sets the selected grouping; null means no grouping.
        /// </summary>
        public GroupDefinition SelectedDefinition
        {
            get
            {
                return _selectedDefinition;
            }

            set
            {
                if (ReferenceEquals(_selectedDefinition, value))
                {
                    return;
                }

                _selectedDefinition = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SelectedDefinition)));
                GroupChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    

        /// <summary>
        /// Drops the groupings, the selection and the subscribers.
        /// </summary>
        public void Cleanup()
        {
            GroupChanged = null;
            _selectedDefinition = null;
            Clear();
        }
    }
}
