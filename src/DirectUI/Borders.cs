/*
 * Holds the width and color of each of the four edges for a DuiBaseControl, which is kept as the
 * owner. Each width starts at 0 and each color at Color.Empty, and the getters and setters only
 * store and return values. ToString gives the widths in left, top, right, bottom order, so Left 1,
 * Top 2, Right 3, Bottom 4 prints "1,2,3,4".
 */
using System.ComponentModel;
using System.Drawing;

namespace LayeredSkin.DirectUI
{
    public class Borders
    {

        public Borders(DuiBaseControl owner)
        {
            this.owner = owner;
        }

        private DuiBaseControl owner;

        private int topWidth = 0;
        [Description("上边框宽度")]
        public int TopWidth
        {
            get { return topWidth; }
            set { topWidth = value; }
        }

        /// <summary>
        /// DefaultValue matches the Color.Empty initializer, so a property grid treats an unchanged
        /// color as default and does not write it out.
        /// </summary>
        private Color topColor=Color.Empty;
        [Description("上边框颜色")]
        [DefaultValue(typeof(Color),"Empty")]
        public Color TopColor
        {
            get { return topColor; }
            set { topColor = value; }
        }


        private int bottomWidth=0;
        [Description("下边框宽度")]
        public int BottomWidth
        {
            get { return bottomWidth; }
            set { bottomWidth = value; }
        }

        private Color bottomColor=Color.Empty;
        [Description("下边框颜色")]
        [DefaultValue(typeof(Color), "Empty")]
        public Color BottomColor
        {
            get { return bottomColor; }
            set { bottomColor = value; }
        }


        private int leftWidth=0;
        [Description("左边框宽度")]
        public int LeftWidth
        {
            get { return leftWidth; }
            set { leftWidth = value; }
        }

        private Color leftColor=Color.Empty;
        [Description("左边框颜色")]
        [DefaultValue(typeof(Color), "Empty")]
        public Color LeftColor
        {
            get { return leftColor; }
            set { leftColor = value; }
        }

        private int rightWidth=0; 
        [Description("右边框宽度")]
        public int RightWidth
        {
            get { return rightWidth; }
            set { rightWidth = value; }
        }

        private Color rightColor = Color.Empty;
        [Description("右边框颜色")]
        [DefaultValue(typeof(Color), "Empty")]
        public Color RightColor
        {
            get { return rightColor; }
            set { rightColor = value; }
        }

        /// <summary>
        /// This order differs from the top, bottom, left, right order that
        /// BordersPropertyOrderConverter uses for the grid.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0},{1},{2},{3}", LeftWidth, TopWidth, RightWidth, BottomWidth);
        }
    }

    
}
