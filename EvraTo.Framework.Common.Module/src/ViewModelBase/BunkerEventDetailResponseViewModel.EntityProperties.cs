/*
 * Exposes the string identifiers and grade specification of a BunkerEventDetailResponse entity as
 * bindable properties on a partial view-model wrapper. Every property reads through to the wrapped
 * entity and returns null when none is attached. On set, each writes to the entity only when the
 * value differs, then records a conditional dirty mark; change notification is raised whether or
 * not the value changed. A supplied entity is passed to the base with false as its third argument,
 * while the context-only constructors create a new entity and pass true; isStartMarkingDirty
 * defaults to true through constructor chaining.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
public partial class BunkerEventDetailResponseViewModel: BaseEntityWrapper<BunkerEventDetailResponse>
{
#region Properties

#region PpeId

public System.String PpeId
{
    get
    {
       return (Entity != null)? Entity.PpeId : default(System.String);
    }
    set
    {
        // Without an entity the assignment is dropped and no notification is raised, so bindings
        // keep showing null.
        if (Entity!=null)
        {
            // Assigning null over a non-null id counts as a change and marks the wrapper dirty.
            if(!Equals(Entity.PpeId,value))
            {
                Entity.PpeId = value;
                AddConditionalIsDirty();
            }
            // Notification sits outside the change check, so bound controls refresh on every
            // assignment, even a repeated one.
            RaisePropertyChanged(()=> PpeId);
        }
    }
}
#endregion

#region PbnId

public System.String PbnId
{
    get
    {
       return (Entity != null)? Entity.PbnId : default(System.String);
    }
    set
    {
        if (Entity!=null)
        {
            if(!Equals(Entity.PbnId,value))
            {
                Entity.PbnId = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(()=> PbnId);
        }
    }
}
#endregion

#region TankId

public System.String TankId
{
    get
    {
       return (Entity != null)? Entity.TankId : default(System.String);
    }
    set
    {
        if (Entity!=null)
        {
            // If TankId is "A" and "A" is assigned again, the entity is untouched and
            // AddConditionalIsDirty is skipped, but the TankId notification still fires.
            if(!Equals(Entity.TankId,value))
            {
                Entity.TankId = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(()=> TankId);
        }
    }
}
#endregion

#region GradeId

public System.String GradeId
{
    get
    {
       return (Entity != null)? Entity.GradeId : default(System.String);
    }
    set
    {
        if (Entity!=null)
        {
            if(!Equals(Entity.GradeId,value))
            {
                Entity.GradeId = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(()=> GradeId);
        }
    }
}
#endregion

#region RobTypeId

public System.String RobTypeId
{
    get
    {
       return (Entity != null)? Entity.RobTypeId : default(System.String);
    }
    set
    {
        if (Entity!=null)
        {
            if(!Equals(Entity.RobTypeId,value))
            {
                Entity.RobTypeId = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(()=> RobTypeId);
        }
    }
}
#endregion

#region GrdSpecification

public System.String GrdSpecification
{
    get
    {
       return (Entity != null)? Entity.GrdSpecification : default(System.String);
    }
    set
    {
        if (Entity!=null)
        {
            // String comparison here is ordinal and case-sensitive, so changing only the letter
            // case of the specification counts as a change and marks dirty.
            if(!Equals(Entity.GrdSpecification,value))
            {
                Entity.GrdSpecification = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(()=> GrdSpecification);
        }
    }
}
#endregion

#region PpfId

public System.String PpfId
{
    get
    {
       return (Entity != null)? Entity.PpfId : default(System.String);
    }
    set
    {
        if (Entity!=null)
        {
            if(!Equals(Entity.PpfId,value))
            {
                Entity.PpfId = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(()=> PpfId);
        }
    }
}
#endregion

#region PlkIdBunkerActivtyType

public System.String PlkIdBunkerActivtyType
{
    get
    {
       return (Entity != null)? Entity.PlkIdBunkerActivtyType : default(System.String);
    }
    set
    {
        if (Entity!=null)
        {
            if(!Equals(Entity.PlkIdBunkerActivtyType,value))
            {
                Entity.PlkIdBunkerActivtyType = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(()=> PlkIdBunkerActivtyType);
        }
    }
}

#endregion
#region Value
#endregion
#region IsHighSulphurOilGradeType
#endregion

#endregion

#region Constructor
public BunkerEventDetailResponseViewModel(BunkerEventDetailResponse entity, INavigationContext context) : this(entity, context, true)
{
}


/// <summary>
/// Wraps the given entity as is rather than creating one; the caller's isStartMarkingDirty is
/// forwarded unchanged.
/// </summary>
public BunkerEventDetailResponseViewModel(BunkerEventDetailResponse entity, INavigationContext context, Boolean isStartMarkingDirty):base(entity, context, false , isStartMarkingDirty, true)
{
}


public BunkerEventDetailResponseViewModel(INavigationContext context) : this(context, true)
{
}
/// <summary>
/// Creates an empty response entity for the wrapper, so every property starts at the entity's own
/// defaults.
/// </summary>
public BunkerEventDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new BunkerEventDetailResponse(), context, true, isStartMarkingDirty, true)
{
}
/// <summary>
/// Calls the base parameterless constructor and supplies no entity or context.
/// </summary>
public BunkerEventDetailResponseViewModel() 
{
}

#endregion
}
}
