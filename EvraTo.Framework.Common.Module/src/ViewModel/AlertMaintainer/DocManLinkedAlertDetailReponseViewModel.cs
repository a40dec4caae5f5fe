/*
 * Wraps a DocManLinkedAlertDetailReponse and exposes its title, dates, priority, mapped counts and
 * status id through the same write-through pattern: write to the entity, mark dirty on a real
 * change, raise notification, with partial hooks around each write. SeqNo and IsActive are held on
 * the wrapper itself, and IsActive is set from StatusId whenever OnInitialised runs. One
 * constructor wraps a new empty entity and runs OnCreated and then OnInitialised; another wraps a
 * supplied entity and runs only OnInitialised. The remaining two constructors forward to these
 * with dirty marking turned on.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.AlertMaintainer;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Services;



namespace EvraTo.Framework.Common.Module.ViewModel.AlertMaintainer
{
	public partial class DocManLinkedAlertDetailReponseViewModel : BaseEntityWrapper<DocManLinkedAlertDetailReponse>
	{
        /// <summary>
        /// Backing field for SeqNo, which lives on the wrapper and is not part of the entity.
        /// </summary>
        private int _seqNo;
        private bool _isActive;

		
		#region Properties
		
		/// <summary>
		/// While Entity is null the getter returns null and the setter ignores the value; otherwise
		/// a real change is written, marked dirty and passed to the Changed hook, and notification
		/// is raised either way.
		/// </summary>
		public string Title
		{
            get 
            {
                return base.Entity != null ? base.Entity.Title : null; 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnTitleChanging(ref value);
                    if (!object.Equals(base.Entity.Title, value))
                    {
                        base.Entity.Title = value;
                        this.AddConditionalIsDirty();
                        OnTitleChanged();
                    }
                    this.RaisePropertyChanged(() => Title);
                }
            }
		}
		
		public System.DateTime? StartDate
		{
            get 
            {
                return base.Entity != null ? base.Entity.StartDate : default(System.DateTime?); 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnStartDateChanging(ref value);
                    // Equality uses object.Equals on the boxed nullables, so null to null is no
                    // change.
                    if (!object.Equals(base.Entity.StartDate, value))
                    {
                        base.Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                        OnStartDateChanged();
                    }
                    this.RaisePropertyChanged(() => StartDate);
                }
            }
		}
		
		public System.DateTime? EndDate
		{
            get 
            {
                return base.Entity != null ? base.Entity.EndDate : default(System.DateTime?); 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnEndDateChanging(ref value);
                    if (!object.Equals(base.Entity.EndDate, value))
                    {
                        base.Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                        OnEndDateChanged();
                    }
                    this.RaisePropertyChanged(() => EndDate);
                }
            }
		}

		public string Priority
		{
            get 
            {
                return base.Entity != null ? base.Entity.Priority : null; 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnPriorityChanging(ref value);
                    if (!object.Equals(base.Entity.Priority, value))
                    {
                        base.Entity.Priority = value;
                        this.AddConditionalIsDirty();
                        OnPriorityChanged();
                    }
                    this.RaisePropertyChanged(() => Priority);
                }
            }
		}

		/// <summary>
		/// Gets or sets the row's number in the list, counted from 1.
		/// </summary>
		public int SeqNo
		{
			get { return _seqNo; }
			// Stored through Set on the wrapper field rather than on the entity, so numbering rows
			// never writes to the entity.
			set { Set(() => SeqNo, ref _seqNo, value); }
		}

		public int MappedPorts
		{
            get 
            {
                return base.Entity != null ? base.Entity.MappedPorts : default(int); 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnMappedPortsChanging(ref value);
                    if (!object.Equals(base.Entity.MappedPorts, value))
                    {
                        base.Entity.MappedPorts = value;
                        this.AddConditionalIsDirty();
                        OnMappedPortsChanged();
                    }
                    this.RaisePropertyChanged(() => MappedPorts);
                }
            }
		}
		
		public int MappedCountries
		{
            get 
            {
                return base.Entity != null ? base.Entity.MappedCountries : default(int); 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnMappedCountriesChanging(ref value);
                    if (!object.Equals(base.Entity.MappedCountries, value))
                    {
                        base.Entity.MappedCountries = value;
                        this.AddConditionalIsDirty();
                        OnMappedCountriesChanged();
                    }
                    this.RaisePropertyChanged(() => MappedCountries);
                }
            }
		}
		
		/// <summary>
		/// Read by OnInitialised to derive IsActive; this setter does not update IsActive itself.
		/// </summary>
		public string StatusId
		{
            get 
            {
                return base.Entity != null ? base.Entity.StatusId : null; 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!object.Equals(base.Entity.StatusId, value))
                    {
                        base.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    this.RaisePropertyChanged(() => StatusId);
                }
            }
		}
		#endregion

		/// <summary>
		/// Creates a new instance of <see cref="DocManLinkedAlertDetailReponseViewModel" />.
		/// </summary>
		/// <param name="context">The context under which this instance will work.</param>
		public DocManLinkedAlertDetailReponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DocManLinkedAlertDetailReponse(), context, true, isStartMarkingDirty, true)
		{
			// OnCreated runs before OnInitialised, so IsActive is set from the new entity's
			// StatusId after creation.
			OnCreated();
            OnInitialised();
		}		

        private void OnInitialised()
        {
            // True only when StatusId equals the key of AlertStatus.Active.
            IsActive = this.StatusId == EnumsHelper.GetKeyValue(AlertStatus.Active);
        }
		/// <summary>
		/// Hooks called by the setters above; under C# partial method rules, a hook with no body in
		/// any part of the class disappears together with its calls.
		/// </summary>
		partial void OnTitleChanging(ref string value);
		partial void OnTitleChanged();
		partial void OnStartDateChanging(ref System.DateTime? value);
		partial void OnStartDateChanged();
		partial void OnEndDateChanging(ref System.DateTime? value);
		partial void OnEndDateChanged();
		partial void OnPriorityChanging(ref string value);
		partial void OnPriorityChanged();
		partial void OnMappedPortsChanging(ref int value);
		partial void OnMappedPortsChanged();
		partial void OnMappedCountriesChanging(ref int value);
		partial void OnMappedCountriesChanged();
		partial void OnStatusIdChanging(ref string value);
		partial void OnStatusIdChanged();

        /// <summary>
        /// Every assignment raises notification, with no equality check and no dirty marking.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                RaisePropertyChanged(() => IsActive);
            }
        }

        /// <summary>
        /// Wraps the given entity with dirty marking started.
        /// </summary>
        public DocManLinkedAlertDetailReponseViewModel(DocManLinkedAlertDetailReponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the supplied entity instead of a new one and passes false as the base's third
        /// argument; OnCreated is not called, but OnInitialised still sets IsActive from the
        /// entity's StatusId.
        /// </summary>
        public DocManLinkedAlertDetailReponseViewModel(DocManLinkedAlertDetailReponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a new empty entity with dirty marking started, by way of the two-argument
        /// constructor.
        /// </summary>
        public DocManLinkedAlertDetailReponseViewModel(INavigationContext context) : this(context, true)
        {
        }
	}
}
