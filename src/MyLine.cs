/*
 * Builds a WPF Line by applying the shared shape attributes first and then the X1, Y1, X2 and Y2
 * endpoints, each parsed with the invariant culture.
 */
namespace XamlToPng {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Shapes;
    using System.Xml;
    

    public class MyLine : MyShape {
        public override FrameworkElement Load(XmlNode root, bool bSmallSize) {
            Line element = new Line();
            Parse(element, root, "Line");
            // An absent endpoint attribute keeps its default of 0, so X2="50" on its own draws
            // from (0,0) to (50,0), relative to the line's position on the canvas.
            foreach (XmlAttribute attribute in root.Attributes) {
                switch (attribute.Name) {

                    case "X1":
                    element.X1 = double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    break;

                    case "Y1":
                    element.Y1 = double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    break;

                    case "X2":
                    element.X2 = double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    break;

                    case "Y2":
                    element.Y2 = double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);                    
                    break;
                }
            }
            return element;
        }
    }
}
