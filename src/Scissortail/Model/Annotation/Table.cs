using Grasshopper.Kernel.Geometry;
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using System.Collections.Generic;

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
        }
    }
}
