/*
 * Wraps a CrewErrors entity so that its fields can be bound and edited as view-model properties.
 * Every property reads straight through to Entity and falls back to the type's default (null,
 * false or 0) when there is no entity. Every setter writes to Entity only when one is present,
 * calls AddConditionalIsDirty only when the value actually differs, and then raises
 * property-changed for that property. The constructors either wrap a supplied entity or create a
 * fresh empty CrewErrors, and forward to the base wrapper with validation on property change
 * switched on.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewErrorsViewModel : BaseEntityWrapper<CrewErrors>
    {
        #region [Private Variables]


        #endregion [Private Variables]
        #region [Public Properties]

        #region DB field properties

        /// <summary>
        /// The getter and setter both check Entity for null first, so binding against a wrapper
        /// without an entity reads null and quietly drops any writes. They raise no notification in
        /// that case.
        /// </summary>
        public string WetId
        {
            get { return Entity != null ? Entity.WetId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals handles a null on either side. Clearing an already null WetId
                    // to null therefore counts as no change and skips the dirty call.
                    if (!object.Equals(Entity.WetId, value))
                    {
                        Entity.WetId = value;
                        AddConditionalIsDirty();
                    }
                    // This sits outside the equality check, so it fires on every set while an
                    // entity exists, even when the new value equals the old one. The dirty
                    // marking, by contrast, happens only on a real change.
                    RaisePropertyChanged(() => WetId);
                }
            }
        }
        public string WktId
        {
            get { return Entity != null ? Entity.WktId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WktId, value))
                    {
                        Entity.WktId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WktId);
                }
            }
        }
        public string ErrorShortCode
        {
            get { return Entity != null ? Entity.ErrorShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ErrorShortCode, value))
                    {
                        Entity.ErrorShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ErrorShortCode);
                }
            }
        }
        public string ErrorDescription
        {
            get { return Entity != null ? Entity.ErrorDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ErrorDescription, value))
                    {
                        Entity.ErrorDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ErrorDescription);
                }
            }
        }
        /// <summary>
        /// IsWeekError and the integer properties box both operands for object.Equals, which still
        /// compares them by value. For example, setting true when the entity already holds true
        /// raises the notification but does not call AddConditionalIsDirty.
        /// </summary>
        public Boolean IsWeekError
        {
            get { return Entity != null ? Entity.IsWeekError : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsWeekError, value))
                    {
                        Entity.IsWeekError = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsWeekError);
                }
            }
        }
        public int HalfHour
        {
            // A missing entity reads as 0 here, so a binding cannot tell it apart from an entity
            // whose HalfHour really is 0.
            get { return Entity != null ? Entity.HalfHour : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HalfHour, value))
                    {
                        Entity.HalfHour = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HalfHour);
                }
            }
        }
        public int HourCount
        {
            get { return Entity != null ? Entity.HourCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HourCount, value))
                    {
                        Entity.HourCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourCount);
                }
            }
        }
        #endregion

        #region Non DB field properties

        #endregion

        #endregion [Public Properties]

        #region CONSTRUCTORS

        /// <summary>
        /// The shorter overload sets isStartMarkingDirty to true and passes false as the base's
        /// third argument for an existing entity.
        /// </summary>
        public CrewErrorsViewModel(CrewErrors entity, INavigationContext context) : this(entity, context, true) { }
        public CrewErrorsViewModel(CrewErrors entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, validateOnPropertyChanged: true) { }

        public CrewErrorsViewModel(INavigationContext context)
            : this(context, true)
        { }
        /// <summary>
        /// A new, empty CrewErrors is created here and passed with true as the base's third
        /// argument, whereas the overloads that take an existing entity pass false.
        /// </summary>
        public CrewErrorsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewErrors() { }, context, true, isStartMarkingDirty, validateOnPropertyChanged: true) { }

        /// <summary>
        /// No entity is given to the base, so Entity is whatever the base's parameterless
        /// constructor leaves. If that is null, every getter returns its default and every setter
        /// has no effect.
        /// </summary>
        public CrewErrorsViewModel()
        { }

        #endregion CONSTRUCTORS

        #region DATAGRID COLLECTIONS


        #endregion

        #region CRUD COMMANDS


        #endregion CRUD COMMANDS

        #region CUSTOM COMMANDS


        #endregion CUSTOM COMMANDS

        #region VALIDATION RULES


        #endregion VALIDATION RULES

        #region CUSTOM METHODS

        #endregion
        #region SERVICE METHODS

        #endregion
    }
}
