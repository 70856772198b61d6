// Replacement of the maker's DiversityWorkbench library for IxreZa: the legend of a map: the
// symbols and the colours with the values they stand for (numeric colour keys are upper bounds,
// see Sheet).
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DiversityWorkbench.Spreadsheet
{
    public class FormMapLegend : Form
    {
        private const int LineHeight = 22;

        public FormMapLegend(string symbolTitle, Dictionary<string, MapSymbol> symbols, string colorTitle, Dictionary<string, Color> colors)
        {
            symbols = symbols ?? new Dictionary<string, MapSymbol>();
            colors = colors ?? new Dictionary<string, Color>();
            bool upperBounds = Sheet.AllNumbers(colors.Keys);
            List<KeyValuePair<string, Color>> colorLines = upperBounds
                ? colors.OrderBy(kv => double.Parse(kv.Key, System.Globalization.CultureInfo.InvariantCulture)).ToList()
                : colors.ToList();
            Panel panel = new Panel { Name = "panelLegend", AutoScroll = true, BackColor = Color.White };
            int height = (symbols.Count + colors.Count + 3) * LineHeight;
            panel.AutoScrollMinSize = new Size(200, height);
            panel.Paint += (s, e) =>
            {
                Graphics g = e.Graphics;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.TranslateTransform(panel.AutoScrollPosition.X, panel.AutoScrollPosition.Y);
                using (Font bold = new Font(Font, FontStyle.Bold))
                {
                    int y = 4;
                    g.DrawString(symbolTitle ?? "", bold, Brushes.Black, 6, y);
                    y += LineHeight;
                    foreach (KeyValuePair<string, MapSymbol> symbol in symbols)
                    {
                        SymbolPainter.Draw(g, symbol.Value, new PointF(20, y + 8), 12, Color.DimGray, false);
                        g.DrawString(symbol.Key, Font, Brushes.Black, 36, y + 1);
                        y += LineHeight;
                    }
                    y += LineHeight / 2;
                    g.DrawString(colorTitle ?? "", bold, Brushes.Black, 6, y);
                    y += LineHeight;
                    for (int i = 0; i < colorLines.Count; i++)
                    {
                        using (SolidBrush brush = new SolidBrush(colorLines[i].Value))
                            g.FillRectangle(brush, 14, y + 2, 14, 12);
                        g.DrawRectangle(Pens.Black, 14, y + 2, 14, 12);
                        g.DrawString(upperBounds ? "≤ " + colorLines[i].Key : colorLines[i].Key, Font, Brushes.Black, 36, y + 1);
                        y += LineHeight;
                    }
                }
            };
            FlowLayoutPanel buttons = Ui.Layout(this, "Legend", "", panel, new Size(240, System.Math.Min(height + 60, 600)));
            Ui.AddButton(buttons, "Close", DialogResult.Cancel, (s, e) => Close());
        }
    }
}
