/*
 * Base for the element builders. Load is overridden for each element type, and Parse applies the
 * layout attributes that every builder shares.
 */
namespace XamlToPng {
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml;

    public class MyFrameworkElement {
        /// <summary>
        /// The base builder yields no element, and MyCanvas adds nothing when Load returns null.
        /// </summary>
        public virtual FrameworkElement Load(XmlNode root, bool bSmallSize) {
            return null;
        }

        /// <summary>
        /// Reads only Width, Height, Canvas.Top and Canvas.Left, using the invariant culture, so a
        /// decimal point is always expected whatever the machine's locale. Every other attribute is
        /// left to the caller.
        /// </summary>
        public void Parse(FrameworkElement element, XmlNode root) {
            foreach (XmlAttribute attribute in root.Attributes) {
                switch (attribute.Name) {

                    case "Width":
                    element.Width = double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    break;

                    case "Height":
                    element.Height = double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    break;

                    case "Canvas.Top":
                    Canvas.SetTop(element, double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                    break;

                    case "Canvas.Left":
                    Canvas.SetLeft(element, double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                    break;
                }
            }
        }
    }
}
