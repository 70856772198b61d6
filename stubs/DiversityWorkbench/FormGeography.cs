// Replacement of the maker's DiversityWorkbench library for IxreZa: the map window. The maker's
// is a map renderer; this one draws the geo objects as coloured symbols at their WGS84
// coordinates (polygons also as outlines) on a plain panel, in an equirectangular view.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DiversityWorkbench.Spreadsheet;
using WpfSamplingPlotPage;

namespace DiversityWorkbench
{
    public class FormGeography : Form
    {
        public enum ViewMode
        {
            Standard
        }

        private sealed class MapPanel : Panel
        {
            public MapPanel()
            {
                DoubleBuffered = true;
                ResizeRedraw = true;
                BackColor = Color.White;
            }
        }

        private const float SymbolSize = 11f;
        private readonly List<GeoObject> _objects;
        private readonly List<PointF> _area;
        private readonly MapPanel _panel;
        private readonly ToolTip _toolTip = new ToolTip();
        private GeoObject _hovered;
        private bool _showFrame = true;
        private RectangleF _extent;

        /// <summary>
        /// geographyMap is the map's area as WKT (drawn as outline); if it is empty, the map shows
        /// the extent of the objects. title is shown as window title and above the map.
        /// </summary>
        public FormGeography(List<GeoObject> geoObjects, string geographyMap, string title, ViewMode viewMode)
        {
            _objects = geoObjects ?? new List<GeoObject>();
            _area = new GeoObject { Geography = geographyMap ?? "" }.Points();
            _panel = new MapPanel { Name = "panelMap" };
            _panel.Paint += (s, e) => Draw(e.Graphics);
            _panel.MouseMove += (s, e) => Hover(e.Location);
            int placed = _objects.Count(o => o.Centre() != null);
            string header = title + "    " + placed + " objects" + (placed < _objects.Count ? ", " + (_objects.Count - placed) + " without coordinates" : "");
            FlowLayoutPanel buttons = Ui.Layout(this, title, header, _panel, new Size(760, 640));
            MinimizeBox = true;
            StartPosition = FormStartPosition.CenterScreen;
            Ui.AddButton(buttons, "Close", DialogResult.Cancel, (s, e) => Close());
            _extent = Extent();
        }

        /// <summary>Whether a frame with degree marks is drawn round the map (default: yes).</summary>
        public void ShowFrame(bool show)
        {
            _showFrame = show;
            _panel.Invalidate();
        }

        private RectangleF Extent()
        {
            List<PointF> points = _area.Count > 0 ? _area : _objects.SelectMany(o => o.Points()).ToList();
            if (points.Count == 0)
                return new RectangleF(5.8f, 47.2f, 9.3f, 7.9f); // Germany
            float minX = points.Min(p => p.X), maxX = points.Max(p => p.X), minY = points.Min(p => p.Y), maxY = points.Max(p => p.Y);
            float padX = Math.Max((maxX - minX) * 0.05f, 0.05f), padY = Math.Max((maxY - minY) * 0.05f, 0.03f);
            return RectangleF.FromLTRB(minX - padX, minY - padY, maxX + padX, maxY + padY);
        }

        /// <summary>Pixel position of a (longitude, latitude) point; longitudes shrink with cos(latitude).</summary>
        private Func<PointF, PointF> Projection(out Rectangle plot)
        {
            int margin = _showFrame ? 40 : 10;
            plot = new Rectangle(margin, 10, Math.Max(_panel.ClientSize.Width - margin - 10, 10), Math.Max(_panel.ClientSize.Height - margin - 10, 10));
            double cos = Math.Cos((_extent.Top + _extent.Bottom) / 2 * Math.PI / 180);
            double scale = Math.Min(plot.Width / (_extent.Width * cos), plot.Height / _extent.Height);
            double offX = plot.Left + (plot.Width - _extent.Width * cos * scale) / 2;
            double offY = plot.Top + (plot.Height - _extent.Height * scale) / 2;
            RectangleF extent = _extent;
            return p => new PointF((float)(offX + (p.X - extent.Left) * cos * scale), (float)(offY + (extent.Bottom - p.Y) * scale));
        }

        private void Draw(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle plot;
            Func<PointF, PointF> xy = Projection(out plot);
            if (_showFrame)
                DrawFrame(g, plot, xy);
            if (_area.Count > 1)
                using (Pen pen = new Pen(Color.DarkGray, 1.5f))
                    g.DrawLines(pen, _area.Select(xy).ToArray());
            foreach (GeoObject o in _objects.Where(o => o.Points().Count > 2))
                using (Pen pen = new Pen(o.Color, 1f))
                    g.DrawPolygon(pen, o.Points().Select(xy).ToArray());
            foreach (GeoObject o in _objects.Where(o => o.Centre() != null).OrderBy(o => o.IsCurrent))
                SymbolPainter.Draw(g, o.Symbol, xy(o.Centre().Value), o.IsCurrent ? SymbolSize * 1.6f : SymbolSize, o.Color, o.IsCurrent);
        }

        private void DrawFrame(Graphics g, Rectangle plot, Func<PointF, PointF> xy)
        {
            PointF topLeft = xy(new PointF(_extent.Left, _extent.Bottom)), bottomRight = xy(new PointF(_extent.Right, _extent.Top));
            RectangleF frame = RectangleF.FromLTRB(topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y);
            using (Pen pen = new Pen(Color.Black))
            using (Pen grid = new Pen(Color.Gainsboro) { DashStyle = DashStyle.Dot })
            using (Font font = new Font(FontFamily.GenericSansSerif, 7.5f))
            {
                g.DrawRectangle(pen, frame.X, frame.Y, frame.Width, frame.Height);
                float step = Step(Math.Max(_extent.Width, _extent.Height));
                for (float lon = (float)Math.Ceiling(_extent.Left / step) * step; lon <= _extent.Right; lon += step)
                {
                    float x = xy(new PointF(lon, _extent.Top)).X;
                    g.DrawLine(grid, x, frame.Top, x, frame.Bottom);
                    g.DrawString(Degrees(lon) + "E", font, Brushes.Black, x - 14, frame.Bottom + 3);
                }
                for (float lat = (float)Math.Ceiling(_extent.Top / step) * step; lat <= _extent.Bottom; lat += step)
                {
                    float y = xy(new PointF(_extent.Left, lat)).Y;
                    g.DrawLine(grid, frame.Left, y, frame.Right, y);
                    g.DrawString(Degrees(lat) + "N", font, Brushes.Black, Math.Max(frame.Left - 38, 0), y - 6);
                }
            }
        }

        /// <summary>A degree step giving some 3 to 8 marks across the span.</summary>
        private static float Step(float span)
        {
            foreach (float step in new[] { 1f / 60, 5f / 60, 10f / 60, 0.25f, 0.5f, 1f, 2f, 5f, 10f, 20f, 45f })
                if (span / step <= 8)
                    return step;
            return 90f;
        }

        private static string Degrees(float value)
        {
            int minutes = (int)Math.Round(Math.Abs(value) * 60);
            return (value < 0 ? "-" : "") + (minutes / 60).ToString(CultureInfo.InvariantCulture) + "°" + (minutes % 60 == 0 ? "" : (minutes % 60).ToString("00") + "'");
        }

        /// <summary>Shows the text of the object under the mouse as a tool tip.</summary>
        private void Hover(Point mouse)
        {
            Rectangle plot;
            Func<PointF, PointF> xy = Projection(out plot);
            GeoObject nearest = _objects
                .Where(o => o.Centre() != null)
                .Select(o => new { o, p = xy(o.Centre().Value) })
                .Select(x => new { x.o, d = Math.Sqrt(Math.Pow(x.p.X - mouse.X, 2) + Math.Pow(x.p.Y - mouse.Y, 2)) })
                .Where(x => x.d <= SymbolSize)
                .OrderBy(x => x.d)
                .Select(x => x.o)
                .FirstOrDefault();
            if (nearest == _hovered)
                return;
            _hovered = nearest;
            if (nearest == null)
                _toolTip.Hide(_panel);
            else
                _toolTip.Show(nearest.Text, _panel, mouse.X + 12, mouse.Y + 12);
        }
    }
}
