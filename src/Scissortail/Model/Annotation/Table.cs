using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Scissortail.Model.Annotation
{
    /// <summary>
    /// Screen-space table with a title, header row and rows of data.
    /// </summary>
    public class Table : Viewport.ViewportAnnotation
    {
        public Point2d Location { get; set; }

        public string Title { get; set; }
        public double TitleSize { get; set; } = 10;
        public List<string> Headers { get; set; }
        public double HeaderSize { get; set; } = 25;
        public List<List<string>> Data { get; set; }
        public double DataSize { get; set; } = 15;
        public double Spacing { get; set; } = 50;
        public double Padding { get; set; } = 10;
        public Table(Point2d location, string title, List<string> headers, List<List<string>> data)
        {
            this.Location = location;
            this.Title = title;
            this.Headers = headers;
            this.Data = data;
        }

        public override void Draw(DisplayPipeline display)
        {
            // Column count follows the header list, so Headers must not be null.
            var columns = Headers.Count;
            var rows = new List<(List<string> Cells, double Size)> { (Headers, HeaderSize) };
            if (Data != null)
                rows.AddRange(Data.Select(r => (r, DataSize)));

            // Each column is as wide as its widest cell, with Spacing before the next column.
            var columnX = new double[columns];
            double x = Location.X;
            for (int c = 0; c < columns; c++)
            {
                columnX[c] = x;
                x += rows.Max(r => c < r.Cells.Count ? TextWidth(display, r.Cells[c], r.Size) : 0) + Spacing;
            }

            // Rows run down the screen from Location: the title, the headers, then the data, with
            // Padding between them. Text rises from its point, so y moves down by a row's own size
            // before the row is drawn.
            double y = Location.Y;
            if (!string.IsNullOrEmpty(Title))
            {
                y += TitleSize;
                display.Draw2dText(Title, Color.Black, new Point2d(Location.X, y), false, (int)TitleSize, FontName);
                y += Padding;
            }
            foreach (var row in rows)
            {
                y += row.Size;
                for (int c = 0; c < columns && c < row.Cells.Count; c++)
                    display.Draw2dText(row.Cells[c], Color.Black, new Point2d(columnX[c], y), false, (int)row.Size, FontName);
                y += Padding;
            }
        }

        private const string FontName = "Roboto";

        private static double TextWidth(DisplayPipeline display, string text, double size)
        {
            return display.Measure2dText(text, new Point2d(0, 0), false, 0, (int)size, FontName).Width;
        }
    }
}
