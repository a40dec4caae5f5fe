/*
 * Wraps an environmental-manager attribute lookup entity so that views can bind to it, and lets a
 * view start navigation to that lookup's detail. Each entity property reads through to the wrapped
 * entity and falls back to null, false or default when there is no entity. A setter writes only
 * when an entity exists, calls AddConditionalIsDirty only when the value actually changes, and
 * raises PropertyChanged in either case. The navigation command rewrites the parameter dictionary
 * it receives and passes it to the NavigateEnvManager callback, which the owner must assign
 * beforehand.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EnvironmentalManagerAttributeLookupViewModel : BaseEntityWrapper<EnvironmentalManagerAttributeLookup>
    {
        #region Constructor

        /// <summary>
        /// Callback that does the actual navigation; while it is null, executing the command still
        /// edits the parameter dictionary but navigates nowhere.
        /// </summary>
        public Action<object> NavigateEnvManager;
        RelayCommand<object> _navigateEnviromentManagmentDetailCommand;

        /// <summary>
        /// The command is created on the first read and then cached, so every binding shares one
        /// instance that calls NavigateToEnviromentManagmentDetail.
        /// </summary>
        public RelayCommand<object> NavigateEnviromentManagmentDetailCommand
        {
            get
            {
                return _navigateEnviromentManagmentDetailCommand ?? (_navigateEnviromentManagmentDetailCommand = new RelayCommand<object>(NavigateToEnviromentManagmentDetail));
            }
        }
        Dictionary<string, object> _paramters;



        /// <summary>
        /// Takes the command parameter and, if it is a string-keyed dictionary, strips the keys
        /// below and stamps this lookup's identity on it. The 'as' cast does not copy, so the
        /// caller's own dictionary is changed in place. Any other argument, including null, makes
        /// _objectParameter null, and the callback then receives null. For example,
        /// {LogbookTypeId:"A", FromDate:d1, ToDate:d2, VesselId:5} with EalId "X" and Name "N"
        /// becomes {VesselId:5, LogbookTypeId:"X", LogbookTypeName:"N"}.
        /// </summary>
        private void NavigateToEnviromentManagmentDetail(object objectByKeys)
        {
            Dictionary<string, object> _objectParameter = null;
            _objectParameter = objectByKeys as Dictionary<string, object>;
            if (_objectParameter != null)
            {

                if (_objectParameter.ContainsKey("LogbookTypeId"))
                {
                    _objectParameter.Remove("LogbookTypeId");
                }
                // FromDate and ToDate are dropped, so no date range from the incoming dictionary
                // reaches the navigation target.
                if (_objectParameter.ContainsKey("FromDate"))
                {
                    _objectParameter.Remove("FromDate");
                }

                if (_objectParameter.ContainsKey("ToDate"))
                {
                    _objectParameter.Remove("ToDate");
                }
                // The indexer adds the key if it is missing or overwrites it if present. A null
                // EalId or Name is stored as a null value, not left out.
                _objectParameter["LogbookTypeId"] = EalId;
                _objectParameter["LogbookTypeName"] = Name;
            }
            if (NavigateEnvManager != null)
            {
                NavigateEnvManager(_objectParameter);
            }

        }

        #endregion
        #region  Entity Proprties
        /// <summary>
        /// Returns null when there is no entity, and a set with no entity is silently ignored, with
        /// no dirty flag and no notification. The remaining entity-backed properties follow this
        /// same pattern.
        /// </summary>
        public string EalId
        {
            get
            {
                return this.Entity != null ? this.Entity.EalId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EalId, value))
                    {
                        this.Entity.EalId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, as long as an entity exists, so
                    // bindings refresh after every assignment.
                    this.RaisePropertyChanged(() => this.EalId);
                }
            }
        }
        public string LookupCode
        {
            get
            {
                return this.Entity != null ? this.Entity.LookupCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LookupCode, value))
                    {
                        this.Entity.LookupCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LookupCode);
                }
            }
        }
        public string Name
        {
            get
            {
                return this.Entity != null ? this.Entity.Name : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Name, value))
                    {
                        this.Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Name);
                }
            }
        }
        public string Description
        {
            get
            {
                return this.Entity != null ? this.Entity.Description : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }
        /// <summary>
        /// object.Equals boxes both bools and compares them by value, so assigning the current
        /// value does not mark the wrapper dirty.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return this.Entity != null ? this.Entity.IsDeleted : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        public string ShortCode
        {
            get
            {
                return this.Entity != null ? this.Entity.ShortCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ShortCode, value))
                    {
                        this.Entity.ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ShortCode);
                }
            }
        }
        /// <summary>
        /// A missing entity reads as null here, not as zero. object.Equals treats two nulls as
        /// equal, so assigning null over null is not a change.
        /// </summary>
        public decimal? SortOrder
        {
            get
            {
                return this.Entity != null ? this.Entity.SortOrder : default(decimal?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SortOrder, value))
                    {
                        this.Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SortOrder);
                }
            }
        }
        public string Param1
        {
            get
            {
                return this.Entity != null ? this.Entity.Param1 : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Param1, value))
                    {
                        this.Entity.Param1 = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Param1);
                }
            }
        }
        public string VectorImage
        {
            get
            {
                return this.Entity != null ? this.Entity.VectorImage : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VectorImage, value))
                    {
                        this.Entity.VectorImage = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VectorImage);
                }
            }
        }

        #endregion
        /// <summary>
        /// Dictionary does not override Equals, so this check compares references. Assigning a
        /// different dictionary with identical contents still calls AddConditionalIsDirty, while
        /// editing the current dictionary in place triggers neither the dirty flag nor a
        /// notification.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get { return Entity == null ? default(Dictionary<string, object>) : Entity.Paramters; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Paramters, value))
                    {
                        Entity.Paramters = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Paramters);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity using the base class's default isNew behaviour.
        /// </summary>
        public EnvironmentalManagerAttributeLookupViewModel(EnvironmentalManagerAttributeLookup entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Passes isNew through to the base class for wrappers that represent a new entity.
        /// </summary>
        public EnvironmentalManagerAttributeLookupViewModel(EnvironmentalManagerAttributeLookup entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
        }
    }
}
