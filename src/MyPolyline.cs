/*
 * Builds polylines for the WPF tree and also draws them directly with GDI+. When bSmallSize is
 * set, any polyline with a Style attribute is dropped from the WPF tree, and Draw draws exactly
 * the styled polylines that have points. As a result each line appears by only one route.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;

namespace XamlToPng {
    public class MyPolyline : MyShape {
        public override FrameworkElement Load(XmlNode root, bool bSmallSize) {
            Polyline element = new Polyline();
            foreach (XmlAttribute attribute in root.Attributes) {
                switch (attribute.Name) {
                    case "Points":
                    element.Points = GetPointCollection(attribute.Value);
                    break;

                    case "Style":
                    if (bSmallSize) {
                        return null;
                    }
                    // Only these three resource names get a stroke here, and any other Style value
                    // leaves the stroke to the attributes that Parse reads next. Because the
                    // method has already returned when bSmallSize is set, the widths used are 2.0
                    // and 1.2.
                    if ((attribute.Value == "{StaticResource StreamNoAnim}") || (attribute.Value == "{StaticResource Stream}")) {
                        element.Stroke = Brushes.Black;
                        element.StrokeThickness = bSmallSize ? 1.0 : 2.0;
                        // Dash and gap lengths are multiples of the stroke thickness, so "7 1" at
                        // thickness 2 gives dashes of 14 units and gaps of 2 units.
                        element.StrokeDashArray = GetCollection("7 1");
                    } else if (attribute.Value == "{StaticResource ControlSignal}") {
                        element.Stroke = Brushes.Black;
                        element.StrokeThickness = bSmallSize ? 1.0 : 1.2;
                        element.StrokeDashArray = GetCollection("5 2 2 2");
                    }
                    break;
                }
            }
            // Runs after the style defaults, so explicit Stroke, StrokeThickness or
            // StrokeDashArray attributes override them.
            Parse(element, root, "Polyline");

            return element;
        }

        public void Draw(System.Drawing.Graphics g, XmlNode root) {
            PointCollection points = null;
            string color = "Black";
            bool bShow = false;
            foreach (XmlAttribute attribute in root.Attributes) {
                switch (attribute.Name) {

                    case "Style":
                    bShow = true;
                    break;

                    case "Points":
                    points = GetPointCollection(attribute.Value);
                    break;

                    case "Stroke":
                    color = attribute.Value;
                    break;
                }
            }
            if (bShow && (points != null)) {
                // ColorTranslator.FromHtml understands named colours and hex strings such as
                // "#FF0000".
                System.Drawing.Color c = System.Drawing.ColorTranslator.FromHtml(color);
                System.Drawing.Pen p = new System.Drawing.Pen(c, 1);
                int previousX = 0, previousY = 0;
                for (int i = 0; i < points.Count; i++) {
                    // Coordinates are cut to whole pixels and each point is joined to the one
                    // before it. For example, "0,0 10.7,5 20,0" draws (0,0)-(10,5) and
                    // (10,5)-(20,0), while a single point draws nothing.
                    int x = (int)points[i].X;
                    int y = (int)points[i].Y;
                    if (i > 0) {
                        g.DrawLine(p, previousX, previousY, x, y);
                    }
                    previousX = x;
                    previousY = y;
                }
                p.Dispose();
            }
        }
    }
}
