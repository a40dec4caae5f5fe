/*
 * Builds a row of emission-source columns from a supplied list and tracks which of them are
 * switched on. Each column is copied with this view model's NavigationContext, and its
 * HasEngineChanged callback forwards to ExternalChanges. SetEngines sets each column's flag by
 * whether its EngineId appears in a given list. HasEngineChanged reports whether any column is
 * dirty. Cleanup releases the columns and the callback before calling the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
  public partial class EmissionSourceViewModel : BaseViewModel
  {
    #region Delegates

    /// <summary>
    /// The owner assigns this; RaiseExternalChanges invokes it whenever a column reports an engine
    /// change, and Cleanup sets it to null.
    /// </summary>
    public Action ExternalChanges;
    #endregion

    #region Fields

    private List<string> _emissionSourceIds;
    private string _method;
    private string _methodId;
    private List<EmissionSourceGenericColumn> _columns;

    #endregion

    #region Constructors

    /// <summary>
    /// A monitoring method's row with one column per emission source of <paramref name="columns"/>.
    /// </summary>
    public EmissionSourceViewModel(EvraTo.Framework.Common.Services.INavigationContext context, List<EmissionSourceGenericColumn> columns)
      : base(context)
    {
      SetColumns(columns);
    }

    #endregion

    #region Methods

    private void SetColumns(List<EmissionSourceGenericColumn> engineList)
    {
      if (engineList!=null && engineList.Any())
      {
        // Builds new columns instead of keeping the caller's instances, so each one carries this
        // view model's context and callback. A null or empty list leaves Columns null.
        Columns= new List<EmissionSourceGenericColumn>(engineList.Select(engine => new EmissionSourceGenericColumn(NavigationContext)
        {
          Header = engine.Header,
          EngineId = engine.EngineId,
          EasId = engine.EasId,
          MethodId = engine.MethodId,
          HasEngineChanged = RaiseExternalChanges
        }));
      }
    }

    public void SetEngines(List<string> emissionSources)
    {
      // A null or empty source list changes nothing, so existing HasEngine flags are kept rather
      // than cleared.
      if (emissionSources != null && emissionSources.Any()
          && Columns != null && Columns.Any())
      {
        // Matching uses case-sensitive string equality. For example, sources ["A","C"] against
        // columns A, B, C give HasEngine values true, false, true.
        Columns.ForEach(column => column.SetHasEngine(emissionSources.Contains(column.EngineId)));
      }
    }

    public bool HasEngineChanged()
    {
      // Returns false while Columns is null, for example when construction got no columns or after
      // Cleanup.
      return Columns != null &&
             Columns.Any(column => column.IsDirty);
    }
    private void RaiseExternalChanges()
    {
      if (ExternalChanges != null)
      {
        ExternalChanges();
      }
    }
    #endregion

    public override void Cleanup()
    {
      if (Columns != null)
      {
        if (Columns.Any())
        {
          // Each column is cleaned up before the list is cleared, so every column can release its
          // own resources first.
          Columns.ForEach(column => column.Cleanup());
        }

        Columns.Clear();
        // Setting the property instead of the field also raises a change notification for Columns.
        Columns = null;
      }

      ExternalChanges = null;

      if (_emissionSourceIds != null)
      {
        _emissionSourceIds.Clear();
        _emissionSourceIds = null;
      }

      base.Cleanup();
    }

        public string MethodId
        {
            get { return _methodId; }
            set
            {
                _methodId = value;
                RaisePropertyChanged(() => MethodId);
            }
        }

        public List<EmissionSourceGenericColumn> Columns
        {
            get { return _columns; }
            set
            {
                _columns = value;
                RaisePropertyChanged(() => Columns);
            }
        }
      public string Method
      {
          get { return _method; }
          set
          {
              _method = value;
              RaisePropertyChanged(() => Method);
          }
      }
  }
}
