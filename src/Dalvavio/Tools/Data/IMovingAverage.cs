namespace Dalvavio.Tools.Data
{
	/// <summary>
	/// Returns the average of the last N added samples.
	/// </summary>
	public interface IMovingAverage
	{
		/// <summary>
		/// Returns the average of N samples.
		/// </summary>
		double Average { get; }

		/// <summary>
		/// Add a new sample, evicting an old sample if the max number of samples has been reached.
		/// </summary>
		void AddSample(double val);

		/// <summary>
		/// Remove all of the samples.
		/// </summary>
		void ClearSamples();

		/// <summary>
		/// Set all of the specified samples to the same value.  Useful in initialization.
		/// </summary>
		void InitializeSamples(double val);
	}
}
