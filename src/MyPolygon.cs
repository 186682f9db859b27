/*
 * Builds a WPF Polygon from its Points attribute and then applies the shared shape attributes. A
 * missing Points attribute leaves the polygon with no vertices.
 */
using System.Windows;
using System.Windows.Shapes;
using System.Xml;

namespace XamlToPng {
    public class MyPolygon : MyShape {
        public override FrameworkElement Load(XmlNode root, bool bSmallSize) {
            Polygon element = new Polygon();

            foreach (XmlAttribute attribute in root.Attributes) {
                switch (attribute.Name) {
                    case "Points":
                    element.Points = GetPointCollection(attribute.Value);
                    break;
                }
            }
            Parse(element, root, "Polygon");

            return element;
        }
    }
}
