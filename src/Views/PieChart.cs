using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using FolderEngine.Helper;
using FolderVisualizer.Models;

namespace FolderVisualizer.Views
{
    /// <summary>
    /// Draws one slice per PieModel, sized by its share of the total. Each slice names itself in its
    /// tooltip; slices wide enough also carry their name as a label.
    /// </summary>
    public class PieChart : Canvas
    {
        /// <summary>
        /// Only replacing ItemsSource redraws. Changes inside the same collection do not.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable<PieModel>), typeof(PieChart), new PropertyMetadata(null, (d, e) => ((PieChart)d).Draw()));

        private static readonly Brush[] SliceBrushes =
        {
            Brushes.SteelBlue, Brushes.Orange, Brushes.SeaGreen, Brushes.IndianRed, Brushes.MediumPurple,
            Brushes.Goldenrod, Brushes.CadetBlue, Brushes.Peru, Brushes.OliveDrab, Brushes.PaleVioletRed
        };

        public PieChart()
        {
            // Before layout, ActualWidth and ActualHeight are 0 and Draw draws nothing, so a size
            // change triggers the first real drawing.
            SizeChanged += (sender, args) => Draw();
        }

        public IEnumerable<PieModel> ItemsSource
        {
            get { return (IEnumerable<PieModel>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        private void Draw()
        {
            Children.Clear();
            // Zero and negative sizes are dropped, so they take no slice and do not lower the
            // total.
            var slices = (ItemsSource ?? Enumerable.Empty<PieModel>()).Where(p => p.SizeValue > 0).ToList();
            var total = slices.Sum(p => p.SizeValue);
            // A 10-pixel margin is kept, so a canvas under 20 pixels a side gives radius 0 or less
            // and draws nothing.
            var radius = Math.Min(ActualWidth, ActualHeight) / 2 - 10;
            if (total <= 0 || radius <= 0)
                return;

            var center = new Point(ActualWidth / 2, ActualHeight / 2);
            var startAngle = 0.0;
            for (var i = 0; i < slices.Count; i++)
            {
                // This is the slice's share in degrees. For example, 25 of a total of 100 gives
                // 90.
                var sweep = slices[i].SizeValue / total * 360;
                var text = slices[i].Name + " (" + FileSizeHelper.GetSizeAsString((long)slices[i].SizeValue) + ")";
                Children.Add(new Path
                {
                    Data = CreateSlice(center, radius, startAngle, sweep),
                    Fill = SliceBrushes[i % SliceBrushes.Length],
                    Stroke = Brushes.White,
                    ToolTip = text
                });
                // Only slices of at least 12 degrees, about 3.3 % of the total, get a label.
                if (sweep >= 12)
                {
                    var label = new TextBlock { Text = slices[i].Name, Foreground = Brushes.White, IsHitTestVisible = false };
                    // The label sits at 65 % of the radius, on the slice's middle angle.
                    var labelPoint = PointOnCircle(center, radius * 0.65, startAngle + sweep / 2);
                    // Measuring without limits gives the text's natural size, which is used to
                    // centre it on the point.
                    label.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    SetLeft(label, labelPoint.X - label.DesiredSize.Width / 2);
                    SetTop(label, labelPoint.Y - label.DesiredSize.Height / 2);
                    Children.Add(label);
                }
                startAngle += sweep;
            }
        }

        private static Geometry CreateSlice(Point center, double radius, double startAngle, double sweep)
        {
            // A full sweep would make the arc's start and end points equal, and WPF draws no arc
            // then, so a whole ellipse is used instead.
            if (sweep >= 359.99)
                return new EllipseGeometry(center, radius, radius);
            var figure = new PathFigure { StartPoint = center, IsClosed = true };
            figure.Segments.Add(new LineSegment(PointOnCircle(center, radius, startAngle), true));
            // isLargeArc must be true above 180 degrees, or the arc would go the short way round.
            figure.Segments.Add(new ArcSegment(PointOnCircle(center, radius, startAngle + sweep), new Size(radius, radius), 0, sweep > 180, SweepDirection.Clockwise, true));
            return new PathGeometry(new[] { figure });
        }

        private static Point PointOnCircle(Point center, double radius, double angle)
        {
            // Subtracting 90 puts angle 0 at twelve o'clock. Since screen y grows downward, angles
            // run clockwise, and 90 points right.
            var radians = (angle - 90) * Math.PI / 180;
            return new Point(center.X + radius * Math.Cos(radians), center.Y + radius * Math.Sin(radians));
        }
    }
}
