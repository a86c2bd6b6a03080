using System.Windows.Forms;

namespace Telvovel.XBF.UI.TagGrid
{
    /// <summary>
    /// The first, frozen column, bound to IGridTag.Status: shows each tag's validity and fixes it
    /// on a click.
    /// </summary>
    internal class TagStatusDGVColumn : DataGridViewColumn
    {
        public TagStatusDGVColumn() : base(new TagStatusDGVCell())
        {
        }
    }
}
