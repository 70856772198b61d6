// Replacement of the maker's DiversityWorkbench library for IxreZa: the symbols with which the
// map shows geo objects, and their drawing (shared by FormGeography and FormMapLegend).
using System;
using System.Drawing;

namespace DiversityWorkbench.Spreadsheet
{
    public enum MapSymbol
    {
        Circle,
        Ring,
        Square,
        Triangle,
        Diamond,
        Cross
    }

    internal static class SymbolPainter
    {
        /// <summary>Draws the symbol of the given size (in pixels) centred on the point.</summary>
        internal static void Draw(Graphics g, MapSymbol symbol, PointF centre, float size, Color color, bool outline)
        {
            float r = size / 2f;
            RectangleF box = new RectangleF(centre.X - r, centre.Y - r, size, size);
            using (SolidBrush brush = new SolidBrush(color))
            using (Pen pen = new Pen(outline ? Color.Black : color, outline ? 2f : 1.5f))
            using (Pen line = new Pen(color, Math.Max(2f, size / 5f)))
            {
                switch (symbol)
                {
                    case MapSymbol.Ring:
                        g.DrawEllipse(line, box.X + 1, box.Y + 1, size - 2, size - 2);
                        if (outline) g.DrawEllipse(pen, box);
                        break;
                    case MapSymbol.Square:
                        g.FillRectangle(brush, box);
                        g.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
                        break;
                    case MapSymbol.Triangle:
                        PointF[] triangle = { new PointF(centre.X, centre.Y - r), new PointF(centre.X + r, centre.Y + r), new PointF(centre.X - r, centre.Y + r) };
                        g.FillPolygon(brush, triangle);
                        g.DrawPolygon(pen, triangle);
                        break;
                    case MapSymbol.Diamond:
                        PointF[] diamond = { new PointF(centre.X, centre.Y - r), new PointF(centre.X + r, centre.Y), new PointF(centre.X, centre.Y + r), new PointF(centre.X - r, centre.Y) };
                        g.FillPolygon(brush, diamond);
                        g.DrawPolygon(pen, diamond);
                        break;
                    case MapSymbol.Cross:
                        if (outline) g.DrawEllipse(pen, box);
                        g.DrawLine(line, box.Left, box.Top, box.Right, box.Bottom);
                        g.DrawLine(line, box.Left, box.Bottom, box.Right, box.Top);
                        break;
                    default:
                        g.FillEllipse(brush, box);
                        g.DrawEllipse(pen, box);
                        break;
                }
            }
        }
    }
}
