/*
 * Turns a Canvas XML node into a tree of WPF elements, and separately draws its polylines onto a
 * GDI+ surface. Load walks the child nodes once. Visible nested canvases recurse into new MyCanvas
 * instances, known shape and text names go to their My* builders, and a Canvas.RenderTransform
 * child becomes this canvas's transform. Draw walks the same XML again but handles only nested
 * canvases and polylines, so MyPage can overlay lines that were left out of the WPF tree.
 */
namespace XamlToPng {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Xml;
    using System.IO;

    public class MyCanvas : Canvas {
        /// <summary>
        /// Children are added in document order, so later XML elements are drawn on top. A builder
        /// that returns null adds nothing, and unknown node names are ignored.
        /// </summary>
        public void Load(XmlNode root, bool bSmallSize) {
            foreach (XmlNode node2 in root) {
                FrameworkElement element = null;
                switch (node2.Name) {
                    case "Canvas":
                    // A Canvas and all its children are skipped only when Visibility is exactly
                    // "Hidden". With no attribute, or any other value such as "Collapsed", the
                    // canvas is still loaded.
                    if ((node2.Attributes["Visibility"] == null) || (node2.Attributes["Visibility"].Value != "Hidden")) {
                        MyCanvas canvas = new MyCanvas();
                        canvas.Load(node2, bSmallSize);
                        this.Children.Add(canvas);
                    }
                    break;
                    case "Rectangle":
                    element = new MyRectangle().Load(node2, bSmallSize);
                    break;
                    case "Ellipse":
                    element = new MyEllipse().Load(node2, bSmallSize);
                    break;
                    case "Line":
                    element = new MyLine().Load(node2, bSmallSize);
                    break;
                    case "Polygon":
                    element = new MyPolygon().Load(node2, bSmallSize);
                    break;
                    case "Polyline":
                    element = new MyPolyline().Load(node2, bSmallSize);
                    break;
                    case "TextBlock":
                    element = new MyTextBlock().Load(node2, bSmallSize);
                    break;
                    case "Path":
                    element = new MyPath().Load(node2, bSmallSize);
                    break;
                    case "Canvas.RenderTransform":
                    RenderTransform = SetTransform(node2);
                    break;
                    default:
                    break;
                }
                if (element != null) {
                    Children.Add(element);
                }
            }
        }


        /// <summary>
        /// Recurses on the same instance rather than building child canvases, and applies no
        /// RenderTransform, so polyline coordinates reach the Graphics exactly as written in the
        /// XML.
        /// </summary>
        public void Draw(System.Drawing.Graphics g, XmlNode root) {
            foreach (XmlNode node2 in root) {
                switch (node2.Name) {
                    case "Canvas":
                    if ((node2.Attributes["Visibility"] == null) || (node2.Attributes["Visibility"].Value != "Hidden")) {
                        Draw(g, node2);
                    }
                    break;
                    case "Polyline":
                    new MyPolyline().Draw(g, node2);
                    break;
                }

            }

        }




        /// <summary>
        /// Only a TransformGroup as the first child is understood, and any other first child gives
        /// a null transform. An empty property element throws because FirstChild is null.
        /// </summary>
        private Transform SetTransform(XmlNode root) {
            XmlNode firstChild = root.FirstChild;
            if (firstChild.Name != "TransformGroup") {
                return null;
            }

            TransformGroup group = new TransformGroup();
            // Transforms are added and applied in document order, so ScaleX=2 followed by X=10
            // maps (1,1) to (2,2) and then to (12,12). Unknown transform names are skipped, and a
            // missing attribute on a known one throws.
            foreach (XmlNode node2 in firstChild.ChildNodes) {
                switch (node2.Name) {
                    case "ScaleTransform":
                    double scaleX = double.Parse(node2.Attributes["ScaleX"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    double scaleY = double.Parse(node2.Attributes["ScaleY"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    group.Children.Add(new ScaleTransform(scaleX, scaleY));
                    break;

                    case "TranslateTransform":
                    double x = double.Parse(node2.Attributes["X"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    double y = double.Parse(node2.Attributes["Y"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    group.Children.Add(new TranslateTransform(x, y));
                    break;

                    case "RotateTransform":
                    double angle = double.Parse(node2.Attributes["Angle"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    double centerX = double.Parse(node2.Attributes["CenterX"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    double centerY = double.Parse(node2.Attributes["CenterY"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    group.Children.Add(new RotateTransform(angle, centerX, centerY));
                    break;
                }
            }

            return group;
        }
    }
}
