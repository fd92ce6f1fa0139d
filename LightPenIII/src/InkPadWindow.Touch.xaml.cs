using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;

namespace LightPenIII
{
    /// <summary>
    /// The down and move half of the five touch slots that Window1_StylusUp ends.
    /// </summary>
    public partial class InkPadWindow : Window
    {
        /// <summary>
        /// In Ink mode a new touch takes the first free slot (TouchNID == 0). Slot 1 leaves its ink
        /// to the InkCanvas; slots 2 to 5 start their buffer with the down point, so
        /// Window1_StylusUp never builds a stroke from an empty buffer. A sixth touch gets no slot.
        /// </summary>
        private void Window1_StylusDown(object sender, StylusDownEventArgs e)
        {
            if (inkCanv_draw.EditingMode != InkCanvasEditingMode.Ink)
            {
                return;
            }
            int id = e.StylusDevice.Id;
            if (Touch1ID == 0)
            {
                Touch1ID = id;
                isT1Use = true;
            }
            else if (Touch2ID == 0)
            {
                Touch2ID = id;
                isT2Use = true;
                ePBuffer2.Add(e.GetStylusPoints(inkCanv_draw, ePBuffer2.Description));
            }
            else if (Touch3ID == 0)
            {
                Touch3ID = id;
                isT3Use = true;
                ePBuffer3.Add(e.GetStylusPoints(inkCanv_draw, ePBuffer3.Description));
            }
            else if (Touch4ID == 0)
            {
                Touch4ID = id;
                isT4Use = true;
                ePBuffer4.Add(e.GetStylusPoints(inkCanv_draw, ePBuffer4.Description));
            }
            else if (Touch5ID == 0)
            {
                Touch5ID = id;
                isT5Use = true;
                ePBuffer5.Add(e.GetStylusPoints(inkCanv_draw, ePBuffer5.Description));
            }
            else
            {
                return;
            }
            idTouchCount++;
            lab_Debug.Content = idTouchCount.ToString()+",T1:"+ isT1Use.ToString() + ",T2:" + isT2Use.ToString() + ",T3:" + isT3Use.ToString() + ",T4:" + isT4Use.ToString() + ",T5:" + isT5Use.ToString();
        }

        /// <summary>
        /// A touch in slot 2 to 5 draws its new points as a preview stroke. Slot 1 is inked by the
        /// InkCanvas itself.
        /// </summary>
        private void Window1_StylusMove(object sender, StylusEventArgs e)
        {
            int id = e.StylusDevice.Id;
            if (id == Touch2ID && isT2Use)
            {
                AddPreviewStroke(e, eP2, ePBuffer2, srcBuffer2);
            }
            else if (id == Touch3ID && isT3Use)
            {
                AddPreviewStroke(e, eP3, ePBuffer3, srcBuffer3);
            }
            else if (id == Touch4ID && isT4Use)
            {
                AddPreviewStroke(e, eP4, ePBuffer4, srcBuffer4);
            }
            else if (id == Touch5ID && isT5Use)
            {
                AddPreviewStroke(e, eP5, ePBuffer5, srcBuffer5);
            }
        }

        /// <summary>
        /// eP gets the new points, joined to the last point before them, and ePBuffer gets them
        /// appended. The preview stroke of eP goes on the canvas and into srcBuffer, where
        /// Window1_StylusUp swaps all of them for the final stroke.
        /// </summary>
        private void AddPreviewStroke(StylusEventArgs e, StylusPointCollection eP, StylusPointCollection ePBuffer, StrokeCollection srcBuffer)
        {
            StylusPointCollection points = e.GetStylusPoints(inkCanv_draw, ePBuffer.Description);
            eP.Clear();
            eP.Add(ePBuffer[ePBuffer.Count - 1]);
            eP.Add(points);
            ePBuffer.Add(points);
            Stroke preview = new Stroke(eP.Clone(), inkCanv_draw.DefaultDrawingAttributes);
            srcBuffer.Add(preview);
            inkCanv_draw.Strokes.Add(preview);
        }
    }
}
