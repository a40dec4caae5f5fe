/*
 * Binds the IsMarketPlaceActive flag of a HierarchyExplorerSearchResponse and offers a
 * SelectionChanged callback that passes this wrapper to whichever handler was assigned.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HierarchyExplorerSearchResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.HierarchyExplorerSearchResponse>
    {
        #region public Property
        /// <summary>
        /// A plain public field rather than an event, so each assignment replaces any earlier
        /// handler, and any holder can clear or invoke it.
        /// </summary>
        public Action<HierarchyExplorerSearchResponseViewModel> SelectionChanged;
        public bool? IsMarketPlaceActive
        {
            get
            {
                return (this.Entity != null) ? this.Entity.IsMarketPlaceActive : default(bool?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsMarketPlaceActive, value))
                    {
                        this.Entity.IsMarketPlaceActive = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsMarketPlaceActive);
                }
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Checks for null first, so raising with no handler assigned does nothing; the handler
        /// receives this instance.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (this.SelectionChanged != null)
                SelectionChanged(this);
        }
        #endregion
        #region Variables
        private bool _isComponentSelected = false;
        private bool _isDeleted;
        private string _hemId;
        #endregion
    }
}
