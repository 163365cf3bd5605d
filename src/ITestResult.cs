/*
 * Read-only view of a test run's outcome: its state, message, identity, success flag, duration and
 * stack trace.
 */
using UnityEngine;
using UnityTest;

public interface ITestResult
	{
		TestResultState ResultState { get; }
		string Message { get; }
		bool Executed { get; }
		string Name { get; }
		string FullName { get; }
		string Id { get; }
		bool IsSuccess { get; }
		double Duration { get; }
		string StackTrace { get; }
	}
