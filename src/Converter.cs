/*
 * Parses the root element's Width and Height as integers, which throws if either is missing or
 * malformed, then has a MyPage load the document and save it as a PNG.
 */
namespace XamlToPng {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml;

    public class Converter {
        public void Convert(XmlDocument doc, string outfilename) {
            int width = int.Parse(doc.DocumentElement.Attributes["Width"].Value);
            int height = int.Parse(doc.DocumentElement.Attributes["Height"].Value);
            MyPage page = new MyPage();
            page.Load(doc);
            page.Save(outfilename);
        }
    }
}
