/*
 * Wraps one maintenance attribute lookup record for data binding. Each entity-backed property
 * reads through to Entity, giving null when there is none, and on set writes only a changed value,
 * calls AddConditionalIsDirty and then raises the change. The constructors that take a context
 * hand the entity to the base before calling OnInitialised. Icon and IsChecked live in their own
 * fields and are never written to the entity.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Windows.Media;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a maintenance attribute lookup entry. Adds two screen-only values: an Icon built from
    /// the stored path markup and an IsChecked flag for selection.
    /// </summary>
    public partial class MaintenanceAttributeLookupViewModel : BaseEntityWrapper<MaintenanceAttributeLookup>
    {

        /// <summary>
        /// All six string properties here follow this same pattern, so a rule stated for this one
        /// holds for each of them.
        /// </summary>
        public string AttributeId
        {
            get { return Entity != null ? Entity.AttributeId : null; }
            // With no Entity the setter does nothing at all, not even a notification, so a bound
            // view keeps showing what it had.
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // writing the same text again does not mark the record dirty.
                    if (!object.Equals(Entity.AttributeId, value))
                    {
                        Entity.AttributeId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value was unchanged, so bound views
                    // refresh on every assignment while the dirty state moves only on a real
                    // change.
                    RaisePropertyChanged(() => AttributeId);
                }
            }
        }
        public string AttributeName
        {
            get { return Entity != null ? Entity.AttributeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeName, value))
                    {
                        Entity.AttributeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeName);
                }
            }
        }
        public string AttributeDescription
        {
            get { return Entity != null ? Entity.AttributeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeDescription, value))
                    {
                        Entity.AttributeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeDescription);
                }
            }
        }
        public string LookupCode
        {
            get { return Entity != null ? Entity.LookupCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LookupCode, value))
                    {
                        Entity.LookupCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LookupCode);
                }
            }
        }
        public string PathButtonImage
        {
            get { return Entity != null ? Entity.PathButtonImage : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PathButtonImage, value))
                    {
                        Entity.PathButtonImage = value;
                        AddConditionalIsDirty();
                    }
                    // Setting this does not update Icon; only construction reads it.
                    RaisePropertyChanged(() => PathButtonImage);
                }
            }
        }
        public string MlaParams
        {
            get { return Entity != null ? Entity.MlaParams : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaParams, value))
                    {
                        Entity.MlaParams = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaParams);
                }
            }
        }

        #region Constructors

        public MaintenanceAttributeLookupViewModel(MaintenanceAttributeLookup entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Used for an existing entity. The third base argument is false here and true in the
        /// context-only form below, which is the one difference in how the two forms set up the
        /// base.
        /// </summary>
        public MaintenanceAttributeLookupViewModel(MaintenanceAttributeLookup entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Must run after the base has stored the entity, because the icon is parsed from
            // Entity.PathButtonImage.
            OnInitialised();
        }

        public MaintenanceAttributeLookupViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Starts from an empty MaintenanceAttributeLookup, so every entity-backed property reads
        /// null until it is set.
        /// </summary>
        public MaintenanceAttributeLookupViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MaintenanceAttributeLookup(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Builds no icon, so Icon stays null.
        /// </summary>
        public MaintenanceAttributeLookupViewModel()
        {

        }

        #endregion

        /// <summary>
        /// Set raises a change only when the geometry reference differs, and never marks the record
        /// dirty.
        /// </summary>
        public PathGeometry Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                // Assigning Icon does not write back to PathButtonImage, so the stored markup and
                // the displayed geometry can differ.
                Set(() => Icon, ref _icon, value);
            }
        }

        /// <summary>
        /// Selection state for the screen only; it is not written to Entity and never marks the
        /// record dirty.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // Because IsChecked is kept on the wrapper, it is lost when a new wrapper is built
                // for the same entity.
                Set(() => IsChecked, ref _isChecked, value);
            }
        }
    }
}
