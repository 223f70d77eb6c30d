/*
 * Checks that a layer holding one of each shape type survives a round trip through the esgLayers
 * XML. The test builds the layer and sets extra properties on several shapes, such as a brush, a
 * material name, heights, text and end points. It then serializes the layer and loads the string
 * into a new esgLayers. It compares the count of layers, the order of the shape type names, the
 * XML written again from the loaded copy, and the Scaled flag of the marker.
 */
using System.Collections.Generic;
using System.Drawing;
using MiraRa;
using Xunit;

namespace Tests.MiraRa.Geometry
{
    public class RedlinesXmlTests
    {
        [Fact]
        public void EveryShapeTypeLoadsBackAsSaved()
        {
            esgLayer layer = new esgLayer("Shapes");
            layer.Add(new esgLine(0, 0, 10, 5));
            layer.Add(new esgText(Color.Blue, 1, 2, "label", TextAlignmentEnum.MiddleCenter, 30, 2));
            layer.Add(new esgRectangle(0, 10, 20, 0));
            esgRectangle2 rectangle2 = new esgRectangle2(0, 0, 10, 0);
            rectangle2.Height = 4;
            layer.Add(rectangle2);
            layer.Add(new esgEllipse(new esgPoint(5, 5), 3));
            esgIndication indication = new esgIndication();
            indication.End = new esgPoint(4, -2);
            layer.Add(indication);
            esgTextBox textBox = new esgTextBox(0, 0, 10, 5);
            textBox.Text = "box";
            layer.Add(textBox);
            layer.Add(new esgPolyline(new esgPoint(0, 0), new esgPoint(10, 0), new esgPoint(10, 10)));
            esgPolygon polygon = new esgPolygon(new esgPoint(0, 0), new esgPoint(5, 0), new esgPoint(5, 5), new esgPoint(0, 0));
            // The brush and the material name are also covered by the XML comparison below.
            polygon.FillStyle = new SolidBrush(Color.Gray);
            polygon.MaterialName = "Water";
            layer.Add(polygon);
            esgCompositPolyline composite = new esgCompositPolyline(0, 0);
            composite.AddPoint(10, 0);
            composite.AddPoint(15, 5, PointTypes.Arc);
            composite.AddPoint(10, 10);
            layer.Add(composite);
            esgCompositPolygon compositePolygon = new esgCompositPolygon(30, 10);
            compositePolygon.AddPoint(40, 10);
            compositePolygon.AddPoint(45, 5, PointTypes.Arc);
            compositePolygon.AddPoint(40, 0);
            // The polygon is closed before it is added, so its closed state is part of the saved
            // XML.
            compositePolygon.ClosePolygon();
            layer.Add(compositePolygon);
            esgDimension dimension = new esgDimension(new esgPoint(0, 0), new esgPoint(10, 0));
            dimension.Height = -3;
            dimension.Text = "L=";
            layer.Add(dimension);
            esgSymbol symbol = new esgSymbol();
            symbol.End = new esgPoint(3, 4);
            layer.Add(symbol);
            esgArc3ptDimension arcDimension = new esgArc3ptDimension();
            arcDimension.End = new esgPoint(10, 0);
            arcDimension.Height = 2;
            layer.Add(arcDimension);
            layer.Add(new esgArc3pt(new esgPoint(0, 0), new esgPoint(10, 0), 3.0));
            layer.Add(new esgBitmap(0, 0, 5, 5));
            layer.Add(new esgBitmap2(0, 0, 5, 0));
            layer.Add(new esgAngle(new esgPoint(10, 0), new esgPoint(0, 0), new esgPoint(0, 10)));
            layer.Add(new esgPolyDimension(Color.Red, 1, new esgPoint(0, 0), new esgPoint(5, 5), new esgPoint(10, 0)));
            layer.Add(new esgCallOut(new esgPoint(0, 0), new esgPoint(5, 5), "note"));
            layer.Add(new esgCircle(new esgPoint(3, 3), 2));
            layer.Add(new esgMarker(new esgPoint(10, 10), 1f, true));
            layer.Add(new esgCenterRectangle(new esgPoint(1, 1), new SizeF(4, 2), 30));
            layer.Add(new esgGroup(new esgGraphic[] { new esgLine(0, 0, 1, 1), new esgCircle(new esgPoint(2, 2), 1) }));

            esgLayers saved = new esgLayers(layer);
            esgLayers loaded = new esgLayers();
            // Setting XML rebuilds the layers from the string.
            loaded.XML = saved.XML;

            Assert.Single(loaded);
            Assert.Equal(Types(layer), Types(loaded[0]));
            // Writing the loaded layers out again must reproduce the saved text exactly, so any
            // property dropped on load would show up here.
            Assert.Equal(saved.XML, loaded.XML);
            // The marker is found by its place in the type list; it was built with the third
            // argument true and must still read back as Scaled.
            Assert.True(((esgMarker)loaded[0][Types(layer).IndexOf("esgMarker")]).Scaled);
        }

        /// <summary>
        /// Lists the type names in layer order, so a shape that is lost, swapped or loaded as
        /// another type fails the comparison.
        /// </summary>
        private static List<string> Types(esgLayer Layer)
        {
            List<string> names = new List<string>();
            foreach (esgGraphic graphic in Layer)
                names.Add(graphic.GetType().Name);
            return names;
        }
    }
}
