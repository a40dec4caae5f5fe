// In accordance with StyleCop rules
#region namespaces

using System;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    /// <summary>
    /// Class to handle properties of Propeller section
    /// </summary>
    public class PropellerDataViewModel : BaseViewModel
    {
        #region Private properties

        /// <summary>
        /// An action to raise the changes made in the property
        /// </summary>
        private Action changesRaised;

        /// <summary>
        /// Fields to handle the label property
        /// </summary>
        private string _label;

        /// <summary>
        /// Gets and sets the label defined in the label collection
        /// </summary>
        public string Label
        {
            get { return this._label; }
            set { Set(() => Label, ref _label, value); }
        }

        /// <summary>
        /// Fields to handle the pitch property
        /// </summary>
        private decimal _pitch;

        /// <summary>
        /// Gets and sets the pitch value
        /// </summary>
        public decimal Pitch
        {
            get { return this._pitch; }

            set
            {
                if (Set(() => Pitch, ref _pitch, value))
                {
                    if (this.changesRaised != null)
                    {
                        this.changesRaised();
                    }
                }
            }
        }

        /// <summary>
        /// Fields to handle the label count property
        /// </summary>
        private int _labelCount;

        /// <summary>
        /// Gets and sets the count of the label
        /// </summary>
        public int LabelCount
        {
            get { return this._labelCount; }

            set
            {
                if (Set(() => LabelCount, ref _labelCount, value))
                {
                    if (this.changesRaised != null)
                    {
                        this.changesRaised();
                    }
                }
            }
        }

        /// <summary>
        /// Fields to handle the component property
        /// </summary>
        private SearchComponentsResponseViewModel _component;

        /// <summary>
        /// Gets and sets the product component name
        /// </summary>
        public SearchComponentsResponseViewModel Component
        {
            get { return this._component; }

            set
            {
                if (Set(() => Component, ref _component, value))
                {
                    if (this.changesRaised != null)
                    {
                        this.changesRaised();
                    }
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PropellerDataViewModel" /> class.
        /// PropellerDataViewModel - Constructor
        /// </summary>
        public PropellerDataViewModel() : base(NavigationContext.DesignContext())
        {
            // Design-time sample values. changesRaised is still null, so setting Pitch here never
            // triggers a save.
            this.Label = "Propeller No. 1 Pitch";
            this.Pitch = 3.24m;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropellerDataViewModel" /> class.
        /// PropellerDataViewModel - Constructor
        /// </summary>
        /// <param name="context">INavigationContext type parameter</param>
        /// <param name="labelCount">int type parameter</param>
        /// <param name="component">SearchComponentsResponseViewModel type parameter</param>
        /// <param name="changesRaised">Action type parameter</param>
        public PropellerDataViewModel(INavigationContext context, int labelCount, SearchComponentsResponseViewModel component, Action changesRaised)
            : base(context)
        {
            // Component is assigned before the callback is stored, so passing an initial component
            // does not trigger a save during construction.
            this.Component = component;
            // From this point every changed LabelCount, Pitch or Component reports through the
            // callback; Label changes never do.
            this.changesRaised = changesRaised;
            // Assigned after the callback is stored, so any labelCount other than 0 calls
            // changesRaised once during construction.
            this.LabelCount = labelCount;
            // The visible number is labelCount, so callers pass 1 for the first propeller. The
            // design-time label above uses a capital "Pitch" while this one is lower case.
            this.Label = "Propeller No. " + labelCount + " pitch";
        }

        #endregion
    }
}
