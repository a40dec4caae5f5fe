namespace EvraTo.Framework.Resource.Controls.VSearchComboBox
{
    /// <summary>
    /// An item of a <see cref="VSearchComboBox"/>: a choosable entry found by its description.
    /// </summary>
    public interface ISearchComboBoxLookUp
    {
        bool IsSelected { get; set; }

        string Description { get; }

        string Identifier { get; }

        int Index { get; }
    }
}
