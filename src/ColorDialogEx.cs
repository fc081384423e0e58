using System.Windows.Forms;

namespace RenroZa
{
    /// <summary>
    /// Colour picker that carries a title and the screen point it should open at.
    /// </summary>
    public class ColorDialogEx : ColorDialog
    {
        public string Title;
        public int X;
        public int Y;

        public ColorDialogEx(string l_Title, int l_X, int l_Y)
        {
            Title = l_Title;
            X = l_X;
            Y = l_Y;
            FullOpen = true;
        }
    }
}
