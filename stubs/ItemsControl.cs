// Stand-in for ItemsControl of the base-control library, which can't be had: WPF's ItemsControl,
// which brings the static ItemsControlFromItemContainer.
namespace Telerik.Windows.Controls
{
    public class ItemsControl : System.Windows.Controls.ItemsControl
    {
    }
}
