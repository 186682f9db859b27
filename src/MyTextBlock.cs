namespace XamlToPng {
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml;

    public class MyTextBlock : MyFrameworkElement {
        public override FrameworkElement Load(XmlNode root, bool bSmallSize) {
            TextBlock element = new TextBlock();
            // InnerText joins all descendant text into one string.
            element.Text = root.InnerText;
            Parse(element, root);
            foreach (XmlAttribute attribute in root.Attributes) {
                switch (attribute.Name) {
                    case "TextAlignment":
                    // Any TextAlignment value, including "Left", is turned into centred text.
                    element.TextAlignment = TextAlignment.Center;
                    break;
                }
            }
            return element;
        }
    }
}
