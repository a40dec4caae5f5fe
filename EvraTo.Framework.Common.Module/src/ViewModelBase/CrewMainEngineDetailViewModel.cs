/*
 * Exposes a CrewMainEngineDetail entity to a grid as bindable properties. Each string property
 * reads its entity field. Its setter copies a new value to the entity, calls AddConditionalIsDirty
 * only when the value changed, and then raises a change notification. With no entity, reads give
 * null and writes are dropped. SelectedEngineCategory is held on the view model itself and pushes
 * its Identifier through the EngineCategoryId setter, so that path takes the same dirty and
 * notification steps.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wrapper of a main engine row for the engine category grid; setters write through to the
    /// entity, and choosing a category sets the entity's category id.
    /// </summary>
    public class CrewMainEngineDetailViewModel : BaseEntityWrapper<CrewMainEngineDetail>
    {
        /// <summary>
        /// Backing field for SelectedEngineCategory. It is not stored on the entity, so a wrapper
        /// built around an entity starts with no selection even when EngineCategoryId already has a
        /// value.
        /// </summary>
        private Lookup _selectedEngineCategory;

        public CrewMainEngineDetailViewModel()
        {
        }

        public CrewMainEngineDetailViewModel(CrewMainEngineDetail entity, INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
        }

        #region Wrapper properties

        public string MainEngineId
        {
            get { return this.Entity?.MainEngineId; }
            set
            {
                // Without an entity the assignment is discarded and no notification is raised.
                if (this.Entity != null)
                {
                    // Object.Equals handles null and compares strings by ordinal value, so null
                    // against "" or a change of letter case counts as a change and calls
                    // AddConditionalIsDirty.
                    if (!Object.Equals(this.Entity.MainEngineId, value))
                    {
                        this.Entity.MainEngineId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity is present, including when the
                    // value is unchanged.
                    RaisePropertyChanged(() => this.MainEngineId);
                }
            }
        }

        public string VeselPartDesignTypeDescription
        {
            get { return this.Entity?.VeselPartDesignTypeDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VeselPartDesignTypeDescription, value))
                    {
                        this.Entity.VeselPartDesignTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VeselPartDesignTypeDescription);
                }
            }
        }

        public string ParticularTypeId
        {
            get { return this.Entity?.ParticularTypeId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ParticularTypeId, value))
                    {
                        this.Entity.ParticularTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParticularTypeId);
                }
            }
        }

        public string ParticularTypeDescription
        {
            get { return this.Entity?.ParticularTypeDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ParticularTypeDescription, value))
                    {
                        this.Entity.ParticularTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParticularTypeDescription);
                }
            }
        }

        public string EngineCategoryId
        {
            get { return this.Entity?.EngineCategoryId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EngineCategoryId, value))
                    {
                        // A change of SelectedEngineCategory also lands here, so a selection takes
                        // the same compare, dirty and notify steps as a direct edit.
                        this.Entity.EngineCategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EngineCategoryId);
                }
            }
        }

        public string EngineCategoryDescription
        {
            get { return this.Entity?.EngineCategoryDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EngineCategoryDescription, value))
                    {
                        this.Entity.EngineCategoryDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EngineCategoryDescription);
                }
            }
        }

        #endregion

        /// <summary>
        /// The chosen engine category; setting it writes its identifier to the entity.
        /// </summary>
        public Lookup SelectedEngineCategory
        {
            get { return _selectedEngineCategory; }
            set
            {
                // When Set reports a change, the category's Identifier is copied through
                // EngineCategoryId, and clearing the selection to null writes a null id. Only the
                // id is written, so EngineCategoryDescription keeps its previous value.
                if (Set(() => SelectedEngineCategory, ref _selectedEngineCategory, value))
                {
                    EngineCategoryId = value?.Identifier;
                }
            }
        }
    }
}
