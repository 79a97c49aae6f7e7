/*
 * Hosts one ResizeChrome as the adorner's only visual child. The chrome gets the adorned item as
 * its DataContext and is arranged to fill the adorner's full bounds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ObteBex.Tools.ControlCanvas.Adorners
{
    public class ResizeAdorner : Adorner
    {
        private readonly VisualCollection visuals;
        private readonly ResizeChrome chrome;

        protected override int VisualChildrenCount => visuals.Count;

        public ResizeAdorner(ContentControl designerItem)
            : base(designerItem)
        {
            chrome = new ResizeChrome();
            // Passing this as the collection's parent links the chrome into the adorner's visual
            // tree.
            visuals = new VisualCollection(this) { chrome };
            chrome.DataContext = designerItem;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            chrome.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        protected override Visual GetVisualChild(int index)
        {
            return visuals[index];
        }
    }
}
