using System.Windows;
using System.Windows.Controls;
using Telerik.Experimental.Controls.Navigation.OutlookBar;
using Telerik.Windows.Controls;

namespace Telerik.Experimental.Controls.Navigation
{
    /// <summary>
    /// Represents a <see cref="RadTabItem"/> control that is shown in the RadOutlookBar.
    /// </summary>
    public class RadOutlookBarItem : RadTabItem, IOutlookBarAware
    {
        /// <summary>
        /// Identifies the <see cref="Footer"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FooterProperty =
            DependencyProperty.Register("Footer", typeof(object), typeof(RadOutlookBarItem), null);

        /// <summary>
        /// This starts as true, matching a freshly created item that has not yet been hidden by the
        /// panel. The first arrange therefore notifies only for items that do not fit.
        /// </summary>
        private bool isShownInPanel = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadOutlookBarItem"/> class.
        /// </summary>
        public RadOutlookBarItem()
        {
            this.DefaultStyleKey = typeof(RadOutlookBarItem);
        }

        /// <summary>
        /// The interface member is implemented explicitly, so only the panel writes it through
        /// IOutlookBarAware and it is not part of the item's public surface.
        /// </summary>
        bool IOutlookBarAware.IsShownInPanel
        {
            get 
            {
                return this.isShownInPanel; 
            }
            set
            {
                bool oldValue = this.isShownInPanel;
                this.isShownInPanel = value;

                // The notification fires only on a real change, so repeated arrange passes do not
                // rebuild the footer list every time.
                if (value != oldValue)
                {
                    this.OnIsInPanelChanged(value);
                }
            }
        }

        private void OnIsInPanelChanged(bool value)
        {
            // This is null while the container is not attached to a RadOutlookBar. The change is
            // then recorded but never reported.
            var parent = Telerik.Windows.Controls.ItemsControl.ItemsControlFromItemContainer(this) as RadOutlookBar;

            if (parent != null)
            {
                parent.OnItemContainerInPanelChanged(this, value);
            }
        }

        /// <summary>
        /// Gets or sets the footer content associated with this item, taken into consideration only when the item is in a RadOutlookBar control.
        /// </summary>
        public object Footer
        {
            get
            {
                return this.GetValue(RadOutlookBarItem.FooterProperty);
            }
            set
            {
                this.SetValue(RadOutlookBarItem.FooterProperty, value);
            }
        }
    }
}
