/*
 * Wraps a linked-defect collection in an expander whose title shows how many real defects it
 * holds. Callers pass the request and vessel id through SetParameters and then call Refresh, which
 * hands both to the collection and reloads it. When the collection signals completion,
 * OnRefreshComplete recounts the items, sets the title and hides then shows the expander. The
 * constructor creates the collection once and wires this callback into it.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Insurance.ViewModel.Start.Data;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Links
{
    public class DefectExpanderViewModel : InsuranceLinkExpanderViewModel
    {
        #region private variables
        public Action OnSelectionChanged;
        private string _vesselId;
        private LinkedModuleDetailRequest _request;
        private LinkedDefectCollectionViewModel _defects;
        #endregion

        #region public variables
        public  LinkedDefectCollectionViewModel Defects
        {
            get { return _defects; }
            set { Set(() => Defects, ref _defects, value); }
        }
       
        #endregion

       
        #region public methods
        public DefectExpanderViewModel(INavigationContext context) : base(context, "Defect")
        {
            SetInfoIconText(null);
            InitializeDefects();
        }
        private void OnRefreshComplete()
        {
            // The add-button entry is not a defect, so it is left out of the count: three items,
            // one of them the add button, give a title count of 2. A null collection gives 0.
            var totalCount = Defects != null ? Defects.Where(x => !x.IsAddButton).Count() : 0;
            SetTitle(totalCount);
            HideExpander();
            ShowExpander();
        }
        private void InitializeDefects()
        {
            if (_defects == null)
            {
                // The collection reports back through OnRefreshComplete, so the title is only
                // updated after a reload finishes, not when Refresh returns.
                _defects = new LinkedDefectCollectionViewModel(NavigationContext) { OnRefreshComplete = OnRefreshComplete };
            }
        }
        public void SetParameters(LinkedModuleDetailRequest request, string vesselId)
        {
            _request = request;
            _vesselId = vesselId;
        }
        /// <summary>
        /// If SetParameters has not been called, the collection receives a null request and vessel
        /// id.
        /// </summary>
        public void Refresh()
        {
            if (_defects != null)
            {
                _defects.SetRequest(_request, _vesselId);
                Defects.Refresh();
            }
        }


        #endregion

    }

}
