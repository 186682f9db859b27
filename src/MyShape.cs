/*
 * Shared parsing for the shape builders. Parse fills in brushes, stroke settings and layout. The
 * protected helpers turn XAML text such as "x,y" points, space-separated number lists and gradient
 * brush elements into WPF values. Subclasses pass their element name to Parse so that nested
 * property elements such as Rectangle.Fill are found.
 */
namespace XamlToPng {
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Xml;

    public class MyShape : MyFrameworkElement {
        /// <summary>
        /// Each builder has one converter, used for Fill and Stroke strings such as "Red" or
        /// "#FF0000". An unrecognised string makes ConvertFrom throw.
        /// </summary>
        protected BrushConverter brushConverter;

        public MyShape() {
            brushConverter = new BrushConverter();
        }

        /// <summary>
        /// Works in three passes: layout attributes, then brush and stroke attributes, then nested
        /// property elements. As a result, a Rectangle.Fill child replaces a Fill attribute on the
        /// same element.
        /// </summary>
        public void Parse(Shape element, XmlNode root, string typename) {
            Parse(element, root);

            foreach (XmlAttribute attribute in root.Attributes) {
                switch (attribute.Name) {

                    case "Fill":
                    element.Fill = (Brush)brushConverter.ConvertFrom(attribute.Value);
                    break;

                    case "Stroke":
                    element.Stroke = (Brush)brushConverter.ConvertFrom(attribute.Value);
                    break;

                    case "StrokeThickness":
                    element.StrokeThickness = double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    break;

                    case "StrokeDashArray":
                    element.StrokeDashArray = GetCollection(attribute.Value);
                    break;
                }
            }

            foreach (XmlNode node in root) {
                // For typename "Ellipse", the children Ellipse.Fill and Ellipse.Stroke are
                // matched, and a later match replaces an earlier one.
                if (node.Name == typename + ".Fill") {
                    element.Fill = GetBrush(node);
                } else if (node.Name == typename + ".Stroke") {
                    element.Stroke = GetBrush(node);
                }
            }
        }

        /// <summary>
        /// Only the first child is examined, and only linear and radial gradients are built. Any
        /// other brush element returns null, which leaves the shape with no fill or stroke. Points
        /// and radii are set only when their attribute is present, and otherwise the WPF defaults
        /// stay.
        /// </summary>
        protected Brush GetBrush(XmlNode root) {
            XmlNode firstChild = root.FirstChild;
            if (firstChild.Name == "LinearGradientBrush") {
                LinearGradientBrush brush = new LinearGradientBrush();
                if (firstChild.Attributes["StartPoint"] != null) {
                    brush.StartPoint = GetPoint(firstChild.Attributes["StartPoint"].Value);
                }
                if (firstChild.Attributes["EndPoint"] != null) {
                    brush.EndPoint = GetPoint(firstChild.Attributes["EndPoint"].Value);
                }

                foreach (XmlNode node in firstChild.ChildNodes) {
                    if (node.Name == "LinearGradientBrush.GradientStops") {
                        LoadGradientStops(brush, node);
                    }
                }
                return brush;
            } else if (firstChild.Name == "RadialGradientBrush") {
                RadialGradientBrush brush = new RadialGradientBrush();
                if (firstChild.Attributes["GradientOrigin"] != null) {
                    brush.GradientOrigin = GetPoint(firstChild.Attributes["GradientOrigin"].Value);
                }

                if (firstChild.Attributes["Center"] != null) {
                    brush.Center = GetPoint(firstChild.Attributes["Center"].Value);
                }

                if (firstChild.Attributes["RadiusX"] != null) {
                    brush.RadiusX = double.Parse(firstChild.Attributes["RadiusX"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                }

                if (firstChild.Attributes["RadiusY"] != null) {
                    brush.RadiusY = double.Parse(firstChild.Attributes["RadiusY"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                }

                foreach (XmlNode node in firstChild.ChildNodes) {
                    if (node.Name == "RadialGradientBrush.GradientStops") {
                        LoadGradientStops(brush, node);
                    }
                }
                return brush;
            }
            return null;
        }

        private void LoadGradientStops(GradientBrush brush, XmlNode node) {
            foreach (XmlNode node2 in node.ChildNodes) {
                if (node2.Name == "GradientStop") {
                    ColorConverter converter = new ColorConverter();
                    // Color and Offset are both required, and a missing one throws. Stops are
                    // added in document order without sorting.
                    Color color = (Color)converter.ConvertFrom(node2.Attributes["Color"].Value);
                    double offset = double.Parse(node2.Attributes["Offset"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    brush.GradientStops.Add(new GradientStop(color, offset));
                }
            }
        }

        protected Point GetPoint(string value) {
            // Expects "x,y", so "10,20.5" gives (10, 20.5). Extra comma parts are ignored, and a
            // value with no comma throws.
            string[] strArray = value.Split(new char[] { ',' });
            double x = double.Parse(strArray[0], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            double y = double.Parse(strArray[1], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            return new Point(x, y);
        }

        protected Size GetSize(string value) {
            string[] strArray = value.Split(new char[] { ',' });
            double width = double.Parse(strArray[0], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            double height = double.Parse(strArray[1], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            return new Size(width, height);
        }

        protected PointCollection GetPointCollection(string value) {
            string[] strArray = value.Split(new char[] { ' ' });
            PointCollection points = new PointCollection();
            for (int i = 0; i < strArray.Length; i++) {
                // Only tokens that contain a comma become points, so "0,0 10,5 x" yields two
                // points and a space-separated form such as "0 0 10 5" yields none.
                if (strArray[i].Contains(",")) {
                    points.Add(GetPoint(strArray[i]));
                }
            }
            return points;
        }

        protected DoubleCollection GetCollection(string value) {
            string[] strArray = value.Split(new char[] { ' ' });
            DoubleCollection doubles = new DoubleCollection();
            // Every token is parsed, so a doubled or trailing space produces an empty token that
            // throws.
            for (int i = 0; i < strArray.Length; i++) {
                doubles.Add(double.Parse(strArray[i], System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
            }
            return doubles;
        }
    }
}
