using System.Windows.Controls;

namespace Telerik.Experimental.Controls.Navigation.OutlookBar
{
    /// <summary>
    /// Represents the bottom icon of the RadOutlookBar control.
    /// </summary>
    public class OutlookIcon : ListBoxItem, IOutlookBarAware
    {
        /// <summary>
        /// This is a plain field with no change notification, so setting it has no side effects,
        /// unlike the RadOutlookBarItem implementation.
        /// </summary>
        private bool isShownInPanel;

        /// <summary>
        /// Initializes a new instance of the <see cref="OutlookIcon"/> class.
        /// </summary>
        public OutlookIcon()
        {
            this.DefaultStyleKey = typeof(OutlookIcon);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this icon is to be shown in the OutlookBarPanel
        /// </summary>
        public bool IsShownInPanel
        {
            get
            {
                return this.isShownInPanel;
            }

            set
            {
                this.isShownInPanel = value;
            }
        }
    }
}
