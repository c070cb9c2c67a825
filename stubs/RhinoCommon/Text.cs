// Stand-in for Rhino's RhinoCommon (Rhino can't be had here): text entities, dimension styles and
// fonts, with text measured and drawn through System.Drawing.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;

namespace Rhino.DocObjects
{
    public enum TextHorizontalAlignment
    {
        Center,
    }

    public enum TextVerticalAlignment
    {
        Middle,
    }

    public class Font
    {
        public Font(string familyName)
        {
            FaceName = familyName;
        }

        public string FaceName { get; }
    }

    /// <summary>The ratio of model length to printed length.</summary>
    public class ScaleValue
    {
        private ScaleValue(double ratio)
        {
            Ratio = ratio;
        }

        internal double Ratio { get; }

        public static ScaleValue OneToOne()
        {
            return new ScaleValue(1.0);
        }
    }

    public class DimensionStyle
    {
        public double TextHeight { get; set; }
        public ScaleValue DimensionScaleValue { get; set; }
        public Font Font { get; set; }
    }
}

namespace Rhino.Geometry
{
    /// <summary>A single line of text lying in a plane, its lower-left corner at the plane origin.</summary>
    public class TextEntity : GeometryBase
    {
        private TextEntity()
        {
        }

        internal string Text { get; private set; }
        internal Plane Plane { get; private set; }
        internal double Height { get; private set; }
        internal string FaceName { get; private set; }

        /// <summary>Unwrapped and unrotated text in the plane (wrapped, rectWidth and rotationRadians are not used).</summary>
        public static TextEntity Create(string text, Plane plane, DocObjects.DimensionStyle style, bool wrapped, double rectWidth, double rotationRadians)
        {
            return new TextEntity
            {
                Text = text,
                Plane = plane,
                Height = style.TextHeight * style.DimensionScaleValue.Ratio,
                FaceName = style.Font.FaceName,
            };
        }

        /// <summary>The corners of the text's extent: its measured width by its height.</summary>
        internal override IEnumerable<Point3d> BoundingPoints
        {
            get
            {
                double width = Display.TextMeasure.Width(Text, FaceName, Height);
                return new[]
                {
                    Plane.PointAt(0, 0),
                    Plane.PointAt(width, 0),
                    Plane.PointAt(width, Height),
                    Plane.PointAt(0, Height),
                };
            }
        }
    }
}

namespace Rhino.Display
{
    /// <summary>Text measured and drawn with System.Drawing at a given pixel (or model) height.</summary>
    internal static class TextMeasure
    {
        // Text is measured at this em height and scaled, so small heights measure accurately.
        private const float ReferenceHeight = 100f;

        private static readonly Dictionary<string, FontFamily> s_families = new Dictionary<string, FontFamily>(StringComparer.OrdinalIgnoreCase);
        private static readonly Graphics s_graphics = Graphics.FromImage(new Bitmap(1, 1));

        private static StringFormat Format
        {
            get
            {
                var format = (StringFormat)StringFormat.GenericTypographic.Clone();
                format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
                return format;
            }
        }

        /// <summary>The named font family, or the default sans-serif family when it is not installed.</summary>
        private static FontFamily Family(string faceName)
        {
            if (!s_families.TryGetValue(faceName, out var family))
            {
                family = FontFamily.GenericSansSerif;
                using (var installed = new InstalledFontCollection())
                {
                    foreach (var candidate in installed.Families)
                    {
                        if (string.Equals(candidate.Name, faceName, StringComparison.OrdinalIgnoreCase))
                        {
                            family = candidate;
                            break;
                        }
                    }
                }
                s_families[faceName] = family;
            }
            return family;
        }

        /// <summary>The width of the text when drawn at this height.</summary>
        internal static double Width(string text, string faceName, double height)
        {
            using (var font = new System.Drawing.Font(Family(faceName), ReferenceHeight, GraphicsUnit.Pixel))
            using (var format = Format)
            {
                SizeF size = s_graphics.MeasureString(text, font, PointF.Empty, format);
                return size.Width * height / ReferenceHeight;
            }
        }

        /// <summary>Draws the text at this pixel height centred in the box.</summary>
        internal static void Draw(Graphics graphics, string text, string faceName, float height, Color color, RectangleF box)
        {
            using (var font = new System.Drawing.Font(Family(faceName), height, GraphicsUnit.Pixel))
            using (var format = Format)
            using (var brush = new SolidBrush(color))
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                // A layout box roomier than the line, centred on the same point, so that no part of
                // the line falls outside it.
                float cx = box.X + box.Width / 2;
                float cy = box.Y + box.Height / 2;
                float w = box.Width + 4 * height;
                float h = 4 * height;
                graphics.DrawString(text, font, brush, new RectangleF(cx - w / 2, cy - h / 2, w, h), format);
            }
        }
    }
}
