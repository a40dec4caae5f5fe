/*
 * Wraps an EntityReceiptFeedback so a view can bind to its fields. Each property reads from Entity
 * and writes back into it. A setter calls AddConditionalIsDirty only when Object.Equals finds the
 * new value different, and raises PropertyChanged either way. While Entity is null, getters return
 * null or false, and setters drop the value without notifying.
 */
using System;
using System.Linq.Expressions;

using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
public class EntityReceiptFeedbackViewModel : BaseEntityWrapper<EntityReceiptFeedback>
{
public String FeedbackTypeId
{
  get
  {
   return Entity != null ? Entity.FeedbackTypeId : null;
  }
  set
  {
   if (Entity != null)
   {
    // Object.Equals on strings compares ordinally and case-sensitively, so changing "a" to "A"
    // counts as a change and marks the wrapper dirty, while writing the same text again does not.
    if (!Object.Equals(Entity.FeedbackTypeId, value))
    {
     Entity.FeedbackTypeId = value;
     AddConditionalIsDirty();
    }

    RaisePropertyChanged<String>(() => FeedbackTypeId);
   }
  }
 }
public String FeedbackType
{
  get
  {
   return Entity != null ? Entity.FeedbackType : null;
  }
  set
  {
   if (Entity != null)
   {
    if (!Object.Equals(Entity.FeedbackType, value))
    {
     Entity.FeedbackType = value;
     AddConditionalIsDirty();
    }

    RaisePropertyChanged<String>(() => FeedbackType);
   }
  }
 }
public String CoyId
{
  get
  {
   return Entity != null ? Entity.CoyId : null;
  }
  set
  {
   if (Entity != null)
   {
    if (!Object.Equals(Entity.CoyId, value))
    {
     Entity.CoyId = value;
     AddConditionalIsDirty();
    }

    RaisePropertyChanged<String>(() => CoyId);
   }
  }
 }
public String OrderNumber
{
  get
  {
   return Entity != null ? Entity.OrderNumber : null;
  }
  set
  {
   if (Entity != null)
   {
    if (!Object.Equals(Entity.OrderNumber, value))
    {
     Entity.OrderNumber = value;
     AddConditionalIsDirty();
    }

    RaisePropertyChanged<String>(() => OrderNumber);
   }
  }
 }
public Int32? OrderRating
{
  get
  {
   return Entity != null ? Entity.OrderRating : null;
  }
  set
  {
   if (Entity != null)
   {
    // For the nullable rating, Object.Equals(null, null) is true, so clearing an already empty
    // rating neither writes nor marks dirty, while going from 3 to null does both.
    if (!Object.Equals(Entity.OrderRating, value))
    {
     Entity.OrderRating = value;
     AddConditionalIsDirty();
    }

    RaisePropertyChanged<Int32?>(() => OrderRating);
   }
  }
 }
public String OrderComment
{
  get
  {
   return Entity != null ? Entity.OrderComment : null;
  }
  set
  {
   if (Entity != null)
   {
    if (!Object.Equals(Entity.OrderComment, value))
    {
     Entity.OrderComment = value;
     AddConditionalIsDirty();
    }

    RaisePropertyChanged<String>(() => OrderComment);
   }
  }
 }
public String OfrId
{
  get
  {
   return Entity != null ? Entity.OfrId : null;
  }
  set
  {
   if (Entity != null)
   {
    if (!Object.Equals(Entity.OfrId, value))
    {
     Entity.OfrId = value;
     AddConditionalIsDirty();
    }

    RaisePropertyChanged<String>(() => OfrId);
   }
  }
 }
public Boolean IsRating
{
  get
  {
   // With no entity the flag reads as false, which cannot be told apart from an entity whose flag
   // is false.
   return Entity != null ? Entity.IsRating : false;
  }
  set
  {
   if (Entity != null)
   {
    if (!Object.Equals(Entity.IsRating, value))
    {
     Entity.IsRating = value;
     AddConditionalIsDirty();
    }

    RaisePropertyChanged<Boolean>(() => IsRating);
   }
  }
 }
}
}
