/*
 * A custom-drawn WinForms control that shows a tree of labelled items, each with an optional icon,
 * stored as ZTreeViewItem data under a root node that has no data. Layout is kept apart from
 * drawing: cacheChildren walks the tree in pre-order, stacks each item's rectangle downward and
 * stores it on the item, and painting, hit tests and hover redraws all reuse those stored
 * rectangles. Fonts are chosen by depth, and the font array has entries for the first two levels
 * only. Selection lives in m_currentNode and in each item's Selected flag. Mouse moves redraw only
 * the item entered and the item left. A click on a visible, interactive item that has an event
 * number selects it and raises OnItemClicked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZTree;

namespace ZTreeView
{
    public class ZTreeView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Sentinel for an item that raises no click event; OnMouseDown ignores such items.
        /// </summary>
        public const int NO_EVENT = -1;
        /// <summary>
        /// Icon index that means no icon; getIconFromIndex returns null for it, and layout gives
        /// such items no icon slot.
        /// </summary>
        public const int NO_ICON = -1;
        public const int NO_ITEM = -1;
        /// <summary>
        /// Width multiplier for an icon's slot: a 16-pixel icon reserves Math.Round(16 * 1.25) = 20
        /// pixels, leaving a 4-pixel gap before the text.
        /// </summary>
        public const double ICON_MARGIN_RATIO = 1.25;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The root is never painted; only its descendants are drawn and hit-tested.
        /// </summary>
        private ZTreeNode m_dataTree;	// tree of items
        /// <summary>
        /// Indexed by GetLevel() - 1: top items use entry 0 and their children entry 1, so items
        /// must sit at most two levels deep.
        /// </summary>
        private Font[] m_fonts;		// ordered collection of fonts to be used for each level of items
        /// <summary>
        /// Each brush is created once in the constructor as a SolidBrush; the colour properties
        /// below change these brushes in place rather than replacing them.
        /// </summary>
        private Brush m_inactiveBrush;	// the colors!!!
        private Brush m_activeBrush;
        private Brush m_selectedBrush;
        private Brush m_inactiveBgBrush;
        private Brush m_activeBgBrush;
        private Brush m_selectedBgBrush;
        private int m_xPadding, m_yPadding;
        private ImageList m_iconList;
        /// <summary>
        /// ID of the selected node, or NO_ITEM when nothing has been selected.
        /// </summary>
        private long m_currentNode;
        /// <summary>
        /// Item under the pointer, remembered so that OnMouseMove and OnMouseLeave can redraw it in
        /// its normal colours once the pointer moves away.
        /// </summary>
        private ZTreeNode m_hoverNode;

        #region Events, Delegates and Properties definitions

        /// <summary>
        /// Receives the clicked item's IDEvent, not its node ID.
        /// </summary>
        public delegate void itemClicked(int ID);

        [Category("Layout"),
        Description("1st Level Font")]
        public Font FirstLevelFont
        {
            get { return (m_fonts[0]); }
            // A relayout is needed because item sizes come from measuring labels in these fonts;
            // nothing is repainted here.
            set { m_fonts[0] = value; cacheChildren(); }
        }
        [Category("Layout"),
        Description("2nd Level Font")]
        public Font SecondLevelFont
        {
            get { return (m_fonts[1]); }
            set { m_fonts[1] = value; cacheChildren(); }
        }

        private Color m_inactiveTextColor = Color.Black;
        [Category("Layout"),
        Description("Inactive textcolor")]
        public Color InactiveTextColor
        {
            get
            {
                return (m_inactiveTextColor);
            }
            set
            {
                // The cast holds because the constructor makes every brush a SolidBrush; the new
                // colour shows from the next paint.
                m_inactiveTextColor = value;
                ((SolidBrush)m_inactiveBrush).Color = m_inactiveTextColor;
            }
        }
        private Color m_activeTextColor = Color.BlanchedAlmond;
        [Category("Layout"),
        Description("Active textcolor")]
        public Color ActiveTextColor
        {
            get
            {
                return (m_activeTextColor);
            }
            set
            {
                m_activeTextColor = value;
                ((SolidBrush)m_activeBrush).Color = m_activeTextColor;
            }
        }
        private Color m_selectedTextColor = Color.YellowGreen;
        [Category("Layout"),
        Description("Selected textcolor")]
        public Color SelectedTextColor
        {
            get
            {
                return (m_selectedTextColor);
            }
            set
            {
                m_selectedTextColor = value;
                ((SolidBrush)m_selectedBrush).Color = m_selectedTextColor;
            }
        }
        private Color m_inactiveBgColor = SystemColors.Control;
        [Category("Layout"),
        Description("Inactive bgcolor")]
        public Color InactiveBgColor
        {
            get
            {
                return (m_inactiveBgColor);
            }
            set
            {
                m_inactiveBgColor = value;
                ((SolidBrush)m_inactiveBgBrush).Color = m_inactiveBgColor;
            }
        }
        private Color m_activeBgColor = SystemColors.ControlLight;
        [Category("Layout"),
        Description("Active bgcolor")]
        public Color ActiveBgColor
        {
            get
            {
                return (m_activeBgColor);
            }
            set
            {
                m_activeBgColor = value;
                ((SolidBrush)m_activeBgBrush).Color = m_activeBgColor;
            }
        }
        private Color m_selectedBgColor = SystemColors.Control;
        [Category("Layout"),
        Description("Selected bgcolor")]
        public Color SelectedBgColor
        {
            get
            {
                return (m_selectedBgColor);
            }
            set
            {
                m_selectedBgColor = value;
                ((SolidBrush)m_selectedBgBrush).Color = m_selectedBgColor;
            }
        }
        [Category("Layout"),
        Description("Icons")]
        public ImageList IconList
        {
            get
            {
                return (m_iconList);
            }
            set
            {
                m_iconList = value;
                // Icon size changes row heights and text offsets, so the whole layout is
                // recomputed.
                cacheChildren();
            }
        }
        [Category("Layout"),
        Description("X Padding")]
        public int XPadding
        {
            set
            {
                // Padding shifts every cached rectangle: X padding moves each left edge, and Y
                // padding moves the first row and all rows below it.
                m_xPadding = value;
                cacheChildren();
            }
            get
            {
                return (m_xPadding);
            }
        }
        [Category("Layout"),
        Description("Y Padding")]
        public int YPadding
        {
            set
            {
                m_yPadding = value;
                cacheChildren();
            }
            get
            {
                return (m_yPadding);
            }
        }
        public long currentItem
        {
            get
            {
                return (m_currentNode);
            }
            // Selects the node, then repaints at once through a Graphics made from the window
            // handle. An unknown ID clears every Selected flag but leaves m_currentNode unchanged.
            set
            {                
                SelectItem(value);
                using (Graphics g = Graphics.FromHwnd(Handle))
                    paintChildren(m_dataTree, g);
            }
        }

        public event itemClicked OnItemClicked;

        #endregion

        public ZTreeView()
        {
            InitializeComponent();
            // Root with null data; added items hang below it.
            m_dataTree = new ZTreeNode(null, null);

            m_fonts = new Font[2];
            m_fonts[0] = new Font("Arial", 12);
            m_fonts[1] = new Font("Arial", 10);

            // Brushes take the colours set by the field initializers, which run before this
            // constructor body.
            m_inactiveBrush = new SolidBrush(m_inactiveTextColor);
            m_activeBrush = new SolidBrush(m_activeTextColor);
            m_selectedBrush = new SolidBrush(m_selectedTextColor);
            m_inactiveBgBrush = new SolidBrush(m_inactiveBgColor);
            m_activeBgBrush = new SolidBrush(m_activeBgColor);
            m_selectedBgBrush = new SolidBrush(m_selectedBgColor);


            m_iconList = null;
            m_xPadding = m_yPadding = 0;
            // NO_ITEM matches no node ID, since IDs start at 0, so nothing is selected at first.
            m_currentNode = NO_ITEM;
            m_hoverNode = null;
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The control owns these brushes and releases them only on explicit disposal.
            if (disposing)
            {
                m_inactiveBrush.Dispose();
                m_activeBrush.Dispose();
                m_selectedBrush.Dispose();
                m_inactiveBgBrush.Dispose();
                m_activeBgBrush.Dispose();
                m_selectedBgBrush.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "ZTreeView";
            this.Size = new System.Drawing.Size(184, 360);
        }
        #endregion

        /// <summary>
        /// Adds a top-level item and lays out the whole tree again. Returns the new node's ID for
        /// later AddSubItem, SelectItem, HideItem or ShowItem calls; pass NO_ICON when the item has
        /// no icon.
        /// </summary>
        public long AddItem(String label, int IDEvent, bool interactive, int itemIcon)
        {
            ZTreeViewItem item = new ZTreeViewItem(label, IDEvent, itemIcon);
            item.IsInteractive = interactive;
            ZTreeNode node = m_dataTree.AddNode(item);
            cacheChildren();
            return (node.ID);
        }

        /// <summary>
        /// Finds the parent by ID under the root, attaches the child there and lays out again. The
        /// parent must exist: getItemFromID returns null for an unknown ID, and the AddNode call on
        /// null then throws NullReferenceException.
        /// </summary>
        public long AddSubItem(long parentID, String label, int IDEvent, bool interactive, int itemIcon)
        {
            ZTreeViewItem item = new ZTreeViewItem(label, IDEvent, itemIcon);
            item.IsInteractive = interactive;
            ZTreeNode parent = getItemFromID(parentID);
            ZTreeNode node = parent.AddNode(item);
            cacheChildren();
            return (node.ID);
        }

        protected ZTreeNode getItemFromID(long ID)
        {
            return (m_dataTree.getItemFromID(ID));
        }

        /// <summary>
        /// Returns null instead of an image when there is no image list, the index is NO_ICON, or
        /// the index is past the end of the list.
        /// </summary>
        protected Image getIconFromIndex(int index)
        {
            Image icon = null;

            if ((m_iconList != null) && (index != NO_ICON) && (index < m_iconList.Images.Count))
                icon = m_iconList.Images[index];

            return (icon);
        }

        /// <summary>
        /// Paints every descendant of parentNode in pre-order with the layout stored by
        /// cacheChildren, so layout must have run after the last change that affects sizes. Colours
        /// come from the Selected flag or the m_currentNode match; every other item is drawn
        /// inactive.
        /// </summary>
        protected void paintChildren(ZTreeNode parentNode, Graphics g)
        {
            Brush fontBrush, bgBrush;

            foreach (ZTreeNode itrNode in parentNode)
            {
                ZTreeViewItem item = (ZTreeViewItem)itrNode.Data;

                // The Selected flag takes the selected colours, as the current item gets when the
                // pointer leaves it; the m_currentNode check only applies when it is false.
                if (item.Selected)
                {
                    fontBrush = m_selectedBrush;
                    bgBrush = m_selectedBgBrush;
                }
                else
                {
                    if (m_currentNode == itrNode.ID) // handles selection state
                    {
                        fontBrush = m_selectedBrush;
                        bgBrush = m_selectedBgBrush;
                    }
                    else
                    {
                        fontBrush = m_inactiveBrush;
                        bgBrush = m_inactiveBgBrush;
                    }
                }

                // Uses the same font index that cacheChildren used when measuring, so the drawn
                // text fits its stored size.
                item.Paint(ref g, m_fonts[itrNode.GetLevel() - 1], fontBrush, bgBrush, getIconFromIndex(item.IconIndex));

                if (itrNode.HasChildren())
                {
                    paintChildren(itrNode, g);
                }
            }
        }

        /// <summary>
        /// Overload for code outside OnPaint; it draws straight to the window instead of
        /// invalidating it.
        /// </summary>
        protected void paintChildren()
        {
            using (Graphics g = Graphics.FromHwnd(Handle))
                paintChildren(m_dataTree, g);
        }

        /// <summary>
        /// Lays out parentNode's descendants in pre-order, so each child row sits just below its
        /// parent's row. yBase and order are passed by ref so they carry on across recursive calls:
        /// yBase is the top of the next row and order is the running row number. Hidden items are
        /// laid out too, so hiding an item keeps its row.
        /// </summary>
        protected void cacheChildren(ZTreeNode parentNode, ref int yBase, ref int order)
        {
            int xStep, xOffset, xSize, ySize, fontHeight;
            Graphics g = Graphics.FromHwnd(Handle);

            if (m_iconList != null)
            {
                // Width of the icon slot; for example, 16-pixel icons give xStep = 20. Without an
                // image list it is 0, so icon indexes do not widen items.
                xStep = (int)Math.Round(m_iconList.ImageSize.Width * ICON_MARGIN_RATIO);
            }
            else
            {
                xStep = 0;
            }

            foreach (ZTreeNode itrNode in parentNode)
            {
                ZTreeViewItem item = (ZTreeViewItem)itrNode.Data;

                // Measures the label in the font for the node's depth and rounds to whole pixels.
                fontHeight = (int)Math.Round(g.MeasureString(item.Label, m_fonts[itrNode.GetLevel() - 1]).Height);
                xSize = (int)Math.Round(g.MeasureString(item.Label, m_fonts[itrNode.GetLevel() - 1]).Width);
                
                // The icon slot counts toward the hit area only when the item has an icon.
                if (item.IconIndex != NO_ICON)
                    xSize += xStep;

                if (m_iconList != null)
                {
                    ySize = Math.Max(fontHeight, m_iconList.ImageSize.Height);

                    // Items without an icon shift right by one slot, so their text lines up with
                    // the text of items that have one.
                    if (item.IconIndex == NO_ICON)
                        xOffset = xStep;
                    else
                        xOffset = 0;

                }
                else
                {
                    ySize = fontHeight;
                    xOffset = 0;
                }
                               

                // Left edge = X padding + icon alignment offset + 5 pixels per level below the
                // first. For example, a second-level item with no icon, 20-pixel slots and no
                // padding starts at 0 + 20 + 5 = 25.
                item.CacheCoords(m_xPadding + xOffset + (itrNode.GetLevel() - 1) * 5, m_yPadding + yBase);
                item.CacheDims(xSize, ySize, fontHeight);
                item.CacheOrder(order);
                order++;
                // The next row starts below this one plus a 10% gap: a 20-pixel row moves yBase
                // down by 20 + 2 = 22.
                yBase += (ySize + (int)Math.Round(ySize * 0.1));

                if (itrNode.HasChildren())
                {
                    cacheChildren(itrNode, ref yBase, ref order);
                }
            }
            g.Dispose();
        }

        /// <summary>
        /// Full relayout from the top with fresh counters; each Add call and each layout property
        /// setter triggers it.
        /// </summary>
        protected void cacheChildren()
        {
            int y = 0;
            int order = 0;

            cacheChildren(m_dataTree, ref y, ref order);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            paintChildren(m_dataTree, pe.Graphics);
        }

        /// <summary>
        /// Visits every node, sets Selected on the node with the matching ID and clears it on all
        /// others. Since IDs are unique, at most one item stays flagged. m_currentNode changes only
        /// when the ID is found.
        /// </summary>
        protected void selectItem(ZTreeNode parentNode, long id)
        {
            foreach (ZTreeNode itrNode in parentNode)
            {
                ZTreeViewItem item = (ZTreeViewItem)itrNode.Data;

                if (id == itrNode.ID)
                {
                    item.Selected = true;
                    m_currentNode = id;
                }
                else
                {
                    item.Selected = false;
                }

                if (itrNode.HasChildren())
                {
                    selectItem(itrNode, id);
                }
            }
        }

        public void SelectItem(long id)
        {
            selectItem(m_dataTree, id);
        }

        /// <summary>
        /// Finds the node by ID depth-first, sets its Visible flag and repaints. Layout is not
        /// recomputed, so a hidden item keeps its row band and only its text and icon disappear.
        /// </summary>
        protected void modifyVisibilityItem(ZTreeNode parentNode, long id, bool visibility)
        {
            foreach (ZTreeNode itrNode in parentNode)
            {
                ZTreeViewItem item = (ZTreeViewItem)itrNode.Data;

                if (id == itrNode.ID)
                {
                    item.Visible = visibility;
                    break;
                }
                else
                {
                    if (itrNode.HasChildren())
                    {                        
                        modifyVisibilityItem(itrNode, id, visibility);
                    }
                }
            }
            paintChildren();
        }

        public void HideItem(long id)
        {
            modifyVisibilityItem(m_dataTree, id, false);
        }

        public void ShowItem(long id)
        {
            modifyVisibilityItem(m_dataTree, id, true);
        }
                
        /// <summary>
        /// Redraws only what changed under the pointer. On entering a new item, an interactive,
        /// visible item is redrawn in the active text colour with a hand cursor. Then the item just
        /// left is restored to its selected or inactive colours. m_hoverNode is updated last, so
        /// both steps compare against the previous hover item.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            ZTreeNode processedItem;
            Graphics gr = Graphics.FromHwnd(Handle);
            Brush fontBrush, bgBrush;

            processedItem = getNodeFromCoords(e.X, e.Y);
            if ((processedItem != null) && (m_hoverNode != processedItem))
            {
                if (((ZTreeViewItem)processedItem.Data).IsInteractive
                    && ((ZTreeViewItem)processedItem.Data).Visible)
                {
                    Cursor = Cursors.Hand;
                    fontBrush = m_activeBrush;
                    // A hovered current item gets the active background; any other hovered item
                    // keeps the inactive background, so only its text colour changes.
                    if (m_currentNode == processedItem.ID)
                    {
                        bgBrush = m_activeBgBrush;
                    }
                    else
                    {
                        bgBrush = m_inactiveBgBrush;
                    }
                    ((ZTreeViewItem)processedItem.Data).Paint(ref gr, m_fonts[processedItem.GetLevel() - 1], fontBrush, bgBrush, getIconFromIndex(((ZTreeViewItem)processedItem.Data).IconIndex));
                }
                else
                {
                    Cursor = Cursors.Arrow;
                }

            }

            // Restores the previously hovered item, whether the pointer moved onto another item or
            // onto empty space.
            if ((m_hoverNode != null) && (m_hoverNode != processedItem))
            {
                if (m_currentNode == m_hoverNode.ID)
                {
                    bgBrush = m_selectedBgBrush;
                    fontBrush = m_selectedBrush;
                }
                else
                {
                    bgBrush = m_inactiveBgBrush;
                    fontBrush = m_inactiveBrush;
                }
                ((ZTreeViewItem)m_hoverNode.Data).Paint(ref gr, m_fonts[m_hoverNode.GetLevel() - 1], fontBrush, bgBrush, getIconFromIndex(((ZTreeViewItem)m_hoverNode.Data).IconIndex));
                // Moving onto empty space resets the cursor; moving onto an item that is not
                // interactive has already reset it above.
                if (processedItem == null)
                    Cursor = Cursors.Arrow;
            }

            m_hoverNode = processedItem;
            gr.Dispose();
        }

        /// <summary>
        /// Restores the hovered item's normal colours when the pointer leaves the control, because
        /// no further OnMouseMove arrives to do it. Clearing m_hoverNode makes the next entry
        /// redraw the item again.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            Graphics gr = Graphics.FromHwnd(Handle);

            if (m_hoverNode != null)
            {
                Brush fontBrush, bgBrush;

                if (m_currentNode == m_hoverNode.ID)
                {
                    bgBrush = m_selectedBgBrush;
                    fontBrush = m_selectedBrush;
                }
                else
                {
                    bgBrush = m_inactiveBgBrush;
                    fontBrush = m_inactiveBrush;
                }
                ((ZTreeViewItem)m_hoverNode.Data).Paint(ref gr, m_fonts[m_hoverNode.GetLevel() - 1], fontBrush, bgBrush, getIconFromIndex(((ZTreeViewItem)m_hoverNode.Data).IconIndex));
                m_hoverNode = null;
            }
            gr.Dispose();
        }

        /// <summary>
        /// Hit test against the stored rectangles in pre-order. The loop never breaks, so a later
        /// sibling that also contains the point replaces an earlier match. Children are searched
        /// only while nothing in this call has matched yet. Hidden items still match.
        /// </summary>
        protected ZTreeNode getNodeFromCoords(ZTreeNode parentNode, int x, int y)
        {
            ZTreeNode result = null;

            foreach (ZTreeNode itrNode in parentNode)
            {
                if (((ZTreeViewItem)itrNode.Data).Contains(x, y))
                {
                    result = itrNode;
                }

                if ((result == null) && (itrNode.HasChildren()))
                {
                    result = getNodeFromCoords(itrNode, x, y);
                }
            }

            return (result);
        }

        protected ZTreeNode getNodeFromCoords(int x, int y)
        {
            return (getNodeFromCoords(m_dataTree, x, y));
        }

        /// <summary>
        /// A click acts only on a visible, interactive item that has an event number. It selects
        /// the item, repaints every row, then raises OnItemClicked with the item's IDEvent.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            int eventID = NO_EVENT;
            ZTreeNode processedItem;
            
            processedItem = getNodeFromCoords(e.X, e.Y);
            if (processedItem != null)
            {
                ZTreeViewItem item = ((ZTreeViewItem)processedItem.Data);

                if ((item != null) && item.Visible && item.IsInteractive && (NO_EVENT != item.IDEvent))
                {
                    SelectItem(processedItem.ID);
                    paintChildren();                    

                    // fire event
                    if (OnItemClicked != null)
                    {
                        OnItemClicked(item.IDEvent);
                    }
                }
            }
        }
    }
}
