// Stand-in for RadTabItem of the base-control library, which can't be had: WPF's TabItem,
// which brings the Header and the selection.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadTabItem : TabItem
    {
    }
}
