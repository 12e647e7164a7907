using System.Windows;
using System.Windows.Controls;

namespace Telerik.Experimental.Controls.Navigation.OutlookBar
{
    /// <summary>
    /// Represents the bottom section of the RadOutlookBar control.
    /// </summary>
    public class OutlookIconBar : ListBox
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OutlookIconBar"/> class.
        /// </summary>
        public OutlookIconBar()
        {
            this.DefaultStyleKey = typeof(OutlookIconBar);
        }

        /// <summary>
        /// Determines whether the object is item its own container.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>True if the item is OutlookIcon, false otherwise.</returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // An OutlookIcon placed directly in the items is used as is. Any other item, including
            // footer content taken from RadOutlookBarItem.Footer, is wrapped in a new OutlookIcon.
            return item is OutlookIcon;
        }

        /// <summary>
        /// Gets the container for item override.
        /// </summary>
        /// <returns>The container for item override.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new OutlookIcon();
        }
    }
}
