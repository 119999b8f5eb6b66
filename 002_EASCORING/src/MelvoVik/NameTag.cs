using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoVik
{
    /// <summary>The look of a NameTag in one state: its name band, its comment and its arrow.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class NameTagState
    {
        public NameTagState()
        {
            ArrowColor = Color.DimGray;
            ArrowOpcaity = 1F;
            CommentBackColor = Color.White;
            CommentForeColor = Color.Black;
            CommentFont = SystemFonts.DefaultFont;
            NameTagBackColor = Color.Gainsboro;
            NameTagForeColor = Color.Black;
            NameTagFont = SystemFonts.DefaultFont;
        }

        public Color ArrowColor { get; set; }
        /// <summary>The arrow's opacity, 0 to 1 (the name the designer uses).</summary>
        public float ArrowOpcaity { get; set; }
        public Color CommentBackColor { get; set; }
        public Font CommentFont { get; set; }
        public Color CommentForeColor { get; set; }
        public Padding CommentPadding { get; set; }
        public Color NameTagBackColor { get; set; }
        public Font NameTagFont { get; set; }
        public Color NameTagForeColor { get; set; }
        public Padding NameTagPadding { get; set; }
    }

    /// <summary>
    /// A tag with a name band on top and a comment below, drawn in its default, mouse-over or selected state;
    /// a selected tag with IsVisibleArrow shows an arrow on its right.
    /// </summary>
    public class NameTag : UserControl
    {
        private string tagName = string.Empty, comment = string.Empty;
        private bool selected, isVisibleArrow, mouseOver;

        public NameTag()
        {
            DoubleBuffered = true;
            DefaultState = new NameTagState();
            MouseOverState = new NameTagState();
            SelectedState = new NameTagState();
        }

        public string TagName { get { return tagName; } set { tagName = value ?? string.Empty; Invalidate(); } }
        public string Comment { get { return comment; } set { comment = value ?? string.Empty; Invalidate(); } }
        public bool Selected { get { return selected; } set { selected = value; Invalidate(); } }
        public bool IsVisibleArrow { get { return isVisibleArrow; } set { isVisibleArrow = value; Invalidate(); } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NameTagState DefaultState { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NameTagState MouseOverState { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NameTagState SelectedState { get; set; }

        private NameTagState State
        {
            get { return selected ? SelectedState : mouseOver ? MouseOverState : DefaultState; }
        }

        /// <summary>A new tag with this one's look, shown.</summary>
        public NameTag Clone()
        {
            return new NameTag
            {
                BackColor = BackColor,
                BorderStyle = BorderStyle,
                Font = Font,
                Size = Size,
                MinimumSize = MinimumSize,
                Margin = Margin,
                TabStop = TabStop,
                IsVisibleArrow = IsVisibleArrow,
                DefaultState = DefaultState,
                MouseOverState = MouseOverState,
                SelectedState = SelectedState,
                TagName = TagName,
                Comment = Comment,
            };
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            mouseOver = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            mouseOver = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            NameTagState state = State;
            int arrow = isVisibleArrow && selected ? ClientSize.Height / 4 : 0;
            int nameHeight = state.NameTagFont.Height + state.NameTagPadding.Vertical;
            var nameBand = new Rectangle(0, 0, ClientSize.Width - arrow, nameHeight);
            var commentBand = new Rectangle(0, nameHeight, ClientSize.Width - arrow, ClientSize.Height - nameHeight);
            Paint(e.Graphics, nameBand, state.NameTagPadding, tagName, state.NameTagFont, state.NameTagForeColor, state.NameTagBackColor);
            Paint(e.Graphics, commentBand, state.CommentPadding, comment, state.CommentFont, state.CommentForeColor, state.CommentBackColor);
            if (arrow > 0)
            {
                int middle = ClientSize.Height / 2, right = ClientSize.Width - 1;
                using (var brush = new SolidBrush(Color.FromArgb((int)(255 * Math.Max(0F, Math.Min(1F, state.ArrowOpcaity))), state.ArrowColor)))
                    e.Graphics.FillPolygon(brush, new[] { new Point(right - arrow, middle - arrow), new Point(right, middle), new Point(right - arrow, middle + arrow) });
            }
        }

        private static void Paint(Graphics graphics, Rectangle band, Padding padding, string text, Font font, Color fore, Color back)
        {
            using (var brush = new SolidBrush(back))
                graphics.FillRectangle(brush, band);
            var inner = new Rectangle(band.X + padding.Left, band.Y + padding.Top, band.Width - padding.Horizontal, band.Height - padding.Vertical);
            TextRenderer.DrawText(graphics, text, font, inner, fore, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
