/*
 * Wraps a PortDetail entity so that a port's identity, location and mapping flags can be bound in
 * the UI and edited. Every property follows one pattern. The getter returns null when there is no
 * entity. When an entity exists, the setter writes the value through, marks the wrapper dirty only
 * on a real change and always raises a notification. Selection is tracked apart from the entity in
 * _isSelected, which SelectPort sets and announces through IsSelected, and callers may register a
 * SelectionChanged callback that RaiseSelectionChanged invokes.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortDetailViewModel : BaseEntityWrapper<PortDetail>
    {
        #region Constructors
        /// <summary>
        /// Takes no entity, so unless the base supplies one, every getter here returns null and
        /// every setter is ignored.
        /// </summary>
        public PortDetailViewModel()
        {
        }

        /// <summary>
        /// Dirty marking starts by default when the caller omits isStartMarkingDirty; the remaining
        /// base flags are fixed at false and true.
        /// </summary>
        public PortDetailViewModel(PortDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        #endregion

        /// <summary>
        /// A public field rather than an event, so assigning it replaces any earlier callback, and
        /// any holder of the view model can invoke or clear it.
        /// </summary>
        public Action SelectionChanged;
        /// <summary>
        /// Selection state kept on the view model only; changing it never touches the entity or the
        /// dirty state.
        /// </summary>
        private bool _isSelected = false;

        public string PortIdentifier
        {
            get => Entity?.PortIdentifier;
            set
            {
                // With no entity this setter does nothing and raises no notification, as does
                // every setter below.
                if (Entity != null)
                {
                    // Comparison is by value and case-sensitive, and null to "" also counts as a
                    // change that marks the wrapper dirty.
                    if (!object.Equals(Entity.PortIdentifier, value))
                    {
                        Entity.PortIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortIdentifier);
                }
            }
        }

        public string PortName
        {
            get => Entity?.PortName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        /// <summary>
        /// Code and name are stored independently, so setting one does not update CountryName or
        /// any other field.
        /// </summary>
        public string CountryCode
        {
            get => Entity?.CountryCode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryCode, value))
                    {
                        Entity.CountryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CountryCode);
                }
            }
        }

        public string CountryName
        {
            get => Entity?.CountryName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CountryName);
                }
            }
        }

        public string UNLocode
        {
            get => Entity?.UNLocode;
            set
            {
                if (Entity != null)
                {
                    // Letter case matters here, so retyping a code in different case is treated as
                    // an edit.
                    if (!object.Equals(Entity.UNLocode, value))
                    {
                        Entity.UNLocode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UNLocode);
                }
            }
        }

        public string WorldRegion
        {
            get => Entity?.WorldRegion;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorldRegion, value))
                    {
                        Entity.WorldRegion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorldRegion);
                }
            }
        }

        public string Continent
        {
            get => Entity?.Continent;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Continent, value))
                    {
                        Entity.Continent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Continent);
                }
            }
        }

        public bool? PortAlertAdded
        {
            // Null means either no entity or an entity whose flag is unset, and the two read the
            // same.
            get => Entity == null ? default(bool?) : Entity.PortAlertAdded;
            set
            {
                if (Entity != null)
                {
                    // The boxed comparison treats null and false as different, so clearing a false
                    // flag to null marks the wrapper dirty, while false to false does not.
                    if (!object.Equals(Entity.PortAlertAdded, value))
                    {
                        Entity.PortAlertAdded = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when nothing changed, so a bound control receives a fresh
                    // notification on each assignment.
                    RaisePropertyChanged(() => this.PortAlertAdded);
                }
            }
        }

        public bool? PortServiceMapped
        {
            get => Entity == null ? default(bool?) : Entity.PortServiceMapped;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortServiceMapped, value))
                    {
                        Entity.PortServiceMapped = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortServiceMapped);
                }
            }
        }

        public bool? PortAgentMapped
        {
            // Same tri-state handling as the other flags: a binding that writes null is recorded
            // as a change from either true or false.
            get => Entity == null ? default(bool?) : Entity.PortAgentMapped;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortAgentMapped, value))
                    {
                        Entity.PortAgentMapped = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortAgentMapped);
                }
            }
        }

        public bool? CompanyPortMapped
        {
            get => Entity == null ? default(bool?) : Entity.CompanyPortMapped;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyPortMapped, value))
                    {
                        Entity.CompanyPortMapped = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyPortMapped);
                }
            }
        }

        /// <summary>
        /// Written and compared like the other string fields, and no format check is made before it
        /// reaches the entity.
        /// </summary>
        public string CmtId
        {
            get => Entity?.CmtId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmtId, value))
                    {
                        Entity.CmtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CmtId);
                }
            }
        }

        public string PlaIdLocationType
        {
            get => Entity?.PlaIdLocationType;
            set
            {
                if (Entity != null)
                {
                    // The location type id and LocationType below are separate entity fields, and
                    // setting one leaves the other as it was.
                    if (!object.Equals(Entity.PlaIdLocationType, value))
                    {
                        Entity.PlaIdLocationType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlaIdLocationType);
                }
            }
        }

        public string LocationType
        {
            get => Entity?.LocationType;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocationType, value))
                    {
                        Entity.LocationType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LocationType);
                }
            }
        }

        /// <summary>
        /// Only sets the flag to true and notifies for IsSelected; it does not invoke
        /// SelectionChanged, and repeated calls raise the notification again each time.
        /// </summary>
        public void SelectPort()
        {
            _isSelected = true;
            RaisePropertyChanged(() => this.IsSelected);
        }

        /// <summary>
        /// The null check lets the wrapper run with no callback registered; the delegate runs
        /// synchronously on the calling thread, so any exception it throws reaches the caller.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged.Invoke();
            }
        }
    }
}
