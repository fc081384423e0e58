using System;
using System.Collections.Generic;

namespace RenroZa
{
    /// <summary>
    /// A note on the graph: the box at (X, Y) points at (pX, pY) in axis values. Type 0 is a
    /// single-point note and type 1 a two-point measurement.
    /// </summary>
    [Serializable]
    public class CAnnotation
    {
        public double X;
        public double Y;
        public double pX;
        public double pY;
        public string name;
        public List<string> comments;
        public int type;

        public CAnnotation()
        {
        }

        public CAnnotation(double l_X, double l_Y, double l_pX, double l_pY, string l_name, List<string> l_comments, int l_type)
        {
            X = l_X;
            Y = l_Y;
            pX = l_pX;
            pY = l_pY;
            name = l_name;
            comments = l_comments;
            type = l_type;
        }
    }
}
