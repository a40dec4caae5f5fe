/*
 * A grid column for one emission source that carries engine, EAS and method ids and a HasEngine
 * flag. A user change to HasEngine marks the column dirty and invokes the HasEngineChanged
 * callback. SetHasEngine instead loads the flag silently, and the id setters only raise
 * notifications.
 */
using System;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
  public partial class EmissionSourceGenericColumn : GenericColumn
  {
    #region Delegate

    /// <summary>
    /// Callback that the owning EmissionSourceViewModel sets on each column it builds.
    /// </summary>
    public Action HasEngineChanged;
    #endregion

    #region Fields

    private string _engineId;
    private bool _hasEngine;
    private string _easId;
    private string _methodId;
    private string _cellStyle;
    private string _headerTextWrapping;
    private int _width;
    #endregion

    #region Constructors

    public EmissionSourceGenericColumn()
    {
    }

    public EmissionSourceGenericColumn(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
      : base(navigationContext)
    {
    }
    #endregion


    #region Methods

    /// <summary>
    /// Writes the field directly, so neither dirty tracking nor HasEngineChanged fires; this is
    /// meant for loading state, not for user edits.
    /// </summary>
    public void SetHasEngine(bool hasEngine)
    {
      _hasEngine = hasEngine;
      RaisePropertyChanged(() => HasEngine);
    }

    /// <summary>
    /// The null check lets a column built without an owner, such as one from the parameterless
    /// constructor, change HasEngine without a callback.
    /// </summary>
    private void RaiseHasEngineChanged()
    {
      if (HasEngineChanged != null)
      {
        HasEngineChanged();
      }
    }
    #endregion



        public bool HasEngine
        {
            get { return _hasEngine; }
            set
            {
                // Dirty marking and the callback run only when Set reports a change. Dirty marking
                // comes first, so a handler that checks the column's IsDirty sees it already
                // marked.
                if (Set(() => HasEngine, ref _hasEngine, value))
                {
                    AddIsDirty();
                    RaiseHasEngineChanged();
                }
            }
        }

        /// <summary>
        /// EmissionSourceViewModel.SetEngines tests this id against the source list to decide each
        /// column's HasEngine.
        /// </summary>
        public string EngineId
        {
            get { return _engineId; }
            set
            {
                _engineId = value;
                RaisePropertyChanged(() => EngineId);
            }
        }

        public string EasId
        {
            get { return _easId; }
            set
            {
                _easId = value;
                RaisePropertyChanged(() => EasId);
            }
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
  }
}
