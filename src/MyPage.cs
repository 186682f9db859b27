/*
 * Loads an XAML page description into a WPF Page whose content is a MyCanvas, and renders that
 * canvas to a PNG file. Load must run before Save, because it sets the page size, the small-size
 * flag, and the canvas and XML node that Save reuses. At small sizes, styled polylines are kept
 * out of the WPF tree and drawn afterwards with GDI+ onto the rendered bitmap.
 */
namespace XamlToPng {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.IO;
    using System.Xml;

    public class MyPage : Page {
        /// <summary>
        /// True when the page width is 300 or less, so Width="300" is small and Width="301" is not.
        /// </summary>
        private bool bSmallSize;
        private MyCanvas maincanvas;
        private XmlNode canvasnode;

        public void Load(XmlDocument doc) {
            this.Width = int.Parse(doc.DocumentElement.Attributes["Width"].Value);
            this.Height = int.Parse(doc.DocumentElement.Attributes["Height"].Value);

            bSmallSize = this.Width <= 300;
            

            // A main canvas found under Page.Resources ends the scan. Top-level Canvas nodes do
            // not end it, so the last one seen becomes the page content.
            foreach (XmlNode node in doc.DocumentElement) {
                if (node.Name == "Page.Resources") {
                    XmlNode main = LocateMain(node);
                    if (main == null) continue;
                    MyCanvas canvas = new MyCanvas();
                    maincanvas = canvas;
                    canvasnode = main;
                    canvas.Load(main, bSmallSize);
                    this.Content = canvas;
                    break;
                } else if (node.Name == "Canvas") {
                    MyCanvas element = new MyCanvas();
                    maincanvas = element;
                    canvasnode = node;
                    element.Load(node, bSmallSize);
                    this.Content = element;
                }
            }
        }

        public void Save(string outfilename) {
            Canvas canvas = this.Content as Canvas;
            // Measure and Arrange give the canvas its ActualWidth and ActualHeight without showing
            // a window, and the bitmap size is read from them.
            canvas.Measure(new Size(this.Width, this.Height));
            canvas.Arrange(new Rect(new Size(this.Width, this.Height)));

            // At 96 DPI one WPF unit maps to one pixel.
            RenderTargetBitmap bmp = new RenderTargetBitmap((int)canvas.ActualWidth, (int)canvas.ActualHeight, 96d, 96d, PixelFormats.Pbgra32);
            bmp.Render(canvas);

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bmp));
            // Decodes the encoded PNG again with System.Drawing, so that MyCanvas.Draw can draw
            // the polylines that MyPolyline.Load left out at small sizes over it, using 1-pixel
            // pens.
            if (bSmallSize) {
                Stream tmp = new MemoryStream();
                encoder.Save(tmp);
                tmp.Position = 0;
                System.Drawing.Image image = System.Drawing.Image.FromStream(tmp);
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image);
                if (maincanvas != null) {
                    maincanvas.Draw(g, canvasnode);
                }

                image.Save(outfilename);
                g.Dispose();
                image.Dispose();
                tmp.Dispose();
            } else {
                using (Stream fs = File.Create(outfilename)) {
                    encoder.Save(fs);
                }
            }
        }

        private XmlNode LocateMain(XmlNode root) {
            foreach (XmlNode style in root.ChildNodes) {
                // Expects a Style whose first attribute has the value AllFlowsheets. The node four
                // first-child levels below it is taken as the container that holds the canvas
                // named MAIN.
                if (style.Name == "Style" && style.Attributes[0].Value == "AllFlowsheets") {
                    XmlNode container = style.FirstChild.FirstChild.FirstChild.FirstChild;
                    foreach (XmlNode canvas in container.ChildNodes) {
                        if ((canvas.Attributes["Name"] != null) && (canvas.Attributes["Name"].Value == "MAIN")) {
                            return canvas;
                        }
                    }
                }
            }
            return null;
        }
    }
}
