using System.Drawing;
using System.Windows.Forms;

namespace DaldaVio
{
    /// <summary>
    /// Panel clipped to an ellipse filling its client area, so a square size gives a round
    /// indicator.
    /// </summary>
    class AlertControler : Panel
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.AddEllipse(0, 0, ClientSize.Width, ClientSize.Height);
            // The region is rebuilt on every paint so the clip follows any resize.
            Region = new System.Drawing.Region(gp);
            gp.Dispose();
            base.OnPaint(e);
        }
    }


}
