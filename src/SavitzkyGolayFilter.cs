using System;
using MathNet.Numerics.LinearAlgebra;

namespace RenroZa
{
    /// <summary>
    /// Smooths samples by fitting a polynomial of polynomialOrder, by least squares, to each
    /// window of 2 * sidePoints + 1 samples and taking the fitted value. The first and last
    /// sidePoints samples take their values from the fit of the first and last window.
    /// </summary>
    public class SavitzkyGolayFilter
    {
        private readonly int sidePoints;
        /// <summary>
        /// Row i gives the fitted value at window position i as weights of the window's samples.
        /// </summary>
        private readonly Matrix<double> projection;

        public SavitzkyGolayFilter(int sidePoints, int polynomialOrder)
        {
            this.sidePoints = sidePoints;
            int windowSize = 2 * sidePoints + 1;
            var vandermonde = Matrix<double>.Build.Dense(windowSize, polynomialOrder + 1,
                (i, j) => Math.Pow(i - sidePoints, j));
            projection = vandermonde * (vandermonde.TransposeThisAndMultiply(vandermonde)).Inverse() * vandermonde.Transpose();
        }

        public double[] Process(double[] samples)
        {
            int windowSize = 2 * sidePoints + 1;
            double[] output = (double[])samples.Clone();
            if (samples.Length < windowSize)
                return output;

            var first = Vector<double>.Build.Dense(windowSize, i => samples[i]);
            var last = Vector<double>.Build.Dense(windowSize, i => samples[samples.Length - windowSize + i]);
            var firstFit = projection * first;
            var lastFit = projection * last;
            for (int i = 0; i < sidePoints; i++)
            {
                output[i] = firstFit[i];
                output[samples.Length - sidePoints + i] = lastFit[sidePoints + 1 + i];
            }

            var centre = projection.Row(sidePoints);
            for (int i = sidePoints; i < samples.Length - sidePoints; i++)
            {
                double sum = 0;
                for (int j = 0; j < windowSize; j++)
                    sum += centre[j] * samples[i - sidePoints + j];
                output[i] = sum;
            }
            return output;
        }
    }
}
