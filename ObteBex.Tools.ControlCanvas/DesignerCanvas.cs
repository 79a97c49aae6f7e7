/*
 * Hosts a design surface in which each ControlViewModel of a bound ControlCollection is shown as a
 * DesignerItem child, kept in step with the collection through its CollectionChanged event. Dashed
 * grid Line children share Children with the items. They are spaced by SnapOffsetX and
 * SnapOffsetY, sized to the primary screen, and told apart from items by type and by a "V" or "H"
 * tag. A press on the bare canvas clears the selection and starts a rubber-band drag, while
 * presses on items are handled by DesignerItem. The align methods move two or more selected items
 * to a shared edge, writing both the Canvas position and the view model's position.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;
using ObteBex.Tools.ControlCanvas.Adorners;
using ObteBex.Tools.ControlCanvas.Infrastructure;

namespace ObteBex.Tools.ControlCanvas
{
    public class DesignerCanvas : Canvas
    {
        /// <summary>
        /// Holds the collection shown; its callback swaps subscriptions and rebuilds the children
        /// whenever the value is replaced, not when items inside it change.
        /// </summary>
        public static readonly DependencyProperty ControlsProperty =
                DependencyProperty.Register("Controls", typeof(ControlCollection), typeof(DesignerCanvas),
                                            new FrameworkPropertyMetadata(null,
                                                                          OnControlsChanged));

        /// <summary>
        /// Changing it pushes the flag into every view model and clears the selection; DesignerItem
        /// reads it to decide whether a press selects.
        /// </summary>
        public static readonly DependencyProperty IsInDesignModeProperty =
            DependencyProperty.Register("IsInDesignMode", typeof(bool), typeof(DesignerCanvas),
                    new FrameworkPropertyMetadata(false, OnIsInDesignModeChanged));

        public static readonly DependencyProperty IsLinkedControlSelectionProperty =
            DependencyProperty.Register("IsLinkedControlSelection", typeof(bool), typeof(DesignerCanvas),
                    new FrameworkPropertyMetadata(false, OnIsLinkedControlSelectionChanged));

        public static readonly DependencyProperty ShowGridLinesProperty =
            DependencyProperty.Register("ShowGridLines", typeof(bool), typeof(DesignerCanvas),
                new FrameworkPropertyMetadata(false, OnShowGridLinesChanged));

        public static readonly DependencyProperty IsSnapToGridProperty =
            DependencyProperty.Register("IsSnapToGrid", typeof(bool), typeof(DesignerCanvas),
                new FrameworkPropertyMetadata(false, OnSnapToGridChanged));

        /// <summary>
        /// Both spacings default to 10 pixels, and the validator refuses a value before it is
        /// stored.
        /// </summary>
        public static readonly DependencyProperty SnapOffsetXProperty =
            DependencyProperty.Register("SnapOffsetX", typeof(int), typeof(DesignerCanvas),
                                        new FrameworkPropertyMetadata(10, OnSnapOffsetXChanged), IsValidSnapOffset);

        public static readonly DependencyProperty SnapOffsetYProperty =
            DependencyProperty.Register("SnapOffsetY", typeof(int), typeof(DesignerCanvas),
                                        new FrameworkPropertyMetadata(10, OnSnapOffsetYChanged), IsValidSnapOffset);

        /// <summary>
        /// Where the left button went down on bare canvas; null when no rubber-band drag is
        /// pending, and cleared by OnMouseMove as soon as the left button is seen up.
        /// </summary>
        private Point? dragStartPoint;

        public DesignerCanvas()
        {
            // Snapping starts on for every new canvas even though the registered default is false.
            IsSnapToGrid = true;
            // The grid is drawn only on Loaded; the Controls assignment below runs before loading,
            // so OnControlsChanged skips its own redraw.
            Loaded += DesignerCanvasLoaded;
            // Without a background the bare canvas is not hit, so OnMouseDown never sees a press
            // there.
            Background = Brushes.Transparent;
            // Assigning a collection runs OnControlsChanged, which subscribes to it; an empty
            // collection adds no items.
            Controls = new ControlCollection();
        }

        /// <summary>
        /// Mirrors the items listed in the event. A Reset carries neither NewItems nor OldItems, so
        /// it takes every DesignerItem out of Children; the grid lines stay.
        /// </summary>
        private void ItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Copied with ToList so removal does not change the sequence being walked; Line
                // children are not DesignerItems and so survive a Reset.
                foreach (DesignerItem designerItem in Children.OfType<DesignerItem>().ToList())
                {
                    Children.Remove(designerItem);
                }
            }
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    // A direct cast, so any added item that is not a ControlViewModel throws
                    // InvalidCastException.
                    var controlViewModel = (ControlViewModel) item;
                    var designerItem = controlViewModel.BuildNode();
                    Children.Add(designerItem);
                }
            }
            if (e.OldItems != null)
                foreach (var item in e.OldItems)
                {
                    var controlViewModel = (ControlViewModel)item;
                    // Removal goes through the view model's Node rather than any local kept from
                    // when the item was added.
                    Children.Remove(controlViewModel.Node);
                }
        }

        private void DesignerCanvasLoaded(object sender, RoutedEventArgs e)
        {
            // Passes true because Loaded can fire again when the canvas re-enters the tree, and
            // the old lines must go before new ones are added.
            DrawGridLines(true);
        }

        #region Property settings
        #region SelectedControls

        /// <summary>
        /// A lazy query: each enumeration walks Children again, so the result follows selection
        /// changes made between reads.
        /// </summary>
        public IEnumerable<ControlViewModel> SelectedControls
        {
            get
            {
                // Control is null for an item made with DesignerItem's parameterless constructor,
                // so such an item yields null here.
                return Children.OfType<DesignerItem>().Where(item => item.IsSelected).Select(item => item.Control);
            }
        }

        #endregion
        #region SelectedItems

        public IEnumerable<DesignerItem> SelectedItems
        {
            get
            {
                return Children.OfType<DesignerItem>().Where(item => item.IsSelected);
            }
        }

        #endregion

        #region Debug tools

        /// <summary>
        /// Writes each item's view model and selection state to the console; grid lines are
        /// skipped.
        /// </summary>
        public void DumpDebug()
        {
            foreach (DesignerItem item in Children.OfType<DesignerItem>())
            {
                item.DumpDebug();
            }
        }

        #endregion

        #region Controls

        public ControlCollection Controls
        {
            get
            {
               return (ControlCollection)GetValue(ControlsProperty);
            }
            set
            {
                SetValue(ControlsProperty, value);
            }
        }

        /// <summary>
        /// Rebuilds every node from the new collection and follows its changes instead of the old
        /// one's; once loaded, the grid cleared with the old nodes is drawn again. A null
        /// collection returns before clearing, so the existing children stay.
        /// </summary>
        private static void OnControlsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var canvas = d as DesignerCanvas;
            if (canvas == null) return;
            // Unsubscribing from the replaced collection keeps its later changes from reaching
            // this canvas.
            var oldControls = e.OldValue as ControlCollection;
            if (oldControls != null)
                oldControls.CollectionChanged -= canvas.ItemsSourceCollectionChanged;
            if (canvas.Controls == null) return;
            canvas.Controls.CollectionChanged += canvas.ItemsSourceCollectionChanged;
            // Clear also removes the grid lines, which is why the redraw below passes false.
            canvas.Children.Clear();

            foreach (ControlViewModel control in canvas.Controls)
            {
                DesignerItem designerItem = control.BuildNode();
                canvas.Children.Add(designerItem);
            }
            // Before load, the Loaded handler draws the grid instead, so drawing here as well
            // would duplicate it.
            if (canvas.IsLoaded)
                canvas.DrawGridLines(false);
        }
        #endregion
        #region IsInDesignMode

        public bool IsInDesignMode
        {
            get
            {
                return (bool)GetValue(IsInDesignModeProperty);
            }
            set
            {
                SetValue(IsInDesignModeProperty, value);
            }
        }

        /// <summary>
        /// Callable directly as well as from the property callback; with no Controls it returns
        /// before clearing the selection.
        /// </summary>
        public void SetDesignMode(bool isInDesignMode)
        {
            if (Controls == null) return;
            foreach (ControlViewModel control in Controls)
            {
                control.IsInDesign = isInDesignMode;
            }
            DeselectAll();
        }

        private static void OnIsInDesignModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Console.WriteLine("ok");
            ((DesignerCanvas)d).SetDesignMode((bool)e.NewValue);
        }

        #endregion
        #region IsLinkedControlSelection

        /// <summary>
        /// Read by DesignerItem when a plain press selects an item: when true, the item's
        /// LinkedControl node is selected with it. Its change callback does nothing.
        /// </summary>
        public bool IsLinkedControlSelection
        {
            get
            {
                return (bool)GetValue(IsLinkedControlSelectionProperty);
            }
            set
            {
                SetValue(IsLinkedControlSelectionProperty, value);
            }
        }

        private static void OnIsLinkedControlSelectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }

        #endregion
        #region ShowGridLines

        /// <summary>
        /// The setter updates line visibility at once; SetValue calls and bindings skip this setter
        /// and reach the lines through OnShowGridLinesChanged instead.
        /// </summary>
        public bool ShowGridLines
        {
            get
            {
                return (bool)GetValue(ShowGridLinesProperty);
            }
            set
            {
                SetValue(ShowGridLinesProperty, value);
                IEnumerable<Line> lines = Children.OfType<Line>();
                foreach (var line in lines)
                {
                    if (!value)
                    {
                        line.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        line.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        private static void OnShowGridLinesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Every Line child is updated whichever tag it carries; DesignerItems are untouched.
            IEnumerable<Line> lines = ((DesignerCanvas)d).Children.OfType<Line>();
            foreach (var line in lines)
            {
                if (!(bool)e.NewValue)
                {
                    line.Visibility = Visibility.Hidden;
                }
                else
                {
                    line.Visibility = Visibility.Visible;
                }
            }

        }

        #endregion
        #region IsSnapToGrid

        /// <summary>
        /// Its change callback does nothing, so setting it only stores the value.
        /// </summary>
        public bool IsSnapToGrid
        {
            get
            {
                return (bool)GetValue(IsSnapToGridProperty);
            }
            set
            {
                SetValue(IsSnapToGridProperty, value);
            }
        }

        private static void OnSnapToGridChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion
        #region SnapOffsetX
        
        /// <summary>
        /// Pixel spacing between vertical grid lines. A value below 1 is refused, because
        /// DrawGridLines steps its loop by this value. Changing it redraws the grid.
        /// </summary>
        public int SnapOffsetX
        {
            get
            {
                return (int)GetValue(SnapOffsetXProperty);
            }
            set
            {
                SetValue(SnapOffsetXProperty, value);
            }
        }

        /// <summary>
        /// Refuses a spacing below 1, which would never end the loops of DrawGridLines.
        /// </summary>
        private static bool IsValidSnapOffset(object value)
        {
            return (int)value >= 1;
        }

        private static void OnSnapOffsetXChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DesignerCanvas)d).DrawGridLines(true);
        }
        #endregion
        #region SnapOffsetY

        /// <summary>
        /// Pixel spacing between horizontal grid lines, validated like SnapOffsetX; changing it
        /// redraws the whole grid.
        /// </summary>
        public int SnapOffsetY
        {
            get
            {
                return (int)GetValue(SnapOffsetYProperty);
            }
            set
            {
                SetValue(SnapOffsetYProperty, value);
            }
        }

        private static void OnSnapOffsetYChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DesignerCanvas)d).DrawGridLines(true);
        }

        #endregion
        #endregion

        /// <summary>
        /// Lays one vertical line every SnapOffsetX pixels and one horizontal line every
        /// SnapOffsetY pixels across the primary screen's size, not the canvas's; ResizeGrid later
        /// trims them to the canvas. Pass true when lines may already be present, and false right
        /// after Children has been cleared.
        /// </summary>
        private void DrawGridLines(bool removeLinesFirst)
        {
            if (removeLinesFirst)
            {
                // Walks backwards so that removing a child does not shift the indexes still to be
                // visited; the exact type test matches Line instances only, not other shapes.
                int count = Children.Count - 1;
                for (int i = count; i >= 0; i--)
                {
                    if (Children[i].GetType() == typeof(Line))
                    {
                        var line = Children[i] as Line;
                        Children.Remove(line);
                    }
                }
            }

            // One brush is shared by every line drawn in this pass.
            var gridColour = new SolidColorBrush();
            gridColour.Color = Colors.Black;

            // Starts one step in and stops a step short of the screen edge: on a 1920-pixel-wide
            // screen with an offset of 10, lines fall at x = 10, 20, … 1900, which makes 190
            // lines.
            for (double x = SnapOffsetX; x < SystemParameters.PrimaryScreenWidth - SnapOffsetX; x += SnapOffsetX)
            {
               var line = new Line();
               // The tag tells ResizeGrid which end of the line to trim.
               line.Tag = "V";
               line.X1 = x;
               line.Y1 = 0;
               line.X2 = x;
               line.Y2 = SystemParameters.PrimaryScreenHeight; // whatever y-axis value you want
               line.SetValue(Panel.ZIndexProperty, 0);
               line.StrokeThickness = 0.5;
               line.Stroke = gridColour;
                // Dash and gap lengths are multiples of the 0.5 stroke thickness, so this draws
                // 1-pixel dashes with 2-pixel gaps.
                line.StrokeDashArray = new DoubleCollection { 2, 4 };
               // New lines copy the current ShowGridLines state, so a redraw keeps a hidden grid
               // hidden.
               if (ShowGridLines)
                    line.Visibility = Visibility.Visible;
               else
                    line.Visibility = Visibility.Hidden;
               Children.Add(line);

            }

           // Rows use the same stepping, with SnapOffsetY and the screen height.
           for (double y = SnapOffsetY; y < SystemParameters.PrimaryScreenHeight-SnapOffsetY; y += SnapOffsetY)
           {
               var line = new Line();
               line.Tag = "H";
               line.X1 = 0;
               line.Y1 = y;
               line.X2 = SystemParameters.PrimaryScreenWidth; // whatever x-axis value you want
               line.Y2 = y;
               line.StrokeThickness = 0.5;
               line.Stroke = gridColour;
                line.StrokeDashArray = new DoubleCollection { 2, 4 };
               if (ShowGridLines)
                    line.Visibility = Visibility.Visible;
               else
                    line.Visibility = Visibility.Hidden;
               Children.Add(line);

            }
        }

        /// <summary>
        /// Shortens every line to the canvas's current ActualWidth or ActualHeight less 2 pixels.
        /// Only the far end changes, so the positions and count of the lines stay as drawn for the
        /// screen.
        /// </summary>
        public void ResizeGrid()
        {
           var lines = Children.OfType<Line>();
           foreach (var line in lines)
           {
               if (line.Tag.ToString() == "V")
                   line.Y2 = (this.ActualHeight-2) ;
               if (line.Tag.ToString() == "H")
                   line.X2 = (this.ActualWidth-2) ;
           }
        }

        /// <summary>
        /// Clearing IsSelected does not remove an item from Children, so the lazy SelectedItems
        /// query stays valid while this loop walks it.
        /// </summary>
        public void DeselectAll()
        {
            foreach (DesignerItem item in SelectedItems)
            {
                item.IsSelected = false;
            }
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            // Source equals the canvas when the press hit bare background rather than an item or a
            // grid line.
            if (e.Source == this)
            {
                // in case that this click is the start of a 
                // drag/drop gesture, cache the start point.
                dragStartPoint = new Point?(e.GetPosition(this));
                DeselectAll();
                // Marking the event handled stops the press from bubbling further up.
                e.Handled = true;
            }
        }

        /// <summary>
        /// The tunnelling preview runs before any child sees the release, so every selected item's
        /// view model is flagged dirty after any release on the canvas, whether or not anything
        /// moved.
        /// </summary>
        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseUp(e);
            foreach (var item in SelectedItems)
            {
                item.Control.IsDirty = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // A move with the left button up ends any pending drag.
            if (e.LeftButton != MouseButtonState.Pressed)
                dragStartPoint = null;

            if (dragStartPoint.HasValue)
            {
                // only drag when the mouse button is down
                var adornerLayer = AdornerLayer.GetAdornerLayer(this);

                if (adornerLayer != null)
                {
                    var adorner = new RubberbandAdorner(this, dragStartPoint);
                    adornerLayer.Add(adorner);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Round-trips the element through XAML text, yielding a separate element tree built from
        /// the saved markup; only what XamlWriter writes out is carried over.
        /// </summary>
        private static FrameworkElement Clone(FrameworkElement e)
        {
            var xaml = XamlWriter.Save(e);
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xaml);
            return (FrameworkElement)XamlReader.Load(new XmlNodeReader(xmlDoc));
        }

        /// <summary>
        /// Default width in pixels by control type, with 100 for unlisted types. For a CheckBox the
        /// width is its prompt measured in 12-unit Verdana and truncated, so a prompt measuring
        /// 83.7 gives 83.
        /// </summary>
        private static int CalculateWidth(ControlViewModel parameter)
        {
            int result = 100;

            switch (parameter.ControlType)
            {
                case ControlTypeEnum.TextBox:
                    result = 150;
                    break;
                case ControlTypeEnum.NumericTextBox:
                    result = 50;
                    break;
                case ControlTypeEnum.DateTimePicker:
                    result = 150;
                    break;
                case ControlTypeEnum.DropDown:
                    result = 50;
                    break;
                case ControlTypeEnum.CheckBox:
                    // Measures with a fixed en-us culture whatever the current UI culture is.
                    FormattedText ft = new FormattedText(parameter.Prompt,
                        System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                        FlowDirection.LeftToRight,
                        new Typeface("Verdana"),
                        12,
                        Brushes.Black);
                    result = (int)ft.Width;
                    break;

                default:
                    result = 100;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Depth-first and pre-order: each matching child is yielded before its own descendants,
        /// and subtrees under non-matching children are searched too. A null root yields nothing.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj)
            where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        /// <summary>
        /// Moves every selected item to the smallest LeftPosition among them, so lefts of 40 and
        /// 120 both end at 40. Fewer than two selected items leave everything in place.
        /// </summary>
        public void AlignLeft()
        {
            if (SelectedItems.Count() < 2) return;
            // 5000 is the starting bound: only a left below it can win, and items with no
            // LeftPosition are ignored.
            int minX = 5000;
            foreach (DesignerItem item in SelectedItems)
            {
                if (item.Control.LeftPosition != null &&  item.Control.LeftPosition < minX)
                    minX = (int)item.Control.LeftPosition;
            }

            foreach (DesignerItem item in SelectedItems)
            {

                // Both the canvas attached property and the view model are written, so the screen
                // and the model agree.
                Canvas.SetLeft(item, minX);
                item.Control.LeftPosition = minX;
            }
        }

        /// <summary>
        /// Lines up right edges at the largest LeftPosition plus Width taken from the view models,
        /// and each item's new left is that edge less the item's own Width. With (left 10, width
        /// 100) and (left 50, width 30), the edge is 110 and the second item moves to 80.
        /// </summary>
        public void AlignRight()
        {
            if (SelectedItems.Count() < 2) return;
            int maxRight = -5000;
            foreach (DesignerItem item in SelectedItems)
            {
                if (item.Control.LeftPosition + item.Control.Width > maxRight)
                    maxRight = (int)item.Control.LeftPosition + item.Control.Width;
            }

            foreach (DesignerItem item in SelectedItems)
            {

                Canvas.SetLeft(item, maxRight - item.Width);
                item.Control.LeftPosition = maxRight - (int)item.Width;
            }
        }

        /// <summary>
        /// Same pattern as AlignLeft, applied to TopPosition and Canvas.Top.
        /// </summary>
        public void AlignTop()
        {
            if (SelectedItems.Count() < 2) return;
            int minY = 5000;
            foreach (DesignerItem item in SelectedItems)
            {
                if (item.Control.TopPosition != null && item.Control.TopPosition < minY)
                    minY = (int)item.Control.TopPosition;
            }

            foreach (DesignerItem item in SelectedItems)
            {
                Canvas.SetTop(item, minY);
                item.Control.TopPosition = minY;
            }
        }

        /// <summary>
        /// Same pattern as AlignRight, applied to bottoms. With (top 20, height 60) and (top 10,
        /// height 20), the edge is 80 and the second item's top becomes 60.
        /// </summary>
        public void AlignBottom()
        {
            if (SelectedItems.Count() < 2) return;
            int maxBottom = -5000;
            foreach (DesignerItem item in SelectedItems)
            {
                if (item.Control.TopPosition + item.Control.Height > maxBottom)
                    maxBottom = (int)item.Control.TopPosition + item.Control.Height;
            }
            foreach (DesignerItem item in SelectedItems)
            {
                Canvas.SetTop(item, maxBottom - item.Height);
                item.Control.TopPosition = maxBottom - (int)item.Height;
            }
        }
    }
}
