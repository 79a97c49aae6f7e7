/*
 * Shows or hides a resize adorner over the item in its DataContext, following the ShowDecorator
 * property. The adorner is created the first time ShowDecorator turns true while an adorner layer
 * can be found, and after that it is only switched between Visible and Hidden. On unload it is
 * removed from the layer and dropped, so a later show builds a new one.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ObteBex.Tools.ControlCanvas.Adorners
{
    public class ResizeDecorator : Control
    {
        public static readonly DependencyProperty ShowDecoratorProperty =
            DependencyProperty.Register("ShowDecorator", typeof(bool), typeof(ResizeDecorator),
                new FrameworkPropertyMetadata(false, ShowDecoratorPropertyChanged));

        /// <summary>
        /// Null until the first successful show, and null again after unload.
        /// </summary>
        private Adorner adorner;

        public bool ShowDecorator
        {
            get => (bool)GetValue(ShowDecoratorProperty);
            set => SetValue(ShowDecoratorProperty, value);
        }

        public ResizeDecorator()
        {
            this.Unloaded += new RoutedEventHandler(ResizeDecoratorUnloaded);
        }

        private void HideAdorner()
        {
            if (adorner != null)
            {
                adorner.Visibility = Visibility.Hidden;
            }
        }

        private void ShowAdorner()
        {
            if (adorner == null)
            {
                // Without an adorner layer, nothing is created; a later change of ShowDecorator to
                // true tries again.
                AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this);

                if (adornerLayer != null)
                {
                    ContentControl designerItem = DataContext as ContentControl;

                    adorner = new ResizeAdorner(designerItem);
                    adornerLayer.Add(adorner);

                    // The property is read again so the new adorner matches the current value of
                    // ShowDecorator.
                    if (ShowDecorator)
                        adorner.Visibility = Visibility.Visible;
                    else
                        adorner.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                adorner.Visibility = Visibility.Visible;
            }
        }

        #region Event Handlers

        private void ResizeDecoratorUnloaded(object sender, RoutedEventArgs e)
        {
            if (adorner != null)
            {
                // remove the adorner from the adorner layer
                AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this);

                if (adornerLayer != null)
                    adornerLayer.Remove(adorner);

                adorner = null;
            }
        }

        /// <summary>
        /// Runs only when the value actually changes; with the default of false, no adorner exists
        /// until the property is first set to true.
        /// </summary>
        private static void ShowDecoratorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ResizeDecorator decorator = (ResizeDecorator)d;
            bool showDecorator = (bool)e.NewValue;
            if (showDecorator)
                decorator.ShowAdorner();
            else
                decorator.HideAdorner();
        }

        #endregion
    }

}
