namespace Telerik.Experimental.Controls.Navigation.OutlookBar
{
    /// <summary>
    /// Defines awareness for an object which is defined in the OutlookBarPanel
    /// </summary>
    public interface IOutlookBarAware
    {
        /// <summary>
        /// Gets or sets a value indicating whether the element is to be shown in the OutlookBarPanel
        /// </summary>
        bool IsShownInPanel { get; set; }
    }
}
