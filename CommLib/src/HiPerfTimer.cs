using System.Diagnostics;

namespace CommLib
{
	/// <summary>
	/// High resolution timer; StopAndGetValue stops it and gives the elapsed time in seconds.
	/// </summary>
	public class HiPerfTimer
	{
		private readonly Stopwatch stopwatch = new Stopwatch();

		public HiPerfTimer(bool start)
		{
			if (start)
			{
				stopwatch.Start();
			}
		}

		public double StopAndGetValue
		{
			get
			{
				stopwatch.Stop();
				return stopwatch.Elapsed.TotalSeconds;
			}
		}
	}
}
