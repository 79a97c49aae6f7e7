using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace ObteBex.Tools.ControlCanvas.Adorners
{
    /// <summary>
    /// Band drawn from the press on the bare canvas to the pointer. While it changes, the items it
    /// meets are selected and the others deselected; on release it removes itself.
    /// </summary>
    public class RubberbandAdorner : Adorner
    {
        private readonly DesignerCanvas designerCanvas;
        private readonly Point? startPoint;
        private Point? endPoint;
        private readonly Pen rubberbandPen;

        public RubberbandAdorner(DesignerCanvas designerCanvas, Point? dragStartPoint)
            : base(designerCanvas)
        {
            this.designerCanvas = designerCanvas;
            startPoint = dragStartPoint;
            rubberbandPen = new Pen(Brushes.LightSlateGray, 1);
            rubberbandPen.DashStyle = new DashStyle(new double[] { 2 }, 1);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Captured so the moves come here and the canvas makes no second band.
                if (!IsMouseCaptured)
                    CaptureMouse();
                endPoint = e.GetPosition(this);
                UpdateSelection();
                InvalidateVisual();
            }
            else
            {
                RemoveBand();
            }
            e.Handled = true;
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            RemoveBand();
            e.Handled = true;
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            // The transparent background makes the whole canvas area hit the adorner.
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
            if (startPoint.HasValue && endPoint.HasValue)
                dc.DrawRectangle(Brushes.Transparent, rubberbandPen, new Rect(startPoint.Value, endPoint.Value));
        }

        private void RemoveBand()
        {
            if (IsMouseCaptured)
                ReleaseMouseCapture();
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(designerCanvas);
            if (adornerLayer != null)
                adornerLayer.Remove(this);
        }

        /// <summary>
        /// Like a press on an item, the band selects only while the canvas is in design mode.
        /// </summary>
        private void UpdateSelection()
        {
            if (!designerCanvas.IsInDesignMode) return;
            var rubberBand = new Rect(startPoint.Value, endPoint.Value);
            foreach (DesignerItem item in designerCanvas.Children.OfType<DesignerItem>())
            {
                var itemBounds = new Rect(Canvas.GetLeft(item), Canvas.GetTop(item), item.ActualWidth, item.ActualHeight);
                item.IsSelected = rubberBand.IntersectsWith(itemBounds);
            }
        }
    }
}
