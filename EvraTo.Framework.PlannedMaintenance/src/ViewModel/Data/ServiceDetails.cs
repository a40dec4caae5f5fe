/*
 * Represents a service that can be dragged through IDragData and that holds a list of components.
 * The constructor creates the list, hooks its CollectionChanged so IsComponentGridVisible is
 * re-announced on each change, then adds the given components. Cleanup unhooks and releases that
 * list.
 */
using System.Collections.Specialized;
using System.Linq;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class ServiceDetails : BaseViewModel, IDragData
    {
        private bool _isSelected;
		private string _serviceId;
		private string _serviceName;
		private string _serviceDescription;		
		private SpecialisedObservableCollection<ServiceComponentDetails> _componentDetailList;

        #region Properties

        /// <summary>
        /// The drag title is the service name, so it is null until ServiceName is set.
        /// </summary>
        public string DragTitle
		{
			get
			{
				return ServiceName;
			}
		}

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        public string ServiceId
        {
            get { return _serviceId; }
            set { Set(() => ServiceId, ref _serviceId, value); }
        }

        public string ServiceName
        {
            get { return _serviceName; }
            set { Set(() => ServiceName, ref _serviceName, value); }
        }

        public string ServiceDescription
        {
            get { return _serviceDescription; }
            set { Set(() => ServiceDescription, ref _serviceDescription, value); }
        }

        /// <summary>
        /// Computed on each read: true only when the list exists and has at least one item. It has
        /// no backing field, so it depends on the CollectionChanged handler to announce that it
        /// must be read again.
        /// </summary>
        public bool IsComponentGridVisible
        {
            get
            {
                return ComponentDetailList != null && ComponentDetailList.Any();
            }
        }

        public SpecialisedObservableCollection<ServiceComponentDetails> ComponentDetailList
        {
            get { return _componentDetailList; }
            set { Set(() => ComponentDetailList, ref _componentDetailList, value); }
        }
        #endregion Properties
        
        #region Constructors
        public ServiceDetails(INavigationContext context, SpecialisedObservableCollection<ServiceComponentDetails> componentList) : base(context)
        {
            // In a newly constructed object this field is still null, so the list is created and
            // hooked here.
            if (ComponentDetailList == null)
            {
                ComponentDetailList = new SpecialisedObservableCollection<ServiceComponentDetails>();
                ComponentDetailList.CollectionChanged += ComponentDetailList_CollectionChanged;
            }

            if (componentList != null)
            {
                // The items are added to this service's own list rather than keeping componentList
                // itself, so later additions to componentList do not change this service.
                ComponentDetailList.AddRange(componentList);
            }
        }
        #endregion Constructors

        #region Events
        private void ComponentDetailList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            RaisePropertyChanged(() => IsComponentGridVisible);
        }
        #endregion Events

        public override void Cleanup()
        {
            if (_componentDetailList != null)
            {
                // Unhooking before dropping the list stops the handler from running on a service
                // that has been cleaned up.
                _componentDetailList.CollectionChanged -= ComponentDetailList_CollectionChanged;
                _componentDetailList.Cleanup();
                _componentDetailList = null;
            }
            base.Cleanup();
        }
    }
}
