/*
 * Exposes one ManualChangeLogRequest record to bound views and registers two mandatory-field rules
 * on it. Properties pass straight through to Entity. A setter does nothing while Entity is null,
 * writes and requests dirty marking only on a real change, and always notifies. Each constructor
 * that reaches the base runs OnInitialised once after it, and the overloads that chain into those
 * inherit that single call. The parameterless constructor registers no rules.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Contracts.Common.GlobalConstants;

using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Replication;
using Unity;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a ManualChangeLogRequest entity. A request needs a table name and a primary key value.
    /// </summary>
    public class ManualChangeLogRequestViewModel : BaseEntityWrapper<ManualChangeLogRequest>
    {
        #region -- Properties --
        public int? SitId
        {
            // A null SitId is allowed. No validation rule covers it.
            get { return Entity != null ? Entity.SitId : null; }
            set
            {
                if (Entity != null)
                {
                    // Null over null compares equal, so clearing an already empty SitId does not
                    // mark dirty.
                    if (!Object.Equals(Entity.SitId, value))
                    {
                        Entity.SitId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SitId);
                }
            }
        }
        /// <summary>
        /// Any text is stored as given. The TableName rule only checks that the name is not blank,
        /// and nothing here checks it against real tables.
        /// </summary>
        public string TableName
        {
            get { return Entity != null ? Entity.TableName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TableName, value))
                    {
                        Entity.TableName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TableName);
                }
            }
        }
        /// <summary>
        /// Kept as a string so keys of any column type can be entered. Nothing here checks the
        /// value against the table's real key type.
        /// </summary>
        public string PrimaryKeyValue
        {
            get { return Entity != null ? Entity.PrimaryKeyValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PrimaryKeyValue, value))
                    {
                        Entity.PrimaryKeyValue = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrimaryKeyValue);
                }
            }
        }

        #endregion

        #region -- Methods --

        /// <summary>
        /// Runs after the base constructor, so the rules are registered on an object whose Entity
        /// has already been passed in.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidationRules();
        }

        /// <summary>
        /// Both rules treat whitespace-only input as missing. Each returns null when valid, so only
        /// blank fields show a message.
        /// </summary>
        private void CreateValidationRules()
        {
            // Example: "  " fails with the mandatory message and "Orders" passes. The stored value
            // itself is not trimmed.
            AddPropertyValidation(() => TableName, () => string.IsNullOrWhiteSpace(this.TableName) ? "Table is mandatory." :  null);

            AddPropertyValidation(() => PrimaryKeyValue, () => string.IsNullOrWhiteSpace(this.PrimaryKeyValue) ? "Unique Identifer Value is mandatory." : null);
        }

        #endregion

        #region Constructors

        public ManualChangeLogRequestViewModel(ManualChangeLogRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The entity-first overloads end here, so OnInitialised runs once for both of them.
        /// </summary>
        public ManualChangeLogRequestViewModel(ManualChangeLogRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public ManualChangeLogRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public ManualChangeLogRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ManualChangeLogRequest(), context, true, isStartMarkingDirty, true)
        {
            // The context-only overloads end here, and the rules are added for the freshly created
            // entity.
            OnInitialised();
        }

        /// <summary>
        /// This overload skips OnInitialised, so neither rule is registered and no entity is passed
        /// to the base.
        /// </summary>
        public ManualChangeLogRequestViewModel()
        {
        }

        #endregion
    }
}
