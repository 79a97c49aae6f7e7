/*
 * Resizes all the selected items on the parent canvas together, at the edge or corner given by
 * this thumb's own VerticalAlignment and HorizontalAlignment. Drag start finds the item and canvas
 * from the DataContext and the visual parent. Each drag delta then finds the top-left bound of the
 * selection and the smallest room any item has to shrink above its minimum size. One shared,
 * limited and optionally snapped delta is then applied to each item's size, and also to its
 * position when the top or left edge is dragged. New sizes are also written, truncated to int, to
 * each item's Control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace ObteBex.Tools.ControlCanvas.Adorners
{
    public class ResizeThumb : Thumb
    {
        private DesignerItem designerItem;
        private DesignerCanvas designerCanvas;

        public ResizeThumb()
        {
            DragStarted += new DragStartedEventHandler(ResizeThumbDragStarted);
            DragDelta += new DragDeltaEventHandler(ResizeThumbDragDelta);
            MouseDown += new MouseButtonEventHandler(ResizeThumbMouseDown);
        }

        private static void ResizeThumbMouseDown(object sender, MouseButtonEventArgs e)
        {
            Console.WriteLine("ok");
        }

        #region Event Handlers

        private void ResizeThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            designerItem = DataContext as DesignerItem;

            if (designerItem != null)
            {
                designerCanvas = System.Windows.Media.VisualTreeHelper.GetParent(designerItem) as DesignerCanvas;
            }
        }

        private void ResizeThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (designerItem != null && designerCanvas != null && designerItem.IsSelected)
            {
                double minLeft = double.MaxValue;
                double minTop = double.MaxValue;
                double minDeltaHorizontal = double.MaxValue;
                double minDeltaVertical = double.MaxValue;


                double snapOffX = designerCanvas.SnapOffsetX;
                double snapOffY = designerCanvas.SnapOffsetY;

                // we only move DesignerItems
                foreach (DesignerItem designerItem in designerCanvas.SelectedItems)
                {
                    minLeft = Math.Min(Canvas.GetLeft(designerItem), minLeft);
                    minTop = Math.Min(Canvas.GetTop(designerItem), minTop);

                    // Shrink room is the smallest ActualHeight - MinHeight across the selection,
                    // so no item goes below its minimum: items 100 and 60 tall, both with
                    // MinHeight 20, give 40.
                    minDeltaVertical = Math.Min(minDeltaVertical, designerItem.ActualHeight - designerItem.MinHeight);
                    minDeltaHorizontal = Math.Min(minDeltaHorizontal, designerItem.ActualWidth - designerItem.MinWidth);
                }

                foreach (DesignerItem designerItem in designerCanvas.SelectedItems)
                {
                    // A stretched thumb matches no case on that axis and leaves that dimension
                    // alone; a corner thumb matches one case in each switch.
                    switch (VerticalAlignment)
                    {
                        case VerticalAlignment.Bottom:
                            // Bottom edge: dragging down gives a negative delta, so the height
                            // grows. Dragging up is capped by the shrink room: a change of -50
                            // with 40 of room gives min(50, 40) = 40.
                            double deltaVertical = Math.Min(-e.VerticalChange, minDeltaVertical);

                            if (designerCanvas.IsSnapToGrid)
                            {
                                // The delta itself, not the edge position, is rounded to the grid
                                // step: with a step of 10, a delta of 23 becomes 20.
                                deltaVertical = snapOffY * Math.Round(deltaVertical / snapOffY);
                            }

                            // Sizes are computed from ActualHeight or ActualWidth, so each delta
                            // applies to the last laid-out size.
                            designerItem.Height = designerItem.ActualHeight - deltaVertical;
                            designerItem.Control.Height = (int)designerItem.Height;
                            break;
                        case VerticalAlignment.Top:
                            // Top edge: the change is bounded below by -minTop, so the group stops
                            // at the canvas top, and above by the shrink room. The top moves by
                            // the same amount the height loses, which keeps the bottom edge fixed.
                            double topCurrent = Math.Min(Math.Max(-minTop, e.VerticalChange), minDeltaVertical);
                            // snap to grid
                            if (designerCanvas.IsSnapToGrid)
                            {
                                topCurrent = snapOffY * Math.Round(topCurrent / snapOffY);
                            }
                            Canvas.SetTop(designerItem, Canvas.GetTop(designerItem) + topCurrent);
                            designerItem.Height = designerItem.ActualHeight - topCurrent;
                            designerItem.Control.Height = (int)designerItem.Height;
                            break;
                    }

                    switch (HorizontalAlignment)
                    {
                        case HorizontalAlignment.Left:
                            // Same as the top edge but on the horizontal axis: bounded by -minLeft
                            // and the shrink room, which keeps the right edge fixed.
                            double leftCurrent = Math.Min(Math.Max(-minLeft, e.HorizontalChange), minDeltaHorizontal);

                            if (designerCanvas.IsSnapToGrid)
                            {
                                leftCurrent = snapOffX * Math.Round(leftCurrent / snapOffX);
                            }

                            Canvas.SetLeft(designerItem, Canvas.GetLeft(designerItem) + leftCurrent);
                            designerItem.Width = designerItem.ActualWidth - leftCurrent;
                            designerItem.Control.Width = (int)designerItem.Width;
                            break;
                        case HorizontalAlignment.Right:
                            // Same as the bottom edge, using the horizontal change and the width
                            // shrink room.
                            double delta = Math.Min(-e.HorizontalChange, minDeltaHorizontal);
                            if (designerCanvas.IsSnapToGrid)
                            {
                                delta = snapOffX * Math.Round(delta / snapOffX);
                            }

                            designerItem.Width = designerItem.ActualWidth - delta;
                            designerItem.Control.Height = (int)designerItem.Height;
                            designerItem.Control.Width = (int)designerItem.Width;
                            break;
                    }
                }

                e.Handled = true;
            }
        }
        #endregion
    }
}
