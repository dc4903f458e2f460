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
            // The region is rebuilt on every paint so the clip follows any resize; the path and the
            // region it replaces are disposed.
            System.Drawing.Region oldRegion = Region;
            Region = new System.Drawing.Region(gp);
            gp.Dispose();
            if (oldRegion != null)
                oldRegion.Dispose();
            base.OnPaint(e);
        }
    }


}
