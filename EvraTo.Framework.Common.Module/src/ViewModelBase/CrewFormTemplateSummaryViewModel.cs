/*
 * Wraps a CrewFormTemplateSummary entity as a bindable view model that passes five string
 * properties through to it. Each setter writes to the entity only when the new value differs under
 * object.Equals, calls AddConditionalIsDirty for that change, and raises PropertyChanged for the
 * property whether or not the value changed. While Entity is null, getters return null and setters
 * do nothing.
 */
using System;
using System.Linq.Expressions;
using System.Windows;

using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Data;
using EvraTo.Contracts.Data;
using EvraTo.Contracts.Response;

using EvraTo.Contracts;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewFormTemplateSummaryViewModel : BaseEntityWrapper<CrewFormTemplateSummary>, IDragData
    {
        public Action<string> OnSaveRefresh;

        #region Public Properties

        /// <summary>
        /// The properties below all follow this pattern, so a change to how one of them writes or
        /// notifies usually has to be repeated in the other four.
        /// </summary>
        public string CftId
        {
            get { return Entity?.CftId; }
            set
            {
                // Writes made while no entity is attached are dropped and raise no notification.
                if (Entity != null)
                {
                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // assigning "A" over "A" leaves the entity and dirty state alone while
                    // bindings are still notified below.
                    if (!Equals(Entity.CftId, value))
                    {
                        Entity.CftId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CftId);
                }
            }
        }

        public string FtvId
        {
            get { return Entity?.FtvId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FtvId, value))
                    {
                        Entity.FtvId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FtvId);
                }
            }
        }

        public string Description
        {
            get { return Entity?.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Description);
                }
            }
        }

        public string FileName
        {
            get { return Entity?.FileName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FileName, value))
                    {
                        Entity.FileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FileName);
                }
            }
        }

        public string TypeDescription
        {
            get { return Entity?.TypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TypeDescription, value))
                    {
                        Entity.TypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TypeDescription);
                }
            }
        }

        #endregion

        /// <summary>
        /// The third base argument is the base's isNew parameter, as the other wrappers in this
        /// module name it, so false treats the wrapped entity as existing data rather than a new
        /// record.
        /// </summary>
        public CrewFormTemplateSummaryViewModel(CrewFormTemplateSummary entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Passes nothing to the base; until an entity is present, getters return null and setters
        /// are ignored.
        /// </summary>
        public CrewFormTemplateSummaryViewModel()
        {
        }
    }
}
