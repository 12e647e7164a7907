using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Experimental.Controls.Navigation.OutlookBar
{
    /// <summary>
    /// Provides the Panel element for the RadOutlookBar control. The panel contains and shows the maximum
    /// amount of items possible, taking all the available size.
    /// </summary>
    public class OutlookBarPanel : Panel
    {
        /// <summary>
        /// Identifies the <see cref="OutlookBarPanel.Orientation"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register(
                "Orientation",
                typeof(Orientation),
                typeof(OutlookBarPanel),
                new PropertyMetadata(Orientation.Vertical, OnOrientationChanged));

        /// <summary>
        /// Gets or sets a value indicating the horizontal and vertical 
        /// placement of the items within the <see cref="OutlookBarPanel"/>.
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                return (Orientation)this.GetValue(OutlookBarPanel.OrientationProperty);
            }
            set
            {
                this.SetValue(OutlookBarPanel.OrientationProperty, value);
            }
        }

        private static void OnOrientationChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var panel = sender as OutlookBarPanel;

            if (panel != null)
            {
                panel.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Calculates the desired size of the <see cref="OutlookBarPanel"/> based on the desired sizes of its children.
        /// </summary>
        /// <param name="availableSize">THe size available for our children.</param>
        /// <returns>The desired size of the panel.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            if (this.Children.Cast<UIElement>().Any())
            {
                foreach (UIElement child in this.Children)
                {
                    child.Measure(availableSize);
                }

                if (this.Orientation == Orientation.Vertical)
                {
                    // Width is the widest child's desired width, clamped so the panel never asks
                    // for more width than it was given.
                    var desiredWidth = Math.Min(this.Children.Cast<UIElement>().Max(child => child.DesiredSize.Width), availableSize.Width);
                    var availableHeight = availableSize.Height;

                    // Only the leading children that fit strictly inside the available height
                    // count toward the desired height. A child that would bring the remainder to
                    // exactly zero is left out, so with 100 available and children of 40, 60 and
                    // 30 the result is 40.
                    var desiredHeight =
                        this.Children.Cast<UIElement>()
                            .TakeWhile(item =>
                                       {
                                           // The lambda mutates a captured local. TakeWhile visits
                                           // items in order and stops at the first failure, so
                                           // this running total stays consistent.
                                           availableHeight -= item.DesiredSize.Height;
                                           return availableHeight > 0;
                                       })
                            .Sum(item => item.DesiredSize.Height);

                    return new Size(desiredWidth, desiredHeight);
                }
                else
                {
                    // This mirrors the vertical case with the axes swapped: height is the tallest
                    // child, clamped to the available height.
                    var desiredHeight = Math.Min(this.Children.Cast<UIElement>().Max(child => child.DesiredSize.Height), availableSize.Height);
                    var availableWidth = availableSize.Width;

                    // Children whose running total leaves exactly zero width are excluded here
                    // too, even though ArrangeOverride accepts an exact fit with "<=".
                    var desiredWidth =
                        this.Children.Cast<UIElement>()
                            .TakeWhile(item =>
                                       {
                                           availableWidth -= item.DesiredSize.Width;
                                           return availableWidth > 0;
                                       })
                            .Sum(item => item.DesiredSize.Width);

                    return new Size(desiredWidth, desiredHeight);
                }

            }
            else
            {
                // With no children the panel takes up no space in either direction.
                return new Size(0, 0);
            }
        }

        /// <summary>
        /// Arranges the children of an <see cref="OutlookBarPanel"/> inside a specified 
        /// <see paramref="finalSize"/>. The children are arranged vertically or horizontally,
        /// based on the <see cref="Orientation"/> property.
        /// </summary>
        /// <param name="finalSize">The number of height and width that this panel should use to arrange its children.</param>
        /// <returns>The size of the panel.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            if (this.Orientation == Orientation.Vertical)
            {
                double availableHeight = finalSize.Height;
                double actualHeight = 0;

                foreach (UIElement child in this.Children)
                {
                    var outlookBarAware = child as IOutlookBarAware;
                    var inc = child.DesiredSize.Height;

                    // Children are placed in order until the first one that does not fit. A
                    // finalSize of zero hides every child, even children with zero desired height.
                    if (inc <= availableHeight && finalSize.Height != 0)
                    {
                        // Each shown child gets the full panel width but only its own desired
                        // height, stacked below the previous one.
                        child.Arrange(new Rect(0, actualHeight, finalSize.Width, inc));

                        actualHeight += inc;
                        availableHeight -= inc;

                        if (outlookBarAware != null)
                        {
                            // Setting this on a RadOutlookBarItem triggers a footer rebuild only
                            // when the value actually changes.
                            outlookBarAware.IsShownInPanel = true;
                        }
                    }
                    else
                    {
                        // Children that do not fit get an empty rect instead of being skipped, so
                        // they are laid out as invisible rather than keeping a stale position.
                        child.Arrange(new Rect(0, 0, 0, 0));
                        // Zeroing the remainder means every later child is hidden as well, even a
                        // smaller one that would have fitted. Shown items therefore always form a
                        // prefix of the children.
                        availableHeight = 0;

                        if (outlookBarAware != null)
                        {
                            outlookBarAware.IsShownInPanel = false;
                        }
                    }
                }

                // The returned height is the space actually used, not finalSize.Height, so the
                // panel can shrink to the shown items.
                var width = this.Children.Count > 0 ? finalSize.Width : 0;
                return new Size(width, actualHeight);
            }
            else
            {
                double availableWidth = finalSize.Width;
                double actualWidth = 0;

                foreach (UIElement child in Children)
                {
                    var outlookBarAware = child as IOutlookBarAware;
                    double inc = child.DesiredSize.Width;

                    // This is the same prefix rule as the vertical branch, applied along the
                    // width.
                    if (inc <= availableWidth && finalSize.Width != 0)
                    {
                        child.Arrange(new Rect(actualWidth, 0, inc, finalSize.Height));

                        actualWidth += inc;
                        availableWidth -= inc;

                        if (outlookBarAware != null)
                        {
                            outlookBarAware.IsShownInPanel = true;
                        }
                    }
                    else
                    {
                        child.Arrange(new Rect(0, 0, 0, 0));
                        // After the first child that does not fit, all later children are hidden,
                        // as in the vertical branch.
                        availableWidth = 0;

                        if (outlookBarAware != null)
                        {
                            outlookBarAware.IsShownInPanel = false;
                        }
                    }
                }

                var height = Children.Count > 0 ? finalSize.Height : 0;
                return new Size(actualWidth, height);
            }
        }
    }
}
