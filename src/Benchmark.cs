/*
 * Wraps a Stopwatch so timing can restart, pause and resume, then logs elapsed time with memory
 * figures through Logger.
 */
using System.Diagnostics;

public class Benchmark
{
	private Stopwatch stopwatch = new Stopwatch();

	public void Start()
	{		
		stopwatch.Reset();
		stopwatch.Start();
	}

	/// <summary>
	/// Resumes without Reset, so the time from earlier runs is kept.
	/// </summary>
	public void Continue()
	{
		stopwatch.Start();
	}

	public void Stop()
	{
		stopwatch.Stop();		
	}

	public void StopAndLogProfilerInfo(string header)
	{
		Stop();
		Logger.LogProfilerInfo(header, stopwatch);
	}
}
