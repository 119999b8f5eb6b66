using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace MelvoVik
{
    /// <summary>
    /// A panel drawn over what lies behind it: FillColor and BackImage at Opacity percent, the BackImage's
    /// TranspKey color left out.
    /// </summary>
    public class TransparentPanel : Panel
    {
        private Image backImage;
        private Color fillColor = Color.Transparent, transpKey = Color.White;
        private int opacity = 100;

        public TransparentPanel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            BackColor = Color.Transparent;
        }

        public Image BackImage { get { return backImage; } set { backImage = value; Invalidate(); } }
        public Color FillColor { get { return fillColor; } set { fillColor = value; Invalidate(); } }
        public Color TranspKey { get { return transpKey; } set { transpKey = value; Invalidate(); } }

        /// <summary>0 (not seen) to 100 (opaque).</summary>
        public int Opacity
        {
            get { return opacity; }
            set { opacity = Math.Max(0, Math.Min(100, value)); Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (fillColor.A > 0)
                using (var brush = new SolidBrush(Color.FromArgb(fillColor.A * opacity / 100, fillColor)))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            if (backImage != null)
            {
                using (var attributes = new ImageAttributes())
                {
                    attributes.SetColorKey(transpKey, transpKey);
                    attributes.SetColorMatrix(new ColorMatrix { Matrix33 = opacity / 100F });
                    e.Graphics.DrawImage(backImage, ClientRectangle, 0, 0, backImage.Width, backImage.Height, GraphicsUnit.Pixel, attributes);
                }
            }
        }
    }

    /// <summary>A TreeView drawn double-buffered, so it does not flicker while it is filled.</summary>
    public class BufferedTreeView : TreeView
    {
        public BufferedTreeView()
        {
            DoubleBuffered = true;
        }
    }
}
