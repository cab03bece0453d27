using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Common.Controls.Containers
{
    internal class FlowPanel : Panel
    {
        // NOTE: Because RenderTransform/LayoutTransform are called AFTER layout void both MeasureOverride and ArrangeOverride
        //  If you need to correct the local bounding box based on those properties (I don't) consider 
        //  using UIElement.RenderTransformOrigin or UIElement.LayoutTransform explictly

        #region Internal layout

        private List<Rect> ArrangeChildren(Size arrangeArea)
        {
            // Computes one rectangle per child, in child order; ArrangeOverride depends on that
            // one-to-one match and throws if the counts differ.
            int colCount;
            double colWidth;
            if (!double.IsPositiveInfinity(arrangeArea.Width))
            {
                var minCols = Math.Max(ForceColumns, Children.Count);
                // The column count is at least 1, so a width below MinimumItemWidth still yields
                // one column and no divide by zero.
                colCount = Math.Max(1, (int)(arrangeArea.Width/MinimumItemWidth));
                // Width is split among min(max(ForceColumns, child count), columns that fit), so
                // items are never narrower than MinimumItemWidth when space allows; 1300 wide with
                // 600 minimum gives 2 columns of 650.
                colWidth = arrangeArea.Width/Math.Min(minCols, colCount);
            }
            else
            {
                // We have infinite space => Each item will be on a new column so all will be of same width
                colCount = Children.Count;
                // With infinite width every item gets its own column at MinimumItemWidth; with no
                // children the column array is empty but the loop never runs.
                colWidth = MinimumItemWidth;
            }

            // Track the height of each column
            double[] colHeight = new double[colCount];
            for (int i = 0; i < colCount; i++) colHeight[i] = 0;

            var rects = new List<Rect>();
            int lastCol = -1;
            for (int i = 0; i < Children.Count; i++)
            {
                // First layout specific items
                int curCol;
                switch (GetFlow(Children[i]))
                {
                    case FlowBehaviors.Normal:
                        if (lastCol == -1)
                            curCol = 0;
                        else
                        {
                            // Use next column, wrapped around if needed to next row
                            curCol = lastCol + 1;
                            // Wrapping back to column 0 stacks the item under that column's
                            // current height, which is how a new row begins.
                            if (curCol == colCount)
                                curCol = 0;
                        }
                        break;
                    // SameColumn stacks under the previous item; a first item has no previous
                    // column and goes to column 0.
                    case FlowBehaviors.SameColumn:
                        if (lastCol == -1)
                            curCol = 0;
                        else
                            curCol = lastCol;
                        break;
                    default:
                        throw new InvalidEnumArgumentException("Unsupported flow behavior!");
                }

                // Generate the bounding box of item
                Rect newItemRect = new Rect(curCol * colWidth, colHeight[curCol], colWidth, Children[i].DesiredSize.Height);
                rects.Add(newItemRect);
                colHeight[curCol] += Children[i].DesiredSize.Height;
                lastCol = curCol;
            }

            return rects;
        }

        #endregion
        
        #region Forced stuff

        /// <summary>
        /// Children are measured at column width with unlimited height, and the same column math as
        /// ArrangeChildren is repeated so the desired heights match the widths used later.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            // We need to measure each item separately. To do so we first perform ArrangeChildren with items measured at Inf size
            //  we obtain the resulting area. The boundary of this measurment is the size we use for measurment
            // Create separate measurment space (so the infinite sizes wont interfere in the rest of the algorithm)
            if (double.IsPositiveInfinity(availableSize.Width))
            {
                // In this case we preset the width of each item
                foreach (UIElement child in Children)
                    child.Measure(new Size(MinimumItemWidth, double.PositiveInfinity));
            }
            else
            {
                // In this case each item gets the width of a column
                int colCount = Math.Max(ForceColumns, Children.Count);
                // This must stay identical to the ArrangeChildren formula, or items are measured
                // at one width and arranged at another.
                int fixedColCount = Math.Max(1, (int)(availableSize.Width / MinimumItemWidth));
                double colWidth = availableSize.Width / Math.Min(colCount, fixedColCount);

                foreach (UIElement child in Children)
                    child.Measure(new Size(colWidth, double.PositiveInfinity));
            }
            

            // Layout children
            var rects = ArrangeChildren(availableSize);

            // The reported size is the bounding box of the planned rectangles; an empty panel
            // reports 0 by 0.
            double minWidth = 0, minHeight = 0;
            foreach (Rect rt in rects)
            {
                minWidth = Math.Max(minWidth, rt.Right);
                minHeight = Math.Max(minHeight, rt.Bottom);
            }

            // To prevent scroll bar from growing all the time over the size of record
            return new Size(minWidth, minHeight);
        }

        // Called to arrange and size the content of a Panel element.
        protected override Size ArrangeOverride(Size finalSize)
        {
            var rects = ArrangeChildren(finalSize);

            // Arrange children according plan created above
            if (rects.Count != Children.Count)
                throw new InvalidOperationException("Internal error: ArrangeChildren didn't generated layout for each item!");
            for (int i = 0; i < rects.Count; i++)
                Children[i].Arrange(rects[i]);

            // The whole final size is claimed even if the columns use less.
            return finalSize;
        }

        #endregion

        #region MinimumItemWidth

        public double MinimumItemWidth
        {
            get { return (double)GetValue(MinimumItemWidthProperty); }
            set { SetValue(MinimumItemWidthProperty, value); }
        }

        public static readonly DependencyProperty MinimumItemWidthProperty =
            DependencyProperty.Register("MinimumItemWidth", typeof(double), typeof(FlowPanel), new PropertyMetadata(600.0, MinimumItemWidthPropertyChanged));

        private static void MinimumItemWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and fires for any owner, so the type check is needed before
            // calling the instance method.
            if (d is FlowPanel)
                (d as FlowPanel).MinimumItemWidthChanged((double)e.NewValue);
        }

        private void MinimumItemWidthChanged(double newValue)
        {
            // The column count depends on this width, so a change forces a new layout pass.
            InvalidateArrange();
        }

        #endregion

        #region ForceColumns

        public int ForceColumns
        {
            get { return (int)GetValue(ForceColumnsProperty); }
            set { SetValue(ForceColumnsProperty, value); }
        }

        public static readonly DependencyProperty ForceColumnsProperty =
            DependencyProperty.Register("ForceColumns", typeof(int), typeof(FlowPanel), new PropertyMetadata(1, ForceColumnsPropertyChanged));

        private static void ForceColumnsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Values below 1 throw on change; the default of 1 means "no forced minimum".
            if ((int)e.NewValue < 1)
                throw new ArgumentException("ForceColumns");
        }

        #endregion

        #region Attached properties

        // Using a DependencyProperty as the backing store for Flow.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FlowProperty =
            DependencyProperty.RegisterAttached("Flow", typeof(FlowBehaviors), typeof(FlowPanel),
                new PropertyMetadata(FlowBehaviors.Normal, OnFlowChanged));

        [AttachedPropertyBrowsableForChildren]
        public static FlowBehaviors GetFlow(DependencyObject obj)
        {
            return (FlowBehaviors)obj.GetValue(FlowProperty);
        }
        public static void SetFlow(DependencyObject obj, FlowBehaviors value)
        {
            obj.SetValue(FlowProperty, value);
        }

        /// <summary>
        /// The attached property can be set on any element; only a FlowPanel target is invalidated
        /// here, so setting Flow on a child does not relayout its parent.
        /// </summary>
        private static void OnFlowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Invalidate measurment
            if (d is FlowPanel)
                (d as FlowPanel).InvalidateMeasure();
        }

        #endregion
    }
}
