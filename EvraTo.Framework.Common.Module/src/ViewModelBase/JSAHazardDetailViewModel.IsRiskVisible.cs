namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Whether the hazard's risk is shown.
    /// </summary>
    public partial class JSAHazardDetailViewModel
    {
        public bool IsRiskVisible
        {
            get { return _isRiskVisible; }
            set
            {
                _isRiskVisible = value;
                RaisePropertyChanged(() => IsRiskVisible);
            }
        }
    }
}
