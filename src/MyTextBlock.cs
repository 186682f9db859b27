/*
 * Builds a WPF TextBlock from a node's text and the shared layout attributes, plus an optional
 * TextAlignment.
 */
namespace XamlToPng {
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml;

    public class MyTextBlock : MyFrameworkElement {
        public override FrameworkElement Load(XmlNode root, bool bSmallSize) {
            TextBlock element = new TextBlock();
            // InnerText joins the text of all descendant nodes.
            element.Text = root.InnerText;
            Parse(element, root);
            foreach (XmlAttribute attribute in root.Attributes) {
                switch (attribute.Name) {
                    case "TextAlignment":
                    // Matched without regard to case, so "center" gives Center. An unknown name
                    // throws.
                    element.TextAlignment = (TextAlignment)System.Enum.Parse(typeof(TextAlignment), attribute.Value, true);
                    break;
                }
            }
            return element;
        }
    }
}
