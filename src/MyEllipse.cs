/*
 * Builds a WPF Ellipse using only the size, position, fill and stroke handling that MyShape
 * shares.
 */
namespace XamlToPng {
    using System.Windows;
    using System.Windows.Shapes;
    using System.Xml;


    public class MyEllipse : MyShape {
        public override FrameworkElement Load(XmlNode root, bool bSmallSize) {
            Ellipse element = new Ellipse();
            Parse(element, root, "Ellipse");
            return element;
        }
    }
}
