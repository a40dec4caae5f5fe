/*
 * Wraps a MasterTableMappingRequest entity for binding and exposes its Identifier, TableName and
 * ModuleName as properties that read through to the entity. Each setter does nothing when no
 * entity is wrapped. Otherwise it writes and calls AddConditionalIsDirty only when the new value
 * differs, then raises PropertyChanged. The class declares no constructor, registers no validation
 * and keeps no values outside the entity.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MasterTableMappingRequestViewModel : BaseEntityWrapper<MasterTableMappingRequest>
    {
        #region Variables

        #endregion

        #region Properties

        public String Identifier
        {
            get { return Entity != null ? Entity.Identifier : default(String); }
            set
            {
                if (Entity != null)
                {
                    // Compares strings by ordinal value and case, so changing only the letter case
                    // counts as a change and marks the entity dirty.
                    if (!Object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Identifier);
                }
            }
        }

        public MasterMappingTablesEnum TableName
        {
            // With no entity wrapped, the getter returns the enum's zero value. Object.Equals
            // compares enum values, so reassigning the same member does not call
            // AddConditionalIsDirty.
            get { return Entity != null ? Entity.TableName : default(MasterMappingTablesEnum); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TableName, value))
                    {
                        Entity.TableName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TableName);
                }
            }
        }

        public MasterTableMappingModule ModuleName
        {
            // Reads as the enum's zero value when there is no entity, the same as TableName.
            get { return Entity != null ? Entity.ModuleName : default(MasterTableMappingModule); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ModuleName, value))
                    {
                        Entity.ModuleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ModuleName);
                }
            }
        }

        #endregion Properties

        #region Constructors

        #endregion Constructors

        #region Methods

        #endregion Methods
    }
}
