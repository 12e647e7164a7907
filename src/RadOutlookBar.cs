using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Experimental.Controls.Navigation.OutlookBar;
using Telerik.Windows.Controls;

namespace Telerik.Experimental.Controls.Navigation
{
    /// <summary>
    /// Represents a <see cref="RadTabControl"/> that has the behavior and look of an OutlookBar.
    /// </summary>
    [TemplatePart(Name = "HeaderElement", Type=typeof(ContentControl))]
    public class RadOutlookBar : RadTabControl
    {
        /// <summary>
        /// Identifies the <see cref="RadOutlookBar.FooterItemTemplateProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FooterItemTemplateProperty =
            DependencyProperty.Register(
                "FooterItemTemplate",
                typeof(DataTemplate),
                typeof(RadOutlookBar),
                null);

        /// <summary>
        /// Identifies the <see cref="RadOutlookBar.FooterItemTemplateSelectorProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FooterItemTemplateSelectorProperty =
            DependencyProperty.Register(
                "FooterItemTemplateSelector",
                typeof(DataTemplateSelector),
                typeof(RadOutlookBar),
                null);

        /// <summary>
        /// Identifies the <see cref="RadOutlookBar.SelectedItemHeaderTemplateProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemHeaderTemplateProperty =
            DependencyProperty.Register(
                "SelectedItemHeaderTemplate",
                typeof(DataTemplate),
                typeof(RadOutlookBar),
                null);

        /// <summary>
        /// Identifies the <see cref="RadOutlookBar.SelectedItemHeaderTemplateSelectorProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemHeaderTemplateSelectorProperty =
            DependencyProperty.Register(
                "SelectedItemHeaderTemplateSelector",
                typeof(DataTemplateSelector),
                typeof(RadOutlookBar),
                null);

        /// <summary>
        /// Identifies the <see cref="RadOutlookBar.FooterVisibilityProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FooterVisibilityProperty =
            DependencyProperty.Register(
                "FooterVisibility",
                typeof(Visibility),
                typeof(RadOutlookBar),
                new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Identifies the <see cref="RadOutlookBar.HeaderVisibilityProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderVisibilityProperty =
            DependencyProperty.Register(
                "HeaderVisibility",
                typeof(Visibility),
                typeof(RadOutlookBar),
                new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Identifies the <see cref="RadOutlookBar.FooterMinHeightProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FooterMinHeightProperty =
            DependencyProperty.Register(
                "FooterMinHeight",
                typeof(double),
                typeof(RadOutlookBar),
                null);

        /// <summary>
        /// Initializes a new instance of the <see cref="RadOutlookBar"/> class.
        /// </summary>
        public RadOutlookBar()
        {
            this.DefaultStyleKey = typeof(RadOutlookBar);
        }

        private ContentControl headerElement;
        private bool hasHeaderElement;

        private Thumb itemsResizer;
        private bool hasItemsResizer;

        private FrameworkElement itemsPresenterElement;
        private bool hasItemsPresenter;

        private OutlookIconBar footerControl;
        private bool hasFooterControl;

        /// <summary>
        /// These fields hold the state of one drag of the items resizer. DragStarted resets them
        /// and DragDelta accumulates into them.
        /// </summary>
        private double actualHeightStart;
        private double verticalOffsetStart = 0;
        private double verticalOffsetChange = 0;

        /// <summary>
        /// The icon bar shows this collection through ItemsSource. It is cleared and refilled in
        /// place so the binding stays attached to the same instance across rebuilds.
        /// </summary>
        private IList<object> footerItems = new ObservableCollection<object>();

        /// <summary>
        /// Retrieves the template parts of the control and attaches to their events.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.headerElement = this.GetTemplateChild("HeaderElement") as ContentControl;
            this.hasHeaderElement = this.headerElement != null;
            this.itemsPresenterElement = this.GetTemplateChild("ItemsPresenterElement") as FrameworkElement;
            this.hasItemsPresenter = this.itemsPresenterElement != null;

            // The old resizer is unhooked so a template reapply does not leave handlers on a
            // discarded Thumb.
            if (this.hasItemsResizer)
            {
                this.itemsResizer.DragDelta -= this.itemsResizer_DragDelta;
                this.itemsResizer.DragStarted -= this.itemsResizer_DragStarted;
            }

            this.itemsResizer = this.GetTemplateChild("ItemsResizer") as Thumb;
            this.hasItemsResizer = this.itemsResizer != null;

            if (this.hasItemsResizer)
            {
                this.itemsResizer.DragDelta += this.itemsResizer_DragDelta;
                this.itemsResizer.DragStarted += this.itemsResizer_DragStarted;
            }

            if (this.hasFooterControl)
            {
                // Detaching the old footer control's ItemsSource stops a discarded template part
                // from still showing the shared footerItems collection.
                this.footerControl.ItemsSource = null;
                this.footerControl.SelectionChanged -= this.footerControl_SelectionChanged;
            }

            this.footerControl = this.GetTemplateChild("FooterControlElement") as OutlookIconBar;
            this.hasFooterControl = this.footerControl != null;

            if (this.hasFooterControl)
            {
                this.footerControl.ItemsSource = this.footerItems;
                this.footerControl.SelectionChanged += this.footerControl_SelectionChanged;
            }

            // This runs after the parts are fetched so that a selection made before the template
            // existed shows in the new header element.
            this.UpdateSelectedItemHeader();
        }

        private void footerControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            object selectedFooter = this.footerControl.SelectedItem;
            
            if (selectedFooter != null)
            {
                // The icon bar holds either the items themselves or each container's Footer value.
                // A footer value has to be mapped back to the item whose container owns it before
                // it can be selected here.
                if (!this.Items.Contains(selectedFooter))
                {
                    foreach (var item in this.Items)
                    {
                        var itemContainer = this.ItemContainerGenerator.ContainerFromItem(item) as RadOutlookBarItem;
                        // Footers are matched by reference. If two containers share the same
                        // Footer object, the first one in Items wins.
                        if (itemContainer != null && itemContainer.Footer == selectedFooter)
                        {
                            selectedFooter = item;
                            break;
                        }
                    }
                }

                // If no container matches, the footer object itself is assigned to SelectedItem.
                // A cleared footer selection, as when UpdateFooterItems rebuilds the icons, leaves
                // the selected section as it is.
                this.SelectedItem = selectedFooter;
            }
        }

        private void itemsResizer_DragStarted(object sender, DragStartedEventArgs e)
        {
            if (this.hasItemsPresenter)
            {
                this.verticalOffsetChange = 0;
                // The starting height is captured once so that each DragDelta can compute an
                // absolute height from the total drag distance, rather than compounding per-event
                // rounding.
                this.actualHeightStart = this.itemsPresenterElement.ActualHeight;
            }
        }

        private void itemsResizer_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (this.hasItemsPresenter)
            {
                // Vertical changes are summed from the start of the drag. Dragging down (positive)
                // shrinks the items area.
                this.verticalOffsetChange += e.VerticalChange;

                // As an example, a start height of 200 with a total drag of +50 gives a MaxHeight
                // of 160. The extra 10 lets the panel regain one more row before it clips, and the
                // result is clamped at 0 so MaxHeight never goes negative.
                this.itemsPresenterElement.MaxHeight = System.Math.Max(0, this.actualHeightStart - this.verticalOffsetChange + 10);
            }
        }

        /// <summary>
        /// Gets or sets the template that is applied to the footer items.
        /// </summary>
        /// <returns>The template that is applied to the footer items. The default value is null.</returns>
        public DataTemplate FooterItemTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(RadOutlookBar.FooterItemTemplateProperty);
            }
            set
            {
                this.SetValue(RadOutlookBar.FooterItemTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the data template selector for the selected footer items.
        /// </summary>
        public DataTemplateSelector FooterItemTemplateSelector
        {
            get
            {
                return (DataTemplateSelector)this.GetValue(RadOutlookBar.FooterItemTemplateSelectorProperty);
            }
            set
            {
                this.SetValue(RadOutlookBar.FooterItemTemplateSelectorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates the data template for the selected item's header content.
        /// </summary>
        public DataTemplate SelectedItemHeaderTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(RadOutlookBar.SelectedItemHeaderTemplateProperty);
            }
            set
            {
                this.SetValue(RadOutlookBar.SelectedItemHeaderTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates the data template selector for the selected item's header content.
        /// </summary>
        public DataTemplateSelector SelectedItemHeaderTemplateSelector
        {
            get
            {
                return (DataTemplateSelector)this.GetValue(RadOutlookBar.SelectedItemHeaderTemplateSelectorProperty);
            }
            set
            {
                this.SetValue(RadOutlookBar.SelectedItemHeaderTemplateSelectorProperty, value);
            }
        }

        /// <summary>
        /// Determines whether this instance is item its own container.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>True if the item is RadOutlookBarItem or its direct descendant, false otherwise.</returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadOutlookBarItem;
        }

        /// <summary>
        /// Called when <see cref="P:System.Windows.Controls.ListBox.SelectedItem"/> property changes.
        /// </summary>
        /// <param name="removedItems">A list of one item that was removed.</param>
        /// <param name="addedItems">A list of one item that was added.</param>
        protected override void OnSelectionChanged(IList removedItems, IList addedItems)
        {
            base.OnSelectionChanged(removedItems, addedItems);

            this.UpdateSelectedItemHeader();
        }

        private void UpdateSelectedItemHeader()
        {
            if (this.hasHeaderElement)
            {
                // SelectedItem may be a container, a data item or a UI element, so it is reduced
                // step by step to displayable header content.
                object header = this.SelectedItem;
                
                RadOutlookBarItem selectedTabItem = header as RadOutlookBarItem;

                if (selectedTabItem != null)
                {
                    header = selectedTabItem.Header;
                }

                FrameworkElement headerElement = header as FrameworkElement;

                if (headerElement != null)
                {
                    // A UI element cannot be the content of a second parent, so its text from
                    // TextSearch is shown instead of the element itself.
                    header = TextSearch.GetText(headerElement);
                }

                DataTemplate headerTemplate = this.SelectedItemHeaderTemplate;
                // An explicit SelectedItemHeaderTemplate takes precedence. The selector is
                // consulted only when no template is set.
                if (headerTemplate == null && this.SelectedItemHeaderTemplateSelector != null)
                {
                    headerTemplate = this.SelectedItemHeaderTemplateSelector.SelectTemplate(header, this.headerElement);
                }

                this.headerElement.ContentTemplate = headerTemplate;
                this.headerElement.Content = header;
            }
        }

        /// <summary>
        /// Gets the container for item override.
        /// </summary>
        /// <returns>The container for item override.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadOutlookBarItem();
        }

        /// <summary>
        /// Gets or sets the visibility of the footer part of the RadOutlookBar control.
        /// </summary>
        public Visibility FooterVisibility
        {
            get
            {
                return (Visibility)this.GetValue(RadOutlookBar.FooterVisibilityProperty);
            }
            set
            {
                this.SetValue(RadOutlookBar.FooterVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the header part of the RadOutlookBar control.
        /// </summary>
        public Visibility HeaderVisibility
        {
            get
            {
                return (Visibility)this.GetValue(RadOutlookBar.HeaderVisibilityProperty);
            }
            set
            {
                this.SetValue(RadOutlookBar.HeaderVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the minimum height allowed for the footer content of the RadOutlookBar control.
        /// Works only when the control's IsResizingEnabled property is set to True.
        /// </summary>
        public double FooterMinHeight
        {
            get
            {
                return (double)this.GetValue(RadOutlookBar.FooterMinHeightProperty);
            }
            set
            {
                this.SetValue(RadOutlookBar.FooterMinHeightProperty, value);
            }
        }

        /// <summary>
        /// Any single container's change triggers a full rebuild, so the parameters are not needed.
        /// </summary>
        internal void OnItemContainerInPanelChanged(RadOutlookBarItem radOutlookBarItem, bool value)
        {
            this.UpdateFooterItems();
        }

        private void UpdateFooterItems()
        {
            // The footer list is rebuilt from scratch in Items order, so the icons keep the same
            // order as the sections.
            this.footerItems.Clear();

            foreach (var item in this.Items)
            {
                var radOutlookBarItem = item as RadOutlookBarItem;
                var outlookBarAware = this.ItemContainerGenerator.ContainerFromItem(item) as IOutlookBarAware;
                // Items without a generated IOutlookBarAware container are never added to the
                // footer.
                if (outlookBarAware != null && outlookBarAware.IsShownInPanel == false)
                {    
                    // Plain data items go into the footer as they are. A RadOutlookBarItem
                    // contributes its Footer value instead, which footerControl_SelectionChanged
                    // later maps back to the item.
                    if (radOutlookBarItem == null)
                    {
                        this.footerItems.Add(item);
                        // If the selected item is in the footer, its icon is selected again after
                        // the rebuild so the selection survives.
                        if (this.SelectedItem == item && this.hasFooterControl)
                        {
                            this.footerControl.SelectedItem = item;
                        }
                    }
                    else
                    {
                        this.footerItems.Add(radOutlookBarItem.Footer);
                        if (this.SelectedItem == item && this.hasFooterControl)
                        {
                            this.footerControl.SelectedItem = radOutlookBarItem.Footer;
                        }
                    }
                }
            }
        }
    }
}
