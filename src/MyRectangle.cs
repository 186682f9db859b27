/*
 * Builds a WPF Rectangle from the shared shape attributes, with one named style that gives it a
 * white fill and a black outline.
 */
namespace XamlToPng {
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Xml;


    public class MyRectangle : MyShape {
        public override FrameworkElement Load(XmlNode root, bool bSmallSize) {
            Rectangle element = new Rectangle();
            Parse(element, root, "Rectangle");
            foreach (XmlAttribute attribute in root.Attributes) {
                switch (attribute.Name) {
                    case "Style":
                    // Applied after Parse, so this style overrides any Fill or Stroke attribute on
                    // the same element.
                    if (attribute.Value == "{StaticResource LabelBox}") {
                        element.Fill = Brushes.White;
                        element.Stroke = Brushes.Black;
                    }
                    break;
                }
            }
            return element;
        }
    }
}
