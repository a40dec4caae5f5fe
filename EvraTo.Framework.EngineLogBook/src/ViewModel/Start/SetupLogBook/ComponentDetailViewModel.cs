/*
 * A small view model for one numbered slot in a component mapping list, such as one cylinder,
 * holding the selected component and a display label. The owner supplies the slot number, a base
 * label and a callback at construction. Setting ComponentDetail or LabelCount stores the value and
 * then calls that callback, so the owner hears about every edit to the slot. Cleanup drops the
 * callback and the selected component.
 */
using Microsoft.Win32;
using System;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public class ComponentDetailViewModel : BaseViewModel
    {
        #region Private Variables
        /// <summary>
        /// Owner callback; it may be null, in which case changes are stored without notifying
        /// anyone.
        /// </summary>
        Action _changesAction;
        SearchComponentsResponseViewModel _componentDetail;
        int _labelCount;
        string _label;
        #endregion

        #region Public Static
        #endregion

        #region Properties
        public SearchComponentsResponseViewModel ComponentDetail
        {
            get
            {
                return _componentDetail;
            }
            set
            {
                Set(() => ComponentDetail, ref _componentDetail, value);
                // Runs on every assignment, even one that sets the same component again.
                RaiseChangesAction();
            }
        }

        public int LabelCount
        {
            get
            {
                return _labelCount;
            }
            set
            {
                Set(() => LabelCount, ref _labelCount, value);
                RaiseChangesAction();
            }
        }
        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                Set(() => Label, ref _label, value);
            }
        }
        #endregion

        #region Public Events
        #endregion

        #region Constructor
        public ComponentDetailViewModel(INavigationContext context, int labelCount, string label, Action changesAction)
            : base(context)
        {
            // Assigned before LabelCount is set, so the callback already fires once during
            // construction.
            _changesAction = changesAction;
            LabelCount = labelCount;
            // Label is composed only here, e.g. label "Cylinder" with count 3 gives "Cylinder -
            // 3"; a later LabelCount change does not rebuild it.
            Label = label + " - " + LabelCount.ToString();
        }
        #endregion

        #region Public Methods

        #endregion

        #region Private Methods
        private void RaiseChangesAction()
        {
            if (_changesAction != null)
            {
                _changesAction();
            }
        }
        #endregion

        #region Control events

        #endregion

        #region Public Override Methods
        public override void Cleanup()
        {
            // Cleared first so that nothing after this point can reach the owner.
            _changesAction = null;

            if (_componentDetail != null)
            {
                _componentDetail.Cleanup();
                _componentDetail = null;
            }

            base.Cleanup();
        }
        #endregion

        #region Other / Not Organized     
        #endregion
    }
}
