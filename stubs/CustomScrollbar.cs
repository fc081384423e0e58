// Stand-in for the CustomControls.CustomScrollbar control, which no package registry here serves.
// UCTableTests keeps one hidden; this plain control holds the properties it sets and raises
// Scroll when its Value changes.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    public class CustomScrollbar : UserControl
    {
        private int mValue;

        public Color ChannelColor { get; set; }
        public Image UpArrowImage { get; set; }
        public Image DownArrowImage { get; set; }
        public Image ThumbTopImage { get; set; }
        public Image ThumbTopSpanImage { get; set; }
        public Image ThumbMiddleImage { get; set; }
        public Image ThumbBottomSpanImage { get; set; }
        public Image ThumbBottomImage { get; set; }
        public int Minimum { get; set; }
        public int Maximum { get; set; }
        public int SmallChange { get; set; }
        public int LargeChange { get; set; }

        public int Value
        {
            get { return mValue; }
            set
            {
                if (mValue == value)
                    return;
                mValue = value;
                Scroll?.Invoke(this, EventArgs.Empty);
            }
        }

        public new event EventHandler Scroll;
    }
}
