/*
 * Wraps one ControlViewModel as a selectable content element placed on a DesignerCanvas. In design
 * mode, presses change the IsSelected flag that the canvas reads through SelectedItems. Ctrl or
 * Shift toggles the item, and a plain press selects just this item, plus its linked control when
 * the canvas asks for that. Once loaded, the item can take its move thumb's template from an
 * attached property set on its own content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ObteBex.Tools.ControlCanvas.Adorners;

namespace ObteBex.Tools.ControlCanvas
{
    public class DesignerItem : ContentControl
    {
        /// <summary>
        /// Defaults to false; the canvas also clears it, through DeselectAll.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(DesignerItem), new FrameworkPropertyMetadata(false));
        private ControlViewModel control;
        public bool IsSelected
        {
            get
            {
                return (bool)GetValue(IsSelectedProperty);
            }
            set
            {
                SetValue(IsSelectedProperty, value);
            }
        }
        public ControlViewModel Control
        {
            get { return control; }
            set
            {

                // Assigning the same instance again returns early.
                if (value == control) return;
                control = value;

            }
        }

        /// <summary>
        /// Leaves Control null and does not hook Loaded, so the move-thumb template swap never runs
        /// for items built this way.
        /// </summary>
        public DesignerItem()
        {
        }

        public void DumpDebug()
        {
            Console.WriteLine("Parameter: {0}", Control);

            Console.WriteLine("IsSelected: {0}", IsSelected);
        }

        /// <summary>
        /// Attached to the item's content element, not to the item: DesignerItemLoaded reads it
        /// there to replace the PART_MoveThumb template.
        /// </summary>
        public static readonly DependencyProperty MoveThumbTemplateProperty =
            DependencyProperty.RegisterAttached(
               "MoveThumbTemplate",
               typeof(ControlTemplate),
               typeof(DesignerItem));

        public static ControlTemplate GetMoveThumbTemplate(UIElement element)
        {
            return (ControlTemplate)element.GetValue(MoveThumbTemplateProperty);
        }

        public static void SetMoveThumbTemplate(UIElement element, ControlTemplate value)
        {
            element.SetValue(MoveThumbTemplateProperty, value);
        }

        static DesignerItem()
        {
            // Makes WPF look up the default style keyed by the DesignerItem type instead of
            // ContentControl's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DesignerItem), new FrameworkPropertyMetadata(typeof(DesignerItem)));
        }

        public DesignerItem(ControlViewModel reportParameter)
        {
            Control = reportParameter;
            Loaded += DesignerItemLoaded;
        }

        public DesignerItem(ControlViewModel reportParameter, String labelText)
        {
            Control = reportParameter;
            Loaded += DesignerItemLoaded;
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            // Only a direct visual parent counts; if the item sits deeper, or the canvas is not in
            // design mode, the press passes through unchanged.
            var parentPanel = VisualTreeHelper.GetParent(this) as DesignerCanvas;
            if (parentPanel != null && parentPanel.IsInDesignMode)
            {

                // Either Ctrl or Shift flips this item alone and leaves the rest of the selection
                // as it was.
                if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0)
                {
                    IsSelected = !IsSelected;
                }
                else
                {
                    // A plain press on an item that is already selected keeps the whole selection
                    // as it is.
                    if (!this.IsSelected)
                    {
                        parentPanel.DeselectAll();
                        IsSelected = true;

                        if (parentPanel.IsLinkedControlSelection)
                        {
                            if ((Control != null) && (Control.LinkedControl != null))
                            {
                                // Selects the linked control's node as well, without deselecting
                                // anything again.
                                Control.LinkedControl.Node.IsSelected = true;
                            }
                        }
                    }

                }
            }
            else
            {
                e.Handled = false;
                return;
            }

            // The press is never marked handled, so children such as the move thumb still receive
            // it.
            e.Handled = false;

        }

        private void DesignerItemLoaded(object sender, RoutedEventArgs e)
        {
            if (Template != null)
            {
                // Both named parts must exist in the template, or nothing changes.
                var contentPresenter = Template.FindName("PART_ContentPresenter", this) as ContentPresenter;
                var thumb = Template.FindName("PART_MoveThumb", this) as MoveThumb;

                if (contentPresenter != null && thumb != null)
                {
                    // The presenter's first visual child is the content element that may carry
                    // MoveThumbTemplate.
                    var contentElement = VisualTreeHelper.GetChild(contentPresenter, 0) as UIElement;
                    if (contentElement != null)
                    {
                        ControlTemplate groupMoveThumbTemplate = GetMoveThumbTemplate(contentElement);
                        if (groupMoveThumbTemplate != null)
                        {
                            thumb.Template = groupMoveThumbTemplate;
                        }
                    }
                }
            }
        }
    }
}
