/*
 * Drags all the selected items on the parent canvas together as a group while this thumb is
 * dragged. On drag start, the thumb takes its item from its DataContext and the canvas from that
 * item's visual parent. Each drag delta then does four things: it measures the bounding box of the
 * whole selection, limits the move so the group stays on the canvas, snaps each item to the grid
 * if snapping is on, and writes the new position both to the Canvas attached properties and to the
 * item's Control model. Drag deltas move nothing until a drag start has found both the item and a
 * DesignerCanvas parent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace ObteBex.Tools.ControlCanvas.Adorners
{
    public class MoveThumb : Thumb
    {
        public DesignerItem DesignerItem;
        /// <summary>
        /// Stays null when the item's visual parent is not a DesignerCanvas.
        /// </summary>
        DesignerCanvas designerCanvas;

        public MoveThumb()
        {
            DragStarted += new DragStartedEventHandler(MoveThumbDragStarted);
            DragDelta += new DragDeltaEventHandler(MoveThumbDragDelta);
        }

        private void MoveThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            // The item is read again on every drag start, so a DataContext change between drags is
            // picked up.
            this.DesignerItem = DataContext as DesignerItem;

            if (DesignerItem != null)
            {
                designerCanvas = System.Windows.Media.VisualTreeHelper.GetParent(DesignerItem) as DesignerCanvas;
            }
        }

        private void MoveThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (DesignerItem != null && designerCanvas != null && DesignerItem.IsSelected)
            {
                // The min values start at MaxValue and the max values at 0, so the first selected
                // item sets all four bounds.
                double minLeft = double.MaxValue;
                double minTop = double.MaxValue;
                double maxRight = 0;
                double maxBottom = 0;
                double snapOffX = designerCanvas.SnapOffsetX;
                double snapOffY = designerCanvas.SnapOffsetY;			

                // we only move DesignerItems
                foreach (DesignerItem designerItem in designerCanvas.SelectedItems)
                {
                    minLeft = Math.Min(Canvas.GetLeft(designerItem), minLeft);
                    minTop = Math.Min(Canvas.GetTop(designerItem), minTop);
                    // An item with no explicit Width or Height (NaN) is counted as 20 units for
                    // the bounds.
                    double itemWidth = double.IsNaN(designerItem.Width) ? 20 : designerItem.Width;

                    double itemHeight = double.IsNaN(designerItem.Height) ? 20 : designerItem.Height;


                    maxRight = Math.Max(Canvas.GetLeft(designerItem) + itemWidth, maxRight);
                    maxBottom = Math.Max(Canvas.GetTop(designerItem) + itemHeight, maxBottom);
                }

                Console.WriteLine("{0} {1} {2} {3} {4} {5}", minLeft,minTop,designerCanvas.Width,designerCanvas.Height,maxRight,maxBottom);
                // determine if total change is less the T/L current pos.  
                double deltaHorizontal = Math.Max(-minLeft, e.HorizontalChange);
                // Taking the larger of the change and -minTop (or -minLeft) stops an upward or
                // leftward drag at the canvas edge. For example, with the leftmost item at 10 and
                // a change of -30, the delta becomes max(-10, -30) = -10.
                double deltaVertical = Math.Max(-minTop, e.VerticalChange);

                // Past the right or bottom edge, the move on that axis is dropped for this event
                // instead of being limited. For example, with maxRight 300, a change of +30 and a
                // canvas 320 wide, 330 > 320, so deltaHorizontal becomes 0.
                if (maxRight +  deltaHorizontal >  designerCanvas.Width)
                    deltaHorizontal = 0;

                if (maxBottom + deltaVertical > designerCanvas.Height)
                    deltaVertical = 0;

                foreach (DesignerItem designerItem in designerCanvas.SelectedItems)
                {
                    double left = Canvas.GetLeft(designerItem) + deltaHorizontal;
                    double top = Canvas.GetTop(designerItem) + deltaVertical;

                    if (designerCanvas.IsSnapToGrid)
                    {
                        // Each item's absolute position is rounded to the nearest multiple of the
                        // grid step on its own: with a step of 10, a left of 23 becomes 20.
                        left = snapOffX * Math.Round(left / snapOffX);
                        top = snapOffY * Math.Round(top / snapOffY);
                    }

                    Canvas.SetLeft(designerItem, left);
                    Canvas.SetTop(designerItem, top);

                    // The model is updated only when a Control is attached, and its positions are
                    // truncated to int.
                    if (designerItem.Control != null)
                    {
                        designerItem.Control.IsDirty = true;
                        designerItem.Control.LeftPosition = (int)left;
                        designerItem.Control.TopPosition = (int)top;
                    }

                }

                designerCanvas.InvalidateMeasure();
                e.Handled = true;
            }
            else
            {
                // The event is marked handled even when nothing moved.
                e.Handled = true;
            }
        }
    }
}
