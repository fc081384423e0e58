namespace RenroZa
{
    /// <summary>
    /// One chart point, bound to a series by the property names "X" and "Y".
    /// </summary>
    public class CXY
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}
