/*
 * Lays out children in two columns by pairing them in order. Each even-indexed child goes in a
 * fixed-width left column, and the odd-indexed child after it fills the rest of that row on the
 * right. MeasureOverride sizes the panel from the pairs' desired sizes. ArrangeOverride walks the
 * same pairs from top to bottom, giving each row the height of the taller child in it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Norrovio.OntologyDesigner.Common.Controls.Containers
{
    /// <summary>
    /// A panel which layouts its children, so that all odd children are to the right of all even children.
    /// </summary>
    public class PropertyFlowPanel : Panel
    {
        /// <summary>
        /// Width of the left column, 150 by default. Every even child is measured and arranged at
        /// exactly this width.
        /// </summary>
        public static readonly DependencyProperty LabelColumnWidthProperty = DependencyProperty.Register("LabelColumnWidth", typeof(double), typeof(PropertyFlowPanel),
            new PropertyMetadata(150D, new PropertyChangedCallback(LabelColumnWidthPropertyChanged)));
        /// <summary>
        /// Space between rows, 3 by default. Measure counts it once per gap, and arrange adds it
        /// after every row.
        /// </summary>
        public static readonly DependencyProperty VerticalInnerMarginProperty = DependencyProperty.Register("VerticalInnerMargin", typeof(double), typeof(PropertyFlowPanel),
            new PropertyMetadata(3D, new PropertyChangedCallback(VerticalInnerMarginPropertyChanged)));
        /// <summary>
        /// Gap between the columns, 3 by default. The right column starts at LabelColumnWidth plus
        /// this value.
        /// </summary>
        public static readonly DependencyProperty HorizontalInnerMarginProperty = DependencyProperty.Register("HorizontalInnerMargin", typeof(double), typeof(PropertyFlowPanel),
            new PropertyMetadata(3D, new PropertyChangedCallback(HorizontalInnerMarginPropertyChanged)));

        protected override Size MeasureOverride(Size availableSize)
        {
            for (int i = 0; i < Children.Count; ++i)
            {
                // Right children get the width that is left, clamped at zero; for example, 400
                // available with the defaults gives 400 - 150 - 3 = 247. Height is unbounded, so
                // each child reports its natural height, and an infinite available width stays
                // infinite for right children.
                Children[i].Measure(new Size(Math.Max(0, (i % 2 == 0 ? LabelColumnWidth : availableSize.Width - LabelColumnWidth - HorizontalInnerMargin)), double.PositiveInfinity));
            }

            double totalWidth = 0;
            // The widest right child plus the label column and gap sets the desired width, so left
            // children wider than LabelColumnWidth do not widen the panel.
            for (int i = 1; i < Children.Count; i += 2)
            {
                totalWidth = Math.Max(totalWidth, Children[i].DesiredSize.Width);
            }
            totalWidth += LabelColumnWidth + HorizontalInnerMargin;

            double totalHeight = 0;
            // Rows are counted as Children.Count / 2 with integer division, and each row is as
            // tall as the taller child of its pair.
            for (int i = 0; i < Children.Count / 2; ++i)
            {
                double thisHeight = Children[i * 2].DesiredSize.Height;
                if (i * 2 + 1 < Children.Count) { thisHeight = Math.Max(thisHeight, Children[i * 2 + 1].DesiredSize.Height); }
                totalHeight += thisHeight;
            }
            // Adds one margin per gap between rows; four children with heights 20/25 and 30/10
            // give 25 + 30 + 3 = 58.
            if (Children.Count > 1) { totalHeight += (Children.Count / 2 - 1) * VerticalInnerMargin; }

            return new Size(totalWidth, totalHeight);
        }
        protected override Size ArrangeOverride(Size finalSize)
        {
            double y = 0;
            // Recomputes the row heights from the desired sizes stored by measure and stacks the
            // rows from y = 0.
            for (int i = 0; i < Children.Count / 2; ++i)
            {
                double thisHeight = Children[i * 2].DesiredSize.Height;
                if (i * 2 + 1 < Children.Count) { thisHeight = Math.Max(thisHeight, Children[i * 2 + 1].DesiredSize.Height); }

                Children[i * 2].Arrange(new Rect(0, y, LabelColumnWidth, thisHeight));
                if (i * 2 + 1 < Children.Count)
                {
                    // Use the desired width if width is infinite.
                    if (double.IsPositiveInfinity(finalSize.Width))
                    {
                        Children[i * 2 + 1].Arrange(new Rect(LabelColumnWidth + HorizontalInnerMargin, y, Children[i * 2 + 1].DesiredSize.Width, thisHeight));
                    }
                    else
                    {
                        // With a finite width, the right child stretches over the remaining width
                        // whatever its desired width; a width of 400 gives x = 153 and width 247.
                        Children[i * 2 + 1].Arrange(new Rect(LabelColumnWidth + HorizontalInnerMargin, y,
                            finalSize.Width - LabelColumnWidth - HorizontalInnerMargin, thisHeight));
                    }
                    y += thisHeight + VerticalInnerMargin;
                }
            }
            // Returns the whole final size, not the measured size.
            return finalSize;
        }

        /// <summary>
        /// Gets or sets the width of the column that contains labels for all controls.
        /// </summary>
        public double LabelColumnWidth
        {
            get { return (double)this.GetValue(LabelColumnWidthProperty); }
            set { this.SetValue(LabelColumnWidthProperty, value); }
        }
        private static void LabelColumnWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is PropertyFlowPanel) { (d as PropertyFlowPanel).LabelColumnWidthChanged(); }
        }
        private void LabelColumnWidthChanged()
        {
            // Only arrange is invalidated, so the desired sizes from the last measure pass are
            // reused.
            InvalidateArrange();
        }

        /// <summary>
        /// Gets or sets the vertical margin between controls.
        /// </summary>
        public double VerticalInnerMargin
        {
            get { return (double)this.GetValue(VerticalInnerMarginProperty); }
            set { this.SetValue(VerticalInnerMarginProperty, value); }
        }
        private static void VerticalInnerMarginPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is PropertyFlowPanel) { (d as PropertyFlowPanel).VerticalInnerMarginChanged(); }
        }
        private void VerticalInnerMarginChanged()
        {
            InvalidateArrange();
        }

        /// <summary>
        /// Gets or sets the horizontal margin between controls.
        /// </summary>
        public double HorizontalInnerMargin
        {
            get { return (double)this.GetValue(HorizontalInnerMarginProperty); }
            set { this.SetValue(HorizontalInnerMarginProperty, value); }
        }
        private static void HorizontalInnerMarginPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is PropertyFlowPanel) { (d as PropertyFlowPanel).HorizontalInnerMarginChanged(); }
        }
        private void HorizontalInnerMarginChanged()
        {
            InvalidateArrange();
        }
    }
}
