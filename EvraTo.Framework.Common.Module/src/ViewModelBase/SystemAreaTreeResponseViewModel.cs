/*
 * Wraps a SystemAreaTreeResponse entity so it can be bound as one node of a system area tree,
 * exposing its id, name and parent id as change-notifying properties. Each setter writes through
 * to the entity, marks the wrapper dirty only when the value actually differs, and raises
 * PropertyChanged either way. Cleanup detaches both callback delegates and cleans the child
 * collection before the base cleanup runs.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Marine.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Entities that link the response returned from Sync to the UI
    /// </summary>
    public class SystemAreaTreeResponseViewModel : BaseEntityWrapper<SystemAreaTreeResponse>
    {
        /// <summary>
        /// Handler the owning code supplies for selection changes; Cleanup sets it to null so this
        /// node stops holding a reference to it.
        /// </summary>
        public Action<SystemAreaTreeResponseViewModel> OnIsSelectionChanged;

        /// <summary>
        /// Handler the owning code supplies for expanding this node; Cleanup clears it the same
        /// way.
        /// </summary>
        public Action<SystemAreaTreeResponseViewModel> OnExpandSytemArea;

        #region Members

        /// <summary>
        /// Child nodes of this tree node; Cleanup calls their Cleanup and then drops the reference.
        /// </summary>
        private SpecialisedObservableCollection<SystemAreaTreeResponseViewModel> _items;

        private bool _isExpanded;

        private bool _isSelected;

        private bool _isChildDataLoaded;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the SystemAreaId
        /// </summary>
        public string SystemAreaId
        {
            get
            {
                // With no wrapped entity the getter yields null instead of throwing.
                return Entity?.SystemAreaId;
            }
            set
            {


                // When Entity is null the assignment is discarded and no notification is raised.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, so bindings refresh without the
                    // wrapper turning dirty.
                    RaisePropertyChanged(() => SystemAreaId);

                }
            }
        }


        /// <summary>
        /// Gets or sets the SystemAreaName
        /// </summary>
        public string SystemAreaName
        {
            get
            {
                return Entity?.SystemAreaName;
            }
            set
            {


                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaName);

                }
            }
        }


        /// <summary>
        /// Gets or sets the ParentSystemAreaId
        /// </summary>
        public string ParentSystemAreaId
        {
            get
            {
                return Entity?.ParentSystemAreaId;
            }
            set
            {


                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentSystemAreaId, value))
                    {
                        Entity.ParentSystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentSystemAreaId);

                }
            }
        }


        #endregion
        #region Overrides

        /// <summary>
        /// Frees resources
        /// </summary>
        public override void Cleanup()
        {


            if (OnIsSelectionChanged != null)
            {
                OnIsSelectionChanged = null;
            }
            if (OnExpandSytemArea != null)
            {
                OnExpandSytemArea = null;
            }

            // The field is set to null after cleaning, so a second Cleanup call skips this step.
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
