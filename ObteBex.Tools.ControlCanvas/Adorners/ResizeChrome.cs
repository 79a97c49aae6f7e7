/*
 * A control with no logic of its own: its static constructor keys the default style to its own
 * type, so a theme style supplies its look.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObteBex.Tools.ControlCanvas.Adorners
{

    public class ResizeChrome : Control
    {

        static ResizeChrome()
        {// Override the metadata of the DefaultStyleKey property.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ResizeChrome), new FrameworkPropertyMetadata(typeof(ResizeChrome)));
        }
    }
}
