/*
 * Wraps one unassigned vessel record for binding in a selectable list and lets the user open that
 * vessel. Entity-backed properties follow one pattern: a Changing hook may rewrite the incoming
 * value by ref. The entity is written and marked dirty only when the value differs, then a Changed
 * hook runs. Whenever an entity is present, a notification is raised. IsSelected is the one piece
 * of state held in the view model itself, and the cached navigation command reads VesselId only
 * when it runs.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using System;
using System.Windows;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft
{
  public partial  class UnassignedVesselsResponseViewModel : BaseEntityWrapper<UnassignedVesselsResponse>
  {
    #region Constructors 

        /// <summary>
        /// Wraps an existing entity and forwards with isStartMarkingDirty set to true.
        /// </summary>
        public UnassignedVesselsResponseViewModel(UnassignedVesselsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps a supplied entity, passing false as the base's third argument, and runs only
        /// OnInitialised.
        /// </summary>
        public UnassignedVesselsResponseViewModel(UnassignedVesselsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a new, empty UnassignedVesselsResponse and passes true as the base's third
        /// argument. OnCreated runs only on this path and before OnInitialised.
        /// </summary>
        public UnassignedVesselsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
          : base(new UnassignedVesselsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
     
        #endregion  

    #region Properties 
    
    #region Public  Properties

    /// <summary>
    /// Selection state kept outside the entity, so it is never written to the record and its setter
    /// never calls AddConditionalIsDirty.
    /// </summary>
    private bool _isSelected; 
    public bool IsSelected
    {
            get {return _isSelected;} 
            // MvvmLight's Set assigns and raises the notification only when the value actually
            // changes, unlike the entity-backed setters, which raise it every time.
            set {Set(() => IsSelected, ref _isSelected, value);}
    }

    /// <summary>
    /// With no entity the getter yields null and the setter is ignored. NavigateVessel reads this
    /// value, so a blank id makes the command do nothing.
    /// </summary>
    public string VesselId
    {
      get { return (base.Entity != null) ? base.Entity.VesselId : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnVesselIdChanging(ref value);
          // object.Equals compares strings by value and handles null, so reassigning equal text
          // leaves the record clean.
          if (!object.Equals((this.Entity.VesselId), value))
          {
            this.Entity.VesselId = value;
            this.AddConditionalIsDirty();
            this.OnVesselIdChanged();
          }
          // Raised even when nothing changed, so a value rewritten by the Changing hook is pushed
          // back to the binding.
          this.RaisePropertyChanged<string>(() => this.VesselId);
        }
      }
    }

    public string VesselName
    {
      get { return (base.Entity != null) ? base.Entity.VesselName : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnVesselNameChanging(ref value);
          if (!object.Equals((this.Entity.VesselName), value))
          {
            this.Entity.VesselName = value;
            this.AddConditionalIsDirty();
            this.OnVesselNameChanged();
          }
          this.RaisePropertyChanged<string>(() => this.VesselName);
        }
      }
    }

    public string ImoNumber
    {
      get { return (base.Entity != null) ? base.Entity.ImoNumber : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnImoNumberChanging(ref value);
          if (!object.Equals((this.Entity.ImoNumber), value))
          {
            this.Entity.ImoNumber = value;
            this.AddConditionalIsDirty();
            this.OnImoNumberChanged();
          }
          this.RaisePropertyChanged<string>(() => this.ImoNumber);
        }
      }
    }

    /// <summary>
    /// Nullable date compared by value through object.Equals; null over null counts as unchanged.
    /// </summary>
    public DateTime? BuiltDate
    {
      get { return (base.Entity != null) ? base.Entity.BuiltDate : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnBuiltDateChanging(ref value);
          if (!object.Equals((this.Entity.BuiltDate), value))
          {
            this.Entity.BuiltDate = value;
            this.AddConditionalIsDirty();
            this.OnBuiltDateChanged();
          }
          this.RaisePropertyChanged<DateTime?>(() => this.BuiltDate);
        }
      }
    }

    public string Size
    {
      get { return (base.Entity != null) ? base.Entity.Size : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnSizeChanging(ref value);
          if (!object.Equals((this.Entity.Size), value))
          {
            this.Entity.Size = value;
            this.AddConditionalIsDirty();
            this.OnSizeChanged();
          }
          this.RaisePropertyChanged<string>(() => this.Size);
        }
      }
    }

    public string VesselType
    {
      get { return (base.Entity != null) ? base.Entity.VesselType : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnVesselTypeChanging(ref value);
          if (!object.Equals((this.Entity.VesselType), value))
          {
            this.Entity.VesselType = value;
            this.AddConditionalIsDirty();
            this.OnVesselTypeChanged();
          }
          this.RaisePropertyChanged<string>(() => this.VesselType);
        }
      }
    }

    public string VtyId
    {
      get { return (base.Entity != null) ? base.Entity.VtyId : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnVtyIdChanging(ref value);
          if (!object.Equals((this.Entity.VtyId), value))
          {
            this.Entity.VtyId = value;
            this.AddConditionalIsDirty();
            this.OnVtyIdChanged();
          }
          this.RaisePropertyChanged<string>(() => this.VtyId);
        }
      }
    }

    public string VesselAge
    {
      get { return (base.Entity != null) ? base.Entity.VesselAge : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnVesselAgeChanging(ref value);
          if (!object.Equals((this.Entity.VesselAge), value))
          {
            this.Entity.VesselAge = value;
            this.AddConditionalIsDirty();
            this.OnVesselAgeChanged();
          }
          this.RaisePropertyChanged<string>(() => this.VesselAge);
        }
      }
    }
    /// <summary>
    /// Stays null until NavigateVesselCommand is first read.
    /// </summary>
    private RelayCommand _navigateVesselCommand;
    public RelayCommand NavigateVesselCommand
    {
        get
        {
            // Built once and cached, so every binding shares the instance. With no can-execute
            // delegate it is always enabled; the blank-id check happens inside NavigateVessel
            // instead.
            return _navigateVesselCommand
                ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
        }
    }


    #endregion
    
    #region Protected Readonly Properties    

    #endregion
    
    #region Protected Read-Write Properties



    #endregion
    
    #endregion
    #region Methods   
    /// <summary>
    /// Navigate Vessel
    /// </summary>
    private void NavigateVessel()
    {
      // Skips navigation for null, empty or whitespace ids such as "  ", so the service never
      // receives a blank vessel id; nothing else happens in that case.
      if (!string.IsNullOrWhiteSpace(this.VesselId))
      {
        // The id is read at execution time, so the value passed is the current VesselId, including
        // any edits made after the command was created.
        VMService.ModuleNavigationService.Vessel.VesselNavigateItem(this.VesselId, false, false);
      }
    }

    #region  OnPropertyChange  Partial Methods

 
    /// <summary>
    /// Under C# rules, a partial hook without an implementing body is removed along with its calls,
    /// leaving the setter's value unchanged.
    /// </summary>
    partial void OnVesselIdChanging(ref string value);
    partial void OnVesselIdChanged();
 
    partial void OnVesselNameChanging(ref string value);
    partial void OnVesselNameChanged();
 
    partial void OnImoNumberChanging(ref string value);
    partial void OnImoNumberChanged();
 
    partial void OnBuiltDateChanging(ref DateTime? value);
    partial void OnBuiltDateChanged();
 
    partial void OnSizeChanging(ref string value);
    partial void OnSizeChanged();
 
    partial void OnVesselTypeChanging(ref string value);
    partial void OnVesselTypeChanged();
 
    partial void OnVtyIdChanging(ref string value);
    partial void OnVtyIdChanged();
 
    partial void OnVesselAgeChanging(ref string value);
    partial void OnVesselAgeChanged();



    #endregion
    #endregion
  }
}
