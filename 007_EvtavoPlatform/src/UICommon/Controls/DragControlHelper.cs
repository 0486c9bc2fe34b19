using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace UICommon.Controls
{
    /// <summary>
    /// A frame laid on an edit canvas: a click on an element marked IsSelectable raises TargetElementChangedEvent,
    /// and dragging the frame moves the target (or resizes it from the bottom-right corner) when it is IsEditable.
    /// </summary>
    public class DragControlHelper : Control
    {
        public static readonly DependencyProperty IsSelectableProperty = DependencyProperty.RegisterAttached(
            "IsSelectable", typeof(bool), typeof(DragControlHelper), new PropertyMetadata(false));

        public static readonly DependencyProperty IsEditableProperty = DependencyProperty.RegisterAttached(
            "IsEditable", typeof(bool), typeof(DragControlHelper), new PropertyMetadata(false));

        public static bool GetIsSelectable(DependencyObject d) { return (bool)d.GetValue(IsSelectableProperty); }
        public static void SetIsSelectable(DependencyObject d, bool value) { d.SetValue(IsSelectableProperty, value); }
        public static bool GetIsEditable(DependencyObject d) { return (bool)d.GetValue(IsEditableProperty); }
        public static void SetIsEditable(DependencyObject d, bool value) { d.SetValue(IsEditableProperty, value); }

        public event Action<object, MouseButtonEventArgs> TargetElementChangedEvent;
        public event Action<Rect> RaisenDragChanging;
        public event Action<Rect> RaisenDragCompleted;

        public double CornerWidth { get; set; } = 10;
        public FrameworkElement TargetElement { get; set; }

        private Canvas _canvas;
        private Point? _start;
        private Rect _startRect;
        private bool _resize;

        public DragControlHelper()
        {
            Focusable = true;
            Background = Brushes.Transparent;
            BorderBrush = Brushes.DodgerBlue;
            BorderThickness = new Thickness(1);
            Template = new ControlTemplate(typeof(DragControlHelper)) { VisualTree = BorderFactory() };
            Loaded += (s, e) =>
            {
                if (_canvas != null) return;
                _canvas = VisualTreeHelper.GetParent(this) as Canvas;
                if (_canvas != null) _canvas.PreviewMouseLeftButtonDown += Canvas_PreviewMouseLeftButtonDown;
            };
        }

        private static FrameworkElementFactory BorderFactory()
        {
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));
            return border;
        }

        private void Canvas_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource == this) return;
            // The clicked element, or its nearest ancestor on the canvas, that is marked selectable.
            DependencyObject d = e.OriginalSource as DependencyObject;
            while (d != null && d != _canvas && !GetIsSelectable(d))
                d = d is Visual ? VisualTreeHelper.GetParent(d) : LogicalTreeHelper.GetParent(d);
            if (d != null && d != _canvas)
                TargetElementChangedEvent?.Invoke(d, e);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (TargetElement == null || !GetIsEditable(TargetElement) || _canvas == null) return;
            _start = e.GetPosition(_canvas);
            _startRect = new Rect(Canvas.GetLeft(TargetElement), Canvas.GetTop(TargetElement), TargetElement.ActualWidth, TargetElement.ActualHeight);
            Point p = e.GetPosition(this);
            _resize = p.X >= ActualWidth - CornerWidth && p.Y >= ActualHeight - CornerWidth;
            CaptureMouse();
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!_start.HasValue) return;
            Vector d = e.GetPosition(_canvas) - _start.Value;
            Rect r = _resize
                ? new Rect(_startRect.X, _startRect.Y, Math.Max(1, _startRect.Width + d.X), Math.Max(1, _startRect.Height + d.Y))
                : new Rect(_startRect.X + d.X, _startRect.Y + d.Y, _startRect.Width, _startRect.Height);
            Canvas.SetLeft(TargetElement, r.X);
            Canvas.SetTop(TargetElement, r.Y);
            TargetElement.Width = r.Width;
            TargetElement.Height = r.Height;
            RaisenDragChanging?.Invoke(r);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (!_start.HasValue) return;
            _start = null;
            ReleaseMouseCapture();
            RaisenDragCompleted?.Invoke(new Rect(Canvas.GetLeft(TargetElement), Canvas.GetTop(TargetElement), TargetElement.Width, TargetElement.Height));
        }
    }
}
