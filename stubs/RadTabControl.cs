// Stand-in for RadTabControl of the base-control library, which can't be had: a WPF TabControl
// that hands each change of its own selection on to OnSelectionChanged(removedItems, addedItems).
using System.Collections;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadTabControl : TabControl
    {
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            this.OnSelectionChanged(e.RemovedItems, e.AddedItems);
        }

        protected virtual void OnSelectionChanged(IList removedItems, IList addedItems)
        {
        }
    }
}
