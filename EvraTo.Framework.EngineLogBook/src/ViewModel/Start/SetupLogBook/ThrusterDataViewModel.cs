namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    using System;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Module.ViewModelBase;

    /// <summary>
    /// Thruster Data ViewModel
    /// </summary>
    public class ThrusterDataViewModel : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        #region Private Members

        /// <summary>
        /// field changes raised
        /// </summary>
        private Action _changesRaised;

        /// <summary>
        /// thruster label
        /// </summary>
        private string _thrusterLabel;

        /// <summary>
        /// label count
        /// </summary>
        private int _labelCount;

        /// <summary>
        /// Selected Thruster Type
        /// </summary>
        private ThrusterType _selectedThrusterType;

        /// <summary>
        /// Component
        /// </summary>
        private SearchComponentsResponseViewModel _component;
        #endregion

        #region Public Properties

        /// <summary>
        /// Sets and gets Thruster Label.
        /// </summary>
        public string ThrusterLabel
        {
            get
            {
                return _thrusterLabel;
            }

            set
            {
                Set(() => ThrusterLabel, ref _thrusterLabel, value);
            }
        }

        /// <summary>
        /// Sets and gets LabelCount.
        /// </summary>
        public int LabelCount
        {
            get
            {
                return _labelCount;
            }

            set
            {
                // The owner is notified only when the value really changes.
                if (Set(() => LabelCount, ref _labelCount, value))
                {
                    if (_changesRaised != null)
                    {
                        _changesRaised();
                    }
                }
            }
        }

        /// <summary>
        /// Sets and gets Selected Thruster Type. 
        /// </summary>
        public ThrusterType SelectedThrusterType
        {
            get
            {
                return _selectedThrusterType;
            }

            set
            {
                if (Set(() => SelectedThrusterType, ref _selectedThrusterType, value))
                {
                    if (_changesRaised != null)
                    {
                        _changesRaised();
                    }
                }
            }
        }

        /// <summary>
        /// Sets and gets Component. 
        /// </summary>
        public SearchComponentsResponseViewModel Component
        {
            get
            {
                return _component;
            }

            set
            {
                if (Set(() => Component, ref _component, value))
                {
                    if (_changesRaised != null)
                    {
                        _changesRaised();
                    }
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize a new instance of <see cref="ThrusterDataViewModel"/> class.
        /// </summary>
        /// <param name="context">Base Navigation context</param>
        /// <param name="labelCounter">Label Counter</param>
        /// <param name="component">Component</param>
        /// <param name="changesRaised">Changes Raised Action</param>
        public ThrusterDataViewModel(INavigationContext context, int labelCounter, SearchComponentsResponseViewModel component, Action changesRaised) : base(context)
        {
            // The component is set before the callback is stored, so the initial assignment does
            // not notify the owner.
            Component = component;
            _changesRaised = changesRaised;
            // The callback is already stored, so a non-zero first label count notifies the owner
            // during construction.
            LabelCount = labelCounter;
            // Example: counter 2 gives "Thruster 2 Driven By".
            ThrusterLabel = "Thruster " + labelCounter + " Driven By";
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// dispose the managed and unmanaged ressources
        /// </summary>
        public override void Cleanup()
        {
            // The callback is dropped first so releasing the component cannot call back into the
            // owner.
            _changesRaised = null;

            if (_component != null)
            {
                // This view model cleans up the component it was handed.
                _component.Cleanup();
                _component = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
