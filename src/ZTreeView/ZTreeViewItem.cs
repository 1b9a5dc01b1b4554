/*
 * Holds one row's display state for ZTreeView: label, icon index, event number, flags, and a
 * layout rectangle that the view computes and stores through the Cache methods. The stored
 * rectangle serves both as the hit area in Contains and as the position for Paint, so layout must
 * fill it before either gives useful results. Paint draws a full-width background band for the row
 * and, when the item is visible, the icon and text centred vertically within it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZTreeView
{
    public class ZTreeViewItem
    {
        private String m_label;
        private int m_IDEvent;
        private bool m_selected;
        private bool m_isInteractive;
        private int m_iconIndex;
        private int m_order;
        private bool m_visible;
        /// <summary>
        /// X and Y are the item's left and top edges. Width covers the text plus any icon slot;
        /// height is the row height, at least the icon height whenever the view has an image list.
        /// </summary>
        private Rectangle m_dims;
        /// <summary>
        /// Measured text height, kept apart from the row height so the text can be centred in a
        /// taller row.
        /// </summary>
        private int m_fontHeight;

        /// <summary>
        /// New items start visible, unselected and not interactive, with an empty rectangle, so
        /// Contains returns false until layout runs.
        /// </summary>
        public ZTreeViewItem(String label, int IDEvent, int iconIndex)
        {
            m_label = label;
            m_IDEvent = IDEvent;
            m_selected = false;
            m_dims = new Rectangle(0, 0, 0, 0);
            m_isInteractive = false;
            m_iconIndex = iconIndex;
            m_visible = true;
        }

        public String Label
        {
            get
            {
                return (m_label);
            }
            set
            {
                m_label = value;
            }
        }

        /// <summary>
        /// Read-only: the event number is fixed at construction.
        /// </summary>
        public int IDEvent
        {
            get { return (m_IDEvent); }
        }

        public bool Selected
        {
            get
            {
                return (m_selected);
            }
            set
            {
                m_selected = value;
            }
        }

        public bool IsInteractive
        {
            get
            {
                return (m_isInteractive);
            }
            set
            {
                m_isInteractive = value;
            }
        }

        public int IconIndex
        {
            get
            {
                return (m_iconIndex);
            }
            set
            {
                m_iconIndex = value;
            }
        }

        public int Order
        {
            get
            {
                return (m_order);
            }
        }

        public bool Visible
        {
            get
            {
                return (m_visible);
            }
            set
            {
                m_visible = value;
            }
        }

        public bool Contains(int x, int y)
        {
            return m_dims.Contains(x, y);
        }        

        public void CacheCoords(int x, int y)
        {
            m_dims.X = x;
            m_dims.Y = y;
        }

        public void CacheDims(int xSize, int ySize, int fontHeight)
        {
            m_dims.Width = xSize;
            m_dims.Height = ySize;
            m_fontHeight = fontHeight;
        }

        public void CacheOrder(int order)
        {
            m_order = order;
        }

        /// <summary>
        /// The background band runs from x = 0 across the visible clip width, so the whole row is
        /// covered whatever the indentation; a hidden item is drawn as this band alone.
        /// </summary>
        public void Paint(ref Graphics gr, Font f, Brush b, Brush bgBrush, Image icon)
        {
            // Draw background
            gr.FillRectangle(bgBrush, 0, m_dims.Y, gr.VisibleClipBounds.Width, m_dims.Height);

            if (m_visible)
            {
                int margin = 0;
                if (icon != null)
                {
                    // Icon and text are centred separately. For example, in a 24-pixel row a
                    // 16-pixel icon is drawn at Y + 4, and 19-pixel text at Y + Math.Round(2.5) =
                    // Y + 2.
                    gr.DrawImage(icon, m_dims.X, m_dims.Y + (int)Math.Round(Math.Abs(m_dims.Height - icon.Height) / (double) 2));
                    // Text starts one icon slot past X, which matches the xStep used in layout
                    // when the icon is as wide as the image list's image size.
                    margin = (int)Math.Round(icon.Width * ZTreeView.ICON_MARGIN_RATIO);
                }
                // draw text
                gr.DrawString(m_label, f, b, m_dims.X + margin, m_dims.Y + (int)Math.Round(Math.Abs(m_dims.Height - m_fontHeight) / (double)2));
            }
        }
    }
}
