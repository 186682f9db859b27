/*
 * Builds a WPF Path whose Data string is read by a small parser that understands only move (M) and
 * elliptical arc (A) commands.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;

namespace XamlToPng {
    public class MyPath : MyShape {
        public override FrameworkElement Load(XmlNode root, bool bSmallSize) {
            Path element = new Path();
            Parse(element, root, "Path");
            foreach (XmlAttribute attribute in root.Attributes) {
                switch (attribute.Name) {

                    case "Data":
                    element.Data = GetGeometry(attribute.Value);
                    break;
                }
            }
            return element;
        }

        private Geometry GetGeometry(String value) {
            // Tokens are split on single spaces and read from left to right. Unknown tokens,
            // including the empty ones that doubled spaces produce, are skipped one at a time. For
            // example, "M 10,10 A 5,5 0 0 1 20,10" starts a figure at (10,10) and adds a clockwise
            // arc of radius 5 to (20,10).
            string[] strArray = value.Split(new char[] { ' ' });
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open()) {
                for (int i = 0; i < strArray.Length;) {
                    switch (strArray[i++]) {

                        case "M":
                        // Each figure is started as filled and closed, so the shape is shaded and
                        // closed even without a closing command.
                        context.BeginFigure(GetPoint(strArray[i++]), true, true);
                        break;


                        case "A":
                        Size size = GetSize(strArray[i++]);
                        double rotationAngle = double.Parse(strArray[i++], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                        // The large-arc flag comes first, then the sweep flag (1 is clockwise).
                        int largeArcFlag = int.Parse(strArray[i++]);
                        int sweepFlag = int.Parse(strArray[i++]);
                        Point point = GetPoint(strArray[i++]);
                        context.ArcTo(point, size, rotationAngle, largeArcFlag == 1, sweepFlag == 1 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise, true, false);
                        break;
                    }
                }
            }

            return geometry;
        }
    }
}
